/*
 * Drives the whole editor form through the Editor harness and checks both its controls and the
 * engine, read through Module and Engine. A saved, closed and reopened demo keeps its effects,
 * parameter values, resources, hidden layers and length. Effects follow timeline moves, resizes,
 * renames and deletes. Paste works only after a copy.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DemoEditorControls;
using Xunit;

namespace DemoEditorTests
{
	public class EditorDemoTests
	{
		/// <summary>
		/// Reads the slices from the timeline's private list.
		/// </summary>
		private static ArrayList Slices(Editor ed)
		{
			return Editor.Private<ArrayList>(ed.Get<CustomTimeline>("Timeline"), "m_pArraySlices");
		}

		private static void AddResource(Editor ed, string strClass, string strName, string strFile)
		{
			// Queued before the handler opens its modal dialog; the timer fills the name and file,
			// then closes the dialog with OK.
			Editor.Answer(f =>
			{
				Editor.Control<TextBox>(f, "textBoxName").Text = strName;
				Editor.Control<TextBox>(f, "textBoxFile").Text = strFile;
			}, DialogResult.OK);
			// The menu item's text names the resource class.
			ed.Call("OnAddResource", new MenuItem(strClass), EventArgs.Empty);
		}

		[Fact]
		public void ADemoSavedAsClosedAndOpenedAgainShowsItsEffectsResourcesHiddenLayersAndLength()
		{
			string strFile = Path.Combine(Path.GetTempPath(), "editor-test.demo");
			using (Editor ed = new Editor())
			{
				CustomTimeline timeline = ed.Get<CustomTimeline>("Timeline");
				string strFX = ed.CreateEffect("Sprite", 50, 150, 2);
				TreeView parameters = ed.Get<TreeView>("TreeFXConfig");
				parameters.SelectedNode = parameters.Nodes.Find("Caption", true)[0];
				ed.Get<DlgEditString>("m_pDlgEditString").SetString("Kept");
				AddResource(ed, "Texture", "Wood", "wood.png");
				timeline.SetLayerShowState(3, false);
				ed.Call("Timeline_OnShowLayer", 3, false);
				ed.Call("SetDemoLength", 30.0f);
				// Sets the engine's length to 30 s as well.
				Module.ZALRABEX_Demo_SetParameters(30.0f, 640, 480, 0, 0.5f, 0.5f, 1.0f, 1.0f);

				File.Delete(strFile);
				// Queued before the save: once the dialog shows, the file name is typed and the
				// dialog's openSaveButton is pressed.
				Editor.AnswerDialog(ed.Get<SaveFileDialog>("saveDemoFileDialog"), "openSaveButton", strFile);
				ed.Click("menuFileSaveAs_Click");
				Assert.True(ed.Get<MenuItem>("menuFileSave").Enabled);

				// Close asks whether to save, and the answer is No.
				Editor.Answer(f => { }, DialogResult.No);
				ed.Click("menuFileClose_Click");
				Assert.Empty(Slices(ed));
				Assert.Equal(0, Module.ZALRABEX_FX_GetDemoFXCount());
				Assert.True(timeline.GetLayerShowState(3));
				// After closing, no slices or effects remain, layer 3 is shown and the length is
				// back to 60 s.
				Assert.Equal(60.0f, timeline.GetTimeLength());

				Assert.True((bool)ed.Call("OpenDemo", strFile));
				CustomTimeline.CTimeSliceNode slice = (CustomTimeline.CTimeSliceNode)Assert.Single(Slices(ed));
				Assert.Equal(new object[] { strFX, 50, 150, 2 }, new object[] { slice.pStrName, slice.nBegin, slice.nEnd, slice.nLayer });
				Assert.Equal("Kept", Engine.Value(strFX, "Caption", 0.0f));
				Assert.Equal("Wood", ed.Get<TreeView>("TreeResConfig").Nodes[0].Nodes[0].Text);
				Assert.False(timeline.GetLayerShowState(3));
				Assert.Equal(30.0f, timeline.GetTimeLength());
				Assert.Equal(strFile, ed.Get<string>("m_strCurrentDemoFile"));
			}
			File.Delete(strFile);
		}

		[Fact]
		public void EffectsAreCreatedMovedResizedRenamedAndDeletedInTheEngine()
		{
			using (Editor ed = new Editor())
			{
				CustomTimeline timeline = ed.Get<CustomTimeline>("Timeline");
				string strFX = ed.CreateEffect("Blur", 50, 150, 1);
				Assert.Equal("Blur #1", strFX);
				// At 20 ms per pixel, 50-150 px is 1-3 s.
				Engine.AssertFX(strFX, 1.0f, 3.0f, 1);

				// 25 px is 0.5 s, and the second argument moves the effect from layer 1 to layer
				// 2.
				timeline.MoveActiveTimeSlice(25, 1);
				Engine.AssertFX(strFX, 1.5f, 3.5f, 2);

				// Drag the right knot 50 pixels (1 s) further
				int x = timeline.PixelsToWindow(175) - 2, y = 2 * 22 + 11;
				Editor.Drag(timeline, x, y, x + 50, y);
				Engine.AssertFX(strFX, 1.5f, 4.5f, 2);

				Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxRename").Text = "Haze", DialogResult.OK);
				ed.Click("menuContextEffectsRename_Click");
				Assert.Equal("Haze", timeline.GetActiveTimeSlice().pStrName);
				Assert.NotEqual(-1, Engine.FX("Haze"));

				// A name that another effect has is refused, and the slice keeps its own
				string strOther = ed.CreateEffect("Blur", 300, 400, 0);
				Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxRename").Text = "Haze", DialogResult.OK);
				ed.Click("menuContextEffectsRename_Click");
				Assert.Equal(strOther, timeline.GetActiveTimeSlice().pStrName);

				// Deletes the active effect, which leaves only Haze.
				ed.Click("menuContextEffectsDelete_Click");
				Assert.Equal(-1, Engine.FX(strOther));
				Assert.Equal(1, Module.ZALRABEX_FX_GetDemoFXCount());
			}
		}

		[Fact]
		public void AnEffectIsCopiedAndPastedAtTheCurrentTimeOnlyOnceSomethingWasCopied()
		{
			using (Editor ed = new Editor())
			{
				// Before any copy, Paste is disabled, and clicking it adds nothing.
				ed.Click("menuEdit_Popup");
				Assert.False(ed.Get<MenuItem>("menuEditPaste").Enabled);
				ed.Click("menuEditPaste_Click");
				Assert.Equal(0, Module.ZALRABEX_FX_GetDemoFXCount());

				string strFX = ed.CreateEffect("Sprite", 50, 100, 4);
				ed.Click("menuEditCopy_Click");
				// 50-100 px is 1 s, so the copy lands at 10-11 s on the same layer, named with "
				// copy 1".
				ed.Set("m_fStartTime", 10.0f);
				ed.Click("menuEdit_Popup");
				Assert.True(ed.Get<MenuItem>("menuEditPaste").Enabled);
				ed.Click("menuEditPaste_Click");

				string strCopy = strFX + " copy 1";
				Engine.AssertFX(strCopy, 10.0f, 11.0f, 4);
				Assert.Equal(strCopy, ed.Get<CustomTimeline>("Timeline").GetActiveTimeSlice().pStrName);
			}
		}
	}
}
