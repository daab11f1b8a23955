/*
 * Bridges the effect parameter panel and the native engine exposed through Module.
 * ResetFXParamTree rebuilds the tree when the current effect changes, and UpdateFXParamTree
 * refreshes the value text of each node. Selecting a node opens a matching dialog or the curve or
 * color editor, and the editors' change handlers send new values back through SetCurrentVarValue.
 * The shared state is m_strCurrentEffect and m_strCurrentVar. Each engine call re-resolves effect
 * and variable indices from those names through CAnsiString buffers.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DemoEditorControls;

namespace DemoEditorIDE
{
	public partial class FormDemoEditor
	{
		// Tag of the parameter tree nodes that stand for resource slots; variables carry their class name
		private const string RESOURCE_SLOT_TAG = "Resource";

		// Fills the parameter tree with the effect's variables, grouped by transform group, and its resource slots
		private unsafe void ResetFXParamTree(string pStrEffect)
		{
			// Clears the selected variable and every editor before rebuilding, so no dialog or
			// curve tab stays tied to a variable of the previous effect.
			m_strCurrentEffect = pStrEffect;
			m_strCurrentVar = "";
			HideEditingDialogs();
			CloseCurveEditors();
			// Nothing selected first: Mono selects the next node as the selected one is removed
			this.TreeFXConfig.SelectedNode = null;
			this.TreeFXConfig.Nodes.Clear();
			// An empty effect name leaves the tree cleared and m_strCurrentEffect empty, and
			// UpdateFXParamTree then returns at once.
			if( pStrEffect.Length == 0 )
				return;

			using( CAnsiString pFX = new CAnsiString( pStrEffect ) )
			{
				int nCount = Module.ZALRABEX_Var_GetFXVarCount( pFX.p );
				for( int i = 0; i < nCount; i++ )
				{
					TreeNode pNode = new TreeNode();
					// Only Name is set here; Text stays empty until UpdateFXParamTree writes "name
					// = value", which is why the rebuild ends by calling it.
					pNode.Name = GetEngineString( p => Module.ZALRABEX_Var_GetFXVarName( pFX.p, i, p ) );
					pNode.Tag = GetEngineString( p => Module.ZALRABEX_Var_GetFXVarClassName( pFX.p, i, p ) );
					string strGroup = GetEngineString( p => Module.ZALRABEX_Var_GetFXVarAddTransformGroup( pFX.p, i, p ) );
					TreeNodeCollection pParent = this.TreeFXConfig.Nodes;
					if( strGroup.Length > 0 )
					{
						TreeNode pGroup = null;
						// A group node is a top-level node with a null Tag whose Text is the group
						// name. Nodes made by Add(string) are like this, so later variables of the
						// same group reuse the node created for the first one.
						foreach( TreeNode pGroupNode in this.TreeFXConfig.Nodes )
						{
							if( pGroupNode.Tag == null && pGroupNode.Text == strGroup )
								pGroup = pGroupNode;
						}
						if( pGroup == null )
							pGroup = this.TreeFXConfig.Nodes.Add( strGroup );
						pParent = pGroup.Nodes;
					}
					pParent.Add( pNode );
				}

				// Resource slots always go at the top level after all variables, even when
				// variables were grouped.
				nCount = Module.ZALRABEX_Res_GetFXResourceCount( pFX.p );
				for( int i = 0; i < nCount; i++ )
				{
					TreeNode pNode = new TreeNode();
					pNode.Name = GetEngineString( p => Module.ZALRABEX_Res_GetFXResourceName( pFX.p, i, p ) );
					pNode.Tag = RESOURCE_SLOT_TAG;
					this.TreeFXConfig.Nodes.Add( pNode );
				}
			}
			this.TreeFXConfig.ExpandAll();
			UpdateFXParamTree();
		}

		// Shows every variable's value at the current time, and every resource slot's resource
		private unsafe void UpdateFXParamTree()
		{
			if( m_strCurrentEffect.Length == 0 )
				return;
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			{
				float fBegin, fEnd;
				int nLayer;
				Module.ZALRABEX_FX_GetDemoFXParameters( Module.ZALRABEX_FX_GetDemoFXIndexByName( pFX.p ), &fBegin, &fEnd, &nLayer );
				// Variables are evaluated in effect-local time. Example: playback at 12.5 for an
				// effect beginning at 10 gives fFXTime 2.5.
				float fFXTime = GetPlaybackTime() - fBegin;
				foreach( TreeNode pTop in this.TreeFXConfig.Nodes )
				{
					// A top node with a null Tag is a group, so its children are refreshed and the
					// group keys no value. Any other top node refreshes itself. Only one level of
					// grouping is walked.
					TreeNode[] pNodes = ( pTop.Tag == null ) ? new TreeNode[ pTop.Nodes.Count ] : new TreeNode[] { pTop };
					if( pTop.Tag == null )
						pTop.Nodes.CopyTo( pNodes, 0 );
					foreach( TreeNode pNode in pNodes )
					{
						string strValue;
						using( CAnsiString pName = new CAnsiString( pNode.Name ) )
						{
							if( (string)pNode.Tag == RESOURCE_SLOT_TAG )
							{
								// Indices are looked up by name on every refresh rather than
								// stored in the nodes.
								int nSlot = Module.ZALRABEX_Res_GetFXResourceIndexByName( pFX.p, pName.p );
								strValue = GetEngineString( p => Module.ZALRABEX_Res_GetFXResourceValue( pFX.p, nSlot, p ) );
							}
							else
							{
								int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pName.p );
								strValue = GetEngineString( p => Module.ZALRABEX_Var_EvaluateFXVarAsString( pFX.p, nVar, fFXTime, p ) );
							}
						}
						string strText = pNode.Name + " = " + strValue;
						// Text is assigned only when it differs, so nodes whose value did not
						// change are left untouched.
						if( pNode.Text != strText )
							pNode.Text = strText;
					}
				}
			}
		}

		private void HideEditingDialogs()
		{
			// All five dialogs are hidden together, so callers can then show at most the one that
			// fits the selection.
			this.m_pDlgEditNumerical.Visible = false;
			this.m_pDlgEditColor.Visible = false;
			this.m_pDlgEditString.Visible = false;
			this.m_pDlgEditCombo.Visible = false;
			this.m_pDlgEditResource.Visible = false;
		}

		// The curve and color editor tabs are open only while a curve is being edited
		private void CloseCurveEditors()
		{
			// Tab pages 1 and 2 hold the curve and color editors. Tab 0 is selected only when
			// another tab is active.
			this.TabBottom.TabPages[ 1 ].Enabled = false;
			this.TabBottom.TabPages[ 2 ].Enabled = false;
			if( this.TabBottom.SelectedIndex != 0 )
				this.TabBottom.SelectedIndex = 0;
		}

		// Shows the editing dialog of the selected variable or resource slot, filled from the engine
		private unsafe void TreeFXConfig_AfterSelect(object sender, TreeViewEventArgs e)
		{
			HideEditingDialogs();
			CloseCurveEditors();
			// A null Tag marks a group node. It clears m_strCurrentVar so that later edits target
			// no variable.
			string strKind = (string)e.Node.Tag;
			if( strKind == null )
			{
				m_strCurrentVar = "";
				return;
			}
			m_strCurrentVar = e.Node.Name;

			// The dialogs are filled while hidden, so that they raise no change events
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
			{
				if( strKind == RESOURCE_SLOT_TAG )
				{
					int nSlot = Module.ZALRABEX_Res_GetFXResourceIndexByName( pFX.p, pVar.p );
					string strClass = GetEngineString( p => Module.ZALRABEX_Res_GetFXResourceClassName( pFX.p, nSlot, p ) );
					// The resource dialog lists only demo resources whose class name equals the
					// slot's class, then marks the slot's current resource as active.
					this.m_pDlgEditResource.RemoveResources();
					this.m_pDlgEditResource.SetResourceClassName( strClass );
					int nCount = Module.ZALRABEX_Res_GetDemoResourceCount();
					for( int i = 0; i < nCount; i++ )
					{
						if( GetEngineString( p => Module.ZALRABEX_Res_GetDemoResourceClassName( i, p ) ) == strClass )
							this.m_pDlgEditResource.AddResource( GetEngineString( p => Module.ZALRABEX_Res_GetDemoResourceName( i, p ) ) );
					}
					this.m_pDlgEditResource.SetActiveResource( GetEngineString( p => Module.ZALRABEX_Res_GetFXResourceValue( pFX.p, nSlot, p ) ) );
					this.m_pDlgEditResource.Visible = true;
					return;
				}

				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p );
				bool bConstant = Module.ZALRABEX_Var_IsFXVarConstant( pFX.p, nVar );
				// Tags compared here are the engine's class names. A class other than these four
				// leaves every dialog hidden.
				if( strKind == "Numeric" )
				{
					this.m_pDlgEditNumerical.SetConstant( bConstant, Module.ZALRABEX_Var_IsFXVarConstantLocked( pFX.p, nVar ) );
					float fValue;
					// The constant value is written only when the engine reports one. Otherwise
					// the dialog keeps whatever value it showed before.
					if( Module.ZALRABEX_Var_GetNumericVarConstant( pFX.p, nVar, &fValue ) )
						this.m_pDlgEditNumerical.SetConstantValue( MyFloatToString( fValue ) );
					this.m_pDlgEditNumerical.Visible = true;
					// An animated (non-constant) numeric variable opens the curve editor straight
					// away. Color variables do the same with the color editor.
					if( !bConstant )
						OpenCurveEditor();
				}
				else if( strKind == "Color" )
				{
					this.m_pDlgEditColor.SetConstant( bConstant );
					float r, g, b;
					if( Module.ZALRABEX_Var_GetColorVarConstant( pFX.p, nVar, &r, &g, &b ) )
						this.m_pDlgEditColor.SetConstantValue( r, g, b );
					this.m_pDlgEditColor.Visible = true;
					if( !bConstant )
						OpenColorEditor();
				}
				else if( strKind == "String" )
				{
					// String and combo values are read by evaluating the variable at time 0.0, not
					// at the playback time.
					this.m_pDlgEditString.SetString( GetEngineString( p => Module.ZALRABEX_Var_EvaluateFXVarAsString( pFX.p, nVar, 0.0f, p ) ) );
					this.m_pDlgEditString.Visible = true;
				}
				else if( strKind == "Combo" )
				{
					this.m_pDlgEditCombo.RemoveOptions();
					int nCount = Module.ZALRABEX_Var_GetComboValueCount( pFX.p, nVar );
					for( int i = 0; i < nCount; i++ )
						this.m_pDlgEditCombo.AddOption( GetEngineString( p => Module.ZALRABEX_Var_GetComboValue( pFX.p, nVar, i, p ) ) );
					this.m_pDlgEditCombo.SetActiveOption( GetEngineString( p => Module.ZALRABEX_Var_EvaluateFXVarAsString( pFX.p, nVar, 0.0f, p ) ) );
					this.m_pDlgEditCombo.Visible = true;
				}
			}
		}

		// Constant or curve: a curve opens the curve editor, a constant closes it and is sent to the engine
		private void EditNumerical_OnRadioButtonChanged()
		{
			if( this.m_pDlgEditNumerical.IsConstant() )
			{
				CloseCurveEditors();
				// Switching to constant resends the dialog's current value, which replaces any
				// curve the engine held for this variable.
				EditNumerical_OnConstantValueChanged( this.m_pDlgEditNumerical.GetConstantValue() );
			}
			else
				OpenCurveEditor();
		}

		private unsafe void EditColor_OnRadioButtonChanged()
		{
			if( this.m_pDlgEditColor.IsConstant() )
			{
				CloseCurveEditors();
				float r, g, b;
				this.m_pDlgEditColor.GetConstantValue( &r, &g, &b );
				EditColor_OnConstantValueChanged( r, g, b );
			}
			else
				OpenColorEditor();
		}

		private void EditColor_OnConstantValueChanged(float r, float g, float b)
		{
			// The color goes out as three values separated by spaces. Example: r=1, g=0.5, b=0
			// gives the MyFloatToString forms of 1, 0.5 and 0 joined by single spaces.
			SetCurrentVarValue( MyFloatToString( r ) + " " + MyFloatToString( g ) + " " + MyFloatToString( b ) );
		}

		private unsafe void SetCurrentVarValue(string pStrValue)
		{
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
			using( CAnsiString pValue = new CAnsiString( pStrValue ) )
			{
				// The variable's index is resolved from m_strCurrentVar at the moment of sending,
				// so the value goes to whichever variable is currently selected.
				Module.ZALRABEX_Var_SetFXVarValue( pFX.p, Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p ), pValue.p );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// The current effect's span in pixels of the curve and color editors
		private unsafe void GetCurrentFXSpan(out float fBegin, out float fEnd)
		{
			// Locals receive the engine's output because the out parameters cannot have their
			// addresses taken directly. The layer is read and discarded.
			int nLayer;
			float fB, fE;
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			{
				Module.ZALRABEX_FX_GetDemoFXParameters( Module.ZALRABEX_FX_GetDemoFXIndexByName( pFX.p ), &fB, &fE, &nLayer );
			}
			fBegin = fB;
			fEnd = fE;
		}

		// Opens the curve editor on the current numeric variable, with the engine's keys, range and modifier
		private unsafe void OpenCurveEditor()
		{
			float fBegin, fEnd;
			GetCurrentFXSpan( out fBegin, out fEnd );
			// These defaults reach the editor only when the variable has no keys.
			CustomCurveEditor.CNumericVarInfo pInfo = new CustomCurveEditor.CNumericVarInfo();
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
			{
				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p );
				// Called first with null buffers to learn the key count, then again below with
				// buffers of that size to fill them.
				pInfo.m_nKeys = Module.ZALRABEX_Var_GetNumericCurveKeys( pFX.p, nVar, null, null );
				pInfo.m_strInterpolation = "Linear";
				pInfo.m_strFunction = "Constant";
				pInfo.m_strOperation = "Add";
				pInfo.m_fFuncMax = 1.0f;
				pInfo.m_fFuncFrequency = 1.0f;
				pInfo.m_fFuncAssimetry = 0.5f;
				pInfo.m_fFuncFFTScale = 1.0f;
				pInfo.m_nFuncFFTSmoothSamples = 1;
				if( pInfo.m_nKeys > 0 )
				{
					// Three floats a key: the value, then the curve's range
					pInfo.m_pfTimes = (float*)Marshal.AllocHGlobal( pInfo.m_nKeys * sizeof(float) ).ToPointer();
					// AllocHGlobal takes bytes. Example: 4 keys allocate 16 bytes for times and 48
					// bytes for keys.
					pInfo.m_pfKeys = (float*)Marshal.AllocHGlobal( pInfo.m_nKeys * 3 * sizeof(float) ).ToPointer();
					Module.ZALRABEX_Var_GetNumericCurveKeys( pFX.p, nVar, pInfo.m_pfTimes, pInfo.m_pfKeys );
					pInfo.m_strInterpolation = GetEngineString( p => Module.ZALRABEX_Var_GetCurveInterpolation( pFX.p, nVar, p ) );
					pInfo.m_strFunction = GetEngineString( p => Module.ZALRABEX_Var_GetNumericCurveFunctionName( pFX.p, nVar, p ) );
					pInfo.m_strOperation = GetEngineString( p => Module.ZALRABEX_Var_GetNumericCurveFunctionOperation( pFX.p, nVar, p ) );
					float fMin, fMax, fFrequency, fAssimetry, fOffset, fConstantValue, fFFTScale, fFFTBias;
					bool bRandomSmooth;
					int nRandomSeed, nFFTFreq, nFFTSmoothSamples;
					Module.ZALRABEX_Var_GetNumericCurveFunctionInfo( pFX.p, nVar, &fMin, &fMax, &fFrequency, &fAssimetry, &fOffset, &fConstantValue,
						&bRandomSmooth, &nRandomSeed, &nFFTFreq, &fFFTScale, &fFFTBias, &nFFTSmoothSamples );
					pInfo.m_fFuncMin = fMin;
					pInfo.m_fFuncMax = fMax;
					pInfo.m_fFuncFrequency = fFrequency;
					pInfo.m_fFuncAssimetry = fAssimetry;
					pInfo.m_fFuncOffset = fOffset;
					pInfo.m_fFuncConstantValue = fConstantValue;
					pInfo.m_bFuncRandomSmooth = bRandomSmooth;
					pInfo.m_nFuncRandomSeed = nRandomSeed;
					pInfo.m_nFuncFFTFreq = nFFTFreq;
					pInfo.m_fFuncFFTScale = fFFTScale;
					pInfo.m_fFuncFFTBias = fFFTBias;
					pInfo.m_nFuncFFTSmoothSamples = nFFTSmoothSamples;
				}
			}
			// The tab is enabled and selected before Init, and both span ends are turned from
			// times into editor pixels.
			this.TabBottom.TabPages[ 1 ].Enabled = true;
			this.TabBottom.SelectedIndex = 1;
			// With no keys the editor makes a default curve and sends it back through OnCurveChanged
			this.CurveEditor.Init( this.CurveEditor.TimeToPixels( fBegin ), this.CurveEditor.TimeToPixels( fEnd ), pInfo );
			if( pInfo.m_nKeys > 0 )
			{
				// The editor copied the keys into its own nodes
				Marshal.FreeHGlobal( new IntPtr( pInfo.m_pfTimes ) );
				Marshal.FreeHGlobal( new IntPtr( pInfo.m_pfKeys ) );
				pInfo.m_pfTimes = null;
				pInfo.m_pfKeys = null;
			}
		}

		// Opens the color editor on the current color variable, with the engine's keys
		private unsafe void OpenColorEditor()
		{
			float fBegin, fEnd;
			GetCurrentFXSpan( out fBegin, out fEnd );
			this.TabBottom.TabPages[ 2 ].Enabled = true;
			this.TabBottom.SelectedIndex = 2;
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
			{
				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p );
				int nKeys = Module.ZALRABEX_Var_GetColorCurveKeys( pFX.p, nVar, null, null );
				if( nKeys == 0 )
				{
					ResetColorCurve();
					return;
				}
				// Same two-step pattern as the numeric curve: count first, then one float of time
				// and three floats of value per key. The buffers are freed once ColorEditor.Init
				// has returned.
				float* pfTimes = (float*)Marshal.AllocHGlobal( nKeys * sizeof(float) ).ToPointer();
				float* pfValues = (float*)Marshal.AllocHGlobal( nKeys * 3 * sizeof(float) ).ToPointer();
				Module.ZALRABEX_Var_GetColorCurveKeys( pFX.p, nVar, pfTimes, pfValues );
				this.ColorEditor.Init( this.ColorEditor.TimeToPixels( fBegin ), this.ColorEditor.TimeToPixels( fEnd ), nKeys, pfValues, pfTimes,
					GetEngineString( p => Module.ZALRABEX_Var_GetCurveInterpolation( pFX.p, nVar, p ) ) );
				Marshal.FreeHGlobal( new IntPtr( pfTimes ) );
				Marshal.FreeHGlobal( new IntPtr( pfValues ) );
			}
		}

		// A default color curve, which the editor sends to the engine through OnCurveChanged
		private unsafe void ResetColorCurve()
		{
			float fBegin, fEnd;
			GetCurrentFXSpan( out fBegin, out fEnd );
			// A curve with zero keys and null arrays, using "Spline" interpolation.
			this.ColorEditor.Init( this.ColorEditor.TimeToPixels( fBegin ), this.ColorEditor.TimeToPixels( fEnd ), 0, null, null, "Spline" );
		}

		// Sends the edited curve to the engine in the stand-in engine's curve syntax
		private void CurveEditor_OnCurveChanged()
		{
			CustomCurveEditor.CNumericVarInfo pInfo = this.CurveEditor.GetVarInfo();
			// Builds "CURVE" followed by ";name=value" fields. Booleans are written as 1 or 0.
			System.Text.StringBuilder pStr = new System.Text.StringBuilder( "CURVE" );
			pStr.Append( ";interp=" ).Append( pInfo.m_strInterpolation );
			// Min and max come from the editor's curve, not from pInfo.
			pStr.Append( ";min=" ).Append( MyFloatToString( this.CurveEditor.GetCurveMin() ) );
			pStr.Append( ";max=" ).Append( MyFloatToString( this.CurveEditor.GetCurveMax() ) );
			pStr.Append( ";func=" ).Append( pInfo.m_strFunction );
			pStr.Append( ";op=" ).Append( pInfo.m_strOperation );
			pStr.Append( ";fmin=" ).Append( MyFloatToString( pInfo.m_fFuncMin ) );
			pStr.Append( ";fmax=" ).Append( MyFloatToString( pInfo.m_fFuncMax ) );
			pStr.Append( ";freq=" ).Append( MyFloatToString( pInfo.m_fFuncFrequency ) );
			pStr.Append( ";asym=" ).Append( MyFloatToString( pInfo.m_fFuncAssimetry ) );
			pStr.Append( ";offset=" ).Append( MyFloatToString( pInfo.m_fFuncOffset ) );
			pStr.Append( ";const=" ).Append( MyFloatToString( pInfo.m_fFuncConstantValue ) );
			pStr.Append( ";smooth=" ).Append( pInfo.m_bFuncRandomSmooth ? 1 : 0 );
			pStr.Append( ";seed=" ).Append( pInfo.m_nFuncRandomSeed );
			pStr.Append( ";fftfreq=" ).Append( pInfo.m_nFuncFFTFreq );
			pStr.Append( ";fftscale=" ).Append( MyFloatToString( pInfo.m_fFuncFFTScale ) );
			pStr.Append( ";fftbias=" ).Append( MyFloatToString( pInfo.m_fFuncFFTBias ) );
			pStr.Append( ";fftsmooth=" ).Append( pInfo.m_nFuncFFTSmoothSamples );
			pStr.Append( ";keys=" );
			string strSeparator = "";
			foreach( CustomCurveEditor.CKeyNode pKey in this.CurveEditor.GetArrayKeys() )
			{
				// Keys are written as time:value pairs, with positions turned back from pixels
				// into time. The separator is set only after the first key, so two keys give
				// "t1:v1,t2:v2" with no leading or trailing comma.
				pStr.Append( strSeparator ).Append( MyFloatToString( this.CurveEditor.PixelsToTime( pKey.nPos ) ) ).Append( ':' ).Append( MyFloatToString( pKey.fValue ) );
				strSeparator = ",";
			}
			SetCurrentVarValue( pStr.ToString() );
		}

		private void ColorEditor_OnCurveChanged()
		{
			// Builds "COLORCURVE;interp=...;keys=" followed by time:"r g b" entries separated by
			// commas.
			System.Text.StringBuilder pStr = new System.Text.StringBuilder( "COLORCURVE;interp=" );
			pStr.Append( this.ColorEditor.GetInterpolation() ).Append( ";keys=" );
			string strSeparator = "";
			foreach( CustomColorEditor.CColorNode pNode in this.ColorEditor.GetArrayColors() )
			{
				pStr.Append( strSeparator ).Append( MyFloatToString( this.ColorEditor.PixelsToTime( pNode.nPos ) ) ).Append( ':' );
				// Color bytes 0 to 255 are scaled to 0 to 1. Example: 255 gives 1 and 51 gives
				// 0.2.
				pStr.Append( MyFloatToString( pNode.color.R / 255.0f ) ).Append( ' ' ).Append( MyFloatToString( pNode.color.G / 255.0f ) ).Append( ' ' ).Append( MyFloatToString( pNode.color.B / 255.0f ) );
				strSeparator = ",";
			}
			SetCurrentVarValue( pStr.ToString() );
		}
	}
}
