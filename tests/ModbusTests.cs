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
	}
}
