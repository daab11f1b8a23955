namespace DemoEditorIDE
{
	/// <summary>
	/// The parts of the editor that UpdateEditor redraws, OR'ed together.
	/// </summary>
	public enum ERedrawFlags
	{
		REDRAW_RENDERW = 1,
		REDRAW_TIMEGUIDE = 2,
		REDRAW_TIMELINE = 4,
		REDRAW_CURVEEDITOR = 8,
		REDRAW_COLOREDITOR = 16
	}
}
