/*
 * Shows the picked color on its button, then reads the constant's r, g, b through pointers and
 * raises the value-changed event with them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DemoEditorControls
{
	public partial class DlgEditColor
	{
		private void buttonChooseColor_Click(object sender, System.EventArgs e)
		{
			if ( colorDialog.ShowDialog() == DialogResult.OK )
			{
				buttonChooseColor.BackColor = colorDialog.Color ;
				buttonChooseColor.ForeColor = Color.Black ;

				float r, g, b ;
				unsafe
				{
					GetConstantValue( &r, &g, &b ) ;
				}
				raise_OnConstantValueChanged( r, g, b ) ;
			}
		}
	}
}
