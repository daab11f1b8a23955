/*
 * A modal dialog for editor and OpenGL settings. The caller fills the controls through Init before
 * showing the form, then reads them back through GetSettings and GetAspectRatio. OK and Cancel
 * only set DialogResult, so the caller decides whether to read the values. Numeric text boxes are
 * parsed by MyStringToInt, which accepts any text and yields a number. The two viewport radio
 * buttons enable or disable the FBO size boxes through UpdateRadioDependencies, which is called
 * from both CheckedChanged handlers and from Init.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorIDE
{
	public class FormEnvironmentSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxSnapToGrid;
		private System.Windows.Forms.CheckBox checkBoxLockFXLayer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxLayerCount;
		private System.Windows.Forms.TextBox textBoxAVIFramerate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxMultisampling;
		private System.Windows.Forms.Label labelDeviceAspect;
		private System.Windows.Forms.ComboBox comboBoxAspect;
		private System.Windows.Forms.RadioButton radioRenderNormal;
		private System.Windows.Forms.RadioButton radioRenderFBO;
		private System.Windows.Forms.TextBox textBoxFBOWidth;
		private System.Windows.Forms.TextBox textBoxFBOHeight;
		private System.Windows.Forms.GroupBox groupOpenGL;
		private System.Windows.Forms.Label labelFBOHeight;
		private System.Windows.Forms.Label labelFBOWidth;
		// The ratio Init was given, kept while no listed one is picked
		private string m_strAspectRatio;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;		

		public FormEnvironmentSettings()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			
			InitializeComponent();
		}
		//-----------------------------------------------------------------------------------
		public void Init
		(
			bool bSnapToGrid,
			bool bHoldFXLayer,
			int nLayerCount,
			int nAVIFPS,
			bool bMultisampling,
			string pStrAspectRatio,
			bool bFBOSupported,
			bool bUseFBO,		
			int nFBOWidth,
			int nFBOHeight
		)
		{
			checkBoxSnapToGrid.Checked = bSnapToGrid;
			checkBoxLockFXLayer.Checked = bHoldFXLayer;
			textBoxLayerCount.Text = nLayerCount.ToString();
			textBoxAVIFramerate.Text = nAVIFPS.ToString();
			checkBoxMultisampling.Checked = bMultisampling;
			m_strAspectRatio = pStrAspectRatio;
			// FindString does a case-insensitive prefix match and returns -1 when nothing matches,
			// so "16" selects "16:9" (the first hit), while "3:2" gives -1 and clears the
			// selection.
			int nIndex = comboBoxAspect.FindString(pStrAspectRatio);
			comboBoxAspect.SelectedIndex = nIndex;
			radioRenderFBO.Checked = bUseFBO;
			radioRenderNormal.Checked = !bUseFBO;		

			// Setting a radio button to the state it already has raises no CheckedChanged event.
			// With bUseFBO false, nothing changes from the designer defaults, so the size boxes
			// would stay enabled without this explicit call.
			// Without FBO support only the viewport choice is disabled; multisampling stays.
			if (!bFBOSupported)
			{
				// Every control in the OpenGL group is disabled except the multisampling box,
				// including both radio buttons, the size labels and the size boxes.
				foreach (Control pControl in groupOpenGL.Controls)
					pControl.Enabled = pControl == checkBoxMultisampling;
			}
			else
				UpdateRadioDependencies();

			// The sizes are written even when their boxes are disabled, so GetSettings still
			// returns the values it was given.
			textBoxFBOWidth.Text = nFBOWidth.ToString();
			textBoxFBOHeight.Text = nFBOHeight.ToString();
		}
		//-----------------------------------------------------------------------------------
		public unsafe bool GetSettings
		(
			bool* pbSnapToGrid,
			bool* pbHoldFXLayer,
			int* pnLayerCount,
			int* pnAVIFPS,
			bool* pbMultisampling,
			bool* pbUseFBO,		
			int* pnFBOWidth,
			int* pnFBOHeight
		)
		{	
			*pbSnapToGrid = checkBoxSnapToGrid.Checked;
			*pbHoldFXLayer = checkBoxLockFXLayer.Checked;
			*pnLayerCount = MyStringToInt(textBoxLayerCount.Text);			
			*pnAVIFPS = MyStringToInt(textBoxAVIFramerate.Text);
			*pbMultisampling = checkBoxMultisampling.Checked;

			// Layer count and framerate are clamped to at least 1, so empty or non-numeric text
			// becomes 1. The FBO width and height below are not clamped and can come back as 0 or
			// negative.
			if (*pnLayerCount < 1)
				*pnLayerCount = 1;

			if (*pnAVIFPS < 1)
				*pnAVIFPS = 1;

			*pbUseFBO = radioRenderFBO.Checked;
			*pnFBOWidth = MyStringToInt(textBoxFBOWidth.Text);
			*pnFBOHeight = MyStringToInt(textBoxFBOHeight.Text);

			// No input makes this return false; bad text is coerced rather than rejected.
			return true;
		}
		//-----------------------------------------------------------------------------------
		public string GetAspectRatio()
		{
			// The selected item, such as "16:9"; Init clears the selection when the given ratio
			// is not in the list, and that ratio stays until one is picked.
			if (comboBoxAspect.SelectedItem == null)
				return m_strAspectRatio;
			return comboBoxAspect.SelectedItem.ToString();
		}
		//-----------------------------------------------------------------------------------
		protected int MyStringToInt(string pStrValue)
		{
			// Parses like C atoi, with clamping: empty, null or non-numeric text yields 0.
			if (pStrValue == null)
				return 0;

			int nPos = 0;
			int nLength = pStrValue.Length;

			// Skips leading spaces and the control characters tab through carriage return.
			while (nPos < nLength && (pStrValue[nPos] == ' ' || (pStrValue[nPos] >= '\t' && pStrValue[nPos] <= '\r')))
				nPos++;

			bool bNegative = false;
			if (nPos < nLength && (pStrValue[nPos] == '+' || pStrValue[nPos] == '-'))
			{
				bNegative = pStrValue[nPos] == '-';
				nPos++;
			}

			long nValue = 0;
			// Parsing stops at the first non-digit, so "12px" gives 12 and "x12" gives 0.
			while (nPos < nLength && pStrValue[nPos] >= '0' && pStrValue[nPos] <= '9')
			{
				nValue = nValue * 10 + (pStrValue[nPos] - '0');
				// Holding the accumulator at 2147483648 keeps the long from overflowing on long
				// digit runs. It also lets "-2147483648" negate to exactly int.MinValue, and
				// anything more negative clamps there too.
				if (nValue > (long)int.MaxValue + 1)
					nValue = (long)int.MaxValue + 1;
				nPos++;
			}

			if (bNegative)
				nValue = -nValue;

			// Only the positive side can exceed the int range here, for example "99999999999"
			// becomes 2147483647.
			if (nValue > int.MaxValue)
				nValue = int.MaxValue;

			return (int)nValue;
		}
		//-----------------------------------------------------------------------------------
		protected void UpdateRadioDependencies()
		{
			// Only radioRenderNormal is checked, which works because the two buttons share a group
			// and exactly one is checked.
			if (radioRenderNormal.Checked)
			{
				textBoxFBOWidth.Enabled = false;
				textBoxFBOHeight.Enabled = false;
				labelFBOWidth.Enabled = false;
				labelFBOHeight.Enabled = false;
			}
			else
			{
				textBoxFBOWidth.Enabled = true;
				textBoxFBOHeight.Enabled = true;
				labelFBOWidth.Enabled = true;
				labelFBOHeight.Enabled = true;	
			}
		}
		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the child controls are disposed by the
			// base Form.
			if (disposing)
			{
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxAspect = new System.Windows.Forms.ComboBox();
			this.labelDeviceAspect = new System.Windows.Forms.Label();
			this.textBoxAVIFramerate = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxLayerCount = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxLockFXLayer = new System.Windows.Forms.CheckBox();
			this.checkBoxSnapToGrid = new System.Windows.Forms.CheckBox();
			this.checkBoxMultisampling = new System.Windows.Forms.CheckBox();
			this.groupOpenGL = new System.Windows.Forms.GroupBox();
			this.labelFBOHeight = new System.Windows.Forms.Label();
			this.labelFBOWidth = new System.Windows.Forms.Label();
			this.textBoxFBOHeight = new System.Windows.Forms.TextBox();
			this.textBoxFBOWidth = new System.Windows.Forms.TextBox();
			this.radioRenderFBO = new System.Windows.Forms.RadioButton();
			this.radioRenderNormal = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupOpenGL.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(144, 454);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(32, 454);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.comboBoxAspect,
																					this.labelDeviceAspect,
																					this.textBoxAVIFramerate,
																					this.label2,
																					this.textBoxLayerCount,
																					this.label1,
																					this.checkBoxLockFXLayer,
																					this.checkBoxSnapToGrid});
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(232, 232);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Editor settings";
			// 
			// comboBoxAspect
			// 
			this.comboBoxAspect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAspect.Items.AddRange(new object[] {
																"4:3",
																"5:4",
																"16:9",
																"16:10",
																"2:1"});
			this.comboBoxAspect.Location = new System.Drawing.Point(64, 192);
			this.comboBoxAspect.Name = "comboBoxAspect";
			this.comboBoxAspect.Size = new System.Drawing.Size(104, 21);
			this.comboBoxAspect.TabIndex = 7;
			// 
			// labelDeviceAspect
			// 
			this.labelDeviceAspect.Location = new System.Drawing.Point(64, 168);
			this.labelDeviceAspect.Name = "labelDeviceAspect";
			this.labelDeviceAspect.Size = new System.Drawing.Size(120, 24);
			this.labelDeviceAspect.TabIndex = 6;
			this.labelDeviceAspect.Text = "Monitor aspect ratio:";
			this.labelDeviceAspect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxAVIFramerate
			// 
			this.textBoxAVIFramerate.Location = new System.Drawing.Point(120, 136);
			this.textBoxAVIFramerate.Name = "textBoxAVIFramerate";
			this.textBoxAVIFramerate.Size = new System.Drawing.Size(56, 20);
			this.textBoxAVIFramerate.TabIndex = 5;
			this.textBoxAVIFramerate.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 136);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 24);
			this.label2.TabIndex = 4;
			this.label2.Text = "AVI Framerate:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxLayerCount
			// 
			this.textBoxLayerCount.Location = new System.Drawing.Point(120, 104);
			this.textBoxLayerCount.Name = "textBoxLayerCount";
			this.textBoxLayerCount.Size = new System.Drawing.Size(56, 20);
			this.textBoxLayerCount.TabIndex = 3;
			this.textBoxLayerCount.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "Layer Count:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// checkBoxLockFXLayer
			// 
			this.checkBoxLockFXLayer.Location = new System.Drawing.Point(24, 64);
			this.checkBoxLockFXLayer.Name = "checkBoxLockFXLayer";
			this.checkBoxLockFXLayer.Size = new System.Drawing.Size(168, 24);
			this.checkBoxLockFXLayer.TabIndex = 1;
			this.checkBoxLockFXLayer.Text = "Lock FX layer when moving";
			// 
			// checkBoxSnapToGrid
			// 
			this.checkBoxSnapToGrid.Location = new System.Drawing.Point(24, 32);
			this.checkBoxSnapToGrid.Name = "checkBoxSnapToGrid";
			this.checkBoxSnapToGrid.TabIndex = 0;
			this.checkBoxSnapToGrid.Text = "Snap to grid";
			// 
			// checkBoxMultisampling
			// 
			this.checkBoxMultisampling.Location = new System.Drawing.Point(40, 32);
			this.checkBoxMultisampling.Name = "checkBoxMultisampling";
			this.checkBoxMultisampling.Size = new System.Drawing.Size(176, 32);
			this.checkBoxMultisampling.TabIndex = 0;
			this.checkBoxMultisampling.Text = "Use multisampling if available (Requires program restart)";
			// 
			// groupOpenGL
			// 
			this.groupOpenGL.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.labelFBOHeight,
																					  this.labelFBOWidth,
																					  this.textBoxFBOHeight,
																					  this.textBoxFBOWidth,
																					  this.radioRenderFBO,
																					  this.radioRenderNormal,
																					  this.checkBoxMultisampling});
			this.groupOpenGL.Location = new System.Drawing.Point(16, 248);
			this.groupOpenGL.Name = "groupOpenGL";
			this.groupOpenGL.Size = new System.Drawing.Size(232, 192);
			this.groupOpenGL.TabIndex = 1;
			this.groupOpenGL.TabStop = false;
			this.groupOpenGL.Text = "OpenGL settings";
			// 
			// labelFBOHeight
			// 
			this.labelFBOHeight.Location = new System.Drawing.Point(88, 150);
			this.labelFBOHeight.Name = "labelFBOHeight";
			this.labelFBOHeight.Size = new System.Drawing.Size(40, 16);
			this.labelFBOHeight.TabIndex = 5;
			this.labelFBOHeight.Text = "Height";
			this.labelFBOHeight.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// labelFBOWidth
			// 
			this.labelFBOWidth.Location = new System.Drawing.Point(88, 126);
			this.labelFBOWidth.Name = "labelFBOWidth";
			this.labelFBOWidth.Size = new System.Drawing.Size(40, 16);
			this.labelFBOWidth.TabIndex = 3;
			this.labelFBOWidth.Text = "Width";
			this.labelFBOWidth.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// textBoxFBOHeight
			// 
			this.textBoxFBOHeight.Location = new System.Drawing.Point(136, 150);
			this.textBoxFBOHeight.Name = "textBoxFBOHeight";
			this.textBoxFBOHeight.Size = new System.Drawing.Size(48, 20);
			this.textBoxFBOHeight.TabIndex = 6;
			this.textBoxFBOHeight.Text = "1024";
			// 
			// textBoxFBOWidth
			// 
			this.textBoxFBOWidth.Location = new System.Drawing.Point(136, 126);
			this.textBoxFBOWidth.Name = "textBoxFBOWidth";
			this.textBoxFBOWidth.Size = new System.Drawing.Size(48, 20);
			this.textBoxFBOWidth.TabIndex = 4;
			this.textBoxFBOWidth.Text = "1024";
			// 
			// radioRenderFBO
			// 
			this.radioRenderFBO.Location = new System.Drawing.Point(40, 96);
			this.radioRenderFBO.Name = "radioRenderFBO";
			this.radioRenderFBO.Size = new System.Drawing.Size(136, 24);
			this.radioRenderFBO.TabIndex = 2;
			this.radioRenderFBO.Text = "Use FBO for viewport:";
			this.radioRenderFBO.CheckedChanged += new System.EventHandler(this.radioRenderFBO_CheckedChanged);
			// 
			// radioRenderNormal
			// 
			this.radioRenderNormal.Checked = true;
			this.radioRenderNormal.Location = new System.Drawing.Point(40, 72);
			this.radioRenderNormal.Name = "radioRenderNormal";
			this.radioRenderNormal.Size = new System.Drawing.Size(160, 24);
			this.radioRenderNormal.TabIndex = 1;
			this.radioRenderNormal.TabStop = true;
			this.radioRenderNormal.Text = "Normal viewport rendering";
			this.radioRenderNormal.CheckedChanged += new System.EventHandler(this.radioRenderNormal_CheckedChanged);
			// 
			// FormEnvironmentSettings
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(266, 494);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1,
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.groupOpenGL});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormEnvironmentSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Environment settings";
			this.groupBox1.ResumeLayout(false);
			this.groupOpenGL.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//-----------------------------------------------------------------------------------
		private void radioRenderNormal_CheckedChanged(object sender, System.EventArgs e)
		{
			// A switch raises CheckedChanged on both buttons, so this runs twice; the result is
			// the same either way.
			UpdateRadioDependencies();
		}
		//-----------------------------------------------------------------------------------
		private void radioRenderFBO_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateRadioDependencies();		
		}
		//-----------------------------------------------------------------------------------
	}
}
