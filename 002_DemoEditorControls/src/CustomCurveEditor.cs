/*
 * A WinForms control that stores a curve as a list of CKeyNode keys, each a value plus a pixel
 * position on a time line, along with a list of time marks. A left-docked tab panel beside it
 * holds the curve range, interpolation and modifier-function widgets. Init loads keys from a
 * CNumericVarInfo, converting each key time to pixels at the current milliseconds-per-pixel scale.
 * SetZoomLevel later rescales every stored pixel value by the ratio of the old scale to the new
 * one. Each widget handler, unless m_bIgnoreEvents is set, calls NotifyCurveChanged, which writes
 * the widgets back into the var info, raises OnCurveChanged, and then repaints. Init must run
 * before the function-combo and new-seed handlers fire, because they dereference m_pVarInfo.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DemoEditorControls
{
	/// <summary>
	/// Control for editing a value curve over time, with keys and a modifier function.
	/// </summary>
	public unsafe partial class CustomCurveEditor : UserControl
	{
			#region Variables

			private Point m_mousePos;
			private CNumericVarInfo m_pVarInfo;
			private Bitmap m_pBitmapBackbuffer;
			private Graphics m_pGraphics;
			/// <summary>
			/// When true, every widget handler returns without notifying; buttonRandomNewSeed sets
			/// it around its own write to textBoxMod4 so that write does not raise a second
			/// notification.
			/// </summary>
			private bool m_bIgnoreEvents;
			/// <summary>
			/// Horizontal scroll offset in time-line pixels; PixelsToWindow subtracts it and
			/// WindowToPixels adds it.
			/// </summary>
			private int m_nXOffset;
			/// <summary>
			/// Start and end of the editable span in time-line pixels; key nPos values are measured
			/// from m_nXBegin, as GetKeyNode shows by subtracting it.
			/// </summary>
			private int m_nXBegin;
			private int m_nXEnd;
			/// <summary>
			/// Time scale; SetZoomLevel picks it from a five-entry table, and the default of 20
			/// matches zoom level 3.
			/// </summary>
			private int m_nMilisecPerPixel;
			private float m_fTimeVerticalGuide;
			private float m_fTimeCheckpoint;
			private int m_nZoomLevel;
			private int m_nLeftMargin;
			private float m_fTimeLength;
			/// <summary>
			/// Step used by SnapValue; 0 or 1 turns snapping off.
			/// </summary>
			private int m_nSnapPixels;
			/// <summary>
			/// Full time line width in pixels; with the defaults, 60 s * 1000 / 20 ms = 3000.
			/// </summary>
			private int m_nTimelineWidth;
			/// <summary>
			/// Value range mapped onto the graph band by YToValue; Init and the Min/Max text boxes
			/// keep m_fMax at least 0.0001 above m_fMin.
			/// </summary>
			private float m_fMin;
			private float m_fMax;
			private float m_fFuncMin;
			private float m_fFuncMax;
			/// <summary>
			/// Counter for nOrder on keys made by the default branch of Init; it is never reset, so
			/// repeated resets keep increasing it.
			/// </summary>
			private int m_nOrder;
			/// <summary>
			/// Height of the graph band, which starts at y = 20; set by MyResize.
			/// </summary>
			private int m_nGraphsHeight;
			/// <summary>
			/// Drag state; CustomCurveEditor_MouseUp clears both the moving node and the delete
			/// flag.
			/// </summary>
			private CKeyNode m_pMovingNode;
			private bool m_bMovingDelete;
			private CKeyNode m_pDeleteNode;
			/// <summary>
			/// The live list of CKeyNode objects; GetArrayKeys hands out this same list, not a
			/// copy.
			/// </summary>
			private ArrayList m_pArrayKeys;
			private ArrayList m_pArrayTimeMarks;

			private System.Windows.Forms.TabControl tabOptions;
			private System.Windows.Forms.TabPage tabPageCurve;
			private System.Windows.Forms.TabPage tabPageModifier;
			private System.Windows.Forms.GroupBox groupBoxKeyEdit;
			private System.Windows.Forms.Label labelCurveMin;
			private System.Windows.Forms.TextBox textBoxCurveMin;
			private System.Windows.Forms.TextBox textBoxCurveMax;
			private System.Windows.Forms.Label labelCurveMax;
			private System.Windows.Forms.RadioButton radioCurveAllowXY;
			private System.Windows.Forms.RadioButton radioAllowX;
			private System.Windows.Forms.RadioButton radioAllowY;
			private System.Windows.Forms.Button buttonCurveReset;
			private System.Windows.Forms.ComboBox comboCurveInterpolation;
			private System.Windows.Forms.Label labelInterpolation;
			private System.Windows.Forms.ComboBox comboBoxModifierOperation;
			private System.Windows.Forms.Label labelModifierOperation;
			private System.Windows.Forms.ComboBox comboBoxModifierFunction;
			private System.Windows.Forms.Label labelModifierFunction;
			private System.Windows.Forms.TextBox textBoxMod2;
			private System.Windows.Forms.Label labelMod2;
			private System.Windows.Forms.TextBox textBoxMod1;
			private System.Windows.Forms.Label labelMod1;
			private System.Windows.Forms.TextBox textBoxMod4;
			private System.Windows.Forms.Label labelMod4;
			private System.Windows.Forms.TextBox textBoxMod3;
			private System.Windows.Forms.Label labelMod3;
			private System.Windows.Forms.TextBox textBoxMod5;
			private System.Windows.Forms.Label labelMod5;
			private System.Windows.Forms.CheckBox checkBoxRandomSmooth;
			private System.Windows.Forms.Button buttonRandomNewSeed;
			private System.Windows.Forms.TextBox textBoxFFTUse;

			#endregion

			#region Constructor/destructor

			public CustomCurveEditor()
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();

				// initialize variables
				m_bIgnoreEvents = false;
				m_nXEnd = 0;
				m_nXBegin = 0;
				m_nXOffset = 0;
				m_nMilisecPerPixel = 20;
				m_fTimeVerticalGuide = 0.0f;
				m_fTimeCheckpoint = 0.0f;
				m_nZoomLevel = 3;
				m_nLeftMargin = 0;
				m_fTimeLength = 60.0f;
				m_nSnapPixels = 0;
				m_nTimelineWidth = (int) ((float)(m_fTimeLength * 1000.0f / m_nMilisecPerPixel) + 0.5f);
				m_fMin = 0.0f;
				m_fMax = 1.0f;
				m_fFuncMin = 0.0f;
				m_fFuncMax = 1.0f;
				m_nOrder = 0;
				m_nGraphsHeight = 0;
				m_pMovingNode = null;
				m_bMovingDelete = false;
				m_pDeleteNode = null;
				m_pArrayKeys = new ArrayList();
				m_pArrayTimeMarks = new ArrayList();
				
				// Opaque, UserPaint and AllPaintingInWmPaint make the control paint everything
				// itself with no background erase; ResizeRedraw repaints the whole control on
				// every resize.
				SetStyle(ControlStyles.Opaque, true);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);   
				SetStyle(ControlStyles.ResizeRedraw, true);
				m_pBitmapBackbuffer = null;
				m_pGraphics = null;
				
				// allow width swap between tabs
				int nTabsWidth = buttonRandomNewSeed.Top - checkBoxRandomSmooth.Top;
				// Moves the random-seed widgets and the FFT note up to the labelMod5 row, keeping
				// the designer gap between checkbox and button (288 - 256 = 32), so with labelMod5
				// at 232 the button lands at 264.
				checkBoxRandomSmooth.Top = labelMod5.Top;
				buttonRandomNewSeed.Top = labelMod5.Top+nTabsWidth;
				textBoxFFTUse.Top = labelMod5.Top;

				// Creates the back buffer before the first paint.
				MyResize();
			}
			#endregion

			#region Public API
			
			// properties
			public int XOffset
			{
				get { return m_nXOffset; }
				set { m_nXOffset = value; Refresh(); }
			}

			public int ZoomLevel			// values from 1 to 5
			{
				get { return m_nZoomLevel; }
				set { SetZoomLevel(value); Refresh(); }
			}

			public int LeftMargin		// left margin for the key placing (this is right of the Time scroll bar)
			{
				// Also sets the tab panel width so keys start right of it; the back buffer keeps
				// its width until the next Resize, since MyResize is where the margin is
				// subtracted.
				set { m_nLeftMargin = value; tabOptions.Width = value; Refresh(); }
				get { return m_nLeftMargin; }
			}

			// events
			public event __Delegate_OnCurveChanged OnCurveChanged;

			public event __Delegate_OnCurveEvaluation OnCurveEvaluation;

			// functions

			public void AddTimeMark(float fTime)		// add a time mark in Sec
			{
				// Marks are stored in seconds, in insertion order; duplicates are kept.
				CustomCurveEditor.CTimeMark mark = new CustomCurveEditor.CTimeMark(fTime);
				m_pArrayTimeMarks.Add(mark);
			}

			public void RemoveTimeMarks()			// removes all time marks
			{
				m_pArrayTimeMarks.Clear();
			}

			public void SetCheckpoint(float fTime)	// sets the editor's play time cursor
			{
				// Does not repaint; the new cursor shows on the next Refresh.
				m_fTimeCheckpoint = fTime;
			}

			/// <summary>
			/// Replaces all keys and the var info; loading existing keys does not raise
			/// OnCurveChanged, whereas the default two-key branch does.
			/// </summary>
			public void Init(int xBegin, int xEnd, CNumericVarInfo pVarInfo)
			{
				m_nXBegin = xBegin;
				m_nXEnd = xEnd;
				m_pVarInfo = pVarInfo;
				m_pArrayKeys.Clear();

				// fill CKeyNode from the given curve keys
				if (pVarInfo.m_pfKeys != null && pVarInfo.m_pfTimes != null && pVarInfo.m_nKeys >= 1)
				{
					for (int a=0; a<pVarInfo.m_nKeys;a++)
					{
						CKeyNode node = new CKeyNode();
						// Key data has a stride of three floats per key, with the value at a*3,
						// while times are one float per key.
						node.fValue = *(pVarInfo.m_pfKeys + a*3);
						node.bExtreme = (a==0 || a== (pVarInfo.m_nKeys-1));
						// For example, a key at 1.5 s on the 20 ms scale gets nPos 75.
						node.nPos = TimeToPixels(*(pVarInfo.m_pfTimes + a));
						node.nOrder = a;
						m_pArrayKeys.Add(node);
					}

					// Slots 1 and 2 of the key array give the range; if max is below min or within
					// 0.0001 of it, max becomes min + 1 (min 2, max 2 gives max 3).
					m_fMin = pVarInfo.m_pfKeys[1];
					m_fMax = pVarInfo.m_pfKeys[2];
                    if (m_fMax < m_fMin || ((m_fMax - m_fMin) < 0.0001f))
					{
						m_fMax = m_fMin + 1.0f;
					}
					
					// fill widgets with the new values
					BuildGUIFromVarInfo(m_pVarInfo);
				}
				else
				{
                    // default values
					CKeyNode node = new CKeyNode();
					node.fValue = 0.0f;
					node.bExtreme = true;
					node.nPos = 0;
					// Both default keys are flagged extreme and hold value 0, one at position 0
					// and one at the end of the span.
					node.nOrder = m_nOrder++;
					m_pArrayKeys.Add(node);
					CKeyNode node2 = new CKeyNode();
					node2.fValue = 0.0f;
					node2.bExtreme = true;
					node2.nPos = xEnd-xBegin;
					node2.nOrder = m_nOrder++;
					m_pArrayKeys.Add(node2);
					m_fMin = 0.0f;
					m_fMax = 1.0f;
					
					// fill widgets with the new values
					BuildGUIFromVarInfo(m_pVarInfo);

					NotifyCurveChanged();
				}
			
				Refresh();
			}

			public bool ResetCurve()
			{
				// An empty var info sends Init down its default branch, so m_pVarInfo becomes this
				// new object with default field values.
				CNumericVarInfo info = new CNumericVarInfo();
				info.m_nKeys = 0;
				info.m_pfKeys = null;
				info.m_pfTimes = null;

				Init(m_nXBegin, m_nXEnd, info);
				return true;
			}

			public ArrayList GetArrayKeys()
			{
				return m_pArrayKeys;
			}

			public float GetCurveMin()
			{
				return m_fMin;
			}

			public float GetCurveMax()
			{
				return m_fMax;
			}

			public CNumericVarInfo GetVarInfo()
			{
				return m_pVarInfo;
			}

			/// <summary>
			/// Clamps to 1..5, then scales every pixel quantity by old/new ms-per-pixel, so the
			/// same times stay under the same keys. Going from level 3 to 5 gives a ratio of 20/2 =
			/// 10, so width goes from 3000 to 30000 and a key at 75 moves to 750. Each step rounds,
			/// so round trips can drift: 7 px at level 3 becomes 1 at level 1 and 5 back at level
			/// 3. This method does not repaint; the ZoomLevel setter does.
			/// </summary>
			public void SetZoomLevel(int nValue)			// values from 1 to 5
			{
				// verify bounds
				if (nValue<1) 
				{
					nValue = 1;
				}
				else if (nValue>5)
				{
					nValue = 5;
				}

				// get new values
				int nNewMillisecPerPixel = 0;
				// After clamping, every case from 0 to 4 is matched, so the divisor below is never
				// 0.
				switch (nValue-1)
				{
					case 0:
						nNewMillisecPerPixel = 100;
						break;
					case 1:
						nNewMillisecPerPixel = 50;
						break;
					case 2:
						nNewMillisecPerPixel = 20;
						break;
					case 3:
						nNewMillisecPerPixel = 10;
						break;
					case 4:
						nNewMillisecPerPixel = 2;
						break;
				}
				float fRatio = (float)m_nMilisecPerPixel/(float)nNewMillisecPerPixel;
				m_nMilisecPerPixel = nNewMillisecPerPixel;
				m_nZoomLevel = nValue;

				// reset nodes and limits
				m_nTimelineWidth = (int) ((float)(m_nTimelineWidth * fRatio) + 0.5f);
				m_nXOffset = (int) ((float)(m_nXOffset * fRatio) + 0.5f);
				m_nXBegin = (int) ((float)(m_nXBegin * fRatio) + 0.5f);
				m_nXEnd = (int) ((float)(m_nXEnd * fRatio) + 0.5f);
				IEnumerator enumerator = m_pArrayKeys.GetEnumerator();
			    while (enumerator.MoveNext())
				{
					CKeyNode node = (CKeyNode) enumerator.Current;
					node.nPos = (int) ((float)(node.nPos * fRatio) + 0.5f);
				}	
			}

			public void SetTimeVerticalGuide(float fTime)
			{
				m_fTimeVerticalGuide = fTime;
			}

			public int GetTimePixelsWidth()
			{
				return m_nTimelineWidth;
			}

			public int PixelsToWindow(int x)
			{
				// The inverse of WindowToPixels; window x sits one pixel right of the
				// offset-adjusted time-line pixel.
				return x-m_nXOffset +1;
			}

			public int WindowToPixels(int x)
			{
				return x+m_nXOffset -1;
			}
			
			public int TimeToPixels(float fTime)
			{
				// Rounds to the nearest pixel; PixelsToTime below does no rounding, so 75 px maps
				// back to exactly 1.5 s.
				return (int)((float)(fTime*1000.0f/m_nMilisecPerPixel)+0.5f);
			}
			
			public float PixelsToTime(int nPixels)
			{
				return m_nMilisecPerPixel*nPixels*0.001f;
			}

			public float YToValue(int y)
			{
				// Maps y = 20 to m_fMax and y = 20 + m_nGraphsHeight to m_fMin, linearly in
				// between.
				return (float)(m_nGraphsHeight+( 20-y))/(float)m_nGraphsHeight * (m_fMax-m_fMin) + m_fMin;
			}

			public int GetPixelSnap()
			{
				return m_nSnapPixels;
			}

			public void SetPixelSnap(int nPixels)
			{
				m_nSnapPixels = nPixels;
			}

			public int SnapValue(int value)		// snap a pixel position to the nearest pixel step
			{
				// With a step of 10, 23 snaps to 20 and 27 snaps to 30; a tie such as 25 goes to
				// the lower value.
				if (m_nSnapPixels > 1) {
					int low = value - value % m_nSnapPixels;
					int high = m_nSnapPixels + low;

					if ((value - low) <= (high - value)) {
						return low;
					} else {
						return high;
					}
				} else {
					return value;
				}
			}

			public float GetTimeLength()
			{
				return m_fTimeLength;
			}

			/// <summary>
			/// Truncates instead of rounding, unlike the constructor (60.01 s at 20 ms gives 3000),
			/// and leaves existing key positions unchanged; it always returns true.
			/// </summary>
			public bool SetTimeLength(float fValue)
			{
				m_fTimeLength = fValue;
				m_nTimelineWidth = (int) ((float)(m_fTimeLength * 1000.0f / m_nMilisecPerPixel));

				return true;
			}

			/// <summary>
			/// Converts window x to a time-line pixel and tests it against the span and the graph
			/// band; with bIncludeMoveMargin the box grows by 50 px on every side, but negative
			/// window x is rejected before that.
			/// </summary>
			public bool InsideDragArea(int x, int y, bool bIncludeMoveMargin)		// returns true if (x,y) are inside of the drag area
			{
				// verify if we are left of our area
				if (x < 0)
				{
					return false;
				}

				// transform x to a real position
				int nPos = WindowToPixels(x);

				// general values
				int y1, y2, x1, x2, nYMargin, nXMargin;
			
				nYMargin = (bIncludeMoveMargin)?50:0;
				nXMargin = (bIncludeMoveMargin)?50:0;

				x1 = m_nXBegin-nXMargin;
				x2 = m_nXEnd+nXMargin;
				if (nPos>= x1 && nPos <= x2)
				{
					y1 = 20-nYMargin;
					y2 = m_nGraphsHeight + 20 + nYMargin;
					
					if (y>= y1 && y <= y2)
					{
						return true;
					}
				}
				
				return false;
			}
			
			/// <summary>
			/// A hit lies within 3 px horizontally of nPos (measured from m_nXBegin) and within 3
			/// px vertically, converted to values since larger y gives smaller values. No break is
			/// taken, so the last match in list order wins. pbIsExtreme is written only on a hit,
			/// so callers must initialise it.
			/// </summary>
			public CKeyNode GetKeyNode(int x, int y, bool* pbIsExtreme)
			{
				CKeyNode keyOut = null;
				int nPos;
			
				// translate to pixels
				nPos = WindowToPixels(x)-m_nXBegin;

				// iterate looking for key
				IEnumerator enumerator = m_pArrayKeys.GetEnumerator();
   				while (enumerator.MoveNext())
   				{
   					CKeyNode key = (CKeyNode) enumerator.Current;
					if (nPos <= key.nPos +3 && nPos >= key.nPos - 3)
					{
						if (YToValue(y+3) <= key.fValue && YToValue(y-3) >= key.fValue)
						{
							*pbIsExtreme = key.bExtreme;
							keyOut = key;
						}
					}
   				}

				return keyOut;
			}
			
			#endregion

			#region Events

			/// <summary>
			/// Besides the designer components, releases the back buffer bitmap and its Graphics.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
						components.Dispose();
					// The back buffer and its Graphics go with the control
					if( m_pGraphics != null )
						m_pGraphics.Dispose();
					if( m_pBitmapBackbuffer != null )
						m_pBitmapBackbuffer.Dispose();
				}
				base.Dispose( disposing );
			}

			protected void raise_OnCurveChanged()
			{
				// Copying to a local first keeps the null check and the call on the same delegate,
				// even if a handler is removed in between.
				__Delegate_OnCurveChanged handler = OnCurveChanged;
				if (handler != null)
				{
					handler();
				}
			}

			protected void raise_OnCurveEvaluation(float* pfFinalValuesOut, float* pfCurveValuesOut, float* pfFunctionValuesOut, int nValues, float fStartTime, float fEndTime)
			{
				__Delegate_OnCurveEvaluation handler = OnCurveEvaluation;
				if (handler != null)
				{
					handler(pfFinalValuesOut, pfCurveValuesOut, pfFunctionValuesOut, nValues, fStartTime, fEndTime);
				}
			}

			#region Interior stuff

			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;
			
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
                this.tabOptions = new System.Windows.Forms.TabControl();
                this.tabPageCurve = new System.Windows.Forms.TabPage();
                this.buttonCurveReset = new System.Windows.Forms.Button();
                this.textBoxCurveMax = new System.Windows.Forms.TextBox();
                this.labelCurveMax = new System.Windows.Forms.Label();
                this.textBoxCurveMin = new System.Windows.Forms.TextBox();
                this.labelCurveMin = new System.Windows.Forms.Label();
                this.groupBoxKeyEdit = new System.Windows.Forms.GroupBox();
                this.radioCurveAllowXY = new System.Windows.Forms.RadioButton();
                this.radioAllowX = new System.Windows.Forms.RadioButton();
                this.radioAllowY = new System.Windows.Forms.RadioButton();
                this.comboCurveInterpolation = new System.Windows.Forms.ComboBox();
                this.labelInterpolation = new System.Windows.Forms.Label();
                this.tabPageModifier = new System.Windows.Forms.TabPage();
                this.textBoxFFTUse = new System.Windows.Forms.TextBox();
                this.buttonRandomNewSeed = new System.Windows.Forms.Button();
                this.checkBoxRandomSmooth = new System.Windows.Forms.CheckBox();
                this.textBoxMod5 = new System.Windows.Forms.TextBox();
                this.labelMod5 = new System.Windows.Forms.Label();
                this.textBoxMod4 = new System.Windows.Forms.TextBox();
                this.labelMod4 = new System.Windows.Forms.Label();
                this.textBoxMod3 = new System.Windows.Forms.TextBox();
                this.labelMod3 = new System.Windows.Forms.Label();
                this.textBoxMod2 = new System.Windows.Forms.TextBox();
                this.labelMod2 = new System.Windows.Forms.Label();
                this.textBoxMod1 = new System.Windows.Forms.TextBox();
                this.labelMod1 = new System.Windows.Forms.Label();
                this.comboBoxModifierOperation = new System.Windows.Forms.ComboBox();
                this.labelModifierOperation = new System.Windows.Forms.Label();
                this.comboBoxModifierFunction = new System.Windows.Forms.ComboBox();
                this.labelModifierFunction = new System.Windows.Forms.Label();
                this.tabOptions.SuspendLayout();
                this.tabPageCurve.SuspendLayout();
                this.groupBoxKeyEdit.SuspendLayout();
                this.tabPageModifier.SuspendLayout();
                this.SuspendLayout();
                // 
                // tabOptions
                // 
                this.tabOptions.Controls.Add(this.tabPageCurve);
                this.tabOptions.Controls.Add(this.tabPageModifier);
                this.tabOptions.Dock = System.Windows.Forms.DockStyle.Left;
                this.tabOptions.Location = new System.Drawing.Point(0, 0);
                this.tabOptions.Name = "tabOptions";
                this.tabOptions.SelectedIndex = 0;
                this.tabOptions.Size = new System.Drawing.Size(136, 408);
                this.tabOptions.TabIndex = 0;
                // 
                // tabPageCurve
                // 
                this.tabPageCurve.Controls.Add(this.buttonCurveReset);
                this.tabPageCurve.Controls.Add(this.textBoxCurveMax);
                this.tabPageCurve.Controls.Add(this.labelCurveMax);
                this.tabPageCurve.Controls.Add(this.textBoxCurveMin);
                this.tabPageCurve.Controls.Add(this.labelCurveMin);
                this.tabPageCurve.Controls.Add(this.groupBoxKeyEdit);
                this.tabPageCurve.Controls.Add(this.comboCurveInterpolation);
                this.tabPageCurve.Controls.Add(this.labelInterpolation);
                this.tabPageCurve.Location = new System.Drawing.Point(4, 22);
                this.tabPageCurve.Name = "tabPageCurve";
                this.tabPageCurve.Size = new System.Drawing.Size(128, 382);
                this.tabPageCurve.TabIndex = 0;
                this.tabPageCurve.Text = "Curve";
                // 
                // buttonCurveReset
                // 
                this.buttonCurveReset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.buttonCurveReset.Location = new System.Drawing.Point(4, 168);
                this.buttonCurveReset.Name = "buttonCurveReset";
                this.buttonCurveReset.Size = new System.Drawing.Size(122, 23);
                this.buttonCurveReset.TabIndex = 7;
                this.buttonCurveReset.Text = "Reset";
                this.buttonCurveReset.Click += new System.EventHandler(this.buttonCurveReset_Click);
                // 
                // textBoxCurveMax
                // 
                this.textBoxCurveMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxCurveMax.Location = new System.Drawing.Point(94, 131);
                this.textBoxCurveMax.Name = "textBoxCurveMax";
                this.textBoxCurveMax.Size = new System.Drawing.Size(32, 20);
                this.textBoxCurveMax.TabIndex = 6;
                this.textBoxCurveMax.Text = "";
                this.textBoxCurveMax.TextChanged += new System.EventHandler(this.textBoxCurveMax_TextChanged);
                // 
                // labelCurveMax
                // 
                this.labelCurveMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.labelCurveMax.Location = new System.Drawing.Point(65, 131);
                this.labelCurveMax.Name = "labelCurveMax";
                this.labelCurveMax.Size = new System.Drawing.Size(26, 16);
                this.labelCurveMax.TabIndex = 5;
                this.labelCurveMax.Text = "Max";
                this.labelCurveMax.TextAlign = System.Drawing.ContentAlignment.BottomRight;
                // 
                // textBoxCurveMin
                // 
                this.textBoxCurveMin.Location = new System.Drawing.Point(27, 131);
                this.textBoxCurveMin.Name = "textBoxCurveMin";
                this.textBoxCurveMin.Size = new System.Drawing.Size(32, 20);
                this.textBoxCurveMin.TabIndex = 4;
                this.textBoxCurveMin.Text = "";
                this.textBoxCurveMin.TextChanged += new System.EventHandler(this.textBoxCurveMin_TextChanged);
                // 
                // labelCurveMin
                // 
                this.labelCurveMin.Location = new System.Drawing.Point(4, 131);
                this.labelCurveMin.Name = "labelCurveMin";
                this.labelCurveMin.Size = new System.Drawing.Size(22, 16);
                this.labelCurveMin.TabIndex = 3;
                this.labelCurveMin.Text = "Min";
                this.labelCurveMin.TextAlign = System.Drawing.ContentAlignment.BottomRight;
                // 
                // groupBoxKeyEdit
                // 
                this.groupBoxKeyEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.groupBoxKeyEdit.Controls.Add(this.radioCurveAllowXY);
                this.groupBoxKeyEdit.Controls.Add(this.radioAllowX);
                this.groupBoxKeyEdit.Controls.Add(this.radioAllowY);
                this.groupBoxKeyEdit.Location = new System.Drawing.Point(4, 72);
                this.groupBoxKeyEdit.Name = "groupBoxKeyEdit";
                this.groupBoxKeyEdit.Size = new System.Drawing.Size(124, 48);
                this.groupBoxKeyEdit.TabIndex = 2;
                this.groupBoxKeyEdit.TabStop = false;
                this.groupBoxKeyEdit.Text = "Allow key edit:";
                // 
                // radioCurveAllowXY
                // 
                this.radioCurveAllowXY.Checked = true;
                this.radioCurveAllowXY.Location = new System.Drawing.Point(6, 24);
                this.radioCurveAllowXY.Name = "radioCurveAllowXY";
                this.radioCurveAllowXY.Size = new System.Drawing.Size(40, 16);
                this.radioCurveAllowXY.TabIndex = 7;
                this.radioCurveAllowXY.TabStop = true;
                this.radioCurveAllowXY.Text = "XY";
                // 
                // radioAllowX
                // 
                this.radioAllowX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.radioAllowX.Location = new System.Drawing.Point(48, 24);
                this.radioAllowX.Name = "radioAllowX";
                this.radioAllowX.Size = new System.Drawing.Size(32, 16);
                this.radioAllowX.TabIndex = 8;
                this.radioAllowX.Text = "X";
                // 
                // radioAllowY
                // 
                this.radioAllowY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.radioAllowY.Location = new System.Drawing.Point(89, 24);
                this.radioAllowY.Name = "radioAllowY";
                this.radioAllowY.Size = new System.Drawing.Size(31, 16);
                this.radioAllowY.TabIndex = 9;
                this.radioAllowY.Text = "Y";
                // 
                // comboCurveInterpolation
                // 
                this.comboCurveInterpolation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.comboCurveInterpolation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboCurveInterpolation.ItemHeight = 13;
                this.comboCurveInterpolation.Items.AddRange(new object[] {
			   "Step",
            "Linear",
            "Spline"});
                this.comboCurveInterpolation.Location = new System.Drawing.Point(4, 40);
                this.comboCurveInterpolation.Name = "comboCurveInterpolation";
                this.comboCurveInterpolation.Size = new System.Drawing.Size(124, 21);
                this.comboCurveInterpolation.TabIndex = 1;
                this.comboCurveInterpolation.SelectedIndexChanged += new System.EventHandler(this.comboCurveInterpolation_SelectedIndexChanged);
                // 
                // labelInterpolation
                // 
                this.labelInterpolation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelInterpolation.Location = new System.Drawing.Point(8, 16);
                this.labelInterpolation.Name = "labelInterpolation";
                this.labelInterpolation.Size = new System.Drawing.Size(112, 16);
                this.labelInterpolation.TabIndex = 0;
                this.labelInterpolation.Text = "Interpolation:";
                this.labelInterpolation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // tabPageModifier
                // 
                this.tabPageModifier.Controls.Add(this.textBoxFFTUse);
                this.tabPageModifier.Controls.Add(this.buttonRandomNewSeed);
                this.tabPageModifier.Controls.Add(this.checkBoxRandomSmooth);
                this.tabPageModifier.Controls.Add(this.textBoxMod5);
                this.tabPageModifier.Controls.Add(this.labelMod5);
                this.tabPageModifier.Controls.Add(this.textBoxMod4);
                this.tabPageModifier.Controls.Add(this.labelMod4);
                this.tabPageModifier.Controls.Add(this.textBoxMod3);
                this.tabPageModifier.Controls.Add(this.labelMod3);
                this.tabPageModifier.Controls.Add(this.textBoxMod2);
                this.tabPageModifier.Controls.Add(this.labelMod2);
                this.tabPageModifier.Controls.Add(this.textBoxMod1);
                this.tabPageModifier.Controls.Add(this.labelMod1);
                this.tabPageModifier.Controls.Add(this.comboBoxModifierOperation);
                this.tabPageModifier.Controls.Add(this.labelModifierOperation);
                this.tabPageModifier.Controls.Add(this.comboBoxModifierFunction);
                this.tabPageModifier.Controls.Add(this.labelModifierFunction);
                this.tabPageModifier.Location = new System.Drawing.Point(4, 22);
                this.tabPageModifier.Name = "tabPageModifier";
                this.tabPageModifier.Size = new System.Drawing.Size(128, 382);
                this.tabPageModifier.TabIndex = 1;
                this.tabPageModifier.Text = "Modifier";
                // 
                // textBoxFFTUse
                // 
                this.textBoxFFTUse.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.textBoxFFTUse.Location = new System.Drawing.Point(6, 328);
                this.textBoxFFTUse.Multiline = true;
                this.textBoxFFTUse.Name = "textBoxFFTUse";
                this.textBoxFFTUse.ReadOnly = true;
                this.textBoxFFTUse.Size = new System.Drawing.Size(116, 32);
                this.textBoxFFTUse.TabIndex = 19;
                this.textBoxFFTUse.Text = "Final value formula:\r\nFFT[freq] * scale + bias\r\n";
                // 
                // buttonRandomNewSeed
                // 
                this.buttonRandomNewSeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.buttonRandomNewSeed.Location = new System.Drawing.Point(16, 288);
                this.buttonRandomNewSeed.Name = "buttonRandomNewSeed";
                this.buttonRandomNewSeed.Size = new System.Drawing.Size(96, 23);
                this.buttonRandomNewSeed.TabIndex = 18;
                this.buttonRandomNewSeed.Text = "New seed";
                this.buttonRandomNewSeed.Click += new System.EventHandler(this.buttonRandomNewSeed_Click);
                // 
                // checkBoxRandomSmooth
                // 
                this.checkBoxRandomSmooth.Location = new System.Drawing.Point(16, 256);
                this.checkBoxRandomSmooth.Name = "checkBoxRandomSmooth";
                this.checkBoxRandomSmooth.TabIndex = 17;
                this.checkBoxRandomSmooth.Text = "Smooth values";
                this.checkBoxRandomSmooth.CheckedChanged += new System.EventHandler(this.checkBoxRandomSmooth_CheckedChanged);
                // 
                // textBoxMod5
                // 
                this.textBoxMod5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxMod5.Location = new System.Drawing.Point(88, 232);
                this.textBoxMod5.Name = "textBoxMod5";
                this.textBoxMod5.Size = new System.Drawing.Size(40, 20);
                this.textBoxMod5.TabIndex = 16;
                this.textBoxMod5.Text = "";
                this.textBoxMod5.TextChanged += new System.EventHandler(this.textBoxMod5_TextChanged);
                // 
                // labelMod5
                // 
                this.labelMod5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelMod5.Location = new System.Drawing.Point(4, 232);
                this.labelMod5.Name = "labelMod5";
                this.labelMod5.Size = new System.Drawing.Size(84, 16);
                this.labelMod5.TabIndex = 15;
                this.labelMod5.Text = "Label 5";
                this.labelMod5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // 
                // textBoxMod4
                // 
                this.textBoxMod4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxMod4.Location = new System.Drawing.Point(88, 208);
                this.textBoxMod4.Name = "textBoxMod4";
                this.textBoxMod4.Size = new System.Drawing.Size(40, 20);
                this.textBoxMod4.TabIndex = 14;
                this.textBoxMod4.Text = "";
                this.textBoxMod4.TextChanged += new System.EventHandler(this.textBoxMod4_TextChanged);
                // 
                // labelMod4
                // 
                this.labelMod4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelMod4.Location = new System.Drawing.Point(4, 208);
                this.labelMod4.Name = "labelMod4";
                this.labelMod4.Size = new System.Drawing.Size(84, 16);
                this.labelMod4.TabIndex = 13;
                this.labelMod4.Text = "Label 4";
                this.labelMod4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // 
                // textBoxMod3
                // 
                this.textBoxMod3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxMod3.Location = new System.Drawing.Point(88, 184);
                this.textBoxMod3.Name = "textBoxMod3";
                this.textBoxMod3.Size = new System.Drawing.Size(40, 20);
                this.textBoxMod3.TabIndex = 12;
                this.textBoxMod3.Text = "";
                this.textBoxMod3.TextChanged += new System.EventHandler(this.textBoxMod3_TextChanged);
                // 
                // labelMod3
                // 
                this.labelMod3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelMod3.Location = new System.Drawing.Point(4, 184);
                this.labelMod3.Name = "labelMod3";
                this.labelMod3.Size = new System.Drawing.Size(84, 16);
                this.labelMod3.TabIndex = 11;
                this.labelMod3.Text = "Label 3";
                this.labelMod3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // 
                // textBoxMod2
                // 
                this.textBoxMod2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxMod2.Location = new System.Drawing.Point(88, 160);
                this.textBoxMod2.Name = "textBoxMod2";
                this.textBoxMod2.Size = new System.Drawing.Size(40, 20);
                this.textBoxMod2.TabIndex = 10;
                this.textBoxMod2.Text = "";
                this.textBoxMod2.TextChanged += new System.EventHandler(this.textBoxMod2_TextChanged);
                // 
                // labelMod2
                // 
                this.labelMod2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelMod2.Location = new System.Drawing.Point(4, 160);
                this.labelMod2.Name = "labelMod2";
                this.labelMod2.Size = new System.Drawing.Size(84, 16);
                this.labelMod2.TabIndex = 9;
                this.labelMod2.Text = "Label 2";
                this.labelMod2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // 
                // textBoxMod1
                // 
                this.textBoxMod1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                this.textBoxMod1.Location = new System.Drawing.Point(88, 136);
                this.textBoxMod1.Name = "textBoxMod1";
                this.textBoxMod1.Size = new System.Drawing.Size(40, 20);
                this.textBoxMod1.TabIndex = 8;
                this.textBoxMod1.Text = "";
                this.textBoxMod1.TextChanged += new System.EventHandler(this.textBoxMod1_TextChanged);
                // 
                // labelMod1
                // 
                this.labelMod1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelMod1.Location = new System.Drawing.Point(4, 136);
                this.labelMod1.Name = "labelMod1";
                this.labelMod1.RightToLeft = System.Windows.Forms.RightToLeft.No;
                this.labelMod1.Size = new System.Drawing.Size(84, 16);
                this.labelMod1.TabIndex = 7;
                this.labelMod1.Text = "Label 1";
                this.labelMod1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                // 
                // comboBoxModifierOperation
                // 
                this.comboBoxModifierOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.comboBoxModifierOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBoxModifierOperation.ItemHeight = 13;
                this.comboBoxModifierOperation.Items.AddRange(new object[] {
				    "Add",
				    "Sub",
				    "Mult"});
                this.comboBoxModifierOperation.Location = new System.Drawing.Point(4, 40);
                this.comboBoxModifierOperation.Name = "comboBoxModifierOperation";
                this.comboBoxModifierOperation.Size = new System.Drawing.Size(124, 21);
                this.comboBoxModifierOperation.TabIndex = 5;
                this.comboBoxModifierOperation.SelectedIndexChanged += new System.EventHandler(this.comboBoxModifierOperation_SelectedIndexChanged);
                // 
                // labelModifierOperation
                // 
                this.labelModifierOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelModifierOperation.Location = new System.Drawing.Point(8, 16);
                this.labelModifierOperation.Name = "labelModifierOperation";
                this.labelModifierOperation.Size = new System.Drawing.Size(112, 16);
                this.labelModifierOperation.TabIndex = 4;
                this.labelModifierOperation.Text = "Operation:";
                this.labelModifierOperation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // comboBoxModifierFunction
                // 
                this.comboBoxModifierFunction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.comboBoxModifierFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.comboBoxModifierFunction.ItemHeight = 13;
                this.comboBoxModifierFunction.Items.AddRange(new object[] {
				    "Constant",
				    "Quad",
				    "Triangle",
				    "Sawtooth",
				    "Inverse Sawtooth",
				    "Sine",
				    "Random",
				    "FFT"});
                this.comboBoxModifierFunction.Location = new System.Drawing.Point(4, 96);
                this.comboBoxModifierFunction.Name = "comboBoxModifierFunction";
                this.comboBoxModifierFunction.Size = new System.Drawing.Size(124, 21);
                this.comboBoxModifierFunction.TabIndex = 3;
                this.comboBoxModifierFunction.SelectedIndexChanged += new System.EventHandler(this.comboBoxModifierFunction_SelectedIndexChanged);
                // 
                // labelModifierFunction
                // 
                this.labelModifierFunction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.labelModifierFunction.Location = new System.Drawing.Point(8, 72);
                this.labelModifierFunction.Name = "labelModifierFunction";
                this.labelModifierFunction.Size = new System.Drawing.Size(112, 16);
                this.labelModifierFunction.TabIndex = 2;
                this.labelModifierFunction.Text = "Function:";
                this.labelModifierFunction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // CustomCurveEditor
                // 
                this.Controls.Add(this.tabOptions);
                this.Name = "CustomCurveEditor";
                this.Size = new System.Drawing.Size(408, 408);
                this.Resize += new System.EventHandler(this.CustomCurveEditor_Resize);
                this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomCurveEditor_MouseUp);
                this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomCurveEditor_Paint);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomCurveEditor_MouseMove);
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomCurveEditor_MouseDown);
                this.tabOptions.ResumeLayout(false);
                this.tabPageCurve.ResumeLayout(false);
                this.groupBoxKeyEdit.ResumeLayout(false);
                this.tabPageModifier.ResumeLayout(false);
                this.ResumeLayout(false);

			}
			
			private void NotifyCurveChanged()
			{
				// Writes the widgets into the var info before raising the event, so handlers read
				// the current settings.
				BuildVarInfoFromGUI();
				raise_OnCurveChanged();
			}

			private string MyFloatToString(float f)
			{
				// Convert.ToString follows the current culture, so a decimal comma is turned into
				// a dot, making "0,5" become "0.5".
				string str = Convert.ToString(f);

				return str.Replace(',', '.');
			}

			/// <summary>
			/// These are the C runtime parsers: they read a leading number and ignore trailing
			/// text, so "1.5abc" gives 1.5, and they return 0 when no number can be read.
			/// </summary>
			[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
			private static extern double atof(sbyte* str);

			[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
			private static extern int atoi(sbyte* str);

			private float MyStringToFloat(string pStrValue)
			{
				// The string is copied to unmanaged ANSI memory for the C call and freed right
				// after.
				sbyte* str = (sbyte*) Marshal.StringToHGlobalAnsi(pStrValue).ToPointer();
				float r = (float) atof(str);
				Marshal.FreeHGlobal(new IntPtr(str));

				return r;
			}

			private int MyStringToInt(string pStrValue)
			{
				sbyte* str = (sbyte*) Marshal.StringToHGlobalAnsi(pStrValue).ToPointer();
				int r = atoi(str);
				Marshal.FreeHGlobal(new IntPtr(str));

				return r;
			}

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

				int nWidth,nHeight;
				// Width excludes the tab panel margin, and both sizes are clamped to at least 1
				// because a Bitmap needs a positive size.
				nWidth = (this.ClientRectangle.Width) - m_nLeftMargin;
				nHeight = this.ClientRectangle.Height;
				if (nWidth<1) nWidth = 1;
				if (nHeight<1) nHeight = 1;
				// create graphics
				m_pBitmapBackbuffer = new System.Drawing.Bitmap(nWidth, nHeight); 
				// The graph band is half of the control height minus 60; a 408-pixel-high control
				// gives 174, spanning y 20 to 194.
				m_pGraphics = System.Drawing.Graphics.FromImage(m_pBitmapBackbuffer);	

				// calculate some flags
				m_nGraphsHeight = ((this.Height - 60)/2);
			}

			#endregion

			#endregion

			#region Interior Events

			private void CustomCurveEditor_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				m_pMovingNode = null;
				m_bMovingDelete = false;
				Refresh();
			}

			private void CustomCurveEditor_Resize(object sender, System.EventArgs e)
			{
				MyResize();
			}

			#region Controls

			private void comboCurveInterpolation_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxCurveMin_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					float fValue = MyStringToFloat(textBoxCurveMin.Text);
					
					// update value
                    if (fValue < m_fMax && ((fValue - m_fMax) >= 0.0001f || (-(fValue - m_fMax)) >= 0.0001f))
					{
						m_fMin = fValue;
					}

					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxCurveMax_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					float fValue = MyStringToFloat(textBoxCurveMax.Text);
					
					// update value
                    if (fValue > m_fMin && ((fValue - m_fMin) >= 0.0001f || (-(fValue - m_fMin)) >= 0.0001f))
					{
						m_fMax = fValue;
					}
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void buttonCurveReset_Click(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					ResetCurve();
					Refresh();
				}
			}
			
			private void comboBoxModifierOperation_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void comboBoxModifierFunction_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					// refresh combo string data
					m_pVarInfo.m_strFunction = comboBoxModifierFunction.SelectedItem.ToString();

					// refresh the GUI
					BuildGUIFromVarInfo(m_pVarInfo);

					// notify the object RTTI
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxMod1_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxMod2_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxMod3_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void textBoxMod4_TextChanged(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}
			
			private void textBoxMod5_TextChanged(object sender, System.EventArgs e) 
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}
			
			private void checkBoxRandomSmooth_CheckedChanged(object sender, System.EventArgs e) 
			{
				if (m_bIgnoreEvents == false)
				{
					NotifyCurveChanged();
					Refresh();
				}
			}

			private void buttonRandomNewSeed_Click(object sender, System.EventArgs e)
			{
				if (m_bIgnoreEvents == false)
				{
					m_bIgnoreEvents = true;

					// create new randomic value
					Random rand = new Random((int) DateTime.Now.Ticks);
					m_pVarInfo.m_nFuncRandomSeed = rand.Next();
					textBoxMod4.Text = m_pVarInfo.m_nFuncRandomSeed.ToString();

					m_bIgnoreEvents = false;

					// notify the object RTTI
					NotifyCurveChanged();
					Refresh();
				}
			}

			#endregion // Controls
			#endregion // Interior Events

			#region Nested types

			/// <summary>
			/// One curve key: fValue is in curve units, nPos in pixels from m_nXBegin at the
			/// current zoom, nOrder a creation index, and bExtreme marks the first and last key.
			/// </summary>
			public class CKeyNode
			{
				public float fValue;
				public bool bExtreme;
				public int nPos;
				public int nOrder;

				public CKeyNode(CKeyNode pNode)
				{
					fValue = pNode.fValue;
					bExtreme = pNode.bExtreme;
					nPos = pNode.nPos;
					nOrder = pNode.nOrder;
				}

				public CKeyNode()
				{
					fValue = 0.0f;
				}

				/// <summary>
				/// Sorts keys by ascending nPos, with equal positions comparing as 0; both
				/// arguments must be CKeyNode, since "as" yields null otherwise and the field read
				/// then throws.
				/// </summary>
				public class CComparerKeyPos : IComparer
				{
					public virtual int Compare(object x, object y)
					{
						CKeyNode nodeX = x as CKeyNode;
						CKeyNode nodeY = y as CKeyNode;
						int nPosX = nodeX.nPos;
						int nPosY = nodeY.nPos;
						if (nPosX < nPosY)
						{
							return -1;
						}
						return (nPosX > nPosY) ? 1 : 0;
					}

					public CComparerKeyPos()
					{
					}
				}

				/// <summary>
				/// The same ordering as CComparerKeyPos, but by nOrder.
				/// </summary>
				public class CComparerKeyOrder : IComparer
				{
					public virtual int Compare(object x, object y)
					{
						CKeyNode nodeX = x as CKeyNode;
						CKeyNode nodeY = y as CKeyNode;
						int nOrderX = nodeX.nOrder;
						int nOrderY = nodeY.nOrder;
						if (nOrderX < nOrderY)
						{
							return -1;
						}
						return (nOrderX > nOrderY) ? 1 : 0;
					}

					public CComparerKeyOrder()
					{
					}
				}
			}

			public class CTimeMark
			{
				public float fTime;

				public CTimeMark(float fTheTime)
				{
					fTime = fTheTime;
				}

				public CTimeMark()
				{
					fTime = 0.0f;
				}
			}

			/// <summary>
			/// Curve data exchanged with the editor; Init reads m_pfKeys with three floats per key
			/// and m_pfTimes with one float per key, only through these raw pointers.
			/// </summary>
			public class CNumericVarInfo
			{
				public int m_nKeys;
				public float* m_pfKeys;
				public float* m_pfTimes;
				public string m_strInterpolation;
				public string m_strOperation;
				public string m_strFunction;
				public float m_fFuncMin;
				public float m_fFuncMax;
				public float m_fFuncFrequency;
				public float m_fFuncAssimetry;
				public float m_fFuncOffset;
				public float m_fFuncConstantValue;
				public bool m_bFuncRandomSmooth;
				public int m_nFuncRandomSeed;
				public int m_nFuncFFTFreq;
				public float m_fFuncFFTScale;
				public float m_fFuncFFTBias;
				public int m_nFuncFFTSmoothSamples;
			}

			public delegate void __Delegate_OnCurveChanged();

			public delegate void __Delegate_OnCurveEvaluation(float* pfFinalValuesOut, float* pfCurveValuesOut, float* pfFunctionValuesOut, int nValues, float fStartTime, float fEndTime);

			#endregion
	}
}
