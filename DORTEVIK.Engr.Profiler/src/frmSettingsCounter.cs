/*
 * Copies the sample mode and sample time from data.ee into the form and passes the same Data to
 * the size panel, which Restore fills. OK writes the mode index and the truncated sample time,
 * lets the panel Save, then calls data.ee.Update(). Default Sizes acts only on the panel, and
 * Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AMS.TextBox;
using DORTEVIK.Engr.Profiler.Controls;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Dialog for the sample mode, the sample time and the eight channel sizes. Data changes only
	/// on OK.
	/// </summary>
	public class frmSettingsCounter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonDefaults;
		private System.Windows.Forms.Label labelMode;
		private System.Windows.Forms.ComboBox cboBoxMode;
		private System.Windows.Forms.Label labelSampleTime;
		private AMS.TextBox.NumericTextBox numericTextBoxSampleTime;
		private System.Windows.Forms.Label labelSampleTimeUnit;
		private DORTEVIK.Engr.Profiler.Controls.CtrlPanelSize ctrlPanelSize1;
		private System.ComponentModel.Container components = null;

		private Data data;

		public frmSettingsCounter(Data data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.data = data;

			// The combo follows en.Mode; a stored mode outside it falls back to Single.
			this.cboBoxMode.SelectedIndex = (data.ee.usOpMode > (ushort)en.Mode.TEST ? 0 : data.ee.usOpMode);
			numericTextBoxSampleTime.Double = data.ee.ulSampleTime;

			ctrlPanelSize1.Data = data;
			ctrlPanelSize1.Restore();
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
			this.buttonDefaults = new System.Windows.Forms.Button();
			this.labelMode = new System.Windows.Forms.Label();
			this.cboBoxMode = new System.Windows.Forms.ComboBox();
			this.labelSampleTime = new System.Windows.Forms.Label();
			this.numericTextBoxSampleTime = new AMS.TextBox.NumericTextBox();
			this.labelSampleTimeUnit = new System.Windows.Forms.Label();
			this.ctrlPanelSize1 = new DORTEVIK.Engr.Profiler.Controls.CtrlPanelSize();
			this.SuspendLayout();
			// 
			// labelMode
			// 
			this.labelMode.Location = new System.Drawing.Point( 8, 8 );
			this.labelMode.Name = "labelMode";
			this.labelMode.Size = new System.Drawing.Size( 80, 20 );
			this.labelMode.TabIndex = 20;
			this.labelMode.Text = "Sample Mode";
			this.labelMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboBoxMode
			// 
			this.cboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxMode.Items.AddRange( new object[] {
															 "Single",
															 "Repeat",
															 "Test"} );
			this.cboBoxMode.Location = new System.Drawing.Point( 96, 8 );
			this.cboBoxMode.Name = "cboBoxMode";
			this.cboBoxMode.Size = new System.Drawing.Size( 88, 21 );
			this.cboBoxMode.TabIndex = 1;
			// 
			// labelSampleTime
			// 
			this.labelSampleTime.Location = new System.Drawing.Point( 8, 40 );
			this.labelSampleTime.Name = "labelSampleTime";
			this.labelSampleTime.Size = new System.Drawing.Size( 80, 20 );
			this.labelSampleTime.TabIndex = 21;
			this.labelSampleTime.Text = "Sample Time";
			this.labelSampleTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxSampleTime
			// 
			this.numericTextBoxSampleTime.AllowNegative = false;
			this.numericTextBoxSampleTime.DigitsInGroup = 0;
			this.numericTextBoxSampleTime.Flags = 65536;
			this.numericTextBoxSampleTime.Location = new System.Drawing.Point( 96, 40 );
			this.numericTextBoxSampleTime.MaxDecimalPlaces = 0;
			this.numericTextBoxSampleTime.MaxWholeDigits = 5;
			this.numericTextBoxSampleTime.Name = "numericTextBoxSampleTime";
			this.numericTextBoxSampleTime.Prefix = "";
			this.numericTextBoxSampleTime.RangeMax = 99999;
			this.numericTextBoxSampleTime.RangeMin = 1;
			this.numericTextBoxSampleTime.Size = new System.Drawing.Size( 56, 20 );
			this.numericTextBoxSampleTime.TabIndex = 2;
			this.numericTextBoxSampleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelSampleTimeUnit
			// 
			this.labelSampleTimeUnit.Location = new System.Drawing.Point( 152, 40 );
			this.labelSampleTimeUnit.Name = "labelSampleTimeUnit";
			this.labelSampleTimeUnit.Size = new System.Drawing.Size( 32, 20 );
			this.labelSampleTimeUnit.TabIndex = 22;
			this.labelSampleTimeUnit.Text = "Sec";
			this.labelSampleTimeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ctrlPanelSize1
			// 
			this.ctrlPanelSize1.Location = new System.Drawing.Point( 192, 8 );
			this.ctrlPanelSize1.Name = "ctrlPanelSize1";
			this.ctrlPanelSize1.Size = new System.Drawing.Size( 96, 224 );
			this.ctrlPanelSize1.TabIndex = 3;
			// 
			// buttonDefaults
			// 
			this.buttonDefaults.Location = new System.Drawing.Point( 96, 208 );
			this.buttonDefaults.Name = "buttonDefaults";
			this.buttonDefaults.Size = new System.Drawing.Size( 88, 24 );
			this.buttonDefaults.TabIndex = 4;
			this.buttonDefaults.Text = "Default Sizes";
			this.buttonDefaults.Click += new System.EventHandler( this.buttonDefaults_Click );
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 240 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 216, 240 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// frmSettingsCounter
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 296, 272 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.buttonDefaults );
			this.Controls.Add( this.ctrlPanelSize1 );
			this.Controls.Add( this.labelSampleTimeUnit );
			this.Controls.Add( this.numericTextBoxSampleTime );
			this.Controls.Add( this.labelSampleTime );
			this.Controls.Add( this.cboBoxMode );
			this.Controls.Add( this.labelMode );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSettingsCounter";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Counter Settings";
			this.ResumeLayout( false );

		}
		#endregion

		private void buttonDefaults_Click(object sender, System.EventArgs e)
		{
			ctrlPanelSize1.Defaults();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			numericTextBoxSampleTime.Validate();
			// The item index is stored as the mode number, so reordering the three items changes
			// which mode each choice writes.
			data.ee.usOpMode = ( ushort )cboBoxMode.SelectedIndex;
			// The box allows whole numbers from 1 to 99999, which fit in uint.
			data.ee.ulSampleTime = ( uint )numericTextBoxSampleTime.Double;
			// Save comes before Update so that whatever the panel writes into data is in place
			// when Update runs.
			ctrlPanelSize1.Save();
			data.ee.Update();
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
