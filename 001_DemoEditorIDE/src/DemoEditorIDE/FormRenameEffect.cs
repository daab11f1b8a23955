/*
 * A modal dialog for renaming an effect. Init puts the current name into the prompt and pre-fills
 * the text box. After the dialog closes, GetEffectName returns whatever is in the box. OK and
 * Cancel only set DialogResult, so the caller must check that result and decide whether the
 * returned name is used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorIDE
{
	public class FormRenameEffect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxRename;
		private System.Windows.Forms.Label labelRename;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormRenameEffect()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			
			InitializeComponent();
		}
		//-----------------------------------------------------------------------------
		public void Init(string pStrEffectName)
		{
			// A null name shows as an empty string in the prompt, because string concatenation
			// treats null as empty.
			labelRename.Text = "Type a new name for " + pStrEffectName + ":";
			textBoxRename.Text = pStrEffectName;
		}
		//-----------------------------------------------------------------------------
		public string GetEffectName()
		{
			// Returned as typed, with no trimming or validation, so it may be empty or unchanged.
			return textBoxRename.Text;
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormRenameEffect));
			this.textBoxRename = new System.Windows.Forms.TextBox();
			this.labelRename = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxRename
			// 
			this.textBoxRename.Location = new System.Drawing.Point(16, 48);
			this.textBoxRename.Name = "textBoxRename";
			this.textBoxRename.Size = new System.Drawing.Size(264, 20);
			this.textBoxRename.TabIndex = 0;
			this.textBoxRename.Text = "";
			// 
			// labelRename
			// 
			this.labelRename.Location = new System.Drawing.Point(16, 24);
			this.labelRename.Name = "labelRename";
			this.labelRename.Size = new System.Drawing.Size(264, 16);
			this.labelRename.TabIndex = 1;
			this.labelRename.Text = "Type new name:";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(48, 104);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(160, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormRenameEffect
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(296, 146);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.labelRename,
																		  this.textBoxRename});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormRenameEffect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename effect";
			this.ResumeLayout(false);
		}
		#endregion
		//-----------------------------------------------------------------------------
	}
}
