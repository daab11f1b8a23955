/*
 * Drives the timeline, timeguide, curve editor and color editor with no user. Each test builds a
 * control at a set size with Make, then feeds it synthetic mouse input and offscreen paints. It
 * checks the controls' own events, often logged as short strings so one assertion covers a whole
 * sequence, and their public getters. Positions are timeline pixels, so window x is the left
 * margin plus the pixel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DemoEditorControls;
using Xunit;
using Slice = DemoEditorControls.CustomTimeline.CTimeSliceNode;

namespace DemoEditorTests
{
	// Drives the controls through the protected OnMouse*/OnPaint that Windows Forms calls, so the
	// events reach the handlers wired in InitializeComponent.
	public unsafe class ControlsTests
	{
		/// <summary>
		/// Instance members that are not public: the protected On* methods and the private fields
		/// read below.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

		/// <summary>
		/// A negative leftMargin leaves LeftMargin alone; otherwise the property is looked up by
		/// name on the runtime type, and a control without it fails here with a
		/// NullReferenceException.
		/// </summary>
		static T Make<T>(int w, int h, int leftMargin = -1) where T : UserControl, new()
		{
			T c = new T();
			if (leftMargin >= 0)
				c.GetType().GetProperty("LeftMargin").SetValue(c, leftMargin);
			c.Size = new Size(w, h);
			c.CreateControl();
			return c;
		}

		/// <summary>
		/// ev omits the "On", so "MouseDown" calls OnMouseDown; Invoke dispatches virtually to the
		/// control's override, with one click and no wheel delta.
		/// </summary>
		static void Mouse(Control c, string ev, int x, int y, MouseButtons b = MouseButtons.Left)
		{
			typeof(Control).GetMethod("On" + ev, Hidden).Invoke(c, new object[] { new MouseEventArgs(b, 1, x, y, 0) });
		}

		/// <summary>
		/// One move only, so the control sees a single jump from press to release.
		/// </summary>
		static void Drag(Control c, int x0, int y0, int x1, int y1)
		{
			Mouse(c, "MouseDown", x0, y0);
			Mouse(c, "MouseMove", x1, y1);
			Mouse(c, "MouseUp", x1, y1);
		}

		static void Paint(Control c)
		{
			// Renders into a throwaway bitmap the control's size, clipped to the whole client
			// area.
			using (Bitmap bmp = new Bitmap(c.Width, c.Height))
			using (Graphics g = Graphics.FromImage(bmp))
				typeof(Control).GetMethod("OnPaint", Hidden).Invoke(c, new object[] { new PaintEventArgs(g, c.ClientRectangle) });
		}

		/// <summary>
		/// Rounds to whole milliseconds so a float such as 1.2999 reads as 1300.
		/// </summary>
		static int Ms(float t) { return (int) System.Math.Round(t * 1000); }

		// Timeline: title column 140 px, layers 22 px, snap 5; x = 140 + pixel.
		static int Row(int layer) { return layer * 22 + 11; }

		/// <summary>
		/// Logs the old slice, then the new one, as "begin-end@layer", for example "100-200@1
		/// 125-225@3".
		/// </summary>
		static List<string> RecordChanges(CustomTimeline tl)
		{
			List<string> log = new List<string>();
			tl.OnTimeSliceChange += (o, n) => log.Add(string.Format("{0}-{1}@{2} {3}-{4}@{5}", o.nBegin, o.nEnd, o.nLayer, n.nBegin, n.nEnd, n.nLayer));
			return log;
		}

		[Fact]
		public void Timeline_DragOnFreeSpotCreatesLastSlice()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			Slice created = null, erased = null;
			tl.OnEraseTimeSlice += (n, all) => erased = n;
			// The handler paints while the new slice exists, then discards it, so the erase event
			// must report that same node.
			tl.OnNewTimeSlice += n => { created = n; Paint(tl); tl.DeleteLastTimeSlice(); };
			tl.AddTimeSlice("other", 300, 400, 1, null, false);

			// Pixels 63 and 148 snap to 65 and 150 on layer 1, clear of the slice at 300-400.
			Drag(tl, 140 + 63, Row(1), 140 + 148, Row(1));

			Assert.Equal("65-150@1", string.Format("{0}-{1}@{2}", created.nBegin, created.nEnd, created.nLayer));
			Assert.Same(created, erased);

			// A plain click makes no slice
			created = null;
			Mouse(tl, "MouseDown", 140 + 200, Row(2));
			Mouse(tl, "MouseUp", 140 + 200, Row(2));
			Assert.Null(created);
			Assert.Null(tl.GetMovingTimeSlice());
		}

		[Fact]
		public void Timeline_DragMovesAndResizesSlice()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			tl.AddTimeSlice("fx", 100, 200, 1, null, true);
			List<string> log = RecordChanges(tl);

			Mouse(tl, "MouseDown", 140 + 150, Row(1));          // bar
			Mouse(tl, "MouseMove", 140 + 173, Row(3));          // +23 px snaps to +25, layer 3
			Mouse(tl, "MouseMove", 140 + 180, Row(3));          // +7 more: the 2 px left over count
			Mouse(tl, "MouseUp", 140 + 180, Row(3));
			Drag(tl, 140 + 230, Row(3), 140 + 302, Row(3));     // right end
			Drag(tl, 140 + 130, Row(3), 140 + 400, Row(3));     // left end stops a knot before the end
			Paint(tl);

			// Offsets count from the press, not the last snapped step: the second move is +30 in
			// all, giving 130-230. The right end at 302 snaps to 300. The left end is held at 286,
			// 14 px (twice the 7 px knot radius) before the end, which is not a multiple of 5.
			Assert.Equal(new[] { "100-200@1 125-225@3", "125-225@3 130-230@3", "130-230@3 130-300@3", "130-300@3 286-300@3" }, log);
		}

		[Fact]
		public void Timeline_ClickOnShowBoxTogglesLayer()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			Paint(tl);   // places the boxes
			// The box offsets are within one layer's row: adding 2 * 22 targets layer 2's box, and
			// + 6 lands inside it.
			int boxX = (int) typeof(CustomTimeline).GetField("m_nShowCheckBoxX", Hidden).GetValue(tl);
			int boxY = (int) typeof(CustomTimeline).GetField("m_nShowCheckBoxY", Hidden).GetValue(tl);
			List<string> log = new List<string>();
			tl.OnShowLayer += (layer, show) => log.Add(layer + ":" + show);

			Mouse(tl, "MouseDown", boxX + 6, 2 * 22 + boxY + 6);
			Mouse(tl, "MouseDown", boxX + 6, 2 * 22 + boxY + 6);
			Mouse(tl, "MouseDown", boxX + 40, 2 * 22 + boxY + 6);   // beside the box

			// Two presses hide layer 2, then show it again; the press beside the box raises
			// nothing.
			Assert.Equal(new[] { "2:False", "2:True" }, log);
		}

		[Fact]
		public void Timeline_PickZonesAndSelection()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			tl.AddTimeSlice("a", 100, 200, 0, null, false);
			tl.AddTimeSlice("b", 150, 300, 0, null, false);
			List<string> sel = new List<string>();
			tl.OnTimeSliceSelChange += n => sel.Add(n.pStrName);
			tl.OnTimeSliceContext += (n, x, y) => sel.Add("menu " + n.pStrName);

			// Overlaps go to the topmost (last added); knot radius 7 px around each end...
			int[] pixels = { 160, 107, 108, 293, 292 };
			CustomTimeline.EPickZone[] zones = new CustomTimeline.EPickZone[pixels.Length];
			for (int i = 0; i < pixels.Length; i++)
			{
				Mouse(tl, "MouseDown", 140 + pixels[i], Row(0));
				zones[i] = tl.GetMovingSlicePickZone();
				Mouse(tl, "MouseUp", 140 + pixels[i], Row(0));
			}
			// ...unless the active slice is under the mouse.
			Mouse(tl, "MouseDown", 140 + 120, Row(0));
			Mouse(tl, "MouseUp", 140 + 120, Row(0));
			Mouse(tl, "MouseDown", 140 + 160, Row(0), MouseButtons.Right);

			Assert.Equal(new[] { CustomTimeline.EPickZone.SLICE_BAR, CustomTimeline.EPickZone.SLICE_LEFT,
				CustomTimeline.EPickZone.SLICE_BAR, CustomTimeline.EPickZone.SLICE_RIGHT, CustomTimeline.EPickZone.SLICE_BAR }, zones);
			// Selection events fire only on a change. 160 picks b, 107 picks a by its left knot,
			// 108 stays on a, and 293 (300 - 7) picks b's right knot. 292 stays on b, and 120
			// picks a. The right click at 160 keeps the active a, so only its menu is raised.
			Assert.Equal(new[] { "b", "a", "b", "a", "menu a" }, sel);
		}

		[Fact]
		public void Timeline_DragsClampToTimelineAndLayers()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			tl.SetTimeLength(6.0f);   // 300 px
			tl.LayerCount = 4;
			Slice created = null;
			tl.OnNewTimeSlice += n => created = n;
			tl.AddTimeSlice("fx", 20, 60, 1, null, true);
			List<string> log = RecordChanges(tl);

			Drag(tl, 140 + 200, Row(2), 140 + 900, Row(2));   // new slice past the end
			Drag(tl, 140 + 40, Row(1), 140 - 100, 290);         // bar past the start and the last layer

			// The new slice's end is held at 300, the time length. The moved bar keeps its 40 px
			// with its begin held at 0, and y 290 is held at layer 3, the last of four.
			Assert.Equal("200-300@2", string.Format("{0}-{1}@{2}", created.nBegin, created.nEnd, created.nLayer));
			Assert.Equal(new[] { "20-60@1 0-40@3" }, log);
		}

		[Fact]
		public void Timeguide_ScrubRaisesSnappedTimes()
		{
			CustomTimeguide tg = Make<CustomTimeguide>(600, 60);
			tg.LeftMargin = 140;
			tg.AddTimeMark(2.0f);
			List<string> log = new List<string>();
			tg.OnBeginChangeTimePos += t => log.Add("begin " + Ms(t));
			tg.OnChangingTimePos += t => log.Add("changing " + Ms(t));
			tg.OnEndChangeTimePos += t => log.Add("end " + Ms(t));

			// Pixels 63 and 148 snap to 65 and 150, at 20 ms per pixel.
			Drag(tg, 140 + 63, 10, 140 + 148, 10);
			Paint(tg);

			// At 20 ms per pixel, begin reports the press at 65 px, 1300 ms, while the move and
			// the release both report 150 px, 3000 ms. The paint adds nothing.
			Assert.Equal(new[] { "begin 1300", "changing 3000", "end 3000" }, log);
		}

		[Fact]
		public void CurveEditor_AddMoveDeleteKey()
		{
			CustomCurveEditor ce = Make<CustomCurveEditor>(600, 300, 136);   // graphs 120 px high
			ce.OnCurveEvaluation += (f, c, fn, n, t0, t1) => { for (int i = 0; i < n; i++) f[i] = c[i] = fn[i] = 0.5f; };
			ce.Init(0, 200, new CustomCurveEditor.CNumericVarInfo());
			int changes = 0;
			ce.OnCurveChanged += () => changes++;
			int x = 136 + 1;   // window x of pixel 0

			Mouse(ce, "MouseDown", x + 100, 80);    // value (140 - 80) / 120 = 0.5
			Mouse(ce, "MouseMove", x + 120, 50);    // 0.75
			// At pixel 120 and y 50, the value is (140 - 50) / 120 = 0.75; the new key is the
			// middle one of three.
			CustomCurveEditor.CKeyNode key = (CustomCurveEditor.CKeyNode) ce.GetArrayKeys()[1];
			Assert.Equal(3, ce.GetArrayKeys().Count);
			Assert.Equal(120, key.nPos);
			Assert.Equal(0.75f, key.fValue);

			Mouse(ce, "MouseMove", x + 120, 299);   // out of the drag area
			Paint(ce);
			// The key is gone while the button is still held.
			Assert.Equal(2, ce.GetArrayKeys().Count);
			Mouse(ce, "MouseUp", x + 120, 299);
			Paint(ce);

			Assert.Equal(3, changes);
			Assert.Equal("Constant", ce.GetVarInfo().m_strFunction);

			// A new range reaches the host too
			((TextBox) typeof(CustomCurveEditor).GetField("textBoxCurveMax", Hidden).GetValue(ce)).Text = "2";
			Assert.Equal(2.0f, ce.GetCurveMax());
			Assert.Equal(4, changes);
		}

		[Fact]
		public void ColorEditor_AddMoveDeleteNode()
		{
			CustomColorEditor co = Make<CustomColorEditor>(600, 232, 120);
			// Three floats per sample, so 3 * n values.
			co.OnCurveEvaluation += (v, n, t0, t1) => { for (int i = 0; i < 3 * n; i++) v[i] = 0.5f; };
			co.Init(0, 200, 0, null, null, "Linear");
			((CustomColorEditor.CColorNode) co.GetArrayColors()[0]).color = Color.Red;
			int changes = 0;
			co.OnCurveChanged += () => changes++;
			int x = 120 + 1;

			Mouse(co, "MouseDown", x + 40, 15);     // on the strip
			Mouse(co, "MouseMove", x + 70, 38);
			CustomColorEditor.CColorNode node = (CustomColorEditor.CColorNode) co.GetArrayColors()[1];
			Assert.Equal(70, node.nPos);
			Assert.Equal(Color.Red.ToArgb(), node.color.ToArgb());

			Mouse(co, "MouseMove", x + 70, 150);    // out of the drag area
			Mouse(co, "MouseUp", x + 70, 150);
			Paint(co);

			Assert.Equal(2, co.GetArrayColors().Count);
			Assert.Equal(3, changes);

			// An interpolation not in the list leaves none picked
			co.Init(0, 200, 0, null, null, "Cubic");
			Assert.Equal("", co.GetInterpolation());
		}

		[Fact]
		public void SnapRoundsToNearestStepTiesDown()
		{
			// Snapping needs no size or handle. The timeline and timeguide already use a step of
			// 5, and the other two are set to it.
			CustomTimeline tl = new CustomTimeline();
			CustomTimeguide tg = new CustomTimeguide();
			CustomCurveEditor ce = new CustomCurveEditor();
			CustomColorEditor co = new CustomColorEditor();
			ce.SetPixelSnap(5);
			co.SetPixelSnap(5);

			foreach (System.Func<int, int> snap in new System.Func<int, int>[] { tl.SnapValue, tg.SnapValue, ce.SnapValue, co.SnapValue })
				Assert.Equal(new[] { 10, 15, 10, 0, -5 }, new[] { snap(12), snap(13), snap(10), snap(-4), snap(-7) });

			tl.SetPixelSnap(1);
			Assert.Equal(12, tl.SnapValue(12));
		}

		[Fact]
		public void ZoomRescalesSlicesKeysAndNodes()
		{
			CustomTimeline tl = Make<CustomTimeline>(600, 300);
			tl.AddTimeSlice("fx", 100, 151, 0, null, true);
			CustomCurveEditor ce = Make<CustomCurveEditor>(600, 300, 136);
			ce.Init(10, 60, new CustomCurveEditor.CNumericVarInfo());
			CustomColorEditor co = Make<CustomColorEditor>(600, 232, 120);
			co.Init(10, 60, 0, null, null, "Linear");
			CustomTimeguide tg = Make<CustomTimeguide>(600, 60);
			tg.LeftMargin = 100;
			tg.SetTimeLength(25.0f);   // 1250 px, and 500 px, the visible width, at 50 ms per pixel
			int painted = 0;
			ce.Paint += (o, e) => painted++;

			tl.ZoomLevel = 4;   // 20 -> 10 ms per pixel
			ce.ZoomLevel = 4;
			co.ZoomLevel = 1;   // 20 -> 100 ms per pixel
			tg.ZoomLevel = 2;

			Slice s = tl.GetActiveTimeSlice();
			// From 20 to 10 ms per pixel, positions double: 100-151 becomes 200-302, and the 60 s
			// default length spans 6000 px.
			Assert.Equal(new[] { 200, 302, 6000 }, new[] { s.nBegin, s.nEnd, tl.GetTimePixelsWidth() });
			Assert.Equal(100, ((CustomCurveEditor.CKeyNode) ce.GetArrayKeys()[1]).nPos);
			// The key at 50 px doubles to 100; the node's 50 px at 20 ms is 1000 ms, or 10 px at
			// 100 ms per pixel.
			Assert.Equal(10, ((CustomColorEditor.CColorNode) co.GetArrayColors()[1]).nPos);
			Assert.Equal(1, painted);
			// Everything fits: no scrolling, also after zooming in on a short demo
			Assert.Equal(0, tg.GetXOffset());
			tg.SetTimeLength(2.0f);
			tg.ZoomLevel = 3;
			Assert.Equal(0, tg.GetXOffset());
		}
	}
}
