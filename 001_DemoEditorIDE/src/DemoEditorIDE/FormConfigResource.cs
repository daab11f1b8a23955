/*
 * Collects a resource's name, file path and additional path in three text boxes; the browse button
 * can fill the file box from an open-file dialog that lists all files. The boxes are the only
 * state. Init writes them and the getters read them back untrimmed and unchecked, so the values
 * come back the same whether OK or Cancel closed the form. The caller must test the dialog result
 * itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorIDE
{
	/// <summary>
	/// Modal resource dialog, used both to add a resource and to edit an existing one. The caller
	/// fills it with Init, shows it, and reads GetResourceName, GetResourceFile and
	/// GetResourceAddPath back after OK. OK and Cancel close it through their DialogResult.
	/// </summary>
	public class FormConfigResource : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelFile;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.Button buttonBrowseFile;
		private System.Windows.Forms.Label labelAddPath;
		private System.Windows.Forms.TextBox textBoxAddPath;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.OpenFileDialog openResourceFileDialog;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The text boxes keep their text between showings of the same instance, so Init has to run
		/// before each ShowDialog.
		/// </summary>
		public FormConfigResource()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//

			InitializeComponent();
		}
		//-----------------------------------------------------------------------------
		public void Init(string pStrName, string pStrFile, string pStrAddPath, bool bNeedsAdditionalPath)
		{
			// Setting a TextBox's Text to null leaves the box empty, so null arguments come back
			// as empty strings.
			textBoxName.Text = pStrName;
			textBoxFile.Text = pStrFile;
			textBoxAddPath.Text = pStrAddPath;

			// The additional path only means something for resource classes that ask for one; for
			// the others the box is shown greyed out with whatever text it was given.
			textBoxAddPath.Enabled = bNeedsAdditionalPath;
			labelAddPath.Enabled = bNeedsAdditionalPath;
		}
		//-----------------------------------------------------------------------------
		public string GetResourceName()
		{
			return textBoxName.Text;
		}
		//-----------------------------------------------------------------------------
		public string GetResourceFile()
		{
			return textBoxFile.Text;
		}
		//-----------------------------------------------------------------------------
		public string GetResourceAddPath()
		{
			// Returns the text even while the box is disabled. For resource classes without an
			// additional path, this is whatever Init put there.
			return textBoxAddPath.Text;
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Same disposal pattern as the other dialogs: the designer container is released only
			// on an explicit Dispose.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		//-----------------------------------------------------------------------------
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelFile = new System.Windows.Forms.Label();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonBrowseFile = new System.Windows.Forms.Button();
			this.labelAddPath = new System.Windows.Forms.Label();
			this.textBoxAddPath = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.openResourceFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(16, 16);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(96, 20);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(120, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(240, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			// 
			// labelFile
			// 
			this.labelFile.Location = new System.Drawing.Point(16, 48);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(96, 20);
			this.labelFile.TabIndex = 2;
			this.labelFile.Text = "File:";
			this.labelFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new System.Drawing.Point(120, 48);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(208, 20);
			this.textBoxFile.TabIndex = 3;
			this.textBoxFile.Text = "";
			// 
			// buttonBrowseFile
			// 
			this.buttonBrowseFile.Location = new System.Drawing.Point(336, 47);
			this.buttonBrowseFile.Name = "buttonBrowseFile";
			this.buttonBrowseFile.Size = new System.Drawing.Size(24, 22);
			this.buttonBrowseFile.TabIndex = 4;
			this.buttonBrowseFile.Text = "...";
			this.buttonBrowseFile.Click += new System.EventHandler(this.buttonBrowseFile_Click);
			// 
			// labelAddPath
			// 
			this.labelAddPath.Location = new System.Drawing.Point(16, 80);
			this.labelAddPath.Name = "labelAddPath";
			this.labelAddPath.Size = new System.Drawing.Size(96, 20);
			this.labelAddPath.TabIndex = 5;
			this.labelAddPath.Text = "Additional path:";
			this.labelAddPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxAddPath
			// 
			this.textBoxAddPath.Location = new System.Drawing.Point(120, 80);
			this.textBoxAddPath.Name = "textBoxAddPath";
			this.textBoxAddPath.Size = new System.Drawing.Size(240, 20);
			this.textBoxAddPath.TabIndex = 6;
			this.textBoxAddPath.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(96, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(208, 120);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// openResourceFileDialog
			// 
			this.openResourceFileDialog.Filter = "All files (*.*)|*.*";
			this.openResourceFileDialog.Title = "Choose resource file";
			// 
			// FormConfigResource
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(378, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.textBoxAddPath,
																		  this.labelAddPath,
																		  this.buttonBrowseFile,
																		  this.textBoxFile,
																		  this.labelFile,
																		  this.textBoxName,
																		  this.labelName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormConfigResource";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Resource properties";
			this.ResumeLayout(false);
		}
		#endregion
		//-----------------------------------------------------------------------------
		private void buttonBrowseFile_Click(object sender, System.EventArgs e)
		{
			// The dialog starts on the file already in the box, if there is one. Cancelling leaves
			// the box as it was.
			openResourceFileDialog.FileName = textBoxFile.Text;
			// Passing this as owner keeps the file dialog modal over the resource dialog.
			if (openResourceFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The full path chosen replaces the box's text; the name and additional path boxes
				// are not touched.
				textBoxFile.Text = openResourceFileDialog.FileName;
			}
		}
		//-----------------------------------------------------------------------------
	}
}
