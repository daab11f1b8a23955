/*
 * A Windows Forms control that shows and edits a color curve laid out along a pixel timeline.
 * Color nodes live in m_pArrayColors, placed in pixels counted from m_nXBegin, and a
 * milliseconds-per-pixel scale set by the zoom level converts between seconds and pixels. Init
 * loads the nodes, and SetZoomLevel rescales every stored pixel value so times stay put. Paint
 * draws into an off-screen bitmap made by MyResize, raising OnCurveEvaluation with an unmanaged
 * buffer that a handler fills with RGB values for the visible columns, and then copies the bitmap
 * to the screen. Changing the interpolation choice raises OnCurveChanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for CustomColorEditor.
	/// </summary>
	public partial class CustomColorEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelOptions;
		/// <summary>
		/// Holds "Step", "Linear" and "Spline"; its selected item is what GetInterpolation returns
		/// and what Init selects by name.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxInterpolation;
		private System.Windows.Forms.Label labelInterpolation;
		private System.Windows.Forms.ColorDialog colorDialog;

		public CustomColorEditor()
		{
			OnCurveChanged = null;
			OnCurveEvaluation = null;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_nXEnd = 0;
            m_nXBegin = 0;
            m_nXOffset = 0;
            // Must agree with m_nZoomLevel below: 20 ms per pixel is the value SetZoomLevel gives
            // level 3, and it rescales from whatever scale was in place before.
            m_nMilisecPerPixel = 20;
            m_fTimeVerticalGuide = 0.0f;
            m_fTimeCheckpoint = 0.0f;
            m_nZoomLevel = 3;
            m_nLeftMargin = 0;
            m_fTimeLength = 60.0f;
            m_nSnapPixels = 0;
            // With 60 s at 20 ms per pixel this is 60000 / 20 + 0.5 = 3000.5, stored as 3000
            // pixels.
            m_nTimelineWidth = (int)(m_fTimeLength * 1000 / (m_nMilisecPerPixel) + 0.5f);
            m_nOrder = 0;

            m_pMovingNode = null;

            m_bMovingDelete = false;
            m_pDeleteNode = null;

            m_pArrayColors = new ArrayList();
            m_pArrayTimeMarks = new ArrayList();

            // Opaque together with AllPaintingInWmPaint and UserPaint leaves the background
            // unerased, so the Paint handler has to cover the whole back buffer on every repaint;
            // ResizeRedraw repaints after each resize.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);


        // Selecting an item raises SelectedIndexChanged, which runs before any handler is attached
        // and before the back buffer exists, so the Paint guard returns early.
        int index = comboBoxInterpolation.FindString("Spline");
			comboBoxInterpolation.SelectedIndex = index;


            m_pBitmapBackbuffer = null;
            m_pGraphics = null;
            // Creates the first back buffer, sized to the client width minus m_nLeftMargin (0 at
            // this point).
            MyResize();
        }

        /// <summary>
        /// Horizontal scroll in timeline pixels; PixelsToWindow and WindowToPixels subtract and add
        /// it.
        /// </summary>
        public int XOffset
        {
            get { return m_nXOffset; }
            set
            {
                m_nXOffset = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// The setter goes through SetZoomLevel, so values outside 1 to 5 are clamped and all pixel
        /// positions are rescaled before the repaint.
        /// </summary>
        public int ZoomLevel
        {
            get { return m_nZoomLevel; }
            set
            {
                SetZoomLevel(value);
                this.Refresh();
            }
        }

        /// <summary>
        /// Also sets the options panel width; Paint copies the back buffer to the right of this
        /// margin, but the buffer is only resized again on the next Resize.
        /// </summary>
        public int LeftMargin
        {
            set
            {
                m_nLeftMargin = value;
			    panelOptions.Width = value;
                this.Refresh();
            }

            get
            {
                return m_nLeftMargin;
            }

        }

        /// <summary>
        /// Times are in seconds and duplicates are kept; Paint draws each mark as a green
        /// full-height line.
        /// </summary>
        public void AddTimeMark(float fTime)
        {

            CTimeMark pMark = new CTimeMark(fTime);

            m_pArrayTimeMarks.Add(pMark);
        }

        public void RemoveTimeMarks()
        {
            m_pArrayTimeMarks.Clear();
        }

        /// <summary>
        /// Only stores the time; the blue line appears on the next repaint.
        /// </summary>
        public void SetCheckpoint(float fTime)
        {
            m_fTimeCheckpoint = fTime;
        }

        /// <summary>
        /// pfValues holds nValues RGB triples, nominally 0 to 1, and pfTimes holds nValues times in
        /// seconds. With no data, two black end nodes are created instead and OnCurveChanged is
        /// raised. The call returns true on either path.
        /// </summary>
        unsafe public bool Init(int xBegin, int xEnd, int nValues,
                                float* pfValues, float* pfTimes, string pStrInterpolation)
        {
            m_nXBegin = xBegin;
            m_nXEnd = xEnd;
            CColorNode pNode;
            int i;
            int r, g, b;

            // Previous nodes are dropped, but m_nOrder is not reset, so repeated empty loads keep
            // handing out larger order numbers.
            m_pArrayColors.Clear();

            if (pfValues == null || pfTimes == null || nValues == 0)
            {

                pNode = new CColorNode();
                pNode.color = Color.Black;
                pNode.bExtreme = true;
                pNode.nPos = 0;
                pNode.nOrder = m_nOrder;
                m_nOrder = m_nOrder + 1;
                m_pArrayColors.Add(pNode);


                pNode = new CColorNode();
                pNode.color = Color.Black;
                pNode.bExtreme = true;
                // Node positions are offsets from m_nXBegin, so the second end node sits exactly
                // on m_nXEnd.
                pNode.nPos = xEnd - xBegin;
                pNode.nOrder = m_nOrder;
                m_nOrder = m_nOrder + 1;
                m_pArrayColors.Add(pNode);
                this.raise_OnCurveChanged();

            }
            else
            {

                for (i = 0; i < nValues; i++)
                {
                    pNode = new CColorNode();

                    // Truncates rather than rounds; for example 0.5 gives 127.5 and becomes 127.
                    // Out-of-range inputs are clamped just below.
                    r = (int)((double)pfValues[3 * i + 0] * 255);
                    g = (int)((double)pfValues[3 * i + 1] * 255);
                    b = (int)((double)pfValues[3 * i + 2] * 255);

                    //Clamp
                    if (r < 0)
                        r = 0;
                    else if (r > 255)
                        r = 255;

                    if (g < 0)
                        g = 0;
                    else if (g > 255)
                        g = 255;

                    if (b < 0)
                        b = 0;
                    else if (b > 255)
                        b = 255;

                    pNode.color = Color.FromArgb(r, g, b);

                    // The first and last nodes are ends; with nValues of 1, the single node is
                    // both.
                    if (i == 0 || i == (nValues - 1))
                        pNode.bExtreme = true;
                    else
                        pNode.bExtreme = false;

                    // Uses the current zoom; 1.5 s at 20 ms per pixel gives 1500 / 20 + 0.5,
                    // stored as 75.
                    pNode.nPos = TimeToPixels(pfTimes[i]);
                    pNode.nOrder = i;

                    m_pArrayColors.Add(pNode);
                }

            }

            // FindString matches the first item starting with the text, ignoring case, and returns
            // -1 on no match, which clears the selection. A changed index raises OnCurveChanged
            // through the SelectedIndexChanged handler.
            int nIndex = comboBoxInterpolation.FindString(pStrInterpolation);
            comboBoxInterpolation.SelectedIndex = nIndex;

            this.Refresh();

            return true;
        }

        public string GetInterpolation()
        {
            object pObj = comboBoxInterpolation.SelectedItem;
            // Init leaves none picked for a name not in the list, which gives ""
            return Convert.ToString(pObj);
        }




        /// <summary>
        /// Returns the live list itself, so changes made by the caller show up in the next paint.
        /// </summary>
        public ArrayList GetArrayColors()
        {
            return m_pArrayColors;
        }

        /// <summary>
        /// Clamps to 1 to 5 and picks a milliseconds-per-pixel value, then scales every pixel
        /// quantity by old/new. Going from level 3 (20) to level 4 (10) gives a factor of 2, so a
        /// width of 3000 becomes 6000 and a node at 75 moves to 150. It does not repaint.
        /// </summary>
        public void SetZoomLevel(int nValue)
        {


            if (nValue < 1)
                nValue = 1;
            else if (nValue > 5)
                nValue = 5;

            float fFactor;
            int nPrevMilisPerPixel = m_nMilisecPerPixel;

            // The clamp above keeps nValue - 1 within 0 to 4, so one case always runs.
            switch (nValue - 1)
            {
                case 0:
                    m_nMilisecPerPixel = 100;
                    break;
                case 1:
                    m_nMilisecPerPixel = 50;
                    break;
                case 2:
                    m_nMilisecPerPixel = 20;
                    break;
                case 3:
                    m_nMilisecPerPixel = 10;
                    break;
                case 4:
                    m_nMilisecPerPixel = 2;
                    break;
            }

            fFactor = ((float)nPrevMilisPerPixel) / m_nMilisecPerPixel;

            m_nZoomLevel = nValue;

            m_nTimelineWidth = (int)(m_nTimelineWidth * fFactor + 0.5f);
            m_nXOffset = (int)(m_nXOffset * fFactor + 0.5f);

            m_nXBegin = (int)(m_nXBegin * fFactor + 0.5f);
            m_nXEnd = (int)(m_nXEnd * fFactor + 0.5f);

            CColorNode pNode;
            System.Collections.IEnumerator i = m_pArrayColors.GetEnumerator();
            while (i.MoveNext())
            {
                pNode = i.Current as CColorNode;
                pNode.nPos = (int)(pNode.nPos * fFactor + 0.5f);

            }
        }

        /// <summary>
        /// Stored in seconds and drawn as a red line on the next repaint.
        /// </summary>
        public void SetTimeVerticalGuide(float fTime)
        {
            m_fTimeVerticalGuide = fTime;
        }

        public int GetTimePixelsWidth()
        {
            return m_nTimelineWidth;
        }

        /// <summary>
        /// Converts a timeline pixel to a back-buffer x: with an offset of 100, pixel 150 maps to
        /// 51. WindowToPixels below is the exact inverse.
        /// </summary>
        public int PixelsToWindow(int x)
        {
            return x - m_nXOffset + 1;
        }

        public int WindowToPixels(int x)
        {
            return x + m_nXOffset - 1;
        }

        /// <summary>
        /// Rounds to the nearest pixel: 0.03 s at 20 ms per pixel is 1.5 + 0.5, stored as 2.
        /// </summary>
        public int TimeToPixels(float fTime)
        {
            return (int)(fTime * 1000 / (float)m_nMilisecPerPixel + 0.5f);
        }


        /// <summary>
        /// No rounding; 75 pixels at 20 ms per pixel gives 1.5 s.
        /// </summary>
        public float PixelsToTime(int nPixels)
        {
            return (float)(m_nMilisecPerPixel * nPixels * 0.001f);
        }

        public int GetPixelSnap()
        {
            return m_nSnapPixels;
        }
        public void SetPixelSnap(int nPixels)
        {
            m_nSnapPixels = nPixels;
        }

        /// <summary>
        /// For non-negative values this rounds to the nearest multiple of the snap size, with ties
        /// going down. With a snap size of 10, 14 and 15 give 10 and 16 gives 20. A snap size of 0
        /// or 1 returns the value unchanged.
        /// </summary>
        public int SnapValue(int value)
        {
            int low;
            int high;

            if (m_nSnapPixels <= 1)
                return value;

            low = value - (value % m_nSnapPixels);
            high = m_nSnapPixels + low;

            if ((value - low) <= (high - value))
                return low;
            else
                return high;

        }

        public float GetTimeLength()
        {
            return m_fTimeLength;
        }

        public bool SetTimeLength(float fValue)
        {
            m_fTimeLength = fValue;
            // Truncates where the constructor rounds, and uses the current zoom, so the width
            // matches the scale in force at the time of the call.
            m_nTimelineWidth = (int)(m_fTimeLength * 1000 / m_nMilisecPerPixel);
            return true;
        }

        /// <summary>
        /// x is a back-buffer coordinate. The area is the band from y -25 to 93, plus 50 pixels of
        /// slack past each end of the timeline.
        /// </summary>
        public bool InsideDragArea(int x, int y)
        {

            if (x < 0)
                return false;

            int xPixels = WindowToPixels(x);

            if ((y >= -25) && (y <= 93) &&
                (xPixels >= m_nXBegin - 50) && (xPixels <= m_nXEnd + 50))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hits a node within 5 pixels of its position, in the band y 25 to 43 that covers its
        /// drawn triangle and swatch. The loop does not stop at a hit, so when nodes overlap the
        /// last one in the list wins. *pbIsExtreme is written only on a hit, and null means no node
        /// was hit.
        /// </summary>
        unsafe public CColorNode GetColorNode(int x, int y, bool* pbIsExtreme)
        {
            CColorNode pIter;
            CColorNode pSelected;
            // Turns the window x into the same offset-from-m_nXBegin space used by node positions.
            int nPos = WindowToPixels(x) - m_nXBegin;

            pSelected = null;


            System.Collections.IEnumerator i = m_pArrayColors.GetEnumerator();
            while (i.MoveNext())
            {
                pIter = i.Current as CColorNode;


                if ((nPos <= (pIter.nPos + 5)) && (nPos >= (pIter.nPos - 5)) && ((y >= 25) && (y <= 43)))
                {
                    *pbIsExtreme = pIter.bExtreme;
                    pSelected = pIter;
                }
            }

            return pSelected;
        }

		#region Designer stuff.

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				// The back buffer and its Graphics go with the control
				if( m_pGraphics != null )
					m_pGraphics.Dispose();
				if( m_pBitmapBackbuffer != null )
					m_pBitmapBackbuffer.Dispose();
			}
			base.Dispose( disposing );
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        void InitializeComponent()
        {
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.labelInterpolation = new System.Windows.Forms.Label();
			this.comboBoxInterpolation = new System.Windows.Forms.ComboBox();
			this.panelOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// colorDialog
			// 
			this.colorDialog.FullOpen = true;
			// 
			// panelOptions
			// 
			this.panelOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.labelInterpolation,
																					   this.comboBoxInterpolation});
			this.panelOptions.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelOptions.Location = new System.Drawing.Point(0, 0);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(120, 232);
			this.panelOptions.TabIndex = 0;
			// 
			// labelInterpolation
			// 
            this.labelInterpolation.Anchor = ((System.Windows.Forms.AnchorStyles)(
                ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInterpolation.Location = new System.Drawing.Point(16, 16);
			this.labelInterpolation.Name = "labelInterpolation";
			this.labelInterpolation.Size = new System.Drawing.Size(72, 16);
			this.labelInterpolation.TabIndex = 1;
			this.labelInterpolation.Text = "Interpolation:";
			// 
			// comboBoxInterpolation
			// 
            this.comboBoxInterpolation.Anchor = ((System.Windows.Forms.AnchorStyles)(
                ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInterpolation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInterpolation.Items.AddRange(new object[] {
																	   "Step",
																	   "Linear",
																	   "Spline"});
			this.comboBoxInterpolation.Location = new System.Drawing.Point(16, 40);
			this.comboBoxInterpolation.Name = "comboBoxInterpolation";
			this.comboBoxInterpolation.Size = new System.Drawing.Size(84, 21);
			this.comboBoxInterpolation.TabIndex = 0;
			this.comboBoxInterpolation.SelectedIndexChanged += new System.EventHandler(this.comboBoxInterpolation_SelectedIndexChanged);
			// 
			// CustomColorEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelOptions});
			this.Name = "CustomColorEditor";
			this.Size = new System.Drawing.Size(304, 232);
			this.Click += new System.EventHandler(this.CustomColorEditor_Click);
			this.Resize += new System.EventHandler(this.CustomColorEditor_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomColorEditor_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomColorEditor_Paint);
			this.DoubleClick += new System.EventHandler(this.CustomColorEditor_DoubleClick);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomColorEditor_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomColorEditor_MouseDown);
			this.panelOptions.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion

        private Point m_mousePos;

        /// <summary>
        /// The back buffer and the Graphics drawn into it are always disposed and recreated
        /// together in MyResize.
        /// </summary>
        private Bitmap m_pBitmapBackbuffer;
        private Graphics m_pGraphics;
        private int m_nXOffset;
        private int m_nXBegin;	// Start of the time line pixels
        private int m_nXEnd;	// End of the time line pixels
        /// <summary>
        /// One of 100, 50, 20, 10 or 2, for zoom levels 1 to 5.
        /// </summary>
        private int m_nMilisecPerPixel;
        private float m_fTimeVerticalGuide;
        private float m_fTimeCheckpoint;
        private int m_nZoomLevel;
        private int m_nLeftMargin;
        private float m_fTimeLength;
        private int m_nSnapPixels;
        private int m_nTimelineWidth;
        /// <summary>
        /// Order number given to the next node created by an empty Init.
        /// </summary>
        private int m_nOrder;


        /// <summary>
        /// Drag state; MouseUp clears it together with m_bMovingDelete.
        /// </summary>
        private CColorNode m_pMovingNode;


        private bool m_bMovingDelete;
        private CColorNode m_pDeleteNode;

        /// <summary>
        /// CColorNode items in the order they were added; the nested comparers sort them by nPos or
        /// by nOrder.
        /// </summary>
        private ArrayList m_pArrayColors;

        private ArrayList m_pArrayTimeMarks;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// One key of the curve: its color, whether it is an end node, its pixel offset from
        /// m_nXBegin, and its order number.
        /// </summary>
        public class CColorNode
        {

            public Color color;
            public bool bExtreme;
            public int nPos;
            public int nOrder;

            /// <summary>
            /// Copies all four fields, so changing the copy leaves the source unchanged.
            /// </summary>
            public CColorNode(CColorNode pNode)
            {
                color = pNode.color;
                bExtreme = pNode.bExtreme;
                nPos = pNode.nPos;
                nOrder = pNode.nOrder;
            }

            public CColorNode()
            {
                color = Color.Black;
            }

            /// <summary>
            /// Both arguments must be CColorNode; equal positions compare as 0.
            /// </summary>
            public class CComparerColorPos : IComparer
            {

                public virtual int Compare(object x, object y)
                {
                    CColorNode node1 = x as CColorNode;
                    CColorNode node2 = y as CColorNode;

                    int pos1 = node1.nPos;
                    int pos2 = node2.nPos;

                    if (pos1 < pos2) return -1;

                    if (pos1 > pos2) return 1;

                    return 0;
                }
            }


            /// <summary>
            /// Same pattern as the position comparer, keyed on nOrder.
            /// </summary>
            public class CComparerColorOrder : IComparer
            {

                public virtual int Compare(object x, object y)
                {
                    CColorNode node1 = x as CColorNode;
                    CColorNode node2 = y as CColorNode;

                    int pos1 = node1.nOrder;
                    int pos2 = node2.nOrder;

                    if (pos1 < pos2) return -1;

                    if (pos1 > pos2) return 1;

                    return 0;
                }
            }
        }

        /// <summary>
        /// A marker time in seconds, drawn as a full-height green line.
        /// </summary>
        public class CTimeMark
        {
            public float fTime;

            public CTimeMark(float fTheTime)
            {
                fTime = fTheTime;
            }

            public CTimeMark()
            {
                fTime = 0;
            }
        }

        /// <summary>
        /// Everything is drawn into the back buffer, then copied once to the screen at the left
        /// margin. When enabled, it draws node handles, the gradient bar and three channel plots
        /// fed by OnCurveEvaluation. When disabled, it draws a message instead. Marker lines are
        /// drawn in both cases.
        /// </summary>
        unsafe private void CustomColorEditor_Paint(object sender, PaintEventArgs e)
        {
            // The buffer is missing during construction, before MyResize has run.
            if (m_pGraphics == null || m_pBitmapBackbuffer == null)
                return;

            m_pGraphics.FillRectangle(Brushes.DarkGray,
                                  0, 0,
                                  Width - m_nLeftMargin, Height);


            int i;

            if (this.Enabled)
            {
                int nWindowXBegin = PixelsToWindow(m_nXBegin);
                int nWindowXEnd = PixelsToWindow(m_nXEnd);
                // Height of each of the three channel strips: a 232-pixel buffer gives (232 - 80)
                // / 3 = 50.
                int nTriangleHeight = ((m_pBitmapBackbuffer.Height - 80) / 3);

                CColorNode node;

                System.Collections.IEnumerator enumNodes = m_pArrayColors.GetEnumerator();

                while (enumNodes.MoveNext())
                {
                    node = enumNodes.Current as CColorNode;

                    PointF[] points = new PointF[3];
                    // The triangle tip is at y 25 and its base at y 33, 5 pixels either side of
                    // the node. The 10x10 swatch below spans y 33 to 43, matching the hit band in
                    // GetColorNode.
                    points[0] = new PointF(node.nPos + nWindowXBegin, 25);
                    points[1] = new PointF(node.nPos + (nWindowXBegin - 5), 33);
                    points[2] = new PointF(nWindowXBegin + node.nPos + 5, 33);

                    m_pGraphics.FillPolygon(Brushes.LightGray, points);
                    m_pGraphics.DrawPolygon(Pens.Black, points);

                    SolidBrush brush = new SolidBrush(node.color);

                    m_pGraphics.FillRectangle(Brushes.LightGray, node.nPos + (nWindowXBegin - 5), 33, 10, 10);

                    m_pGraphics.FillRectangle(brush, node.nPos + nWindowXBegin - 3, 34, 7, 8);
                    m_pGraphics.DrawRectangle(Pens.Black, node.nPos + (nWindowXBegin - 5), 33, 10, 10);

                    Point p1 = new Point(nWindowXBegin + node.nPos + 4, 33);
                    Point p2 = new Point(node.nPos + nWindowXBegin - 4, 33);
                    // Paints over the swatch's top border, joining the triangle and the swatch
                    // into one handle.
                    m_pGraphics.DrawLine(Pens.LightGray, p2, p1);

                    brush.Dispose();
                }

                int width;

                width = nWindowXEnd - nWindowXBegin;
                // With a strip height of 50, the red, green and blue strips start at y 50, 110 and
                // 170.
                int y1 = 50;
                int y2 = y1 + nTriangleHeight + 10;
                int y3 = y2 + nTriangleHeight + 10;

                m_pGraphics.FillRectangle(Brushes.LightGray, nWindowXBegin, y1,
                                            width, nTriangleHeight);
                m_pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, y1,
                                            width, nTriangleHeight);
                m_pGraphics.FillRectangle(Brushes.LightGray, nWindowXBegin, y2,
                                            width, nTriangleHeight);
                m_pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, y2,
                                            width, nTriangleHeight);
                m_pGraphics.FillRectangle(Brushes.LightGray, nWindowXBegin, y3,
                                            width, nTriangleHeight);
                m_pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, y3,
                                            width, nTriangleHeight);

                int nWindowBegin = PixelsToWindow(m_nXBegin);
                int nWindowEnd = PixelsToWindow(m_nXEnd);

                // nWindowBegin becomes the count of timeline pixels scrolled off the left edge, or
                // 0 when the start is visible.
                if (nWindowBegin < 0)
                {
                    nWindowBegin = -nWindowBegin + 0;
                }
                else
                {
                    nWindowBegin = 0;
                }

                // nWindowEnd becomes the last visible column measured from m_nXBegin. For example,
                // with m_nXBegin 0, m_nXEnd 3000, an offset of 100 and a 184-pixel view, begin is
                // 99 and end is 184 + 100 - 1 = 283, so nValues is 184.
                if (nWindowEnd > Width - m_nLeftMargin)
                    nWindowEnd = (Width) - (nWindowEnd + m_nXBegin) - m_nLeftMargin + (m_nXEnd);
                else
                    nWindowEnd = (m_nXEnd) - (m_nXBegin);

                int nValues = nWindowEnd - nWindowBegin;

                float* pfValues = null;
                int r, g, b, r1, g1, b1;
                if (nValues > 0)
                {
                    // Allocates 12 bytes per column, three 4-byte floats for R, G and B. The
                    // handler is asked for times measured from m_nXBegin, for example 99 x 20 ms =
                    // 1.98 s up to 5.66 s. The buffer is freed after drawing.
                    pfValues = (float*)System.Runtime.InteropServices.Marshal.AllocHGlobal(nValues * 12);
                    raise_OnCurveEvaluation(pfValues, nValues,
                              (float)(m_nMilisecPerPixel * nWindowBegin * 0.001f),
                              (float)(m_nMilisecPerPixel * nWindowEnd * 0.001f));
                }

                // Columns are drawn from the timeline start, or from the left edge when the start
                // is scrolled off.
                int nStartDrawX = PixelsToWindow(m_nXBegin);
                if (nStartDrawX < 0)
                    nStartDrawX = 0;

                for (i = 0; i < nValues; i++)
                {
                    r = (int)(pfValues[3 * i + 0] * 255 + 0.5);
                    g = (int)(pfValues[3 * i + 1] * 255 + 0.5);
                    b = (int)(pfValues[3 * i + 2] * 255 + 0.5);
                    if (r < 0)
                        r = 0;
                    else if (r > 255)
                        r = 255;

                    if (g < 0)
                        g = 0;
                    else if (g > 255)
                        g = 255;

                    if (b < 0)
                        b = 0;
                    else if (b > 255)
                        b = 255;

                    Color color = Color.FromArgb(r, g, b);
                    Pen pen = new Pen(color);

                    Point p1 = new Point();
                    Point p2 = new Point();

                    // Each value becomes one vertical line of the gradient bar, from y 11 to 24,
                    // inside the frame drawn after the loop.
                    p1.X = i + nStartDrawX;
                    p1.Y = 11;
                    p2.X = p1.X;
                    p2.Y = 24;

                    m_pGraphics.DrawLine(pen, p1, p2);

                    pen.Dispose();

                    // Each column is paired with the next to draw one-pixel line segments in every
                    // channel strip.
                    if (i < (nValues - 1))
                    {
                        r1 = (int)(pfValues[3 * (i + 1) + 0] * 255 + 0.5);
                        g1 = (int)(pfValues[3 * (i + 1) + 1] * 255 + 0.5);
                        b1 = (int)(pfValues[3 * (i + 1) + 2] * 255 + 0.5);

                        if (r1 < 0)
                            r1 = 0;
                        else if (r1 > 255)
                            r1 = 255;

                        if (g1 < 0)
                            g1 = 0;
                        else if (g1 > 255)
                            g1 = 255;

                        if (b1 < 0)
                            b1 = 0;
                        else if (b1 > 255)
                            b1 = 255;


                        p1.X = p2.X;
                        p2.X += 1;

                        // Maps 0 to 255 into the red strip: with a strip height of 50, a value of
                        // 255 gives y 51 and a value of 0 gives y 99.
                        p1.Y = nTriangleHeight - (nTriangleHeight - 2) * (r) / 255 + 49;
                        p2.Y = nTriangleHeight - (nTriangleHeight - 2) * (r1) / 255 + 49;
                        m_pGraphics.DrawLine(Pens.Red, p1, p2);

                        // Same mapping shifted to the green strip: 255 gives y2 + 1 and 0 gives y2
                        // + strip height - 1.
                        p1.Y = nTriangleHeight + (y2 - (nTriangleHeight - 2) * (g) / 255) - 1;
                        p2.Y = nTriangleHeight + (y2 - (nTriangleHeight - 2) * (g1) / 255) - 1;
                        m_pGraphics.DrawLine(Pens.Green, p1, p2);

                        p1.Y = nTriangleHeight + (y3 - (nTriangleHeight - 2) * (b) / 255) - 1;
                        p2.Y = nTriangleHeight + (y3 - (nTriangleHeight - 2) * (b1) / 255) - 1;
                        m_pGraphics.DrawLine(Pens.Blue, p1, p2);

                    }

                }

                // Freed only when allocated, matching the condition used for the allocation.
                if (nValues > 0)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)pfValues);

                m_pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, 10,
                                            width, 15);

            }
            else
            {
                String message = "No color variable assigned";

                Point point = new Point();

                SizeF size = m_pGraphics.MeasureString(message, this.Font);

                // Centers the message in the area to the right of the margin.
                point.X = (base.Width - m_nLeftMargin) / 2 - ((int)size.Width) / 2;

                point.Y = (base.Height / 2) - ((int)size.Height) / 2;


                PointF pDest = (PointF)point;
                m_pGraphics.DrawString(message, this.Font, Brushes.Black, pDest);
            }


            //Draw Time marks
            Point p = new Point();

            CTimeMark pMark;
            int pixels;

            System.Collections.IEnumerator enumMarksTimes = m_pArrayTimeMarks.GetEnumerator();

            while (enumMarksTimes.MoveNext())
            {
                pMark = enumMarksTimes.Current as CTimeMark;

                // Marks are placed from timeline pixel 0, not from m_nXBegin. Any mark at window x
                // 0 or further left is skipped.
                pixels = PixelsToWindow(TimeToPixels(pMark.fTime));

                if (pixels > 0)
                {
                    p.X = pixels;
                    p.Y = Height;

                    Point p2 = new Point();
                    p2.X = pixels;
                    p2.Y = 0;

                    m_pGraphics.DrawLine(Pens.Green, p2, p);
                }
            }

            //Draw Check point
            pixels = PixelsToWindow(TimeToPixels(m_fTimeCheckpoint));

            if (pixels > 0)
            {
                p.X = pixels;
                p.Y = Height;

                Point p2 = new Point();
                p2.X = pixels;
                p2.Y = 0;

                m_pGraphics.DrawLine(Pens.Blue, p2, p);
            }

            //Draw time vertical
            pixels = PixelsToWindow(TimeToPixels(m_fTimeVerticalGuide));

            if (pixels > 0)
            {
                p.X = pixels;
                p.Y = Height;

                Point p2 = new Point();
                p2.X = pixels;
                p2.Y = 0;

                m_pGraphics.DrawLine(Pens.Red, p2, p);
            }

            // Back-buffer x 0 lands at control x m_nLeftMargin.
            e.Graphics.DrawImage(m_pBitmapBackbuffer, m_nLeftMargin, 0);
        }

        private void CustomColorEditor_Resize(object sender, EventArgs e)
        {
            MyResize();
        }


        /// <summary>
        /// Frees the old buffer and its Graphics, then makes new ones, keeping each side at least 1
        /// pixel because a Bitmap cannot be zero-sized.
        /// </summary>
        private void MyResize()
        {
            if (m_pBitmapBackbuffer != null)
            {
                m_pBitmapBackbuffer.Dispose();
            }

            if (m_pGraphics != null)
            {
                m_pGraphics.Dispose();
            }

            int width = ClientRectangle.Width - m_nLeftMargin;
            int height = ClientRectangle.Height;

            if (width < 1) width = 1;
            if (height < 1) height = 1;

            m_pBitmapBackbuffer = new Bitmap(width, height);
            m_pGraphics = Graphics.FromImage(m_pBitmapBackbuffer);

        }


        /// <summary>
        /// Ends any drag or delete gesture and repaints.
        /// </summary>
        private void CustomColorEditor_MouseUp(object sender, MouseEventArgs e)
        {
            m_pMovingNode = null;
            m_bMovingDelete = false;

            this.Refresh();
        }



        private void CustomColorEditor_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Listeners are told first; the repaint that follows asks for new curve values.
        /// </summary>
        private void comboBoxInterpolation_SelectedIndexChanged(object sender, EventArgs e)
        {
            raise_OnCurveChanged();
            this.Refresh();
        }




        public delegate void __Delegate_OnCurveChanged();

        public event __Delegate_OnCurveChanged OnCurveChanged;

        protected void raise_OnCurveChanged() { if (OnCurveChanged != null) OnCurveChanged(); }

        /// <summary>
        /// A handler must write nValues RGB triples into pfValuesOut, for evenly spaced times from
        /// fStartTime to fEndTime; Paint clamps each channel to 0 to 1 after reading it.
        /// </summary>
        unsafe public delegate void __Delegate_OnCurveEvaluation(float* pfValuesOut, int nValues, float fStartTime, float fEndTime);

        unsafe public event __Delegate_OnCurveEvaluation OnCurveEvaluation;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        unsafe protected void raise_OnCurveEvaluation(float* pfValuesOut, int nValues, float fStartTime, float fEndTime) { if (OnCurveEvaluation != null) OnCurveEvaluation(pfValuesOut, nValues, fStartTime, fEndTime); }
    };
}
