/*
 * Drives each settings dialog end to end against a Rig. A menu click shows the dialog, a WhenShown
 * callback fills it and presses a button, and Settle waits for the writes and a full re-read.
 * Before Reread, a test zeroes the Data fields it checks, so those asserts pass only on values the
 * instrument sends back. Tests of saved settings read the settings file with a new AMS.Profile.Xml
 * or Units instead.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AMS.TextBox;
using DORTEVIK.Engr.Profiler.Controls;
using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	/// <summary>
	/// Each dialog opened as frmMain's menu handler opens it, changed and closed with OK; then
	/// Data is read from the instrument again to see what reached it.
	/// </summary>
	public class SettingsTests
	{
		static NumericTextBox Box(Form f, string name)
		{
			return Rig.Get<NumericTextBox>(f, name);
		}

		/// <summary>
		/// Opens the dialog through the menu item, lets the test fill it in, presses OK and waits for
		/// the writes to the instrument.
		/// </summary>
		static void Ok<T>(Rig rig, string item, Action<T> fill) where T : Form
		{
			// The callback is set before the click, so it is already polling when the dialog
			// shows. Settle then fails if no write or re-read follows OK.
			Rig.WhenShown<T>(f => { fill(f); Rig.Press(f, "OK"); });
			Rig.Click(rig.Main, item);
			rig.Settle();
		}

		[Fact]
		public void CounterSettingsReachTheInstrument()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Ok<frmSettingsCounter>(rig, "mSettingsCounter", f =>
				{
					// The combo index is taken as the en.Mode value.
					Rig.Get<ComboBox>(f, "cboBoxMode").SelectedIndex = (int)en.Mode.REPEAT;
					Box(f, "numericTextBoxSampleTime").Double = 30;
					// The size boxes sit in the panel's own ArrayList; 0.6 in the second box is
					// expected back as 6, tenths under the starting config.
					ArrayList sizes = Rig.Get<ArrayList>(Rig.Get<CtrlPanelSize>(f, "ctrlPanelSize1"), "numericTextBox");
					((NumericTextBox)sizes[1]).Double = 0.6;
				});
				main.Data.ee.ulSampleTime = 0;
				main.Data.ee.usSize[1] = 0;
				rig.Reread();
				Assert.Equal((ushort)en.Mode.REPEAT, main.Data.ee.usOpMode);
				Assert.Equal(30u, main.Data.ee.ulSampleTime);
				Assert.Equal(6, main.Data.ee.usSize[1]);
			}
		}

		[Fact]
		public void CancelLeavesDataAsItWas()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				// Cancel writes nothing, so Settle would fail here. The test only pumps for half a
				// second, then checks that 60 from Rig.Values survives and that polling is still
				// in the count loop.
				Rig.WhenShown<frmSettingsCounter>(f => { Box(f, "numericTextBoxSampleTime").Double = 30; Rig.Press(f, "Cancel"); });
				Rig.Click(main, "mSettingsCounter");
				Rig.Run(0.5);
				Assert.Equal(60u, main.Data.ee.ulSampleTime);
				Assert.True(main.Modbus.State == eState.GET_COUNT || main.Modbus.State == eState.PROC_GET_COUNT);
			}
		}

		[Fact]
		public void ConfigurationReachesTheInstrument()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Ok<frmSettingsConfig>(rig, "mSettingsConfigure", f =>
				{
					Box(f, "numericTextBoxUnitId").Double = 7;
					// Baud index 6 is expected back as usBaudRate 6, while the slave address stays
					// 1 from Rig.Values.
					Rig.Get<ComboBox>(f, "cboBoxBaud").SelectedIndex = 6;
					Rig.Get<CheckBox>(f, "checkBoxPrec2").Checked = true;
				});
				main.Data.ee.usUnitId = 0;
				main.Data.ee.usConfig = 0;
				rig.Reread();
				Assert.Equal(7, main.Data.ee.usUnitId);
				Assert.Equal(6, main.Data.ee.usBaudRate);
				Assert.Equal(1, main.Data.ee.usSlaveAddr);
				// PREC_2 is added to the starting 0x0F01 with no other bit changed.
				Assert.Equal(0x0F01 | (int)Data.Config.PREC_2, main.Data.ee.usConfig);
				// The sizes stay; the instrument now holds them in hundredths.
				Assert.Equal(0.3f, main.Data.ee.flSize[0], 4);
				Assert.Equal(30, main.Data.ee.usSize[0]);
			}
		}

		[Fact]
		public void RHSetPointReachesTheInstrument()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				// The default model R1.10.0 is minor 10, so its EE block has the RH set point.
				Ok<frmSettingsRH>(rig, "mSettingsRH", f => Box(f, "numericTextBoxRH").Double = 60);
				main.Data.ee.usRHSetPt = 0;
				rig.Reread();
				Assert.Equal(60, main.Data.ee.usRHSetPt);
			}
		}

		[Fact]
		public void UnitsAreSavedAndShown()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Ok<frmSettingsUnits2>(rig, "mSettingsUnits", f =>
				{
					Rig.Get<ComboBox>(f, "cboBoxTemp").SelectedItem = "F";
					Rig.Get<ComboBox>(f, "cboBoxPres").SelectedItem = "kPa";
					Rig.Get<ComboBox>(f, "cboBoxCountVol").SelectedItem = "m3";
				});
				// The counter panel's unit label is checked only after 1.2 s of pumping, not at
				// once.
				Rig.Run(1.2);
				Assert.Equal("Counts/m3", Rig.Get<Label>(Rig.Get<CtrlPanelCounter>(main, "ctrlPanelCounter1"), "lblCountVol").Text);
				// A new Units over the settings file shows what OK saved there.
				Units saved = new Units(new AMS.Profile.Xml(Rig.SettingsFile));
				Assert.Equal((int)Units.eTemp.F, saved.Temp);
				Assert.Equal((int)Units.ePres.kPa, saved.Pres);
				Assert.Equal((int)Units.eCountVol.m3, saved.CountVol);
			}
		}

		[Fact]
		public void FlowCalibrationShowsTheFlowAndWritesToTheInstrument()
		{
			using (Rig rig = new Rig("flowsetpt = 2.5\nigain = 100\npgain = 200"))
			{
				frmMain main = rig.Open();
				string flow = null;
				Rig.WhenShown<frmCalibrateFlow>(f =>
				{
					// The reading label is captured inside the callback while the dialog is open,
					// and checked after Settle against the flow 2.8 from Rig.Values.
					flow = Rig.Get<Label>(f, "labelFlowReading").Text;
					Box(f, "numericTextBoxSetPt").Double = 3.0;
					Box(f, "numericTextBoxOffset").Double = -0.5;
					Box(f, "numericTextBoxIGain").Double = 150;
					Box(f, "numericTextBoxPGain").Double = 250;
					Rig.Press(f, "OK");
				});
				Rig.Click(main, "mCalibrationFlow");
				rig.Settle();
				Assert.Equal("2.8", flow);
				main.Data.ee.flFlowSetPt = 0;
				main.Data.ee.usIGain = 0;
				rig.Reread();
				Assert.Equal(3.0f, main.Data.ee.flFlowSetPt);
				Assert.Equal(-0.5f, main.Data.ee.flFlowOffset);
				Assert.Equal(150, main.Data.ee.usIGain);
				Assert.Equal(250, main.Data.ee.usPGain);
			}
		}

		/// <summary>
		/// With the pressure unit inHg the limits and the value are converted by tSensor; OK stores
		/// the value back in Pa, and the settings reach the instrument.
		/// </summary>
		[Fact]
		public void FlowSettingsConvertPressureAndReachTheInstrument()
		{
			using (Rig rig = new Rig())
			{
				// The pressure unit is written to the settings file before Open, so the window and
				// the dialog start in inHg.
				new Units(new AMS.Profile.Xml(Rig.SettingsFile)).Pres = (int)Units.ePres.inHg;
				frmMain main = rig.Open();
				double min = 0, max = 0, shown = 0;
				Ok<frmSettingsFlow2>(rig, "mSettingsFlow", f =>
				{
					NumericTextBox pressure = Box(f, "numericTextBoxPressure");
					min = pressure.RangeMin;
					max = pressure.RangeMax;
					shown = pressure.Double;
					pressure.Double = 30.00;
					Rig.Get<ComboBox>(f, "cboBoxFlowMode").SelectedIndex = (int)en.Flow.MANUAL;
					Rig.Get<ComboBox>(f, "cboBoxFlowSensorType").SelectedIndex = 1;
					Box(f, "numericTextBoxPumpSpeed").Double = 25;
					Box(f, "numericTextBoxTemperature").Double = 25;
				});
				// At 3386.389 Pa per inHg, the 80000 to 110000 Pa limits become about 23.624 to
				// 32.483 inHg, and 101325 Pa shows as 29.92.
				Assert.Equal(80000 / 3386.389, min, 3);
				Assert.Equal(110000 / 3386.389, max, 3);
				Assert.Equal(29.92, shown, 2);

				main.Data.ee.flStdPress = 0;
				main.Data.ee.usFlowMode = 1;
				rig.Reread();
				// 30.00 inHg is expected back as about 101592 Pa, compared in whole pascals. Pump
				// speed 25 comes back as 16384, a quarter of 65536. The config goes from 0x0F01 to
				// 0x0F20, with bit 0 cleared and 0x0020 set.
				Assert.Equal(30.00 * 3386.389, main.Data.ee.flStdPress, 0);
				Assert.Equal(25f, main.Data.ee.flStdTemp);
				Assert.Equal((ushort)en.Flow.MANUAL, main.Data.ee.usFlowMode);
				Assert.Equal(16384, main.Data.ee.usPWM);
				Assert.Equal(0x0F20, main.Data.ee.usConfig);
				Rig.Run(1.2);
				// In Manual mode the Calibration menu is expected hidden once the main window has
				// run for 1.2 s.
				Assert.False(Rig.Get<MenuItem>(main, "mCalibration").Visible);

				// In Actual mode the pressure sensor box sets config bit 0.
				Ok<frmSettingsFlow2>(rig, "mSettingsFlow", f =>
				{
					Rig.Get<ComboBox>(f, "cboBoxFlowMode").SelectedIndex = (int)en.Flow.ACTUAL;
					Rig.Get<CheckBox>(f, "chkBoxPressure").Checked = true;
				});
				rig.Reread();
				Assert.Equal(0x0F21, main.Data.ee.usConfig);
			}
		}

		[Fact]
		public void ReportSettingsReachTheInstrumentAndTheOperationRows()
		{
			using (Rig rig = new Rig("flowmode = 0\nconfig = 0x0A00"))
			{
				frmMain main = rig.Open();
				Ok<frmSettingsReport>(rig, "mSettingsReport", f =>
				{
					Rig.Get<CheckBox>(f, "checkBoxFlow").Checked = true;
					Rig.Get<CheckBox>(f, "checkBoxTemp").Checked = false;
				});
				main.Data.ee.usConfig = 0;
				rig.Reread();
				// Turning Flow on and Temp off takes 0x0A00 to 0x0900, setting 0x0100 and clearing
				// 0x0200; the operation rows then follow that config.
				Assert.Equal(0x0900, main.Data.ee.usConfig);
				Dataset1 ds = Rig.Get<Dataset1>(main, "dataset1");
				Assert.Equal(new[] { "Remaining Time", "Flow Rate", "RH" }, new[] { ds.Operation[0].Name, ds.Operation[1].Name, ds.Operation[2].Name });
				Assert.Equal(3, ds.Operation.Rows.Count);
			}
		}

		[Fact]
		public void ConnectionSavesTheBaudAndKeepsThePort()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Ok<frmSettingsConnect>(rig, "mSettingsComm", f => { });
				AMS.Profile.Xml settings = new AMS.Profile.Xml(Rig.SettingsFile);
				// OK with nothing changed still saves the baud, 9600, but writes no Port entry,
				// and the open port stays 1, the rig's COM1.
				Assert.Equal("9600", settings.GetValue("Modbus", "Baud"));
				Assert.Null(settings.GetValue("Modbus", "Port"));
				Assert.Equal(1, main.Modbus.Port);
			}
		}
	}
}
