/*
 * Runs the main window against the instrument that each Rig starts, and checks what a user would
 * see: polled readings in the panels, the link dropping and coming back, the count button starting
 * and stopping samples, the program's own entry point, the exit prompt while capturing, the about
 * box, the report file and the help viewer. Each test holds its Rig in a using block, so Dispose
 * runs even when an assertion fails. The string given to Rig has the name = value form of the
 * instrument's values file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DORTEVIK.Engr.Profiler.Controls;
using Xunit;

namespace DORTEVIK.Engr.Profiler.Tests
{
	public class MainWindowTests
	{
		/// <summary>
		/// Compares shown text, so formatting such as decimals and units is part of each check.
		/// </summary>
		static string Text(object control, string label)
		{
			return Rig.Get<Label>(control, label).Text;
		}

		/// <summary>
		/// An index past the end of the panel's row list throws ArgumentOutOfRangeException from
		/// ArrayList.
		/// </summary>
		static object Row(object panel, string list, int i)
		{
			return Rig.Get<ArrayList>(panel, list)[i];
		}

		[Fact]
		public void PollsTheInstrumentAndFillsThePanels()
		{
			// "errors = 2" sets only the first of the two error registers at 12408; the second
			// keeps the 0 that loading starts from.
			using (Rig rig = new Rig("errors = 2"))
			{
				frmMain main = rig.Open();
				Rig.Run(1.2);

				// Firmware 1.10 gives minor version 10, the same release the About test reads as
				// R1.10.0.
				Assert.Equal(10, main.Data.Minor);
				Label status = Rig.Get<Label>(main, "lblModbusStatus");
				Assert.Equal("Connected", status.Text);
				Assert.Equal(SystemColors.Control, status.BackColor);

				CtrlPanelCounter counter = Rig.Get<CtrlPanelCounter>(main, "ctrlPanelCounter1");
				Assert.Equal("Particle Counter 5", Rig.Get<GroupBox>(counter, "groupBox1").Text);
				Assert.Equal("Counts", Text(counter, "lblCountVol"));
				Assert.Equal("0.3", Text(Row(counter, "ctrlChannel", 0), "lblSize"));
				Assert.Equal("10.0", Text(Row(counter, "ctrlChannel", 7), "lblSize"));

				// Actual flow mode with the pressure sensor and RH on firmware 1.10.
				CtrlPanelOperation operation = Rig.Get<CtrlPanelOperation>(main, "ctrlPanelOperation1");
				// Each row becomes name=reading followed by units, such as Temperature=22.5C, and
				// the expected array follows the panel's row order.
				string[] rows = Enumerable.Range(0, 5).Select(i => Text(Row(operation, "ctrlParameter", i), "lblName") + "=" + Text(Row(operation, "ctrlParameter", i), "lblReading") + Text(Row(operation, "ctrlParameter", i), "lblUnits")).ToArray();
				Assert.Equal(new[] { "Remaining Time=0Sec", "Temperature=22.5C", "Pressure=753.8mmHg", "Flow Rate=2.8lpm", "RH=45%" }, rows);

				// Error word 2 is the laser alarm.
				CtrlPanelAlarm alarm = Rig.Get<CtrlPanelAlarm>(main, "ctrlPanelAlarm1");
				Assert.Equal("OK", Text(Row(alarm, "CtrlAlarm", 0), "lblReading"));
				Assert.Equal("Fail", Text(Row(alarm, "CtrlAlarm", 1), "lblReading"));
				Assert.Equal("Alarm", Text(main, "lblAlarm"));
				Assert.Equal(Color.Red, Rig.Get<Label>(main, "lblAlarm").BackColor);
				Rig.Get<TabControl>(main, "tabControl1").SelectedIndex = 1;
				Rig.Run(0.2);
				Rig.Click(main, "ctrlPanelAlarm1");
				Assert.True(alarm.VisibleErrors);
				Assert.Equal("2", Text(Rig.Get<CtrlRowParameter>(alarm, "ctrlRowParameter1"), "lblReading"));
			}
		}

		[Fact]
		public void LosesTheLinkAndComesBackThroughTheTerminalHandshake()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				Label status = Rig.Get<Label>(main, "lblModbusStatus");

				// With no answers to polls, the label turns to Disconnected on red and the link
				// goes to TERMINAL; the instrument answers a lone carriage return with > and a
				// lone X with a full stop, which this handshake gets once it is back.
				rig.StopInstrument();
				Assert.True(Rig.Pump(() => status.Text == "Disconnected"));
				Assert.Equal(Color.Red, status.BackColor);
				Assert.True(Rig.Pump(() => main.Modbus.State == eState.TERMINAL));

				rig.StartInstrument();
				// The 30 allows more time than the other waits here, since the link is restored
				// through the handshake first.
				Assert.True(Rig.Pump(() => main.Modbus.OK && status.Text == "Connected", 30));

				// The line itself goes while the terminal has the port open: it reopens the new one.
				rig.StopInstrument();
				Assert.True(Rig.Pump(() => main.Modbus.State == eState.TERMINAL));
				// One second passes in TERMINAL state before the line is replaced, so the terminal
				// already holds the old port open.
				Rig.Run(1);
				rig.ReplaceLine();
				Assert.True(Rig.Pump(() => main.Modbus.OK && status.Text == "Connected", 30));
			}
		}

		[Fact]
		public void TheCountButtonStartsAndStopsASample()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				ToolBar bar = Rig.Get<ToolBar>(main, "tbMain");
				// Button 1 is the count button; count state 3 is what the instrument sets on op
				// command 1, and a non-zero first count shows the counts are rising.
				Rig.Click(bar, 1);
				Assert.True(Rig.Pump(() => main.Data.x3.usCountState == 3 && main.Data.x3.ulCount[0] > 0));
				Rig.Run(1.5);
				Assert.True(bar.Buttons[1].Pushed);
				Assert.Equal(2, bar.Buttons[1].ImageIndex);

				Rig.Click(bar, 1);
				rig.Settle();
				// Op command 2 copies the live counts into the last counts and sets count state 0,
				// so a non-zero ulLastCount[0] shows the stopped sample was kept.
				Assert.True(Rig.Pump(() => main.Data.x3.usCountState == 0 && main.Data.x3.ulLastCount[0] > 0));
				Assert.False(bar.Buttons[1].Pushed);
				Assert.Equal(1, bar.Buttons[1].ImageIndex);

				// While the next sample runs, Previous Data shows the sample just stopped, and Real
				// Time Data the live counts again.
				CtrlPanelCounter counter = Rig.Get<CtrlPanelCounter>(main, "ctrlPanelCounter1");
				Func<string> shown = () => Text(Row(counter, "ctrlChannel", 0), "lblCount");
				Func<string> live = () => main.Data.x3.ulCount[0].ToString();
				// Taken before the next start, which zeroes the live counts but leaves the last
				// ones, so the two views can be told apart below.
				string last = main.Data.x3.ulLastCount[0].ToString();
				Rig.Click(bar, 1);
				// The re-read after the start drops the link state, and the button then resyncs
				// to live data; the data type is clicked after that.
				rig.Settle();
				Assert.True(Rig.Pump(() => Rig.Get<eCountState>(main, "CountButtonState") == eCountState.COUNT));
				Assert.True(Rig.Pump(() => main.Data.x3.usCountState == 3 && shown() == live() && live() != last));
				Rig.Click(counter, "buttonDataType");
				Assert.Equal("Previous Data", Rig.Get<Button>(counter, "buttonDataType").Text);
				Assert.True(Rig.Pump(() => shown() == last, 2));
				Rig.Click(counter, "buttonDataType");
				Assert.Equal("Real Time Data", Rig.Get<Button>(counter, "buttonDataType").Text);
				Assert.True(Rig.Pump(() => shown() == live() && shown() != last, 2));
			}
		}

		/// <summary>
		/// The program's own start, as stubs/start.sh runs it: the splash, then the main window
		/// built on the first idle tick; closing the main window ends Main.
		/// </summary>
		[Fact]
		public void TheStartShowsTheMainWindowConnected()
		{
			using (Rig rig = new Rig())
			{
				bool connected = false, splash = true;
				// A Windows Forms timer ticks on the thread whose message loop runs; it is started
				// here, and Main is then called on this same thread, so Main's own loop delivers
				// the ticks.
				Timer timer = new Timer();
				timer.Interval = 100;
				timer.Tick += delegate
				{
					rig.Main = Application.OpenForms.OfType<frmMain>().FirstOrDefault(f => f.Visible);
					if (rig.Main == null || Text(rig.Main, "lblModbusStatus") != "Connected")
						return;
					timer.Dispose();
					connected = true;
					// Any AboutBox still open once the window shows Connected means the splash
					// stayed up; the test expects none.
					splash = Application.OpenForms.OfType<AboutBox>().Any();
					rig.Main.Close();
				};
				timer.Start();
				// Ends the message loop should the main window never come up connected.
				using (new System.Threading.Timer(delegate { Application.Exit(); }, null, 30000, -1))
					typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
				// If the thirty-second timer ended the loop instead, connected is still false
				// here.
				Assert.True(connected, "the main window did not come up connected");
				Assert.False(splash);
			}
		}

		[Fact]
		public void ExitAsksFirstWhileCapturing()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				rig.StartCapture();

				// Set before the click so it is ready when the question appears during it; No
				// leaves the window open and capture running.
				Rig.WhenShown<Form>(f => Rig.Press(f, "No"));
				Rig.Click(main, "mFileExit");
				Assert.False(main.IsDisposed);
				Assert.True(main.capture.On);

				Rig.WhenShown<Form>(f => Rig.Press(f, "Yes"));
				Rig.Click(main, "mFileExit");
				Assert.True(main.IsDisposed);
				Assert.False(main.capture.On);
			}
		}

		[Fact]
		public void AboutShowsTheVersionAndTheProduct()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				string software = null, firmware = null;
				Rig.WhenShown<AboutBox>(f => { software = Text(f, "lblSoftware"); firmware = Text(f, "lblFirmware"); Rig.Press(f, "Close"); });
				Rig.Click(main, "mHelpAbout");
				Version version = typeof(frmMain).Assembly.GetName().Version;
				Assert.Equal("Profiler Utility " + version.Major + "." + version.Minor, software);
				Assert.Equal("Product: 9720, 9720 R1.10.0", firmware);

				// Bit 0x0004 of the config word turns the product from 9720 into 9722, while the
				// firmware part stays the same.
				main.Data.ee.usConfig |= 0x0004;
				Rig.WhenShown<AboutBox>(f => { firmware = Text(f, "lblFirmware"); Rig.Press(f, "Close"); });
				Rig.Click(main, "mHelpAbout");
				Assert.Equal("Product: 9722, 9720 R1.10.0", firmware);
			}
		}

		[Fact]
		public void ReportWritesWhatWasRead()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Profiler_Utility/Reports");
				// One second back allows for file times coarser than DateTime.Now, so a report
				// written within the same second still passes the filter.
				DateTime before = DateTime.Now.AddSeconds(-1);
				Rig.Click(main, "mFileReport");

				// "05" matches unit ID 5; Single fails when no report, or more than one, was
				// written since before.
				string file = Directory.GetFiles(folder, "Report 05 *.csv").Single(f => File.GetLastWriteTime(f) >= before);
				string[] lines = File.ReadAllLines(file);
				File.Delete(file);
				Assert.StartsWith("Profiler Report (", lines[0]);
				Assert.Equal("Unit ID,5", lines[2]);
				Assert.Contains("flTemp,22.500", lines);
				Assert.Contains("flRH,45.000", lines);
				Assert.Contains("ucFirmware,9720 R1.10.0", lines);
				Assert.Contains("usSize 8,100", lines);
				Assert.Contains("usSplineSize 8,10000", lines);
				// Only the four section headings end in Readings or Settings, and they must appear
				// in this order.
				Assert.Equal(new[] { "3x Readings", "4x Settings", "EE Settings", "Spline Settings" }, lines.Where(l => l.EndsWith("Readings") || l.EndsWith("Settings")).ToArray());
			}
		}

		[Fact]
		public void HelpContentsOpensTheHelpFileInTheViewer()
		{
			using (Rig rig = new Rig())
			{
				frmMain main = rig.Open();
				string viewer = Path.Combine(rig.Dir, "viewer.sh");
				string opened = Path.Combine(rig.Dir, "opened.txt");
				// The script writes its first argument to opened.txt, so that file holds the path
				// the program passed to the viewer.
				File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
				// WaitForExit makes sure the execute bit is set before the program tries to start
				// the script.
				System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
				Rig.Click(main, "mHelpContents");
				// The viewer is a separate process, so the file may appear only after the click
				// returns; up to 5 s is allowed.
				Assert.True(Rig.Pump(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 5));
				string path = File.ReadAllText(opened).Trim();
				Assert.Equal(Path.Combine(Application.StartupPath, "Profiler Utility Help.chm"), path);
				// The build puts it beside the program, where Application.StartupPath points when it runs.
				Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiler Utility Help.chm")));
			}
		}
	}
}
