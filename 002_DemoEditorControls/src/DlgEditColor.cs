/*
 * A user control that offers a choice between a constant RGB color and the color editor, using two
 * radio buttons and a swatch button. The constant is held in the ColorDialog's Color.
 * SetConstantValue writes it as 0–255 bytes and also paints the swatch, and GetConstantValue reads
 * it back as 0–1 floats. Radio changes are passed on as OnRadioButtonChanged only while the
 * control is visible, so setup done before it is shown raises nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for DlgEditColor.
	/// </summary>
	public partial class DlgEditColor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button buttonChooseColor;
		private System.Windows.Forms.RadioButton radioConstant;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.RadioButton radioColorEditor;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public delegate void __Delegate_OnConstantValueChanged( float r, float g, float b) ; 
		public event __Delegate_OnConstantValueChanged OnConstantValueChanged;

		public delegate void __Delegate_OnRadioButtonChanged() ; 
		public event __Delegate_OnRadioButtonChanged OnRadioButtonChanged;


		public DlgEditColor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool IsConstant()
		{
			return (radioConstant.Checked ? true : false) ;
		}

		public bool SetConstant ( bool bConstant )
		{
			// Both buttons are set explicitly so they stay consistent. While the control is
			// visible, each button whose state flips raises OnRadioButtonChanged.
			radioConstant.Checked = bConstant ;
			radioColorEditor.Checked = !bConstant ;

			return true ;
		}

		/// <summary>
		/// Each non-null pointer gets one channel divided by 255, and a null pointer skips that
		/// channel. Values do not round-trip exactly: 0.5 stored as 127 reads back as about 0.498.
		/// </summary>
		public unsafe bool GetConstantValue( float* r, float* g, float* b)
		{
			Color col ;
			col = colorDialog.Color ;
			unsafe
			{
				if ( r != null )
					*r = col.R / 255f ;

				if ( g != null )
					*g = col.G / 255f ;

				if ( b != null )
					*b = col.B / 255f ;
			}
			return true ;
		}

		/// <summary>
		/// Each channel is scaled by 255, truncated toward zero, then clamped to 0–255. For
		/// example, 0.5 gives 127, 1.2 gives 306 clamped to 255, and -0.1 gives -25 clamped to 0.
		/// </summary>
		public void SetConstantValue(float fRed, float fGreen, float fBlue)
		{
			int r, g, b ;
			r = (int)(fRed * 255f) ;
			g = (int)(fGreen * 255f) ;
			b = (int)(fBlue * 255f) ;
			if ( r < 0 )
				r = 0 ;
			if ( r > 255 )
				r = 255 ;

			if ( g < 0 )
				g = 0 ;
			if ( g > 255 )
				g = 255 ;

			if ( b < 0 )
				b = 0 ;
			if ( b > 255 )
				b = 255 ;
			
			colorDialog.Color = Color.FromArgb ( r, g, b ) ;
			buttonChooseColor.BackColor = colorDialog.Color ;
			buttonChooseColor.ForeColor = Color.Black ;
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
			this.buttonChooseColor = new System.Windows.Forms.Button();
			this.radioColorEditor = new System.Windows.Forms.RadioButton();
			this.radioConstant = new System.Windows.Forms.RadioButton();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// buttonChooseColor
			// 
			this.buttonChooseColor.BackColor = System.Drawing.SystemColors.WindowText;
			this.buttonChooseColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonChooseColor.Location = new System.Drawing.Point(183, 13);
			this.buttonChooseColor.Name = "buttonChooseColor";
			this.buttonChooseColor.Size = new System.Drawing.Size(48, 24);
			this.buttonChooseColor.TabIndex = 9;
			this.buttonChooseColor.Click += new System.EventHandler(this.buttonChooseColor_Click);
			// 
			// radioColorEditor
			// 
			this.radioColorEditor.Location = new System.Drawing.Point(16, 53);
			this.radioColorEditor.Name = "radioColorEditor";
			this.radioColorEditor.Size = new System.Drawing.Size(136, 24);
			this.radioColorEditor.TabIndex = 8;
			this.radioColorEditor.Text = "Use color editor";
			this.radioColorEditor.CheckedChanged += new System.EventHandler(this.radioColorEditor_CheckedChanged);
			// 
			// radioConstant
			// 
			this.radioConstant.Location = new System.Drawing.Point(16, 13);
			this.radioConstant.Name = "radioConstant";
			this.radioConstant.Size = new System.Drawing.Size(152, 24);
			this.radioConstant.TabIndex = 7;
			this.radioConstant.Text = "Specify constant color:";
			this.radioConstant.CheckedChanged += new System.EventHandler(this.radioConstant_CheckedChanged);
			// 
			// colorDialog
			// 
			this.colorDialog.Color = System.Drawing.Color.White;
			this.colorDialog.FullOpen = true;
			// 
			// DlgEditColor
			// 
			this.Controls.Add(this.buttonChooseColor);
			this.Controls.Add(this.radioColorEditor);
			this.Controls.Add(this.radioConstant);
			this.Name = "DlgEditColor";
			this.Size = new System.Drawing.Size(256, 90);
			this.ResumeLayout(false);
		}
		#endregion

		private void radioConstant_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( this.Visible )
				raise_OnRadioButtonChanged() ;
		}

		private void radioColorEditor_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( this.Visible )
				raise_OnRadioButtonChanged() ;
		}

		protected void raise_OnConstantValueChanged( float r, float g, float b )
		{
			if ( OnConstantValueChanged != null )
				OnConstantValueChanged ( r, g, b ) ;
		}

		protected void raise_OnRadioButtonChanged()
		{
			if ( OnRadioButtonChanged != null )
				OnRadioButtonChanged() ;
		}
	}
}
