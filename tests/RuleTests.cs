/*
 * Checks the rules beneath the panels, dialogs and capture on plain objects, with no serial line
 * or instrument: version parsing, which operation rows appear, concentration scaling, sensor unit
 * conversion and timer expiry. Each case feeds fixed inputs and compares the exact text or number
 * the code produces.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DORTEVIK.Engr;
using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	/// <summary>
	/// The rules the panels, dialogs and capture rest on.
	/// </summary>
	public class RuleTests
	{
		[Theory]
		[InlineData("9720 R1.10.0", 1, 10)]
		[InlineData("9720 R1.15a", 1, 15)]
		[InlineData("9720 R1.9", 1, 9)]
		[InlineData("9720R1.10.0", 0, 0)]
		[InlineData("9720 Rx", 0, 0)]
		[InlineData("9720 R110", 0, 0)]
		public void ModelGivesMajorAndMinor(string text, int major, int minor)
		{
			Model model = new Model();
			// Setting Update parses the text. The cases show that a space before R and a dot
			// between major and minor are both required, and that letters after the minor are
			// ignored; any other form leaves both at 0.
			model.Update = text;
			Assert.Equal(major, model.Major);
			Assert.Equal(minor, model.Minor);
		}

		[Theory]
		[InlineData(en.Flow.MANUAL, 0x0000, 10, "Remaining Time")]
		[InlineData(en.Flow.MANUAL, 0x0F00, 10, "Remaining Time,Temperature,Pressure,Flow Rate,RH")]
		[InlineData(en.Flow.MANUAL, 0x0F00, 8, "Remaining Time,Temperature,Pressure,Flow Rate")]
		[InlineData(en.Flow.STANDARD, 0x0000, 10, "Remaining Time,Flow Rate")]
		[InlineData(en.Flow.STANDARD, 0x0600, 10, "Remaining Time,Temperature,Pressure,Flow Rate")]
		[InlineData(en.Flow.ACTUAL, 0x0000, 10, "Remaining Time,Temperature,Flow Rate")]
		[InlineData(en.Flow.ACTUAL, 0x0001, 10, "Remaining Time,Temperature,Pressure,Flow Rate")]
		public void OperationRowsFollowFlowModeAndConfig(en.Flow mode, int config, int minor, string names)
		{
			// A fresh profile file gives Units its starting units; the expected texts below show
			// them as degrees C and mmHg, so 101325 Pa shows as 760.0.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			Data data = new Data();
			data.Model = "9720 R1." + minor + ".0";
			data.ee.usFlowMode = (ushort)mode;
			data.ee.usConfig = (ushort)config;
			// 119 tics are expected as "2" in the Remaining Time row, which comes first in every
			// case.
			data.x3.ulRemainingTics = 119;
			data.x3.flTemp = 20;
			data.x3.flPres = 101325;
			data.x3.flFlow = 2.345f;
			data.x3.flRH = 44.6f;
			Dataset1 ds = new Dataset1();
			new Operation(ds, data, new Units(new AMS.Profile.Xml(file)));

			Assert.Equal(names, string.Join(",", Enumerable.Range(0, ds.Operation.Rows.Count).Select(i => ds.Operation[i].Name)));
			Assert.Equal("2", ds.Operation[0].Value);
			for (int i = 1; i < ds.Operation.Rows.Count; i++)
			{
				// Each later row's expected text is picked by its name: 2.345 is expected as "2.3"
				// and 44.6 as "45".
				string expected = new[] { "20.0", "760.0", "2.3", "45" }[new[] { "Temperature", "Pressure", "Flow Rate", "RH" }.ToList().IndexOf(ds.Operation[i].Name)];
				Assert.Equal(expected, ds.Operation[i].Value);
			}
		}

		[Theory]
		[InlineData(Units.eCountVol.Counts, 1000u)]
		[InlineData(Units.eCountVol.L, 400u)]
		[InlineData(Units.eCountVol.m3, 400000u)]
		[InlineData(Units.eCountVol.ft3, 11327u)]
		public void ConcentrationPerCountUnit(Units.eCountVol unit, uint expected)
		{
			uint[] conc = new uint[2];
			// With 2.5, 1000 counts give 400 per L, 400000 per m3, and 400000 × 0.0283168 ≈
			// 11326.7, expected rounded to 11327 per ft3. The Counts unit leaves 1000 as it is,
			// and a zero count stays 0.
			Data.Concentration(ref conc, new uint[] { 1000, 0 }, 2.5f, unit);
			Assert.Equal(new[] { expected, 0u }, conc);
		}

		[Theory]
		[InlineData(tSensor.measure_e.PRES, tSensor.pressure_e.Pa, tSensor.pressure_e.inHg, 101325, "29.92", "inHg")]
		[InlineData(tSensor.measure_e.PRES, tSensor.pressure_e.Pa, tSensor.pressure_e.mmHg, 101325, "760.0", "mmHg")]
		[InlineData(tSensor.measure_e.PRES, tSensor.pressure_e.Pa, tSensor.pressure_e.kPa, 101325, "101.3", "kPa")]
		[InlineData(tSensor.measure_e.PRES, tSensor.pressure_e.Pa, tSensor.pressure_e.Pa, 101325, "101325", "Pa")]
		[InlineData(tSensor.measure_e.TEMP, tSensor.temperature_e.C, tSensor.temperature_e.F, 20, "68.0", "F")]
		public void SensorReadingsInTheDisplayUnit(tSensor.measure_e measure, object baseUnit, object dispUnit, double reading, string shown, string unit)
		{
			// The units come in as object because the cases mix two enum types; each cast unboxes
			// the value to its int.
			tSensor sensor = new tSensor("s", measure, (int)baseUnit, (int)dispUnit, 0);
			sensor.BaseReading = reading;
			Assert.Equal(shown, sensor.Reading);
			Assert.Equal(unit, sensor.Unit);
			// Display2Base must undo the display conversion to 6 decimals, e.g. 68.0 F back to 20
			// C.
			Assert.Equal(reading, sensor.Display2Base(sensor.DisplayReading), 6);
		}

		[Fact]
		public void TimeOutAndPeriod()
		{
			TimeOut timeout = new TimeOut(100);
			Period period = new Period(0.1);
			Assert.False(timeout.IsOver());
			Assert.False(period.IsOver());
			Thread.Sleep(150);
			Assert.True(timeout.IsOver());
			Assert.True(period.IsOver());
			// A period restarts when it is seen over; a timeout stays over until Reset.
			Assert.False(period.IsOver());
			Assert.True(timeout.IsOver());
			timeout.Reset();
			Assert.False(timeout.IsOver());
			// Clear makes the timeout over at once, unlike Reset.
			timeout.Clear();
			Assert.True(timeout.IsOver());
		}
	}
}
