/*
 * A scrollable, zoomable time ruler that maps time in seconds to horizontal pixels through a
 * milliseconds-per-pixel scale picked by the zoom level, with the total logical width derived from
 * the time length. A horizontal scrollbar docked at the bottom drives a pixel offset into that
 * width. Its Scroll and ValueChanged handlers turn the bar position into that offset, raise
 * OnTimeOffsetChange and repaint. Drawing targets an off-screen bitmap that MyResize rebuilds at
 * client size. Public helpers convert between times, logical pixels and window coordinates and
 * snap pixels to a grid, while four events report time-position and offset changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

#pragma warning disable 169


namespace DemoEditorControls
{
	/// <summary>
	/// Scrollable, zoomable timeguide control.
	/// </summary>
	public partial class CustomTimeguide : System.Windows.Forms.UserControl
	{
        /////////////////////////////////////////////////////////////////////////
        // CTimeMark
        /////////////////////////////////////////////////////////////////////////
		public class CTimeMark
		{
			/// <summary>
			/// Time of the mark in seconds, the unit TimeToPixels converts with the current
			/// milliseconds-per-pixel scale.
			/// </summary>
			public float		fTime;

			public CTimeMark(float fTheTime) { fTime = fTheTime; } 
			public CTimeMark() { fTime = 0.0f; }
		}

		/// <summary>
		/// Its position, scaled into its reachable range, sets m_nXOffset in both scroll handlers.
		/// </summary>
		private System.Windows.Forms.HScrollBar scrollTimeguide;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
        /// <summary>
        /// Off-screen bitmap at client size; it and m_pGraphics are always replaced together by
        /// MyResize and freed in Dispose.
        /// </summary>
        private System.Drawing.Bitmap m_pBitmapBackbuffer;
        private System.Drawing.Graphics m_pGraphics;

        private bool m_bDraggingTimePos;
        /// <summary>
        /// Grid size used by SnapValue; values of 0 or 1 turn snapping off.
        /// </summary>
        private int m_nSnapPixels;
        /// <summary>
        /// Logical timeguide pixel shown at the left margin; PixelsToWindow subtracts it and
        /// MapMousePos adds it back.
        /// </summary>
        private int m_nXOffset;
        private int m_nLeftMargin;
        private int m_nRightMargin;
        private int m_nLine1Height;
        private int m_nLine2Height;
        /// <summary>
        /// SetZoomLevel clamps to 1..5 and maps levels to 100, 50, 20, 10 and 2 ms per pixel.
        /// </summary>
        private int m_nZoomLevel;		// 1.. 5
        /// <summary>
        /// Default 20 is the value that zoom level 3 selects, so the defaults agree.
        /// </summary>
        private int m_nMilisecPerPixel;
        /// <summary>
        /// Full logical width in pixels: time length × 1000 / ms per pixel, e.g. 60 s at 20 ms
        /// gives 3000.
        /// </summary>
        private int m_nTimeguideWidth;

        private float			m_fTimeVerticalGuide;
        private float			m_fMouseGuideTimePos;
        private float         m_fTimeLength;
        private float			m_fTimeCheckpoint;

		/// <summary>
		/// Holds CTimeMark objects; AddTimeMark appends and RemoveTimeMarks clears.
		/// </summary>
		private ArrayList		m_pArrayTimeMarks;

		public CustomTimeguide()
		{
            // events setter
            m_pOnBeginChangeTimePos = null;
            m_pOnEndChangeTimePos = null;
            m_pOnChangingTimePos = null;
            m_pOnTimeOffsetChange = null;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_bDraggingTimePos			 = false;
			m_nSnapPixels				 = 5;
			m_nXOffset					 = 0;
			m_nLeftMargin				 = 0;
			m_nRightMargin				 = 0;
			m_nLine1Height				 = 15;
			m_nLine2Height				 = 25;
			m_nZoomLevel				 = 3;			// 1.. 5
			m_nMilisecPerPixel			 = 20;
			m_fTimeVerticalGuide		 = 0.0f;
			m_fTimeCheckpoint			 = 0.0f;
			m_fMouseGuideTimePos		 = -1.0f;	
			// With these defaults the width computed just below is 60 × 1000 / 20 = 3000 pixels.
			m_fTimeLength				 = 60.0f;

            /////////////////////////////////////////////////////////////////////
            // Compute timeguide width
            /////////////////////////////////////////////////////////////////////
			m_nTimeguideWidth = (int) (m_fTimeLength * 1000.0f / (float) (m_nMilisecPerPixel));


			/////////////////////////////////////////////////////////////////////
			// Create time marks
			/////////////////////////////////////////////////////////////////////
			m_pArrayTimeMarks = new ArrayList();

			/////////////////////////////////////////////////////////////////////
			// Create buffers for smooth drawing
			/////////////////////////////////////////////////////////////////////
			SetStyle(ControlStyles.Opaque, true);
			// With Opaque, these make the control skip background erasing and paint everything
			// itself, and repaint on every resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);

			// MyResize disposes only non-null buffers, so its first call just creates them.
			m_pBitmapBackbuffer = null;
			m_pGraphics = null;

			// Creates the initial back buffer at the current client size, clamped to at least 1×1.
			MyResize();
		}

		/////////////////////////////////////////////////////////////////////////
		// Properties
		/////////////////////////////////////////////////////////////////////////
		public int LeftMargin { get { return m_nLeftMargin; } set { m_nLeftMargin = value; } } // margin and lines width
        /// <summary>
        /// The margin and line-height setters only store the value; nothing is recomputed or
        /// repainted here.
        /// </summary>
        public int RightMargin { get { return m_nRightMargin; } set { m_nRightMargin = value; } }
        /// <summary>
        /// Goes through SetZoomLevel, so out-of-range values are clamped and the width and offset
        /// rescaled.
        /// </summary>
        public int ZoomLevel { get { return m_nZoomLevel; } set { SetZoomLevel(value); } }	// 1..5
        public int Line1Height { get { return m_nLine1Height; } set { m_nLine1Height = value; } }
        public int Line2Height { get { return m_nLine2Height; } set { m_nLine2Height = value; } }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The back buffer and its Graphics go with the control
				if( m_pGraphics != null )
					m_pGraphics.Dispose();
				if( m_pBitmapBackbuffer != null )
					m_pBitmapBackbuffer.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.scrollTimeguide = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // scrollTimeguide
            // 
            this.scrollTimeguide.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollTimeguide.Location = new System.Drawing.Point(0, 134);
            this.scrollTimeguide.Maximum = 1000;
            this.scrollTimeguide.Name = "scrollTimeguide";
            this.scrollTimeguide.Size = new System.Drawing.Size(150, 16);
            this.scrollTimeguide.TabIndex = 0;
            this.scrollTimeguide.ValueChanged += new System.EventHandler(this.scrollTimeguide_ValueChanged);
            this.scrollTimeguide.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollTimeguide_Scroll);
            // 
            // CustomTimeguide
            // 
            this.Controls.Add(this.scrollTimeguide);
            this.Name = "CustomTimeguide";
            this.Resize += new System.EventHandler(this.CustomTimeguide_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomTimeguide_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomTimeguide_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomTimeguide_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomTimeguide_MouseDown);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// During Scroll the bar's Value is not yet updated, so e.NewValue is used. nMax is how far
        /// the timeguide overhangs the visible area (Width minus margins), clamped to 0. nRange is
        /// the highest value a user can reach, Maximum - LargeChange + 1, minus Minimum. Example:
        /// Maximum 1000 and the default LargeChange 10 give nRange 991. With width 3000 and 500
        /// visible, nMax is 2500, and NewValue 495 maps to 495 × 2500 / 991 = 1248. A user scroll
        /// also reaches ValueChanged, which computes the same offset.
        /// </summary>
        private void scrollTimeguide_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            int nMax;

            nMax = m_nTimeguideWidth - ( Width - m_nLeftMargin - m_nRightMargin);

            if (nMax < 0)
                nMax = 0;

            int nRange = (scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1 ) - scrollTimeguide.Minimum;

            m_nXOffset = (int)( (float) (e.NewValue - scrollTimeguide.Minimum) * (float) nMax / (float) nRange);

            // raise event
            raise_OnTimeOffsetChange(e.NewValue, scrollTimeguide.Minimum, scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1);

            // Refresh repaints right away so the view follows the bar.
            Refresh();
        }

        /// <summary>
        /// Same mapping as the Scroll handler but from Value. Programmatic changes from
        /// ResetHorizontalScroll, ScrollHorizontal and SetZoomLevel arrive only here.
        /// </summary>
        private void scrollTimeguide_ValueChanged(object sender, System.EventArgs e)
        {
            int nMax;

            nMax = m_nTimeguideWidth - ( Width - m_nLeftMargin - m_nRightMargin);

            if (nMax < 0)
                nMax = 0;

            int nRange = (scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1) - scrollTimeguide.Minimum;

            m_nXOffset = (int)( (float) (scrollTimeguide.Value - scrollTimeguide.Minimum) * (float) nMax / (float) nRange);

            // raise event
            raise_OnTimeOffsetChange(scrollTimeguide.Value, scrollTimeguide.Minimum, scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1);

            Refresh();
        }

        public void ResetHorizontalScroll()
        {
            // Runs ValueChanged only if Value actually changes, which sets the offset to 0 and
            // repaints.
            scrollTimeguide.Value = scrollTimeguide.Minimum;
        }

        /// <summary>
        /// fPages counts visible-width pages. The first fFactor is how many pages fit in the
        /// timeguide, so fPages / fFactor is the fraction of the bar range to move. The new
        /// fraction is clamped to 0..1. Example: width 3000, 500 visible, 6 pages; fPages 1 from
        /// Value 0 over range 991 gives 0.1667 and Value 165.
        /// </summary>
        public void ScrollHorizontal(float fPages)
        {
            int nMin, nMax;
            float fPage;
            float fFactor;
            float fResult;
            float fDelta;

            fFactor = (float) m_nTimeguideWidth / (float) (Width - m_nRightMargin - m_nLeftMargin);

            nMin = scrollTimeguide.Minimum;
            nMax = scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1;

            fFactor = fPages / fFactor;

            fDelta = (float) (nMax - nMin);

            fPage = ((float) (scrollTimeguide.Value - nMin) / fDelta) + fFactor;

            if (fPage > 1.0f)
                fPage = 1.0f;
            else if (fPage < 0.0f)
                fPage = 0.0f;

            fResult = (fDelta * fPage) + nMin;

            // Setting Value fires ValueChanged, which updates the offset and repaints.
            scrollTimeguide.Value = (int) fResult;
        }

        /////////////////////////////////////////////////////////////////////////
        // AddTimeMark
        /////////////////////////////////////////////////////////////////////////
        public void AddTimeMark(float fTime)
        {
            // create time mark
            CTimeMark pTimeMark = new CTimeMark(fTime);

            // add to array
            m_pArrayTimeMarks.Add(pTimeMark);
        }

        /////////////////////////////////////////////////////////////////////////
        // RemoveTimeMarks
        /////////////////////////////////////////////////////////////////////////
        public void RemoveTimeMarks()
        {
            // Only empties the list; no repaint is requested.
            m_pArrayTimeMarks.Clear();
        }

        /////////////////////////////////////////////////////////////////////////
        // SetCheckpoint
        /////////////////////////////////////////////////////////////////////////
        public void SetCheckpoint(float fTime)
        {
            // Only stored; the view is not refreshed here.
            m_fTimeCheckpoint = fTime;
        }



        /////////////////////////////////////////////////////////////////////////
        // GetCheckpoint
        /////////////////////////////////////////////////////////////////////////
        public float GetCheckpoint()
        {
            return m_fTimeCheckpoint;
        }

        /////////////////////////////////////////////////////////////////////////
        // GetScrollBar
        /////////////////////////////////////////////////////////////////////////
        public HScrollBar GetScrollBar()
        {
            // Returns the live bar; changing its limits or LargeChange alters how positions map to
            // m_nXOffset.
            return scrollTimeguide;
        }

        /////////////////////////////////////////////////////////////////////////
        // GetXOffset
        /////////////////////////////////////////////////////////////////////////
        public int GetXOffset()
        {
            return m_nXOffset;
        }

        /////////////////////////////////////////////////////////////////////////
        // SetTimeVerticalGuide
        /////////////////////////////////////////////////////////////////////////
        public void SetTimeVerticalGuide(float fTime)
        {
            // Only stored, with no repaint; SetTimeMouseGuide below behaves the same.
            m_fTimeVerticalGuide = fTime;
        }

        /////////////////////////////////////////////////////////////////////////
        // SetTimeMouseGuide
        /////////////////////////////////////////////////////////////////////////
        public void SetTimeMouseGuide(float fTime)
        {
            m_fMouseGuideTimePos = fTime;
        }


        /////////////////////////////////////////////////////////////////////////
        // MapMousePos
        /////////////////////////////////////////////////////////////////////////
        public unsafe bool MapMousePos(int x, int y, float* pfTime)
        {
            // pfTime is always written. Left of the margin gives 0 and false. Inside both the
            // visible area and the timeguide width gives (x - left margin + offset) × ms / 1000
            // and true. Otherwise it gives the end time and false. Example: margin 0, offset 1248,
            // x 100, 20 ms: 1348 × 0.02 = 26.96 s.
            if (x < m_nLeftMargin)
            {
                *pfTime = 0.0f;
                return false;
            }
			else if ((x < Width - m_nRightMargin) && (x < (m_nTimeguideWidth + m_nLeftMargin)))
			{
				*pfTime = ((float)(x - m_nLeftMargin + m_nXOffset)) * ((float) m_nMilisecPerPixel * 0.001f);

				return true;
			}
			else
			{
				*pfTime = (float) m_nMilisecPerPixel * 0.001f * (float) m_nTimeguideWidth;

				return false;
			}
        }



        /////////////////////////////////////////////////////////////////////////
        // TimeToPixels
        /////////////////////////////////////////////////////////////////////////
        public int TimeToPixels(float fTime)
        {
            // Gives logical pixels, truncated toward zero: 1.234 s at 20 ms is 61.7, so 61. Pass
            // the result to PixelsToWindow for window coordinates.
            return (int) (fTime * 1000.0f / (float) m_nMilisecPerPixel);
        }

        /////////////////////////////////////////////////////////////////////////
        // PixelsToWindow
        /////////////////////////////////////////////////////////////////////////
        public int PixelsToWindow(int nPixels)
        {
            // Inverse of the mapping in MapMousePos: pixel 1348 with offset 1248 and margin 0
            // lands at x 100.
            return nPixels - m_nXOffset + m_nLeftMargin;
        }


        /////////////////////////////////////////////////////////////////////////
        // SetScrollLimits
        /////////////////////////////////////////////////////////////////////////
        public void SetScrollLimits(int nMin, int nMax)
        {
            // The scroll handlers treat Maximum - LargeChange + 1 as the top, so these limits
            // change the offset mapping.
            scrollTimeguide.Minimum = nMin;
            scrollTimeguide.Maximum = nMax;
        }

        /////////////////////////////////////////////////////////////////////////
        // GetPixelSnap
        /////////////////////////////////////////////////////////////////////////
        public int GetPixelSnap()
        {
            return m_nSnapPixels;
        }

        /////////////////////////////////////////////////////////////////////////
        // SetPixelSnap
        /////////////////////////////////////////////////////////////////////////
        public void SetPixelSnap(int nPixels)
        {
            m_nSnapPixels = nPixels;
        }

        /////////////////////////////////////////////////////////////////////////
        // SnapValue
        /////////////////////////////////////////////////////////////////////////
        public int SnapValue(int nValue)
        {
            // Rounds to the nearest multiple for non-negative values, with ties going left. With a
            // snap of 5, 12 becomes 10 (2 ≤ 3) and 13 becomes 15.
            if (m_nSnapPixels > 1)
            {
                int nLeft = nValue - (nValue % m_nSnapPixels);
                int nRight = nLeft + m_nSnapPixels;

                if ((nValue - nLeft) <= (nRight - nValue))
                    return nLeft;
                else
                    return nRight;
            }
            
            // A snap of 0 or 1 returns the value as is and never reaches the modulo.
            return nValue;
        }

        /////////////////////////////////////////////////////////////////////////
        // SetTimeLength
        /////////////////////////////////////////////////////////////////////////
        public bool SetTimeLength(float fValue)
        {
            // Rescales the width at the current zoom but leaves the offset and scrollbar as they
            // are.
            m_fTimeLength = fValue;

            m_nTimeguideWidth = (int) (m_fTimeLength * 1000.0f / (float) (m_nMilisecPerPixel));

            return true;
        }

        /////////////////////////////////////////////////////////////////////////
        // SetZoomLevel
        /////////////////////////////////////////////////////////////////////////
        public void SetZoomLevel(int nValue)
        {
            // Out-of-range levels are clamped, so one of the five cases below always sets the new
            // scale.
            if (nValue < 1)
                nValue = 1;
            else if (nValue > 5)
                nValue = 5;

			int nNewMilisecPerPixelValue = 0;

			// Re-selecting the current level does nothing.
			if (m_nZoomLevel != nValue)
			{
				// fOffset is the time at the left edge and fOffsetMax the time at the window's
				// right edge. Their midpoint is re-centred after the scale changes.
				float fOffset = m_nMilisecPerPixel * m_nXOffset * 0.001f;
				
				float fOffsetMax = ( Width + (m_nXOffset - m_nLeftMargin)) * m_nMilisecPerPixel * 0.001f;

				
				switch(nValue - 1)
				{
					case 0:
						nNewMilisecPerPixelValue = 100;
						break;
					case 1:
						nNewMilisecPerPixelValue = 50;
						break;
					case 2:
						nNewMilisecPerPixelValue = 20;
						break;
					case 3:
						nNewMilisecPerPixelValue = 10;
						break;
					case 4:
						nNewMilisecPerPixelValue = 2;
						break;
				}


				// Old over new scale: going from level 3 to 4 gives 20 / 10 = 2, so width 3000
				// becomes 6000.
				float fRatio = (float) m_nMilisecPerPixel / (float) nNewMilisecPerPixelValue;

				m_nMilisecPerPixel = nNewMilisecPerPixelValue;
				m_nZoomLevel = nValue;

				// Scaled and rounded from the old width, not recomputed from m_fTimeLength.
				m_nTimeguideWidth = (int) (m_nTimeguideWidth * fRatio + 0.5f);

				// Example: Width 500, margin 0, offset 1000 at 20 ms gives 20 s and 30 s, so the
				// centre is 25 s. At 10 ms that is 2500 px; minus half the view, 250, gives 2250.
				m_nXOffset = TimeToPixels( (fOffsetMax + fOffset) * 0.5f);

				m_nXOffset = m_nXOffset - ((Width - m_nLeftMargin) / 2);


				if (m_nXOffset < 0)
				{
					m_nXOffset = 0;
				}

				m_nZoomLevel = nValue;

				// Overhang beyond the visible area in the new scale, e.g. 6000 - 500 = 5500.
				int nMax = m_nTimeguideWidth - Width + m_nRightMargin + m_nLeftMargin;
                
				// The scrollbar is only moved when the timeguide is wider than the visible area;
				// when everything fits, the offset is pinned at 0, as in the scroll handlers.
				if (nMax > 0)
				{
					int nMin = scrollTimeguide.Minimum;
					int nRange = (scrollTimeguide.Maximum - scrollTimeguide.LargeChange + 1) - scrollTimeguide.Minimum;

					float fPercent = (float) m_nXOffset / (float) nMax;

					if (fPercent < 0.0f)
						fPercent = 0.0f;
					else if (fPercent > 1.0f)
						fPercent = 1.0f;

                    // 2250 / 5500 of range 991 gives Value 405. If Value changes, ValueChanged
                    // recomputes the offset as 405 × 5500 / 991 = 2247 and repaints. Otherwise the
                    // computed offset stays and no repaint occurs.
                    scrollTimeguide.Value = (int) (nRange * fPercent) + nMin;
				}
				else
					m_nXOffset = 0;
			}
        }

        /////////////////////////////////////////////////////////////////////////
        // CustomTimeguide_Resize
        /////////////////////////////////////////////////////////////////////////
        public void CustomTimeguide_Resize(object sender, System.EventArgs e)
        {
            MyResize();
        }


        /////////////////////////////////////////////////////////////////////////
        // MyResize
        /////////////////////////////////////////////////////////////////////////
        public void MyResize()
        {
			// dispose of the backbuffer
			if (m_pBitmapBackbuffer != null)
			{
				// Both old objects are freed before replacement so each resize does not pile up
				// GDI resources.
				m_pBitmapBackbuffer.Dispose();
			}

			if (m_pGraphics != null)
			{
				m_pGraphics.Dispose();
			}

			// determine width and height of client
			int nWidth	= ClientRectangle.Width;
			int nHeight = ClientRectangle.Height;

			// Bitmap rejects zero sizes, which a minimized or collapsed control can report.
			if (nWidth < 1) nWidth = 1;
			if (nHeight < 1) nHeight = 1;


			// recreate bitmaps and devices
			m_pBitmapBackbuffer = new Bitmap(nWidth, nHeight);
			// All drawing through m_pGraphics lands in the new bitmap.
			m_pGraphics			= Graphics.FromImage(m_pBitmapBackbuffer);
        }


        #region delegates event interface CustomTimeguide
        public delegate void __Delegate_OnBeginChangeTimePos(float fTime);

        public event __Delegate_OnBeginChangeTimePos OnBeginChangeTimePos
        {
            // Synchronized accessors lock on the control instance, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_pOnBeginChangeTimePos += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_pOnBeginChangeTimePos -= value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void raise_OnBeginChangeTimePos(float fTime) {
            // The raise methods keep the same lock while handlers run, and with no subscribers
            // nothing is invoked.
            if ((null != m_pOnBeginChangeTimePos)) {
                m_pOnBeginChangeTimePos(fTime);
            }
        }
        #endregion

        #region delegates event interface CustomTimeguide
        public delegate void __Delegate_OnEndChangeTimePos(float fTime);

        public event __Delegate_OnEndChangeTimePos OnEndChangeTimePos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_pOnEndChangeTimePos += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_pOnEndChangeTimePos -= value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void raise_OnEndChangeTimePos(float fTime) {
            if ((null != m_pOnEndChangeTimePos)) {
                m_pOnEndChangeTimePos(fTime);
            }
        }
        #endregion

        #region delegates event interface CustomTimeguide
        public delegate void __Delegate_OnChangingTimePos(float fTime);

        public event __Delegate_OnChangingTimePos OnChangingTimePos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_pOnChangingTimePos += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_pOnChangingTimePos -= value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void raise_OnChangingTimePos(float fTime) {
            if ((null != m_pOnChangingTimePos)) {
                m_pOnChangingTimePos(fTime);
            }
        }
        #endregion

        #region delegates event interface CustomTimeguide
        /// <summary>
        /// nPos is the bar position, and nMin and nMax the range a user can reach.
        /// </summary>
        public delegate void __Delegate_OnTimeOffsetChange(int nPos, int nMin, int nMax);

        public event __Delegate_OnTimeOffsetChange OnTimeOffsetChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_pOnTimeOffsetChange += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_pOnTimeOffsetChange -= value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void raise_OnTimeOffsetChange(int nPos, int nMin, int nMax) {
            if ((null != m_pOnTimeOffsetChange)) {
                m_pOnTimeOffsetChange(nPos, nMin, nMax);
            }
        }
        #endregion

        /// <summary>
        /// Backing delegates stay null until subscribed, and each raise method checks this first.
        /// </summary>
        private __Delegate_OnBeginChangeTimePos m_pOnBeginChangeTimePos;

        private __Delegate_OnEndChangeTimePos m_pOnEndChangeTimePos;

        private __Delegate_OnChangingTimePos m_pOnChangingTimePos;

        private __Delegate_OnTimeOffsetChange m_pOnTimeOffsetChange;

	}
}
