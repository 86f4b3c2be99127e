using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ProductionTestControlsLib
{
	/// <summary>
	/// A text box whose text is read and written as a number, in decimal or in hexadecimal.
	/// Value, Value64 and ValueDouble are all views of the same text.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		private NumericBases m_NumericBase;

		[DefaultValue(NumericBases.DECIMAL_BASE)]
		[Category("Appearance")]
		[Browsable(true)]
		public NumericBases NumericBase
		{
			get
			{
				return m_NumericBase;
			}

			set
			{
				// Re-show the present value in the new base.
				ulong ulValue = Value64;
				m_NumericBase = value;
				Value64 = ulValue;
			}
		}

		[Browsable(false)]
		public uint Value
		{
			get
			{
				return (uint)Value64;
			}

			set
			{
				Value64 = value;
			}
		}

		[Browsable(false)]
		public ulong Value64
		{
			get
			{
				ulong ulValue;
				string strText = Text.Trim();

				if (m_NumericBase == NumericBases.HEXADECIMAL_BASE)
				{
					if (strText.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					{
						strText = strText.Substring(2);
					}
					ulong.TryParse(strText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulValue);
				}
				else
				{
					ulong.TryParse(strText, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulValue);
				}
				return ulValue;
			}

			set
			{
				Text = (m_NumericBase == NumericBases.HEXADECIMAL_BASE) ? String.Format("{0:X}", value) : value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false)]
		public double ValueDouble
		{
			get
			{
				double dValue;

				if (m_NumericBase == NumericBases.HEXADECIMAL_BASE)
				{
					return Value64;
				}
				double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue);
				return dValue;
			}

			set
			{
				Text = value.ToString(CultureInfo.InvariantCulture);
			}
		}
	}
}
