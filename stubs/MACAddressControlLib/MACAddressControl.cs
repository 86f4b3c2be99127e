// Stand-in for the outside MACAddressControlLib control library: a small working replacement
// holding only the members the program uses (six hexadecimal byte boxes).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MACAddressControlLib
{
	/// <summary>
	/// Six two-digit hex boxes hold the address; the setters fill all six, the first three or the
	/// last three, and a box that does not parse reads back as 0.
	/// </summary>
	public class MACAddressControl : ContainerControl
	{
		private TextBox[] ByteTextBoxes = new TextBox[6];

		public MACAddressControl()
		{
			for (int i = 0; i < ByteTextBoxes.Length; i++)
			{
				TextBox Box = new TextBox();
				Box.MaxLength = 2;
				Box.CharacterCasing = CharacterCasing.Upper;
				Box.Location = new Point(i * 30, 0);
				Box.Size = new Size(24, 20);
				Box.Text = "00";
				Box.KeyPress += new KeyPressEventHandler(ByteTextBox_KeyPress);
				Box.TextChanged += new EventHandler(ByteTextBox_TextChanged);
				ByteTextBoxes[i] = Box;
				Controls.Add(Box);
				if (i > 0)
				{
					Label Dash = new Label();
					Dash.Text = "-";
					Dash.Location = new Point(i * 30 - 6, 3);
					Dash.Size = new Size(6, 14);
					Controls.Add(Dash);
				}
			}
			Size = new Size(176, 20);
		}

		public byte[] MACAddressBytes
		{
			get
			{
				byte[] Bytes = new byte[6];

				for (int i = 0; i < Bytes.Length; i++)
				{
					byte.TryParse(ByteTextBoxes[i].Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Bytes[i]);
				}
				return Bytes;
			}

			set
			{
				SetBytes(0, value, 6);
			}
		}

		public byte[] OUIBytes
		{
			set
			{
				SetBytes(0, value, 3);
			}
		}

		public byte[] NICSpecificBytes
		{
			set
			{
				SetBytes(3, value, 3);
			}
		}

		public string MACAddressFormated
		{
			get
			{
				return BitConverter.ToString(MACAddressBytes);
			}
		}

		private void SetBytes(int iFirst, byte[] Bytes, int iCount)
		{
			for (int i = 0; i < iCount && Bytes != null && i < Bytes.Length; i++)
			{
				ByteTextBoxes[iFirst + i].Text = String.Format("{0:X2}", Bytes[i]);
			}
		}

		private void ByteTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = !(Uri.IsHexDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
		}

		private void ByteTextBox_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}
	}
}
