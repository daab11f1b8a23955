/*
 * A user control that shows a drop-down list of string options. Callers fill it with RemoveOptions
 * and AddOption, then read or set the selection by its text, and a selection change raises
 * OnComboChanged only while the control is visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for DlgEditCombo.
	/// </summary>
	public class DlgEditCombo : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Label labelSpecifyValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public delegate void __Delegate_OnComboChanged() ; 
		public event __Delegate_OnComboChanged OnComboChanged;

		public DlgEditCombo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void RemoveOptions()
		{
			comboBox.Items.Clear() ;
		}

		public void AddOption(string pStrNewValue)
		{
			comboBox.Items.Add(pStrNewValue) ;
		}

		public string GetActiveOption()
		{
			// Requires a selected item. With none, SelectedItem is null and the ToString call
			// fails.
			return (comboBox.SelectedItem.ToString()) ;
		}

		public void SetActiveOption(string pStrNewValue)
		{
			int nRes ;
			// FindString finds the first item that starts with the text, ignoring case, so "lin"
			// selects "Linear". With no match it returns -1, which clears the selection.
			nRes = comboBox.FindString ( pStrNewValue ) ; 
			comboBox.SelectedIndex = nRes ;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.labelSpecifyValue = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.Location = new System.Drawing.Point(108, 35);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(136, 21);
			this.comboBox.TabIndex = 7;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelSpecifyValue
			// 
			this.labelSpecifyValue.Location = new System.Drawing.Point(12, 33);
			this.labelSpecifyValue.Name = "labelSpecifyValue";
			this.labelSpecifyValue.Size = new System.Drawing.Size(80, 24);
			this.labelSpecifyValue.TabIndex = 6;
			this.labelSpecifyValue.Text = "Specify value:";
			this.labelSpecifyValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DlgEditCombo
			// 
			this.Controls.Add(this.comboBox);
			this.Controls.Add(this.labelSpecifyValue);
			this.Name = "DlgEditCombo";
			this.Size = new System.Drawing.Size(256, 90);
			this.ResumeLayout(false);
		}

		#endregion

		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( this.Visible )
				raise_OnComboChanged() ;
		}

		protected void raise_OnComboChanged()
		{
			if ( OnComboChanged != null )
				OnComboChanged() ;
		}
	}
}
