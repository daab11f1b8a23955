/*
 * Tests of editor startup, playback and keyboard shortcuts. One test checks that the configuration
 * file, or defaults when it is absent, sets up the timeline, menus and settings, and that closing
 * the form writes a 16-line file. Others drive the play and stop tools and the idle handler and
 * check the timer state and the time guide. The last sends key messages through
 * EditorMessageFilter with focus on different controls.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DemoEditorControls;
using Xunit;

namespace DemoEditorTests
{
	public class EditorStartTests
	{
		/// <summary>
		/// Reads the time guide's private vertical guide position, in seconds, as compared with
		/// timer values below.
		/// </summary>
		private static float Guide(Editor ed)
		{
			return Editor.Private<float>(ed.Get<CustomTimeguide>("TimeGuide"), "m_fTimeVerticalGuide");
		}

		[Fact]
		public void StartTakesTheDefaultsOrTheConfigurationFileAndWritesItBackOnQuit()
		{
			// Deleting the file first makes the editor start from its defaults.
			File.Delete(Editor.ConfigFile);
			using (Editor ed = new Editor())
			{
				Assert.Equal(50, ed.Get<CustomTimeline>("Timeline").LayerCount);
				Assert.Equal(5, ed.Get<CustomTimeline>("Timeline").GetPixelSnap());
				Assert.Equal(3, ed.Get<ContextMenu>("MenuEffects").MenuItems.Count);
				Assert.Equal(3, ed.Get<TreeView>("TreeResConfig").Nodes.Count);
				ed.Form.Close();
				string[] lines = File.ReadAllLines(Editor.ConfigFile);
				Assert.Equal(16, lines.Length);
				Assert.Equal(new[] { "False", "4:3", "True", "25", "50" }, new[] { lines[0], lines[7], lines[8], lines[11], lines[12] });
			}

			// Of these 16 lines, the asserts below tie index 7 to the device aspect, 11 to the AVI
			// frame rate and 12 to the layer count.
			File.WriteAllLines(Editor.ConfigFile, new[] { "False", "700", "500", "250", "150", "150", "300", "16:9", "False", "True", "False", "30", "12", "False", "1024", "512" });
			using (Editor ed = new Editor())
			{
				Assert.Equal(12, ed.Get<CustomTimeline>("Timeline").LayerCount);
				Assert.Equal(0, ed.Get<CustomTimeline>("Timeline").GetPixelSnap());
				Assert.True(ed.Get<bool>("m_bHoldFXLayer"));
				Assert.Equal(30, ed.Get<int>("m_nAVIFramerate"));
				Assert.Equal("16:9", ed.Get<string>("m_strDeviceAspect"));
				// Quit keeps the window size it was started with
				ed.Form.Close();
				string[] kept = File.ReadAllLines(Editor.ConfigFile);
				Assert.Equal(new[] { "700", "500" }, new[] { kept[1], kept[2] });
			}
		}

		[Fact]
		public void PlayPauseAndStopMoveTheTimerAndTheTimeGuides()
		{
			using (Editor ed = new Editor())
			{
				ed.Tool("toolPlay");
				Assert.True(Module.ZALRABEX_Timer_IsTiming());
				// A 300 ms sleep and one idle pass move the guide. The wide 0.25 to 1.0 range
				// allows for timer jitter.
				Thread.Sleep(300);
				ed.Form.OnIdleIteration();
				float fPlayed = Guide(ed);
				Assert.InRange(fPlayed, 0.25f, 1.0f);

				// A second press of play pauses, so Seconds must not change across the 100 ms
				// sleep.
				ed.Tool("toolPlay");
				Assert.True(Module.ZALRABEX_Timer_IsPaused());
				float fPaused = Module.ZALRABEX_Timer_Seconds();
				Thread.Sleep(100);
				Assert.Equal(fPaused, Module.ZALRABEX_Timer_Seconds());

				ed.Tool("toolPlay");
				Assert.True(Module.ZALRABEX_Timer_IsTiming());
				// Stop puts the guide back to 0 and releases the play button.
				ed.Tool("toolStop");
				Assert.True(Module.ZALRABEX_Timer_IsStopped());
				Assert.Equal(0.0f, Guide(ed));
				Assert.False(ed.Get<ToolBarButton>("toolPlay").Pushed);
			}
		}

		[Fact]
		public void TheIdleLoopFollowsTheTimerAndStopsAtTheDemoEnd()
		{
			using (Editor ed = new Editor())
			{
				ed.Call("SetDemoLength", 0.5f);
				ed.Tool("toolPlay");
				DateTime tEnd = DateTime.Now.AddSeconds(2);
				// The two-second deadline ends the loop if the timer never stops at the 0.5 s demo
				// end.
				while (!Module.ZALRABEX_Timer_IsStopped() && DateTime.Now < tEnd)
					CIdleHandler.OnApplicationIdle(null, EventArgs.Empty);

				Assert.True(Module.ZALRABEX_Timer_IsStopped());
				Assert.Equal(0.5f, Guide(ed));
				Assert.Equal(0.5f, ed.Get<float>("m_fStartTime"));
			}
		}

		[Fact]
		public void ShortcutKeysReachTheirActionOnlyWhileAnEditorViewHasTheFocus()
		{
			using (Editor ed = new Editor())
			{
				EditorMessageFilter filter = new EditorMessageFilter();
				// The window handle is zero because the filter decides from the focused control.
				Message space = Message.Create(IntPtr.Zero, 0x0100, (IntPtr)Keys.Space, IntPtr.Zero);

				ed.Get<TreeView>("TreeResConfig").Focus();
				// With the resource tree focused, the filter passes the key through and playback
				// does not start.
				Assert.False(filter.PreFilterMessage(ref space));
				Assert.True(Module.ZALRABEX_Timer_IsStopped());

				ed.Get<CustomTimeline>("Timeline").Focus();
				Assert.True(filter.PreFilterMessage(ref space));
				Assert.True(Module.ZALRABEX_Timer_IsTiming());

				Message right = Message.Create(IntPtr.Zero, 0x0100, (IntPtr)Keys.Right, IntPtr.Zero);
				ed.Tool("toolStop");
				// After stop, the Right key moves the start time forward by 0.1 s.
				Assert.True(filter.PreFilterMessage(ref right));
				Assert.Equal(0.1f, ed.Get<float>("m_fStartTime"), 3);
			}
		}
	}
}
