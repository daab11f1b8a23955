/*
 * Init turns the caller's values into invariant-culture text in the boxes, and the user edits them
 * freely. GetSettings parses the boxes back through MyStringToFloat and MyStringToInt, which turn
 * any unreadable text into 0, then raises length and window size to 1 and writes the results
 * through the caller's pointers. The soundtrack path stays plain text from Init to GetSoundtrack;
 * the browse button can replace it from a file dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DemoEditorIDE
{
	/// <summary>
	/// Modal dialog with the global demo settings. The caller fills it with Init, shows it, and
	/// reads GetSettings and GetSoundtrack back after OK. OK and Cancel close it through their
	/// DialogResult.
	/// </summary>
	public class FormDemoSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// InitializeComponent creates and places these controls. Init and GetSettings use only the
		/// text boxes and the check box; the labels and groups just frame them.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupDemo;
		private System.Windows.Forms.Label labelLength;
		private System.Windows.Forms.TextBox textBoxLength;
		private System.Windows.Forms.GroupBox groupWindow;
		private System.Windows.Forms.Label labelWinWidth;
		private System.Windows.Forms.TextBox textBoxWinWidth;
		private System.Windows.Forms.Label labelWinHeight;
		private System.Windows.Forms.TextBox textBoxWinHeight;
		private System.Windows.Forms.CheckBox checkBoxFullscreen;
		private System.Windows.Forms.GroupBox groupViewport;
		private System.Windows.Forms.Label labelViewpX;
		private System.Windows.Forms.TextBox textBoxViewpX;
		private System.Windows.Forms.Label labelViewpY;
		private System.Windows.Forms.TextBox textBoxViewpY;
		private System.Windows.Forms.Label labelViewpWidth;
		private System.Windows.Forms.TextBox textBoxViewpWidth;
		private System.Windows.Forms.Label labelViewpHeight;
		private System.Windows.Forms.TextBox textBoxViewpHeight;
		private System.Windows.Forms.GroupBox groupSoundtrack;
		private System.Windows.Forms.TextBox textBoxSoundtrack;
		private System.Windows.Forms.Button buttonBrowseSoundtrack;
		/// <summary>
		/// The browse handler seeds it with the current soundtrack text on each click, so the
		/// dialog starts from the path already in the box.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openSoundtrackDialog;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The controls exist only after InitializeComponent, so Init has to be called on a
		/// constructed form.
		/// </summary>
		public FormDemoSettings()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//

			InitializeComponent();
		}
		//-----------------------------------------------------------------------------------
		public void Init
		(
			float fLength,
			int nWinWidth,
			int nWinHeight,
			bool bFullscreen,
			float fViewpX,
			float fViewpY,
			float fViewpWidth,
			float fViewpHeight,
			string pStrSoundtrack
		)
		{
			// Numbers are shown with the invariant culture, so a fraction always uses a dot
			// whatever the user's regional settings are. GetSettings reads them back the same way.
			textBoxLength.Text = fLength.ToString(CultureInfo.InvariantCulture);
			textBoxWinWidth.Text = nWinWidth.ToString(CultureInfo.InvariantCulture);
			textBoxWinHeight.Text = nWinHeight.ToString(CultureInfo.InvariantCulture);
			checkBoxFullscreen.Checked = bFullscreen;
			textBoxViewpX.Text = fViewpX.ToString(CultureInfo.InvariantCulture);
			textBoxViewpY.Text = fViewpY.ToString(CultureInfo.InvariantCulture);
			textBoxViewpWidth.Text = fViewpWidth.ToString(CultureInfo.InvariantCulture);
			textBoxViewpHeight.Text = fViewpHeight.ToString(CultureInfo.InvariantCulture);
			// Setting a TextBox's Text to null leaves it empty, so GetSoundtrack then returns an
			// empty string.
			textBoxSoundtrack.Text = pStrSoundtrack;
		}
		//-----------------------------------------------------------------------------------
		public unsafe bool GetSettings
		(
			float* pfLength,
			int* pnWinWidth,
			int* pnWinHeight,
			bool* pbFullscreen,
			float* pfViewpX,
			float* pfViewpY,
			float* pfViewpWidth,
			float* pfViewpHeight
		)
		{
			*pfLength = MyStringToFloat(textBoxLength.Text);
			*pnWinWidth = MyStringToInt(textBoxWinWidth.Text);
			*pnWinHeight = MyStringToInt(textBoxWinHeight.Text);
			*pbFullscreen = checkBoxFullscreen.Checked;

			// Length, window width and window height are raised to at least 1; the viewport values
			// are passed on as parsed.
			if (*pfLength < 1.0f)
				*pfLength = 1.0f;

			// Example: "0", "abc" and "-640" all end up as 1, because MyStringToInt gives 0 or
			// -640 and both are below 1.
			if (*pnWinWidth < 1)
				*pnWinWidth = 1;

			if (*pnWinHeight < 1)
				*pnWinHeight = 1;

			*pfViewpX = MyStringToFloat(textBoxViewpX.Text);
			*pfViewpY = MyStringToFloat(textBoxViewpY.Text);
			*pfViewpWidth = MyStringToFloat(textBoxViewpWidth.Text);
			*pfViewpHeight = MyStringToFloat(textBoxViewpHeight.Text);

			// This is always true, because bad input is replaced rather than rejected. The result
			// can't tell the caller that an entry was invalid.
			return true;
		}
		//-----------------------------------------------------------------------------------
		public string GetSoundtrack()
		{
			// Returned exactly as typed or chosen; an empty string means no soundtrack.
			return textBoxSoundtrack.Text;
		}
		//-----------------------------------------------------------------------------------
		protected int MyStringToInt(string pStrValue)
		{
			// Text that is not a whole number (empty, letters, a fraction, out of range) reads
			// as 0. Surrounding white space is allowed.
			int nValue;
			// Trimming first lets " 800 " read as 800. NumberStyles.Integer also accepts a sign,
			// so "-5" comes back as -5 and the caller decides whether to clamp it.
			if (pStrValue == null || !int.TryParse(pStrValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue))
				return 0;
			return nValue;
		}
		//-----------------------------------------------------------------------------------
		protected float MyStringToFloat(string pStrValue)
		{
			// Text that is not a number reads as 0. The decimal separator is always a dot.
			float fValue;
			// NumberStyles.Float takes a sign, a dot fraction and an exponent, so "1.5e1" reads
			// 15. A comma, as in "1,5", fails and gives 0. A value too large for float also ends
			// as 0, either through the failed parse or through the infinity check below.
			if (pStrValue == null || !float.TryParse(pStrValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
				return 0.0f;
			// NaN and the infinities parse ("NaN", "Infinity") but are no usable settings.
			if (float.IsNaN(fValue) || float.IsInfinity(fValue))
				return 0.0f;
			return fValue;
		}
		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// InitializeComponent never assigns components, so it stays null and only the base
				// Dispose does any work.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		//-----------------------------------------------------------------------------------
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupDemo = new System.Windows.Forms.GroupBox();
			this.textBoxLength = new System.Windows.Forms.TextBox();
			this.labelLength = new System.Windows.Forms.Label();
			this.groupWindow = new System.Windows.Forms.GroupBox();
			this.checkBoxFullscreen = new System.Windows.Forms.CheckBox();
			this.textBoxWinHeight = new System.Windows.Forms.TextBox();
			this.labelWinHeight = new System.Windows.Forms.Label();
			this.textBoxWinWidth = new System.Windows.Forms.TextBox();
			this.labelWinWidth = new System.Windows.Forms.Label();
			this.groupViewport = new System.Windows.Forms.GroupBox();
			this.textBoxViewpHeight = new System.Windows.Forms.TextBox();
			this.labelViewpHeight = new System.Windows.Forms.Label();
			this.textBoxViewpWidth = new System.Windows.Forms.TextBox();
			this.labelViewpWidth = new System.Windows.Forms.Label();
			this.textBoxViewpY = new System.Windows.Forms.TextBox();
			this.labelViewpY = new System.Windows.Forms.Label();
			this.textBoxViewpX = new System.Windows.Forms.TextBox();
			this.labelViewpX = new System.Windows.Forms.Label();
			this.groupSoundtrack = new System.Windows.Forms.GroupBox();
			this.buttonBrowseSoundtrack = new System.Windows.Forms.Button();
			this.textBoxSoundtrack = new System.Windows.Forms.TextBox();
			this.openSoundtrackDialog = new System.Windows.Forms.OpenFileDialog();
			this.groupDemo.SuspendLayout();
			this.groupWindow.SuspendLayout();
			this.groupViewport.SuspendLayout();
			this.groupSoundtrack.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(152, 392);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(40, 392);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// groupDemo
			// 
			this.groupDemo.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.textBoxLength,
																					this.labelLength});
			this.groupDemo.Location = new System.Drawing.Point(16, 8);
			this.groupDemo.Name = "groupDemo";
			this.groupDemo.Size = new System.Drawing.Size(248, 56);
			this.groupDemo.TabIndex = 0;
			this.groupDemo.TabStop = false;
			this.groupDemo.Text = "Demo";
			// 
			// textBoxLength
			// 
			this.textBoxLength.Location = new System.Drawing.Point(136, 24);
			this.textBoxLength.Name = "textBoxLength";
			this.textBoxLength.Size = new System.Drawing.Size(64, 20);
			this.textBoxLength.TabIndex = 1;
			this.textBoxLength.Text = "";
			// 
			// labelLength
			// 
			this.labelLength.Location = new System.Drawing.Point(16, 24);
			this.labelLength.Name = "labelLength";
			this.labelLength.Size = new System.Drawing.Size(112, 20);
			this.labelLength.TabIndex = 0;
			this.labelLength.Text = "Length (seconds):";
			this.labelLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupWindow
			// 
			this.groupWindow.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.checkBoxFullscreen,
																					  this.textBoxWinHeight,
																					  this.labelWinHeight,
																					  this.textBoxWinWidth,
																					  this.labelWinWidth});
			this.groupWindow.Location = new System.Drawing.Point(16, 72);
			this.groupWindow.Name = "groupWindow";
			this.groupWindow.Size = new System.Drawing.Size(248, 112);
			this.groupWindow.TabIndex = 1;
			this.groupWindow.TabStop = false;
			this.groupWindow.Text = "Window";
			// 
			// checkBoxFullscreen
			// 
			this.checkBoxFullscreen.Location = new System.Drawing.Point(72, 80);
			this.checkBoxFullscreen.Name = "checkBoxFullscreen";
			this.checkBoxFullscreen.Size = new System.Drawing.Size(128, 24);
			this.checkBoxFullscreen.TabIndex = 4;
			this.checkBoxFullscreen.Text = "Full screen";
			// 
			// textBoxWinHeight
			// 
			this.textBoxWinHeight.Location = new System.Drawing.Point(136, 52);
			this.textBoxWinHeight.Name = "textBoxWinHeight";
			this.textBoxWinHeight.Size = new System.Drawing.Size(64, 20);
			this.textBoxWinHeight.TabIndex = 3;
			this.textBoxWinHeight.Text = "";
			// 
			// labelWinHeight
			// 
			this.labelWinHeight.Location = new System.Drawing.Point(16, 52);
			this.labelWinHeight.Name = "labelWinHeight";
			this.labelWinHeight.Size = new System.Drawing.Size(112, 20);
			this.labelWinHeight.TabIndex = 2;
			this.labelWinHeight.Text = "Height:";
			this.labelWinHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxWinWidth
			// 
			this.textBoxWinWidth.Location = new System.Drawing.Point(136, 24);
			this.textBoxWinWidth.Name = "textBoxWinWidth";
			this.textBoxWinWidth.Size = new System.Drawing.Size(64, 20);
			this.textBoxWinWidth.TabIndex = 1;
			this.textBoxWinWidth.Text = "";
			// 
			// labelWinWidth
			// 
			this.labelWinWidth.Location = new System.Drawing.Point(16, 24);
			this.labelWinWidth.Name = "labelWinWidth";
			this.labelWinWidth.Size = new System.Drawing.Size(112, 20);
			this.labelWinWidth.TabIndex = 0;
			this.labelWinWidth.Text = "Width:";
			this.labelWinWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupViewport
			// 
			this.groupViewport.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.textBoxViewpHeight,
																						this.labelViewpHeight,
																						this.textBoxViewpWidth,
																						this.labelViewpWidth,
																						this.textBoxViewpY,
																						this.labelViewpY,
																						this.textBoxViewpX,
																						this.labelViewpX});
			this.groupViewport.Location = new System.Drawing.Point(16, 192);
			this.groupViewport.Name = "groupViewport";
			this.groupViewport.Size = new System.Drawing.Size(248, 136);
			this.groupViewport.TabIndex = 2;
			this.groupViewport.TabStop = false;
			this.groupViewport.Text = "Viewport";
			// 
			// textBoxViewpHeight
			// 
			this.textBoxViewpHeight.Location = new System.Drawing.Point(136, 104);
			this.textBoxViewpHeight.Name = "textBoxViewpHeight";
			this.textBoxViewpHeight.Size = new System.Drawing.Size(64, 20);
			this.textBoxViewpHeight.TabIndex = 7;
			this.textBoxViewpHeight.Text = "";
			// 
			// labelViewpHeight
			// 
			this.labelViewpHeight.Location = new System.Drawing.Point(16, 104);
			this.labelViewpHeight.Name = "labelViewpHeight";
			this.labelViewpHeight.Size = new System.Drawing.Size(112, 20);
			this.labelViewpHeight.TabIndex = 6;
			this.labelViewpHeight.Text = "Height:";
			this.labelViewpHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxViewpWidth
			// 
			this.textBoxViewpWidth.Location = new System.Drawing.Point(136, 78);
			this.textBoxViewpWidth.Name = "textBoxViewpWidth";
			this.textBoxViewpWidth.Size = new System.Drawing.Size(64, 20);
			this.textBoxViewpWidth.TabIndex = 5;
			this.textBoxViewpWidth.Text = "";
			// 
			// labelViewpWidth
			// 
			this.labelViewpWidth.Location = new System.Drawing.Point(16, 78);
			this.labelViewpWidth.Name = "labelViewpWidth";
			this.labelViewpWidth.Size = new System.Drawing.Size(112, 20);
			this.labelViewpWidth.TabIndex = 4;
			this.labelViewpWidth.Text = "Width:";
			this.labelViewpWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxViewpY
			// 
			this.textBoxViewpY.Location = new System.Drawing.Point(136, 52);
			this.textBoxViewpY.Name = "textBoxViewpY";
			this.textBoxViewpY.Size = new System.Drawing.Size(64, 20);
			this.textBoxViewpY.TabIndex = 3;
			this.textBoxViewpY.Text = "";
			// 
			// labelViewpY
			// 
			this.labelViewpY.Location = new System.Drawing.Point(16, 52);
			this.labelViewpY.Name = "labelViewpY";
			this.labelViewpY.Size = new System.Drawing.Size(112, 20);
			this.labelViewpY.TabIndex = 2;
			this.labelViewpY.Text = "Y:";
			this.labelViewpY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxViewpX
			// 
			this.textBoxViewpX.Location = new System.Drawing.Point(136, 26);
			this.textBoxViewpX.Name = "textBoxViewpX";
			this.textBoxViewpX.Size = new System.Drawing.Size(64, 20);
			this.textBoxViewpX.TabIndex = 1;
			this.textBoxViewpX.Text = "";
			// 
			// labelViewpX
			// 
			this.labelViewpX.Location = new System.Drawing.Point(16, 26);
			this.labelViewpX.Name = "labelViewpX";
			this.labelViewpX.Size = new System.Drawing.Size(112, 20);
			this.labelViewpX.TabIndex = 0;
			this.labelViewpX.Text = "X:";
			this.labelViewpX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupSoundtrack
			// 
			this.groupSoundtrack.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.buttonBrowseSoundtrack,
																						  this.textBoxSoundtrack});
			this.groupSoundtrack.Location = new System.Drawing.Point(16, 336);
			this.groupSoundtrack.Name = "groupSoundtrack";
			this.groupSoundtrack.Size = new System.Drawing.Size(248, 48);
			this.groupSoundtrack.TabIndex = 3;
			this.groupSoundtrack.TabStop = false;
			this.groupSoundtrack.Text = "Soundtrack file";
			// 
			// buttonBrowseSoundtrack
			// 
			this.buttonBrowseSoundtrack.Location = new System.Drawing.Point(208, 17);
			this.buttonBrowseSoundtrack.Name = "buttonBrowseSoundtrack";
			this.buttonBrowseSoundtrack.Size = new System.Drawing.Size(24, 22);
			this.buttonBrowseSoundtrack.TabIndex = 1;
			this.buttonBrowseSoundtrack.Text = "...";
			this.buttonBrowseSoundtrack.Click += new System.EventHandler(this.buttonBrowseSoundtrack_Click);
			// 
			// textBoxSoundtrack
			// 
			this.textBoxSoundtrack.Location = new System.Drawing.Point(16, 18);
			this.textBoxSoundtrack.Name = "textBoxSoundtrack";
			this.textBoxSoundtrack.Size = new System.Drawing.Size(184, 20);
			this.textBoxSoundtrack.TabIndex = 0;
			this.textBoxSoundtrack.Text = "";
			// 
			// openSoundtrackDialog
			// 
			this.openSoundtrackDialog.Filter = "Sound files (*.mp3;*.ogg;*.wav)|*.mp3;*.ogg;*.wav|All files (*.*)|*.*";
			this.openSoundtrackDialog.Title = "Choose soundtrack file";
			// 
			// FormDemoSettings
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(282, 432);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupDemo,
																		  this.groupWindow,
																		  this.groupViewport,
																		  this.groupSoundtrack,
																		  this.buttonCancel,
																		  this.buttonOK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDemoSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Demo settings";
			this.groupDemo.ResumeLayout(false);
			this.groupWindow.ResumeLayout(false);
			this.groupViewport.ResumeLayout(false);
			this.groupSoundtrack.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//-----------------------------------------------------------------------------------
		private void buttonBrowseSoundtrack_Click(object sender, System.EventArgs e)
		{
			// Cancelling the file dialog leaves the box as it was.
			openSoundtrackDialog.FileName = textBoxSoundtrack.Text;
			// Passing this as owner keeps the file dialog in front of the settings dialog and
			// blocks the settings dialog until the file dialog closes.
			if (openSoundtrackDialog.ShowDialog(this) == DialogResult.OK)
			{
				// FileName holds the chosen path, which is stored unchecked and later returned by
				// GetSoundtrack.
				textBoxSoundtrack.Text = openSoundtrackDialog.FileName;
			}
		}
		//-----------------------------------------------------------------------------------
	}
}
