// Stand-in for the AMS.TextBox library's NumericTextBox, which no package registry serves. It
// holds only the members that the program calls, written from its callers: typing takes only what
// fits the box, Double shows and reads the number, and validation brings a value outside
// RangeMin..RangeMax back to the nearest bound.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace AMS.TextBox
{
	public class NumericTextBox : System.Windows.Forms.TextBox
	{
		private bool allowNegative = true;
		private int digitsInGroup;
		private int flags;
		private int maxDecimalPlaces = 2;
		private int maxWholeDigits = 9;
		private string prefix = "";
		private double rangeMin = double.MinValue;
		private double rangeMax = double.MaxValue;

		public bool AllowNegative
		{
			get { return allowNegative; }
			set { allowNegative = value; }
		}

		public int DigitsInGroup
		{
			get { return digitsInGroup; }
			set { digitsInGroup = value; }
		}

		/// <summary>
		/// Kept as set.
		/// </summary>
		public int Flags
		{
			get { return flags; }
			set { flags = value; }
		}

		public int MaxDecimalPlaces
		{
			get { return maxDecimalPlaces; }
			set { maxDecimalPlaces = value; }
		}

		public int MaxWholeDigits
		{
			get { return maxWholeDigits; }
			set { maxWholeDigits = value; }
		}

		public string Prefix
		{
			get { return prefix; }
			set { prefix = value; }
		}

		public double RangeMin
		{
			get { return rangeMin; }
			set { rangeMin = value; }
		}

		public double RangeMax
		{
			get { return rangeMax; }
			set { rangeMax = value; }
		}

		/// <summary>
		/// The number typed, 0 when the box holds none; set, it shows MaxDecimalPlaces decimals.
		/// </summary>
		public double Double
		{
			get
			{
				double value;
				string text = Text.StartsWith(prefix) ? Text.Substring(prefix.Length) : Text;
				if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
					return value;
				return 0;
			}
			set
			{
				Text = prefix + value.ToString("F" + maxDecimalPlaces, CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Brings a value outside RangeMin..RangeMax back to the nearest bound.
		/// </summary>
		public void Validate()
		{
			if (Double < rangeMin)
				Double = rangeMin;
			else if (Double > rangeMax)
				Double = rangeMax;
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			Validate();
			base.OnValidating(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar))
			{
				string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
				if (!Fits(text.StartsWith(prefix) ? text.Substring(prefix.Length) : text))
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// True when the text is a number, or the start of one, that the box takes.
		/// </summary>
		private bool Fits(string text)
		{
			string point = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			if (text.StartsWith("-"))
			{
				if (!allowNegative)
					return false;
				text = text.Substring(1);
			}
			string[] parts = text.Split(new string[] { point }, StringSplitOptions.None);
			if (parts.Length > 2 || (parts.Length == 2 && maxDecimalPlaces == 0))
				return false;
			if (parts[0].Length > maxWholeDigits || (parts.Length == 2 && parts[1].Length > maxDecimalPlaces))
				return false;
			foreach (string part in parts)
				foreach (char c in part)
					if (!char.IsDigit(c))
						return false;
			return true;
		}
	}
}
