/*
 * Lets the user edit the unit id, slave address, baud rate index and four bits of the
 * configuration word held in data.ee. The constructor copies those fields into the controls. OK
 * copies them back, re-encodes the stored size with the new configuration word and then calls
 * data.ee.Update(). Cancel only closes, so data.ee keeps its earlier values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AMS.TextBox;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Dialog for the unit id, the slave address, the baud rate and the configuration bits that no
	/// other dialog edits. Data changes only on OK.
	/// </summary>
	public class frmSettingsConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelUnitId;
		private AMS.TextBox.NumericTextBox numericTextBoxUnitId;
		private System.Windows.Forms.Label labelSlaveAddr;
		private AMS.TextBox.NumericTextBox numericTextBoxSlaveAddr;
		private System.Windows.Forms.Label labelBaud;
		private System.Windows.Forms.ComboBox cboBoxBaud;
		private System.Windows.Forms.CheckBox checkBoxSize03;
		private System.Windows.Forms.CheckBox checkBoxSheath;
		private System.Windows.Forms.CheckBox checkBoxPrec2;
		private System.Windows.Forms.CheckBox checkBoxTerm;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The caller's Data, written in place on OK; the caller reads the edits from this same
		/// object.
		/// </summary>
		private Data data;

		public frmSettingsConfig(Data data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.data = data;

			numericTextBoxUnitId.Double = data.ee.usUnitId;
			numericTextBoxSlaveAddr.Double = data.ee.usSlaveAddr;
			cboBoxBaud.Items.AddRange(data.ee.BaudText);
			// usBaudRate is an index into BaudText; one outside it selects nothing.
			if (data.ee.usBaudRate < data.ee.BaudText.Length)
				cboBoxBaud.SelectedIndex = data.ee.usBaudRate;

			checkBoxSize03.Checked = IsSet(Data.Config.SIZE_03);
			checkBoxSheath.Checked = IsSet(Data.Config.SHEATH);
			checkBoxPrec2.Checked = IsSet(Data.Config.PREC_2);
			checkBoxTerm.Checked = IsSet(Data.Config.TERM);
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
			this.labelUnitId = new System.Windows.Forms.Label();
			this.numericTextBoxUnitId = new AMS.TextBox.NumericTextBox();
			this.labelSlaveAddr = new System.Windows.Forms.Label();
			this.numericTextBoxSlaveAddr = new AMS.TextBox.NumericTextBox();
			this.labelBaud = new System.Windows.Forms.Label();
			this.cboBoxBaud = new System.Windows.Forms.ComboBox();
			this.checkBoxSize03 = new System.Windows.Forms.CheckBox();
			this.checkBoxSheath = new System.Windows.Forms.CheckBox();
			this.checkBoxPrec2 = new System.Windows.Forms.CheckBox();
			this.checkBoxTerm = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// labelUnitId
			// 
			this.labelUnitId.Location = new System.Drawing.Point( 8, 8 );
			this.labelUnitId.Name = "labelUnitId";
			this.labelUnitId.Size = new System.Drawing.Size( 88, 20 );
			this.labelUnitId.TabIndex = 20;
			this.labelUnitId.Text = "Unit ID";
			this.labelUnitId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxUnitId
			// 
			this.numericTextBoxUnitId.AllowNegative = false;
			this.numericTextBoxUnitId.DigitsInGroup = 0;
			this.numericTextBoxUnitId.Flags = 65536;
			this.numericTextBoxUnitId.Location = new System.Drawing.Point( 104, 8 );
			this.numericTextBoxUnitId.MaxDecimalPlaces = 0;
			this.numericTextBoxUnitId.MaxWholeDigits = 2;
			this.numericTextBoxUnitId.Name = "numericTextBoxUnitId";
			this.numericTextBoxUnitId.Prefix = "";
			this.numericTextBoxUnitId.RangeMax = 99;
			this.numericTextBoxUnitId.RangeMin = 0;
			this.numericTextBoxUnitId.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxUnitId.TabIndex = 1;
			this.numericTextBoxUnitId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelSlaveAddr
			// 
			this.labelSlaveAddr.Location = new System.Drawing.Point( 8, 32 );
			this.labelSlaveAddr.Name = "labelSlaveAddr";
			this.labelSlaveAddr.Size = new System.Drawing.Size( 88, 20 );
			this.labelSlaveAddr.TabIndex = 21;
			this.labelSlaveAddr.Text = "Slave Address";
			this.labelSlaveAddr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxSlaveAddr
			// 
			this.numericTextBoxSlaveAddr.AllowNegative = false;
			this.numericTextBoxSlaveAddr.DigitsInGroup = 0;
			this.numericTextBoxSlaveAddr.Flags = 65536;
			this.numericTextBoxSlaveAddr.Location = new System.Drawing.Point( 104, 32 );
			this.numericTextBoxSlaveAddr.MaxDecimalPlaces = 0;
			this.numericTextBoxSlaveAddr.MaxWholeDigits = 3;
			this.numericTextBoxSlaveAddr.Name = "numericTextBoxSlaveAddr";
			this.numericTextBoxSlaveAddr.Prefix = "";
			this.numericTextBoxSlaveAddr.RangeMax = 247;
			this.numericTextBoxSlaveAddr.RangeMin = 1;
			this.numericTextBoxSlaveAddr.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxSlaveAddr.TabIndex = 2;
			this.numericTextBoxSlaveAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelBaud
			// 
			this.labelBaud.Location = new System.Drawing.Point( 8, 56 );
			this.labelBaud.Name = "labelBaud";
			this.labelBaud.Size = new System.Drawing.Size( 88, 20 );
			this.labelBaud.TabIndex = 22;
			this.labelBaud.Text = "Baud Rate";
			this.labelBaud.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboBoxBaud
			// 
			this.cboBoxBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxBaud.Location = new System.Drawing.Point( 104, 56 );
			this.cboBoxBaud.Name = "cboBoxBaud";
			this.cboBoxBaud.Size = new System.Drawing.Size( 64, 21 );
			this.cboBoxBaud.TabIndex = 3;
			// 
			// checkBoxSize03
			// 
			this.checkBoxSize03.Location = new System.Drawing.Point( 8, 88 );
			this.checkBoxSize03.Name = "checkBoxSize03";
			this.checkBoxSize03.Size = new System.Drawing.Size( 160, 20 );
			this.checkBoxSize03.TabIndex = 4;
			this.checkBoxSize03.Text = "0.3 um Sizes";
			// 
			// checkBoxSheath
			// 
			this.checkBoxSheath.Location = new System.Drawing.Point( 8, 112 );
			this.checkBoxSheath.Name = "checkBoxSheath";
			this.checkBoxSheath.Size = new System.Drawing.Size( 160, 20 );
			this.checkBoxSheath.TabIndex = 5;
			this.checkBoxSheath.Text = "Sheath Air";
			// 
			// checkBoxPrec2
			// 
			this.checkBoxPrec2.Location = new System.Drawing.Point( 8, 136 );
			this.checkBoxPrec2.Name = "checkBoxPrec2";
			this.checkBoxPrec2.Size = new System.Drawing.Size( 160, 20 );
			this.checkBoxPrec2.TabIndex = 6;
			this.checkBoxPrec2.Text = "Sizes in 0.01 um";
			// 
			// checkBoxTerm
			// 
			this.checkBoxTerm.Location = new System.Drawing.Point( 8, 160 );
			this.checkBoxTerm.Name = "checkBoxTerm";
			this.checkBoxTerm.Size = new System.Drawing.Size( 160, 20 );
			this.checkBoxTerm.TabIndex = 7;
			this.checkBoxTerm.Text = "Line Termination";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 192 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 96, 192 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// frmSettingsConfig
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 176, 224 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.checkBoxTerm );
			this.Controls.Add( this.checkBoxPrec2 );
			this.Controls.Add( this.checkBoxSheath );
			this.Controls.Add( this.checkBoxSize03 );
			this.Controls.Add( this.cboBoxBaud );
			this.Controls.Add( this.labelBaud );
			this.Controls.Add( this.numericTextBoxSlaveAddr );
			this.Controls.Add( this.labelSlaveAddr );
			this.Controls.Add( this.numericTextBoxUnitId );
			this.Controls.Add( this.labelUnitId );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSettingsConfig";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configuration";
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// True only when every bit of the mask is set in usConfig, so a mask with two bits fails
		/// if just one of them is on.
		/// </summary>
		private bool IsSet(Data.Config bit)
		{
			return (data.ee.usConfig & (ushort)bit) == (ushort)bit;
		}

		/// <summary>
		/// OR turns the mask bits on and AND with the complement turns them off, leaving every
		/// other bit of usConfig as it was.
		/// </summary>
		private void SetBit(Data.Config bit, bool on)
		{
			if (on)
				data.ee.usConfig |= (ushort)bit;
			else
				data.ee.usConfig &= (ushort)~bit;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			numericTextBoxUnitId.Validate();
			numericTextBoxSlaveAddr.Validate();
			data.ee.usUnitId = ( ushort )numericTextBoxUnitId.Double;
			data.ee.usSlaveAddr = ( ushort )numericTextBoxSlaveAddr.Double;
			// With nothing selected SelectedIndex is -1, for example when the stored rate was
			// outside BaudText, and usBaudRate then keeps its old value.
			if (cboBoxBaud.SelectedIndex >= 0)
				data.ee.usBaudRate = ( ushort )cboBoxBaud.SelectedIndex;
			SetBit(Data.Config.SIZE_03, checkBoxSize03.Checked);
			SetBit(Data.Config.SHEATH, checkBoxSheath.Checked);
			SetBit(Data.Config.PREC_2, checkBoxPrec2.Checked);
			SetBit(Data.Config.TERM, checkBoxTerm.Checked);
			// Runs after the four SetBit calls because it is given the new usConfig; moved above
			// them, usSize would be derived from flSize with the old bits.
			Data.Size2Short(ref data.ee.usSize, data.ee.flSize, data.ee.usConfig);
			data.ee.Update();
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
