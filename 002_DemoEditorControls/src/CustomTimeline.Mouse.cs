using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace DemoEditorControls
{
	public partial class CustomTimeline
	{
		/// <summary>
		/// Left press on a layer show box toggles the layer, on a slice starts moving or resizing
		/// it, on a free spot starts a new slice. Right press on a slice selects it and raises
		/// OnTimeSliceContext.
		/// </summary>
		private unsafe void CustomTimeline_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Take the focus, so the editor keyboard shortcuts work on the timeline
			Focus();

			// --- Layer titles column ---
			if (e.X < m_nArea1Width)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Rows are laid out as Paint does: the first one starts at -(m_nYOffset % m_nLayerHeight)
					int nFirstY = -(m_nYOffset % m_nLayerHeight);
					int nRow = (e.Y - nFirstY) / m_nLayerHeight;
					int nRowY = nFirstY + nRow * m_nLayerHeight;
					int nTitleLayer = (m_nYOffset / m_nLayerHeight) + nRow;

					// Show/Hide Layer checkbox, at the place Paint draws it
					if (nTitleLayer < m_nLayerCount &&
						e.X >= m_nShowCheckBoxX && e.X <= m_nShowCheckBoxX + m_nShowCheckBoxSize &&
						e.Y >= nRowY + m_nShowCheckBoxY && e.Y <= nRowY + m_nShowCheckBoxY + m_nShowCheckBoxSize)
					{
						bool bShow = !GetLayerShowState(nTitleLayer);
						SetLayerShowState(nTitleLayer, bShow);
						raise_OnShowLayer(nTitleLayer, bShow);

						// Redraw
						Refresh();
					}
				}
				return;
			}

			// --- Slices area ---
			int nPos, nLayer;
			if (!MapMousePos(e.X, e.Y, &nPos, &nLayer, true))
				return;

			// Slice under the mouse. The active one wins as it is drawn on top, else the last
			// one drawn.
			CTimeSliceNode pHitNode = null;
			foreach (CTimeSliceNode pNode in m_pArraySlices)
			{
				if (pNode.nLayer == nLayer && nPos >= pNode.nBegin && nPos <= pNode.nEnd)
				{
					pHitNode = pNode;
					if (pNode == m_pActiveSlice)
						break;
				}
			}

			if (e.Button == MouseButtons.Right)
			{
				if (pHitNode != null)
				{
					if (m_pActiveSlice != pHitNode)
					{
						m_pActiveSlice = pHitNode;

						// Selection change
						raise_OnTimeSliceSelChange(m_pActiveSlice);
					}

					// Redraw before the menu shows up
					Refresh();

					raise_OnTimeSliceContext(pHitNode, e.X, e.Y);
				}
				return;
			}

			if (e.Button != MouseButtons.Left)
				return;

			if (pHitNode != null)
			{
				if (m_pActiveSlice != pHitNode)
				{
					m_pActiveSlice = pHitNode;

					// Selection change
					raise_OnTimeSliceSelChange(m_pActiveSlice);
				}

				// Pick zone: a knot radius around each end resizes, the rest moves. When both
				// ends are that close, the nearer one wins.
				int nKnotRadius = m_nTimeSliceHeight/2;
				int nDistLeft = nPos - pHitNode.nBegin;
				int nDistRight = pHitNode.nEnd - nPos;
				if (nDistLeft <= nKnotRadius && nDistLeft <= nDistRight)
					m_eMovingSlicePickZone = EPickZone.SLICE_LEFT;
				else if (nDistRight <= nKnotRadius)
					m_eMovingSlicePickZone = EPickZone.SLICE_RIGHT;
				else
					m_eMovingSlicePickZone = EPickZone.SLICE_BAR;

				m_pMovingSlice = pHitNode;
				m_bMovingIsNewSlice = false;
				m_nXStartMovingSlice = nPos;
			}
			else
			{
				// Free spot: a new slice starts here, and the drag sets its other end
				int nStart = SnapValue(nPos);
				if (nStart < 0)
					nStart = 0;
				else if (nStart > m_nTimelineWidth)
					nStart = m_nTimelineWidth;

				CTimeSliceNode pNewNode = new CTimeSliceNode();
				pNewNode.pStrName = "New effect";
				pNewNode.nBegin = nStart;
				pNewNode.nEnd = nStart;
				pNewNode.nLayer = nLayer;

				// Added last, so DeleteLastTimeSlice removes it once OnNewTimeSlice is served
				m_pArraySlices.Add(pNewNode);

				m_pMovingSlice = pNewNode;
				m_bMovingIsNewSlice = true;
				m_eMovingSlicePickZone = EPickZone.SLICE_RIGHT;
				m_nXStartMovingSlice = nStart;
			}

			// Redraw
			Refresh();
		}

		/// <summary>
		/// While a slice is held: a new slice spans from its start to the snapped mouse point,
		/// an existing one is resized by the end that was picked or moved as a whole, across
		/// layers too. Changes of existing slices are reported through OnTimeSliceChange.
		/// </summary>
		private unsafe void CustomTimeline_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_pMovingSlice == null)
				return;

			int nPos, nLayer;
			MapMousePos(e.X, e.Y, &nPos, &nLayer, false);

			if (m_bMovingIsNewSlice)
			{
				// Clamp
				int nEnd = SnapValue(nPos);
				if (nEnd < 0)
					nEnd = 0;
				else if (nEnd > m_nTimelineWidth)
					nEnd = m_nTimelineWidth;

				// The start stays put, the mouse may be on either side of it
				if (nEnd < m_nXStartMovingSlice)
				{
					m_pMovingSlice.nBegin = nEnd;
					m_pMovingSlice.nEnd = m_nXStartMovingSlice;
				}
				else
				{
					m_pMovingSlice.nBegin = m_nXStartMovingSlice;
					m_pMovingSlice.nEnd = nEnd;
				}

				// Redraw
				Refresh();
				return;
			}

			// Create new one and copy previous data
			CTimeSliceNode pNewNode = new CTimeSliceNode();
			pNewNode.CopyFrom(m_pMovingSlice);

			// A resized slice keeps at least one knot width
			int nKnotWidth = m_nTimeSliceHeight;

			switch (m_eMovingSlicePickZone)
			{
				case EPickZone.SLICE_LEFT:
					pNewNode.nBegin = SnapValue(nPos);
					if (pNewNode.nBegin > pNewNode.nEnd - nKnotWidth)
						pNewNode.nBegin = pNewNode.nEnd - nKnotWidth;
					if (pNewNode.nBegin < 0)
						pNewNode.nBegin = 0;
					break;

				case EPickZone.SLICE_RIGHT:
					pNewNode.nEnd = SnapValue(nPos);
					if (pNewNode.nEnd < pNewNode.nBegin + nKnotWidth)
						pNewNode.nEnd = pNewNode.nBegin + nKnotWidth;
					if (pNewNode.nEnd > m_nTimelineWidth)
						pNewNode.nEnd = m_nTimelineWidth;
					break;

				case EPickZone.SLICE_BAR:
				{
					// The delta is the one that puts the begin on the snap lattice. Snapping the
					// begin rather than the raw delta keeps left and right moves symmetric, as
					// SnapValue truncates negative values towards zero.
					int nIncPixels = SnapValue(pNewNode.nBegin + nPos - m_nXStartMovingSlice) - pNewNode.nBegin;

					// Clamp
					if (nIncPixels < 0 && pNewNode.nBegin + nIncPixels < 0)
						nIncPixels = -pNewNode.nBegin;
					if (nIncPixels > 0 && pNewNode.nEnd + nIncPixels > m_nTimelineWidth)
						nIncPixels = m_nTimelineWidth - pNewNode.nEnd;

					// Clamp
					if (nLayer < 0)
						nLayer = 0;
					else if (nLayer >= m_nLayerCount)
						nLayer = m_nLayerCount - 1;

					pNewNode.nBegin = pNewNode.nBegin + nIncPixels;
					pNewNode.nEnd = pNewNode.nEnd + nIncPixels;
					pNewNode.nLayer = nLayer;

					// The pixels not used yet stay pending for the next move
					m_nXStartMovingSlice = m_nXStartMovingSlice + nIncPixels;
					break;
				}
			}

			if (pNewNode.nBegin != m_pMovingSlice.nBegin || pNewNode.nEnd != m_pMovingSlice.nEnd || pNewNode.nLayer != m_pMovingSlice.nLayer)
			{
				// Callback and copy
				raise_OnTimeSliceChange(m_pMovingSlice, pNewNode);
				m_pMovingSlice.CopyFrom(pNewNode);
			}

			// Redraw
			Refresh();
		}

		/// <summary>
		/// A plain click on a free spot makes no slice: the empty one started by the press is
		/// dropped before MouseUp would raise OnNewTimeSlice for it.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bMovingIsNewSlice && m_pMovingSlice.nBegin == m_pMovingSlice.nEnd)
			{
				m_pArraySlices.Remove(m_pMovingSlice);
				m_bMovingIsNewSlice = false;
			}
			base.OnMouseUp(e);
		}
	}
}
