/*
 * Holds a copy of an instrument's state, split into groups of raw integer fields plus float fields
 * worked out from them. A group's Update recomputes its float fields from the raw ones, so it must
 * be called again after raw fields change; the constructors call it once on all-zero raw values.
 * The static helpers convert between raw values and floats in both directions using scale factors
 * and small biases, and Concentration turns channel counts into counts per volume. The Config
 * flags are tested by Size2Float and by the alarm panel.
 */
using System;
using System.Timers;
using AMS.Profile;

namespace DORTEVIK.Engr.Profiler
{
	public class Data
	{
		/// <summary>
		/// Channel count; every per-channel array here has this length.
		/// </summary>
		public const ushort N_CHAN = 8;

		/// <summary>
		/// Bit flags of EE4x.usConfig.
		/// </summary>
		public enum Config
		{
			NONE     = 0,
			PRES     = 0x0001,
			SIZE_03  = 0x0002,
			SHEATH   = 0x0004,
			PREC_2   = 0x0008,
			TERM     = 0x0010,
			FLOW_TYPE = 0x0020,
			_6_NOT_USED = 0x0040,
			_7_NOT_USED = 0x0080,
			REPORT_FLOW = 0x0100,
			REPORT_TEMP = 0x0200,
			REPORT_PRES = 0x0400,
			REPORT_RH   = 0x0800
		};

		public class Ram3x
		{
			public float[,] flCoeff;              // s0, s1, s2, f.

			// Last Count data
			public uint ulRemainingTics;
			public uint[] ulCount;  // tics. O.C. Normalized.
			public ushort usCountState;
			public ushort usFill1;  
			public float flIOP;                 // Volts.

			// Timer data
			public float flLight;				// m.
			public uint  ulLaserTime;           // min.
			public uint  ulPumpTime;            // min.

			// Environment data
			public float flFlow;               // cm3/sec.
			public float flTemp;               // degC
			public float flPres;               // mmHg
			public float flVol;                // cm3.

			// Last Count data
			public uint  ulLastTime;           // 1/second
			public uint[] ulLastCount;//  tics. O.C. Normalized.
			public float flLastVol;            // cm3.

			// Status data
			public ushort usErrors;
			public ushort usFill2;
			public float flRH;

			public Ram3x() 
			{
				ulRemainingTics = 0;
				ulCount = new uint[N_CHAN];
				ulLastCount = new uint[N_CHAN];
				// Four coefficients per channel.
				flCoeff = new float[N_CHAN, 4];
				Update();
			}

			public void Update()
			{
			}

			public void Concentration()
			{
			}
		};


		public class Ram4x
		{
			public ushort[] usDAC;
			public ushort usOpCmd;
			public ushort usPassword;
			public ushort usClearEEStatus; 
			public float[] flDac;

			public Ram4x()
			{
				usDAC = new ushort[N_CHAN];
				usOpCmd = 0;
				usPassword = 0;
				usClearEEStatus = 0; 
				flDac = new float[N_CHAN];
				// Fills flDac from the zeroed usDAC, so every volt value starts near 0.
				Update();
			}

			public void Update()
			{
				Dac2Volts(ref flDac, usDAC);
			}

		};


		public class EE4x
		{
			public bool bUpdate;

			public string Firmware;
			public ushort usSlaveAddr;
			public ushort usBaudRate;
			public ushort usSerialNum;
			public ushort usPWM;
			public uint  ulSampleTime;
			public ushort usIOP;
			public ushort usFlowMode;
			public ushort[] usSize;          // Channel size bin, points.
			public float  flFlowSetPt;         // cm3/sec.
			public ushort usIGain;
			public ushort usPGain;
			public float  flFlowOffset;        // cm3/sec.
			public float  flStdPress;          // mm Hg.
			public float  flStdTemp;           // deg.C
			public ushort usConfig;
			public ushort usOpMode;
			public ushort usCommMode;
			public ushort usUnitId;
			public ushort usRHSetPt;
			public ushort usStatus;

			public float flPWM;
			public float flIOP;
			public float[] flSize;

			public string[] BaudText = 
				{ "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600" };

			public EE4x()
			{
				Firmware = "";
				usSize = new ushort[N_CHAN];
				flSize = new float[N_CHAN];
				for (int i=0; i < usSize.Length; i++)
				{
					usSize[i] = 0;
				}
				Update();
			}

			public void Update()
			{
				// flSize depends on usConfig, so changing PREC_2 needs another Update.
				Size2Float(ref flSize, usSize, usConfig);
				// Raw 0 to 65535 becomes 0 to 100, e.g. 32768 gives about 50.0. usIOP 0 to 4095
				// becomes 0 to 5, e.g. 2048 gives about 2.50.
				flPWM = 100.0f * usPWM / 65535.0f;
				flIOP = 5.0f * usIOP / 4095.0f;
			}
		};

		public class Spline4x
		{
			public ushort[] usSplineSize;     // Spline size, millions.
			public float[] flSplineThres;     // Thres, count/sec.
			public ushort usStatus;
			public float[] flSplineSize;      // Spline size, um.

			public Spline4x()
			{
				usSplineSize = new ushort[N_CHAN];
				flSplineThres = new float[N_CHAN];
				flSplineSize = new float[N_CHAN];
				Update();
			}

			public void Update()
			{
				SplineSize2Float(ref flSplineSize, usSplineSize);
			}			
		};

		public class Timers4x
		{
			public uint ulLaserTime;           // min.
			public uint ulPumpTime;            // min.

			public Timers4x()
			{
			}
		};


		//Constructor
		public Data()
		{
			x3 = new Ram3x();
			x4 = new Ram4x();
			ee = new EE4x();
			spline = new Spline4x();
			timers = new Timers4x();
			model = new Model();
		}


		/// <summary>
		/// Writes into flVolt by position, so flVolt must be at least as long as ucDac. A raw value
		/// of 65535 maps to about 5.0.
		/// </summary>
		public static void Dac2Volts(ref float[] flVolt, ushort[] ucDac)
		{
			ushort i = 0;
			foreach( ushort iDac in ucDac )
			{
				flVolt[i] = 5.0f * (iDac + 0.000038147555f) / 65535.0f;
				i++;
			}
		}

		/// <summary>
		/// Inverse of Dac2Volts. The cast truncates, so 2.5 gives 32767.
		/// </summary>
		public static void Volts2Dac(ref ushort[] ucDac, float[] flVolt)
		{
			ushort i = 0;
			foreach( float iV in flVolt )
			{
				ucDac[i] = (ushort) (65535.0f * (iV + 0.000038147555f) / 5.0f);
				i++;
			}
		}

		/// <summary>
		/// Raw sizes are tenths, or hundredths when PREC_2 is set: 25 gives 2.5, or 0.25.
		/// </summary>
		public static void Size2Float(ref float[] flSize, ushort[] ucSize, ushort usConfig)
		{
			ushort i = 0;
			float bias = 0.00001f;
			float Scale = 10.0f;
			if ((usConfig & (ushort) Data.Config.PREC_2) == (ushort) Data.Config.PREC_2)
			{
				Scale = 100.0f;
			}
			foreach( ushort iSize in ucSize )
			{
				flSize[i] = (iSize + bias) / Scale;
				i++;
			}
		}

		/// <summary>
		/// Inverse of Size2Float with the same scale choice. The cast truncates, so with scale 10
		/// both 2.5 and 2.57 give 25.
		/// </summary>
		public static void Size2Short(ref ushort[] ucSize, float[] flSize, ushort usConfig)
		{
			ushort i = 0;
			float bias = 0.00001f;
			float Scale = 10f;
			if ((usConfig & (ushort) Data.Config.PREC_2) == (ushort) Data.Config.PREC_2)
			{
				Scale = 100.0f;
			}
			foreach( float iSize in flSize )
			{
				ucSize[i] = (ushort) ((iSize + bias) * Scale);
				i++;
			}
		}

		/// <summary>
		/// Raw sizes are thousandths: 1500 gives 1.5.
		/// </summary>
		public static void SplineSize2Float(ref float[] flSize, ushort[] ucSize)
		{
			ushort i = 0;
			float bias = 0.00001f;
			float Scale = 1000.0f;
			foreach( ushort iSize in ucSize )
			{
				flSize[i] = iSize / Scale + bias;
				i++;
			}
		}

		/// <summary>
		/// The 0.0005 bias makes the truncating cast round to the nearest thousandth: 1.2346 gives
		/// 1235 and 1.2344 gives 1234.
		/// </summary>
		public static void Float2SplineSize(ref ushort[] ucSize, float[] flSize)
		{
			ushort i = 0;
			float bias = 0.0005f;
			float Scale = 1000f;
			foreach( float iSize in flSize )
			{
				ucSize[i] = (ushort) ((iSize + bias) * Scale);
				i++;
			}
		}

		/// <summary>
		/// Divides each count by the sample volume converted to the chosen unit and writes the
		/// results into conc by position. With counts 100 and SampleVolume 2, L gives 50, m3 gives
		/// 50000 and ft3 about 1416. Counts or an unknown unit leave the counts as they are.
		/// </summary>
		public static void Concentration(ref uint[] conc, uint[] counts, float SampleVolume, Units.eCountVol CountVol)
		{
			float divisor;
			switch (CountVol)
			{
				case Units.eCountVol.Counts: divisor = 1.0f; break;
				case Units.eCountVol.L:      divisor = SampleVolume; break;
				case Units.eCountVol.m3:     divisor = SampleVolume / 1000; break;
				case Units.eCountVol.ft3:    divisor = SampleVolume / 28.31684f; break;
				default: divisor = 1.0f; break;
			}

			ushort i = 0;
			foreach( uint iC in counts )
			{
				// Rounds to the nearest whole count. With no volume drawn yet (SampleVolume 0) the
				// concentration is 0.
				conc[i] = (divisor == 0) ? 0 : (uint) (0.5f + iC / divisor);
				i++;
			}
		}


		public Ram3x x3;
		public Ram4x x4;
		public EE4x ee;
		public Spline4x spline;
		public Timers4x timers;


		private Model model;
		/// <summary>
		/// Write-only; the string goes to the Model object, and Major and Minor read back from it.
		/// </summary>
		public string Model {set {model.Update = value;}}
		public int Major {get{return model.Major;}}
		public int Minor {get{return model.Minor;}}

	};
}
