/*
 * A user control that lists resource names in a drop-down to pick from, and stores a resource
 * class name string alongside for callers. Callers maintain the list by exact name with
 * AddResource, RemoveResource and RenameResource. A selection change raises OnResourceChanged only
 * while the control is visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DemoEditorControls
{
	/// <summary>
	/// Summary description for DlgEditResource.
	/// </summary>
	public class DlgEditResource : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Label labelSpecifyValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		string m_pStrResClassName ;

		public delegate void __Delegate_OnResourceChanged() ; 
		public event __Delegate_OnResourceChanged OnResourceChanged;

		public DlgEditResource()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_pStrResClassName = "";
		}

		public void RemoveResources()
		{
			// Clearing the selection first raises SelectedIndexChanged if an item was selected, so
			// a visible control reports the change before the items are removed.
			comboBox.SelectedIndex = -1 ;
			comboBox.Items.Clear() ;
		}

		public void AddResource(string pStrNewValue)
		{
			comboBox.Items.Add(pStrNewValue) ;
		}

		public void RemoveResource ( string pStrValue )
		{
			int nRes ;
			// Names are matched exactly, so a shorter name never hits a longer one.
			nRes = comboBox.Items.IndexOf ( pStrValue ) ; 
			if ( nRes != -1 )
				comboBox.Items.RemoveAt ( nRes ) ; 
		}

		public void RenameResource ( string pStrOldName, string pStrNewName )
		{
			int nRes ;
			nRes = comboBox.Items.IndexOf ( pStrOldName ) ; 
			if ( nRes != -1 )
				comboBox.Items [ nRes ] = pStrNewName ; 
		}


		public string GetActiveResource()
		{
			// Requires a selected item, because SelectedItem is null when none is chosen.
			return (comboBox.SelectedItem.ToString()) ;
		}

		public void SetActiveResource(string pStrNewValue)
		{
			int nRes ;
			nRes = comboBox.Items.IndexOf ( pStrNewValue ) ; 
			// IndexOf needs an exact match, not a prefix. An unknown name leaves the current
			// selection as it was.
			if ( nRes != -1 )
				comboBox.SelectedIndex = nRes ;
		}

		public string GetResourceClassName()
		{
			return m_pStrResClassName ;
		}

		public void SetResourceClassName(string pStrClassName)
		{
			m_pStrResClassName = pStrClassName ;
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
			this.comboBox.Location = new System.Drawing.Point(112, 35);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(128, 21);
			this.comboBox.TabIndex = 7;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelSpecifyValue
			// 
			this.labelSpecifyValue.Location = new System.Drawing.Point(12, 33);
			this.labelSpecifyValue.Name = "labelSpecifyValue";
			this.labelSpecifyValue.Size = new System.Drawing.Size(92, 24);
			this.labelSpecifyValue.TabIndex = 6;
			this.labelSpecifyValue.Text = "Select resource:";
			this.labelSpecifyValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DlgEditResource
			// 
			this.Controls.Add(this.comboBox);
			this.Controls.Add(this.labelSpecifyValue);
			this.Name = "DlgEditResource";
			this.Size = new System.Drawing.Size(256, 90);
			this.ResumeLayout(false);
		}

		#endregion

		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
			if ( this.Visible )
				raise_OnResourceChanged() ;
		}

		protected void raise_OnResourceChanged()
		{
			if ( OnResourceChanged != null )
				OnResourceChanged() ;
		}
	}
}
