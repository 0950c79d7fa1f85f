/*
 * Lets the user view and edit the flow settings held in data.ee: flow mode, flow sensor range,
 * pump speed, standard pressure and temperature, and the pressure sensor flag. The constructor
 * loads each stored value into its control, converting pressure and temperature from base units to
 * the user's display units through tSensor objects. adjust_form then lays out the panels for the
 * selected mode, and adjust_pressure_panel decides whether the pressure box can be edited. OK
 * converts the entries back to stored form, writes them into data.ee, calls Update and closes.
 * Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AMS.TextBox;

namespace DORTEVIK.Engr.Profiler
{
	public class frmSettingsFlow2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox cboBoxFlowMode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox chkBoxPressure;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panelTemperature;
		private System.Windows.Forms.Panel panelPressure;
		private System.Windows.Forms.Panel panelPumpSpeed;

		private AMS.TextBox.NumericTextBox numericTextBoxPressure;
		private AMS.TextBox.NumericTextBox numericTextBoxTemperature;
		private System.Windows.Forms.Label labelTempUnit;
		private System.Windows.Forms.Label labelPresUnit;

		private AMS.TextBox.NumericTextBox numericTextBoxPumpSpeed;
		private System.Windows.Forms.Panel panelFlowSensorType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboBoxFlowSensorType;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor reads data.ee and buttonOK_Click writes it. No field is changed before
		/// OK is pressed.
		/// </summary>
		private Data data;
		private Units units;

		/// <summary>
		/// tPres is kept so that OK can convert the typed value back with the same unit setting
		/// that formatted it. tPresMin and tPresMax are used only to set the box range.
		/// </summary>
		private tSensor tPres;
		private tSensor tPresMin;
		private tSensor tPresMax;


		/// <summary>
		/// tTemp is kept for the conversion back to base units on OK, in the same way as tPres.
		/// </summary>
		private tSensor tTemp;
		private tSensor tTempMin;
		private tSensor tTempMax;

		/// <summary>
		/// InitializeComponent must run first because it creates every control used below. Setting
		/// cboBoxFlowMode.SelectedIndex raises SelectedIndexChanged, which runs adjust_form while
		/// the check box is still unchecked. The final adjust_form call then corrects the pressure
		/// box.
		/// </summary>
		public frmSettingsFlow2( Data data,Units units )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.data = data;
			this.units = units;

			// The combo has only three entries, so a stored mode of 3 or more falls back to
			// Manual.
			this.cboBoxFlowMode.SelectedIndex = (data.ee.usFlowMode >= 3 ? 0 : data.ee.usFlowMode);

			// FLOW_TYPE selects the second sensor range; OK writes it back the same way.
			if( ( data.ee.usConfig & ( ushort )Data.Config.FLOW_TYPE ) == ( ushort )Data.Config.FLOW_TYPE )
			{
				this.cboBoxFlowSensorType.SelectedIndex = 1;
			}
			else
			{
				this.cboBoxFlowSensorType.SelectedIndex = 0;
			}

			// usPWM spans the full ushort range; show it as a percentage. Example: 32768 shows as
			// about 50.0%.
			double pump_speed = 100 * System.Convert.ToDouble( data.ee.usPWM ) / 65535;
			numericTextBoxPumpSpeed.Double = pump_speed;
			numericTextBoxPumpSpeed.Flags |= 512 | 48;


			// Limits are set in base units and converted, so the allowed range follows the user's
			// pressure unit.
			tPresMin = new tSensor( "tPresMin", tSensor.measure_e.PRES, 2, units.Pres, 0 );
			tPresMin.BaseReading = 80000;
			numericTextBoxPressure.RangeMin = tPresMin.DisplayReading;
			tPresMax = new tSensor( "tPresMax", tSensor.measure_e.PRES, 2, units.Pres, 0 );
			tPresMax.BaseReading = 110000;
			numericTextBoxPressure.RangeMax = tPresMax.DisplayReading;
			tPres = new tSensor("tPres", tSensor.measure_e.PRES, 2, this.units.Pres, 0);
			tPres.BaseReading = data.ee.flStdPress;
			labelPresUnit.Text = tPres.Unit;
			numericTextBoxPressure.MaxDecimalPlaces = tPres.Prec;
			numericTextBoxPressure.Flags |= 512 | 48;
		  numericTextBoxPressure.Double = tPres.DisplayReading;


			// Temperature limits are 0 to 50 in base units, converted to the display unit.
			tTempMin = new tSensor( "tTempMin", tSensor.measure_e.TEMP, 0, units.Temp, 0 );
			tTempMin.BaseReading = 0;
			numericTextBoxTemperature.RangeMin = tTempMin.DisplayReading;
			tTempMax = new tSensor("tTempMax", tSensor.measure_e.TEMP, 0, units.Temp, 0 );
			tTempMax.BaseReading = 50;
			numericTextBoxTemperature.RangeMax = tTempMax.DisplayReading;
			tTemp = new tSensor( "tTemp", tSensor.measure_e.TEMP, 0, units.Temp, 0 );
			tTemp.BaseReading = data.ee.flStdTemp;
			labelTempUnit.Text = tTemp.Unit;
			numericTextBoxTemperature.MaxDecimalPlaces = tTemp.Prec;
			numericTextBoxTemperature.Flags |= 512 | 48;
			numericTextBoxTemperature.Double = tTemp.DisplayReading;

			// Must be set before adjust_form, which reads it through adjust_pressure_panel.
			this.chkBoxPressure.Checked = ( ( data.ee.usConfig & ( ushort )Data.Config.PRES ) == ( ushort )Data.Config.PRES );

			adjust_form();
		}

		/// <summary>
		/// Disposes the designer component container, if there is one, before the base form is
		/// disposed.
		/// </summary>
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
			this.cboBoxFlowMode = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.chkBoxPressure = new System.Windows.Forms.CheckBox();
			this.panelTemperature = new System.Windows.Forms.Panel();
			this.numericTextBoxTemperature = new AMS.TextBox.NumericTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.labelTempUnit = new System.Windows.Forms.Label();
			this.panelPressure = new System.Windows.Forms.Panel();
			this.numericTextBoxPressure = new AMS.TextBox.NumericTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPresUnit = new System.Windows.Forms.Label();
			this.panelPumpSpeed = new System.Windows.Forms.Panel();
			this.numericTextBoxPumpSpeed = new AMS.TextBox.NumericTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.panelFlowSensorType = new System.Windows.Forms.Panel();
			this.cboBoxFlowSensorType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelTemperature.SuspendLayout();
			this.panelPressure.SuspendLayout();
			this.panelPumpSpeed.SuspendLayout();
			this.panelFlowSensorType.SuspendLayout();
			this.SuspendLayout();
			// 
			// cboBoxFlowMode
			// 
			this.cboBoxFlowMode.Items.AddRange( new object[] {
															 "Manual",
															 "Actual",
															 "Standard"} );
			this.cboBoxFlowMode.Location = new System.Drawing.Point( 140, 8 );
			this.cboBoxFlowMode.MaxDropDownItems = 5;
			this.cboBoxFlowMode.Name = "cboBoxFlowMode";
			this.cboBoxFlowMode.Size = new System.Drawing.Size( 96, 21 );
			this.cboBoxFlowMode.TabIndex = 1;
			this.cboBoxFlowMode.Text = "Manual";
			this.cboBoxFlowMode.SelectedIndexChanged += new System.EventHandler( this.cboBoxFlowMode_SelectedIndexChanged );
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label3.Location = new System.Drawing.Point( 4, 8 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 128, 20 );
			this.label3.TabIndex = 26;
			this.label3.Text = "Flow Mode";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 176, 80 );
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24 );
			this.buttonCancel.TabIndex = 27;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point( 8, 80 );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size( 72, 24 );
			this.buttonOK.TabIndex = 28;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// chkBoxPressure
			// 
			this.chkBoxPressure.Location = new System.Drawing.Point( 8, 32 );
			this.chkBoxPressure.Name = "chkBoxPressure";
			this.chkBoxPressure.Size = new System.Drawing.Size( 136, 16 );
			this.chkBoxPressure.TabIndex = 29;
			this.chkBoxPressure.Text = "Use Pressure Sensor";
			this.chkBoxPressure.Visible = false;
			this.chkBoxPressure.CheckedChanged += new System.EventHandler( this.chkBoxPressure_CheckedChanged );
			// 
			// panelTemperature
			// 
			this.panelTemperature.Controls.Add( this.numericTextBoxTemperature );
			this.panelTemperature.Controls.Add( this.label4 );
			this.panelTemperature.Controls.Add( this.labelTempUnit );
			this.panelTemperature.Location = new System.Drawing.Point( 0, 192 );
			this.panelTemperature.Name = "panelTemperature";
			this.panelTemperature.Size = new System.Drawing.Size( 256, 32 );
			this.panelTemperature.TabIndex = 30;
			// 
			// numericTextBoxTemperature
			// 
			this.numericTextBoxTemperature.AllowNegative = false;
			this.numericTextBoxTemperature.DigitsInGroup = 0;
			this.numericTextBoxTemperature.Flags = 65536;
			this.numericTextBoxTemperature.Location = new System.Drawing.Point( 140, 6 );
			this.numericTextBoxTemperature.MaxDecimalPlaces = 0;
			this.numericTextBoxTemperature.MaxWholeDigits = 6;
			this.numericTextBoxTemperature.Name = "numericTextBoxTemperature";
			this.numericTextBoxTemperature.Prefix = "";
			this.numericTextBoxTemperature.RangeMax = 100;
			this.numericTextBoxTemperature.RangeMin = 0;
			this.numericTextBoxTemperature.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxTemperature.TabIndex = 34;
			this.numericTextBoxTemperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label4.Location = new System.Drawing.Point( 4, 6 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 128, 20 );
			this.label4.TabIndex = 27;
			this.label4.Text = "Standard Temperature";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelTempUnit
			// 
			this.labelTempUnit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.labelTempUnit.Location = new System.Drawing.Point( 204, 6 );
			this.labelTempUnit.Name = "labelTempUnit";
			this.labelTempUnit.Size = new System.Drawing.Size( 48, 20 );
			this.labelTempUnit.TabIndex = 25;
			this.labelTempUnit.Text = "C";
			this.labelTempUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelPressure
			// 
			this.panelPressure.Controls.Add( this.numericTextBoxPressure );
			this.panelPressure.Controls.Add( this.label1 );
			this.panelPressure.Controls.Add( this.labelPresUnit );
			this.panelPressure.Controls.Add( this.chkBoxPressure );
			this.panelPressure.Location = new System.Drawing.Point( 0, 120 );
			this.panelPressure.Name = "panelPressure";
			this.panelPressure.Size = new System.Drawing.Size( 256, 56 );
			this.panelPressure.TabIndex = 31;
			// 
			// numericTextBoxPressure
			// 
			this.numericTextBoxPressure.AllowNegative = false;
			this.numericTextBoxPressure.DigitsInGroup = 0;
			this.numericTextBoxPressure.Flags = 65536;
			this.numericTextBoxPressure.Location = new System.Drawing.Point( 140, 6 );
			this.numericTextBoxPressure.MaxDecimalPlaces = 0;
			this.numericTextBoxPressure.MaxWholeDigits = 6;
			this.numericTextBoxPressure.Name = "numericTextBoxPressure";
			this.numericTextBoxPressure.Prefix = "";
			this.numericTextBoxPressure.RangeMax = 100;
			this.numericTextBoxPressure.RangeMin = 0;
			this.numericTextBoxPressure.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxPressure.TabIndex = 33;
			this.numericTextBoxPressure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label1.Location = new System.Drawing.Point( 4, 6 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 128, 20 );
			this.label1.TabIndex = 28;
			this.label1.Text = "Standard Pressure";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPresUnit
			// 
			this.labelPresUnit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.labelPresUnit.Location = new System.Drawing.Point( 204, 6 );
			this.labelPresUnit.Name = "labelPresUnit";
			this.labelPresUnit.Size = new System.Drawing.Size( 48, 20 );
			this.labelPresUnit.TabIndex = 26;
			this.labelPresUnit.Text = "mmHg";
			this.labelPresUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelPumpSpeed
			// 
			this.panelPumpSpeed.Controls.Add( this.numericTextBoxPumpSpeed );
			this.panelPumpSpeed.Controls.Add( this.label6 );
			this.panelPumpSpeed.Controls.Add( this.label7 );
			this.panelPumpSpeed.Location = new System.Drawing.Point( 0, 40 );
			this.panelPumpSpeed.Name = "panelPumpSpeed";
			this.panelPumpSpeed.Size = new System.Drawing.Size( 256, 32 );
			this.panelPumpSpeed.TabIndex = 32;
			// 
			// numericTextBoxPumpSpeed
			// 
			this.numericTextBoxPumpSpeed.AllowNegative = false;
			this.numericTextBoxPumpSpeed.DigitsInGroup = 0;
			this.numericTextBoxPumpSpeed.Flags = 65536;
			this.numericTextBoxPumpSpeed.Location = new System.Drawing.Point( 136, 6 );
			this.numericTextBoxPumpSpeed.MaxDecimalPlaces = 0;
			this.numericTextBoxPumpSpeed.MaxWholeDigits = 6;
			this.numericTextBoxPumpSpeed.Name = "numericTextBoxPumpSpeed";
			this.numericTextBoxPumpSpeed.Prefix = "";
			this.numericTextBoxPumpSpeed.RangeMax = 100;
			this.numericTextBoxPumpSpeed.RangeMin = 0;
			this.numericTextBoxPumpSpeed.Size = new System.Drawing.Size( 64, 20 );
			this.numericTextBoxPumpSpeed.TabIndex = 34;
			this.numericTextBoxPumpSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label6.Location = new System.Drawing.Point( 4, 6 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 128, 20 );
			this.label6.TabIndex = 31;
			this.label6.Text = "Pump Speed";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label7.Location = new System.Drawing.Point( 204, 6 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size( 48, 20 );
			this.label7.TabIndex = 29;
			this.label7.Text = "%";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelFlowSensorType
			// 
			this.panelFlowSensorType.Controls.Add( this.cboBoxFlowSensorType );
			this.panelFlowSensorType.Controls.Add( this.label2 );
			this.panelFlowSensorType.Location = new System.Drawing.Point( 0, 240 );
			this.panelFlowSensorType.Name = "panelFlowSensorType";
			this.panelFlowSensorType.Size = new System.Drawing.Size( 256, 32 );
			this.panelFlowSensorType.TabIndex = 33;
			// 
			// cboBoxFlowSensorType
			// 
			this.cboBoxFlowSensorType.Items.AddRange( new object[] {
																 "0 - 5 lpm",
																 "0 - 6 lpm"} );
			this.cboBoxFlowSensorType.Location = new System.Drawing.Point( 140, 6 );
			this.cboBoxFlowSensorType.MaxDropDownItems = 5;
			this.cboBoxFlowSensorType.Name = "cboBoxFlowSensorType";
			this.cboBoxFlowSensorType.Size = new System.Drawing.Size( 96, 21 );
			this.cboBoxFlowSensorType.TabIndex = 29;
			this.cboBoxFlowSensorType.Text = "0 - 5 lpm";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 0 ) ) );
			this.label2.Location = new System.Drawing.Point( 4, 6 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 128, 20 );
			this.label2.TabIndex = 28;
			this.label2.Text = "Flow Sensor Type";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmSettingsFlow2
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 256, 277 );
			this.ControlBox = false;
			this.Controls.Add( this.panelFlowSensorType );
			this.Controls.Add( this.panelPumpSpeed );
			this.Controls.Add( this.panelPressure );
			this.Controls.Add( this.panelTemperature );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.cboBoxFlowMode );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSettingsFlow2";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Flow Settings";
			this.panelTemperature.ResumeLayout( false );
			this.panelTemperature.PerformLayout();
			this.panelPressure.ResumeLayout( false );
			this.panelPressure.PerformLayout();
			this.panelPumpSpeed.ResumeLayout( false );
			this.panelPumpSpeed.PerformLayout();
			this.panelFlowSensorType.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Changes only the Enabled state of the pressure box and never its value. It is called
		/// from adjust_form and whenever the check box changes. Manual and Standard always enable
		/// the box. Only Actual depends on the check box.
		/// </summary>
		private void adjust_pressure_panel()
		{
			// The cast relies on the combo order matching en.Flow; an index of -1 matches no case
			// and leaves the box as it is.
			switch( ( en.Flow )this.cboBoxFlowMode.SelectedIndex )
			{
				case en.Flow.MANUAL:
				{
					this.numericTextBoxPressure.Enabled = true;
					break;
				}
				case en.Flow.STANDARD:
				{
					this.numericTextBoxPressure.Enabled = true;
					break;
				}
				case en.Flow.ACTUAL:
				{
					// With the pressure sensor in use, standard pressure is not entered by hand.
					if( this.chkBoxPressure.Checked == true )
					{
						numericTextBoxPressure.Enabled = false;
					}
					else
					{
						numericTextBoxPressure.Enabled = true;
					}

					break;
				}
			}
		}

		/// <summary>
		/// Panels not used by a mode are moved below the form height instead of being hidden.
		/// </summary>
		private void adjust_form()
		{
			// Each mode sets the form height and places every panel and both buttons, so the
			// result does not depend on the previous mode. Manual shows only pump speed. Standard
			// shows sensor type, temperature and pressure. Actual shows sensor type and pressure.
			// Standard shrinks the pressure panel to 32, which drops the check box row at y 32.
			switch( ( en.Flow )this.cboBoxFlowMode.SelectedIndex )
			{
				case en.Flow.MANUAL:
				{
					this.Height = 136;
					panelPumpSpeed.Location = new Point( 0, 40 );
					panelFlowSensorType.Location = new Point( 0, 240 );
					panelTemperature.Location = new Point( 0, 192 );
					panelPressure.Location = new Point( 0, 120 );
					buttonOK.Location = new Point( 8, 80 );
					buttonCancel.Location = new Point( 176, 80 );
					adjust_pressure_panel();
					break;
				}
				case en.Flow.STANDARD:
				{
					this.Height = 216;
					panelPumpSpeed.Location = new Point( 0, 192 );
					panelFlowSensorType.Location = new Point( 0, 40 );
					panelTemperature.Location = new Point( 0, 80 );
					panelPressure.Location = new Point( 0, 120 );
					panelPressure.Size = new Size( 256, 32 );
					buttonOK.Location = new Point( 8, 160 );
					buttonCancel.Location = new Point( 176, 160 );
					adjust_pressure_panel();
					break;
				}
				case en.Flow.ACTUAL:
				{
					this.Height = 200;
					panelPumpSpeed.Location = new Point( 0, 192 );
					panelFlowSensorType.Location = new Point( 0, 40 );
					panelPressure.Location = new Point( 0, 80 );
					// The 56 height keeps the pressure sensor check box row; 32 cuts it off.
					panelPressure.Size = new Size( 256, 56 );
					panelTemperature.Location = new Point( 0, 192 );
					buttonOK.Location = new Point( 8, 144 );
					buttonCancel.Location = new Point( 176, 144 );
					adjust_pressure_panel();
					break;
				}
			}
		}

		/// <summary>
		/// Also runs during the constructor when the stored mode is first selected.
		/// </summary>
		private void cboBoxFlowMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.adjust_form();
		}

		private void chkBoxPressure_CheckedChanged(object sender, System.EventArgs e)
		{
			this.adjust_pressure_panel();
		}

		/// <summary>
		/// Fields are written first, then Update is called and the form closes. Because
		/// DialogResult is OK, the caller sees OK.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			data.ee.usFlowMode = ( ushort )cboBoxFlowMode.SelectedIndex;
		
			// Index 0 and any other index except 1 clear FLOW_TYPE, which mirrors how the
			// constructor reads the flag.
			if( this.cboBoxFlowSensorType.SelectedIndex == 1 )
			{
				data.ee.usConfig |= ( ushort )Data.Config.FLOW_TYPE;
			}
			else
			{
				// The complement is an int, so the result is cast back to ushort.
				data.ee.usConfig = ( ushort )( data.ee.usConfig & ~( ushort )Data.Config.FLOW_TYPE );
			}
			// Inverse of the constructor mapping; the 0 to 100 box range keeps the result within a
			// ushort. Example: 50% gives 32767.5, which Convert.ToUInt16 rounds to even, 32768.
			double pump_speed = 65535 * numericTextBoxPumpSpeed.Double / 100;
			data.ee.usPWM = System.Convert.ToUInt16( pump_speed );
			// Display2Base reverses the constructor's DisplayReading conversion, so the stored
			// value is in base units whatever unit is shown.
			data.ee.flStdPress = ( float )tPres.Display2Base( numericTextBoxPressure.Double );
			// The box is read before it is cleared, so PRES below is written from what the user
			// chose.
			bool pressure_sensor = chkBoxPressure.Checked;
			// Setting Checked raises CheckedChanged, which runs adjust_pressure_panel once more
			// before the form closes.
			chkBoxPressure.Checked = false;
			// Manual mode always clears PRES.
			if( ( en.Flow )data.ee.usFlowMode == en.Flow.MANUAL )
			{
				data.ee.usConfig = ( ushort )( data.ee.usConfig & ~( ushort )Data.Config.PRES );
			}
			else
			{
				// In Actual and Standard modes, PRES follows the saved check box state: it is set
				// when the box was checked and cleared otherwise.
				data.ee.usConfig = pressure_sensor ? ( ushort )( this.data.ee.usConfig | ( ushort )Data.Config.PRES ) : ( ushort )( this.data.ee.usConfig & ~( ushort )Data.Config.PRES );
			}
			data.ee.flStdTemp = ( float )tTemp.Display2Base( numericTextBoxTemperature.Double );
			// Called only after every field has been assigned.
			data.ee.Update();
			Close();
		}
		
		/// <summary>
		/// Leaves data.ee untouched. The button's DialogResult gives the caller Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
