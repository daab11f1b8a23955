/*
 * Drives the editor's menus and status bar through the Editor harness. Each modal dialog is
 * answered by a timer queued before the handler opens it. The tests check what reaches the engine,
 * the time controls, the form's fields and the configuration file. They add, edit and remove
 * resources, including a removal from the tree's context menu, and change demo and environment
 * settings. They also cover reset, width from aspect and the status bar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DemoEditorControls;
using Xunit;

namespace DemoEditorTests
{
	public class EditorMenuTests
	{
		[Fact]
		public void AResourceIsAddedEditedAndRemoved()
		{
			using (Editor ed = new Editor())
			{
				TreeView tree = ed.Get<TreeView>("TreeResConfig");
				// Runs once the add dialog is open; when adding, the path box is disabled.
				Editor.Answer(f =>
				{
					Assert.False(Editor.Control<TextBox>(f, "textBoxAddPath").Enabled);
					Editor.Control<TextBox>(f, "textBoxName").Text = "Logo";
					Editor.Control<TextBox>(f, "textBoxFile").Text = "logo.png";
				}, DialogResult.OK);
				ed.Call("OnAddResource", new MenuItem("Texture"), EventArgs.Empty);
				Assert.Equal(1, Module.ZALRABEX_Res_GetDemoResourceCount());
				Assert.Equal("logo.png", Engine.ResourceFile("Logo"));

				// Nodes[0] is the Texture group that holds the new resource.
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Editor.Answer(f =>
				{
					// The properties dialog opens filled with the current file.
					Assert.Equal("logo.png", Editor.Control<TextBox>(f, "textBoxFile").Text);
					Editor.Control<TextBox>(f, "textBoxName").Text = "Badge";
					Editor.Control<TextBox>(f, "textBoxFile").Text = "badge.png";
				}, DialogResult.OK);
				ed.Click("menuContextResourcesProperties_Click");
				Assert.Equal("Badge", tree.Nodes[0].Nodes[0].Text);
				Assert.Equal("badge.png", Engine.ResourceFile("Badge"));

				ed.Click("menuContextResourcesRemove_Click");
				Assert.Empty(tree.Nodes[0].Nodes);
				Assert.Equal(0, Module.ZALRABEX_Res_GetDemoResourceCount());
			}
		}

		[Fact]
		public void RemoveFromTheContextMenuOfAnOnlyChildLeavesTheTreeWorking()
		{
			using (Editor ed = new Editor())
			{
				Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxName").Text = "Sans", DialogResult.OK);
				ed.Call("OnAddResource", new MenuItem("Font"), EventArgs.Empty);
				TreeView tree = ed.Get<TreeView>("TreeResConfig");
				// Nodes[2] is the Font group.
				tree.Nodes[2].Expand();
				Rectangle r = tree.Nodes[2].Nodes[0].Bounds;

				// The right button opens the resource menu, and Remove is chosen in its loop
				ContextMenu menu = ed.Get<ContextMenu>("ContextMenuResources");
				// Posted before the press so that it runs inside the menu's loop: it hides the
				// menu's private Wnd window and then clicks Remove.
				ed.Form.BeginInvoke((MethodInvoker)delegate
				{
					Editor.Private<Control>(menu, "Wnd").Hide();
					ed.Get<MenuItem>("menuContextResourcesRemove").PerformClick();
				});
				// The right-button press opens the resource context menu.
				Editor.Mouse(tree, "OnMouseDown", r.X + 5, r.Y + 5, 1, MouseButtons.Right);
				Assert.Empty(tree.Nodes[2].Nodes);
				Assert.Equal(0, Module.ZALRABEX_Res_GetDemoResourceCount());

				// A move over the place where the node was must still be handled after it was
				// removed.
				Editor.Mouse(tree, "OnMouseMove", r.X + 5, r.Y + 60, 0, MouseButtons.None);
			}
		}

		[Fact]
		public void DemoSettingsChangeTheLengthOnEveryTimeView()
		{
			using (Editor ed = new Editor())
			{
				Editor.Answer(f =>
				{
					// The dialog opens showing the default 60 s length.
					Assert.Equal("60", Editor.Control<TextBox>(f, "textBoxLength").Text);
					Editor.Control<TextBox>(f, "textBoxLength").Text = "12.5";
					Editor.Control<TextBox>(f, "textBoxSoundtrack").Text = "music.ogg";
				}, DialogResult.OK);
				ed.Click("menuDemoSettings_Click");
				// The engine and all three time views take the new 12.5 s.
				Assert.Equal(12.5f, Engine.Length());
				Assert.Equal(12.5f, ed.Get<CustomTimeline>("Timeline").GetTimeLength());
				Assert.Equal(12.5f, ed.Get<CustomCurveEditor>("CurveEditor").GetTimeLength());
				Assert.Equal(12.5f, ed.Get<CustomColorEditor>("ColorEditor").GetTimeLength());
			}
		}

		[Fact]
		public void EnvironmentSettingsAreAppliedKeptAfterARestartAndResetDeletesThem()
		{
			File.Delete(Editor.ConfigFile);
			string strKept;
			using (Editor ed = new Editor())
			{
				Editor.Answer(f =>
				{
					Editor.Control<CheckBox>(f, "checkBoxSnapToGrid").Checked = false;
					Editor.Control<CheckBox>(f, "checkBoxLockFXLayer").Checked = true;
					// Counts below 1 are raised to 1
					Editor.Control<TextBox>(f, "textBoxLayerCount").Text = "0";
					Editor.Control<TextBox>(f, "textBoxAVIFramerate").Text = "-5";
					Editor.Control<ComboBox>(f, "comboBoxAspect").SelectedItem = "16:9";
				}, DialogResult.OK);
				ed.Click("menuOptionsEnvironmentSettings_Click");
				// A layer count of 0 and a frame rate of -5 both become 1; snap turned off reads
				// as a step of 0.
				Assert.Equal(1, ed.Get<CustomTimeline>("Timeline").LayerCount);
				Assert.Equal(0, ed.Get<CustomTimeguide>("TimeGuide").GetPixelSnap());
				Assert.Equal(1, ed.Get<int>("m_nAVIFramerate"));
				// Closing writes the configuration, which is read now because Dispose deletes the
				// file.
				ed.Form.Close();
				strKept = File.ReadAllText(Editor.ConfigFile);
			}
			// Put back so that the second editor starts from it.
			File.WriteAllText(Editor.ConfigFile, strKept);
			using (Editor ed = new Editor())
			{
				Assert.Equal(1, ed.Get<CustomTimeline>("Timeline").LayerCount);
				Assert.True(ed.Get<bool>("m_bHoldFXLayer"));
				Assert.Equal("16:9", ed.Get<string>("m_strDeviceAspect"));

				// A ratio not in the list stays when OK is pressed without picking one
				ed.Set("m_strDeviceAspect", "3:2");
				Editor.Answer(f => { }, DialogResult.OK);
				ed.Click("menuOptionsEnvironmentSettings_Click");
				Assert.Equal("3:2", ed.Get<string>("m_strDeviceAspect"));

				// Reset deletes the file and restores 50 layers and a snap of 5.
				ed.Click("menuOptionsResetConfig_Click");
				Assert.False(File.Exists(Editor.ConfigFile));
				Assert.Equal(50, ed.Get<CustomTimeline>("Timeline").LayerCount);
				Assert.Equal(5, ed.Get<CustomTimeguide>("TimeGuide").GetPixelSnap());
			}
		}

		[Fact]
		public void AdjustWidthTakesTheAspectAndFallsBackTo4By3ForOneNotInTheList()
		{
			using (Editor ed = new Editor())
			{
				Splitter top = ed.Get<Splitter>("SplitterTopBottom");
				Splitter right = ed.Get<Splitter>("SplitterTopRight");
				top.SplitPosition = 200;
				ed.Set("m_strDeviceAspect", "2:1");
				ed.Click("menuOptionsAdjustWidth_Click");
				// 2:1 on a top height of 200 gives 400.
				Assert.Equal(400, right.SplitPosition);
				ed.Set("m_strDeviceAspect", "3:2");
				ed.Click("menuOptionsAdjustWidth_Click");
				// 3:2 is not in the list, so 4:3 is used: 200 * 4 / 3 = 266.7, rounded to 267.
				Assert.Equal(267, right.SplitPosition);
			}
		}

		[Fact]
		public void TheStatusBarShowsMenuHelpTheLayerAndTimeUnderTheMouseAndViewportCoordinates()
		{
			using (Editor ed = new Editor())
			{
				// Hovering a menu item shows its help text.
				ed.Call("MenuSelected", ed.Get<MenuItem>("menuOptionsResetConfig"), EventArgs.Empty);
				Assert.Equal("Deletes the global configuration file from the temp folder", ed.Get<StatusBarPanel>("statusBarHelp").Text);

				CustomTimeline timeline = ed.Get<CustomTimeline>("Timeline");
				// Area1Width is the title column, so x is pixel 100, 2.00 s at 20 ms per pixel; y
				// 49 lies in layer 2's 22 px row.
				Editor.Mouse(timeline, "OnMouseMove", timeline.Area1Width + 100, 2 * 22 + 5, 0);
				Assert.Equal("Layer 2, Time: 2.00 s", ed.Get<StatusBarPanel>("statusBarLayerTime").Text);
				// Leaving the timeline clears the panel.
				ed.Call("Timeline_MouseLeave", timeline, EventArgs.Empty);
				Assert.Equal("", ed.Get<StatusBarPanel>("statusBarLayerTime").Text);

				// The default demo window is 800x600 with the viewport over all of it
				Panel render = ed.Get<Panel>("PanelRender");
				Editor.Mouse(render, "OnMouseMove", 400, 150, 0);
				Assert.Equal("0.500, 0.250", ed.Get<StatusBarPanel>("statusBarCoords").Text);
			}
		}
	}
}
