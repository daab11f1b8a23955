using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DemoEditorIDE;

// The editor and the engine stand-in are one process-wide state: tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DemoEditorTests
{
	// The editor as Main builds it, driven through its own handlers
	internal sealed class Editor : IDisposable
	{
		public static readonly string ConfigFile = Path.GetTempPath() + "DemoEditorIDE.cfg";
		public readonly FormDemoEditor Form;

		public Editor()
		{
			Form = new FormDemoEditor();
			CIdleHandler.s_pForm = Form;
			Form.Show();
			Application.DoEvents();
		}

		public T Get<T>(string strField)
		{
			return (T)typeof(FormDemoEditor).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public void Set(string strField, object value)
		{
			typeof(FormDemoEditor).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
		}

		public object Call(string strMethod, params object[] args)
		{
			foreach (MethodInfo m in typeof(FormDemoEditor).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name == strMethod && m.GetParameters().Length == args.Length)
					return m.Invoke(Form, args);
			}
			throw new MissingMethodException(strMethod);
		}

		// A menu item's or button's click, as Windows Forms raises it
		public void Click(string strHandler)
		{
			Call(strHandler, Form, EventArgs.Empty);
		}

		public void Tool(string strButton)
		{
			Call("toolPlayback_ButtonClick", Form, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(strButton)));
		}

		// Quits without saving and without keeping the configuration
		public void Dispose()
		{
			if (!Form.IsDisposed)
			{
				// An empty demo asks nothing: the answer must not wait for the next test's dialog
				Timer timer = Answer(f => { }, DialogResult.No);
				Form.Close();
				timer.Stop();
				Form.Dispose();
			}
			File.Delete(ConfigFile);
		}

		// Answers the next modal dialog: fills it, then closes it with the result
		public static Timer Answer(Action<Form> fill, DialogResult? result)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (f.Modal)
					{
						timer.Stop();
						fill(f);
						if (result.HasValue)
							f.DialogResult = result.Value;
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		// An effect made the way a drag on the timeline makes it: the new slice kept, then a class picked in the effect menu
		public string CreateEffect(string strClass, int nBegin, int nEnd, int nLayer)
		{
			DemoEditorControls.CustomTimeline.CTimeSliceNode pSlice = Get<DemoEditorControls.CustomTimeline.CTimeSliceNode>("m_pNewTimeSlice");
			pSlice.nBegin = nBegin;
			pSlice.nEnd = nEnd;
			pSlice.nLayer = nLayer;
			foreach (MenuItem pGroup in Get<ContextMenu>("MenuEffects").MenuItems)
			{
				foreach (MenuItem pItem in pGroup.MenuItems)
				{
					if (pItem.Text == strClass)
						pItem.PerformClick();
				}
			}
			return Get<string>("m_strCurrentEffect");
		}

		// Mouse input as Windows Forms hands it to a control
		public static void Mouse(Control pControl, string strEvent, int x, int y, int nClicks = 1, MouseButtons button = MouseButtons.Left)
		{
			typeof(Control).GetMethod(strEvent, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(pControl, new object[] { new MouseEventArgs(button, nClicks, x, y, 0) });
		}

		public static void Drag(Control pControl, int x0, int y0, int x1, int y1)
		{
			Mouse(pControl, "OnMouseDown", x0, y0);
			Mouse(pControl, "OnMouseMove", x1, y1);
			Mouse(pControl, "OnMouseUp", x1, y1);
		}

		public static T Private<T>(object pObject, string strField)
		{
			Type t = pObject.GetType();
			while (t.GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				t = t.BaseType;
			return (T)t.GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
		}

		// Answers one of Mono's own dialogs (file, color) through its button, after typing a file name if one is given
		public static void AnswerDialog(CommonDialog pDialog, string strButton, string strFileName = null)
		{
			Answer(f =>
			{
				if (strFileName != null)
					Private<ComboBox>(pDialog, "fileNameComboBox").Text = strFileName;
				Private<Button>(pDialog, strButton).PerformClick();
			}, null);
		}

		public static T Control<T>(Form f, string strField)
		{
			return (T)f.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}
	}

	// Reads the engine's state through the editor's own Module
	internal static unsafe class Engine
	{
		private delegate int Getter(sbyte* pszOut);

		private static string Read(Getter getter)
		{
			int n = getter(null);
			sbyte* p = (sbyte*)Marshal.AllocHGlobal(n + 1);
			getter(p);
			string s = new string(p);
			Marshal.FreeHGlobal((IntPtr)p);
			return s;
		}

		private static T With<T>(string s, Func<IntPtr, T> f)
		{
			IntPtr p = Marshal.StringToHGlobalAnsi(s);
			try { return f(p); }
			finally { Marshal.FreeHGlobal(p); }
		}

		public static int FX(string strName)
		{
			return With(strName, p => Module.ZALRABEX_FX_GetDemoFXIndexByName((sbyte*)p));
		}

		// Begin, end and layer of an effect in the engine
		public static void AssertFX(string strName, float fBegin, float fEnd, int nLayer)
		{
			float b, e;
			int l;
			Xunit.Assert.True(Module.ZALRABEX_FX_GetDemoFXParameters(FX(strName), &b, &e, &l));
			Xunit.Assert.Equal(fBegin, b, 3);
			Xunit.Assert.Equal(fEnd, e, 3);
			Xunit.Assert.Equal(nLayer, l);
		}

		public static string Value(string strFX, string strVar, float fTime)
		{
			return With(strFX, fx => With(strVar, v =>
			{
				int n = Module.ZALRABEX_Var_GetFXVarIndexByName((sbyte*)fx, (sbyte*)v);
				return Read(p => Module.ZALRABEX_Var_EvaluateFXVarAsString((sbyte*)fx, n, fTime, p));
			}));
		}

		public static string ResourceSlot(string strFX, string strSlot)
		{
			return With(strFX, fx => With(strSlot, v =>
			{
				int n = Module.ZALRABEX_Res_GetFXResourceIndexByName((sbyte*)fx, (sbyte*)v);
				return Read(p => Module.ZALRABEX_Res_GetFXResourceValue((sbyte*)fx, n, p));
			}));
		}

		public static string ResourceFile(string strName)
		{
			int n = With(strName, p => Module.ZALRABEX_Res_GetDemoResourceIndexByName((sbyte*)p));
			return Read(p => Module.ZALRABEX_Res_GetDemoResourceFile(n, p));
		}

		public static float Length()
		{
			float fLength, x, y, w, h;
			int nWidth, nHeight;
			bool bFull;
			Module.ZALRABEX_Demo_GetParameters(&fLength, &nWidth, &nHeight, &bFull, &x, &y, &w, &h);
			return fLength;
		}
	}
}
