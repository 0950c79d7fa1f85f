/*
 * Keeps the chosen temperature, pressure and count-volume units in a profile settings store under
 * the "Units" section, as enum values cast to int. Every getter reads the store anew, and each
 * enum's N_SIZE member equals the number of real choices before it.
 */
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler
{
	public class Units 
	{
		public enum eMeasure
		{
			TEMP,
			PRES,
			COUNT_VOL,

			N_SIZE
		}
		public enum eTemp
		{
			C,
			F,

			N_SIZE
		}
		public enum ePres
		{
			inHg,
			mmHg,
			Pa,
			kPa,

			N_SIZE
		}
		public enum eCountVol
		{
			Counts,
			L,
			m3,
			ft3,

			N_SIZE
		}

		public int Temp {
			get
			{
				// The default 0 is eTemp.C.
				return Settings.GetValue("Units", "Temperature", 0);
			}
			set
			{
				Settings.SetValue("Units", "Temperature", value);
			}
		}
		public int Pres
		{
			get
			{
				return Settings.GetValue("Units", "Pressure", (int)ePres.mmHg);
			}
			set
			{
				Settings.SetValue("Units", "Pressure", value);
			}
		}
		public int CountVol
		{
			get
			{
				return Settings.GetValue("Units", "Count Volume", (int)eCountVol.Counts);
			}
			set
			{
				Settings.SetValue("Units", "Count Volume", value);
			}
		}
		/// <summary>
		/// Builds a concentration label: "Counts" alone, or e.g. "Counts/L" when a volume unit is
		/// chosen.
		/// </summary>
		public string Concentration
		{get
		 {
			 string l_return;
			 eCountVol L_CountVol = (eCountVol)CountVol;
			 if(L_CountVol == eCountVol.Counts)
			 {
				 l_return = L_CountVol.ToString();
			 }
			 else
			 {
				 l_return = eCountVol.Counts.ToString() + "/" + L_CountVol.ToString();
			 }
			 return l_return;
		 }
		}

		AMS.Profile.Profile Settings;

		public Units(AMS.Profile.Profile Settings)
		{
			this.Settings = Settings;
		}
	}
}
