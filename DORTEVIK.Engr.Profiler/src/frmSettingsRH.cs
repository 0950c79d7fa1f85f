/*
 * Shows data.ee.usRHSetPt in a whole-number box limited to 0..100 and, on OK, writes the box value
 * back as a ushort and calls data.ee.Update(); Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AMS.TextBox;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Dialog for the RH set point in percent. Data changes only on OK.
	/// </summary>
	public class frmSettingsRH : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelRH;
		private AMS.TextBox.NumericTextBox numericTextBoxRH;
		private System.Windows.Forms.Label labelRHUnit;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The caller's Data; only usRHSetPt is changed, in place.
		/// </summary>
		private Data data;

		public frmSettingsRH(Data data)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.data = data;
			numericTextBoxRH.Double = data.ee.usRHSetPt;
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
			this.labelRH = new System.Windows.Forms.Label();
			this.numericTextBoxRH = new AMS.TextBox.NumericTextBox();
			this.labelRHUnit = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelRH
			// 
			this.labelRH.Location = new System.Drawing.Point( 8, 8 );
			this.labelRH.Name = "labelRH";
			this.labelRH.Size = new System.Drawing.Size( 80, 20 );
			this.labelRH.TabIndex = 20;
			this.labelRH.Text = "RH Set Point";
			this.labelRH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxRH
			// 
			this.numericTextBoxRH.AllowNegative = false;
			this.numericTextBoxRH.DigitsInGroup = 0;
			this.numericTextBoxRH.Flags = 65536;
			this.numericTextBoxRH.Location = new System.Drawing.Point( 96, 8 );
			this.numericTextBoxRH.MaxDecimalPlaces = 0;
			this.numericTextBoxRH.MaxWholeDigits = 3;
			this.numericTextBoxRH.Name = "numericTextBoxRH";
			this.numericTextBoxRH.Prefix = "";
			this.numericTextBoxRH.RangeMax = 100;
			this.numericTextBoxRH.RangeMin = 0;
			this.numericTextBoxRH.Size = new System.Drawing.Size( 48, 20 );
			this.numericTextBoxRH.TabIndex = 1;
			this.numericTextBoxRH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelRHUnit
			// 
			this.labelRHUnit.Location = new System.Drawing.Point( 144, 8 );
			this.labelRHUnit.Name = "labelRHUnit";
			this.labelRHUnit.Size = new System.Drawing.Size( 24, 20 );
			this.labelRHUnit.TabIndex = 21;
			this.labelRHUnit.Text = "%";
			this.labelRHUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 40 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 96, 40 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// frmSettingsRH
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 176, 72 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.labelRHUnit );
			this.Controls.Add( this.numericTextBoxRH );
			this.Controls.Add( this.labelRH );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSettingsRH";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RH Settings";
			this.ResumeLayout( false );

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			numericTextBoxRH.Validate();
			// The cast truncates toward zero; with no decimal places allowed and a 0..100 range
			// the value fits ushort unchanged.
			data.ee.usRHSetPt = ( ushort )numericTextBoxRH.Double;
			data.ee.Update();
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
