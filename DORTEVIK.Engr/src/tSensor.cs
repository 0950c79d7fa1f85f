/*
 * Holds one sensor reading in a fixed base unit and presents it in a chosen display unit, with a
 * unit label and a decimal precision. Readings are stored through BaseReading and converted on
 * every read of DisplayReading or Reading via Base2Display, which calls the static Convert.
 * Convert returns same-unit values unchanged, sends temperatures to ConvertTemp, and scales all
 * other measures through GetStandard factors. Unit fields are plain ints cast to the enum for the
 * measure, so a unit number only has meaning together with that measure.
 */
namespace DORTEVIK.Engr
{
	public class tSensor
	{
		private const double ICE_POINT_K = 273.15;   // 0C=273.15K

		// fields
		private string name;
		private measure_e measure;
		private double baseReading;
		/// <summary>
		/// Unit codes are ints read through the enum for measure; baseUnit is the unit that
		/// baseReading is expressed in.
		/// </summary>
		private int baseUnit;
		/// <summary>
		/// Overwritten with the converted value on each read of DisplayReading or Reading.
		/// </summary>
		private double dispReading;
		private int dispUnit;
		/// <summary>
		/// Extra decimals added to the per-unit count from MeasurePrec.
		/// </summary>
		private int dispPrec;

		public tSensor(string name, measure_e measure, int baseUnit, int dispUnit, int dispPrec)
		{
			this.name = name;
			this.measure = measure;
			this.baseUnit = baseUnit;
			this.dispUnit = dispUnit;
			this.dispPrec = dispPrec;

			this.baseReading = 0;
		}

		#region "Properties"

		// Name
		public string Name
		{
			set { name = value; }
			get { return name; }
		}

		// Unit
		public string Unit
		{
			get { return UnitString(); }
		}

		// BaseReading
		public double BaseReading
		{
			set { baseReading = value; }
			get { return baseReading; }
		}

		// DispUnit
		public int DisplayUnit
		{
			get { return dispUnit; }
			set { dispUnit = value; }
		}

		// DispReading
		public double DisplayReading
		{
			get 
			{
				dispReading = Base2Display(this.baseReading); 
				return dispReading;
			}
		}

		// Reading
		public string Reading
		{
			get 
			{
				dispReading = Base2Display(this.baseReading);
                int prec = MeasurePrec();
				// Example: base 1 kPa shown in inHg with dispPrec 1 gives about 0.2953, formatted
				// with 2 + 1 = 3 decimals as 0.295.
				return dispReading.ToString(Format(prec));
			}
		}

		// Prec (get only)
		public int Prec
		{
			get { return MeasurePrec(); }
		}

		private string Format(int prec)
		{
			// Zero or negative precision yields an integer pattern, so Pa readings with dispPrec 0
			// print with no decimals.
			if (prec <= 0)
				return "0";

			string div = "";
			for (int i = 0; i < prec; i++)
			{
				div += "0";
			}
			return "0." + div;
		}


		#endregion

		public double Base2Display(double baseReading)
		{
			// The source is baseUnit and the destination is dispUnit; Display2Base swaps them.
			return Convert(measure, dispUnit, baseUnit, baseReading);
		}

		public double Display2Base(double dispReading)
		{
			return Convert(measure, baseUnit, dispUnit, dispReading);
		}

		private int MeasurePrec()
		{
			// One extra decimal is the default for any measure or display unit not listed,
			// including MASS.
			int magnifier = 1;
			switch (measure)
			{
				case measure_e.PRES:
					switch ((pressure_e)dispUnit)
					{
						case pressure_e.inHg: magnifier = 2; break;
						case pressure_e.mmHg: magnifier = 1; break;
                        case pressure_e.Pa: magnifier = 0; break;
						case pressure_e.kPa: magnifier = 1; break;
					}
					break;
				case measure_e.TEMP:
					magnifier = 1;
					break;
				case measure_e.FLOW:
					magnifier = 1;
					break;
				case measure_e.MASS:
					break;
				case measure_e.VOLUME:
					switch ((volume_e)dispUnit)
					{
						case volume_e.L: magnifier = 0; break;
						case volume_e.m3: magnifier = 1; break;
						case volume_e.ft3: magnifier = 1; break;
					}
					break;
			}

			return magnifier + dispPrec;
		}

		private string UnitString()
		{
			// Stays Unknown for measures such as MASS or TIME and for any display unit the inner
			// switch lacks.
			string unit = "Unknown";

			switch (measure)
			{
				case measure_e.PRES:
					switch ((pressure_e)dispUnit)
					{
						case pressure_e.inHg: unit = pressure_e.inHg.ToString(); break;
						case pressure_e.mmHg: unit = pressure_e.mmHg.ToString(); break;
                        case pressure_e.Pa: unit = pressure_e.Pa.ToString(); break;
						case pressure_e.kPa: unit = pressure_e.kPa.ToString(); break;
					}
					break;
				case measure_e.TEMP:
					switch ((temperature_e)dispUnit)
					{
						case temperature_e.C: unit = temperature_e.C.ToString(); break;
						case temperature_e.F: unit = temperature_e.F.ToString(); break;
						case temperature_e.K: unit = temperature_e.K.ToString(); break;
					}
					break;
				case measure_e.FLOW:
					switch ((flow_e)dispUnit)
					{
						case flow_e.lpm: unit = flow_e.lpm.ToString(); break;
					}
					break;
				case measure_e.VOLUME:
					switch ((volume_e)dispUnit)
					{
						case volume_e.L: unit = volume_e.L.ToString(); break;
						case volume_e.m3: unit = volume_e.m3.ToString(); break;
						case volume_e.ft3: unit = volume_e.ft3.ToString(); break;
					}
					break;
			}
			return unit;
		}


		#region "Conversion"

		private static double ConvertTemp(int dstUnit, int srcUnit, double srcReading)
		{
			temperature_e dst_unit = (temperature_e)dstUnit;
			temperature_e src_unit = (temperature_e)srcUnit;

			double retVal = 1;

			switch (src_unit)
			{
				case temperature_e.C:
					// C and F sources are first taken to kelvin in retVal; a destination with no
					// case of its own, such as K, gets that kelvin value at the end, so 212 F
					// becomes 373.15 K.
					retVal = srcReading + ICE_POINT_K;
					switch (dst_unit)
					{
						case temperature_e.F: return (retVal - ICE_POINT_K) * 1.8 + 32;
					}
					break;
				case temperature_e.F:
					retVal = (srcReading - 32) / 1.8 + ICE_POINT_K;
					switch (dst_unit)
					{
						case temperature_e.C: return (retVal - ICE_POINT_K);
					}
					break;
				case temperature_e.K:
					retVal = srcReading;
					switch (dst_unit)
					{
						case temperature_e.F: return (retVal - ICE_POINT_K) * 1.8 + 32;
						// Any destination other than F gets Celsius here, since K to K is already
						// handled by Convert.
						default: return (retVal - ICE_POINT_K);
					}
			}
			return retVal;
		}

		private static double GetStandard(measure_e measure, int srcUnit)
		{
			switch (measure)
			{
				case measure_e.PRES:
					switch ((pressure_e)srcUnit)
					{
						// Factors give one unit in pascals, so Convert multiplies by the source
						// factor and divides by the destination factor.
						case pressure_e.inHg: return 3386.389;
						case pressure_e.mmHg: return 133.3224;
						case pressure_e.Pa: return 1;
						case pressure_e.kPa: return 1000;
					} 
					break;
				case measure_e.FLOW:
					switch ((flow_e)srcUnit)
					{
						case flow_e.lpm: return 0.01666666667;
					}
					break;
				case measure_e.VOLUME:
					switch ((volume_e)srcUnit)
					{
						// Volume factors are in litres: 2 m3 to L is 2 * 1000 / 1 = 2000.
						case volume_e.L: return 1;
						case volume_e.m3: return 1000d;
						case volume_e.ft3: return 28.31684659;
					}
					break;
				default:
					// Measures without a table scale by 1/1 and pass through unchanged.
					return 1;
			}
			return 1;
		}

		public static double Convert(measure_e measure, int dstUnit, int srcUnit, double srcReading)
		{
			double retVal;
			// Equal unit codes return the input before ConvertTemp runs, whose C and F branches
			// would otherwise return kelvin for a same-unit request.
			if (srcUnit == dstUnit)
			{
				retVal = srcReading;
			}
			else if (measure == measure_e.TEMP)
			{
				retVal = ConvertTemp(dstUnit, srcUnit, srcReading);
			}
			else
			{
				// Example: 1 kPa to inHg is 1 * 1000 / 3386.389, about 0.2953.
				retVal = srcReading * GetStandard(measure, srcUnit) / GetStandard(measure, dstUnit);
			}
			return retVal;
		}
		#endregion

		#region enum

		public enum measure_e
		{
			TIME = 0, 
			SPEED, 
			ANGLE, 
			TEMP, 
			RATIO, 
			SOLAR, 
			PRES, 
			LENGTH, 
			VOLT, 
			CONC, 
			COUNT, 
			FLOW,  
			MASS, 
			VOLUME, 
			N
		}

		/// <summary>
		/// Unit enums are cast from the int unit fields, so their numeric values must match the
		/// unit codes passed to the constructor.
		/// </summary>
		public enum pressure_e 
		{
			inHg = 0, 
			mmHg, 
            Pa, 
			kPa, 
			N
		}

		public enum temperature_e 
		{
			C = 0, 
			F, 
			K, 
			N
		}

		public enum flow_e 
		{
			lpm = 0,
            N
		}

		public enum volume_e 
		{
			L = 0, 
			m3, 
			ft3, 
			N
		}
		#endregion

	}
}
