/*
 * Tests that the effect editor's parameter panel shows each variable of a new effect and writes
 * every edit through to the engine. Each test builds an Editor inside a using block and adds one
 * effect with CreateEffect, which returns the id that later Engine queries take. It then picks a
 * variable with Select and drives the dialog that selection shows. The checks read back
 * Engine.Value at a given time, Engine.ResourceSlot, the tree node text and the bottom tab that is
 * open.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DemoEditorControls;
using Xunit;

namespace DemoEditorTests
{
	public class EditorParameterTests
	{
		/// <summary>
		/// Nodes.Find with searchAllChildren true matches the node's Name key, not its Text, which
		/// reads like "Alpha = 1". Setting SelectedNode is what makes the editor show the matching
		/// dialog. If no node has that name, found[0] throws IndexOutOfRangeException.
		/// </summary>
		private static TreeNode Select(Editor ed, string strName)
		{
			TreeView tree = ed.Get<TreeView>("TreeFXConfig");
			TreeNode[] found = tree.Nodes.Find(strName, true);
			tree.SelectedNode = found[0];
			return found[0];
		}

		[Fact]
		public void TheTreeShowsEachValueAndEachDialogSendsItsValueToTheEngine()
		{
			using (Editor ed = new Editor())
			{
				string strFX = ed.CreateEffect("Sprite", 0, 100, 0);
				Assert.Equal("Alpha = 1", ed.Get<TreeView>("TreeFXConfig").Nodes.Find("Alpha", true)[0].Text);

				Select(ed, "Alpha");
				DlgEditNumerical numerical = ed.Get<DlgEditNumerical>("m_pDlgEditNumerical");
				Assert.True(numerical.Visible);
				Assert.Equal("1", numerical.GetConstantValue());
				numerical.SetConstantValue("0.25");
				Assert.Equal("0.25", Engine.Value(strFX, "Alpha", 0.0f));
				// Text that is no number is sent as 0
				numerical.SetConstantValue("abc");
				Assert.Equal("0", Engine.Value(strFX, "Alpha", 0.0f));

				Select(ed, "Caption");
				ed.Get<DlgEditString>("m_pDlgEditString").SetString("Bye");
				Assert.Equal("Bye", Engine.Value(strFX, "Caption", 0.0f));
				Assert.Equal("Caption = Bye", ed.Get<TreeView>("TreeFXConfig").SelectedNode.Text);

				Select(ed, "Blend mode");
				ed.Get<DlgEditCombo>("m_pDlgEditCombo").SetActiveOption("Additive");
				Assert.Equal("Additive", Engine.Value(strFX, "Blend mode", 0.0f));

				Select(ed, "Tint");
				Assert.True(ed.Get<DlgEditColor>("m_pDlgEditColor").Visible);
				ed.Call("EditColor_OnConstantValueChanged", 1.0f, 0.5f, 0.0f);
				Assert.Equal("1 0.5 0", Engine.Value(strFX, "Tint", 0.0f));

				// Answer is set up before OnAddResource opens the name dialog; it fills
				// textBoxName with "Stone" and closes the dialog with OK.
				Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxName").Text = "Stone", DialogResult.OK);
				ed.Call("OnAddResource", new MenuItem("Texture"), EventArgs.Empty);
				Select(ed, "Texture");
				ed.Get<DlgEditResource>("m_pDlgEditResource").SetActiveResource("Stone");
				Assert.Equal("Stone", Engine.ResourceSlot(strFX, "Texture"));
			}
		}

		[Fact]
		public void NumericAndColorVariablesBecomeCurvesEditedInTheirEditors()
		{
			using (Editor ed = new Editor())
			{
				string strFX = ed.CreateEffect("Sprite", 0, 100, 0);
				Select(ed, "Alpha");
				// Leaving constant mode opens the curve editor on tab 1. The timer is not started,
				// and the curve still gives 0 at 1 s.
				ed.Get<DlgEditNumerical>("m_pDlgEditNumerical").SetConstant(false, false);
				Assert.Equal(1, ed.Get<TabControl>("TabBottom").SelectedIndex);
				Assert.False(Module.ZALRABEX_Timer_IsTiming());
				Assert.Equal("0", Engine.Value(strFX, "Alpha", 1.0f));

				// Drag the last key (at 2 s, value 0) to the top of the graph: the curve rises to its max of 1
				CustomCurveEditor curve = ed.Get<CustomCurveEditor>("CurveEditor");
				// Index 1 is the last key. Its window x is its pixel offset from time 0, mapped to
				// window space and shifted by LeftMargin.
				CustomCurveEditor.CKeyNode last = (CustomCurveEditor.CKeyNode)curve.GetArrayKeys()[1];
				int x = curve.LeftMargin + curve.PixelsToWindow(curve.TimeToPixels(0.0f) + last.nPos);
				// 20 plus the graph height is the bottom edge of the graph, so the drag to y 20
				// spans its full height.
				int y = 20 + Editor.Private<int>(curve, "m_nGraphsHeight");
				Editor.Drag(curve, x, y, x, 20);
				Assert.Equal(1.0f, last.fValue, 2);
				// With the end key now at 1, the value at 1 s is 0.5, halfway up. InvariantCulture
				// keeps "0.5" parsing the same in any locale.
				Assert.Equal(0.5f, float.Parse(Engine.Value(strFX, "Alpha", 1.0f), System.Globalization.CultureInfo.InvariantCulture), 2);

				// Back to a constant closes the curve editor
				ed.Get<DlgEditNumerical>("m_pDlgEditNumerical").SetConstantValue("0.75");
				Assert.Equal(0, ed.Get<TabControl>("TabBottom").SelectedIndex);
				Assert.Equal("0.75", Engine.Value(strFX, "Alpha", 1.0f));

				Select(ed, "Tint");
				ed.Get<DlgEditColor>("m_pDlgEditColor").SetConstant(false);
				// A color curve opens on tab 2 and starts black, so it reads "0 0 0".
				Assert.Equal(2, ed.Get<TabControl>("TabBottom").SelectedIndex);
				Assert.Equal("0 0 0", Engine.Value(strFX, "Tint", 1.0f));
				// Recolor the first node white by double-click: the curve runs from white to black
				CustomColorEditor color = ed.Get<CustomColorEditor>("ColorEditor");
				ColorDialog dialog = Editor.Private<ColorDialog>(color, "colorDialog");
				// The answer result is null because the action presses the dialog's own OK button
				// after setting the panel color.
				Editor.Answer(f =>
				{
					Editor.Private<Panel>(dialog, "selectedColorPanel").BackColor = Color.White;
					Editor.Private<Button>(dialog, "okButton").PerformClick();
				}, null);
				// The mouse-down lands on time 0 and picks the first color node. OnDoubleClick is
				// protected on Control, so it is called through reflection; it opens colorDialog,
				// which the answer above handles.
				Editor.Mouse(color, "OnMouseDown", color.LeftMargin + color.PixelsToWindow(0), 30, 2);
				typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(color, new object[] { EventArgs.Empty });
				Assert.Equal("1 1 1", Engine.Value(strFX, "Tint", 0.0f));
			}
		}

		[Fact]
		public void TheResourceTheOpenDialogShowsIsRenamedAndRemovedInTheEngineTheTreeAndTheDialog()
		{
			using (Editor ed = new Editor())
			{
				string strFX = ed.CreateEffect("Sprite", 0, 100, 0);
				// "Stones" is listed first, and "Stone" begins it
				foreach (string strName in new[] { "Stones", "Stone" })
				{
					Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxName").Text = strName, DialogResult.OK);
					ed.Call("OnAddResource", new MenuItem("Texture"), EventArgs.Empty);
				}
				TreeNode slot = Select(ed, "Texture");
				DlgEditResource dialog = ed.Get<DlgEditResource>("m_pDlgEditResource");
				ComboBox combo = Editor.Private<ComboBox>(dialog, "comboBox");
				dialog.SetActiveResource("Stone");
				Assert.Equal("Stone", Engine.ResourceSlot(strFX, "Texture"));

				TreeView tree = ed.Get<TreeView>("TreeResConfig");
				// Under the first category, index 1 is "Stone", the resource the slot now uses.
				tree.SelectedNode = tree.Nodes[0].Nodes[1];
				Editor.Answer(f => Editor.Control<TextBox>(f, "textBoxName").Text = "Ston", DialogResult.OK);
				ed.Click("menuContextResourcesProperties_Click");
				// After the rename the combo keeps its order, and the engine slot follows the new
				// name.
				Assert.Equal(new object[] { "Stones", "Ston" }, combo.Items.Cast<object>());
				Assert.Equal("Ston", Engine.ResourceSlot(strFX, "Texture"));

				ed.Click("menuContextResourcesRemove_Click");
				Assert.Single(tree.Nodes[0].Nodes);
				Assert.Equal(1, Module.ZALRABEX_Res_GetDemoResourceCount());
				// Removing the resource leaves the dialog open. Its list drops the name, the slot
				// becomes empty and the tree shows "Texture = ".
				Assert.True(dialog.Visible);
				Assert.Equal(new object[] { "Stones" }, combo.Items.Cast<object>());
				Assert.Equal("", Engine.ResourceSlot(strFX, "Texture"));
				Assert.Equal("Texture = ", slot.Text);
			}
		}

		[Fact]
		public void AnotherEffectLeavesNoEditingDialogAndNoCurrentVariable()
		{
			using (Editor ed = new Editor())
			{
				string strCamera = ed.CreateEffect("Camera", 0, 100, 1);
				ed.CreateEffect("Sprite", 0, 100, 0);
				Select(ed, "Alpha");
				// A click on the other effect's slice
				CustomTimeline timeline = ed.Get<CustomTimeline>("Timeline");
				// Pressing and releasing on the timeline at pixel 50 selects the other effect's
				// slice.
				Editor.Mouse(timeline, "OnMouseDown", timeline.PixelsToWindow(50), 22 + 11);
				Editor.Mouse(timeline, "OnMouseUp", timeline.PixelsToWindow(50), 22 + 11);
				Assert.Equal(strCamera, ed.Get<string>("m_strCurrentEffect"));
				Assert.Equal("", ed.Get<string>("m_strCurrentVar"));
				// The dialog field name is passed as the assert message, so a failure names the
				// dialog that stayed visible.
				foreach (string strDialog in new[] { "m_pDlgEditNumerical", "m_pDlgEditColor", "m_pDlgEditString", "m_pDlgEditCombo", "m_pDlgEditResource" })
					Assert.False(ed.Get<Control>(strDialog).Visible, strDialog);
			}
		}

		[Fact]
		public void ALockedConstantCannotBecomeACurve()
		{
			using (Editor ed = new Editor())
			{
				string strFX = ed.CreateEffect("Sprite", 0, 100, 0);
				Select(ed, "Depth");
				DlgEditNumerical numerical = ed.Get<DlgEditNumerical>("m_pDlgEditNumerical");
				// Depth is locked to a constant, so the curve radio button is disabled.
				Assert.False(Editor.Private<RadioButton>(numerical, "radioCurveEditor").Enabled);
				// Even when forced out of constant mode, Depth stays a constant 0, and the tree
				// text still begins with "Depth = 0".
				numerical.SetConstant(false, true);
				Assert.Equal("0", Engine.Value(strFX, "Depth", 1.0f));
				Assert.StartsWith("Depth = 0", ed.Get<TreeView>("TreeFXConfig").SelectedNode.Text);
			}
		}
	}
}
