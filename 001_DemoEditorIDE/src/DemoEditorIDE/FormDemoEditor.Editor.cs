/*
 * Connects a Windows Forms demo editor to a native engine whose functions are called through
 * Module. The constructor sets things up in a fixed order: the form's controls, the configuration,
 * the rendering context on the render panel, and then the effect and resource catalogues that the
 * engine reports. Strings go to the engine through CAnsiString and come back through
 * GetEngineString's two-call length protocol. Playback state lives in the engine timer and in
 * m_fStartTime, and toolPlayback_ButtonClick is the one dispatcher that shortcuts, closing and
 * opening reuse. Most handlers end with UpdateEditor, and the configuration is written to the temp
 * folder when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DemoEditorControls;

namespace DemoEditorIDE
{
	public partial class FormDemoEditor
	{
		// The editor configuration lives in this file of the user's temp folder
		private const string EDITOR_CONFIG_FILE = "DemoEditorIDE.cfg";

		/// <summary>
		/// InitializeComponent must come first, because the rendering context needs PanelRender's
		/// window handle. The engine is initialised before the context is created, and the menus
		/// are built from the engine's counts only after that.
		/// </summary>
		public FormDemoEditor()
		{
			InitializeComponent();
			InitializeEditingDialogs();

			// Defaults first, so that a missing or short configuration file leaves them in place
			SetDefaultEditorConfig();
			ReadEditorConfig( EDITOR_CONFIG_FILE );

			// The time views share the timeline's title column width, so that their time axes line up
			this.TimeGuide.LeftMargin = this.Timeline.Area1Width;
			// Area1Width is read once here, so the margins stay in line only while the timeline
			// keeps that width.
			this.CurveEditor.LeftMargin = this.Timeline.Area1Width;
			this.ColorEditor.LeftMargin = this.Timeline.Area1Width;

			// Engine and rendering context on the render panel
			Module.ZALRABEX_Dll_InitSystem( false );
			// Only the constructor creates the context, and it reads m_bMultisampling from the
			// configuration at this point.
			Module.ZALRABEX_RC_Create( this.PanelRender.Handle.ToInt32(), m_bMultisampling );
			SetDeviceAspect( m_strDeviceAspect );
			// An FBO size is sent only when the option is on and the engine reports support; the
			// settings handler repeats the same check.
			if( m_bUseFBO && Module.ZALRABEX_RC_FBOSupported() )
				Module.ZALRABEX_RC_UseFBO( m_nFBOWidth, m_nFBOHeight );
			SetSnap( m_bSnap );

			BuildEffectsMenu();
			BuildResourceClasses();

			// Start with an empty demo
			CloseDemo();
		}

		#region Native strings
		// Holds an ANSI copy of a string for the engine; disposing frees it
		private unsafe sealed class CAnsiString : IDisposable
		{
			/// <summary>
			/// Points at unmanaged memory that the system ANSI code page conversion fills; the
			/// pointer is valid only until Dispose, so callers keep it inside a using block.
			/// </summary>
			public readonly sbyte* p;
			public CAnsiString(string str)
			{
				p = (sbyte*)Marshal.StringToHGlobalAnsi( str ).ToPointer();
			}
			public void Dispose()
			{
				// There is no finalizer, so the memory is released only when Dispose runs.
				Marshal.FreeHGlobal( new IntPtr( p ) );
			}
		}

		/// <summary>
		/// Called with null, it returns the string's length; called with a buffer, it fills that
		/// buffer.
		/// </summary>
		private unsafe delegate int NativeStringGetter(sbyte* pszOut);

		// Engine getters give the length for a null buffer, then fill a buffer of length + 1
		private unsafe string GetEngineString(NativeStringGetter pGetter)
		{
			// For example, a name of 5 characters returns 5 here, a buffer of 6 bytes is
			// allocated, and the second call writes the 5 characters and the terminator.
			int nLength = pGetter( null );
			// A zero or negative length yields an empty string and allocates nothing.
			if( nLength <= 0 )
				return "";
			IntPtr ptr = Marshal.AllocHGlobal( nLength + 1 );
			sbyte* pStr = (sbyte*)ptr.ToPointer();
			pGetter( pStr );
			// Reads up to the first zero byte, so this relies on the getter writing its terminator
			// inside the length + 1 bytes.
			string str = new string( pStr );
			Marshal.FreeHGlobal( ptr );
			return str;
		}
		#endregion Native strings

		#region Configuration
		// Writes the editor configuration, line by line in the order ReadEditorConfig reads it
		private bool WriteEditorConfig(string pStrConfigFile)
		{
			// CreateText replaces any earlier file. GetTempPath ends with a separator, so plain
			// concatenation gives a valid path.
			System.IO.StreamWriter file = System.IO.File.CreateText( System.IO.Path.GetTempPath() + pStrConfigFile );
			// WriteLine's default formatting writes booleans as True or False and numbers in the
			// current culture. ReadEditorConfig has to parse exactly these forms.
			file.WriteLine( this.WindowState == FormWindowState.Maximized );
			file.WriteLine( this.Width );
			file.WriteLine( this.Height );
			file.WriteLine( this.PanelTop.Height );
			file.WriteLine( this.PanelResContainer.Width );
			file.WriteLine( this.PanelFXConfigContainer.Width );
			file.WriteLine( this.PanelRenderContainer.Width );
			file.WriteLine( this.m_strDeviceAspect );
			file.WriteLine( this.m_bSnap );
			file.WriteLine( this.m_bHoldFXLayer );
			file.WriteLine( this.m_bMultisampling );
			file.WriteLine( this.m_nAVIFramerate );
			// The layer count is taken from the timeline because no field holds it; the settings
			// handler writes it back there.
			file.WriteLine( this.Timeline.LayerCount );
			file.WriteLine( this.m_bUseFBO );
			file.WriteLine( this.m_nFBOWidth );
			file.WriteLine( this.m_nFBOHeight );
			file.Close();
			// Returns true whenever it finishes, and any I/O exception goes to the caller.
			return true;
		}

		// Snap to grid works on every time view
		private void SetSnap(bool bSnap)
		{
			// Five pixels when snapping is on, zero when it is off. OnNotifyWindowsMessage also
			// uses this value as the Alt+arrow step, with a minimum of 1.
			int nSnapPixels = bSnap ? 5 : 0;
			this.TimeGuide.SetPixelSnap( nSnapPixels );
			this.Timeline.SetPixelSnap( nSnapPixels );
			this.CurveEditor.SetPixelSnap( nSnapPixels );
			this.ColorEditor.SetPixelSnap( nSnapPixels );
		}

		private void menuOptionsEnvironmentSettings_Click(object sender, System.EventArgs e)
		{
			// The dialog is given the current values, together with whether the engine supports
			// FBOs at all.
			m_pFrmEnvironmentSettings.Init( m_bSnap, m_bHoldFXLayer, this.Timeline.LayerCount, m_nAVIFramerate, m_bMultisampling,
				m_strDeviceAspect, Module.ZALRABEX_RC_FBOSupported(), m_bUseFBO, m_nFBOWidth, m_nFBOHeight );
			// Cancel leaves every setting and field as it was.
			if( m_pFrmEnvironmentSettings.ShowDialog() != DialogResult.OK )
				return;

			bool bSnap, bHoldFXLayer, bMultisampling, bUseFBO;
			int nLayerCount, nAVIFramerate, nFBOWidth, nFBOHeight;
			unsafe
			{
				// The dialog writes its results through pointers to these locals. Stack locals do
				// not move, so their addresses can be taken without pinning.
				m_pFrmEnvironmentSettings.GetSettings( &bSnap, &bHoldFXLayer, &nLayerCount, &nAVIFramerate, &bMultisampling, &bUseFBO, &nFBOWidth, &nFBOHeight );
			}
			m_bSnap = bSnap;
			m_bHoldFXLayer = bHoldFXLayer;
			m_nAVIFramerate = nAVIFramerate;
			m_bMultisampling = bMultisampling;
			// The aspect ratio comes back as a string through its own call, not through the
			// pointers.
			m_strDeviceAspect = m_pFrmEnvironmentSettings.GetAspectRatio();
			m_bUseFBO = bUseFBO;
			m_nFBOWidth = nFBOWidth;
			m_nFBOHeight = nFBOHeight;
			this.Timeline.LayerCount = nLayerCount;

			// Multisampling is taken by the rendering context only when it is created, at the next start
			SetSnap( m_bSnap );
			SetDeviceAspect( m_strDeviceAspect );
			if( m_bUseFBO && Module.ZALRABEX_RC_FBOSupported() )
				Module.ZALRABEX_RC_UseFBO( m_nFBOWidth, m_nFBOHeight );
			// A flags value of -1 has every bit set, so every redraw flag is included.
			UpdateEditor( -1.0f, -1 );
		}

		// Deletes the configuration file, and the editor goes back to its defaults
		private void menuOptionsResetConfig_Click(object sender, System.EventArgs e)
		{
			// The path is built exactly as in WriteEditorConfig, so the same file is removed.
			string pStrConfigFilePath = System.IO.Path.GetTempPath() + EDITOR_CONFIG_FILE;
			if( System.IO.File.Exists( pStrConfigFilePath ) )
				System.IO.File.Delete( pStrConfigFilePath );
			// The file comes back on the next close, written from these defaults and any later
			// changes.
			SetDefaultEditorConfig();
			SetSnap( m_bSnap );
			SetDeviceAspect( m_strDeviceAspect );
			UpdateEditor( -1.0f, -1 );
		}

		private void FormDemoEditor_Closing(object sender, CancelEventArgs e)
		{
			// Playback is stopped before the save prompt, so the timer and sound are halted while
			// the user decides.
			toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolStop ) );
			// When the prompt is cancelled, the form stays open and the configuration is not
			// written.
			if( !AskSaveDemo() )
			{
				e.Cancel = true;
				return;
			}
			WriteEditorConfig( EDITOR_CONFIG_FILE );
		}
		#endregion Configuration

		#region Catalogue
		// Effect classes in a menu per group, both sorted by name
		private unsafe void BuildEffectsMenu()
		{
			// Groups are created the first time their name appears. For example, effects A in X, B
			// in Y and C in X give group X holding A and C, and group Y holding B.
			System.Collections.ArrayList pGroups = new System.Collections.ArrayList();
			int nCount = Module.ZALRABEX_FX_GetSystemFXCount();
			for( int i = 0; i < nCount; i++ )
			{
				// The lambda captures the loop variable, which is safe only because
				// GetEngineString calls it at once, inside this iteration.
				string strGroup = GetEngineString( p => Module.ZALRABEX_FX_GetSystemFXGroup( i, p ) );
				MenuItem pGroup = null;
				foreach( MenuItem pItem in pGroups )
				{
					// A group is added only when none matches, so at most one item has this text.
					if( pItem.Text == strGroup )
						pGroup = pItem;
				}
				if( pGroup == null )
				{
					pGroup = new MenuItem( strGroup );
					pGroups.Add( pGroup );
				}
				// Every effect item shares OnCreateEffect, so the clicked item has to identify the
				// effect on its own.
				pGroup.MenuItems.Add( new MenuItem( GetEngineString( p => Module.ZALRABEX_FX_GetSystemFXName( i, p ) ), new EventHandler( OnCreateEffect ) ) );
			}
			pGroups.Sort( new CMenuComparer() );
			foreach( MenuItem pGroup in pGroups )
			{
				// A menu item collection cannot be sorted in place, so its items are copied out,
				// sorted and put back.
				MenuItem[] pItems = new MenuItem[ pGroup.MenuItems.Count ];
				pGroup.MenuItems.CopyTo( pItems, 0 );
				Array.Sort( pItems, new CMenuComparer() );
				pGroup.MenuItems.Clear();
				pGroup.MenuItems.AddRange( pItems );
				this.MenuEffects.MenuItems.Add( pGroup );
			}
		}

		// Resource classes: the add-resource menu and the top nodes of the resource tree
		private unsafe void BuildResourceClasses()
		{
			// Each class gets a menu item and a top tree node in the same engine order. OpenDemo
			// later finds these nodes by their text.
			int nCount = Module.ZALRABEX_Res_GetSystemResourceCount();
			for( int i = 0; i < nCount; i++ )
			{
				string strClass = GetEngineString( p => Module.ZALRABEX_Res_GetSystemResName( i, p ) );
				this.MenuResources.MenuItems.Add( new MenuItem( strClass, new EventHandler( OnAddResource ) ) );
				this.TreeResConfig.Nodes.Add( new TreeNode( strClass ) );
			}
		}

		private void menuResAddResource_Click(object sender, System.EventArgs e)
		{
			// From the menu, the list appears at the tree's top-left corner.
			this.MenuResources.Show( this.TreeResConfig, new Point( 0, 0 ) );
		}

		private void menuContextAddResourceAdd_Click(object sender, System.EventArgs e)
		{
			// From the context menu, it appears under the mouse, converted to tree coordinates.
			this.MenuResources.Show( this.TreeResConfig, this.TreeResConfig.PointToClient( Control.MousePosition ) );
		}

		private void menuContextResourcesRemove_Click(object sender, System.EventArgs e)
		{
			// The selection has to be a resource node: its text is the resource name and its
			// parent's text is the class.
			TreeNode pNode = this.TreeResConfig.SelectedNode;
			using( CAnsiString pName = new CAnsiString( pNode.Text ) )
			{
				unsafe
				{
					// The engine removes the resource first. If it refuses, the tree and the
					// dialog are left as they were.
					if( !Module.ZALRABEX_Res_RemoveDemoResource( Module.ZALRABEX_Res_GetDemoResourceIndexByName( pName.p ), true ) )
						return;
				}
			}
			// An open resource dialog of the same class loses it too; it is hidden meanwhile, so that the
			// selection Mono moves or clears with the item sets nothing
			if( this.m_pDlgEditResource.Visible && String.Compare( this.m_pDlgEditResource.GetResourceClassName(), pNode.Parent.Text ) == 0 )
			{
				this.m_pDlgEditResource.Visible = false;
				this.m_pDlgEditResource.RemoveResource( pNode.Text );
				this.m_pDlgEditResource.Visible = true;
			}
			// Its class node takes the selection: Mono would select a neighbour, or none for an only
			// child, and a later mouse move over the tree would then read the missing node
			this.TreeResConfig.SelectedNode = pNode.Parent;
			// Removed only after its parent has taken the selection.
			pNode.Remove();
			UpdateEditor( -1.0f, -1 );
		}
		#endregion Catalogue

		#region Files
		// True when the current demo may be dropped: saved, not wanted, or empty
		private bool AskSaveDemo()
		{
			// An empty demo has nothing to lose, so no prompt appears.
			if( Module.ZALRABEX_FX_GetDemoFXCount() == 0 && Module.ZALRABEX_Res_GetDemoResourceCount() == 0 )
				return true;

			DialogResult result = MessageBox.Show( this, "Save the current demo?", "Demo Editor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
			if( result == DialogResult.Cancel )
				return false;
			if( result == DialogResult.No )
				return true;
			// With no file name yet, Save As runs, and cancelling its file dialog returns false,
			// which also cancels the drop.
			if( this.m_strCurrentDemoFile.Length == 0 )
				return SaveDemoAs();
			menuFileSave_Click( this, EventArgs.Empty );
			return true;
		}

		private bool SaveDemoAs()
		{
			if( this.saveDemoFileDialog.ShowDialog() != DialogResult.OK )
				return false;
			// The name is stored and Save enabled before saving, because menuFileSave_Click is
			// what writes to this file name.
			this.m_strCurrentDemoFile = this.saveDemoFileDialog.FileName;
			this.menuFileSave.Enabled = true;
			menuFileSave_Click( this, EventArgs.Empty );
			return true;
		}

		private void menuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveDemoAs();
		}

		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			// Playback is stopped before the prompt and before the new demo replaces the old one.
			toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolStop ) );
			if( AskSaveDemo() && this.openDemoFileDialog.ShowDialog() == DialogResult.OK )
				OpenDemo( this.openDemoFileDialog.FileName );
		}

		// Loads a demo script and shows its effects, resources, hidden layers and length
		private unsafe bool OpenDemo(string pStrFile)
		{
			// The editor is cleared first, so after a failed load it is left empty.
			CloseDemo();
			using( CAnsiString pFile = new CAnsiString( pStrFile ) )
			{
				if( !Module.ZALRABEX_Demo_Load( pFile.p ) )
				{
					MessageBox.Show( this, "Could not open " + pStrFile, "Demo Editor", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return false;
				}
			}
			this.m_strCurrentDemoFile = pStrFile;
			this.menuFileSave.Enabled = true;

			float fLength, fViewpX, fViewpY, fViewpWidth, fViewpHeight;
			int nWinWidth, nWinHeight;
			bool bFullscreen;
			// The call fills every parameter, but only the length is used here.
			Module.ZALRABEX_Demo_GetParameters( &fLength, &nWinWidth, &nWinHeight, &bFullscreen, &fViewpX, &fViewpY, &fViewpWidth, &fViewpHeight );
			SetDemoLength( fLength );

			int nCount = Module.ZALRABEX_FX_GetDemoFXCount();
			for( int i = 0; i < nCount; i++ )
			{
				float fBegin, fEnd;
				int nLayer;
				Module.ZALRABEX_FX_GetDemoFXParameters( i, &fBegin, &fEnd, &nLayer );
				// Begin and end seconds become pixels at the current zoom level.
				this.Timeline.AddTimeSlice( GetEngineString( p => Module.ZALRABEX_FX_GetDemoFXName( i, p ) ),
					this.Timeline.TimeToPixels( fBegin ), this.Timeline.TimeToPixels( fEnd ), nLayer, null, false );
			}

			nCount = Module.ZALRABEX_Res_GetDemoResourceCount();
			for( int i = 0; i < nCount; i++ )
			{
				string strClass = GetEngineString( p => Module.ZALRABEX_Res_GetDemoResourceClassName( i, p ) );
				// A resource goes under each class node whose text matches, and under none if no
				// class matches.
				foreach( TreeNode pClassNode in this.TreeResConfig.Nodes )
				{
					if( String.Compare( pClassNode.Text, strClass ) == 0 )
					{
						TreeNode pNode = new TreeNode( GetEngineString( p => Module.ZALRABEX_Res_GetDemoResourceName( i, p ) ) );
						pNode.Tag = 1;
						pClassNode.Nodes.Add( pNode );
					}
				}
			}

			nCount = Module.ZALRABEX_Demo_GetHiddenLayerCount();
			for( int i = 0; i < nCount; i++ )
				this.Timeline.SetLayerShowState( Module.ZALRABEX_Demo_GetHiddenLayer( i ), false );

			// The time guides start at zero after a load.
			UpdateEditor( 0.0f, -1 );
			return true;
		}

		// The demo length reaches every time view
		private void SetDemoLength(float fLength)
		{
			this.TimeGuide.SetTimeLength( fLength );
			this.Timeline.SetTimeLength( fLength );
			this.CurveEditor.SetTimeLength( fLength );
			this.ColorEditor.SetTimeLength( fLength );
			// A scroll step of a tenth of a second
			this.TimeGuide.SetScrollLimits( 0, (int)(fLength * 10.0f) );
		}

		private void menuDemoSettings_Click(object sender, System.EventArgs e)
		{
			// The current parameters and soundtrack are read from the engine, changed in the
			// dialog and written back. Cancel returns before anything is sent.
			float fLength, fViewpX, fViewpY, fViewpWidth, fViewpHeight;
			int nWinWidth, nWinHeight;
			bool bFullscreen;
			unsafe
			{
				Module.ZALRABEX_Demo_GetParameters( &fLength, &nWinWidth, &nWinHeight, &bFullscreen, &fViewpX, &fViewpY, &fViewpWidth, &fViewpHeight );
				m_pFrmDemoSettings.Init( fLength, nWinWidth, nWinHeight, bFullscreen, fViewpX, fViewpY, fViewpWidth, fViewpHeight,
					GetEngineString( p => Module.ZALRABEX_Demo_GetSoundtrack( p ) ) );
				if( m_pFrmDemoSettings.ShowDialog() != DialogResult.OK )
					return;
				m_pFrmDemoSettings.GetSettings( &fLength, &nWinWidth, &nWinHeight, &bFullscreen, &fViewpX, &fViewpY, &fViewpWidth, &fViewpHeight );
				// The fullscreen flag is read as a bool but sent to the engine as 1 or 0.
				Module.ZALRABEX_Demo_SetParameters( fLength, nWinWidth, nWinHeight, bFullscreen ? 1 : 0, fViewpX, fViewpY, fViewpWidth, fViewpHeight );
				using( CAnsiString pSoundtrack = new CAnsiString( m_pFrmDemoSettings.GetSoundtrack() ) )
				{
					Module.ZALRABEX_Demo_SetSoundtrack( pSoundtrack.p );
				}
			}
			SetDemoLength( fLength );
			UpdateEditor( -1.0f, -1 );
		}
		#endregion Files

		#region Playback
		// The playback position: the stored start time while stopped, otherwise the timer's clock
		private float GetPlaybackTime()
		{
			// A paused timer does not count as stopped, so the timer's seconds are returned while
			// paused.
			if( Module.ZALRABEX_Timer_IsStopped() )
				return m_fStartTime;
			return Module.ZALRABEX_Timer_Seconds();
		}

		private void SetTimeVerticalGuides(float fTime)
		{
			this.TimeGuide.SetTimeVerticalGuide( fTime );
			this.Timeline.SetTimeVerticalGuide( fTime );
			this.CurveEditor.SetTimeVerticalGuide( fTime );
			this.ColorEditor.SetTimeVerticalGuide( fTime );
		}

		/// <summary>
		/// The same zoom level goes to all four views.
		/// </summary>
		private void SetZoomLevel(int nZoomLevel)
		{
			this.TimeGuide.ZoomLevel = nZoomLevel;
			this.Timeline.ZoomLevel = nZoomLevel;
			this.CurveEditor.ZoomLevel = nZoomLevel;
			this.ColorEditor.ZoomLevel = nZoomLevel;
			// The other views follow the time guide's new scroll offset
			TimeGuide_OnTimeOffsetChange( 0, 0, 0 );
		}

		private unsafe void toolPlayback_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			float fTime;
			// Stop rewinds, so the next Play starts from zero.
			if( e.Button == toolStop )
			{
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Sound_Stop();
				m_bResumeOnReleaseDrag = false;
				m_fStartTime = 0.0f;
				fTime = 0.0f;
			}
			else if( e.Button == toolPlay )
			{
				// Play toggles: running pauses, paused resumes, and otherwise a new run starts
				// from m_fStartTime with the sound moved to the same point.
				if( Module.ZALRABEX_Timer_IsTiming() )
				{
					Module.ZALRABEX_Timer_Pause();
					Module.ZALRABEX_Sound_Pause();
				}
				else if( Module.ZALRABEX_Timer_IsPaused() )
				{
					Module.ZALRABEX_Timer_Resume();
					Module.ZALRABEX_Sound_Resume();
				}
				else
				{
					Module.ZALRABEX_Timer_Start( m_fStartTime );
					Module.ZALRABEX_Sound_SetPlayPos( m_fStartTime );
					Module.ZALRABEX_Sound_Play();
				}
				fTime = GetPlaybackTime();
			}
			else if( e.Button == toolPlayCheckpoint )
			{
				// Restarts from the checkpoint even while playing, by stopping the timer and
				// starting it again.
				fTime = this.TimeGuide.GetCheckpoint();
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Timer_Start( fTime );
				Module.ZALRABEX_Sound_SetPlayPos( fTime );
				Module.ZALRABEX_Sound_Play();
			}
			else if( e.Button == toolRecAVI )
			{
				// Recording first stops playback by calling this handler with Stop.
				toolPlayback_ButtonClick( sender, new ToolBarButtonClickEventArgs( toolStop ) );
				SaveFileDialog pDlg = new SaveFileDialog();
				pDlg.Filter = "AVI files (*.avi)|*.avi";
				pDlg.DefaultExt = "avi";
				if( pDlg.ShowDialog() == DialogResult.OK )
				{
					using( CAnsiString pFile = new CAnsiString( pDlg.FileName ) )
					{
						// Renders the whole demo from time zero into the chosen file, at the
						// container's client size and the configured framerate.
						Module.ZALRABEX_Demo_FullRender( this.PanelRenderContainer.Handle.ToInt32(), this.PanelRenderContainer.ClientSize.Width,
							this.PanelRenderContainer.ClientSize.Height, 0.0f, pFile.p, m_nAVIFramerate );
					}
				}
				pDlg.Dispose();
				// Returns here, so the play button, the guides and the editor are not updated
				// after recording.
				return;
			}
			else
			{
				// Zoom, checkpoint and mark act at the current playback position.
				fTime = GetPlaybackTime();
				if( e.Button == toolZoomIn )
					SetZoomLevel( this.TimeGuide.ZoomLevel + 1 );
				else if( e.Button == toolZoomOut )
					SetZoomLevel( this.TimeGuide.ZoomLevel - 1 );
				else if( e.Button == toolSetCheckpoint )
				{
					this.TimeGuide.SetCheckpoint( fTime );
					this.Timeline.SetCheckpoint( fTime );
					this.CurveEditor.SetCheckpoint( fTime );
					this.ColorEditor.SetCheckpoint( fTime );
				}
				else if( e.Button == toolAddMark )
				{
					this.TimeGuide.AddTimeMark( fTime );
					this.Timeline.AddTimeMark( fTime );
					this.CurveEditor.AddTimeMark( fTime );
					this.ColorEditor.AddTimeMark( fTime );
				}
			}
			// Runs after every case except recording, so the play button always matches the timer.
			this.toolPlay.Pushed = Module.ZALRABEX_Timer_IsTiming();
			SetTimeVerticalGuides( fTime );
			UpdateEditor( fTime, -1 );
		}

		// Runs while the application is idle: playback moves the time guides and stops at the demo's end
		public void OnIdleIteration()
		{
			if( !Module.ZALRABEX_Timer_IsTiming() )
			{
				// Nothing moves while stopped or paused
				System.Threading.Thread.Sleep( 1 );
				// Sleeping 1 ms stops repeated idle calls from spinning while nothing plays.
				return;
			}
			float fTime = Module.ZALRABEX_Timer_Seconds();
			// At the end, time is clamped to the length and playback stops with m_fStartTime at
			// the end. Play from there starts at the end and stops again on the next idle pass,
			// and Stop rewinds to zero.
			if( fTime >= this.Timeline.GetTimeLength() )
			{
				fTime = this.Timeline.GetTimeLength();
				Module.ZALRABEX_Timer_Stop();
				Module.ZALRABEX_Sound_Stop();
				m_fStartTime = fTime;
				this.toolPlay.Pushed = false;
			}
			SetTimeVerticalGuides( fTime );
			UpdateEditor( fTime, -1 );
		}

		// Keyboard shortcuts, while the playback or editor controls have the focus; true consumes the message
		public bool OnNotifyWindowsMessage(ref Message m)
		{
			const int WM_KEYDOWN = 0x0100;
			const int WM_SYSKEYDOWN = 0x0104;
			// Windows sends Alt combinations as WM_SYSKEYDOWN, which is why both messages are
			// checked.
			if( ( m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN ) || !ExistsFocusForShortcuts() )
				return false;

			// Masking with KeyCode drops the modifier bits from the key value.
			Keys nKey = (Keys)( m.WParam.ToInt32() & (int)Keys.KeyCode );
			// Modifiers are compared with ==, so only exact combinations match. For example,
			// Ctrl+Shift+Left matches neither Control nor Alt nor Shift, and steps back by 0.1 s.
			Keys nModifiers = Control.ModifierKeys;
			// The snap width, or 1 pixel when snapping is off.
			int nStep = Math.Max( this.Timeline.GetPixelSnap(), 1 );
			switch( nKey )
			{
				case Keys.Space:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolPlay ) );
					break;
				case Keys.Back:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolStop ) );
					break;
				case Keys.P:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolPlayCheckpoint ) );
					break;
				case Keys.C:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolSetCheckpoint ) );
					break;
				case Keys.M:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolAddMark ) );
					break;
				case Keys.Add:
				case Keys.Oemplus:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolZoomIn ) );
					break;
				case Keys.Subtract:
				case Keys.OemMinus:
					toolPlayback_ButtonClick( this, new ToolBarButtonClickEventArgs( toolZoomOut ) );
					break;
				case Keys.PageUp:
					this.TimeGuide.ScrollHorizontal( -1.0f );
					break;
				case Keys.PageDown:
					this.TimeGuide.ScrollHorizontal( 1.0f );
					break;
				case Keys.Left:
				case Keys.Right:
					int nSign = ( nKey == Keys.Left ) ? -1 : 1;
					if( nModifiers == Keys.Control )
					{
						if( nSign < 0 )
							this.Timeline.SelectNextSliceLeft();
						else
							this.Timeline.SelectNextSliceRight();
					}
					else if( nModifiers == Keys.Alt )
					{
						this.Timeline.MoveActiveTimeSlice( nSign * nStep, 0 );
						this.Timeline.Refresh();
					}
					else
						IncPlaybackTime( nSign * ( nModifiers == Keys.Shift ? 1.0f : 0.1f ) );
					break;
				case Keys.Up:
				case Keys.Down:
					int nDir = ( nKey == Keys.Up ) ? -1 : 1;
					if( nModifiers == Keys.Control )
					{
						if( nDir < 0 )
							this.Timeline.SelectNextSliceUp();
						else
							this.Timeline.SelectNextSliceDown();
					}
					else if( nModifiers == Keys.Alt )
					{
						this.Timeline.MoveActiveTimeSlice( 0, nDir );
						this.Timeline.Refresh();
					}
					else
						this.Timeline.ScrollVertical( nDir * 0.25f );
					break;
				default:
					// Other keys return false, so the message is handled normally.
					return false;
			}
			return true;
		}
		#endregion Playback

		#region Timeline
		private void Timeline_OnTimeSliceSelChange(CustomTimeline.CTimeSliceNode pNode)
		{
			// With no slice selected, an empty name goes to the parameter tree.
			ResetFXParamTree( pNode == null ? "" : pNode.pStrName );
		}

		// Moves and resizes reach the engine, pixels turned into time
		private unsafe void Timeline_OnTimeSliceChange(CustomTimeline.CTimeSliceNode pOldNode, CustomTimeline.CTimeSliceNode pNewNode)
		{
			// Holding the layer keeps the old layer, so a drag can change only the slice's times.
			if( m_bHoldFXLayer )
				pNewNode.nLayer = pOldNode.nLayer;

			using( CAnsiString pName = new CAnsiString( pOldNode.pStrName ) )
			{
				// The effect is looked up by its old name, since the engine still holds that name.
				int nIndex = Module.ZALRABEX_FX_GetDemoFXIndexByName( pName.p );
				// A drag on the left edge scales from the new begin, a drag on the right edge
				// scales to the new end, and anything else moves begin, end and layer together.
				switch( this.Timeline.GetMovingSlicePickZone() )
				{
					case CustomTimeline.EPickZone.SLICE_LEFT:
						Module.ZALRABEX_FX_DemoFXLeftScale( nIndex, this.Timeline.PixelsToTime( pNewNode.nBegin ) );
						break;
					case CustomTimeline.EPickZone.SLICE_RIGHT:
						Module.ZALRABEX_FX_DemoFXRightScale( nIndex, this.Timeline.PixelsToTime( pNewNode.nEnd ) );
						break;
					default:
						Module.ZALRABEX_FX_SetDemoFXParameters( nIndex, this.Timeline.PixelsToTime( pNewNode.nBegin ),
							this.Timeline.PixelsToTime( pNewNode.nEnd ), pNewNode.nLayer );
						break;
				}
			}
			// The timeline redraws itself once the slice has taken the new values
			UpdateEditor( -1.0f, ~(int)ERedrawFlags.REDRAW_TIMELINE );
		}

		// Renames the active effect; the slice follows only when the engine takes the name
		private unsafe void menuContextEffectsRename_Click(object sender, System.EventArgs e)
		{
			// The dialog starts with the current effect name.
			m_pFrmRenameEffect.Init( m_strCurrentEffect );
			if( m_pFrmRenameEffect.ShowDialog() != DialogResult.OK )
				return;
			string strName = m_pFrmRenameEffect.GetEffectName();
			using( CAnsiString pOldName = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pNewName = new CAnsiString( strName ) )
			{
				// The index is looked up by the old name. If the engine refuses the new name, the
				// slice and parameter tree keep the old one.
				if( !Module.ZALRABEX_FX_DemoFXRename( Module.ZALRABEX_FX_GetDemoFXIndexByName( pOldName.p ), pNewName.p ) )
					return;
			}
			this.Timeline.RenameActiveTimeSlice( strName );
			ResetFXParamTree( strName );
			UpdateEditor( -1.0f, -1 );
		}

		private void menuContextEffectsDelete_Click(object sender, System.EventArgs e)
		{
			this.Timeline.DeleteActiveTimeSlice();
			UpdateEditor( -1.0f, -1 );
		}
		#endregion Timeline

		#region Edit
		// What Copy, Paste and Delete act on: the effect on the timeline tab, the edited variable's curve on the editor tabs
		private void menuEdit_Popup(object sender, System.EventArgs e)
		{
			// Tab 0 needs an effect with an active slice. The other tabs need an effect and an
			// edited variable.
			bool bEffect = m_strCurrentEffect.Length > 0;
			bool bActive = ( TabBottom.SelectedIndex == 0 ) ? ( bEffect && this.Timeline.GetActiveTimeSlice() != null ) : ( bEffect && m_strCurrentVar.Length > 0 );
			this.menuEditCopy.Enabled = bActive;
			this.menuEditDelete.Enabled = bActive;
			// Pasting an effect needs no selection, only a copy in the engine. Tab 1 pastes
			// numeric curves, and any later tab pastes colour curves.
			if( TabBottom.SelectedIndex == 0 )
				this.menuEditPaste.Enabled = Module.ZALRABEX_FX_DemoFXPasteAvailable();
			else if( TabBottom.SelectedIndex == 1 )
				this.menuEditPaste.Enabled = bActive && Module.ZALRABEX_Var_NumericVarPasteAvailable();
			else
				this.menuEditPaste.Enabled = bActive && Module.ZALRABEX_Var_ColorVarPasteAvailable();
		}

		private unsafe void menuEditCopy_Click(object sender, System.EventArgs e)
		{
			// Both strings are converted even on tab 0, where the variable name is not used.
			using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
			using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
			{
				if( TabBottom.SelectedIndex == 0 )
					Module.ZALRABEX_FX_DemoFXCopy( Module.ZALRABEX_FX_GetDemoFXIndexByName( pFX.p ) );
				else
					Module.ZALRABEX_Var_FXVarCopy( pFX.p, Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p ) );
			}
		}

		private unsafe void menuEditPaste_Click(object sender, System.EventArgs e)
		{
			if( TabBottom.SelectedIndex == 0 )
			{
				if( !Module.ZALRABEX_FX_DemoFXPasteAvailable() )
					return;
				float fBegin, fEnd;
				int nLayer;
				// Only the copied duration and layer are used. For example, a copy spanning 2.0 to
				// 5.5 s, pasted at 10.0 s, becomes a slice from 10.0 to 13.5 s.
				Module.ZALRABEX_FX_GetCopiedFXParameters( &fBegin, &fEnd, &nLayer );
				string strCopied = GetEngineString( p => Module.ZALRABEX_FX_GetCopiedFXName( p ) );

				// The copy is pasted at the current time on the copied layer, under a name of its own
				string strName;
				int nIndex;
				// The counter persists across pastes and keeps rising until the engine returns
				// index -1 for the name. For example, if "X copy 1" exists, the next try is "X
				// copy 2".
				do
				{
					m_nPastedFX++;
					strName = strCopied + " copy " + m_nPastedFX.ToString();
					using( CAnsiString pName = new CAnsiString( strName ) )
					{
						nIndex = Module.ZALRABEX_FX_GetDemoFXIndexByName( pName.p );
					}
				} while( nIndex != -1 );

				float fTime = GetPlaybackTime();
				using( CAnsiString pName = new CAnsiString( strName ) )
				{
					// If the engine refuses, no slice is added, but the counter has already
					// advanced.
					if( !Module.ZALRABEX_FX_DemoFXPaste( pName.p, fTime, nLayer ) )
						return;
				}
				this.Timeline.AddTimeSlice( strName, this.Timeline.TimeToPixels( fTime ), this.Timeline.TimeToPixels( fTime + fEnd - fBegin ), nLayer, null, true );
			}
			else
			{
				bool bAvailable = ( TabBottom.SelectedIndex == 1 ) ? Module.ZALRABEX_Var_NumericVarPasteAvailable() : Module.ZALRABEX_Var_ColorVarPasteAvailable();
				if( !bAvailable )
					return;
				using( CAnsiString pFX = new CAnsiString( m_strCurrentEffect ) )
				using( CAnsiString pVar = new CAnsiString( m_strCurrentVar ) )
				{
					if( !Module.ZALRABEX_Var_FXVarPaste( pFX.p, Module.ZALRABEX_Var_GetFXVarIndexByName( pFX.p, pVar.p ) ) )
						return;
				}
				// The editor shows the pasted curve
				if( TabBottom.SelectedIndex == 1 )
					OpenCurveEditor();
				else
					OpenColorEditor();
			}
			UpdateEditor( -1.0f, -1 );
		}

		private void menuEditDelete_Click(object sender, System.EventArgs e)
		{
			// Delete removes the effect on tab 0, resets the numeric curve on tab 1, and resets
			// the colour curve otherwise.
			if( TabBottom.SelectedIndex == 0 )
				menuContextEffectsDelete_Click( sender, e );
			else if( TabBottom.SelectedIndex == 1 )
				this.CurveEditor.ResetCurve();
			else
				ResetColorCurve();
		}
		#endregion Edit

		#region Status bar
		private unsafe void TimeGuide_MouseMove(object sender, MouseEventArgs e)
		{
			float fTime;
			// The time guide writes the time under the mouse through the pointer.
			this.TimeGuide.MapMousePos( e.X, e.Y, &fTime );
			statusBarLayerTime.Text = String.Format( "Time: {0:0.00} s", fTime );
		}

		private unsafe void Timeline_MouseMove(object sender, MouseEventArgs e)
		{
			int nPos, nLayer;
			// A position outside the layers returns false and clears the status text.
			if( !this.Timeline.MapMousePos( e.X, e.Y, &nPos, &nLayer, true ) )
			{
				statusBarLayerTime.Text = "";
				return;
			}
			ShowMouseTime( this.Timeline.PixelsToTime( nPos ), String.Format( "Layer {0}, ", nLayer ) );
		}

		private void CurveEditor_MouseMove(object sender, MouseEventArgs e)
		{
			// The left margin, which is the title column width set in the constructor, is
			// subtracted first, so x is measured from the start of the time axis.
			ShowMouseTime( this.CurveEditor.PixelsToTime( this.CurveEditor.WindowToPixels( e.X - this.CurveEditor.LeftMargin ) ), "" );
		}

		private void ColorEditor_MouseMove(object sender, MouseEventArgs e)
		{
			ShowMouseTime( this.ColorEditor.PixelsToTime( this.ColorEditor.WindowToPixels( e.X - this.ColorEditor.LeftMargin ) ), "" );
		}

		// The time under the mouse goes to the status bar and the time guide's mouse guide
		private void ShowMouseTime(float fTime, string pStrPrefix)
		{
			statusBarLayerTime.Text = pStrPrefix + String.Format( "Time: {0:0.00} s", fTime );
			this.TimeGuide.SetTimeMouseGuide( fTime );
			// Refresh repaints at once, so the mouse guide follows the pointer.
			this.TimeGuide.Refresh();
		}

		private unsafe void PanelRender_MouseMove(object sender, MouseEventArgs e)
		{
			float fX, fY;
			// The engine maps window coordinates into the viewport and returns false for a point
			// outside it, which blanks the status text.
			if( Module.ZALRABEX_Demo_WindowToNormalizedViewport( e.X, e.Y, &fX, &fY ) )
				statusBarCoords.Text = String.Format( "{0:0.000}, {1:0.000}", fX, fY );
			else
				statusBarCoords.Text = "";
		}
		#endregion Status bar
	}
}
