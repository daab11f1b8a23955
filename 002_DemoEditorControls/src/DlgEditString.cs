/*
 * A user control that wraps one labelled text box. SetString and GetString move the text in and
 * out, and every change to the text, whether typed or set, raises OnStringChanged while the
 * control is visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for DlgEditString.
	/// </summary>
	public class DlgEditString : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBoxString;
		private System.Windows.Forms.Label labelSpecifyString;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public delegate void __Delegate_OnStringChanged() ; 
		public event __Delegate_OnStringChanged OnStringChanged;


		public DlgEditString()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetString(string pStrNewValue)
		{
			textBoxString.Text = pStrNewValue ;
		}

		public string GetString()
		{
			return ( textBoxString.Text ) ;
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
			this.textBoxString = new System.Windows.Forms.TextBox();
			this.labelSpecifyString = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxString
			// 
			this.textBoxString.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.textBoxString.Location = new System.Drawing.Point(112, 35);
			this.textBoxString.Name = "textBoxString";
			this.textBoxString.Size = new System.Drawing.Size(128, 20);
			this.textBoxString.TabIndex = 3;
			this.textBoxString.Text = "";
			this.textBoxString.TextChanged += new System.EventHandler(this.textBoxString_TextChanged);
			// 
			// labelSpecifyString
			// 
			this.labelSpecifyString.Location = new System.Drawing.Point(16, 33);
			this.labelSpecifyString.Name = "labelSpecifyString";
			this.labelSpecifyString.Size = new System.Drawing.Size(80, 24);
			this.labelSpecifyString.TabIndex = 2;
			this.labelSpecifyString.Text = "Specify string:";
			this.labelSpecifyString.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DlgEditString
			// 
			this.Controls.Add(this.textBoxString);
			this.Controls.Add(this.labelSpecifyString);
			this.Name = "DlgEditString";
			this.Size = new System.Drawing.Size(256, 90);
			this.ResumeLayout(false);
		}
		#endregion
		private void textBoxString_TextChanged(object sender, System.EventArgs e)
		{
			// The Visible check stops text loaded into a hidden control from raising
			// OnStringChanged. Once the control is shown, each keystroke raises it, and since the
			// event carries no value, the text has to be read with GetString.
			if ( this.Visible )
				raise_OnStringChanged() ;

		}

		protected void raise_OnStringChanged()
		{
			if ( OnStringChanged != null )
				OnStringChanged() ;
		}
	}
}
