/*
 * A user control for a number that is either a constant typed into a text box or handed to the
 * curve editor, chosen by two radio buttons. The value stays a string and is never parsed here.
 * While the control is visible, every text change raises OnConstantValueChanged and switches the
 * control to constant, and radio changes raise OnRadioButtonChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for DlgEditNumerical.
	/// </summary>
	public class DlgEditNumerical : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textConstantValue;
		private System.Windows.Forms.RadioButton radioConstant;
		private System.Windows.Forms.RadioButton radioCurveEditor;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public delegate void __Delegate_OnConstantValueChanged( string pStrNewValue ) ; 
		public event __Delegate_OnConstantValueChanged OnConstantValueChanged;

		public delegate void __Delegate_OnRadioButtonChanged() ; 
		public event __Delegate_OnRadioButtonChanged OnRadioButtonChanged;

		public DlgEditNumerical()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool IsConstant()
		{
			return (radioConstant.Checked ? true : false) ;
		}

		/// <summary>
		/// bLocked disables only the curve editor option. A locked value can still be constant, but
		/// the curve radio button cannot be chosen.
		/// </summary>
		public bool SetConstant ( bool bConstant, bool bLocked )
		{
			radioConstant.Checked = bConstant ;
			radioCurveEditor.Checked = !bConstant ;
			radioCurveEditor.Enabled = !bLocked ;

			return true ;
		}

		public string GetConstantValue()
		{
			return (textConstantValue.Text) ; 

		}
		public void SetConstantValue(string pStrNewValue)
		{
			// Setting Text fires TextChanged, so on a visible control this also raises
			// OnConstantValueChanged and selects the constant option.
			textConstantValue.Text = pStrNewValue ;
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
			this.radioCurveEditor = new System.Windows.Forms.RadioButton();
			this.textConstantValue = new System.Windows.Forms.TextBox();
			this.radioConstant = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// radioCurveEditor
			// 
			this.radioCurveEditor.Location = new System.Drawing.Point(16, 53);
			this.radioCurveEditor.Name = "radioCurveEditor";
			this.radioCurveEditor.Size = new System.Drawing.Size(128, 24);
			this.radioCurveEditor.TabIndex = 5;
			this.radioCurveEditor.Text = "Use curve editor";
			this.radioCurveEditor.CheckedChanged += new System.EventHandler(this.radioCurveEditor_CheckedChanged);
			// 
			// textConstantValue
			// 
			this.textConstantValue.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.textConstantValue.Location = new System.Drawing.Point(168, 16);
			this.textConstantValue.Name = "textConstantValue";
			this.textConstantValue.Size = new System.Drawing.Size(72, 20);
			this.textConstantValue.TabIndex = 4;
			this.textConstantValue.Text = "";
			this.textConstantValue.TextChanged += new System.EventHandler(this.textConstantValue_TextChanged);
			// 
			// radioConstant
			// 
			this.radioConstant.Location = new System.Drawing.Point(16, 13);
			this.radioConstant.Name = "radioConstant";
			this.radioConstant.Size = new System.Drawing.Size(144, 24);
			this.radioConstant.TabIndex = 3;
			this.radioConstant.Text = "Specify constant value:";
			this.radioConstant.CheckedChanged += new System.EventHandler(this.radioConstant_CheckedChanged);
			// 
			// DlgEditNumerical
			// 
			this.Controls.Add(this.radioCurveEditor);
			this.Controls.Add(this.textConstantValue);
			this.Controls.Add(this.radioConstant);
			this.Name = "DlgEditNumerical";
			this.Size = new System.Drawing.Size(256, 90);
			this.ResumeLayout(false);
		}
		#endregion

		private void textConstantValue_TextChanged(object sender, System.EventArgs e)
		{
			if (  this.Visible )
			{ 
				// Firing event on each key press 
				// Trap empty string 
				if ( textConstantValue.Text.Length < 1 )
					raise_OnConstantValueChanged ( "" ) ;
				else
					raise_OnConstantValueChanged ( textConstantValue.Text ) ; 
				// Also constant wanted now ?
				this.SetConstant ( true, !radioCurveEditor.Enabled ) ;
			}
		}

		private void radioConstant_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( this.Visible )
				raise_OnRadioButtonChanged() ;
		}

		private void radioCurveEditor_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( this.Visible )
				raise_OnRadioButtonChanged() ;
		}

		protected void raise_OnConstantValueChanged( string pStrNewValue )
		{
			if ( OnConstantValueChanged != null )
				OnConstantValueChanged ( pStrNewValue ) ;
		}

		protected void raise_OnRadioButtonChanged()
		{
			if ( OnRadioButtonChanged != null )
				OnRadioButtonChanged() ;
		}
	}
}
