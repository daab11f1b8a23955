namespace DemoEditorIDE
{
	public partial class FormDemoEditor
	{
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		/// <remarks>
		/// ControlTimeguide and ControlTimeline are not created: they are unused duplicates of
		/// TimeGuide and Timeline and stay null. The method is unsafe only because the
		/// OnCurveEvaluation delegates of the curve and colour editors take float pointers.
		/// Docking: within each container the Fill control is added first and the outermost
		/// docked control last, because Windows Forms docks the controls in reverse order of
		/// their index in Controls.
		/// </remarks>
		private unsafe void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PanelTop = new System.Windows.Forms.Panel();
			this.PanelTopLeftContainer = new System.Windows.Forms.Panel();
			this.PanelFXConfigContainer = new System.Windows.Forms.Panel();
			this.TreeFXConfig = new System.Windows.Forms.TreeView();
			this.PanelFXParameters = new System.Windows.Forms.Panel();
			this.PanelFXConfigTitle = new System.Windows.Forms.Panel();
			this.LabelFXConfig = new System.Windows.Forms.Label();
			this.SplitterTopLeft = new System.Windows.Forms.Splitter();
			this.PanelResContainer = new System.Windows.Forms.Panel();
			this.TreeResConfig = new System.Windows.Forms.TreeView();
			this.PanelResConfigTitle = new System.Windows.Forms.Panel();
			this.LabelResConfig = new System.Windows.Forms.Label();
			this.SplitterTopRight = new System.Windows.Forms.Splitter();
			this.PanelRenderContainer = new System.Windows.Forms.Panel();
			this.PanelRender = new System.Windows.Forms.Panel();
			this.SplitterTopBottom = new System.Windows.Forms.Splitter();
			this.PanelBottom = new System.Windows.Forms.Panel();
			this.TabBottom = new System.Windows.Forms.TabControl();
			this.tabTimeline = new System.Windows.Forms.TabPage();
			this.Timeline = new DemoEditorControls.CustomTimeline();
			this.tabCurveeditor = new System.Windows.Forms.TabPage();
			this.CurveEditor = new DemoEditorControls.CustomCurveEditor();
			this.tabColorEditor = new System.Windows.Forms.TabPage();
			this.ColorEditor = new DemoEditorControls.CustomColorEditor();
			this.PanelMiddle = new System.Windows.Forms.Panel();
			this.TimeGuide = new DemoEditorControls.CustomTimeguide();
			this.PanelTimeGuideSpacing = new System.Windows.Forms.Panel();
			this.toolPlayback = new System.Windows.Forms.ToolBar();
			this.toolStop = new System.Windows.Forms.ToolBarButton();
			this.toolPlay = new System.Windows.Forms.ToolBarButton();
			this.toolPlayCheckpoint = new System.Windows.Forms.ToolBarButton();
			this.toolRecAVI = new System.Windows.Forms.ToolBarButton();
			this.toolZoomIn = new System.Windows.Forms.ToolBarButton();
			this.toolZoomOut = new System.Windows.Forms.ToolBarButton();
			this.toolSetCheckpoint = new System.Windows.Forms.ToolBarButton();
			this.toolAddMark = new System.Windows.Forms.ToolBarButton();
			this.ImageListToolBar = new System.Windows.Forms.ImageList(this.components);
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarHelp = new System.Windows.Forms.StatusBarPanel();
			this.statusBarLayerTime = new System.Windows.Forms.StatusBarPanel();
			this.statusBarCoords = new System.Windows.Forms.StatusBarPanel();
			this.MenuEditor = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuFileSave = new System.Windows.Forms.MenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuFileSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuFileClose = new System.Windows.Forms.MenuItem();
			this.menuFileSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuFileQuit = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuEditCopy = new System.Windows.Forms.MenuItem();
			this.menuEditPaste = new System.Windows.Forms.MenuItem();
			this.menuEditDelete = new System.Windows.Forms.MenuItem();
			this.menuEditSeparator = new System.Windows.Forms.MenuItem();
			this.menuEditRestoreTimelineFocus = new System.Windows.Forms.MenuItem();
			this.menuRes = new System.Windows.Forms.MenuItem();
			this.menuResAddResource = new System.Windows.Forms.MenuItem();
			this.menuResReloadAllResources = new System.Windows.Forms.MenuItem();
			this.menuDemo = new System.Windows.Forms.MenuItem();
			this.menuDemoRunPreview = new System.Windows.Forms.MenuItem();
			this.menuDemoRenderToAvi = new System.Windows.Forms.MenuItem();
			this.menuDemoReloadAllData = new System.Windows.Forms.MenuItem();
			this.menuDemoSettings = new System.Windows.Forms.MenuItem();
			this.menuDemoSeparator = new System.Windows.Forms.MenuItem();
			this.menuDemoRemoveAllTimeMarks = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuOptionsToggleAttachRenderWindow = new System.Windows.Forms.MenuItem();
			this.menuOptionsSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuOptionsEnvironmentSettings = new System.Windows.Forms.MenuItem();
			this.menuOptionsSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuOptionsAdjustWidth = new System.Windows.Forms.MenuItem();
			this.menuOptionsAdjustHeight = new System.Windows.Forms.MenuItem();
			this.menuOptionsSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuOptionsResetConfig = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuHelpShortcuts = new System.Windows.Forms.MenuItem();
			this.menuContextEffectsReload = new System.Windows.Forms.MenuItem();
			this.menuContextEffectsRename = new System.Windows.Forms.MenuItem();
			this.menuContextEffectsDelete = new System.Windows.Forms.MenuItem();
			this.menuContextResourcesReload = new System.Windows.Forms.MenuItem();
			this.menuContextResourcesProperties = new System.Windows.Forms.MenuItem();
			this.menuContextResourcesRemove = new System.Windows.Forms.MenuItem();
			this.menuContextAddResourceAdd = new System.Windows.Forms.MenuItem();
			// MenuResources and MenuEffects stay empty here; their items are added at run time.
			this.MenuResources = new System.Windows.Forms.ContextMenu();
			this.MenuEffects = new System.Windows.Forms.ContextMenu();
			this.ContextMenuEffects = new System.Windows.Forms.ContextMenu();
			this.ContextMenuResources = new System.Windows.Forms.ContextMenu();
			this.ContextMenuResourcesAdd = new System.Windows.Forms.ContextMenu();
			this.openDemoFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveDemoFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.PanelTop.SuspendLayout();
			this.PanelTopLeftContainer.SuspendLayout();
			this.PanelFXConfigContainer.SuspendLayout();
			this.PanelFXConfigTitle.SuspendLayout();
			this.PanelResContainer.SuspendLayout();
			this.PanelResConfigTitle.SuspendLayout();
			this.PanelRenderContainer.SuspendLayout();
			this.PanelBottom.SuspendLayout();
			this.TabBottom.SuspendLayout();
			this.tabTimeline.SuspendLayout();
			this.tabCurveeditor.SuspendLayout();
			this.tabColorEditor.SuspendLayout();
			this.PanelMiddle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarLayerTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCoords)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelTop
			// 
			this.PanelTop.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.PanelTopLeftContainer,
				this.SplitterTopRight,
				this.PanelRenderContainer});
			this.PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelTop.Location = new System.Drawing.Point(0, 0);
			this.PanelTop.Name = "PanelTop";
			this.PanelTop.Size = new System.Drawing.Size(800, 300);
			this.PanelTop.TabIndex = 0;
			// 
			// PanelTopLeftContainer
			// 
			this.PanelTopLeftContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.PanelResContainer,
				this.SplitterTopLeft,
				this.PanelFXConfigContainer});
			this.PanelTopLeftContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelTopLeftContainer.Location = new System.Drawing.Point(0, 0);
			this.PanelTopLeftContainer.Name = "PanelTopLeftContainer";
			this.PanelTopLeftContainer.Size = new System.Drawing.Size(397, 300);
			this.PanelTopLeftContainer.TabIndex = 0;
			// 
			// PanelFXConfigContainer
			// 
			this.PanelFXConfigContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TreeFXConfig,
				this.PanelFXParameters,
				this.PanelFXConfigTitle});
			this.PanelFXConfigContainer.Dock = System.Windows.Forms.DockStyle.Right;
			this.PanelFXConfigContainer.Location = new System.Drawing.Point(203, 0);
			this.PanelFXConfigContainer.Name = "PanelFXConfigContainer";
			this.PanelFXConfigContainer.Size = new System.Drawing.Size(194, 300);
			this.PanelFXConfigContainer.TabIndex = 2;
			this.PanelFXConfigContainer.Resize += new System.EventHandler(this.PanelFXConfigContainer_Resize);
			// 
			// TreeFXConfig
			// 
			this.TreeFXConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeFXConfig.HideSelection = false;
			this.TreeFXConfig.Location = new System.Drawing.Point(0, 20);
			this.TreeFXConfig.Name = "TreeFXConfig";
			this.TreeFXConfig.Size = new System.Drawing.Size(194, 190);
			this.TreeFXConfig.TabIndex = 1;
			this.TreeFXConfig.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeFXConfig_AfterSelect);
			// 
			// PanelFXParameters
			// 
			this.PanelFXParameters.AutoScroll = true;
			this.PanelFXParameters.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PanelFXParameters.Location = new System.Drawing.Point(0, 210);
			this.PanelFXParameters.Name = "PanelFXParameters";
			this.PanelFXParameters.Size = new System.Drawing.Size(194, 90);
			this.PanelFXParameters.TabIndex = 2;
			// 
			// PanelFXConfigTitle
			// 
			this.PanelFXConfigTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.LabelFXConfig});
			this.PanelFXConfigTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelFXConfigTitle.Location = new System.Drawing.Point(0, 0);
			this.PanelFXConfigTitle.Name = "PanelFXConfigTitle";
			this.PanelFXConfigTitle.Size = new System.Drawing.Size(194, 20);
			this.PanelFXConfigTitle.TabIndex = 0;
			// 
			// LabelFXConfig
			// 
			this.LabelFXConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelFXConfig.Location = new System.Drawing.Point(0, 0);
			this.LabelFXConfig.Name = "LabelFXConfig";
			this.LabelFXConfig.Size = new System.Drawing.Size(194, 20);
			this.LabelFXConfig.TabIndex = 0;
			this.LabelFXConfig.Text = "Effect parameters";
			this.LabelFXConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SplitterTopLeft
			// 
			this.SplitterTopLeft.Dock = System.Windows.Forms.DockStyle.Right;
			this.SplitterTopLeft.Location = new System.Drawing.Point(194, 0);
			this.SplitterTopLeft.MinExtra = 100;
			this.SplitterTopLeft.MinSize = 100;
			this.SplitterTopLeft.Name = "SplitterTopLeft";
			this.SplitterTopLeft.Size = new System.Drawing.Size(3, 300);
			this.SplitterTopLeft.TabIndex = 1;
			this.SplitterTopLeft.TabStop = false;
			// 
			// PanelResContainer
			// 
			this.PanelResContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TreeResConfig,
				this.PanelResConfigTitle});
			this.PanelResContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelResContainer.Location = new System.Drawing.Point(0, 0);
			this.PanelResContainer.Name = "PanelResContainer";
			this.PanelResContainer.Size = new System.Drawing.Size(200, 300);
			this.PanelResContainer.TabIndex = 0;
			// 
			// TreeResConfig
			// 
			this.TreeResConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeResConfig.HideSelection = false;
			this.TreeResConfig.Location = new System.Drawing.Point(0, 20);
			this.TreeResConfig.Name = "TreeResConfig";
			this.TreeResConfig.Size = new System.Drawing.Size(200, 280);
			this.TreeResConfig.TabIndex = 1;
			this.TreeResConfig.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeResConfig_MouseDown);
			// 
			// PanelResConfigTitle
			// 
			this.PanelResConfigTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.LabelResConfig});
			this.PanelResConfigTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelResConfigTitle.Location = new System.Drawing.Point(0, 0);
			this.PanelResConfigTitle.Name = "PanelResConfigTitle";
			this.PanelResConfigTitle.Size = new System.Drawing.Size(200, 20);
			this.PanelResConfigTitle.TabIndex = 0;
			// 
			// LabelResConfig
			// 
			this.LabelResConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelResConfig.Location = new System.Drawing.Point(0, 0);
			this.LabelResConfig.Name = "LabelResConfig";
			this.LabelResConfig.Size = new System.Drawing.Size(200, 20);
			this.LabelResConfig.TabIndex = 0;
			this.LabelResConfig.Text = "Resources";
			this.LabelResConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SplitterTopRight
			// 
			this.SplitterTopRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.SplitterTopRight.Location = new System.Drawing.Point(397, 0);
			this.SplitterTopRight.MinExtra = 100;
			this.SplitterTopRight.MinSize = 100;
			this.SplitterTopRight.Name = "SplitterTopRight";
			this.SplitterTopRight.Size = new System.Drawing.Size(3, 300);
			this.SplitterTopRight.TabIndex = 1;
			this.SplitterTopRight.TabStop = false;
			this.SplitterTopRight.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitterTopRight_SplitterMoved);
			// 
			// PanelRenderContainer
			// 
			this.PanelRenderContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.PanelRender});
			this.PanelRenderContainer.Dock = System.Windows.Forms.DockStyle.Right;
			this.PanelRenderContainer.Location = new System.Drawing.Point(400, 0);
			this.PanelRenderContainer.Name = "PanelRenderContainer";
			this.PanelRenderContainer.Size = new System.Drawing.Size(400, 300);
			this.PanelRenderContainer.TabIndex = 2;
			// 
			// PanelRender
			// 
			this.PanelRender.BackColor = System.Drawing.Color.Black;
			this.PanelRender.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelRender.Location = new System.Drawing.Point(0, 0);
			this.PanelRender.Name = "PanelRender";
			this.PanelRender.Size = new System.Drawing.Size(400, 300);
			this.PanelRender.TabIndex = 0;
			this.PanelRender.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelRender_MouseMove);
			// 
			// SplitterTopBottom
			// 
			this.SplitterTopBottom.Dock = System.Windows.Forms.DockStyle.Top;
			this.SplitterTopBottom.Location = new System.Drawing.Point(0, 300);
			this.SplitterTopBottom.MinExtra = 100;
			this.SplitterTopBottom.MinSize = 100;
			this.SplitterTopBottom.Name = "SplitterTopBottom";
			this.SplitterTopBottom.Size = new System.Drawing.Size(800, 3);
			this.SplitterTopBottom.TabIndex = 1;
			this.SplitterTopBottom.TabStop = false;
			// 
			// PanelBottom
			// 
			this.PanelBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TabBottom,
				this.PanelMiddle,
				this.toolPlayback});
			this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelBottom.Location = new System.Drawing.Point(0, 303);
			this.PanelBottom.Name = "PanelBottom";
			this.PanelBottom.Size = new System.Drawing.Size(800, 275);
			this.PanelBottom.TabIndex = 2;
			// 
			// TabBottom
			// 
			this.TabBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tabTimeline,
				this.tabCurveeditor,
				this.tabColorEditor});
			this.TabBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabBottom.Location = new System.Drawing.Point(0, 76);
			this.TabBottom.Name = "TabBottom";
			this.TabBottom.SelectedIndex = 0;
			this.TabBottom.Size = new System.Drawing.Size(800, 199);
			this.TabBottom.TabIndex = 2;
			this.TabBottom.SelectedIndexChanged += new System.EventHandler(this.TabBottom_SelectedIndexChanged);
			// 
			// tabTimeline
			// 
			this.tabTimeline.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Timeline});
			this.tabTimeline.Location = new System.Drawing.Point(4, 22);
			this.tabTimeline.Name = "tabTimeline";
			this.tabTimeline.Size = new System.Drawing.Size(792, 173);
			this.tabTimeline.TabIndex = 0;
			this.tabTimeline.Text = "Timeline";
			// 
			// Timeline
			// 
			this.Timeline.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Timeline.Location = new System.Drawing.Point(0, 0);
			this.Timeline.Name = "Timeline";
			this.Timeline.Size = new System.Drawing.Size(792, 173);
			this.Timeline.TabIndex = 0;
			this.Timeline.OnEraseTimeSlice += new DemoEditorControls.CustomTimeline.__Delegate_OnEraseTimeSlice(this.Timeline_OnEraseTimeSlice);
			this.Timeline.OnNewTimeSlice += new DemoEditorControls.CustomTimeline.__Delegate_OnNewTimeSlice(this.Timeline_OnNewTimeSlice);
			this.Timeline.OnShowLayer += new DemoEditorControls.CustomTimeline.__Delegate_OnShowLayer(this.Timeline_OnShowLayer);
			this.Timeline.OnTimeSliceContext += new DemoEditorControls.CustomTimeline.__Delegate_OnTimeSliceContext(this.Timeline_OnTimeSliceContext);
			this.Timeline.OnTimeSliceChange += new DemoEditorControls.CustomTimeline.__Delegate_OnTimeSliceChange(this.Timeline_OnTimeSliceChange);
			this.Timeline.OnTimeSliceSelChange += new DemoEditorControls.CustomTimeline.__Delegate_OnTimeSliceSelChange(this.Timeline_OnTimeSliceSelChange);
			this.Timeline.MouseLeave += new System.EventHandler(this.Timeline_MouseLeave);
			this.Timeline.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Timeline_MouseMove);
			// 
			// tabCurveeditor
			// 
			this.tabCurveeditor.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.CurveEditor});
			this.tabCurveeditor.Location = new System.Drawing.Point(4, 22);
			this.tabCurveeditor.Name = "tabCurveeditor";
			this.tabCurveeditor.Size = new System.Drawing.Size(792, 173);
			this.tabCurveeditor.TabIndex = 1;
			this.tabCurveeditor.Text = "Curve editor";
			// 
			// CurveEditor
			// 
			this.CurveEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CurveEditor.Location = new System.Drawing.Point(0, 0);
			this.CurveEditor.Name = "CurveEditor";
			this.CurveEditor.Size = new System.Drawing.Size(792, 173);
			this.CurveEditor.TabIndex = 0;
			this.CurveEditor.OnCurveEvaluation += new DemoEditorControls.CustomCurveEditor.__Delegate_OnCurveEvaluation(this.CurveEditor_OnCurveEvaluation);
			this.CurveEditor.OnCurveChanged += new DemoEditorControls.CustomCurveEditor.__Delegate_OnCurveChanged(this.CurveEditor_OnCurveChanged);
			this.CurveEditor.MouseLeave += new System.EventHandler(this.CurveEditor_MouseLeave);
			this.CurveEditor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CurveEditor_MouseMove);
			// 
			// tabColorEditor
			// 
			this.tabColorEditor.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.ColorEditor});
			this.tabColorEditor.Location = new System.Drawing.Point(4, 22);
			this.tabColorEditor.Name = "tabColorEditor";
			this.tabColorEditor.Size = new System.Drawing.Size(792, 173);
			this.tabColorEditor.TabIndex = 2;
			this.tabColorEditor.Text = "Color editor";
			// 
			// ColorEditor
			// 
			this.ColorEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ColorEditor.Location = new System.Drawing.Point(0, 0);
			this.ColorEditor.Name = "ColorEditor";
			this.ColorEditor.Size = new System.Drawing.Size(792, 173);
			this.ColorEditor.TabIndex = 0;
			this.ColorEditor.OnCurveEvaluation += new DemoEditorControls.CustomColorEditor.__Delegate_OnCurveEvaluation(this.ColorEditor_OnCurveEvaluation);
			this.ColorEditor.OnCurveChanged += new DemoEditorControls.CustomColorEditor.__Delegate_OnCurveChanged(this.ColorEditor_OnCurveChanged);
			this.ColorEditor.MouseLeave += new System.EventHandler(this.ColorEditor_MouseLeave);
			this.ColorEditor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorEditor_MouseMove);
			// 
			// PanelMiddle
			// 
			this.PanelMiddle.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TimeGuide,
				this.PanelTimeGuideSpacing});
			this.PanelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelMiddle.Location = new System.Drawing.Point(0, 28);
			this.PanelMiddle.Name = "PanelMiddle";
			this.PanelMiddle.Size = new System.Drawing.Size(800, 48);
			this.PanelMiddle.TabIndex = 1;
			// 
			// TimeGuide
			// 
			this.TimeGuide.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TimeGuide.Location = new System.Drawing.Point(4, 0);
			this.TimeGuide.Name = "TimeGuide";
			this.TimeGuide.Size = new System.Drawing.Size(796, 48);
			this.TimeGuide.TabIndex = 1;
			this.TimeGuide.OnBeginChangeTimePos += new DemoEditorControls.CustomTimeguide.__Delegate_OnBeginChangeTimePos(this.TimeGuide_OnBeginChangeTimePos);
			this.TimeGuide.OnChangingTimePos += new DemoEditorControls.CustomTimeguide.__Delegate_OnChangingTimePos(this.TimeGuide_OnChangingTimePos);
			this.TimeGuide.OnEndChangeTimePos += new DemoEditorControls.CustomTimeguide.__Delegate_OnEndChangeTimePos(this.TimeGuide_OnEndChangeTimePos);
			this.TimeGuide.OnTimeOffsetChange += new DemoEditorControls.CustomTimeguide.__Delegate_OnTimeOffsetChange(this.TimeGuide_OnTimeOffsetChange);
			this.TimeGuide.MouseLeave += new System.EventHandler(this.TimeGuide_MouseLeave);
			this.TimeGuide.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimeGuide_MouseMove);
			// 
			// PanelTimeGuideSpacing
			// 
			this.PanelTimeGuideSpacing.Dock = System.Windows.Forms.DockStyle.Left;
			this.PanelTimeGuideSpacing.Location = new System.Drawing.Point(0, 0);
			this.PanelTimeGuideSpacing.Name = "PanelTimeGuideSpacing";
			this.PanelTimeGuideSpacing.Size = new System.Drawing.Size(4, 48);
			this.PanelTimeGuideSpacing.TabIndex = 0;
			// 
			// toolPlayback
			// 
			this.toolPlayback.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolPlayback.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.toolStop,
				this.toolPlay,
				this.toolPlayCheckpoint,
				this.toolRecAVI,
				this.toolZoomIn,
				this.toolZoomOut,
				this.toolSetCheckpoint,
				this.toolAddMark});
			this.toolPlayback.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolPlayback.DropDownArrows = true;
			this.toolPlayback.ImageList = this.ImageListToolBar;
			this.toolPlayback.Location = new System.Drawing.Point(0, 0);
			this.toolPlayback.Name = "toolPlayback";
			this.toolPlayback.ShowToolTips = true;
			this.toolPlayback.Size = new System.Drawing.Size(800, 28);
			this.toolPlayback.TabIndex = 0;
			this.toolPlayback.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolPlayback.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolPlayback_ButtonClick);
			// 
			// toolStop
			// 
			this.toolStop.ImageIndex = 0;
			this.toolStop.Text = "Stop";
			this.toolStop.ToolTipText = "Stop";
			// 
			// toolPlay
			// 
			this.toolPlay.ImageIndex = 1;
			this.toolPlay.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolPlay.Text = "Play";
			this.toolPlay.ToolTipText = "Play";
			// 
			// toolPlayCheckpoint
			// 
			this.toolPlayCheckpoint.ImageIndex = 2;
			this.toolPlayCheckpoint.Text = "Play from checkpoint";
			this.toolPlayCheckpoint.ToolTipText = "Play from checkpoint";
			// 
			// toolRecAVI
			// 
			this.toolRecAVI.ImageIndex = 3;
			this.toolRecAVI.Text = "Record AVI";
			this.toolRecAVI.ToolTipText = "Record AVI";
			// 
			// toolZoomIn
			// 
			this.toolZoomIn.ImageIndex = 4;
			this.toolZoomIn.Text = "Zoom in";
			this.toolZoomIn.ToolTipText = "Zoom in";
			// 
			// toolZoomOut
			// 
			this.toolZoomOut.ImageIndex = 5;
			this.toolZoomOut.Text = "Zoom out";
			this.toolZoomOut.ToolTipText = "Zoom out";
			// 
			// toolSetCheckpoint
			// 
			this.toolSetCheckpoint.ImageIndex = 6;
			this.toolSetCheckpoint.Text = "Set checkpoint";
			this.toolSetCheckpoint.ToolTipText = "Set checkpoint";
			// 
			// toolAddMark
			// 
			this.toolAddMark.ImageIndex = 7;
			this.toolAddMark.Text = "Add mark";
			this.toolAddMark.ToolTipText = "Add mark";
			// 
			// ImageListToolBar
			// 
			this.ImageListToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ImageListToolBar.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
			// The designer would load the toolbar images from an ImageStream resource. Those images
			// are missing, so eight blank 16x16 placeholders stand in for them, one per toolbar
			// button (ImageIndex 0 to 7), until real images are added.
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.ImageListToolBar.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 578);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.statusBarHelp,
				this.statusBarLayerTime,
				this.statusBarCoords});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(800, 22);
			this.statusBar.TabIndex = 3;
			// 
			// statusBarHelp
			// 
			this.statusBarHelp.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarHelp.Text = "Ready";
			this.statusBarHelp.Width = 484;
			// 
			// statusBarLayerTime
			// 
			this.statusBarLayerTime.Width = 160;
			// 
			// statusBarCoords
			// 
			this.statusBarCoords.Width = 140;
			// 
			// MenuEditor
			// 
			this.MenuEditor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuFile,
				this.menuEdit,
				this.menuRes,
				this.menuDemo,
				this.menuOptions,
				this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuFileOpen,
				this.menuFileSave,
				this.menuFileSaveAs,
				this.menuFileSeparator1,
				this.menuFileClose,
				this.menuFileSeparator2,
				this.menuFileQuit});
			this.menuFile.Text = "&File";
			this.menuFile.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Index = 0;
			this.menuFileOpen.Text = "&Open...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			this.menuFileOpen.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileSave
			// 
			this.menuFileSave.Enabled = false;
			this.menuFileSave.Index = 1;
			this.menuFileSave.Text = "&Save";
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			this.menuFileSave.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Index = 2;
			this.menuFileSaveAs.Text = "Save &as...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			this.menuFileSaveAs.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileSeparator1
			// 
			this.menuFileSeparator1.Index = 3;
			this.menuFileSeparator1.Text = "-";
			this.menuFileSeparator1.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileClose
			// 
			this.menuFileClose.Index = 4;
			this.menuFileClose.Text = "&Close";
			this.menuFileClose.Click += new System.EventHandler(this.menuFileClose_Click);
			this.menuFileClose.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileSeparator2
			// 
			this.menuFileSeparator2.Index = 5;
			this.menuFileSeparator2.Text = "-";
			this.menuFileSeparator2.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuFileQuit
			// 
			this.menuFileQuit.Index = 6;
			this.menuFileQuit.Text = "&Quit";
			this.menuFileQuit.Click += new System.EventHandler(this.menuFileQuit_Click);
			this.menuFileQuit.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuEditCopy,
				this.menuEditPaste,
				this.menuEditDelete,
				this.menuEditSeparator,
				this.menuEditRestoreTimelineFocus});
			this.menuEdit.Text = "&Edit";
			this.menuEdit.Popup += new System.EventHandler(this.menuEdit_Popup);
			this.menuEdit.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Index = 0;
			this.menuEditCopy.Text = "&Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			this.menuEditCopy.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Index = 1;
			this.menuEditPaste.Text = "&Paste";
			this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			this.menuEditPaste.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Index = 2;
			this.menuEditDelete.Text = "&Delete";
			this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
			this.menuEditDelete.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEditSeparator
			// 
			this.menuEditSeparator.Index = 3;
			this.menuEditSeparator.Text = "-";
			this.menuEditSeparator.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuEditRestoreTimelineFocus
			// 
			this.menuEditRestoreTimelineFocus.Index = 4;
			this.menuEditRestoreTimelineFocus.Text = "&Restore timeline focus";
			this.menuEditRestoreTimelineFocus.Click += new System.EventHandler(this.menuEditRestoreTimelineFocus_Click);
			this.menuEditRestoreTimelineFocus.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuRes
			// 
			this.menuRes.Index = 2;
			this.menuRes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuResAddResource,
				this.menuResReloadAllResources});
			this.menuRes.Text = "&Resources";
			this.menuRes.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuResAddResource
			// 
			this.menuResAddResource.Index = 0;
			this.menuResAddResource.Text = "&Add resource";
			this.menuResAddResource.Click += new System.EventHandler(this.menuResAddResource_Click);
			this.menuResAddResource.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuResReloadAllResources
			// 
			this.menuResReloadAllResources.Index = 1;
			this.menuResReloadAllResources.Text = "&Reload all resources";
			this.menuResReloadAllResources.Click += new System.EventHandler(this.menuResReloadAllResources_Click);
			this.menuResReloadAllResources.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemo
			// 
			this.menuDemo.Index = 3;
			this.menuDemo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuDemoRunPreview,
				this.menuDemoRenderToAvi,
				this.menuDemoReloadAllData,
				this.menuDemoSettings,
				this.menuDemoSeparator,
				this.menuDemoRemoveAllTimeMarks});
			this.menuDemo.Text = "&Demo";
			this.menuDemo.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoRunPreview
			// 
			this.menuDemoRunPreview.Index = 0;
			this.menuDemoRunPreview.Text = "Run &preview";
			this.menuDemoRunPreview.Click += new System.EventHandler(this.menuDemoRunPreview_Click);
			this.menuDemoRunPreview.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoRenderToAvi
			// 
			this.menuDemoRenderToAvi.Index = 1;
			this.menuDemoRenderToAvi.Text = "Render to &AVI...";
			this.menuDemoRenderToAvi.Click += new System.EventHandler(this.menuDemoRenderToAvi_Click);
			this.menuDemoRenderToAvi.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoReloadAllData
			// 
			this.menuDemoReloadAllData.Index = 2;
			this.menuDemoReloadAllData.Text = "Re&load all data";
			this.menuDemoReloadAllData.Click += new System.EventHandler(this.menuDemoReloadAllData_Click);
			this.menuDemoReloadAllData.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoSettings
			// 
			this.menuDemoSettings.Index = 3;
			this.menuDemoSettings.Text = "&Settings...";
			this.menuDemoSettings.Click += new System.EventHandler(this.menuDemoSettings_Click);
			this.menuDemoSettings.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoSeparator
			// 
			this.menuDemoSeparator.Index = 4;
			this.menuDemoSeparator.Text = "-";
			this.menuDemoSeparator.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuDemoRemoveAllTimeMarks
			// 
			this.menuDemoRemoveAllTimeMarks.Index = 5;
			this.menuDemoRemoveAllTimeMarks.Text = "Remove all time &marks";
			this.menuDemoRemoveAllTimeMarks.Click += new System.EventHandler(this.menuDemoRemoveAllTimeMarks_Click);
			this.menuDemoRemoveAllTimeMarks.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptions
			// 
			this.menuOptions.Index = 4;
			this.menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuOptionsToggleAttachRenderWindow,
				this.menuOptionsSeparator1,
				this.menuOptionsEnvironmentSettings,
				this.menuOptionsSeparator2,
				this.menuOptionsAdjustWidth,
				this.menuOptionsAdjustHeight,
				this.menuOptionsSeparator3,
				this.menuOptionsResetConfig});
			this.menuOptions.Text = "&Options";
			this.menuOptions.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsToggleAttachRenderWindow
			// 
			this.menuOptionsToggleAttachRenderWindow.Index = 0;
			this.menuOptionsToggleAttachRenderWindow.Text = "&Toggle attach render window";
			this.menuOptionsToggleAttachRenderWindow.Click += new System.EventHandler(this.menuOptionsToggleAttachRenderWindow_Click);
			this.menuOptionsToggleAttachRenderWindow.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsSeparator1
			// 
			this.menuOptionsSeparator1.Index = 1;
			this.menuOptionsSeparator1.Text = "-";
			this.menuOptionsSeparator1.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsEnvironmentSettings
			// 
			this.menuOptionsEnvironmentSettings.Index = 2;
			this.menuOptionsEnvironmentSettings.Text = "&Environment settings...";
			this.menuOptionsEnvironmentSettings.Click += new System.EventHandler(this.menuOptionsEnvironmentSettings_Click);
			this.menuOptionsEnvironmentSettings.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsSeparator2
			// 
			this.menuOptionsSeparator2.Index = 3;
			this.menuOptionsSeparator2.Text = "-";
			this.menuOptionsSeparator2.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsAdjustWidth
			// 
			this.menuOptionsAdjustWidth.Index = 4;
			this.menuOptionsAdjustWidth.Text = "Adjust &width";
			this.menuOptionsAdjustWidth.Click += new System.EventHandler(this.menuOptionsAdjustWidth_Click);
			this.menuOptionsAdjustWidth.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsAdjustHeight
			// 
			this.menuOptionsAdjustHeight.Index = 5;
			this.menuOptionsAdjustHeight.Text = "Adjust &height";
			this.menuOptionsAdjustHeight.Click += new System.EventHandler(this.menuOptionsAdjustHeight_Click);
			this.menuOptionsAdjustHeight.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsSeparator3
			// 
			this.menuOptionsSeparator3.Index = 6;
			this.menuOptionsSeparator3.Text = "-";
			this.menuOptionsSeparator3.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuOptionsResetConfig
			// 
			this.menuOptionsResetConfig.Index = 7;
			this.menuOptionsResetConfig.Text = "&Reset configuration";
			this.menuOptionsResetConfig.Click += new System.EventHandler(this.menuOptionsResetConfig_Click);
			this.menuOptionsResetConfig.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 5;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuHelpAbout,
				this.menuHelpShortcuts});
			this.menuHelp.Text = "&Help";
			this.menuHelp.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 0;
			this.menuHelpAbout.Text = "&About...";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			this.menuHelpAbout.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuHelpShortcuts
			// 
			this.menuHelpShortcuts.Index = 1;
			this.menuHelpShortcuts.Text = "&Shortcuts...";
			this.menuHelpShortcuts.Click += new System.EventHandler(this.menuHelpShortcuts_Click);
			this.menuHelpShortcuts.Select += new System.EventHandler(this.MenuSelected);
			// 
			// ContextMenuEffects
			// 
			this.ContextMenuEffects.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuContextEffectsReload,
				this.menuContextEffectsRename,
				this.menuContextEffectsDelete});
			// 
			// menuContextEffectsReload
			// 
			this.menuContextEffectsReload.Index = 0;
			this.menuContextEffectsReload.Text = "&Reload";
			this.menuContextEffectsReload.Click += new System.EventHandler(this.menuContextEffectsReload_Click);
			this.menuContextEffectsReload.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuContextEffectsRename
			// 
			this.menuContextEffectsRename.Index = 1;
			this.menuContextEffectsRename.Text = "Re&name...";
			this.menuContextEffectsRename.Click += new System.EventHandler(this.menuContextEffectsRename_Click);
			this.menuContextEffectsRename.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuContextEffectsDelete
			// 
			this.menuContextEffectsDelete.Index = 2;
			this.menuContextEffectsDelete.Text = "&Delete";
			this.menuContextEffectsDelete.Click += new System.EventHandler(this.menuContextEffectsDelete_Click);
			this.menuContextEffectsDelete.Select += new System.EventHandler(this.MenuSelected);
			// 
			// ContextMenuResources
			// 
			this.ContextMenuResources.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuContextResourcesReload,
				this.menuContextResourcesProperties,
				this.menuContextResourcesRemove});
			// 
			// menuContextResourcesReload
			// 
			this.menuContextResourcesReload.Index = 0;
			this.menuContextResourcesReload.Text = "&Reload";
			this.menuContextResourcesReload.Click += new System.EventHandler(this.menuContextResourcesReload_Click);
			this.menuContextResourcesReload.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuContextResourcesProperties
			// 
			this.menuContextResourcesProperties.Index = 1;
			this.menuContextResourcesProperties.Text = "&Properties...";
			this.menuContextResourcesProperties.Click += new System.EventHandler(this.menuContextResourcesProperties_Click);
			this.menuContextResourcesProperties.Select += new System.EventHandler(this.MenuSelected);
			// 
			// menuContextResourcesRemove
			// 
			this.menuContextResourcesRemove.Index = 2;
			this.menuContextResourcesRemove.Text = "Re&move";
			this.menuContextResourcesRemove.Click += new System.EventHandler(this.menuContextResourcesRemove_Click);
			this.menuContextResourcesRemove.Select += new System.EventHandler(this.MenuSelected);
			// 
			// ContextMenuResourcesAdd
			// 
			this.ContextMenuResourcesAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuContextAddResourceAdd});
			// 
			// menuContextAddResourceAdd
			// 
			this.menuContextAddResourceAdd.Index = 0;
			this.menuContextAddResourceAdd.Text = "&Add resource";
			this.menuContextAddResourceAdd.Click += new System.EventHandler(this.menuContextAddResourceAdd_Click);
			this.menuContextAddResourceAdd.Select += new System.EventHandler(this.MenuSelected);
			// 
			// openDemoFileDialog
			// 
			this.openDemoFileDialog.DefaultExt = "demo";
			this.openDemoFileDialog.Filter = "Demo scripts (*.demo)|*.demo|All files (*.*)|*.*";
			// 
			// saveDemoFileDialog
			// 
			this.saveDemoFileDialog.DefaultExt = "demo";
			this.saveDemoFileDialog.Filter = "Demo scripts (*.demo)|*.demo|All files (*.*)|*.*";
			// 
			// FormDemoEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// Not scaled to the font: the window and panel sizes are the ones the configuration keeps
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.PanelBottom,
				this.SplitterTopBottom,
				this.PanelTop,
				this.statusBar});
			this.KeyPreview = false;
			this.Menu = this.MenuEditor;
			this.Name = "FormDemoEditor";
			this.Text = "Demo Editor";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDemoEditor_Closing);
			this.PanelTop.ResumeLayout(false);
			this.PanelTopLeftContainer.ResumeLayout(false);
			this.PanelFXConfigContainer.ResumeLayout(false);
			this.PanelFXConfigTitle.ResumeLayout(false);
			this.PanelResContainer.ResumeLayout(false);
			this.PanelResConfigTitle.ResumeLayout(false);
			this.PanelRenderContainer.ResumeLayout(false);
			this.PanelBottom.ResumeLayout(false);
			this.TabBottom.ResumeLayout(false);
			this.tabTimeline.ResumeLayout(false);
			this.tabCurveeditor.ResumeLayout(false);
			this.tabColorEditor.ResumeLayout(false);
			this.PanelMiddle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarLayerTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCoords)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Creates the parameter editing dialogs inside PanelFXParameters, all hidden at 0,0 (the
		/// code shows the one that fits the selected parameter), and the modal forms. Called by
		/// the constructor after InitializeComponent, which must have created PanelFXParameters.
		/// </summary>
		private void InitializeEditingDialogs()
		{
			this.m_pDlgEditColor = new DemoEditorControls.DlgEditColor();
			this.m_pDlgEditCombo = new DemoEditorControls.DlgEditCombo();
			this.m_pDlgEditNumerical = new DemoEditorControls.DlgEditNumerical();
			this.m_pDlgEditString = new DemoEditorControls.DlgEditString();
			this.m_pDlgEditResource = new DemoEditorControls.DlgEditResource();
			this.PanelFXParameters.SuspendLayout();
			// 
			// m_pDlgEditColor
			// 
			this.m_pDlgEditColor.Location = new System.Drawing.Point(0, 0);
			this.m_pDlgEditColor.Name = "m_pDlgEditColor";
			this.m_pDlgEditColor.Visible = false;
			this.m_pDlgEditColor.OnConstantValueChanged += new DemoEditorControls.DlgEditColor.__Delegate_OnConstantValueChanged(this.EditColor_OnConstantValueChanged);
			this.m_pDlgEditColor.OnRadioButtonChanged += new DemoEditorControls.DlgEditColor.__Delegate_OnRadioButtonChanged(this.EditColor_OnRadioButtonChanged);
			// 
			// m_pDlgEditCombo
			// 
			this.m_pDlgEditCombo.Location = new System.Drawing.Point(0, 0);
			this.m_pDlgEditCombo.Name = "m_pDlgEditCombo";
			this.m_pDlgEditCombo.Visible = false;
			this.m_pDlgEditCombo.OnComboChanged += new DemoEditorControls.DlgEditCombo.__Delegate_OnComboChanged(this.EditCombo_OnComboChanged);
			// 
			// m_pDlgEditNumerical
			// 
			this.m_pDlgEditNumerical.Location = new System.Drawing.Point(0, 0);
			this.m_pDlgEditNumerical.Name = "m_pDlgEditNumerical";
			this.m_pDlgEditNumerical.Visible = false;
			this.m_pDlgEditNumerical.OnConstantValueChanged += new DemoEditorControls.DlgEditNumerical.__Delegate_OnConstantValueChanged(this.EditNumerical_OnConstantValueChanged);
			this.m_pDlgEditNumerical.OnRadioButtonChanged += new DemoEditorControls.DlgEditNumerical.__Delegate_OnRadioButtonChanged(this.EditNumerical_OnRadioButtonChanged);
			// 
			// m_pDlgEditString
			// 
			this.m_pDlgEditString.Location = new System.Drawing.Point(0, 0);
			this.m_pDlgEditString.Name = "m_pDlgEditString";
			this.m_pDlgEditString.Visible = false;
			this.m_pDlgEditString.OnStringChanged += new DemoEditorControls.DlgEditString.__Delegate_OnStringChanged(this.EditString_OnStringChanged);
			// 
			// m_pDlgEditResource
			// 
			this.m_pDlgEditResource.Location = new System.Drawing.Point(0, 0);
			this.m_pDlgEditResource.Name = "m_pDlgEditResource";
			this.m_pDlgEditResource.Visible = false;
			this.m_pDlgEditResource.OnResourceChanged += new DemoEditorControls.DlgEditResource.__Delegate_OnResourceChanged(this.EditResource_OnResourceChanged);
			// 
			// PanelFXParameters
			// 
			this.PanelFXParameters.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_pDlgEditColor,
				this.m_pDlgEditCombo,
				this.m_pDlgEditNumerical,
				this.m_pDlgEditString,
				this.m_pDlgEditResource});
			this.PanelFXParameters.ResumeLayout(false);

			// Modal forms, created once and shown again whenever needed.
			this.m_pFrmRenameEffect = new FormRenameEffect();
			this.m_pFrmConfigResource = new FormConfigResource();
			this.m_pFrmDemoSettings = new FormDemoSettings();
			this.m_pFrmEnvironmentSettings = new FormEnvironmentSettings();
			this.m_pFrmShortcuts = new FormShortcuts();
			this.m_pFrmAbout = new FormAbout();

			// Holds the pixel range and layer of a slice drawn on the timeline while the effect
			// menu is open; OnCreateEffect reads it.
			this.m_pNewTimeSlice = new DemoEditorControls.CustomTimeline.CTimeSliceNode();
		}
		//-----------------------------------------------------------------------------------
	}
}
