using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace DemoEditorControls
{
	public partial class CustomTimeguide
	{
        /////////////////////////////////////////////////////////////////////////
        // CustomTimeguide_Paint
        /////////////////////////////////////////////////////////////////////////
        private void CustomTimeguide_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (m_pGraphics == null)
                return;

            Graphics pGraphics = m_pGraphics;

            // The scroll bar is docked at the bottom; the ruler sits on the baseline above it
            int nHeight = ClientRectangle.Height - scrollTimeguide.Height;
            int nBaseY = nHeight - 1;
            int nRight = Width - m_nRightMargin;

            // background, margins as the timeline titles column
            pGraphics.FillRectangle(Brushes.LightGray, 0, 0, Width, nHeight);
            pGraphics.FillRectangle(Brushes.DarkGray, 0, 0, m_nLeftMargin, nHeight);
            pGraphics.FillRectangle(Brushes.DarkGray, nRight, 0, m_nRightMargin, nHeight);

            // baseline, up to the end of the timeguide
            int nEndX = PixelsToWindow(m_nTimeguideWidth);
            if (nEndX > nRight)
                nEndX = nRight;
            pGraphics.DrawLine(Pens.Black, m_nLeftMargin, nBaseY, nEndX, nBaseY);

            /////////////////////////////////////////////////////////////////////
            // Seconds ticks
            /////////////////////////////////////////////////////////////////////
            int nPixelsPerSecond = 1000 / m_nMilisecPerPixel;
            int nLastSecond = (int) m_fTimeLength;

            // Labels every nLabelStep seconds, the first step leaving room for the widest label.
            // Example: at 100 ms per pixel a second is 10 px, so "1:00" needs a 5 s step.
            SizeF szLabel = pGraphics.MeasureString(String.Format("{0}:{1:00}", nLastSecond / 60, nLastSecond % 60), Font);
            int[] pLabelSteps = { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600 };
            int nLabelStep = pLabelSteps[pLabelSteps.Length - 1];
            foreach (int nStep in pLabelSteps)
            {
                if (nStep * nPixelsPerSecond >= szLabel.Width + 6)
                {
                    nLabelStep = nStep;
                    break;
                }
            }

            // Only the visible seconds are drawn
            int nFirstSecond = m_nXOffset / nPixelsPerSecond;
            int nVisibleLast = (m_nXOffset + nRight - m_nLeftMargin) / nPixelsPerSecond + 1;
            if (nVisibleLast > nLastSecond)
                nVisibleLast = nLastSecond;

            // Tenths are drawn once they are 5 px apart (50 and 100 px per second)
            bool bTenths = (100 / m_nMilisecPerPixel) >= 5;

            for (int nSecond = nFirstSecond; nSecond <= nVisibleLast; nSecond++)
            {
                int nPixels = TimeToPixels((float) nSecond);
                int nX = PixelsToWindow(nPixels);

                if (nX >= m_nLeftMargin && nX < nRight)
                {
                    if (nSecond % nLabelStep == 0)
                    {
                        // long tick and label
                        pGraphics.DrawLine(Pens.Black, nX, nBaseY, nX, nBaseY - m_nLine2Height);

                        string strLabel = String.Format("{0}:{1:00}", nSecond / 60, nSecond % 60);
                        pGraphics.DrawString(strLabel, Font, Brushes.Black, (float) (nX + 2), (float) (nBaseY - m_nLine2Height - 1));
                    }
                    else
                    {
                        // short tick
                        pGraphics.DrawLine(Pens.Black, nX, nBaseY, nX, nBaseY - m_nLine1Height);
                    }
                }

                if (bTenths && nSecond < nLastSecond)
                {
                    for (int nTenth = 1; nTenth < 10; nTenth++)
                    {
                        // Integer milliseconds: TimeToPixels of 0.7f truncates to a pixel too few
                        nX = PixelsToWindow(nPixels + (nTenth * 100) / m_nMilisecPerPixel);

                        if (nX >= m_nLeftMargin && nX < nRight)
                            pGraphics.DrawLine(Pens.DimGray, nX, nBaseY, nX, nBaseY - m_nLine1Height / 2);
                    }
                }
            }

            /////////////////////////////////////////////////////////////////////
            // Guides
            /////////////////////////////////////////////////////////////////////
            int nGuideX;

            // time marks
            foreach (CTimeMark pTimeMark in m_pArrayTimeMarks)
            {
                nGuideX = PixelsToWindow(TimeToPixels(pTimeMark.fTime));
                if (nGuideX >= m_nLeftMargin && nGuideX < nRight)
                    pGraphics.DrawLine(Pens.Green, nGuideX, 0, nGuideX, nHeight);
            }

            // checkpoint
            nGuideX = PixelsToWindow(TimeToPixels(m_fTimeCheckpoint));
            if (nGuideX >= m_nLeftMargin && nGuideX < nRight)
                pGraphics.DrawLine(Pens.Blue, nGuideX, 0, nGuideX, nHeight);

            // time vertical guide
            nGuideX = PixelsToWindow(TimeToPixels(m_fTimeVerticalGuide));
            if (nGuideX >= m_nLeftMargin && nGuideX < nRight)
                pGraphics.DrawLine(Pens.Red, nGuideX, 0, nGuideX, nHeight);

            // mouse guide, negative when the mouse is away
            if (m_fMouseGuideTimePos >= 0.0f)
            {
                nGuideX = PixelsToWindow(TimeToPixels(m_fMouseGuideTimePos));
                if (nGuideX >= m_nLeftMargin && nGuideX < nRight)
                    pGraphics.DrawLine(Pens.Gray, nGuideX, 0, nGuideX, nHeight);
            }

            // draw
            e.Graphics.DrawImage(m_pBitmapBackbuffer, 0, 0);
        }

        /////////////////////////////////////////////////////////////////////////
        // GetSnappedMouseTime
        /////////////////////////////////////////////////////////////////////////
        private unsafe float GetSnappedMouseTime(int x, int y)
        {
            float fTime;

            MapMousePos(x, y, &fTime);

            // Snapped on the pixel lattice, then back to seconds at the current zoom
            return (float) SnapValue(TimeToPixels(fTime)) * (float) m_nMilisecPerPixel * 0.001f;
        }

        /////////////////////////////////////////////////////////////////////////
        // CustomTimeguide_MouseDown
        /////////////////////////////////////////////////////////////////////////
        private void CustomTimeguide_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // take the focus, so the editor keyboard shortcuts work here
            Focus();

            if (e.Button == MouseButtons.Left)
            {
                float fTime = GetSnappedMouseTime(e.X, e.Y);

                m_bDraggingTimePos = true;

                // raise event
                raise_OnBeginChangeTimePos(fTime);

                SetTimeMouseGuide(fTime);
                Refresh();
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // CustomTimeguide_MouseMove
        /////////////////////////////////////////////////////////////////////////
        private void CustomTimeguide_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            float fTime = GetSnappedMouseTime(e.X, e.Y);

            // raise event
            if (m_bDraggingTimePos)
                raise_OnChangingTimePos(fTime);

            // the mouse guide follows the mouse, dragging or not
            SetTimeMouseGuide(fTime);
            Refresh();
        }

        /////////////////////////////////////////////////////////////////////////
        // CustomTimeguide_MouseUp
        /////////////////////////////////////////////////////////////////////////
        private void CustomTimeguide_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bDraggingTimePos)
            {
                float fTime = GetSnappedMouseTime(e.X, e.Y);

                m_bDraggingTimePos = false;

                // raise event
                raise_OnEndChangeTimePos(fTime);

                Refresh();
            }
        }
	}
}
