using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DemoEditorControls
{
	public unsafe partial class CustomCurveEditor
	{
			#region Paint

			private void CustomCurveEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				if (m_pGraphics == null || m_pBitmapBackbuffer == null)
				{
					return;
				}

				Graphics pGraphics = m_pGraphics;
				int nBufferWidth = m_pBitmapBackbuffer.Width;

				// background
				pGraphics.FillRectangle(Brushes.DarkGray, 0, 0, nBufferWidth, Height);

				if (this.Enabled && m_pVarInfo != null)
				{
					int nWindowXBegin = PixelsToWindow(m_nXBegin);
					int nWindowXEnd = PixelsToWindow(m_nXEnd);
					int nWidth = nWindowXEnd - nWindowXBegin;

					// Two bands of m_nGraphsHeight: the curve from y 20, the function from y 40 +
					// m_nGraphsHeight, with 20 pixels above, between and below them.
					int nCurveTop = 20;
					int nFuncTop = 40 + m_nGraphsHeight;

					pGraphics.FillRectangle(Brushes.LightGray, nWindowXBegin, nCurveTop, nWidth, m_nGraphsHeight);
					pGraphics.FillRectangle(Brushes.LightGray, nWindowXBegin, nFuncTop, nWidth, m_nGraphsHeight);

					// grid: quarters of the range, and one line each second from the effect begin
					for (int q=1; q<4; q++)
					{
						int nGridY = (m_nGraphsHeight * q) / 4;
						pGraphics.DrawLine(Pens.Silver, nWindowXBegin, nCurveTop + nGridY, nWindowXEnd, nCurveTop + nGridY);
						pGraphics.DrawLine(Pens.Silver, nWindowXBegin, nFuncTop + nGridY, nWindowXEnd, nFuncTop + nGridY);
					}
					int nSecondPixels = TimeToPixels(1.0f);
					for (int nGridPos = nSecondPixels; nGridPos < m_nXEnd - m_nXBegin; nGridPos += nSecondPixels)
					{
						int nGridX = PixelsToWindow(m_nXBegin + nGridPos);
						if (nGridX >= 0 && nGridX < nBufferWidth)
						{
							pGraphics.DrawLine(Pens.Silver, nGridX, nCurveTop, nGridX, nCurveTop + m_nGraphsHeight);
							pGraphics.DrawLine(Pens.Silver, nGridX, nFuncTop, nGridX, nFuncTop + m_nGraphsHeight);
						}
					}

					pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, nCurveTop, nWidth, m_nGraphsHeight);
					pGraphics.DrawRectangle(Pens.Black, nWindowXBegin, nFuncTop, nWidth, m_nGraphsHeight);

					// Visible columns, relative to the effect begin as key positions are
					int nFirst = (nWindowXBegin < 0) ? -nWindowXBegin : 0;
					int nLast = (nWindowXEnd > nBufferWidth) ? nBufferWidth - nWindowXBegin : m_nXEnd - m_nXBegin;
					int nValues = nLast - nFirst;

					if (nValues > 0)
					{
						// One float per column for each graph. The subscriber fills them for the
						// time span of the visible columns, measured from m_nXBegin.
						float* pfFinal = (float*) Marshal.AllocHGlobal(nValues * 4);
						float* pfCurve = (float*) Marshal.AllocHGlobal(nValues * 4);
						float* pfFunction = (float*) Marshal.AllocHGlobal(nValues * 4);

						raise_OnCurveEvaluation(pfFinal, pfCurve, pfFunction, nValues, PixelsToTime(nFirst), PixelsToTime(nLast));

						int nStartDrawX = nWindowXBegin + nFirst;
						for (int i=0; i<nValues-1; i++)
						{
							int x1 = nStartDrawX + i;
							int x2 = x1 + 1;

							// function, on its own band and range
							pGraphics.DrawLine(Pens.Green,
								x1, ValueToY(pfFunction[i], m_fFuncMin, m_fFuncMax, nFuncTop),
								x2, ValueToY(pfFunction[i+1], m_fFuncMin, m_fFuncMax, nFuncTop));

							// curve from the keys, then the final value over it
							pGraphics.DrawLine(Pens.Blue,
								x1, ValueToY(pfCurve[i], m_fMin, m_fMax, nCurveTop),
								x2, ValueToY(pfCurve[i+1], m_fMin, m_fMax, nCurveTop));
							pGraphics.DrawLine(Pens.Red,
								x1, ValueToY(pfFinal[i], m_fMin, m_fMax, nCurveTop),
								x2, ValueToY(pfFinal[i+1], m_fMin, m_fMax, nCurveTop));
						}

						Marshal.FreeHGlobal((IntPtr) pfFinal);
						Marshal.FreeHGlobal((IntPtr) pfCurve);
						Marshal.FreeHGlobal((IntPtr) pfFunction);
					}

					// range labels, inside the bands at their left side
					int nLabelX = ((nWindowXBegin < 0) ? 0 : nWindowXBegin) + 2;
					float fLabelHeight = pGraphics.MeasureString("0", Font).Height;
					pGraphics.DrawString(MyFloatToString(m_fMax), Font, Brushes.Black, nLabelX, nCurveTop + 1);
					pGraphics.DrawString(MyFloatToString(m_fMin), Font, Brushes.Black, nLabelX, nCurveTop + m_nGraphsHeight - fLabelHeight);
					pGraphics.DrawString(MyFloatToString(m_fFuncMax), Font, Brushes.Black, nLabelX, nFuncTop + 1);
					pGraphics.DrawString(MyFloatToString(m_fFuncMin), Font, Brushes.Black, nLabelX, nFuncTop + m_nGraphsHeight - fLabelHeight);

					// keys: 7x7 squares, the same +-3 pixels GetKeyNode hits
					IEnumerator enumerator = m_pArrayKeys.GetEnumerator();
					while (enumerator.MoveNext())
					{
						CKeyNode key = (CKeyNode) enumerator.Current;
						int nKeyX = nWindowXBegin + key.nPos;
						int nKeyY = ValueToY(key.fValue, m_fMin, m_fMax, nCurveTop);

						pGraphics.FillRectangle((key == m_pMovingNode) ? Brushes.Yellow : Brushes.White, nKeyX - 3, nKeyY - 3, 6, 6);
						pGraphics.DrawRectangle(key.bExtreme ? Pens.Blue : Pens.Black, nKeyX - 3, nKeyY - 3, 6, 6);
					}

					// key pending delete: crossed out at the mouse
					if (m_bMovingDelete && m_pDeleteNode != null)
					{
						pGraphics.DrawRectangle(Pens.Red, m_mousePos.X - 3, m_mousePos.Y - 3, 6, 6);
						pGraphics.DrawLine(Pens.Red, m_mousePos.X - 3, m_mousePos.Y - 3, m_mousePos.X + 3, m_mousePos.Y + 3);
						pGraphics.DrawLine(Pens.Red, m_mousePos.X + 3, m_mousePos.Y - 3, m_mousePos.X - 3, m_mousePos.Y + 3);
					}
				}
				else
				{
					string strMessage = "No numeric variable assigned";

					// Centres the message in the area right of the options tabs.
					SizeF size = pGraphics.MeasureString(strMessage, Font);
					PointF pDest = new PointF((Width - m_nLeftMargin) / 2 - ((int) size.Width) / 2, (Height / 2) - ((int) size.Height) / 2);
					pGraphics.DrawString(strMessage, Font, Brushes.Black, pDest);
				}

				// Time marks, from absolute timeline pixels as in the color editor
				int nPixels;
				IEnumerator enumMarks = m_pArrayTimeMarks.GetEnumerator();
				while (enumMarks.MoveNext())
				{
					CTimeMark mark = (CTimeMark) enumMarks.Current;
					nPixels = PixelsToWindow(TimeToPixels(mark.fTime));
					if (nPixels > 0)
					{
						pGraphics.DrawLine(Pens.Green, nPixels, 0, nPixels, Height);
					}
				}

				// Checkpoint
				nPixels = PixelsToWindow(TimeToPixels(m_fTimeCheckpoint));
				if (nPixels > 0)
				{
					pGraphics.DrawLine(Pens.Blue, nPixels, 0, nPixels, Height);
				}

				// Time vertical guide
				nPixels = PixelsToWindow(TimeToPixels(m_fTimeVerticalGuide));
				if (nPixels > 0)
				{
					pGraphics.DrawLine(Pens.Red, nPixels, 0, nPixels, Height);
				}

				// The back buffer only covers the area right of the options tabs.
				e.Graphics.DrawImage(m_pBitmapBackbuffer, m_nLeftMargin, 0);
			}

			private int ValueToY(float fValue, float fMin, float fMax, int nTop)
			{
				// Inverse of YToValue for a band starting at nTop: fMax maps to nTop and fMin to
				// nTop + m_nGraphsHeight. Values out of the range stay on the band edges.
				float fY = (float) nTop + (float) m_nGraphsHeight - (fValue - fMin) / (fMax - fMin) * (float) m_nGraphsHeight;
				// Written so that NaN, from a buffer nobody filled, also lands on the top edge.
				if (!(fY >= (float) nTop))
				{
					fY = (float) nTop;
				}
				else if (fY > (float) (nTop + m_nGraphsHeight))
				{
					fY = (float) (nTop + m_nGraphsHeight);
				}
				return (int) (fY + 0.5f);
			}

			#endregion

			#region Mouse

			private void CustomCurveEditor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				// The back buffer is blitted at the margin, so keys are hit tested in its
				// coordinates, as Paint places them.
				int x = e.X - m_nLeftMargin;
				int y = e.Y;
				m_mousePos = new Point(x, y);

				if (e.Button != MouseButtons.Left)
				{
					return;
				}

				bool bIsExtreme = false;
				CKeyNode key = GetKeyNode(x, y, &bIsExtreme);

				if (key != null)
				{
					m_pMovingNode = key;
				}
				else if (InsideDragArea(x, y, false) && m_pArrayKeys.Count >= 2)
				{
					int nPos = SnapValue(WindowToPixels(x) - m_nXBegin);

					// Strictly between the extreme keys: a key at an extreme's position could be
					// sorted before it, as ArrayList.Sort is unstable.
					if (nPos <= ((CKeyNode) m_pArrayKeys[0]).nPos || nPos >= ((CKeyNode) m_pArrayKeys[m_pArrayKeys.Count - 1]).nPos)
					{
						return;
					}

					key = new CKeyNode();
					key.nPos = nPos;
					key.fValue = YToValue(y);
					key.bExtreme = false;
					key.nOrder = m_nOrder++;
					m_pArrayKeys.Add(key);
					m_pArrayKeys.Sort(new CKeyNode.CComparerKeyPos());

					m_pMovingNode = key;
					NotifyCurveChanged();
				}

				Refresh();
			}

			private void CustomCurveEditor_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				int x = e.X - m_nLeftMargin;
				int y = e.Y;
				m_mousePos = new Point(x, y);

				if (m_pMovingNode == null)
				{
					return;
				}

				CKeyNode key = m_pMovingNode;
				bool bChanged = false;

				if (!key.bExtreme && !InsideDragArea(x, y, true))
				{
					// Out of the area: pending delete, the key leaves the curve
					if (!m_bMovingDelete)
					{
						m_bMovingDelete = true;
						m_pDeleteNode = key;
						m_pArrayKeys.Remove(key);
						NotifyCurveChanged();
					}
					Refresh();
					return;
				}

				if (m_bMovingDelete)
				{
					// Back inside: the key is put back where it was
					m_bMovingDelete = false;
					m_pDeleteNode = null;
					m_pArrayKeys.Add(key);
					m_pArrayKeys.Sort(new CKeyNode.CComparerKeyPos());
					bChanged = true;
				}

				// X: position between the neighbours; extreme keys keep theirs
				if ((radioCurveAllowXY.Checked || radioAllowX.Checked) && !key.bExtreme)
				{
					int nPos = SnapValue(WindowToPixels(x) - m_nXBegin);
					int nMin = 0;
					int nMax = m_nXEnd - m_nXBegin;

					// An extreme neighbour is never reached, so sorting can't put the key past it.
					int nIndex = m_pArrayKeys.IndexOf(key);
					if (nIndex > 0)
					{
						CKeyNode prev = (CKeyNode) m_pArrayKeys[nIndex - 1];
						nMin = prev.bExtreme ? prev.nPos + 1 : prev.nPos;
					}
					if (nIndex < m_pArrayKeys.Count - 1)
					{
						CKeyNode next = (CKeyNode) m_pArrayKeys[nIndex + 1];
						nMax = next.bExtreme ? next.nPos - 1 : next.nPos;
					}

					if (nPos < nMin)
					{
						nPos = nMin;
					}
					if (nPos > nMax)
					{
						nPos = nMax;
					}

					if (nPos != key.nPos)
					{
						key.nPos = nPos;
						bChanged = true;
					}
				}

				// Y: value within the curve range
				if (radioCurveAllowXY.Checked || radioAllowY.Checked)
				{
					float fValue = YToValue(y);
					if (fValue < m_fMin)
					{
						fValue = m_fMin;
					}
					else if (fValue > m_fMax)
					{
						fValue = m_fMax;
					}

					if (fValue != key.fValue)
					{
						key.fValue = fValue;
						bChanged = true;
					}
				}

				if (bChanged)
				{
					m_pArrayKeys.Sort(new CKeyNode.CComparerKeyPos());
					NotifyCurveChanged();
				}

				Refresh();
			}

			#endregion

			#region GUI <-> var info

			private void BuildGUIFromVarInfo(CNumericVarInfo pVarInfo)
			{
				// Filling the widgets must not notify the host
				bool bIgnoreEvents = m_bIgnoreEvents;
				m_bIgnoreEvents = true;

				// curve tab. Without a stored interpolation the default is Spline, as in the
				// color editor.
				string strInterpolation = pVarInfo.m_strInterpolation;
				if (strInterpolation == null || strInterpolation.Length == 0)
				{
					strInterpolation = "Spline";
				}
				comboCurveInterpolation.SelectedIndex = comboCurveInterpolation.FindString(strInterpolation);
				textBoxCurveMin.Text = MyFloatToString(m_fMin);
				textBoxCurveMax.Text = MyFloatToString(m_fMax);

				// modifier tab
				string strFunction = pVarInfo.m_strFunction;
				if (strFunction == null || strFunction.Length == 0)
				{
					strFunction = "Constant";
				}
				string strOperation = pVarInfo.m_strOperation;
				if (strOperation == null || strOperation.Length == 0)
				{
					strOperation = "Add";
				}
				comboBoxModifierFunction.SelectedIndex = comboBoxModifierFunction.FindString(strFunction);
				comboBoxModifierOperation.SelectedIndex = comboBoxModifierOperation.FindString(strOperation);
				// Set whatever the function, as BuildVarInfoFromGUI always reads it back
				checkBoxRandomSmooth.Checked = pVarInfo.m_bFuncRandomSmooth;

				// everything hidden, then the fields of the chosen function shown
				labelMod1.Visible = textBoxMod1.Visible = false;
				labelMod2.Visible = textBoxMod2.Visible = false;
				labelMod3.Visible = textBoxMod3.Visible = false;
				labelMod4.Visible = textBoxMod4.Visible = false;
				labelMod5.Visible = textBoxMod5.Visible = false;
				checkBoxRandomSmooth.Visible = false;
				buttonRandomNewSeed.Visible = false;
				textBoxFFTUse.Visible = false;

				switch (strFunction)
				{
					case "Constant":
						ShowModifier(labelMod1, textBoxMod1, "Value", MyFloatToString(pVarInfo.m_fFuncConstantValue));
						break;

					case "Quad":
					case "Triangle":
					case "Sawtooth":
					case "Inverse Sawtooth":
					case "Sine":
						ShowModifier(labelMod1, textBoxMod1, "Min", MyFloatToString(pVarInfo.m_fFuncMin));
						ShowModifier(labelMod2, textBoxMod2, "Max", MyFloatToString(pVarInfo.m_fFuncMax));
						ShowModifier(labelMod3, textBoxMod3, "Frequency", MyFloatToString(pVarInfo.m_fFuncFrequency));
						ShowModifier(labelMod4, textBoxMod4, "Assimetry", MyFloatToString(pVarInfo.m_fFuncAssimetry));
						ShowModifier(labelMod5, textBoxMod5, "Offset", MyFloatToString(pVarInfo.m_fFuncOffset));
						break;

					case "Random":
						// The smooth check box and the seed button sit on the row of Mod5 (see the
						// constructor).
						ShowModifier(labelMod1, textBoxMod1, "Min", MyFloatToString(pVarInfo.m_fFuncMin));
						ShowModifier(labelMod2, textBoxMod2, "Max", MyFloatToString(pVarInfo.m_fFuncMax));
						ShowModifier(labelMod3, textBoxMod3, "Frequency", MyFloatToString(pVarInfo.m_fFuncFrequency));
						ShowModifier(labelMod4, textBoxMod4, "Seed", pVarInfo.m_nFuncRandomSeed.ToString());
						checkBoxRandomSmooth.Visible = true;
						buttonRandomNewSeed.Visible = true;
						break;

					case "FFT":
						ShowModifier(labelMod1, textBoxMod1, "Frequency", pVarInfo.m_nFuncFFTFreq.ToString());
						ShowModifier(labelMod2, textBoxMod2, "Scale", MyFloatToString(pVarInfo.m_fFuncFFTScale));
						ShowModifier(labelMod3, textBoxMod3, "Bias", MyFloatToString(pVarInfo.m_fFuncFFTBias));
						ShowModifier(labelMod4, textBoxMod4, "Smooth samples", pVarInfo.m_nFuncFFTSmoothSamples.ToString());
						textBoxFFTUse.Visible = true;
						break;
				}

				SetFuncRange(pVarInfo, strFunction);

				m_bIgnoreEvents = bIgnoreEvents;
			}

			private void BuildVarInfoFromGUI()
			{
				if (m_pVarInfo == null)
				{
					m_pVarInfo = new CNumericVarInfo();
				}

				m_pVarInfo.m_strInterpolation = comboCurveInterpolation.Text;
				m_pVarInfo.m_strFunction = comboBoxModifierFunction.Text;
				m_pVarInfo.m_strOperation = comboBoxModifierOperation.Text;

				switch (m_pVarInfo.m_strFunction)
				{
					case "Constant":
						m_pVarInfo.m_fFuncConstantValue = MyStringToFloat(textBoxMod1.Text);
						break;

					case "Quad":
					case "Triangle":
					case "Sawtooth":
					case "Inverse Sawtooth":
					case "Sine":
						m_pVarInfo.m_fFuncMin = MyStringToFloat(textBoxMod1.Text);
						m_pVarInfo.m_fFuncMax = MyStringToFloat(textBoxMod2.Text);
						m_pVarInfo.m_fFuncFrequency = MyStringToFloat(textBoxMod3.Text);
						m_pVarInfo.m_fFuncAssimetry = MyStringToFloat(textBoxMod4.Text);
						m_pVarInfo.m_fFuncOffset = MyStringToFloat(textBoxMod5.Text);
						break;

					case "Random":
						m_pVarInfo.m_fFuncMin = MyStringToFloat(textBoxMod1.Text);
						m_pVarInfo.m_fFuncMax = MyStringToFloat(textBoxMod2.Text);
						m_pVarInfo.m_fFuncFrequency = MyStringToFloat(textBoxMod3.Text);
						m_pVarInfo.m_nFuncRandomSeed = MyStringToInt(textBoxMod4.Text);
						break;

					case "FFT":
						m_pVarInfo.m_nFuncFFTFreq = MyStringToInt(textBoxMod1.Text);
						m_pVarInfo.m_fFuncFFTScale = MyStringToFloat(textBoxMod2.Text);
						m_pVarInfo.m_fFuncFFTBias = MyStringToFloat(textBoxMod3.Text);
						m_pVarInfo.m_nFuncFFTSmoothSamples = MyStringToInt(textBoxMod4.Text);
						break;
				}
				m_pVarInfo.m_bFuncRandomSmooth = checkBoxRandomSmooth.Checked;

				// the function graph follows the typed values
				SetFuncRange(m_pVarInfo, m_pVarInfo.m_strFunction);
			}

			private void ShowModifier(Label label, TextBox textBox, string strLabel, string strValue)
			{
				label.Text = strLabel;
				textBox.Text = strValue;
				label.Visible = true;
				textBox.Visible = true;
			}

			private void SetFuncRange(CNumericVarInfo pVarInfo, string strFunction)
			{
				// Range of the function graph: a constant is centred, an FFT value (0..1) is
				// scaled and biased, the other functions have their own min and max.
				if (strFunction == "Constant")
				{
					m_fFuncMin = pVarInfo.m_fFuncConstantValue - 1.0f;
					m_fFuncMax = pVarInfo.m_fFuncConstantValue + 1.0f;
				}
				else if (strFunction == "FFT")
				{
					m_fFuncMin = Math.Min(pVarInfo.m_fFuncFFTBias, pVarInfo.m_fFuncFFTBias + pVarInfo.m_fFuncFFTScale);
					m_fFuncMax = Math.Max(pVarInfo.m_fFuncFFTBias, pVarInfo.m_fFuncFFTBias + pVarInfo.m_fFuncFFTScale);
				}
				else
				{
					m_fFuncMin = pVarInfo.m_fFuncMin;
					m_fFuncMax = pVarInfo.m_fFuncMax;
				}

				// Kept at least 0.0001 wide, as Init does for the curve range
				if (m_fFuncMax < m_fFuncMin || ((m_fFuncMax - m_fFuncMin) < 0.0001f))
				{
					m_fFuncMax = m_fFuncMin + 1.0f;
				}
			}

			#endregion
	}
}
