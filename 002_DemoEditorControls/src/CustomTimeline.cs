/*
 * A Windows Forms user control that shows a multi-layer timeline of named time slices and lets the
 * host add, move, select, rename and delete them. Slice positions are stored in timeline pixels at
 * the current zoom. TimeToPixels and PixelsToTime convert between seconds and those pixels through
 * m_nMilisecPerPixel, and PixelsToWindow and WindowToPixels shift them by the horizontal scroll
 * offset and the width of the left title column. Each change is reported to the host through
 * events raised by the raise_ methods. All drawing goes into an offscreen bitmap that MyResize
 * creates, and the paint handler copies that bitmap to the screen. The vertical scroll bar sets
 * m_nYOffset, which painting, visibility tests and mouse mapping all read.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DemoEditorControls
{
	public partial class CustomTimeline : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The event fields are cleared first. InitializeComponent must run before MyResize,
		/// because MyResize reads scrollTimeline.Width to size the backbuffer.
		/// </summary>
		public CustomTimeline()
		{
			OnNewTimeSlice = null;
			OnEraseTimeSlice = null;
			OnTimeSliceChange = null;
			OnTimeSliceSelChange = null;
			OnTimeSliceContext = null;
			OnShowLayer = null;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_nXOffset = 0;
			m_nYOffset = 0;

			// 20 ms per pixel is the value SetZoomLevel gives for level 3, so it matches
			// m_nZoomLevel below. SetZoomLevel divides the old value by the new one to rescale
			// slices, so the two must start out consistent.
			m_nMilisecPerPixel = 20;
			m_fTimeVerticalGuide = 0.0f;
			m_nLayerCount = 50;
			m_nLayerHeight = 22;
			m_nArea1Width = 140;
			m_nTimeSliceHeight = 14;
			m_nZoomLevel = 3;
			m_fTimeLength = 60.0f;
			m_bMovingIsNewSlice = false;
			// With the defaults this is 60 * 1000 / 20 = 3000 timeline pixels.
			m_nTimelineWidth = (int) ((m_fTimeLength * 1000) / m_nMilisecPerPixel);

			m_nXStartMovingSlice = 0;
			m_nSnapPixels = 5;
			
			m_nShowCheckBoxSize = 12;
			m_nShowCheckBoxX = 0;
			m_nShowCheckBoxY = 0;

			m_fTimeCheckpoint = 0.0f;

			// Opaque && refresh on resize
			SetStyle(ControlStyles.Opaque,true);
			SetStyle(ControlStyles.ResizeRedraw,true);

			// No repaint on OnPaint because I do it manually on the backbuffer
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.UserPaint,true);

			// All bitmap draw will be done to the backbuffer graphics gfx (see below) 
			m_pArraySlices = new ArrayList();
			m_pArrayHiddenLayers = new ArrayList();
			m_pArrayTimeMarks = new ArrayList();
			m_pBitmapBackbuffer = null;
			m_pGraphics = null;

			// Creates the first backbuffer at the designer size. The Resize handler replaces it
			// whenever the control changes size.
			MyResize();
		}

		public int LayerCount
		{
			get
			{
				return m_nLayerCount;
			}

			set
			{
				m_nLayerCount = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Horizontal scroll position in timeline pixels. PixelsToWindow subtracts it, and
		/// SetZoomLevel rescales it along with the slices.
		/// </summary>
		public int XOffset
		{
			get
			{
				return m_nXOffset;
			}
            
			set
			{
				m_nXOffset = value;
				this.Refresh();
			}
		}

		public int Area1Width
		{
			get
			{
				return m_nArea1Width;
			}

			set
			{
				m_nArea1Width = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// The setter goes through SetZoomLevel, so the value is clamped to 1..5 and all slice
		/// positions are rescaled before the redraw.
		/// </summary>
		public int ZoomLevel
		{
			get
			{
				return m_nZoomLevel;
			}

			set
			{
				SetZoomLevel(value);
				this.Refresh();
			}
		}

		/// <summary>
		/// fPages is a number of control heights to scroll and may be negative. Content height
		/// divided by Height is the number of pages. For example, 50 layers of 22 px give 1100 px,
		/// which at Height 220 is 5 pages, so fPages 1 is 0.2 of the range. The current value is
		/// normalised to 0..1, the portion is added, and the result is clamped and mapped back.
		/// Assigning Value fires ValueChanged, which recomputes m_nYOffset and repaints.
		/// </summary>
		public void ScrollVertical(float fPages)
		{
			float fMin = (float) scrollTimeline.Minimum;
			// In Windows Forms a user can drag a scroll bar only as far as Maximum - LargeChange +
			// 1, so that value is treated as the end of the range.
			float fMax = (float) (scrollTimeline.Maximum - scrollTimeline.LargeChange + 1);
			float fPortion = fPages / (((float) m_nLayerCount * (float) m_nLayerHeight) / (float) Height);
			float fTotal = fMax-fMin;
			float fVal = ((float) scrollTimeline.Value - fMin) / fTotal + fPortion;

			if (fVal > 1.0f)
				fVal = 1.0f;
			else if (fVal < 0.0f)
				fVal = 0.0f;

			scrollTimeline.Value = (int) (fTotal * fVal) + (int) fMin;
		}

		/// <summary>
		/// A slice counts as visible when its horizontal span overlaps the area between the title
		/// column and the scroll bar, and its layer lies in the row range on screen. The last row
		/// may be only partly shown. Example: Height 220, m_nYOffset 11, row height 22 give rows 0
		/// to 231 / 22 = 10.
		/// </summary>
		public bool SliceVisible(CTimeSliceNode pNode)
		{
			if ((PixelsToWindow(pNode.nEnd) > m_nArea1Width) &&
				(PixelsToWindow(pNode.nBegin) < Width-scrollTimeline.Width))
			{
				int nFirstLayer, nLastLayer;
				nFirstLayer = m_nYOffset / m_nLayerHeight;
				nLastLayer = (Height + m_nYOffset) / m_nLayerHeight;
				if (pNode.nLayer >= nFirstLayer && pNode.nLayer <= nLastLayer)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Searches slices on the active slice's layer whose begin is strictly smaller and which
		/// SliceVisible accepts, and keeps the one with the largest begin, which is the nearest
		/// neighbour to the left. It does nothing while a drag is creating a new slice. It returns
		/// false and leaves the selection unchanged when no slice qualifies.
		/// </summary>
		public bool SelectNextSliceLeft()
		{
			if (m_pActiveSlice != null && m_bMovingIsNewSlice == false)
			{
				CTimeSliceNode pInterestNode;

				// Best case saved
				pInterestNode = null;

				for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
				{
					CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;

					// Same layer
					if (pNode.nLayer == m_pActiveSlice.nLayer)
					{
						// On the left
						if (pNode.nBegin < m_pActiveSlice.nBegin)
						{
							// Must be visible
							if (SliceVisible(pNode))
							{
								if (pInterestNode != null)
								{
									// All restrictions fullfilled, next is the farest one alone the X axis
									if (pNode.nBegin > pInterestNode.nBegin)
									{
										pInterestNode = pNode;
									}
								}
								else
								{
									// We only have one available, save it
									pInterestNode = pNode;
								}
							}
						}
					}
				}
                
				if (pInterestNode != null)
				{
					m_pActiveSlice = pInterestNode;

					// Selection change
					raise_OnTimeSliceSelChange(m_pActiveSlice);

					// Redraw
					Refresh();
				}

				return pInterestNode != null;
			}

			return false;
		}

		/// <summary>
		/// Mirror of SelectNextSliceLeft: among visible slices on the same layer with a strictly
		/// larger begin, it keeps the smallest begin.
		/// </summary>
		public bool SelectNextSliceRight()
		{
			if (m_pActiveSlice != null && m_bMovingIsNewSlice == false)
			{
				CTimeSliceNode pInterestNode;
				
				// Best case saved
				pInterestNode = null;

				for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
				{
					CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;

					// Same layer
					if (pNode.nLayer == m_pActiveSlice.nLayer)
					{
						// On the right
						if (pNode.nBegin > m_pActiveSlice.nBegin)
						{
							// Must be visible
							if (SliceVisible(pNode))
							{
								if (pInterestNode != null)
								{
									// All restrictions fullfilled, next is the farest one alone the X axis
									if (pNode.nBegin < pInterestNode.nBegin)
									{
										pInterestNode = pNode;
									}
								}
								else
								{
									// We only have one available, save it
									pInterestNode = pNode;
								}
							}
						}
					}
				}
                
				if (pInterestNode != null)
				{
					m_pActiveSlice = pInterestNode;

					// Selection change
					raise_OnTimeSliceSelChange(m_pActiveSlice);

					// Redraw
					Refresh();
				}

				return pInterestNode != null;
			}

			return false;
		}

		/// <summary>
		/// Lower layer indices are drawn higher, so "up" means a smaller nLayer. The nearest such
		/// layer wins. Within that layer, the slice whose begin is closest to the active slice's
		/// begin wins. On equal distance, the slice found first in the list is kept. Example:
		/// active begin 100 on layer 5, with candidates on layer 4 at 80 and 130, gives distances
		/// 20 and 30, so the slice at 80 is chosen.
		/// </summary>
		public bool SelectNextSliceUp()
		{
			if (m_pActiveSlice != null && m_bMovingIsNewSlice == false)
			{
				CTimeSliceNode pInterestNode;
				
				// Best case saved
				pInterestNode = null;

				for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
				{
					CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;

					// On the up
					if (pNode.nLayer < m_pActiveSlice.nLayer)
					{
						// Must be visible
						if (SliceVisible(pNode))
						{
							if (pInterestNode != null)
							{
								// All restrictions fullfilled, next is the nearest one alone the Y axis
								if (pNode.nLayer > pInterestNode.nLayer)
								{
									// Closest slice by now, save it
									pInterestNode = pNode;
								}
								else if (pNode.nLayer == pInterestNode.nLayer)
								{
									// Same layer, compare the beggining of each one
									int nDistNew, nDistLast;
									// Absolute difference of the begins, written out with a
									// conditional.
									nDistNew = (pNode.nBegin - m_pActiveSlice.nBegin) >= 0 ? pNode.nBegin - m_pActiveSlice.nBegin : m_pActiveSlice.nBegin - pNode.nBegin;
									nDistLast = (pInterestNode.nBegin - m_pActiveSlice.nBegin) >= 0 ? pInterestNode.nBegin - m_pActiveSlice.nBegin : m_pActiveSlice.nBegin - pInterestNode.nBegin;

									if (nDistNew < nDistLast)
									{
										// Closest slice by now, save it
										pInterestNode = pNode;
									}
								}
							}
							else
							{
								// We only have one available, save it
								pInterestNode = pNode;
							}
						}
					}
				}
                
				if (pInterestNode != null)
				{
					m_pActiveSlice = pInterestNode;

					// Selection change
					raise_OnTimeSliceSelChange(m_pActiveSlice);

					// Redraw
					Refresh();
				}

				return pInterestNode != null;
			}

			return false;
		}

		/// <summary>
		/// Mirror of SelectNextSliceUp that looks at larger layer indices, preferring the smallest
		/// one above the active layer.
		/// </summary>
		public bool SelectNextSliceDown()
		{
			if (m_pActiveSlice != null && m_bMovingIsNewSlice == false)
			{
				CTimeSliceNode pInterestNode;
				
				// Best case saved
				pInterestNode = null;

				for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
				{
					CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;

					// On the down
					if (pNode.nLayer > m_pActiveSlice.nLayer)
					{
						// Must be visible
						if (SliceVisible(pNode))
						{
							if (pInterestNode != null)
							{
								// All restrictions fullfilled, next is the nearest one alone the Y axis
								if (pNode.nLayer < pInterestNode.nLayer)
								{
									// Closest slice by now, save it
									pInterestNode = pNode;
								}
								else if (pNode.nLayer == pInterestNode.nLayer)
								{
									// Same layer, compare the beggining of each one
									int nDistNew, nDistLast;
									nDistNew = (pNode.nBegin - m_pActiveSlice.nBegin) >= 0 ? pNode.nBegin - m_pActiveSlice.nBegin : m_pActiveSlice.nBegin - pNode.nBegin;
									nDistLast = (pInterestNode.nBegin - m_pActiveSlice.nBegin) >= 0 ? pInterestNode.nBegin - m_pActiveSlice.nBegin : m_pActiveSlice.nBegin - pInterestNode.nBegin;

									if (nDistNew < nDistLast)
									{
										// Closest slice by now, save it
										pInterestNode = pNode;
									}
								}
							}
							else
							{
								// We only have one available, save it
								pInterestNode = pNode;
							}
						}
					}
				}
                
				if (pInterestNode != null)
				{
					m_pActiveSlice = pInterestNode;

					// Selection change
					raise_OnTimeSliceSelChange(m_pActiveSlice);

					// Redraw
					Refresh();
				}

				return pInterestNode != null;
			}

			return false;
		}

		/// <summary>
		/// The time is in seconds, so the mark keeps its place across zoom changes. Duplicates are
		/// kept. Nothing is repainted here, so the mark appears on the next paint.
		/// </summary>
		public void AddTimeMark(float fTime)
		{
			CTimeMark pItem = new CTimeMark(fTime);
            m_pArrayTimeMarks.Add(pItem);
		}

		public void RemoveTimeMarks()
		{
			m_pArrayTimeMarks.Clear();
		}

		/// <summary>
		/// The checkpoint is in seconds and is drawn as a blue line on the next paint. No repaint
		/// is requested here.
		/// </summary>
		public void SetCheckpoint(float fTime)
		{
			m_fTimeCheckpoint = fTime;
		}

		/// <summary>
		/// The zone set by the most recent drag, or SLICE_BAR after MoveActiveTimeSlice.
		/// </summary>
		public EPickZone GetMovingSlicePickZone()
		{
			return (m_eMovingSlicePickZone);
		}

		/// <summary>
		/// Levels 1 to 5 map to 100, 50, 20, 10 and 2 ms per pixel. Example: going from level 3
		/// (20) to level 4 (10) gives a factor of 2, so a slice at 100..150 becomes 200..300 and
		/// the width goes from 3000 to 6000. The +0.5 rounds positive values to the nearest pixel.
		/// A coarser level can merge positions: 3 px at level 5 becomes 0 at level 1, and stays 0
		/// when going back.
		/// </summary>
		public void SetZoomLevel(int nValue)
		{
			// We need steps and each step must relate to powers of 2 among
			// themselves. This is necessary to calc & float the pixel/float/int 
			// scaling factor when switching zoom levels

			// Clamp value
			if (nValue < 1)
				nValue = 1;
			else if (nValue > 5)
				nValue = 5;

			// Calc stuff
			int nMilisecPerPixel;
			switch (nValue-1)
			{
				case 0:
					nMilisecPerPixel = 100;
					break;

				case 1:
					nMilisecPerPixel = 50;
					break;

				case 2:
					nMilisecPerPixel = 20;
					break;

				case 3:
					nMilisecPerPixel = 10;
					break;

				case 4:
					nMilisecPerPixel = 2;
					break;

				default:
                    nMilisecPerPixel = 20;
					break;
			}

			// The factor must be taken from the old m_nMilisecPerPixel before the next line
			// overwrites it.
			float fScaleValue = (float) m_nMilisecPerPixel / (float) nMilisecPerPixel;
			m_nMilisecPerPixel = nMilisecPerPixel;
			m_nZoomLevel = nValue;

			// Rescale all values
			m_nTimelineWidth = (int) ((float) m_nTimelineWidth * fScaleValue + 0.5f);
			m_nXOffset = (int) ((float) m_nXOffset * fScaleValue + 0.5f);

			// Only pixel-based state is rescaled. Time marks, the checkpoint and the vertical
			// guide are stored in seconds and need no change.
			for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
			{
				CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;

				pNode.nBegin = (int) ((float) pNode.nBegin * fScaleValue + 0.5f);
				pNode.nEnd = (int) ((float) pNode.nEnd * fScaleValue + 0.5f);
			}
		}

		/// <summary>
		/// The guide time is in seconds and is drawn as a red line on the next paint. No repaint is
		/// requested here.
		/// </summary>
		public void SetTimeVerticalGuide(float fTime)
		{
			m_fTimeVerticalGuide = fTime;
		}

        /// <summary>
        /// Client width left for slices once the title column and the scroll bar are taken out. It
        /// can be negative on a narrow control.
        /// </summary>
        public int GetSlicesAreaWidth()
        {
            return ClientRectangle.Width - m_nArea1Width - scrollTimeline.Width;
        }

        /// <summary>
        /// Length of the whole timeline in pixels at the current zoom.
        /// </summary>
        public int GetTimePixelsWidth()
        {
            return m_nTimelineWidth;
        }

        /// <summary>
        /// Converts a client point into a timeline pixel and a layer index, written through the
        /// pointers. With bOnlyInside it returns false for points in the title column, outside the
        /// client area, at y &lt;= 0, or below the last layer's height. Otherwise it always returns
        /// true, even when the result lies outside the timeline. Example: x 200, title column 140,
        /// m_nXOffset 50 give pos 110. y 30 with m_nYOffset 22 and row height 22 gives layer 2.
        /// </summary>
        public unsafe bool MapMousePos(int x, int y, int* pos, int* layer, bool bOnlyInside)
        {
            Rectangle pRect;
            // Mouse pos out of timeslices bounds
            if (bOnlyInside)
            {
                pRect = ClientRectangle;
                if (x < m_nArea1Width + 1 || x >= pRect.Width || y <= 0 || y >= pRect.Height || y >= m_nLayerHeight*m_nLayerCount)
                    return false;
            }

            // Invert mouse-space to demo-space
            unsafe
            {
                *pos = x - m_nArea1Width + m_nXOffset;
                *layer = (m_nYOffset + y) / m_nLayerHeight;
            }


            return true;
        }

        /// <summary>
        /// Timeline pixel to client x. For example, pixel 110 with offset 50 and a title column of
        /// 140 maps to 200.
        /// </summary>
        public int PixelsToWindow(int x)
        {
            return x - m_nXOffset + m_nArea1Width;
        }

        /// <summary>
        /// Inverse of PixelsToWindow.
        /// </summary>
        public int WindowToPixels(int x)
        {
            return x - m_nArea1Width + m_nXOffset;
        }

        // Inverse of function PixelsToTime
        public int TimeToPixels(float fTime)
        {
            return (int)((fTime * 1000) / m_nMilisecPerPixel);
        }

        // Inverse of function TimeToPixels
        public float PixelsToTime(int nPixels)
        {
            return m_nMilisecPerPixel * nPixels * 0.001f;
        }

		/// <summary>
		/// Returns null when nothing is selected.
		/// </summary>
		public CTimeSliceNode GetActiveTimeSlice()
		{
			return(m_pActiveSlice);
		}

		/// <summary>
		/// Only the name changes. No event is raised and no repaint is requested, so the new name
		/// shows on the next paint.
		/// </summary>
		public bool RenameActiveTimeSlice(string pStrNewName)
		{
            if (m_pActiveSlice == null)
                return false;

            m_pActiveSlice.pStrName = pStrNewName;

			return true;
		}

		public CTimeSliceNode GetMovingTimeSlice()
		{
			return m_pMovingSlice;
		}

		/// <summary>
		/// Removes the slice at the end of the list, which is the one added last because
		/// AddTimeSlice appends. The erase event fires while the slice is still in the list.
		/// Selection is cleared but no selection event or repaint follows.
		/// </summary>
		public bool DeleteLastTimeSlice()
		{
			if (m_pArraySlices.Count > 0)
			{
                int nLast = m_pArraySlices.Count - 1; 

                CTimeSliceNode pLast;
				
                // Save last
                pLast = (CTimeSliceNode) m_pArraySlices[nLast];

				// Callback for erasing
				raise_OnEraseTimeSlice(pLast, false);

				// Reset mouse stuff if necessary
				if (m_pActiveSlice == pLast)
				{
					m_pActiveSlice = null;
				}
				if (m_pMovingSlice == pLast)
				{
					m_pMovingSlice = null;
				}
				m_bMovingIsNewSlice = false;

				// Remove
				m_pArraySlices.RemoveAt(nLast);

                return true;
			}

            return false;
		}

		/// <summary>
		/// Tracks the previous list element so that selection falls back to the slice stored just
		/// before the deleted one. If the active slice is first in the list, selection becomes null
		/// and the selection event is raised with null. Returns false when no slice is active.
		/// </summary>
		public bool DeleteActiveTimeSlice()
		{
			CTimeSliceNode pPrev, pNode;

            pNode = null;
            for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
            {
                pPrev = pNode;
                pNode = (CTimeSliceNode) iter.Current;

                if (m_pActiveSlice == pNode)
                {
                    // Found
                    
                    // Callback for erasing
                    raise_OnEraseTimeSlice(pNode, false);

                    // Reset mouse stuff if necessary
                    if (m_pActiveSlice == pNode)
                    {
                        m_pActiveSlice = null;
                    }
                    if (m_pMovingSlice == pNode)
                    {
                        m_pMovingSlice = null;
                    }
                    m_bMovingIsNewSlice = false;

                    // Remove
                    m_pArraySlices.Remove(pNode);

                    // Reset selection to prev
                    m_pActiveSlice = pPrev;

                    // Selection change
                    raise_OnTimeSliceSelChange(m_pActiveSlice);

                    // Redraw
                    Refresh();

					return true;
                }
            }

			return false;
		}

		/// <summary>
		/// Every slice receives the erase event with bFromDeleteAll set to true before the list is
		/// cleared. No selection event or repaint follows. It always returns true.
		/// </summary>
		public bool DeleteAll()
		{
			// Callback for erasing
			for (IEnumerator iter = m_pArraySlices.GetEnumerator(); iter.MoveNext(); )
			{
				CTimeSliceNode pNode = (CTimeSliceNode) iter.Current;
	            
				// Callback for erasing
				raise_OnEraseTimeSlice(pNode, true);
			}

			m_pArraySlices.Clear();
            m_pActiveSlice = null;
            m_pMovingSlice = null;
            m_bMovingIsNewSlice = false;

            return true;
		}

		/// <summary>
		/// The slice is appended, so it is painted above earlier slices and is the one
		/// DeleteLastTimeSlice removes. nBegin and nEnd are timeline pixels at the current zoom and
		/// are stored as given. pData is only stored and handed back; the control never reads
		/// through it. A repaint is requested whether or not the slice becomes active.
		/// </summary>
		public unsafe bool AddTimeSlice(string pStrName, int nBegin, int nEnd, int nLayer, void* pData, bool bSetActive)
		{
            // Add node
            CTimeSliceNode pNewNode = new CTimeSliceNode();
			pNewNode.pStrName = pStrName;
            pNewNode.nBegin = nBegin;
            pNewNode.nEnd = nEnd;
            pNewNode.nLayer = nLayer;
            pNewNode.pData = pData;
            m_pArraySlices.Add(pNewNode);

            if (bSetActive)
            {
                m_pActiveSlice = pNewNode;

				// Selection change
				raise_OnTimeSliceSelChange(m_pActiveSlice);
            }

            // Redraw
            Refresh();
			return true;
		}

		/// <summary>
		/// The horizontal step is clamped so that begin stays at or above 0 and end stays at or
		/// below the timeline width. Example: width 3000 with a slice at 2900..2980 and a step of
		/// 50 gives a step of 20, so the slice moves to 2920..3000. The layer is clamped to
		/// 0..m_nLayerCount-1. No repaint is requested.
		/// </summary>
		public bool MoveActiveTimeSlice(int nIncPixels, int nIncLayer)
		{
			if (m_pActiveSlice == null)
				return (false);

			// Clamp
			if (nIncPixels < 0 && m_pActiveSlice.nBegin + nIncPixels < 0)
				nIncPixels = -m_pActiveSlice.nBegin;
			if (nIncPixels > 0 && m_pActiveSlice.nEnd + nIncPixels >= m_nTimelineWidth)
				nIncPixels = m_nTimelineWidth - m_pActiveSlice.nEnd;

			// Clamp
			int nNewLayer = m_pActiveSlice.nLayer + nIncLayer;
			if (nNewLayer < 0)
				nNewLayer = 0;
			else if (nNewLayer >= m_nLayerCount)
				nNewLayer = m_nLayerCount - 1;

			// Create new one and copy previous data
			CTimeSliceNode pNewNode = new CTimeSliceNode();
			pNewNode.CopyFrom(m_pActiveSlice);

			// Change stuff
			pNewNode.nBegin = pNewNode.nBegin + nIncPixels;
			pNewNode.nEnd = pNewNode.nEnd + nIncPixels;
			pNewNode.nLayer = nNewLayer;

			// Assert that it won't act as OnNewTimeSlice raiser
			m_eMovingSlicePickZone = EPickZone.SLICE_BAR;

			// Callback and copy
			raise_OnTimeSliceChange(m_pActiveSlice, pNewNode);
			m_pActiveSlice.CopyFrom(pNewNode);

			return (true);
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
        /// Rounds to the nearest multiple of m_nSnapPixels, taking the lower one on a tie. With a
        /// snap of 5, 12 becomes 10 and 13 becomes 15. A snap of 1 or less returns the value
        /// unchanged.
        /// </summary>
        public int SnapValue(int value)
        {
            if (m_nSnapPixels > 1)
            {
                // Get closest lattice point
                int nLeft, nRight;
                nLeft = value - (value % m_nSnapPixels);
                nRight = m_nSnapPixels + nLeft;
                if ((value - nLeft) <= (nRight-value))
                {
                    return nLeft;
                }
                else
                {
                    return nRight;
                }
            }
            else
            {
                return value;
            }
        }

        public float GetTimeLength()
        {
            return m_fTimeLength;
        }

		/// <summary>
		/// The width is recomputed at the current scale. Existing slices are not clipped to it, and
		/// no repaint is requested. It always returns true.
		/// </summary>
		public bool SetTimeLength(float fValue)
		{
			m_fTimeLength = fValue;
			m_nTimelineWidth = (int) ((m_fTimeLength * 1000) / m_nMilisecPerPixel);

			return true;
		}

		/// <summary>
		/// Hidden layers are held as boxed ints. ArrayList.Contains compares them by value, so any
		/// boxed copy of the same number matches.
		/// </summary>
		public bool GetLayerShowState(int nLayer)
		{
			return !m_pArrayHiddenLayers.Contains(nLayer);
		}

		/// <summary>
		/// Each layer number appears at most once in the hidden list. This does not raise
		/// OnShowLayer and does not repaint.
		/// </summary>
		public void SetLayerShowState(int nLayer, bool bShow)
		{
			if(bShow)
			{
				if(m_pArrayHiddenLayers.Contains(nLayer))
					m_pArrayHiddenLayers.Remove(nLayer);
			}
			else
			{
				if(!m_pArrayHiddenLayers.Contains(nLayer))
					m_pArrayHiddenLayers.Add(nLayer);
			}
		}

		public void SetLayerShowAll()
		{
			m_pArrayHiddenLayers.Clear();
		}

		/// <summary>
		/// Besides the designer components, the backbuffer bitmap and its Graphics are owned by the
		/// control and are released here.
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

		/// <summary>
		/// Creates the vertical scroll bar docked to the right and connects the scroll, resize,
		/// mouse and paint handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.scrollTimeline = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// scrollTimeline
			// 
            this.scrollTimeline.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollTimeline.Location = new System.Drawing.Point(216, 0);
            this.scrollTimeline.Name = "scrollTimeline";
            this.scrollTimeline.Size = new System.Drawing.Size(16, 152);
            this.scrollTimeline.TabIndex = 0;
            this.scrollTimeline.ValueChanged += new System.EventHandler(this.scrollTimeline_ValueChanged);
            this.scrollTimeline.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollTimeline_Scroll);
            // 
            // CustomTimeline
            // 
            this.Controls.Add(this.scrollTimeline);
            this.Name = "CustomTimeline";
            this.Size = new System.Drawing.Size(232, 152);
            this.Resize += new System.EventHandler(this.CustomTimeline_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomTimeline_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomTimeline_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomTimeline_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomTimeline_MouseDown);
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Drawing order matters. First the slice area and layer rows are drawn, then the slices
		/// with the active one last so it sits on top. The title column comes next and covers any
		/// slice scrolled past its left edge. After that come the bottom fill and the vertical
		/// lines, and finally the bitmap is copied to the screen. Without a backbuffer nothing is
		/// drawn, and because of Opaque nothing is erased either.
		/// </summary>
		private void CustomTimeline_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_pGraphics != null && m_pBitmapBackbuffer != null)
			{
				Graphics pGraphics = m_pGraphics;

				// --- Slices area, right of the layer titles ---
				// Fill area
				pGraphics.FillRectangle(Brushes.LightGray, m_nArea1Width, 0, Width - m_nArea1Width, Height);

				int nY;
				int nLayer = 0;

				// Layer horizontal lines
				nY = -(m_nYOffset % m_nLayerHeight);
				if (nLayer < m_nLayerCount)
				{
					while (nY < Height)
					{
						// Line
						int nRealLayer = (m_nYOffset / m_nLayerHeight) + nLayer;
						if(!GetLayerShowState(nRealLayer))
						{
							pGraphics.FillRectangle(Brushes.White, m_nArea1Width, nY, Width - m_nArea1Width, m_nLayerHeight);
						}
						pGraphics.DrawRectangle(Pens.Gray, m_nArea1Width, nY, Width - m_nArea1Width, m_nLayerHeight);

						// Next
						nLayer++;
						nY += m_nLayerHeight;
						if (nLayer >= m_nLayerCount)
							break;
					}
				}
				
				// Slices
				foreach (CTimeSliceNode pNode in m_pArraySlices)
				{
					// The active slice is skipped here and drawn after the loop, so it always
					// appears above overlapping slices.
					if (m_pActiveSlice != null && m_pActiveSlice != pNode)
						DrawTimeSlice(pNode, pGraphics);
					else if (m_pActiveSlice == null)
						DrawTimeSlice(pNode, pGraphics);
				}
                if (m_pActiveSlice != null)
                    DrawTimeSlice(m_pActiveSlice, pGraphics);

                // --- Layer titles column ---
				pGraphics.FillRectangle(Brushes.DarkGray, 0, 0, m_nArea1Width, Height);
	            
				// Layer title and setup
				int nRow = 0;
				nY = -(m_nYOffset % m_nLayerHeight);
				if (nRow < m_nLayerCount)
				{
					while (nY < Height)
					{
						nLayer = (m_nYOffset / m_nLayerHeight) + nRow;
	
						// Line
						pGraphics.DrawRectangle(Pens.Black, 0, nY, m_nArea1Width, m_nLayerHeight);

						// Layer title
						string strText;
						strText = String.Format("Layer {0}", nLayer);

						SizeF szStr = pGraphics.MeasureString(strText, Font);
						int nXpos = (int) ((m_nArea1Width - szStr.Width) * 0.5f);
						// Multiplying by -0.5 and subtracting adds half the spare height, which
						// centres the text vertically. For example, a 22 px row with 13 px text
						// puts the text 4 px down, since -4.5 truncates to -4.
						int nYpos = nY - (int) ((m_nLayerHeight - szStr.Height) * -0.5f);
						PointF ptPos = new Point(nXpos,nYpos);
						pGraphics.DrawString(strText, Font, Brushes.Black, ptPos);

						// Show/Hide Layer checkboxes
						m_nShowCheckBoxSize = 12;
						// The box sits halfway between the left edge and the title text. These
						// fields are overwritten on every row, so after painting they hold the
						// last row's values. Only the X position depends on the text width.
						m_nShowCheckBoxX = nXpos / 2 - m_nShowCheckBoxSize/2; 
						m_nShowCheckBoxY = (m_nLayerHeight - m_nShowCheckBoxSize)/2;
						pGraphics.FillRectangle(Brushes.White, m_nShowCheckBoxX, m_nShowCheckBoxY+nY, m_nShowCheckBoxSize, m_nShowCheckBoxSize);
						pGraphics.DrawRectangle(Pens.Black, m_nShowCheckBoxX, m_nShowCheckBoxY+nY, m_nShowCheckBoxSize, m_nShowCheckBoxSize);
						if(GetLayerShowState(nLayer))
						{
							// Draw a cross on this layer-visible checkbox
							pGraphics.DrawLine(Pens.Black, new Point(m_nShowCheckBoxX, m_nShowCheckBoxY+nY), new Point(m_nShowCheckBoxX + m_nShowCheckBoxSize, m_nShowCheckBoxY+m_nShowCheckBoxSize+nY));
							pGraphics.DrawLine(Pens.Black, new Point(m_nShowCheckBoxX + m_nShowCheckBoxSize, m_nShowCheckBoxY+nY), new Point(m_nShowCheckBoxX, m_nShowCheckBoxY+m_nShowCheckBoxSize+nY));
						}
						

						// Next
						nRow++;
						nY += m_nLayerHeight;
						if (nRow >= m_nLayerCount)
							break;
					}
				}

				// Fill bottom free space
				if (nY < Height)
				{
					pGraphics.FillRectangle(Brushes.LightGray, 0, nY, Width, Height - nY);
					pGraphics.DrawRectangle(Pens.Gray, 0, nY, Width, Height - nY);
				}
				
				// Time marks
				foreach (CTimeMark pTimeMark in m_pArrayTimeMarks)
				{
                    int nMarkX = PixelsToWindow(TimeToPixels(pTimeMark.fTime));
					// Lines at or left of the title column's right edge are skipped. Lines past
					// the right edge fall outside the bitmap.
					if (nMarkX > m_nArea1Width)
						pGraphics.DrawLine(Pens.Green, new Point(nMarkX, 0), new Point(nMarkX, Height));
				}

				// Checkpoint
				int nCheckpoint = PixelsToWindow(TimeToPixels(m_fTimeCheckpoint));
				if (nCheckpoint > m_nArea1Width)
				{
					pGraphics.DrawLine(Pens.Blue, new Point(nCheckpoint, 0), new Point(nCheckpoint, Height));
				}

				// Time vertical guide
				nY = PixelsToWindow(TimeToPixels(m_fTimeVerticalGuide));
				if (nY > m_nArea1Width)
				{
					pGraphics.DrawLine(Pens.Red, new Point(nY, 0), new Point(nY, Height));
				}

				// Add new slice bound guide
				if (m_pMovingSlice != null && m_eMovingSlicePickZone != EPickZone.SLICE_BAR)
				{
					if (m_eMovingSlicePickZone == EPickZone.SLICE_LEFT)
						nY = m_pMovingSlice.nBegin;
					else
						nY = m_pMovingSlice.nEnd;

					nY = PixelsToWindow(nY);
					if (nY > m_nArea1Width)
					{
						pGraphics.DrawLine(Pens.Black, new Point(nY, 0), new Point(nY, Height));
					}
				}

				// Draw slice start & end when moving
				if (m_pMovingSlice != null && m_eMovingSlicePickZone == EPickZone.SLICE_BAR)
				{
					int nStart, nEnd;
					nStart = PixelsToWindow(m_pMovingSlice.nBegin);
					if (nStart > m_nArea1Width)
					{
						pGraphics.DrawLine(Pens.Black, new Point(nStart, 0), new Point(nStart, Height));
					}
					nEnd = PixelsToWindow(m_pMovingSlice.nEnd);
					if (nEnd > m_nArea1Width)
					{
						pGraphics.DrawLine(Pens.Black, new Point(nEnd, 0), new Point(nEnd, Height));

					}
				}

				// Draw
				e.Graphics.DrawImage(m_pBitmapBackbuffer, 0,0);
			}
		}

		/// <summary>
		/// The slice sits vertically centred in its layer row. Example: layer 2, rows of 22, slice
		/// height 14 and no scroll give a top of 4 + 44 = 48. A bar is drawn between two round
		/// knots, each one slice height wide, one at each end. The active slice is purple and the
		/// others are dark cyan.
		/// </summary>
		private void DrawTimeSlice(CTimeSliceNode pNode, Graphics pGraphics)
		{
			int nBegin, nKnotRadius;
			int nWidth = pNode.nEnd - pNode.nBegin;
            nBegin = PixelsToWindow(pNode.nBegin);

            int nEndBorderLine = nBegin + nWidth;

			// Knots and top/bottom passthru bars
			nKnotRadius = m_nTimeSliceHeight/2;

            int nTopY = (m_nLayerHeight - m_nTimeSliceHeight)/2 + pNode.nLayer * m_nLayerHeight - m_nYOffset;

            Brush backBrush;
            if (pNode == m_pActiveSlice)
            {
                backBrush = Brushes.Purple;
            }
            else
            {
                backBrush = Brushes.DarkCyan;
            }

			// The bar runs from the centre of the left knot to the centre of the right one, so it
			// is the width minus one knot diameter.
			int nWidthCenter = nWidth-(nKnotRadius*2);
			pGraphics.FillRectangle(backBrush, nBegin + nKnotRadius, nTopY, nWidthCenter, m_nTimeSliceHeight);
			pGraphics.DrawRectangle(Pens.Black, nBegin + nKnotRadius, nTopY, nWidthCenter, m_nTimeSliceHeight);
            
			pGraphics.FillEllipse(Brushes.Gray, nBegin, nTopY, nKnotRadius*2, nKnotRadius*2);
			int nRightKnotX = nEndBorderLine - (nKnotRadius * 2);
			pGraphics.FillEllipse(Brushes.Gray, nRightKnotX, nTopY, nKnotRadius*2, nKnotRadius*2);

			pGraphics.DrawEllipse(Pens.Black, nBegin, nTopY, nKnotRadius*2, nKnotRadius*2);
			pGraphics.DrawEllipse(Pens.Black, nRightKnotX, nTopY, nKnotRadius*2, nKnotRadius*2);
            
			// Name of the slice (if there's space available)
			if (pNode.nBegin + m_nTimeSliceHeight  < pNode.nEnd - m_nTimeSliceHeight)
			{
				RectangleF rc = new RectangleF();
				rc.X = nKnotRadius*2 + nBegin;
				rc.Y = nTopY + 1.0f;
				rc.Width = (nWidth-(nKnotRadius<<2));
				rc.Height = (nKnotRadius*2) - 2;
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				pGraphics.DrawString(pNode.pStrName, Font, Brushes.White, rc, format);
				format.Dispose();
			}
		}

		private void scrollTimeline_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
            // The value range Minimum..Maximum-LargeChange+1 is mapped linearly onto 0..content
            // height minus Height. Example: 1100 px of layers, Height 220, range 0..100 and
            // LargeChange 10 give a divisor of 91, so value 91 maps to offset 880.
            int nScrollSize = m_nLayerCount * m_nLayerHeight - Height; 
			m_nYOffset = (int)((e.NewValue - scrollTimeline.Minimum) * (float)nScrollSize / (1-scrollTimeline.Minimum-scrollTimeline.LargeChange+scrollTimeline.Maximum));
			Refresh();
		}

		private void scrollTimeline_ValueChanged(object sender, System.EventArgs e)
		{
            // Same mapping as the Scroll handler. It also runs when ScrollVertical assigns Value
            // in code.
            int nScrollSize = m_nLayerCount * m_nLayerHeight - Height; 
			m_nYOffset = (int)((scrollTimeline.Value - scrollTimeline.Minimum) * (float)nScrollSize / (1-scrollTimeline.Minimum-scrollTimeline.LargeChange+scrollTimeline.Maximum));
			Refresh();
		}

		/// <summary>
		/// A drag that created a slice is reported to the host only when the button is released.
		/// The drag state is then cleared, and the repaint removes the guide lines.
		/// </summary>
		private void CustomTimeline_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bMovingIsNewSlice)
			{
				raise_OnNewTimeSlice(m_pMovingSlice);
				m_bMovingIsNewSlice = false;
			}
			m_pMovingSlice = null;
			Refresh();
		}

		private void CustomTimeline_Resize(object sender, System.EventArgs e)
		{
			MyResize();
		}

		/// <summary>
		/// The old bitmap and Graphics are released before new ones are made at the client size
		/// minus the scroll bar. Both sides are held at 1 or more, because a Bitmap cannot have a
		/// zero size, for example while the control is minimised.
		/// </summary>
		private void MyResize()
		{
			if (m_pBitmapBackbuffer != null)
				m_pBitmapBackbuffer.Dispose();
			if (m_pGraphics != null)
				m_pGraphics.Dispose();

			int nWidth, nHeight;
            nWidth = ClientRectangle.Width - scrollTimeline.Width;
			nHeight = ClientRectangle.Height;
			if (nWidth < 1)
				nWidth = 1;
			if (nHeight < 1)
				nHeight = 1;
			m_pBitmapBackbuffer = new Bitmap(nWidth, nHeight);

			m_pGraphics = Graphics.FromImage(m_pBitmapBackbuffer);
		}

		#region Private members
		private System.Windows.Forms.VScrollBar scrollTimeline;
		private Bitmap m_pBitmapBackbuffer;
		private Graphics m_pGraphics;
		private System.ComponentModel.Container components;
		#endregion

		#region Public types
		/// <summary>
		/// Part of a slice that a drag acts on. Painting draws a single edge guide for the left and
		/// right zones and both bounds for the bar.
		/// </summary>
		public enum EPickZone
		{
			SLICE_LEFT,
			SLICE_RIGHT,
			SLICE_BAR
		} ;
		
		// Wrapper structure for internal time slices
		public class CTimeSliceNode
		{
			/// <summary>
			/// nBegin and nEnd are timeline pixels at the current zoom and are rescaled by
			/// SetZoomLevel. nLayer is the row index, 0 at the top.
			/// </summary>
			public string	pStrName;
			public int		nBegin, nEnd, nLayer;
			public unsafe void*	pData;

			/// <summary>
			/// Copies every field. For pData only the pointer is copied, so both nodes refer to the
			/// same host data.
			/// </summary>
			public unsafe void CopyFrom(CTimeSliceNode pNode)
			{
				pStrName = pNode.pStrName;
				nBegin = pNode.nBegin;
				nEnd = pNode.nEnd;
				nLayer = pNode.nLayer;
				pData = pNode.pData;
			}
		} ;

		// Wrapper structure for time marks
		public class CTimeMark
		{
			/// <summary>
			/// Time in seconds. The paint handler converts it to pixels at the current zoom.
			/// </summary>
			public float	fTime;

			public CTimeMark(float fTheTime)
			{
				fTime = fTheTime;
			}
			public CTimeMark()
			{
				fTime = 0.0f;
			}
		} ;

		public delegate void __Delegate_OnNewTimeSlice(CTimeSliceNode pNewNode);
		/// <summary>
		/// bFromDeleteAll is true only when the erase comes from DeleteAll, so a host can tell a
		/// bulk clear from a single removal.
		/// </summary>
		public delegate void __Delegate_OnEraseTimeSlice(CTimeSliceNode pNode, bool bFromDeleteAll);
		public delegate void __Delegate_OnTimeSliceChange(CTimeSliceNode pOldNode, CTimeSliceNode pNewNode);
		public delegate void __Delegate_OnTimeSliceSelChange(CTimeSliceNode pNode);
		public delegate void __Delegate_OnTimeSliceContext(CTimeSliceNode pNode, int x, int y);
		public delegate void __Delegate_OnShowLayer(int nLayer, bool bShow);
		#endregion

        #region Public events
        /// <summary>
        /// Handlers run synchronously on the calling thread from inside the operations above,
        /// before those operations finish updating their own state.
        /// </summary>
        public event __Delegate_OnNewTimeSlice OnNewTimeSlice;
		public event __Delegate_OnEraseTimeSlice OnEraseTimeSlice;
		public event __Delegate_OnTimeSliceChange OnTimeSliceChange;
		public event __Delegate_OnTimeSliceSelChange OnTimeSliceSelChange;
		public event __Delegate_OnTimeSliceContext OnTimeSliceContext;
		public event __Delegate_OnShowLayer OnShowLayer;
        #endregion

		#region Event raisers
		/// <summary>
		/// Synchronized locks on the control instance, so raisers called from different threads do
		/// not run at the same time. Each handler runs while that lock is held.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnNewTimeSlice(CTimeSliceNode pNewNode)
		{
			if (OnNewTimeSlice != null)
				OnNewTimeSlice(pNewNode);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnEraseTimeSlice(CTimeSliceNode pNode, bool bFromDeleteAll)
		{
			if (OnEraseTimeSlice != null)
				OnEraseTimeSlice(pNode, bFromDeleteAll);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnTimeSliceChange(CTimeSliceNode pOldNode, CTimeSliceNode pNewNode)
		{
			if (OnTimeSliceChange != null)
				OnTimeSliceChange(pOldNode, pNewNode);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnTimeSliceSelChange(CTimeSliceNode pNode)
		{
			if (OnTimeSliceSelChange != null)
				OnTimeSliceSelChange(pNode);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnTimeSliceContext(CTimeSliceNode pNode, int x, int y)
		{
			if (OnTimeSliceContext != null)
				OnTimeSliceContext(pNode, x, y);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnShowLayer(int nLayer, bool bShow)
		{
			if (OnShowLayer != null)
				OnShowLayer(nLayer, bShow);
		}
		#endregion

        #region Private fields
        /// <summary>
        /// Must stay equal to the entry SetZoomLevel gives for m_nZoomLevel, because zoom changes
        /// rescale by the ratio of old to new values.
        /// </summary>
        private int							m_nMilisecPerPixel;
        private float						m_fTimeVerticalGuide;
        private int							m_nLayerCount;
        private int							m_nLayerHeight;
        /// <summary>
        /// Width of the layer title column in client pixels. Every pixel-to-window conversion adds
        /// it.
        /// </summary>
        private int							m_nArea1Width;
        private ArrayList					m_pArraySlices;
        private ArrayList					m_pArrayHiddenLayers;
        private int							m_nTimeSliceHeight;
        private ArrayList					m_pArrayTimeMarks;
        private int							m_nZoomLevel;
        /// <summary>
        /// Vertical scroll in client pixels, set only from the scroll bar handlers. Unlike
        /// m_nXOffset, it is not affected by zoom.
        /// </summary>
        private int							m_nYOffset;
        private int							m_nXOffset;
        private float						m_fTimeLength;
        /// <summary>
        /// True while a drag is creating a new slice. Neighbour selection is blocked while it is
        /// set, and MouseUp raises OnNewTimeSlice when it is true.
        /// </summary>
        private bool						m_bMovingIsNewSlice;
        /// <summary>
        /// Timeline length in pixels, that is m_fTimeLength * 1000 / m_nMilisecPerPixel, and the
        /// right limit for MoveActiveTimeSlice.
        /// </summary>
        private int							m_nTimelineWidth;
        private int							m_nXStartMovingSlice;
        private int							m_nSnapPixels;
		private int							m_nShowCheckBoxSize;
		private int							m_nShowCheckBoxX;
		private int							m_nShowCheckBoxY;
        private float						m_fTimeCheckpoint;
        /// <summary>
        /// Non-null only during a drag. MouseUp clears it, and so does deleting the slice it refers
        /// to.
        /// </summary>
        private CTimeSliceNode				m_pMovingSlice;
        /// <summary>
        /// The selected slice, or null. The paint handler draws it last and in purple.
        /// </summary>
        private CTimeSliceNode				m_pActiveSlice;
        private EPickZone					m_eMovingSlicePickZone;
        #endregion
    }
}
