/*
 * Loops the editor form's idle work for as long as the application stays idle.
 */
using System;

public unsafe partial class CIdleHandler
{
    /// <summary>
    /// Shared with EditorMessageFilter; must be assigned before either handler runs, or the calls
    /// dereference null.
    /// </summary>
    public static DemoEditorIDE.FormDemoEditor s_pForm;

    [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "PeekMessageA")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.ForwardRef)]
    private static extern int PeekMessageA(W32MSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

    public static void OnApplicationIdle(System.Object sender, EventArgs e)
    {
        while (AppStillIdle())
        {
            s_pForm.OnIdleIteration();
        }
    }
}
