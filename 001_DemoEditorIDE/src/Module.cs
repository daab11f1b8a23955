/*
 * Declares the native entry points the editor calls. Most are functions in DemoEditorDll.dll for
 * the engine, rendering, timer, sound, and the demo's effects, their variables and resources; a
 * few are C runtime string and memory helpers. Every method is a static extern P/Invoke stub with
 * no managed body, so all behaviour lives in the native libraries. Text goes across as sbyte* byte
 * strings, and most results come back through caller-supplied pointers, so callers pin or allocate
 * that memory (fixed or stackalloc) for the length of the call. Effects, variables and resources
 * are addressed by name or by integer index, and the ...IndexByName functions turn a name into the
 * index the others take.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

/// <summary>
/// Every member is static and the class holds no fields, so calls are written Module.Name(...) with
/// no instance and no shared managed state.
/// </summary>
internal class Module
{
	/// <summary>
	/// Turns a variable name within the named effect into the index that the other ZALRABEX_Var_
	/// functions take as i, nVar or nVarIndex.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetFXVarIndexByName(sbyte* szEffect, sbyte* szName);
	
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetFXVarClassName(sbyte* szEffect, int i, sbyte* pszOut);
	
	/// <summary>
	/// The bool result is marshalled by default as a four-byte Win32 BOOL. The float itself is
	/// written straight through pfValueOut, with no marshalling.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_GetNumericVarConstant(sbyte* szEffect, int nVarIndex, float* pfValueOut);
	
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_IsFXVarConstantLocked(sbyte* szEffect, int i);
	
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetNumericCurveKeys(sbyte* szEffect, int nVarIndex, float* pfTimesOut, float* pfValuesOut);
	
	/// <summary>
	/// CharSet only governs string and char marshalling, so with sbyte* parameters it changes
	/// nothing: the caller supplies the bytes and their encoding.
	/// </summary>
	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Var_GetCurveInterpolation(sbyte* szEffect, int nVarIndex, sbyte* pszInterpolationOut);
	
	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Var_GetNumericCurveFunctionName(sbyte* szEffect, int nVarIndex, sbyte* pszOut);
	
	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Var_GetNumericCurveFunctionOperation(sbyte* szEffect, int nVarIndex, sbyte* pszOut);

	/// <summary>
	/// Returns twelve values in one call through separate pointers. Each must address its own local
	/// of the matching type, for example &amp;min for a float min or &amp;seed for an int seed,
	/// because pointers pass as raw addresses.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_GetNumericCurveFunctionInfo(sbyte* szEffect, int nVarIndex, float* pfFuncMin, float* pfFuncMax, float* pfFuncFrequency, float* pfFuncAssimetry, float* pfFuncOffset, float* pfFuncConstantValue, bool* pbFuncRandomSmooth, int* pnFuncRandomSeed, int* pnFuncFFTFreq, float* pfFuncFFTScale, float* pfFuncFFTBias, int* pnFuncFFTSmoothSamples);
	
	/// <summary>
	/// Pair with GetComboValue: loop nComboIndex over the count returned here to read each choice
	/// of variable nVar into pszOut.
	/// </summary>
	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Var_GetComboValueCount(sbyte* szEffect, int nVar);

	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Var_GetComboValue(sbyte* szEffect, int nVar, int nComboIndex, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_IsFXVarConstant(sbyte* szEffect, int i);

	/// <summary>
	/// fFXTime chooses the moment at which variable i is evaluated. The result arrives as text in
	/// pszOut rather than as a number.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_EvaluateFXVarAsString(sbyte* szEffect, int i, float fFXTime, sbyte* pszOut);

	/// <summary>
	/// Parses szString into three floats written through x, y and z. The bool reports the outcome,
	/// so check it before using the outputs.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_StringToVector3(sbyte* szString, float* x, float* y, float* z);

	/// <summary>
	/// Reads timing and layer for the effect at index i. SetDemoFXParameters takes the same three
	/// values by value, so a read-modify-write round trip goes through these two calls.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_GetDemoFXParameters(int i, float* pfBegin, float* pfEnd, int* pnLayer);

	/// <summary>
	/// Gives the index i that the ZALRABEX_FX_ calls keyed by index expect, starting from an effect
	/// name.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetDemoFXIndexByName(sbyte* szEffect);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_GetColorVarConstant(sbyte* szEffect, int nVarIndex, float* r, float* g, float* b);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetColorCurveKeys(sbyte* szEffect, int nVarIndex, float* pfTimesOut, float* pfValuesOut);

	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Res_GetFXResourceIndexByName(sbyte* szEffect, sbyte* szResource);

	[DllImport("DemoEditorDll.dll", CharSet=CharSet.Ansi)]
	public unsafe static extern int ZALRABEX_Res_GetFXResourceClassName(sbyte* szEffect, int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_Res_GetDemoResourceCount();

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetDemoResourceClassName(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetDemoResourceName(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetFXResourceValue(sbyte* szEffect, int i, sbyte* pszOut);

	/// <summary>
	/// Hides or shows a whole layer. GetHiddenLayerCount and GetHiddenLayer read back the set of
	/// hidden layers.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern void ZALRABEX_Demo_ShowLayer(int nLayer, bool bShow);

	/// <summary>
	/// Moves only the begin edge of effect i; DemoFXRightScale moves only the end edge.
	/// SetDemoFXParameters sets both edges and the layer together.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_DemoFXLeftScale(int i, float fBegin);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_DemoFXRightScale(int i, float fEnd);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_SetDemoFXParameters(int i, float fBegin, float fEnd, int nLayer);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_IsStopped();

	/// <summary>
	/// Returns the timer's position as a float number of seconds, the same unit that Timer_Start
	/// and Sound_SetPlayPos accept.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern float ZALRABEX_Timer_Seconds();

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetDemoFXClass(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetFXVarCount(sbyte* szEffect);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetFXVarName(sbyte* szEffect, int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Var_GetFXVarAddTransformGroup(sbyte* szEffect, int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetFXResourceCount(sbyte* szEffect);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetFXResourceName(sbyte* szEffect, int i, sbyte* pszOut);

	/// <summary>
	/// Removes an effect by name, while rename, reload and copy address effects by index. Convert
	/// with GetDemoFXIndexByName when only one form is at hand.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_DemoFXRemove(sbyte* szEffect);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_SetFXVarValue(sbyte* szEffect, int nVar, sbyte* szValue);

	/// <summary>
	/// Samples variable nVar between fTimeBegin and fTimeEnd into three caller-owned float arrays.
	/// No length travels with the pointers, so nValues is the only size agreement and each array
	/// must hold at least that many floats.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_EvaluateNumericCurve(sbyte* szEffect, int nVar, float* pfFinalValues, float* pfCurveValues, float* pfFunctionValues, int nValues, float fTimeBegin, float fTimeEnd, sbyte* szFunction, sbyte* szOperation);

	/// <summary>
	/// Same sampling as EvaluateNumericCurve but into a single output array for a colour variable.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_EvaluateColorCurve(sbyte* szEffect, int nVar, float* pfValues, int nValues, float fTimeBegin, float fTimeEnd);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Sound_Stop();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Sound_Play();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_Resume();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_IsPaused();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_Pause();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_IsTiming();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_Stop();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Sound_Pause();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Sound_SetPlayPos(float fTime);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Sound_Resume();

	/// <summary>
	/// fTime gives the starting position in seconds. Pair it with Sound_SetPlayPos at the same time
	/// to keep picture and soundtrack aligned.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Timer_Start(float fTime);

	/// <summary>
	/// hWndParent is an int, so a Control.Handle (an IntPtr) must be converted with ToInt32 before
	/// the call, as for ZALRABEX_RC_Create and ZALRABEX_Demo_ToggleAttach.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_FullRender(int hWndParent, int nWidthParent, int nHeightParent, float fStartTime, sbyte* szFileAVI, int nAVIFrameRate);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_Save(sbyte* szFile);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_Load(sbyte* szDemo);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_Free();

	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_FX_GetDemoFXCount();

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetDemoFXName(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_Demo_GetHiddenLayerCount();

	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_Demo_GetHiddenLayer(int i);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetDemoResourceFile(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetDemoResourceAddPath(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Res_ChangeDemoResourceFileAndPath(int i, sbyte* szFile, sbyte* szAddPath);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Demo_GetSoundtrack(sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_SetSoundtrack(sbyte* szSoundtrack);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_GetParameters(float* pfLength, int* pnWinWidth, int* pnWinHeight, bool* pbFullscreen, float* pfViewpX, float* pfViewpY, float* pfViewpWidth, float* pfViewpHeight);

	/// <summary>
	/// Copies one variable to a native clipboard. NumericVarPasteAvailable and
	/// ColorVarPasteAvailable then report which kind of paste target fits.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_FXVarCopy(sbyte* szEffect, int nVar);

	/// <summary>
	/// Copies effect i for a later ZALRABEX_FX_DemoFXPaste. DemoFXPasteAvailable tells whether a
	/// copy is held.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_DemoFXCopy(int i);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Var_NumericVarPasteAvailable();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Var_ColorVarPasteAvailable();

	/// <summary>
	/// Check ZALRABEX_Var_NumericVarPasteAvailable or ZALRABEX_Var_ColorVarPasteAvailable first, to
	/// match the kind of the target variable.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Var_FXVarPaste(sbyte* szEffectTarget, int nVarTarget);

	/// <summary>
	/// Reads the timing and layer of the effect last copied with ZALRABEX_FX_DemoFXCopy.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_GetCopiedFXParameters(float* pfBegin, float* pfEnd, int* pnLayer);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetCopiedFXName(sbyte* pszOut);

	/// <summary>
	/// fTime and nLayer place the pasted copy; szNewFXName is the name the copy will get.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_DemoFXPaste(sbyte* szNewFXName, float fTime, int nLayer);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Res_ReloadDemoResource(int i);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_Reload();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_IsAttached();

	/// <summary>
	/// Flips the attached state. Read ZALRABEX_Demo_IsAttached afterwards instead of tracking the
	/// state separately in managed code.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_ToggleAttach(int hWndParent);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_DemoFXReload(int i);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_DemoFXRename(int i, sbyte* szNewName);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetDemoResourceIndexByName(sbyte* szResource);

	/// <summary>
	/// Takes a resource class name, not an instance, so it can be asked before
	/// ZALRABEX_Res_AddDemoResource to decide whether szAddPath needs a value.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Res_NeedsAdditionalPath(sbyte* szClassName);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Res_ConfigDemoResource(int i, sbyte* szName, sbyte* szFile, sbyte* szAddPath);

	/// <summary>
	/// bAlsoFree chooses whether the resource is also released, besides being taken out of the
	/// demo's list.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Res_RemoveDemoResource(int i, bool bAlsoFree);

	/// <summary>
	/// Initialises the engine; ZALRABEX_Dll_CloseSystem ends it.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Dll_InitSystem(bool bDebug);

	/// <summary>
	/// Creates the rendering context on the given window; ZALRABEX_RC_Destroy releases it.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_RC_Create(int hWnd, bool bMultisampling);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Dll_CloseSystem();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Dll_SetDeviceAspect(float fAspect);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_RC_FBOSupported();

	/// <summary>
	/// Only meaningful after ZALRABEX_RC_FBOSupported reports true.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_RC_UseFBO(int nWidth, int nHeight);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Res_SetFXResourceValue(sbyte* szEffect, int i, sbyte* szValue);

	/// <summary>
	/// Enumerate with i over this count, reading GetSystemFXGroup and GetSystemFXName for each i.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_FX_GetSystemFXCount();

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetSystemFXGroup(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_FX_GetSystemFXName(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_FX_AddDemoFX(sbyte* szClassName, sbyte* szName);

	/// <summary>
	/// Enumerate with i over this count through GetSystemResName.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern int ZALRABEX_Res_GetSystemResourceCount();

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern int ZALRABEX_Res_GetSystemResName(int i, sbyte* pszOut);

	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Res_AddDemoResource(sbyte* szClassName, sbyte* szName, sbyte* szFile, sbyte* szAddPath);

	/// <summary>
	/// Full-screen is passed here as an int, while ZALRABEX_Demo_GetParameters returns it through a
	/// bool*; convert explicitly between the two.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_SetParameters(float fLength, int nWinWidth, int nWinHeight, int nFullscreen, float fViewpX, float fViewpY, float fViewpWidth, float fViewpHeight);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_Demo_Render(float fTime);

	/// <summary>
	/// Converts window pixel coordinates nX, nY into viewport-relative floats written through pfX
	/// and pfY.
	/// </summary>
	[DllImport("DemoEditorDll.dll")]
	public unsafe static extern bool ZALRABEX_Demo_WindowToNormalizedViewport(int nX, int nY, float* pfX, float* pfY);

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_FX_DemoFXPasteAvailable();

	[DllImport("DemoEditorDll.dll")]
	public static extern bool ZALRABEX_RC_Destroy();

	/// <summary>
	/// Calls the C runtime with Cdecl to match its convention. SuppressUnmanagedCodeSecurity skips
	/// the per-call security stack walk. Text that does not begin with a number yields 0.0, so a
	/// real zero and a failed parse look the same.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double atof(sbyte* szString);

	/// <summary>
	/// Like atof, non-numeric text yields 0, and trailing characters after the digits are ignored,
	/// so "12px" gives 12.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int atoi(sbyte* szString);

	/// <summary>
	/// Returns a negative, zero or positive value, not just -1, 0 or 1, so test the sign. Zero
	/// means equal bytes up to the terminator.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int strcmp(sbyte* szString1, sbyte* szString2);

	/// <summary>
	/// Counts bytes before the terminating zero, so a copy of the string needs strlen + 1 bytes. A
	/// missing terminator makes it read past the buffer.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint strlen(sbyte* szString);

	[DllImport("MSVCM70.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* pMemory);

	[DllImport("MSVCM70.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint nBytes);

	[DllImport("MSVCM70.dll", CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint _WinMainCRTStartup();
}
