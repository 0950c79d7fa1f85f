/*
 * Records instrument samples as lines of a CSV file. Click either closes the open file or, if the
 * link is OK, runs Start: a save dialog, remembering the chosen folder in the settings profile,
 * and writing the header. Do runs on every timer tick and writes one line when the count state
 * drops out of COUNT. The header and each line choose their optional columns from the same
 * data.ee.usConfig bits and firmware minor version. The columns therefore line up only while those
 * stay as they were at Start.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AMS.Profile;

namespace DORTEVIK.Engr.Profiler
{
    /// <summary>
    /// Writes one CSV line to the capture file for each sample the instrument finishes, from File
    /// > Capture > Start until Stop.
    /// </summary>
    public class Capture
    {
        private Data data;
        private Units units;
        private Profile pSettings;
        /// <summary>
        /// Open writer means capture is on; null means off.
        /// </summary>
        private StreamWriter sw;
        /// <summary>
        /// Whether the previous polled tick saw COUNT; Do compares it with the current state to
        /// find the end of a sample.
        /// </summary>
        private bool bCounting;
        private tSensor tTemp, tPres;

        public Capture(Data data, Units units, Profile pSettings)
        {
            this.data = data;
            this.units = units;
            this.pSettings = pSettings;
            // Built once here; Start refreshes their display units so later unit changes reach the
            // next capture.
            tTemp = new tSensor("Temp", tSensor.measure_e.TEMP, 0, units.Temp, 0);
            tPres = new tSensor("Pres", tSensor.measure_e.PRES, 2, units.Pres, 0);
        }

        public bool On
        {
            get { return sw != null; }
        }

        /// <summary>
        /// The menu item both starts and stops; capture starts only while the link is OK.
        /// </summary>
        public void Click(bool linkOk)
        {
            if (On)
            {
                Close();
            }
            else if (linkOk)
            {
                Start();
            }
        }

        /// <summary>
        /// Called on every timer tick: a count state leaving COUNT means the last-sample block
        /// holds the sample just finished.
        /// </summary>
        public void Do(bool linkOk)
        {
            // Returning before bCounting is updated keeps the last state across a dropped link:
            // COUNT, link lost, then idle on reconnect still writes one line.
            if (!linkOk)
                return;

            // Example: ticks COUNT, COUNT, idle, idle give one write, on the third tick only.
            bool counting = ((en.State)data.x3.usCountState == en.State.COUNT);
            if (On && bCounting && !counting)
            {
                WriteSample();
            }
            // Tracked even while capture is off, so a capture started mid-sample writes a line as
            // soon as that sample ends.
            bCounting = counting;
        }

        public void Close()
        {
            if (sw != null)
            {
                sw.Close();
                sw = null;
            }
        }

        private void Start()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Capture";
            dlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            // Defaults to the user's personal folder until a capture has saved a folder.
            dlg.InitialDirectory = pSettings.GetValue("Capture", "Directory", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // Unit ID padded to two digits, e.g. unit 7 gives "Capture 07 " followed by the
            // current time to the second.
            dlg.FileName = "Capture " + data.ee.usUnitId.ToString("00") + " " + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".csv";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // Remembered only after the user presses OK; a cancelled dialog leaves capture off and
            // the setting unchanged.
            pSettings.SetValue("Capture", "Directory", Path.GetDirectoryName(dlg.FileName));
            sw = new StreamWriter(dlg.FileName);
            // Each line reaches the file when written, without waiting for Close.
            sw.AutoFlush = true;

            tTemp.DisplayUnit = units.Temp;
            tPres.DisplayUnit = units.Pres;
            string header = "Date,Time,Unit ID";
            // All size columns come first, then all channel columns, each numbered from 1.
            for (int i = 0; i < Data.N_CHAN; i++)
                header += ",Size " + (i + 1).ToString();
            for (int i = 0; i < Data.N_CHAN; i++)
                header += ",Channel " + (i + 1).ToString() + " (" + units.Concentration + ")";
            if (Report(Data.Config.REPORT_TEMP))
                header += ",Temperature (" + tTemp.Unit + ")";
            if (Report(Data.Config.REPORT_PRES))
                header += ",Pressure (" + tPres.Unit + ")";
            if (Report(Data.Config.REPORT_FLOW))
                header += ",Flow (lpm)";
            if (Report(Data.Config.REPORT_RH) && data.Minor >= 9)
                header += ",RH (%)";
            sw.WriteLine(header);
        }

        private void WriteSample()
        {
            uint[] conc = new uint[Data.N_CHAN];
            // Fills conc with one value per channel from the last count and sample volume, in the
            // chosen count/volume mode.
            Data.Concentration(ref conc, data.x3.ulLastCount, data.x3.flLastVol, (Units.eCountVol)units.CountVol);
            // The PREC_2 config bit switches the size column from one decimal place to two.
            string size = ((data.ee.usConfig & (ushort)Data.Config.PREC_2) != 0) ? "0.00" : "0.0";

            DateTime now = DateTime.Now;
            // In this custom format "/" is the culture's date separator, so the date may not use
            // slashes.
            string line = now.ToString("yyyy/MM/dd") + "," + now.ToString("HH:mm:ss") + "," + data.ee.usUnitId.ToString();
            foreach (float s in data.ee.flSize)
                line += "," + s.ToString(size);
            foreach (uint c in conc)
                line += "," + c.ToString();
            if (Report(Data.Config.REPORT_TEMP))
            {
                tTemp.BaseReading = data.x3.flTemp;
                line += "," + tTemp.Reading;
            }
            if (Report(Data.Config.REPORT_PRES))
            {
                tPres.BaseReading = data.x3.flPres;
                line += "," + tPres.Reading;
            }
            if (Report(Data.Config.REPORT_FLOW))
                line += "," + data.x3.flFlow.ToString("0.0");
            if (Report(Data.Config.REPORT_RH) && data.Minor >= 9)
                line += "," + data.x3.flRH.ToString("0");
            sw.WriteLine(line);
        }

        /// <summary>
        /// True when the given bit is set in the instrument's config word.
        /// </summary>
        private bool Report(Data.Config bit)
        {
            return (data.ee.usConfig & (ushort)bit) != 0;
        }
    }
}
