using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace DemoEditorControls
{
	public partial class CustomColorEditor
	{
        /// <summary>
        /// Left press on a node starts moving it. Left press on the strip or the node row, away
        /// from any node, adds a node there and starts moving it.
        /// </summary>
        unsafe private void CustomColorEditor_MouseDown(object sender, MouseEventArgs e)
        {
            // The back buffer is blitted at the margin, so nodes are hit tested in its
            // coordinates, as Paint places them.
            int x = e.X - m_nLeftMargin;
            int y = e.Y;

            m_mousePos = new Point(x, y);

            if (e.Button != MouseButtons.Left)
                return;

            bool bIsExtreme = false;
            CColorNode pNode = GetColorNode(x, y, &bIsExtreme);

            if (pNode != null)
            {
                m_pMovingNode = pNode;
            }
            else
            {
                int nPos = SnapValue(WindowToPixels(x) - m_nXBegin);

                // Strip from y 10 to 25 and node markers down to 43, as Paint draws them
                if (y < 10 || y > 43 || m_pArrayColors.Count < 2)
                    return;

                // Strictly between the extreme nodes: a node at an extreme's position could be
                // sorted before it, as ArrayList.Sort is unstable.
                if (nPos <= ((CColorNode) m_pArrayColors[0]).nPos || nPos >= ((CColorNode) m_pArrayColors[m_pArrayColors.Count - 1]).nPos)
                    return;

                // The new node takes the color of the nearest node
                CColorNode pNearest = null;
                System.Collections.IEnumerator i = m_pArrayColors.GetEnumerator();
                while (i.MoveNext())
                {
                    CColorNode pIter = i.Current as CColorNode;

                    if (pNearest == null || Math.Abs(pIter.nPos - nPos) < Math.Abs(pNearest.nPos - nPos))
                        pNearest = pIter;
                }

                pNode = new CColorNode();
                if (pNearest != null)
                    pNode.color = pNearest.color;
                pNode.bExtreme = false;
                pNode.nPos = nPos;
                pNode.nOrder = m_nOrder;
                m_nOrder = m_nOrder + 1;

                m_pArrayColors.Add(pNode);
                m_pArrayColors.Sort(new CColorNode.CComparerColorPos());

                m_pMovingNode = pNode;

                raise_OnCurveChanged();
            }

            this.Refresh();
        }

        /// <summary>
        /// Moves the held node between its neighbours; extreme nodes keep their position. A
        /// non-extreme node dragged out of the drag area is taken out of the list until it is
        /// dragged back in.
        /// </summary>
        private void CustomColorEditor_MouseMove(object sender, MouseEventArgs e)
        {
            int x = e.X - m_nLeftMargin;
            int y = e.Y;

            m_mousePos = new Point(x, y);

            if (m_pMovingNode == null)
                return;

            CColorNode pNode = m_pMovingNode;
            bool bChanged = false;

            if (!pNode.bExtreme && !InsideDragArea(x, y))
            {
                // Out of the area: pending delete, the node leaves the list
                if (!m_bMovingDelete)
                {
                    m_bMovingDelete = true;
                    m_pDeleteNode = pNode;
                    m_pArrayColors.Remove(pNode);

                    raise_OnCurveChanged();
                }

                this.Refresh();
                return;
            }

            if (m_bMovingDelete)
            {
                // Back inside: the node is put back where it was
                m_bMovingDelete = false;
                m_pDeleteNode = null;
                m_pArrayColors.Add(pNode);
                m_pArrayColors.Sort(new CColorNode.CComparerColorPos());
                bChanged = true;
            }

            if (!pNode.bExtreme)
            {
                int nPos = SnapValue(WindowToPixels(x) - m_nXBegin);
                int nMin = 0;
                int nMax = m_nXEnd - m_nXBegin;

                // Neighbours in the sorted list bound the move. An extreme neighbour is never
                // reached, so sorting can't put the node past it.
                int nIndex = m_pArrayColors.IndexOf(pNode);
                if (nIndex > 0)
                {
                    CColorNode pPrev = (CColorNode) m_pArrayColors[nIndex - 1];
                    nMin = pPrev.bExtreme ? pPrev.nPos + 1 : pPrev.nPos;
                }
                if (nIndex < m_pArrayColors.Count - 1)
                {
                    CColorNode pNext = (CColorNode) m_pArrayColors[nIndex + 1];
                    nMax = pNext.bExtreme ? pNext.nPos - 1 : pNext.nPos;
                }

                if (nPos < nMin)
                    nPos = nMin;
                if (nPos > nMax)
                    nPos = nMax;

                if (nPos != pNode.nPos)
                {
                    pNode.nPos = nPos;
                    m_pArrayColors.Sort(new CColorNode.CComparerColorPos());
                    bChanged = true;
                }
            }

            if (bChanged)
                raise_OnCurveChanged();

            this.Refresh();
        }

        /// <summary>
        /// Double click on a node lets the user pick its color.
        /// </summary>
        unsafe private void CustomColorEditor_DoubleClick(object sender, EventArgs e)
        {
            // m_mousePos holds the position of the press that made the double click
            bool bIsExtreme = false;
            CColorNode pNode = GetColorNode(m_mousePos.X, m_mousePos.Y, &bIsExtreme);

            if (pNode == null)
                return;

            colorDialog.Color = pNode.color;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                pNode.color = colorDialog.Color;

                raise_OnCurveChanged();
                this.Refresh();
            }
        }
	}
}
