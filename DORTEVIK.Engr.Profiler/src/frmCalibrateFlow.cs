/*
 * Flow calibration dialog. The constructor loads the set point, offset and both gains from data.ee
 * into numeric boxes, then starts a 500 ms timer that shows data.x3.flFlow. The form polls nothing
 * itself, so the reading moves only as other code updates data. With no control box, OK and Cancel
 * are the only ways out. Both stop the timer before Close. Only OK copies the boxes back into
 * data.ee and then calls data.ee.Update and modbus.Update, in that order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AMS.TextBox;
using AMS.Profile;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Flow calibration: the flow set point, the flow offset and the I and P gains, with the
	/// measured flow shown live while the main window keeps polling. OK writes the values to the
	/// instrument itself, since the main window does nothing after this dialog closes.
	/// </summary>
	public class frmCalibrateFlow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelFlow;
		private System.Windows.Forms.Label labelFlowReading;
		private System.Windows.Forms.Label labelSetPt;
		private AMS.TextBox.NumericTextBox numericTextBoxSetPt;
		private System.Windows.Forms.Label labelOffset;
		private AMS.TextBox.NumericTextBox numericTextBoxOffset;
		private System.Windows.Forms.Label labelIGain;
		private AMS.TextBox.NumericTextBox numericTextBoxIGain;
		private System.Windows.Forms.Label labelPGain;
		private AMS.TextBox.NumericTextBox numericTextBoxPGain;
		private System.Windows.Forms.Timer timerFlow;
		private System.ComponentModel.IContainer components = null;

		private Modbus modbus;
		private Data data;

		public frmCalibrateFlow(Modbus modbus, Data data, Profile pSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.modbus = modbus;
			this.data = data;

			// Gains are unsigned shorts shown as doubles with no decimals; the designer limits
			// their boxes to 0–65535.
			numericTextBoxSetPt.Double = data.ee.flFlowSetPt;
			numericTextBoxOffset.Double = data.ee.flFlowOffset;
			numericTextBoxIGain.Double = data.ee.usIGain;
			numericTextBoxPGain.Double = data.ee.usPGain;
			// Shown once now so the reading is filled before the first timer tick.
			ShowFlow();
			timerFlow.Enabled = true;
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
			this.components = new System.ComponentModel.Container();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelFlow = new System.Windows.Forms.Label();
			this.labelFlowReading = new System.Windows.Forms.Label();
			this.labelSetPt = new System.Windows.Forms.Label();
			this.numericTextBoxSetPt = new AMS.TextBox.NumericTextBox();
			this.labelOffset = new System.Windows.Forms.Label();
			this.numericTextBoxOffset = new AMS.TextBox.NumericTextBox();
			this.labelIGain = new System.Windows.Forms.Label();
			this.numericTextBoxIGain = new AMS.TextBox.NumericTextBox();
			this.labelPGain = new System.Windows.Forms.Label();
			this.numericTextBoxPGain = new AMS.TextBox.NumericTextBox();
			this.timerFlow = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// labelFlow
			// 
			this.labelFlow.Location = new System.Drawing.Point( 8, 8 );
			this.labelFlow.Name = "labelFlow";
			this.labelFlow.Size = new System.Drawing.Size( 96, 20 );
			this.labelFlow.TabIndex = 20;
			this.labelFlow.Text = "Measured Flow";
			this.labelFlow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelFlowReading
			// 
			this.labelFlowReading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelFlowReading.Location = new System.Drawing.Point( 112, 8 );
			this.labelFlowReading.Name = "labelFlowReading";
			this.labelFlowReading.Size = new System.Drawing.Size( 64, 20 );
			this.labelFlowReading.TabIndex = 21;
			this.labelFlowReading.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSetPt
			// 
			this.labelSetPt.Location = new System.Drawing.Point( 8, 40 );
			this.labelSetPt.Name = "labelSetPt";
			this.labelSetPt.Size = new System.Drawing.Size( 96, 20 );
			this.labelSetPt.TabIndex = 22;
			this.labelSetPt.Text = "Flow Set Point";
			this.labelSetPt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxSetPt
			// 
			this.numericTextBoxSetPt.AllowNegative = false;
			this.numericTextBoxSetPt.DigitsInGroup = 0;
			this.numericTextBoxSetPt.Flags = 65536;
			this.numericTextBoxSetPt.Location = new System.Drawing.Point( 112, 40 );
			this.numericTextBoxSetPt.MaxDecimalPlaces = 1;
			this.numericTextBoxSetPt.MaxWholeDigits = 4;
			this.numericTextBoxSetPt.Name = "numericTextBoxSetPt";
			this.numericTextBoxSetPt.Prefix = "";
			this.numericTextBoxSetPt.RangeMax = 9999;
			this.numericTextBoxSetPt.RangeMin = 0;
			this.numericTextBoxSetPt.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxSetPt.TabIndex = 1;
			this.numericTextBoxSetPt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelOffset
			// 
			this.labelOffset.Location = new System.Drawing.Point( 8, 64 );
			this.labelOffset.Name = "labelOffset";
			this.labelOffset.Size = new System.Drawing.Size( 96, 20 );
			this.labelOffset.TabIndex = 23;
			this.labelOffset.Text = "Flow Offset";
			this.labelOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxOffset
			// 
			this.numericTextBoxOffset.AllowNegative = true;
			this.numericTextBoxOffset.DigitsInGroup = 0;
			this.numericTextBoxOffset.Flags = 65536;
			this.numericTextBoxOffset.Location = new System.Drawing.Point( 112, 64 );
			this.numericTextBoxOffset.MaxDecimalPlaces = 1;
			this.numericTextBoxOffset.MaxWholeDigits = 4;
			this.numericTextBoxOffset.Name = "numericTextBoxOffset";
			this.numericTextBoxOffset.Prefix = "";
			this.numericTextBoxOffset.RangeMax = 9999;
			this.numericTextBoxOffset.RangeMin = -9999;
			this.numericTextBoxOffset.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxOffset.TabIndex = 2;
			this.numericTextBoxOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelIGain
			// 
			this.labelIGain.Location = new System.Drawing.Point( 8, 88 );
			this.labelIGain.Name = "labelIGain";
			this.labelIGain.Size = new System.Drawing.Size( 96, 20 );
			this.labelIGain.TabIndex = 24;
			this.labelIGain.Text = "I Gain";
			this.labelIGain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxIGain
			// 
			this.numericTextBoxIGain.AllowNegative = false;
			this.numericTextBoxIGain.DigitsInGroup = 0;
			this.numericTextBoxIGain.Flags = 65536;
			this.numericTextBoxIGain.Location = new System.Drawing.Point( 112, 88 );
			this.numericTextBoxIGain.MaxDecimalPlaces = 0;
			this.numericTextBoxIGain.MaxWholeDigits = 5;
			this.numericTextBoxIGain.Name = "numericTextBoxIGain";
			this.numericTextBoxIGain.Prefix = "";
			this.numericTextBoxIGain.RangeMax = 65535;
			this.numericTextBoxIGain.RangeMin = 0;
			this.numericTextBoxIGain.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxIGain.TabIndex = 3;
			this.numericTextBoxIGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelPGain
			// 
			this.labelPGain.Location = new System.Drawing.Point( 8, 112 );
			this.labelPGain.Name = "labelPGain";
			this.labelPGain.Size = new System.Drawing.Size( 96, 20 );
			this.labelPGain.TabIndex = 25;
			this.labelPGain.Text = "P Gain";
			this.labelPGain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericTextBoxPGain
			// 
			this.numericTextBoxPGain.AllowNegative = false;
			this.numericTextBoxPGain.DigitsInGroup = 0;
			this.numericTextBoxPGain.Flags = 65536;
			this.numericTextBoxPGain.Location = new System.Drawing.Point( 112, 112 );
			this.numericTextBoxPGain.MaxDecimalPlaces = 0;
			this.numericTextBoxPGain.MaxWholeDigits = 5;
			this.numericTextBoxPGain.Name = "numericTextBoxPGain";
			this.numericTextBoxPGain.Prefix = "";
			this.numericTextBoxPGain.RangeMax = 65535;
			this.numericTextBoxPGain.RangeMin = 0;
			this.numericTextBoxPGain.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxPGain.TabIndex = 4;
			this.numericTextBoxPGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// timerFlow
			// 
			this.timerFlow.Interval = 500;
			this.timerFlow.Tick += new System.EventHandler( this.timerFlow_Tick );
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 144 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 104, 144 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// frmCalibrateFlow
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 184, 176 );
			this.ControlBox = false;
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.numericTextBoxPGain );
			this.Controls.Add( this.labelPGain );
			this.Controls.Add( this.numericTextBoxIGain );
			this.Controls.Add( this.labelIGain );
			this.Controls.Add( this.numericTextBoxOffset );
			this.Controls.Add( this.labelOffset );
			this.Controls.Add( this.numericTextBoxSetPt );
			this.Controls.Add( this.labelSetPt );
			this.Controls.Add( this.labelFlowReading );
			this.Controls.Add( this.labelFlow );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmCalibrateFlow";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Flow Calibration";
			this.ResumeLayout( false );

		}
		#endregion

		private void ShowFlow()
		{
			labelFlowReading.Text = data.x3.flFlow.ToString("0.0");
		}

		private void timerFlow_Tick(object sender, System.EventArgs e)
		{
			ShowFlow();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Validate each box so text still being typed is applied to Double before it is read.
			numericTextBoxSetPt.Validate();
			numericTextBoxOffset.Validate();
			numericTextBoxIGain.Validate();
			numericTextBoxPGain.Validate();
			data.ee.flFlowSetPt = ( float )numericTextBoxSetPt.Double;
			data.ee.flFlowOffset = ( float )numericTextBoxOffset.Double;
			// The cast drops any fraction; the box's 0–65535 range keeps the value within ushort.
			data.ee.usIGain = ( ushort )numericTextBoxIGain.Double;
			data.ee.usPGain = ( ushort )numericTextBoxPGain.Double;
			// The new values go into data.ee first; both Update calls run only after all four
			// fields are set.
			data.ee.Update();
			modbus.Update();
			// Stopped before Close so no tick can run on a closing form.
			timerFlow.Enabled = false;
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel writes nothing, and data.ee keeps the values it had when the dialog opened.
			timerFlow.Enabled = false;
			Close();
		}
	}
}
