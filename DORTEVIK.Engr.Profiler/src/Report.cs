/*
 * Writes a snapshot of a profiler unit's values, held in a Data object, to a timestamped CSV file
 * under the user's Personal folder. The constructor does the whole job. It builds the path and
 * opens the writer with a header, then writes four sections in a fixed order (3x readings, 4x
 * settings, EE settings, spline settings) and closes the file. All sections share the single
 * StreamWriter field, so they can only run between bOpen and Close. Rows are "name,value" pairs,
 * and per-channel rows are numbered 1 through N_CHAN.
 */
using System;
using System.IO;
using System.Reflection;

namespace DORTEVIK.Engr.Profiler
{
    public class Report
    {
        public Report(Data Data)
        {
            // d must be assigned before bOpen, because Create reads the unit id from d.ee to build
            // the filename.
            d = Data;
            // Sections are written only when bOpen returns true, and the call order below is the
            // order of the sections in the file.
            if (bOpen())
            {
                Ram3x();
                Ram4x();
                EE4x();
                Spline4x();
                Close();
            }
        }

        void Create()
        {
            if (!Directory.Exists(ReportDirectory))
            {
                Directory.CreateDirectory(ReportDirectory);
            }

            DateTime datetime = DateTime.Now;

            // For example, unit id 7 gives "Report 07 " followed by the local time to the second.
            // Two reports for the same unit within one second therefore get the same name, and the
            // second one replaces the first.
            String ReportFilename = "Report " + d.ee.usUnitId.ToString("00") + " " + datetime.ToString("yyyy-MM-dd-HH-mm-ss") + ".csv";
            ReportPath = ReportDirectory + "\\" + ReportFilename;
        }

        bool bOpen()
        {
            Create();

            // The string constructor creates the file, or truncates it if it already exists.
            sr = new StreamWriter(ReportPath);

            if (sr != null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();

                // Only the major and minor parts of the executing assembly's version are shown,
                // such as "2.5".
                sr.WriteLine("Profiler Report (" + assemblyName.Version.Major.ToString() + "." + assemblyName.Version.Minor.ToString() + ")");

                sr.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                sr.WriteLine("Unit ID," + d.ee.usUnitId.ToString());

                return true;
            }

            return false;
        }

        void Close()
        {
            // Closing flushes the buffered text to disk; rows still in the buffer are written only
            // by this call.
            sr.Close();
        }

        void Ram3x()
        {
            ushort i;

            sr.WriteLine();
            sr.WriteLine("3x Readings");

            // This row is labelled ulSampleTime but takes its value from ulRemainingTics;
            // likewise, the usAlarms row below takes its value from usErrors.
            sr.WriteLine("ulSampleTime," + d.x3.ulRemainingTics.ToString());

            for (i = 0; i < N_CHAN; ++i)
            {
                sr.WriteLine("ulCount " + (i + 1).ToString() + "," + d.x3.ulCount[i].ToString());
            }

            sr.WriteLine("ulLastTime," + d.x3.ulLastTime.ToString());

            for (i = 0; i < N_CHAN; ++i)
                sr.WriteLine("ulLastCount " + (i + 1).ToString() + "," + d.x3.ulLastCount[i].ToString());

            sr.WriteLine("usCountState," + d.x3.usCountState.ToString());
            sr.WriteLine("usFill1," + d.x3.usFill1.ToString());

            // Float readings in this section are written with three decimals.
            sr.WriteLine("flIOP," + d.x3.flIOP.ToString("0.000"));
            sr.WriteLine("flLight," + d.x3.flLight.ToString("0.000"));

            sr.WriteLine("ulLaserTime," + d.x3.ulLaserTime.ToString());
            sr.WriteLine("ulPumpTime," + d.x3.ulPumpTime.ToString());

            sr.WriteLine("flFlow," + d.x3.flFlow.ToString("0.000"));
            sr.WriteLine("flTemp," + d.x3.flTemp.ToString("0.000"));
            sr.WriteLine("flPres," + d.x3.flPres.ToString("0.000"));
            sr.WriteLine("flVol," + d.x3.flVol.ToString("0.000"));
            sr.WriteLine("flLastVol," + d.x3.flLastVol.ToString("0.000"));

            sr.WriteLine("usAlarms," + d.x3.usErrors.ToString());

            // The flRH row appears only when d.Minor is 9 or more, so for lower values this
            // section has one fewer row.
            if (d.Minor >= 9)
                sr.WriteLine("flRH," + d.x3.flRH.ToString("0.000"));
        }

        void Ram4x()
        {
            sr.WriteLine();
            sr.WriteLine("4x Settings");

            for (ushort i = 0; i < N_CHAN; ++i)
                sr.WriteLine("usDAC " + (i + 1).ToString() + "," + d.x4.usDAC[i].ToString());

            sr.WriteLine("usOpCmd," + d.x4.usOpCmd.ToString());
            sr.WriteLine("usPassword," + d.x4.usPassword.ToString());
        }

        void EE4x()
        {
            sr.WriteLine();
            sr.WriteLine("EE Settings");

            // Firmware is written as is, with no number format.
            sr.WriteLine("ucFirmware," + d.ee.Firmware);
            sr.WriteLine("usSlaveAddr," + d.ee.usSlaveAddr.ToString());
            sr.WriteLine("usBaudRate," + d.ee.usBaudRate.ToString());
            sr.WriteLine("usSerialNum," + d.ee.usSerialNum.ToString());
            sr.WriteLine("usPWM," + d.ee.usPWM.ToString());
            sr.WriteLine("ulSampleTime," + d.ee.ulSampleTime.ToString());
            sr.WriteLine("usIOP," + d.ee.usIOP.ToString());
            sr.WriteLine("usFlowMode," + d.ee.usFlowMode.ToString());

            for (ushort i = 0; i < N_CHAN; ++i)
                sr.WriteLine("usSize " + (i + 1).ToString() + "," + d.ee.usSize[i].ToString());

            // The flow set point and the flow offset use one decimal, and the standard pressure
            // and temperature use three.
            sr.WriteLine("flFlowSetPt," + d.ee.flFlowSetPt.ToString("0.0"));
            sr.WriteLine("usIGain," + d.ee.usIGain.ToString());
            sr.WriteLine("usPGain," + d.ee.usPGain.ToString());
            sr.WriteLine("flFlowOffset," + d.ee.flFlowOffset.ToString("0.0"));

            sr.WriteLine("flStdPress," + d.ee.flStdPress.ToString("0.000"));
            sr.WriteLine("flStdTemp," + d.ee.flStdTemp.ToString("0.000"));

            sr.WriteLine("usConfig," + d.ee.usConfig.ToString());
            sr.WriteLine("usOpMode," + d.ee.usOpMode.ToString());
            sr.WriteLine("usCommMode," + d.ee.usCommMode.ToString());

            sr.WriteLine("usRHSetPt," + d.ee.usRHSetPt.ToString());
            sr.WriteLine("usStatus," + d.ee.usStatus.ToString());
        }

        void Spline4x()
        {
            sr.WriteLine();
            sr.WriteLine("Spline Settings");

            for (ushort i = 0; i < N_CHAN; ++i)
                sr.WriteLine("usSplineSize " + (i + 1).ToString() + "," + d.spline.usSplineSize[i].ToString());
            sr.WriteLine();

            for (ushort i = 0; i < N_CHAN; ++i)
                sr.WriteLine("flSplineThres " + (i + 1).ToString() + "," + d.spline.flSplineThres[i].ToString("0.000000"));
            sr.WriteLine();

            for (ushort i = 0; i < N_CHAN; ++i)
            {
                // Each row lists four coefficients from d.x3, not d.spline, and every value is
                // followed by a comma, so a row reads like "flCoeff 1,a,b,c,d," with a trailing
                // comma.
                sr.Write("flCoeff " + (i + 1).ToString() + ",");
                for (ushort j = 0; j < 4; ++j)
                    sr.Write(d.x3.flCoeff[i, j].ToString("0.000000") + ",");
                sr.WriteLine();
            }
            sr.WriteLine();

            sr.WriteLine("usStatus," + d.spline.usStatus.ToString());
        }

        /// <summary>
        /// Bounds every per-channel loop, so each per-channel array in Data must hold at least 8
        /// entries or indexing throws.
        /// </summary>
        private const ushort N_CHAN = 8;

        private string ReportPath;
        /// <summary>
        /// Static fields are initialized before instance fields, so SpecialDirectory is already set
        /// when this initializer runs.
        /// </summary>
        private string ReportDirectory = SpecialDirectory + "\\" + "Profiler_Utility" + "\\" + "Reports";
        private Data d;
        private StreamWriter sr;
        private static string SpecialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }
}
