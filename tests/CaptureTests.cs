using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	public class CaptureTests
	{
		/// <summary>
		/// Starts one sample with the toolbar button and waits until the instrument ends it and the
		/// button comes back up.
		/// </summary>
		internal static void Sample(frmMain main)
		{
			ToolBar bar = Rig.Get<ToolBar>(main, "tbMain");
			Rig.Click(bar, 1);
			Rig.Assert(Rig.Pump(() => main.Data.x3.usCountState == 3), "the instrument did not start counting");
			Rig.Assert(Rig.Pump(() => !bar.Buttons[1].Pushed), "the count button was not released when the sample ended");
		}

		[Fact]
		public void WritesALineForEachFinishedSample()
		{
			using (Rig rig = new Rig("sampletime = 2"))
			{
				new Units(new AMS.Profile.Xml(Rig.SettingsFile)).CountVol = (int)Units.eCountVol.L;
				frmMain main = rig.Open();
				string file = rig.StartCapture();
				Sample(main);
				Sample(main);
				Rig.Click(main, "mFileCaptureStart");
				Assert.False(main.capture.On);

				string[] lines = File.ReadAllLines(file);
				Assert.Equal(3, lines.Length);
				Assert.Contains("Channel 1 (Counts/L)", lines[0]);
				Assert.EndsWith(",Temperature (C),Pressure (mmHg),Flow (lpm),RH (%)", lines[0]);
				// 2 s at 400 counts a second in 2.8 lpm * 2 s = 0.0933 L.
				uint perLitre = (uint)(0.5f + 800 / (float)(2.8f * 2.0 / 60));
				string[] values = lines[2].Split(',');
				Assert.Equal("5", values[2]);
				Assert.Equal("0.3", values[3]);
				Assert.Equal(perLitre.ToString(), values[11]);
				Assert.Equal("22.5", values[19]);
			}
		}
	}
}
