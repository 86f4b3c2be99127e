// Stand-in for the outside IPAddressControlLib control library: a small working replacement
// holding only the members the program uses (an address typed as dotted text in one box).
using System;
using System.Windows.Forms;

namespace IPAddressControlLib
{
	public class IPAddressControl : ContainerControl
	{
		private TextBox AddressTextBox;

		public IPAddressControl()
		{
			AddressTextBox = new TextBox();
			AddressTextBox.Dock = DockStyle.Fill;
			AddressTextBox.KeyPress += new KeyPressEventHandler(AddressTextBox_KeyPress);
			AddressTextBox.TextChanged += new EventHandler(AddressTextBox_TextChanged);
			Controls.Add(AddressTextBox);
		}

		public bool AllowInternalTab
		{
			get; set;
		}

		public bool AutoHeight
		{
			get; set;
		}

		public BorderStyle BorderStyle
		{
			get
			{
				return AddressTextBox.BorderStyle;
			}

			set
			{
				AddressTextBox.BorderStyle = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return AddressTextBox.ReadOnly;
			}

			set
			{
				AddressTextBox.ReadOnly = value;
			}
		}

		public override string Text
		{
			get
			{
				return AddressTextBox.Text;
			}

			set
			{
				AddressTextBox.Text = value;
			}
		}

		private void AddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Digits, dots and editing keys only.
			e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar == '.' || Char.IsControl(e.KeyChar));
		}

		private void AddressTextBox_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}
	}
}
