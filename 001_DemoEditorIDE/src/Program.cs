using System;
using System.Windows.Forms;

// The tests drive the editor through Module, as the program does
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DemoEditorTests")]

internal static class Program
{
	[STAThread]
	private static void Main()
	{
		DemoEditorIDE.FormDemoEditor pForm = new DemoEditorIDE.FormDemoEditor();
		// The idle handler and the message filter both reach the form through s_pForm.
		CIdleHandler.s_pForm = pForm;
		Application.Idle += new EventHandler(CIdleHandler.OnApplicationIdle);
		Application.AddMessageFilter(new EditorMessageFilter());
		Application.Run(pForm);
	}
}
