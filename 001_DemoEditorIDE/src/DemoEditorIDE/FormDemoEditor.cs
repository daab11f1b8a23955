/*
 * Implements the editor's main window as a partial Form whose handlers turn menu clicks, tree
 * events and timeline events into calls on the native Module.ZALRABEX_* functions, and most of
 * them finish with UpdateEditor, given a time and a bit mask of ERedrawFlags. The playback
 * position lives in two places: the native timer while it runs or is paused, and m_fStartTime
 * while it is stopped. Handlers that need the current position choose between these two the same
 * way, then move the vertical guides on Timeline, TimeGuide, CurveEditor and ColorEditor together.
 * Strings reach native code as ANSI copies made with Marshal.StringToHGlobalAnsi, and each one is
 * freed with FreeHGlobal inside the same handler. The editing dialogs and curve pumps act on the
 * variable named by m_strCurrentEffect and m_strCurrentVar, and a freshly drawn slice waits in
 * m_pNewTimeSlice until an effect class is picked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DemoEditorControls;

using System.IO;

namespace DemoEditorIDE
{
	public partial class FormDemoEditor : System.Windows.Forms.Form
	{
		#region Controls
		private System.Windows.Forms.Panel PanelTop;
		private System.Windows.Forms.Panel PanelBottom;
		private System.Windows.Forms.Splitter SplitterTopBottom;
		private System.Windows.Forms.Panel PanelMiddle;
		private System.Windows.Forms.TabPage tabTimeline;
		private System.Windows.Forms.TabPage tabCurveeditor;
		private System.Windows.Forms.Panel PanelResContainer;
		private System.Windows.Forms.Panel PanelFXConfigTitle;
		private System.Windows.Forms.TreeView TreeResConfig;
		private System.Windows.Forms.Panel PanelFXConfigContainer;
		private System.Windows.Forms.Panel PanelFXParameters;
		private System.Windows.Forms.TreeView TreeFXConfig;
		private System.Windows.Forms.TabControl TabBottom;
		private System.Windows.Forms.Panel PanelResConfigTitle;
		private System.Windows.Forms.Panel PanelTopLeftContainer;
		private System.Windows.Forms.Splitter SplitterTopLeft;
		private System.Windows.Forms.Splitter SplitterTopRight;
		private System.Windows.Forms.Label LabelResConfig;
		private System.Windows.Forms.Label LabelFXConfig;
		private System.Windows.Forms.ToolBar toolPlayback;
		private DemoEditorControls.CustomTimeguide ControlTimeguide;
		private DemoEditorControls.CustomTimeline ControlTimeline;
		private System.Windows.Forms.TabPage tabColorEditor;
		private System.Windows.Forms.ToolBarButton toolStop;
		private System.Windows.Forms.ToolBarButton toolPlay;
		private System.Windows.Forms.ToolBarButton toolPlayCheckpoint;
		private System.Windows.Forms.ToolBarButton toolRecAVI;
		private System.Windows.Forms.ToolBarButton toolZoomIn;
		private System.Windows.Forms.ToolBarButton toolZoomOut;
		private System.Windows.Forms.ToolBarButton toolSetCheckpoint;
		private System.Windows.Forms.ToolBarButton toolAddMark;
		private System.Windows.Forms.MainMenu MenuEditor;
		private System.Windows.Forms.ImageList ImageListToolBar;
		private DemoEditorControls.CustomTimeguide TimeGuide;
		private DemoEditorControls.CustomTimeline Timeline;
		private System.Windows.Forms.Panel PanelRenderContainer;
		private System.Windows.Forms.Panel PanelRender;
		private System.Windows.Forms.Panel PanelTimeGuideSpacing;
		private DemoEditorControls.CustomColorEditor ColorEditor;
		private DemoEditorControls.CustomCurveEditor CurveEditor;
		private System.Windows.Forms.OpenFileDialog openDemoFileDialog;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuFileOpen;
		private System.Windows.Forms.MenuItem menuFileSave;
		private System.Windows.Forms.MenuItem menuFileSaveAs;
		private System.Windows.Forms.MenuItem menuFileClose;
		private System.Windows.Forms.MenuItem menuFileQuit;
		private System.Windows.Forms.MenuItem menuFileSeparator1;
		private System.Windows.Forms.MenuItem menuFileSeparator2;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuEditCopy;
		private System.Windows.Forms.MenuItem menuEditPaste;
		private System.Windows.Forms.MenuItem menuEditDelete;
		private System.Windows.Forms.MenuItem menuEditSeparator;
		private System.Windows.Forms.MenuItem menuEditRestoreTimelineFocus;
		private System.Windows.Forms.MenuItem menuRes;
		private System.Windows.Forms.MenuItem menuResAddResource;
		private System.Windows.Forms.MenuItem menuResReloadAllResources;
		private System.Windows.Forms.MenuItem menuDemo;
		private System.Windows.Forms.MenuItem menuDemoRunPreview;
		private System.Windows.Forms.MenuItem menuDemoRenderToAvi;
		private System.Windows.Forms.MenuItem menuDemoReloadAllData;
		private System.Windows.Forms.MenuItem menuDemoSettings;
		private System.Windows.Forms.MenuItem menuDemoSeparator;
		private System.Windows.Forms.MenuItem menuDemoRemoveAllTimeMarks;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuOptionsToggleAttachRenderWindow;
		private System.Windows.Forms.MenuItem menuOptionsSeparator1;
		private System.Windows.Forms.MenuItem menuOptionsEnvironmentSettings;
		private System.Windows.Forms.MenuItem menuOptionsSeparator2;
		private System.Windows.Forms.MenuItem menuOptionsAdjustWidth;
		private System.Windows.Forms.MenuItem menuOptionsAdjustHeight;
		private System.Windows.Forms.MenuItem menuOptionsSeparator3;
		private System.Windows.Forms.MenuItem menuOptionsResetConfig;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.MenuItem menuHelpShortcuts;
		private System.Windows.Forms.ContextMenu MenuResources;
		/// <summary>
		/// Shown by Timeline_OnNewTimeSlice so the user can pick the effect class for a slice just
		/// drawn on the timeline.
		/// </summary>
		private System.Windows.Forms.ContextMenu MenuEffects;
		private System.Windows.Forms.ContextMenu ContextMenuEffects;
		private System.Windows.Forms.MenuItem menuContextEffectsReload;
		private System.Windows.Forms.MenuItem menuContextEffectsRename;
		private System.Windows.Forms.MenuItem menuContextEffectsDelete;
		private System.Windows.Forms.ContextMenu ContextMenuResources;
		private System.Windows.Forms.MenuItem menuContextResourcesReload;
		private System.Windows.Forms.MenuItem menuContextResourcesProperties;
		private System.Windows.Forms.MenuItem menuContextResourcesRemove;
		private System.Windows.Forms.MenuItem menuContextAddResourceAdd;
		/// <summary>
		/// Shown by TreeResConfig_MouseDown for class section nodes and for clicks on empty space
		/// in the resource tree.
		/// </summary>
		private System.Windows.Forms.ContextMenu ContextMenuResourcesAdd;
		private System.Windows.Forms.StatusBarPanel statusBarCoords;
		/// <summary>
		/// Blanked whenever the pointer leaves one of the time views or another bottom tab is
		/// selected.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel statusBarLayerTime;
		/// <summary>
		/// Receives the hint text that MenuSelected chooses for the highlighted menu item.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel statusBarHelp;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.SaveFileDialog saveDemoFileDialog;
		private System.ComponentModel.IContainer components;
		#endregion Controls
		#region Attributes
		/// <summary>
		/// Path of the open demoscript; ToAbsolutePath takes its directory and menuFileSave writes
		/// to it, and CloseDemo sets it back to an empty string.
		/// </summary>
		private string m_strCurrentDemoFile;
		/// <summary>
		/// True while menuOptionsToggleAttachRenderWindow has suspended the layout of
		/// PanelRenderContainer, so the suspend and resume calls stay paired.
		/// </summary>
		private bool m_bLayoutSuspended;

		// Editor Configuration
		private bool m_bSnap;
		private bool m_bHoldFXLayer;
		/// <summary>
		/// Frame rate handed to ZALRABEX_Demo_FullRender by the fullscreen preview;
		/// SetDefaultEditorConfig sets it to 25.
		/// </summary>
		private int m_nAVIFramerate;
		private bool m_bMultisampling;
		/// <summary>
		/// Aspect label such as "4:3" or "16:10"; GetDeviceAspectFloat turns it into a ratio, and
		/// the AdjustWidth and AdjustHeight handlers use that ratio.
		/// </summary>
		private string m_strDeviceAspect;
		private bool m_bUseFBO;
		private int m_nFBOWidth;
		private int m_nFBOHeight;
		private int m_nPastedFX;
		/// <summary>
		/// Playback position used whenever the native timer reports stopped; the time guide
		/// handlers and IncPlaybackTime write it, and UpdateEditor reads it when given a negative
		/// time.
		/// </summary>
		private float m_fStartTime;
		/// <summary>
		/// Set when a time guide drag begins while the timer is running, so that the release
		/// handler restarts timer and sound at the dropped time.
		/// </summary>
		private bool m_bResumeOnReleaseDrag;
		// ~Editor Configuration

		// Context Menu Stuff
		private string m_strCurrentEffect;
		/// <summary>
		/// Together with m_strCurrentEffect, names the variable that the edit dialogs write and the
		/// curve pumps evaluate; both names are looked up again on every call.
		/// </summary>
		private string m_strCurrentVar;
		/// <summary>
		/// Holds the begin, end, layer and data of a slice drawn on the timeline, from
		/// Timeline_OnNewTimeSlice until OnCreateEffect, because the slice itself is deleted while
		/// the class menu is open.
		/// </summary>
		private CustomTimeline.CTimeSliceNode m_pNewTimeSlice;
		private FormRenameEffect m_pFrmRenameEffect;
		/// <summary>
		/// Reused both for adding and for editing a resource; Init fills it with fresh values
		/// before each ShowDialog.
		/// </summary>
		private FormConfigResource m_pFrmConfigResource;
		private FormDemoSettings m_pFrmDemoSettings;
		private FormEnvironmentSettings m_pFrmEnvironmentSettings;
		private FormShortcuts m_pFrmShortcuts;
		private FormAbout m_pFrmAbout;
		// ~Context Menu Stuff

		// Editing Dialogs
		private DemoEditorControls.DlgEditColor m_pDlgEditColor;
		private DemoEditorControls.DlgEditCombo m_pDlgEditCombo;
		private DemoEditorControls.DlgEditNumerical m_pDlgEditNumerical;
		private DemoEditorControls.DlgEditString m_pDlgEditString;
		/// <summary>
		/// Checked for Visible and for its class name after a resource is added or renamed, so that
		/// its list stays in step with the tree.
		/// </summary>
		private DemoEditorControls.DlgEditResource m_pDlgEditResource;
		// ~Editing Dialogs
		#endregion Attributes
		#region Methods
		// Dialog comparer on names only for sorting effects
		private class CMenuComparer : System.Collections.IComparer 
		{
			/// <summary>
			/// Orders two menu items by their Text using String.Compare, so "Blur" sorts before
			/// "Fade".
			/// </summary>
			public virtual int Compare(Object x, Object y)
			{
				MenuItem SortX = x as MenuItem;
				MenuItem SortY = y as MenuItem;
				return String.Compare(SortX.Text, SortY.Text);
			}
		}

        /// <summary>
        /// Returns true when the form, the playback toolbar, the tab control, one of its pages or
        /// one of the four time editors holds the focus; focus on either tree view or on a dialog
        /// makes it false.
        /// </summary>
        public bool ExistsFocusForShortcuts()
		{
			return 
				(this.Focused || toolPlayback.Focused || TabBottom.Focused ||
					tabTimeline.Focused || tabCurveeditor.Focused || tabColorEditor.Focused ||
					TimeGuide.Focused || Timeline.Focused || CurveEditor.Focused || ColorEditor.Focused
				);
		}

		// Disposes unmanaged demo and EDLL stuff
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true.
			if(disposing && (components != null))
				components.Dispose();
			// The native teardown runs whether or not disposing is set, in this order: demo, then
			// RC, then the DLL system, and base.Dispose comes last.
			Module.ZALRABEX_Demo_Free();
			Module.ZALRABEX_RC_Destroy();
			Module.ZALRABEX_Dll_CloseSystem();
			base.Dispose(disposing);
		}

		// Sets editor predefined configuration
		private bool SetDefaultEditorConfig()
		{
			// Resets every persisted setting to fixed values, for example a 4:3 aspect, 25 fps, 50
			// layers, a 1024x512 FBO and a normal 800x600 window, and always returns true.
			m_bLayoutSuspended = false;
			
			m_bSnap = true;
			m_bHoldFXLayer = false;
			m_nAVIFramerate = 25;
			m_bMultisampling = false;
			m_strDeviceAspect = "4:3";
			m_bUseFBO = true;
			m_nFBOWidth = 1024;
			m_nFBOHeight = 512;

			// The layer count is stored on the timeline control rather than in a field, so both
			// the defaults and ReadEditorConfig set it there.
			Timeline.LayerCount = 50;

			this.WindowState = FormWindowState.Normal;
			this.Width = 800;
			this.Height = 600;
			this.PanelTop.Height = 300;
			this.PanelResContainer.Width = 200;
			this.PanelFXConfigContainer.Width = 200;
			this.PanelRenderContainer.Width = 400;

			return true;
		}

		// Reads editor configuration from permanent file
		private bool ReadEditorConfig(string pStrConfigFile)
		{
			// The config file sits in the user's temp folder; GetTempPath ends with a separator,
			// so plain concatenation forms the path. When the file is absent the method returns
			// false and changes nothing.
			string pStrConfigFilePath = System.IO.Path.GetTempPath() + pStrConfigFile;
			if(!System.IO.File.Exists(pStrConfigFilePath))
			{
				return false;
			}
			// Values are read one per line in a fixed order: maximized flag, width, height, top
			// panel height, three panel widths, aspect, snap, hold layer, multisampling, AVI fps,
			// layer count, FBO use, FBO width and FBO height. Inserting or moving a line shifts
			// every value after it.
			System.IO.StreamReader file = System.IO.File.OpenText(pStrConfigFilePath);

			// Only the exact text "True" counts as maximized; width and height are still read and
			// dropped so that the later lines keep their positions.
			if( String.Compare( file.ReadLine(), "True" ) == 0 )
			{
				this.WindowState = FormWindowState.Maximized;
				// ignore window size
				file.ReadLine();
				file.ReadLine();
			}
			else
			{
				this.WindowState = FormWindowState.Normal;
				// read window size
				this.Width = Convert.ToInt32( file.ReadLine() );
				this.Height = Convert.ToInt32( file.ReadLine() );
			}

			this.PanelTop.Height = Convert.ToInt32( file.ReadLine() );
			this.PanelResContainer.Width = Convert.ToInt32( file.ReadLine() );
			this.PanelFXConfigContainer.Width = Convert.ToInt32( file.ReadLine() );
			this.PanelRenderContainer.Width = Convert.ToInt32( file.ReadLine() );
			this.m_strDeviceAspect = file.ReadLine();
			// A boolean is true only for the exact, case-sensitive text "True". A line past the
			// end of the file reads as null, which gives false here and 0 from Convert.ToInt32.
			this.m_bSnap = String.Compare( file.ReadLine(), "True" ) == 0;
			this.m_bHoldFXLayer = String.Compare( file.ReadLine(), "True" ) == 0;
			this.m_bMultisampling = String.Compare( file.ReadLine(), "True" ) == 0;
			this.m_nAVIFramerate = Convert.ToInt32( file.ReadLine() );
			this.Timeline.LayerCount = Convert.ToInt32( file.ReadLine() );
			this.m_bUseFBO = String.Compare( file.ReadLine(), "True" ) == 0;
			this.m_nFBOWidth = Convert.ToInt32( file.ReadLine() );
			this.m_nFBOHeight = Convert.ToInt32( file.ReadLine() );


			file.Close();
			return true;
		}

		// Sets renrolio device aspect based on current config settings
		private void SetDeviceAspect(string pStrAspect)
		{
			// Pushes the ratio for the given label to the native side, so "16:10" is passed as
			// 1.6f.
			Module.ZALRABEX_Dll_SetDeviceAspect( GetDeviceAspectFloat(pStrAspect) );
		}

		private float GetDeviceAspectFloat(string pStrAspect)
		{
			// Starts from 1.333f, so an unlisted label such as "3:2" still yields roughly 4:3. The
			// labels are distinct, so at most one branch replaces the value; "16:9" gives 16/9,
			// about 1.7778.
			float fAspect = 1.333f;

			if( string.Compare( pStrAspect, "4:3" ) == 0 )
				fAspect = 1.3333334f;
			if( string.Compare( pStrAspect, "5:4" ) == 0 )
				fAspect = 1.25f;
			if( string.Compare( pStrAspect, "16:9" ) == 0 )
				fAspect = 16.0f/9.0f;
			if( string.Compare( pStrAspect, "16:10" ) == 0 )
				fAspect = 1.6f;
			if( string.Compare( pStrAspect, "2:1" ) == 0 )
				fAspect = 2.0f;

			return fAspect;
		}

		private string MyFloatToString(float f)
		{
			// Formats with the current culture and then turns every comma into a dot, so 2.5
			// written as "2,5" under a comma culture comes out as "2.5".
			string str = Convert.ToString(f).Replace(',','.');
			return str;
		}

		private float MyStringToFloat(string pStrValue)
		{
			// Parses by passing an ANSI copy of the string to the native atof, and the copy is
			// freed before returning; "0.75" gives 0.75f.
			IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pStrValue);
			unsafe
			{
				sbyte* pStr = (sbyte*)strPtr.ToPointer();
				float f = (float)Module.atof( pStr );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStr ) );
				return f;
			}
		}

		// Combines the directory portion of m_strCurrentDemoFile with the parameter
		private string ToAbsolutePath( string pStrRelativeFile )
		{
			// Joins the demo file's directory and the relative name with a backslash, so
			// "D:\work\intro.txt" plus "tex\logo.png" gives "D:\work\tex\logo.png". An empty name
			// returns an empty string rather than the bare directory.
			if( pStrRelativeFile.Length > 0 )
				return System.IO.Path.GetDirectoryName( this.m_strCurrentDemoFile ) + "\\" + pStrRelativeFile;
			else
				return "";
		}

		// Updates the editor given a time and an OR'ed field to update
		private bool UpdateEditor(float fRenderTime, int nFlags)
		{
			// Any time below -0.01 asks for the current position: m_fStartTime while the timer is
			// stopped, otherwise the timer's seconds. Callers pass -1.0f for this, so a timer
			// paused at 12.4 renders at 12.4.
			if( fRenderTime < -0.01f )
			{
				if(Module.ZALRABEX_Timer_IsStopped())
				{
					fRenderTime = m_fStartTime;
				}
				else
				{
					fRenderTime = Module.ZALRABEX_Timer_Seconds();
				}
			}

			// Each section runs only when its bit is set in nFlags. Callers pass -1, whose bits
			// are all set, to redraw everything, or a complement mask to leave some parts out.
			if( ( nFlags & (int)ERedrawFlags.REDRAW_RENDERW ) != 0 )
				Module.ZALRABEX_Demo_Render( fRenderTime );

			if( ( nFlags & (int)ERedrawFlags.REDRAW_TIMEGUIDE ) != 0 )
				this.TimeGuide.Refresh();

			if( ( nFlags & (int)ERedrawFlags.REDRAW_TIMELINE ) != 0 )
			{
				// Tab 0 holds the timeline, tab 1 the curve editor and tab 2 the color editor.
				// Each of them is refreshed only while its tab is selected, so hidden editors are
				// not redrawn.
				if( TabBottom.SelectedIndex == 0 )
					this.Timeline.Refresh();
			}

			if( ( nFlags & (int)ERedrawFlags.REDRAW_CURVEEDITOR ) != 0 )
			{
				if( TabBottom.SelectedIndex == 1 )
					this.CurveEditor.Refresh();
			}

			if( ( nFlags & (int)ERedrawFlags.REDRAW_COLOREDITOR ) != 0 )
			{
				if( TabBottom.SelectedIndex == 2 )
					this.ColorEditor.Refresh();
			}

			// Runs on every call whatever nFlags holds, so the parameter values shown follow the
			// time just used.
			UpdateFXParamTree();  // for value display

			return true;
		}

		// Clears the resources tree
		private void ResetResourceTree()
		{
			// Empties the children of each top-level node but keeps the class nodes themselves; an
			// empty tree skips the loop.
			int i = 0;
			if( 0 < this.TreeResConfig.Nodes.Count  )
			{
				do{
					this.TreeResConfig.Nodes[ i ].Nodes.Clear();
					i++;
				} while( i < this.TreeResConfig.Nodes.Count );
			}
		}

		/// <summary>
		/// Called repeatedly while the guide is dragged. A stopped timer only records the new
		/// start. A paused timer is moved by stopping it, starting it at fTime and pausing it
		/// again, so it stays paused at the new spot. A running timer is left alone here, because
		/// OnBeginChangeTimePos already paused it.
		/// </summary>
		private void TimeGuide_OnChangingTimePos(float fTime)
		{
			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				m_fStartTime = fTime;
			}
			else if( Module.ZALRABEX_Timer_IsPaused() )
			{
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Timer_Start( fTime );
				Module.ZALRABEX_Timer_Pause();
			}			
			this.Timeline.SetTimeVerticalGuide( fTime );
			this.CurveEditor.SetTimeVerticalGuide( fTime );
			this.ColorEditor.SetTimeVerticalGuide( fTime );
			UpdateEditor( fTime, -1 );
		}

		private void TimeGuide_OnBeginChangeTimePos(float fTime)
		{
			// Cleared first, so that a flag left over from an earlier drag cannot cause a restart
			// on release.
			m_bResumeOnReleaseDrag = false;
			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				m_fStartTime = fTime;
			}
			else if( Module.ZALRABEX_Timer_IsPaused() )
			{
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Timer_Start( fTime );
				Module.ZALRABEX_Timer_Pause();
			}
			else if( Module.ZALRABEX_Timer_IsTiming() )
			{
				// A running timer is paused together with the sound for the length of the drag,
				// and the flag records that playback must resume on release.
				Module.ZALRABEX_Timer_Pause();
				m_bResumeOnReleaseDrag = true;
				Module.ZALRABEX_Sound_Pause();
			}
			this.Timeline.SetTimeVerticalGuide( fTime );
			this.CurveEditor.SetTimeVerticalGuide( fTime );
			this.ColorEditor.SetTimeVerticalGuide( fTime );
			UpdateEditor( fTime, -1 );
		}

		private void TimeGuide_OnEndChangeTimePos(float fTime)
		{
			// Playback that was running when the drag began restarts from the released time: the
			// timer is stopped and started, then the sound is moved and resumed, so picture and
			// sound begin at the same point.
			if( m_bResumeOnReleaseDrag )
			{
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Timer_Start( fTime );
				Module.ZALRABEX_Sound_SetPlayPos( fTime );
				Module.ZALRABEX_Sound_Resume();
			}
			// Checked after the restart, so a timer that was running is no longer stopped here and
			// only a drag on a stopped timer stores the release time.
			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				m_fStartTime = fTime;
			}
			this.Timeline.SetTimeVerticalGuide(fTime);
			this.CurveEditor.SetTimeVerticalGuide(fTime);
			this.ColorEditor.SetTimeVerticalGuide(fTime);
			UpdateEditor( fTime, -1 );
		}

		private void TimeGuide_OnTimeOffsetChange(int nPos, int nMin, int nMax)
		{
			// no unused space at the right size of the slices area
			if(this.Timeline.GetTimePixelsWidth() > this.Timeline.GetSlicesAreaWidth() )
			{
				// When the timeline content is wider than its slice area, all three editors follow
				// the guide's scroll offset. Otherwise any positive offsets are reset to 0, so no
				// content is scrolled out of view.
				this.Timeline.XOffset = this.TimeGuide.GetXOffset();
				this.ColorEditor.XOffset = this.TimeGuide.GetXOffset();
				this.CurveEditor.XOffset = this.TimeGuide.GetXOffset();
			}
			else
			{
				if( this.Timeline.XOffset > 0 )
					this.Timeline.XOffset = 0;
				if( this.ColorEditor.XOffset > 0 )
					this.ColorEditor.XOffset = 0;
				if( this.CurveEditor.XOffset > 0 )
					this.CurveEditor.XOffset = 0;
			}

			// time guide redraws binding it to the offsets
			// set time vertical guide
			float fTime;
			// The guides are redrawn at the current position, chosen the same way UpdateEditor
			// chooses it for a negative time.
			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				fTime = m_fStartTime;
			}
			else
			{
				fTime = Module.ZALRABEX_Timer_Seconds();
			}
			this.Timeline.SetTimeVerticalGuide( fTime );
			this.TimeGuide.SetTimeVerticalGuide( fTime );
			this.CurveEditor.SetTimeVerticalGuide( fTime );
			this.ColorEditor.SetTimeVerticalGuide( fTime );
			// The mask has every bit set except REDRAW_RENDERW and REDRAW_TIMEGUIDE, so scrolling
			// refreshes the visible editor without rendering the demo again or redrawing the
			// guide.
			UpdateEditor( fTime, ~(int)(ERedrawFlags.REDRAW_RENDERW|ERedrawFlags.REDRAW_TIMEGUIDE) );
		}

		private void TimeGuide_MouseLeave(object sender, System.EventArgs e)
		{
			// On leaving, the mouse guide time is set to -1.0f, the guide is repainted and the
			// layer/time panel is blanked; the three handlers below do the same for the other
			// views.
			this.TimeGuide.SetTimeMouseGuide(-1.0f);
			this.TimeGuide.Refresh();
			statusBarLayerTime.Text = "";
		}

		private void Timeline_MouseLeave(object sender, System.EventArgs e)
		{
			this.TimeGuide.SetTimeMouseGuide(-1.0f);
			this.TimeGuide.Refresh();
			statusBarLayerTime.Text = "";
		}

		private void ColorEditor_MouseLeave(object sender, System.EventArgs e)
		{
			this.TimeGuide.SetTimeMouseGuide(-1.0f);
			this.TimeGuide.Refresh();
			statusBarLayerTime.Text = "";
		}

		private void CurveEditor_MouseLeave(object sender, System.EventArgs e)
		{
			this.TimeGuide.SetTimeMouseGuide(-1.0f);
			this.TimeGuide.Refresh();
			statusBarLayerTime.Text = "";
		}

		private void IncPlaybackTime(float fDeltaTime)
		{
			// Steps from the current position by fDeltaTime and clamps the result to the range
			// from 0 to the timeline length. At 2.0 with a delta of -5 the result is 0; at 59 with
			// +5 on a 60 second timeline it is 60.
			float fTime;

			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				fTime = m_fStartTime;
			}
			else
			{
				fTime = Module.ZALRABEX_Timer_Seconds();
			}
			fTime += fDeltaTime;
			if( fTime < 0.0f )
				fTime = 0.0f;
			else if( fTime > this.Timeline.GetTimeLength() )
				fTime = this.Timeline.GetTimeLength();

			// A stopped timer only stores the new start, and a paused one is moved while staying
			// paused. In both cases the sound position moves too, so later playback starts there.
			if( !Module.ZALRABEX_Timer_IsTiming() ) // stopped or paused?
			{
				if( Module.ZALRABEX_Timer_IsPaused() )
				{
					Module.ZALRABEX_Timer_Stop();
					Module.ZALRABEX_Timer_Start( fTime );
					Module.ZALRABEX_Timer_Pause();
				}
				else
				{
					m_fStartTime = fTime;
				}
				Module.ZALRABEX_Sound_SetPlayPos( fTime );
				this.TimeGuide.SetTimeVerticalGuide( fTime );
				this.Timeline.SetTimeVerticalGuide( fTime );
				this.CurveEditor.SetTimeVerticalGuide( fTime );
				this.ColorEditor.SetTimeVerticalGuide( fTime );
				UpdateEditor( fTime, -1 );
			}
			else
			{
				// While playing, the sound is paused, moved and resumed, and the timer is
				// restarted at the new time, so playback carries on from there without a stop.
				Module.ZALRABEX_Sound_Pause();
				Module.ZALRABEX_Sound_SetPlayPos( fTime );
				Module.ZALRABEX_Sound_Resume();
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Timer_Start( fTime );
				this.TimeGuide.SetTimeVerticalGuide( fTime );
				this.Timeline.SetTimeVerticalGuide( fTime );
				this.CurveEditor.SetTimeVerticalGuide( fTime );
				this.ColorEditor.SetTimeVerticalGuide( fTime );
				UpdateEditor( fTime, -1 );
			}
		}

		// Called from right click in timebar
		private void menuContextEffectsReload_Click(object sender, System.EventArgs e)
		{
			// Looks up the effect named by m_strCurrentEffect and reloads it by index; the ANSI
			// copy is freed before the redraw.
			IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this.m_strCurrentEffect);
			unsafe
			{
				sbyte *strres = (sbyte*)strPtr.ToPointer();
				Module.ZALRABEX_FX_DemoFXReload( Module.ZALRABEX_FX_GetDemoFXIndexByName( strres ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( strres ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Called from right click in resource tree
		private void menuContextResourcesReload_Click(object sender, System.EventArgs e)
		{
			// find resource
			IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this.TreeResConfig.SelectedNode.Text);
			unsafe
			{
				sbyte *strres = (sbyte*)strPtr.ToPointer();
				// The selected node's text is used as the resource name. TreeResConfig_MouseDown
				// selects the clicked node and shows this menu only for nodes tagged 1.
				Module.ZALRABEX_Res_ReloadDemoResource( Module.ZALRABEX_Res_GetDemoResourceIndexByName( strres ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( strres ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Called from right click in resource tree
		private void menuContextResourcesProperties_Click(object sender, System.EventArgs e)
		{
			// find resource
			int nIndex;
			// The name comes from the selected node and the class from its parent. This needs a
			// resource node under a class node, which is what OnAddResource creates for nodes
			// tagged 1.
			IntPtr nameStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this.TreeResConfig.SelectedNode.Text);
			IntPtr clsStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this.TreeResConfig.SelectedNode.Parent.Text);
			unsafe
			{
				sbyte *namestrres = (sbyte*)nameStrPtr.ToPointer();
				sbyte *clsstrres = (sbyte*)clsStrPtr.ToPointer();
				// The class decides whether the dialog is told that an additional path is needed;
				// Init receives this flag along with the current name, file and path.
				bool bNeedsAdditionalPath = Module.ZALRABEX_Res_NeedsAdditionalPath( clsstrres );
				nIndex = Module.ZALRABEX_Res_GetDemoResourceIndexByName( namestrres );

				// Each string is fetched in two calls. The first call, with a null buffer, returns
				// a length; a Module.@new buffer one byte larger, for the terminator, receives the
				// text in the second call. Both buffers are released with Module.delete after the
				// dialog closes.
				sbyte *fileres = (sbyte*)Module.@new( (uint)Module.ZALRABEX_Res_GetDemoResourceFile( nIndex, null ) + 1 );
				Module.ZALRABEX_Res_GetDemoResourceFile( nIndex, fileres );
				sbyte *addpathres = (sbyte*)Module.@new( (uint)Module.ZALRABEX_Res_GetDemoResourceAddPath( nIndex, null ) + 1 );
				Module.ZALRABEX_Res_GetDemoResourceAddPath( nIndex, addpathres );

				m_pFrmConfigResource.Init( new string(namestrres), new string(fileres), new string(addpathres), bNeedsAdditionalPath );
				if( m_pFrmConfigResource.ShowDialog() == DialogResult.OK )
				{
					IntPtr nameres2StrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceName());
					sbyte *nameres2 = (sbyte*)nameres2StrPtr.ToPointer();

					IntPtr fileres2StrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceFile());
					sbyte *fileres2 = (sbyte*)fileres2StrPtr.ToPointer();

					IntPtr addpathres2StrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceAddPath());
					sbyte *addpathres2 = (sbyte*)addpathres2StrPtr.ToPointer();

					// Only an accepted configuration renames the tree node and updates the open
					// resource dialog; the three new strings are freed either way.
					bool bAccepted = Module.ZALRABEX_Res_ConfigDemoResource( nIndex, nameres2, fileres2, addpathres2 );
					if( bAccepted )
					{
						// Apply changes in dlg if open
						this.TreeResConfig.SelectedNode.Text = m_pFrmConfigResource.GetResourceName();
					}

					// check if dialog visible on a resource of the same class, also apply accepted changes
					if( bAccepted && this.m_pDlgEditResource.Visible && String.Compare( this.m_pDlgEditResource.GetResourceClassName(), new string(clsstrres) ) == 0 )
					{
						// RenameResource gets the old name from the node text and the new name
						// from the dialog.
						this.m_pDlgEditResource.RenameResource( new string(namestrres), new string(nameres2) );
					}

					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( nameres2 ) );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( fileres2 ) );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( addpathres2 ) );
				}

				Module.delete( fileres );
				Module.delete( addpathres );

				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( namestrres ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( clsstrres ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		private void CloseDemo()
		{
			// The curve and color tabs are disabled and the timeline tab selected before the
			// native demo is freed; the path, save menu, both trees, drag state and start time are
			// reset after it.
			this.TabBottom.TabPages[ 1 ].Enabled = false;
			this.TabBottom.TabPages[ 2 ].Enabled = false;
			this.TabBottom.SelectedIndex = 0;		
			Module.ZALRABEX_Demo_Free();
			this.m_strCurrentDemoFile = "";
			this.menuFileSave.Enabled = false;
			ResetFXParamTree("");
			ResetResourceTree();
			this.m_bResumeOnReleaseDrag = false;
			this.m_fStartTime = 0.0f;
			// The timeline slices are deleted after ZALRABEX_Demo_Free has run, and every layer is
			// made visible again.
			this.Timeline.DeleteAll();
			this.Timeline.SetLayerShowAll();
			// The empty demo is set to 60 seconds at 800x600 with fixed remaining parameters, and
			// SetDemoLength is given the same 60 so the timeline matches.
			Module.ZALRABEX_Demo_SetParameters( 60.0f, 800, 600, 1, 0.5f, 0.5f, 1.0f, 1.0f );
			SetDemoLength( 60.0f );
			// Redraws at time 0 with every flag set, then repaints the render panel itself.
			UpdateEditor( 0.0f, -1 );
			this.PanelRender.Refresh();
		}

		// Sets an informative status bar message when a menu gets selected
		private void MenuSelected(object sender, System.EventArgs e)
		{
			// Matches the sender by reference against each menu item; any other sender, such as a
			// separator or a top-level menu, shows "Ready".
			if( sender == this.menuFileOpen )
				this.statusBarHelp.Text = "Opens a renrolio demoscript file";
			else if( sender == this.menuFileSave )
				this.statusBarHelp.Text = "Overwrites current demoscript file";
			else if( sender == this.menuFileSaveAs )
				this.statusBarHelp.Text = "Saves current demo to a renrolio demoscript file";
			else if( sender == this.menuFileClose )
				this.statusBarHelp.Text = "Closes current demo";
			else if( sender == this.menuFileQuit )
				this.statusBarHelp.Text = "Quits the program";
			else if( sender == this.menuEditCopy )
				this.statusBarHelp.Text = "Copies current effect/curve/color curve"; 
			else if( sender == this.menuEditPaste )
				this.statusBarHelp.Text = "Pastes last copied effect/curve/color curve";
			else if( sender == this.menuEditDelete )
				this.statusBarHelp.Text = "Deletes active effect/curve/color curve";  
			else if( sender == this.menuEditRestoreTimelineFocus )
				this.statusBarHelp.Text = "Restores timeline focus to make playback shortcuts available";  
			else if( sender == this.menuResAddResource )
				this.statusBarHelp.Text = "Adds an existing resource to the demo";
			else if( sender == this.menuResReloadAllResources )
				this.statusBarHelp.Text = "Reloads all demo resources";
			else if( sender == this.menuDemoRunPreview )
				this.statusBarHelp.Text = "Runs a fullscreen preview";
			else if( sender == this.menuDemoRenderToAvi )
				this.statusBarHelp.Text = "Renders the demo to an .avi file";
			else if( sender == this.menuDemoReloadAllData )
				this.statusBarHelp.Text = "Forces a demo data reload";
			else if( sender == this.menuDemoSettings )
				this.statusBarHelp.Text = "Shows a dialog containing global demo settings";
			else if( sender == this.menuDemoRemoveAllTimeMarks )
				this.statusBarHelp.Text = "Removes all timeline marks and resets the play checkpoint";
			else if( sender == this.menuOptionsToggleAttachRenderWindow )
				this.statusBarHelp.Text = "Attaches/deattaches the preview render window";
			else if( sender == this.menuOptionsEnvironmentSettings )
				this.statusBarHelp.Text = "Shows a dialog containing global editor settings";
			else if( sender == this.menuOptionsAdjustWidth )
				this.statusBarHelp.Text = "Changes the render window width so that the result has the monitor's aspect";
			else if( sender == this.menuOptionsAdjustHeight )
				this.statusBarHelp.Text = "Changes the render window height so that the result has the monitor's aspect";
			else if( sender == this.menuOptionsResetConfig )
				this.statusBarHelp.Text = "Deletes the global configuration file from the temp folder";
			else if( sender == this.menuHelpAbout )
				this.statusBarHelp.Text = "Shows the about dialog";
			else if( sender == this.menuHelpShortcuts )
				this.statusBarHelp.Text = "Shows all available keyboard shortcuts and help";
			else
				this.statusBarHelp.Text = "Ready";
		}

		// Saves
		private void menuFileSave_Click(object sender, System.EventArgs e)
		{
			// Playback is stopped first by passing a synthetic toolStop click through
			// toolPlayback_ButtonClick, the same path the toolbar button takes.
			System.Windows.Forms.ToolBarButtonClickEventArgs toolbarEvent = new ToolBarButtonClickEventArgs( toolStop );
			toolPlayback_ButtonClick( this, toolbarEvent );

			// Saves to m_strCurrentDemoFile as an ANSI string; CloseDemo clears this path and
			// disables the Save menu at the same time.
			IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentDemoFile );
			unsafe
			{
				sbyte *str = (sbyte*)strPtr.ToPointer();
				Module.ZALRABEX_Demo_Save( str );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( str ) );
			}

			// Redraws everything at time 0 after saving.
			UpdateEditor( 0.0f, -1 );
		}

		// Closes the demo, checking for previous saving
		private void menuFileClose_Click(object sender, System.EventArgs e)
		{
			// Stops playback the same way as Save; the demo is closed only when AskSaveDemo
			// returns true.
			System.Windows.Forms.ToolBarButtonClickEventArgs toolbarEvent = new ToolBarButtonClickEventArgs( toolStop );
			toolPlayback_ButtonClick( this, toolbarEvent );

			if( AskSaveDemo() )
			{
				CloseDemo();
			}
		}

		// Quits the editor
		private void menuFileQuit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuEditRestoreTimelineFocus_Click(object sender, System.EventArgs e)
		{
			// Gives the focus to TimeGuide, one of the controls ExistsFocusForShortcuts accepts.
			this.TimeGuide.Focus();
		}

		private void menuResReloadAllResources_Click(object sender, System.EventArgs e)
		{
			// Reloads resources by index starting from 0, reading the count again on each pass; a
			// demo with no resources skips the loop.
			int i = 0;
			if( 0 < Module.ZALRABEX_Res_GetDemoResourceCount() )
			{
				do{
					Module.ZALRABEX_Res_ReloadDemoResource(i);
					i++;
				} while( i < Module.ZALRABEX_Res_GetDemoResourceCount() );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Runs a fullscreen demo
		private unsafe void menuDemoRunPreview_Click(object sender, System.EventArgs e)
		{
			float fOffsetTime;

			// update data: this is needed in case the current effect data has not yet been rendered
			if( Module.ZALRABEX_Timer_IsStopped() )
			{
				fOffsetTime = m_fStartTime;
			}
			else
			{
				fOffsetTime = Module.ZALRABEX_Timer_Seconds();
			}

			// The preview starts from the current position and renders into PanelRenderContainer's
			// handle and client size, with null for the pointer argument and m_nAVIFramerate as
			// the frame rate.
			Module.ZALRABEX_Demo_FullRender( this.PanelRenderContainer.Handle.ToInt32(), this.PanelRenderContainer.ClientSize.Width, this.PanelRenderContainer.ClientSize.Height, fOffsetTime, null, this.m_nAVIFramerate );		
		}

		private void menuDemoRenderToAvi_Click(object sender, System.EventArgs e)
		{
			// Runs the same code as the toolbar's record button by passing a synthetic click for
			// toolRecAVI.
			System.Windows.Forms.ToolBarButtonClickEventArgs toolbarEvent = new ToolBarButtonClickEventArgs( toolRecAVI );
			toolPlayback_ButtonClick( this, toolbarEvent );
		}

		// Reloads demo script
		private void menuDemoReloadAllData_Click(object sender, System.EventArgs e)
		{
			// Reloads only when the demo has at least one effect or resource, so an empty demo is
			// left as it is and not redrawn.
			if( Module.ZALRABEX_FX_GetDemoFXCount() > 0 || Module.ZALRABEX_Res_GetDemoResourceCount() > 0 )
			{
				Module.ZALRABEX_Demo_Reload();
				UpdateEditor( -1.0f, -1 );
			}
		}

		private void menuDemoRemoveAllTimeMarks_Click(object sender, System.EventArgs e)
		{
			// Marks are cleared on all four views, and each view's checkpoint is then set back to
			// 0.
			this.Timeline.RemoveTimeMarks();
			this.TimeGuide.RemoveTimeMarks();
			this.CurveEditor.RemoveTimeMarks();
			this.ColorEditor.RemoveTimeMarks();

			// and also checkpoint
			this.Timeline.SetCheckpoint( 0.0f);
			this.TimeGuide.SetCheckpoint( 0.0f);
			this.CurveEditor.SetCheckpoint( 0.0f);
			this.ColorEditor.SetCheckpoint( 0.0f);

			UpdateEditor( -1.0f, -1 );
		}

		// Toggles the external preview window
		private void menuOptionsToggleAttachRenderWindow_Click(object sender, System.EventArgs e)
		{
			// Layout is suspended when ZALRABEX_Demo_IsAttached reports true before the toggle and
			// resumed otherwise, and m_bLayoutSuspended follows the same state.
			if( Module.ZALRABEX_Demo_IsAttached() )
			{
				this.PanelRenderContainer.SuspendLayout();
				m_bLayoutSuspended = true;
			}
			else
			{
				this.PanelRenderContainer.ResumeLayout();
				m_bLayoutSuspended = false;
			}
			Module.ZALRABEX_Demo_ToggleAttach( this.PanelRenderContainer.Handle.ToInt32() );
			UpdateEditor( -1.0f, -1 );
		}

		// Adjusts render preview width so that is has the monitor's aspect
		private void menuOptionsAdjustWidth_Click(object sender, System.EventArgs e)
		{
			// The new width is the aspect ratio times the top panel height, rounded by adding 0.5:
			// a height of 300 at "4:3" gives 1.3333334*300+0.5 = 400.5, so 400.
			int pos;
			int height = this.SplitterTopBottom.SplitPosition;

			pos = (int)(GetDeviceAspectFloat(m_strDeviceAspect)*height + 0.5f);
			this.SplitterTopRight.SplitPosition = pos;
			UpdateEditor( -1.0f, -1 );
		}

		private void menuOptionsAdjustHeight_Click(object sender, System.EventArgs e)
		{
			// The inverse of the width adjustment: a render width of 400 at "16:10" gives
			// 400/1.6+0.5 = 250.5, so a split position of 250.
			int pos = (int)(this.SplitterTopRight.SplitPosition/GetDeviceAspectFloat(m_strDeviceAspect) + 0.5f);

			this.SplitterTopBottom.SplitPosition = pos;
			UpdateEditor( -1.0f, -1 );
		}

		private void menuHelpShortcuts_Click(object sender, System.EventArgs e)
		{
			m_pFrmShortcuts.ShowDialog();
		}

		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			m_pFrmAbout.ShowDialog();
		}

		// Called from Timeline for erasing a time slice memory
		private void Timeline_OnEraseTimeSlice(CustomTimeline.CTimeSliceNode pNode, bool bFromDeleteAll)
		{
			// During a delete-all the native effect is not removed by name; CloseDemo, for one,
			// frees the whole native demo before calling Timeline.DeleteAll.
			if( !bFromDeleteAll )
			{
				// find fx name
				IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( pNode.pStrName );
				unsafe
				{
					sbyte *str = (sbyte*)strPtr.ToPointer();
					Module.ZALRABEX_FX_DemoFXRemove( str );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( str ) );
				}
				// we do not trigger updates here
			}
		}

		// Called from Timeline for a new time slice created
		private void Timeline_OnNewTimeSlice(CustomTimeline.CTimeSliceNode pNewNode)
		{
			// do not add right now, show the context menu of effect classes; its choice may be handled before or after Show returns

			// get mouse coords
			Point ptScreen = System.Windows.Forms.Control.MousePosition;

			// then get delta vector between parent window and the render window. this is equivalent for both client areas
			Point ptWin = this.Timeline.PointToClient( ptScreen );

			// Copy stuff to the Editor attribute, so that we will be able to retrieve it when the effect is actually added
			// after dialog box selections
			m_pNewTimeSlice.CopyFrom( pNewNode );

			// and then delete the FIXED recently added slice node with the default name. OnCreateEffect will add it with the proper name
			Timeline.DeleteLastTimeSlice();

			// The menu opens at the mouse position converted to Timeline client coordinates;
			// m_pNewTimeSlice keeps the slice geometry for OnCreateEffect.
			this.MenuEffects.Show( this.Timeline, ptWin );
		}

		// Called from Timeline for show/hide layer
		private void Timeline_OnShowLayer(int nLayer, bool bShow)
		{
			// Call managed EDLL function for hiding every effect in the current or target layer
			Module.ZALRABEX_Demo_ShowLayer( nLayer, bShow );

			// update 
			UpdateEditor( -1.0f, -1 );
		}

		// Called when a right click is pressed on a given timeslice node
		private void Timeline_OnTimeSliceContext(CustomTimeline.CTimeSliceNode pNode, int x, int y)
		{
			// x and y are used relative to Timeline, because ContextMenu.Show takes a position in
			// the client area of the control it is given.
			Point ptScreen = new Point( x, y );

			// Display effect menu
			ContextMenuEffects.Show( Timeline, ptScreen );
		}

		// Receives a request to add an enabled by default resource
		private void OnAddResource(Object sender, System.EventArgs e)
		{
			// bSucceeded stays true; ZALRABEX_Res_AddDemoResource must return this value before
			// the tree and the dialog are updated.
			bool bSucceeded = true;

			// get string
			IntPtr clsStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( ((MenuItem)sender).Text );
			unsafe
			{
				sbyte *pClsStr = (sbyte*)clsStrPtr.ToPointer();

				// The sender's menu text is the resource class; the dialog starts with empty
				// fields and is told whether that class needs an additional path.
				bool bNeedsAdditionalPath = Module.ZALRABEX_Res_NeedsAdditionalPath( pClsStr );

				// configure dialog box
				m_pFrmConfigResource.Init( "", "", "", bNeedsAdditionalPath );
				if( m_pFrmConfigResource.ShowDialog() == DialogResult.OK )
				{
					// retrieve strings
					IntPtr nameStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceName());
					sbyte *pNameStr = (sbyte*)nameStrPtr.ToPointer();

					IntPtr fileStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceFile());
					sbyte *pFileStr = (sbyte*)fileStrPtr.ToPointer();

					IntPtr addpathStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_pFrmConfigResource.GetResourceAddPath());
					sbyte *pAddpathStr = (sbyte*)addpathStrPtr.ToPointer();

					// add to demo
					if( Module.ZALRABEX_Res_AddDemoResource( pClsStr, pNameStr, pFileStr, pAddpathStr ) == bSucceeded )
					{
						// configure resource tree as needed
						int i = 0;
						// The new node goes under every top-level node whose text equals the class
						// name, tagged 1 so that TreeResConfig_MouseDown treats it as a resource
						// rather than a class section.
						if( 0 < TreeResConfig.Nodes.Count )
						{
							do{
								if( String.Compare( TreeResConfig.Nodes[ i ].Text, new string(pClsStr) ) == 0 )
								{
									TreeNode node2insert = new TreeNode( m_pFrmConfigResource.GetResourceName() );
									node2insert.Tag = 1;
									TreeResConfig.Nodes[ i ].Nodes.Add( node2insert );
								}
								i++;
							}while( i < TreeResConfig.Nodes.Count );
						}

						// check if dlg is currently showing a resource of the same class, refresh it
						if( this.m_pDlgEditResource.Visible && String.Compare( this.m_pDlgEditResource.GetResourceClassName(), new string(pClsStr) ) == 0 )
						{
							this.m_pDlgEditResource.AddResource( new string(pNameStr) );
						}
						
					}

					// release strings
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pNameStr ) );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFileStr ) );
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pAddpathStr ) );
				}

				// release class string
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pClsStr ) );
			}

			UpdateEditor( -1.0f, -1 );
		}

		private void TreeResConfig_MouseDown(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				// A right click selects the node under the pointer, which is null over empty
				// space. Nodes whose Tag converts to 1 get ContextMenuResources. Anything else
				// gets the add menu, including a null node or a null Tag, which converts to 0.
				TreeNode node = this.TreeResConfig.GetNodeAt( e.X, e.Y );
				bool bSection = true; // assume
				if( node != null && Convert.ToInt32( node.Tag ) == 1 )
				{
					bSection = false; // it is a resource
				}
				TreeResConfig.SelectedNode = node;
				if( bSection )
				{
					// try to create a class instance in the demo
					Point ptScreen = new Point( e.X, e.Y );

					this.ContextMenuResourcesAdd.Show( this.TreeResConfig, ptScreen );				
				}
				else
				{
					// it is a resource
					Point ptScreen = new Point( e.X, e.Y );
					
					// display resource menu
					ContextMenuResources.Show( TreeResConfig, ptScreen );
				}
			}
		}

		private string BuildUniqueFXName(string pStrName)
		{
			string pStrRet;
			unsafe
			{
				// Tries the suffixes " #1", " #2" and so on until the native lookup returns -1;
				// for "Blur" with "Blur #1" already present, the result is "Blur #2".
				bool bOk = false;
				int nNum = 1;
				do{
					pStrRet = pStrName + " #" + nNum.ToString();
					IntPtr strPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( pStrRet );
					sbyte *pStr = (sbyte*)strPtr.ToPointer();
					if( Module.ZALRABEX_FX_GetDemoFXIndexByName( pStr ) == -1 )
					{
						bOk = true;
					}
					System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStr ) );
					nNum++;
				}while( !bOk );
			}
			return pStrRet;
		}

		private void OnCreateEffect(Object sender, System.EventArgs e)
		{
			// The clicked menu text is the effect class. The instance is added under a unique
			// name, then looked up by that name, and gets its begin and end times converted from
			// the pixels in m_pNewTimeSlice, plus its layer; the timeline slice is added back
			// under the same name.
			string strFX;
			// get effect name
			IntPtr clsStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(((MenuItem)sender).Text);
			unsafe
			{
				sbyte *pEffectName = (sbyte*)clsStrPtr.ToPointer();

				// get instance string
				strFX = BuildUniqueFXName( new string( pEffectName ) );
				IntPtr nameStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strFX);
				sbyte *pFXName = (sbyte*)nameStrPtr.ToPointer();

				// Add to demo
				Module.ZALRABEX_FX_AddDemoFX( pEffectName, pFXName );

				// setup FX time, layer
				Module.ZALRABEX_FX_SetDemoFXParameters( Module.ZALRABEX_FX_GetDemoFXIndexByName( pFXName ), Timeline.PixelsToTime(m_pNewTimeSlice.nBegin), 
					Timeline.PixelsToTime(m_pNewTimeSlice.nEnd), m_pNewTimeSlice.nLayer );

				// new node slice
				Timeline.AddTimeSlice( strFX, m_pNewTimeSlice.nBegin, m_pNewTimeSlice.nEnd, m_pNewTimeSlice.nLayer, m_pNewTimeSlice.pData, true );

				// release strings
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pEffectName ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFXName ) );
			}
			// The parameter tree is rebuilt for the new instance and repainted before the full
			// redraw.
			ResetFXParamTree( strFX );
			this.TreeFXConfig.Update();
			UpdateEditor( -1.0f, -1 );
		}

		// Emitted from the Numerical editor dialog. Called by ColorEditor, CurveEditor and Timeline
		private void EditNumerical_OnConstantValueChanged(string pStrNewValue)
		{
			// Looks the variable up by name within m_strCurrentEffect, then writes the dialog
			// value after a round trip through MyStringToFloat and MyFloatToString, so "1.50"
			// becomes 1.5f and is written as "1.5".
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );
			IntPtr valStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( MyFloatToString( MyStringToFloat( m_pDlgEditNumerical.GetConstantValue() ) ) );
			unsafe
			{
				sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
				sbyte *pVar = (sbyte*)varStrPtr.ToPointer();
				sbyte *pStr = (sbyte*)valStrPtr.ToPointer();

				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX, pVar );
				Module.ZALRABEX_Var_SetFXVarValue( pFX, nVar, pStr );

				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStr ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Emitted from the String editor dialog. Called by ColorEditor, CurveEditor and Timeline
		private void EditString_OnStringChanged()
		{
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );
			// String values are sent inside double quotes, so the text abc is written as "abc".
			IntPtr valStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( "\"" + m_pDlgEditString.GetString() + "\"" );
			unsafe
			{
				sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
				sbyte *pVar = (sbyte*)varStrPtr.ToPointer();
				sbyte *pStr = (sbyte*)valStrPtr.ToPointer();

				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX, pVar );
				Module.ZALRABEX_Var_SetFXVarValue( pFX, nVar, pStr );

				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStr ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Emitted from the Combo editor dialog. Called by ColorEditor, CurveEditor and Timeline
		private void EditCombo_OnComboChanged()
		{
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );
			// The active combo option is quoted the same way as a string value.
			IntPtr valStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( "\"" + m_pDlgEditCombo.GetActiveOption() + "\"" );
			unsafe
			{
				sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
				sbyte *pVar = (sbyte*)varStrPtr.ToPointer();
				sbyte *pStr = (sbyte*)valStrPtr.ToPointer();

				int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX, pVar );
				Module.ZALRABEX_Var_SetFXVarValue( pFX, nVar, pStr );

				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStr ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Emitted from the Resource editor dialog. Called by ColorEditor, CurveEditor and Timeline
		private void EditResource_OnResourceChanged()
		{
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );
			// Unlike the other dialogs, this one uses the ZALRABEX_Res_* lookup and setter, and
			// the resource name is sent without quotes.
			IntPtr resStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_pDlgEditResource.GetActiveResource() );
			unsafe
			{
				sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
				sbyte *pVar = (sbyte*)varStrPtr.ToPointer();
				sbyte *pResStr = (sbyte*)resStrPtr.ToPointer();

				int nVar = Module.ZALRABEX_Res_GetFXResourceIndexByName( pFX, pVar );
				Module.ZALRABEX_Res_SetFXResourceValue( pFX, nVar, pResStr );

				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
				System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pResStr ) );
			}
			UpdateEditor( -1.0f, -1 );
		}

		// Color Editor pump
		private unsafe void ColorEditor_OnCurveEvaluation(float *pfValuesOut, int nValues, float fStartTime, float fEndTime)
		{
			// Passes the caller's buffer, value count and time range, unchanged, to
			// ZALRABEX_Var_EvaluateColorCurve for the current variable; only the two name copies
			// are allocated and freed here.
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );

			sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
			sbyte *pVar = (sbyte*)varStrPtr.ToPointer();

			int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX, pVar );

			Module.ZALRABEX_Var_EvaluateColorCurve( pFX, nVar, pfValuesOut, nValues, fStartTime, fEndTime );

			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
		}

		// Numerical Editor pump
		private unsafe void CurveEditor_OnCurveEvaluation(float *pfFinalValuesOut, float *pfCurveValuesOut, float *pfFunctionValuesOut, int nValues, float fStartTime, float fEndTime)
		{
			// Works like the color pump but hands over three caller buffers, and also passes the
			// function and operation strings from the curve editor's current variable info.
			IntPtr fxStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentEffect );
			IntPtr varStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( m_strCurrentVar );

			sbyte *pFX = (sbyte*)fxStrPtr.ToPointer();
			sbyte *pVar = (sbyte*)varStrPtr.ToPointer();

			int nVar = Module.ZALRABEX_Var_GetFXVarIndexByName( pFX, pVar );

			IntPtr funcStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( this.CurveEditor.GetVarInfo().m_strFunction );
			sbyte *pStrFunc = (sbyte*)funcStrPtr.ToPointer();

			IntPtr opStrPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi( this.CurveEditor.GetVarInfo().m_strOperation );
			sbyte *pStrOp = (sbyte*)opStrPtr.ToPointer();

			Module.ZALRABEX_Var_EvaluateNumericCurve( pFX, nVar, pfFinalValuesOut, pfCurveValuesOut, pfFunctionValuesOut, nValues, fStartTime, fEndTime, pStrFunc, pStrOp );

			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pFX ) );
			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pVar ) );
			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStrFunc ) );
			System.Runtime.InteropServices.Marshal.FreeHGlobal( new IntPtr( pStrOp ) );
		}

		private void PanelFXConfigContainer_Resize(object sender, System.EventArgs e)
		{

		}

		// Two splitters, check limits
		private void SplitterTopRight_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// When the resource panel has become narrower than the left splitter's MinExtra, the
			// left splitter moves to the container width minus MinExtra; a 500 pixel container
			// with a MinExtra of 100 gives 400.
			if( this.PanelResContainer.Width < this.SplitterTopLeft.MinExtra )
			{
				this.SplitterTopLeft.SplitPosition = this.PanelTopLeftContainer.Width - this.SplitterTopLeft.MinExtra;
			}
		}

		// Clear status bar when tabbed
		private void TabBottom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The layer/time panel is blanked whenever another bottom tab is selected.
			statusBarLayerTime.Text = "";
		}
		#endregion Methods
	}
};
