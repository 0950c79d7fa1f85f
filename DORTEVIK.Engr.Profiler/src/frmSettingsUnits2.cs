/*
 * Fills three drop-down lists from the member names of Units.eTemp, Units.ePres and
 * Units.eCountVol and selects the indices currently held in units. OK writes the three selected
 * indices back to the Units properties, and Cancel closes without touching units.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Dialog for the temperature, pressure and count-volume units, saved through Units on OK.
	/// </summary>
	public class frmSettingsUnits2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelTemp;
		private System.Windows.Forms.ComboBox cboBoxTemp;
		private System.Windows.Forms.Label labelPres;
		private System.Windows.Forms.ComboBox cboBoxPres;
		private System.Windows.Forms.Label labelCountVol;
		private System.Windows.Forms.ComboBox cboBoxCountVol;
		private System.ComponentModel.Container components = null;

		private Units units;

		public frmSettingsUnits2(Data data, Units units)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.units = units;

			Fill(cboBoxTemp, typeof(Units.eTemp), units.Temp);
			Fill(cboBoxPres, typeof(Units.ePres), units.Pres);
			Fill(cboBoxCountVol, typeof(Units.eCountVol), units.CountVol);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelTemp = new System.Windows.Forms.Label();
			this.cboBoxTemp = new System.Windows.Forms.ComboBox();
			this.labelPres = new System.Windows.Forms.Label();
			this.cboBoxPres = new System.Windows.Forms.ComboBox();
			this.labelCountVol = new System.Windows.Forms.Label();
			this.cboBoxCountVol = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// labelTemp
			// 
			this.labelTemp.Location = new System.Drawing.Point( 8, 8 );
			this.labelTemp.Name = "labelTemp";
			this.labelTemp.Size = new System.Drawing.Size( 88, 20 );
			this.labelTemp.TabIndex = 20;
			this.labelTemp.Text = "Temperature";
			this.labelTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboBoxTemp
			// 
			this.cboBoxTemp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxTemp.Location = new System.Drawing.Point( 104, 8 );
			this.cboBoxTemp.Name = "cboBoxTemp";
			this.cboBoxTemp.Size = new System.Drawing.Size( 72, 21 );
			this.cboBoxTemp.TabIndex = 1;
			// 
			// labelPres
			// 
			this.labelPres.Location = new System.Drawing.Point( 8, 32 );
			this.labelPres.Name = "labelPres";
			this.labelPres.Size = new System.Drawing.Size( 88, 20 );
			this.labelPres.TabIndex = 21;
			this.labelPres.Text = "Pressure";
			this.labelPres.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboBoxPres
			// 
			this.cboBoxPres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxPres.Location = new System.Drawing.Point( 104, 32 );
			this.cboBoxPres.Name = "cboBoxPres";
			this.cboBoxPres.Size = new System.Drawing.Size( 72, 21 );
			this.cboBoxPres.TabIndex = 2;
			// 
			// labelCountVol
			// 
			this.labelCountVol.Location = new System.Drawing.Point( 8, 56 );
			this.labelCountVol.Name = "labelCountVol";
			this.labelCountVol.Size = new System.Drawing.Size( 88, 20 );
			this.labelCountVol.TabIndex = 22;
			this.labelCountVol.Text = "Count Volume";
			this.labelCountVol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboBoxCountVol
			// 
			this.cboBoxCountVol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxCountVol.Location = new System.Drawing.Point( 104, 56 );
			this.cboBoxCountVol.Name = "cboBoxCountVol";
			this.cboBoxCountVol.Size = new System.Drawing.Size( 72, 21 );
			this.cboBoxCountVol.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 88 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 104, 88 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// frmSettingsUnits2
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 184, 120 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.cboBoxCountVol );
			this.Controls.Add( this.labelCountVol );
			this.Controls.Add( this.cboBoxPres );
			this.Controls.Add( this.labelPres );
			this.Controls.Add( this.cboBoxTemp );
			this.Controls.Add( this.labelTemp );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSettingsUnits2";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Units";
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Lists the unit names of the enum, all but its N_SIZE count, and selects the stored one.
		/// </summary>
		private static void Fill(ComboBox cbo, Type units, int selected)
		{
			// Enum.GetNames lists names in order of their underlying values, and the list index,
			// not the value, is what gets stored; they agree only while the members run 0, 1, 2
			// with N_SIZE after them. For members A=0, B=1, N_SIZE=2 the list is A, B and index 1
			// means B.
			foreach (string name in Enum.GetNames(units))
			{
				if (name != "N_SIZE")
					cbo.Items.Add(name);
			}
			// A stored index of -1 or past the last name selects nothing.
			if (selected >= 0 && selected < cbo.Items.Count)
				cbo.SelectedIndex = selected;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Any list left with nothing selected writes -1 to its property.
			units.Temp = cboBoxTemp.SelectedIndex;
			units.Pres = cboBoxPres.SelectedIndex;
			units.CountVol = cboBoxCountVol.SelectedIndex;
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
