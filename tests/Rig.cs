using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DORTEVIK.Engr.Profiler.Tests
{
	/// <summary>
	/// The pieces the program runs with, as stubs/start.sh starts them: the serial line (a socat
	/// pty pair whose program end is COM1 in a fresh folder, made the current folder), the
	/// instrument stand-in on its other end with the given values, and frmMain as AppEntryPoint
	/// builds it. The settings file is put back as it was on Dispose.
	/// </summary>
	sealed class Rig : IDisposable
	{
		public const string Values = @"
model = 9720 R1.10.0
slave = 1
sampletime = 60
flowmode = 1
sizes = 3 5 7 10 20 50 70 100
stdpress = 101325
stdtemp = 20
config = 0x0F01
unitid = 5
splinesizes = 300 500 700 1000 2000 5000 7000 10000
flow = 2.8
temp = 22.5
pres = 100500
rh = 45
rates = 400 200 100 50 20 10 5 1
";
		public static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Contoso Sensors/9720/Profiler/Settings.xml");

		public readonly string Dir = Path.Combine(Path.GetTempPath(), "rig-" + Guid.NewGuid().ToString("N"));
		public frmMain Main;
		private readonly string previousDir = Environment.CurrentDirectory;
		private readonly byte[] previousSettings = File.Exists(SettingsFile) ? File.ReadAllBytes(SettingsFile) : null;
		private Process socat, instrument;

		/// <summary>
		/// The values are read after Values, so a line there overrides the same name here.
		/// </summary>
		public Rig(string values = "")
		{
			Directory.CreateDirectory(Dir);
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			File.Delete(SettingsFile);
			File.WriteAllText(Path.Combine(Dir, "values.txt"), Values + values);
			StartLine();
			Environment.CurrentDirectory = Dir;
			StartInstrument();
		}

		public void StartInstrument()
		{
			instrument = Start("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instrument.exe") + "\" INSTRUMENT values.txt");
		}

		public void StopInstrument()
		{
			instrument.Kill();
			instrument.WaitForExit();
		}

		/// <summary>
		/// Takes the serial line away, as when the adapter is pulled, and puts a new one with the
		/// instrument in its place; the instrument is stopped first.
		/// </summary>
		public void ReplaceLine()
		{
			socat.Kill();
			socat.WaitForExit();
			File.Delete(Path.Combine(Dir, "COM1"));
			File.Delete(Path.Combine(Dir, "INSTRUMENT"));
			StartLine();
			StartInstrument();
		}

		private void StartLine()
		{
			socat = Start("socat", "pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=INSTRUMENT");
			Pump(() => File.Exists(Path.Combine(Dir, "INSTRUMENT")), 5);
		}

		/// <summary>
		/// Opens the main window and waits until it polls the instrument.
		/// </summary>
		public frmMain Open()
		{
			Main = new frmMain();
			Main.Show();
			Assert(Pump(() => Main.Modbus.OK && Main.Modbus.State == eState.PROC_GET_COUNT), "the main window never reached the count loop");
			return Main;
		}

		/// <summary>
		/// Waits for a full read of the instrument after writes or Refresh, and for polling to go on.
		/// </summary>
		public void Settle()
		{
			Assert(Pump(() => Main.Modbus.State != eState.GET_COUNT && Main.Modbus.State != eState.PROC_GET_COUNT), "no write or re-read started");
			Assert(Pump(() => Main.Modbus.OK && Main.Modbus.State == eState.PROC_GET_COUNT), "polling did not come back");
		}

		/// <summary>
		/// Reads everything from the instrument again, so Data shows what it holds.
		/// </summary>
		public void Reread()
		{
			Main.Modbus.Refresh();
			Settle();
		}

		/// <summary>
		/// Runs the message loop until the condition holds; false after the time runs out.
		/// </summary>
		public static bool Pump(Func<bool> until, double seconds = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (until())
					return true;
				Thread.Sleep(5);
			}
			return false;
		}

		/// <summary>
		/// Pumps for the given time (timers and periods run on).
		/// </summary>
		public static void Run(double seconds)
		{
			Pump(() => false, seconds);
		}

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Clicks the menu item or control held in this field of the form, as the user would, so
		/// the click goes through the handler that the form wires to it.
		/// </summary>
		public static void Click(object o, string field)
		{
			object item = Get<object>(o, field);
			if (item is MenuItem)
				((MenuItem)item).PerformClick();
			else
				Raise((Control)item, "OnClick", EventArgs.Empty);
		}

		/// <summary>
		/// Presses and releases the mouse on a toolbar button once it is enabled; the toolbar
		/// toggles it and raises ButtonClick itself.
		/// </summary>
		public static void Click(ToolBar bar, int button)
		{
			Assert(Pump(() => bar.Buttons[button].Enabled), "the toolbar button stayed disabled");
			Rectangle r = bar.Buttons[button].Rectangle;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
			Raise(bar, "OnMouseDown", e);
			Raise(bar, "OnMouseUp", e);
		}

		private static void Raise(Control c, string on, EventArgs e)
		{
			typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
		}

		/// <summary>
		/// Acts on the next form of type T once it shows, e.g. a dialog that a handler opens modally.
		/// </summary>
		public static void WhenShown<T>(Action<T> act) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is T && f.Visible && !(f is frmMain))
					{
						timer.Stop();
						timer.Dispose();
						act((T)f);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Clicks the button with this text (mnemonic aside) on the form, e.g. one of a message box.
		/// </summary>
		public static void Press(Control form, string text)
		{
			foreach (Control c in form.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == text)
				{
					((Button)c).PerformClick();
					return;
				}
				Press(c, text);
			}
		}

		/// <summary>
		/// Starts capture through the File menu; the file dialog opens in the rig's folder, and its
		/// Save is pressed.
		/// </summary>
		public string StartCapture()
		{
			new AMS.Profile.Xml(SettingsFile).SetValue("Capture", "Directory", Dir);
			WhenShown<Form>(f => Press(f, "Save"));
			Click(Main, "mFileCaptureStart");
			Assert(Main.capture.On, "capture did not start");
			return Directory.GetFiles(Dir, "Capture*.csv")[0];
		}

		public static void Assert(bool condition, string what)
		{
			if (!condition)
				throw new Xunit.Sdk.XunitException(what);
		}

		private Process Start(string file, string args)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, args);
			info.WorkingDirectory = Dir;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			return Process.Start(info);
		}

		public void Dispose()
		{
			if (Main != null && !Main.IsDisposed)
			{
				Main.capture.Close();
				Main.Close();
				Main.Dispose();
			}
			foreach (Process p in new[] { instrument, socat })
			{
				if (p != null && !p.HasExited)
				{
					p.Kill();
					p.WaitForExit();
				}
			}
			Environment.CurrentDirectory = previousDir;
			Directory.Delete(Dir, true);
			if (previousSettings != null)
				File.WriteAllBytes(SettingsFile, previousSettings);
			else
				File.Delete(SettingsFile);
		}
	}
}
