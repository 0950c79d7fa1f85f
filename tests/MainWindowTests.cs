using System.Drawing;
using System.Windows.Forms;
using DORTEVIK.Engr.Profiler.Controls;
using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void PollsTheInstrumentAndFillsThePanels()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Rig.Run(1.2);

				Assert.Equal(10, main.Data.Minor);
				Label status = Rig.Get<Label>(main, "lblModbusStatus");
				Assert.Equal("Connected", status.Text);
				Assert.Equal(SystemColors.Control, status.BackColor);

				CtrlPanelCounter counter = Rig.Get<CtrlPanelCounter>(main, "ctrlPanelCounter1");
				object row = Rig.Get<System.Collections.ArrayList>(counter, "ctrlChannel")[7];
				Assert.Equal("10.0", Rig.Get<Label>(row, "lblSize").Text);
				Assert.Equal("Particle Counter 5", Rig.Get<GroupBox>(counter, "groupBox1").Text);
			}
		}
	}
}
