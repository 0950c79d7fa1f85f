using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	public class ModbusTests
	{
		/// <summary>
		/// The timer, spline and EE-alarm writes each reach the instrument, and polling comes back.
		/// </summary>
		[Fact]
		public void TimerSplineAndAlarmWritesReachTheInstrument()
		{
			using (Rig rig = new Rig("status = 1\nlasertime = 1200\npumptime = 1100"))
			{
				frmMain main = rig.Open();
				Data data = main.Data;
				Assert.Equal(1, data.ee.usStatus);

				data.timers.ulLaserTime = 5000;
				data.timers.ulPumpTime = 4000;
				main.Modbus.UpdateTimers();
				rig.Settle();
				Assert.Equal(5000u, data.x3.ulLaserTime);
				Assert.Equal(4000u, data.x3.ulPumpTime);

				data.spline.usSplineSize[0] = 250;
				data.spline.flSplineThres[7] = 99.5f;
				main.Modbus.UpdateSplines();
				rig.Settle();
				data.spline.usSplineSize[0] = 0;
				data.spline.flSplineThres[7] = 0;
				data.x4.usPassword = 0;
				rig.Reread();
				Assert.Equal(250, data.spline.usSplineSize[0]);
				Assert.Equal(99.5f, data.spline.flSplineThres[7]);
				Assert.Equal(7111, data.x4.usPassword);

				main.Modbus.ResetEEAlarm();
				rig.Settle();
				Assert.Equal(0, data.ee.usStatus);
			}
		}

		/// <summary>
		/// Firmware before minor 10 has no RH set point, so its EE block is 41 registers and the
		/// status is the last one, register 4136 (the stand-in's rhsetpt). It is read from there
		/// and written back there.
		/// </summary>
		[Fact]
		public void OldFirmwareKeepsTheEEStatusInItsLastRegister()
		{
			using (Rig rig = new Rig("model = 9720 R1.8.0\nrhsetpt = 1"))
			{
				frmMain main = rig.Open();
				Assert.Equal(1, main.Data.ee.usStatus);

				main.Modbus.Update();
				rig.Settle();
				Assert.Equal(1, main.Data.ee.usStatus);
			}
		}
	}
}
