/*
 * Shows fixed shortcut text that the user can scroll but not edit. The form has no logic beyond
 * its designer setup; the caller only shows it and disposes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorIDE
{
	/// <summary>
	/// Modal help dialog listing the keyboard shortcuts of the editor. It only shows text; OK
	/// closes it through its DialogResult.
	/// </summary>
	public class FormShortcuts : System.Windows.Forms.Form
	{
		/// <summary>
		/// Courier New keeps the space-padded key column aligned with the descriptions, and without
		/// a tab stop the box never takes the focus from OK.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxShortcuts;
		/// <summary>
		/// This button is both AcceptButton and CancelButton, so Enter and Escape each close the
		/// dialog with OK.
		/// </summary>
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormShortcuts()
		{
			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//

			InitializeComponent();
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// InitializeComponent never fills components, so this stays null and only the base
				// Dispose runs.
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
			this.textBoxShortcuts = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxShortcuts
			// 
			this.textBoxShortcuts.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxShortcuts.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxShortcuts.Location = new System.Drawing.Point(16, 16);
			this.textBoxShortcuts.Multiline = true;
			this.textBoxShortcuts.Name = "textBoxShortcuts";
			this.textBoxShortcuts.ReadOnly = true;
			this.textBoxShortcuts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxShortcuts.Size = new System.Drawing.Size(560, 264);
			this.textBoxShortcuts.TabIndex = 1;
			this.textBoxShortcuts.TabStop = false;
			this.textBoxShortcuts.Text = "Space                Play / Pause\r\n" +
				"Backspace            Stop\r\n" +
				"P                    Play from checkpoint\r\n" +
				"C                    Set checkpoint\r\n" +
				"M                    Add time mark\r\n" +
				"Left / Right         Step time by 0.1 s (with Shift: 1 s)\r\n" +
				"Page Up / Page Down  Scroll one page back / forward\r\n" +
				"Up / Down            Scroll layers\r\n" +
				"+ / -                Zoom in / out\r\n" +
				"Ctrl + arrows        Select the next effect left / right / above / below\r\n" +
				"Alt + Left / Right   Move the active effect one snap step\r\n" +
				"Alt + Up / Down      Move the active effect one layer\r\n" +
				"\r\n" +
				"Shortcuts work while the time guide, timeline or an editor tab has the focus (Edit > Restore timeline focus).";
			this.textBoxShortcuts.WordWrap = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(252, 296);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// FormShortcuts
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(592, 336);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.textBoxShortcuts});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormShortcuts";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Keyboard shortcuts";
			this.ResumeLayout(false);
		}
		#endregion
		//-----------------------------------------------------------------------------
	}
}
