using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProductionTestControlsLib
{
	public partial class PhoenixModuleRangeSelectionControl : UserControl
	{
		/// <summary>
		/// Positions from the designer layout, taken once. MoveButtons uses them to restore the
		/// layout when 'All' is shown again, and as the slots to shift into when it is hidden.
		/// </summary>
		private Point OneVoltOrigPosition;
		private Point TwoVoltOrigPosition;
		private Point FiveVoltOrigPosition;
		private Point TenVoltOrigPosition;
		private Point FiftyVoltOrigPosition;

		// Keep track of buttons that were visible originally vs. those that should be visible
		private bool bAllRangeVisible;
		private bool bFiftyVoltRangeVisible;

		public PhoenixModuleRangeSelectionControl()
		{
			// The captures below must follow InitializeComponent, which places and shows the
			// buttons.
			InitializeComponent();

			OneVoltOrigPosition = OneVoltRangeButton.Location;
			TwoVoltOrigPosition = TwoVoltRangeButton.Location;
			FiveVoltOrigPosition = FiveVoltRangeButton.Location;
			TenVoltOrigPosition = TenVoltRangeButton.Location;
			FiftyVoltOrigPosition = FiftyVoltRangeButton.Location;

			// These flags mirror the button visibility so each Show property can pass the other
			// one's current value to MoveButtons.
			bAllRangeVisible = AllRangesButton.Visible;
			bFiftyVoltRangeVisible = FiftyVoltRangeButton.Visible;
		}

		/// <summary>
		/// Shows or hides 'All' and '50 Volt' and re-lays the rest. With 'All' hidden, each button
		/// moves up one slot and 5 Volt wraps into the left column: 1 Volt to (10, 7), 2 Volt to
		/// (10, 30), 5 Volt to (10, 53), 10 Volt to (87, 7), 50 Volt to (87, 30).
		/// </summary>
		private void MoveButtons(bool bAllRangeButtonVisible, bool bFiftyVoltRangeButtonVisible)
		{
			AllRangesButton.Visible = bAllRangeVisible = bAllRangeButtonVisible;
			FiftyVoltRangeButton.Visible = bFiftyVoltRangeVisible = bFiftyVoltRangeButtonVisible;

			// Every call resets the selection, even one that only changes the 50 Volt visibility.
			// The newly checked button can raise AfterChecked.
			if (bAllRangeButtonVisible == true)
			{
				OneVoltRangeButton.Location = OneVoltOrigPosition;
				TwoVoltRangeButton.Location = TwoVoltOrigPosition;
				FiveVoltRangeButton.Location = FiveVoltOrigPosition;
				TenVoltRangeButton.Location = TenVoltOrigPosition;
				FiftyVoltRangeButton.Location = FiftyVoltOrigPosition;
				// Checking 'All' moves the selection off any range the operator had picked.
				AllRangesButton.Checked = true;
			}
			else
			{
				OneVoltRangeButton.Location = new Point(OneVoltRangeButton.Location.X, AllRangesButton.Location.Y);
				TwoVoltRangeButton.Location = new Point(TwoVoltRangeButton.Location.X, OneVoltOrigPosition.Y);
				FiveVoltRangeButton.Location = new Point(TwoVoltOrigPosition.X, TwoVoltOrigPosition.Y);
				TenVoltRangeButton.Location = new Point(TenVoltRangeButton.Location.X, FiveVoltOrigPosition.Y);
				FiftyVoltRangeButton.Location = new Point(FiftyVoltRangeButton.Location.X, TenVoltOrigPosition.Y);
				// With 'All' hidden, 1 Volt becomes the selection so the checked button is always
				// visible.
				OneVoltRangeButton.Checked = true;
			}
		}

		/**
		 * Property to set if the 'All' button is checked. It gets and sets the 'Checked' value
		 * of the 'All' button when requested by the user.
		 */ 
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool AllRangesChecked
		{
			get
			{
				return AllRangesButton.Checked;
			}

			set
			{
				AllRangesButton.Checked = value;
			}
		}

		/**
		 * Property to set visibility of 'All' button. Need to do a special MoveButtons
		 * to make sure that the user still sees all the buttons they are supposed to.
		 */
		[DefaultValue(true)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool ShowAllRangeButton
		{
			get
			{
				return bAllRangeVisible;
			}

			set
			{
				// The 50 Volt visibility is passed through unchanged.
				MoveButtons(value, bFiftyVoltRangeVisible);
			}
		}

		/**
		 * Property to set visibility of 'Fifty Volt' button. Need to do a special MoveButtons
		 * to make sure that the user still sees all the buttons they are supposed to.
		 */
		[DefaultValue(true)]
		[Category("Appearance")]
		[Browsable(true)] 
		public bool ShowFiftyVoltRangeButton
		{
			get
			{
				return bFiftyVoltRangeVisible;
			}

			set
			{
				// The 'All' visibility is passed through unchanged.
				MoveButtons(bAllRangeVisible, value);
			}
		}

		/**
		 * Simple property to set whether the '1 Volt' button is checked or not.
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool OneVoltRangeChecked
		{
			get
			{
				return OneVoltRangeButton.Checked;
			}

			set
			{
				OneVoltRangeButton.Checked = value;
			}
		}

		/**
		 * Simple property to set whether the '2 Volt' button is checked or not.
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool TwoVoltRangeChecked
		{
			get
			{
				return TwoVoltRangeButton.Checked;
			}

			set
			{
				TwoVoltRangeButton.Checked = value;
			}
		}

		/**
		 * Simple property to set whether the '5 Volt' button is checked or not.
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool FiveVoltRangeChecked
		{
			get
			{
				return FiveVoltRangeButton.Checked;
			}

			set
			{
				FiveVoltRangeButton.Checked = value;
			}
		}

		/**
		 * Simple property to set whether the '10 Volt' button is checked or not.
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool TenVoltRangeChecked
		{
			get
			{
				return TenVoltRangeButton.Checked;
			}

			set
			{
				TenVoltRangeButton.Checked = value;
			}
		}

		/**
		 * Simple property to set whether the 'Fifty Volt' button is checked or not.
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public bool FiftyVoltRangeChecked
		{
			get
			{
				return FiftyVoltRangeButton.Checked;
			}

			set
			{
				FiftyVoltRangeButton.Checked = value;
			}
		}

		/**
		 * Target to enable/disable buttons based upon availability. This property is always write only
		 */
		[DefaultValue(false)]
		[Category("Appearance")]
		[Browsable(true)]
		public eCalTarget CalTarget
		{
			// Write only. Every range is enabled first, so each target starts from the same state,
			// and PHOENIX_AM, which no case lists, keeps every range. 'All' is never disabled
			// here.
			set
			{
				OneVoltRangeButton.Enabled = true;
				TwoVoltRangeButton.Enabled = true;
				FiveVoltRangeButton.Enabled = true;
				TenVoltRangeButton.Enabled = true;
				FiftyVoltRangeButton.Enabled = true;

				switch (value)
				{
					case eCalTarget.PHOENIX_C3_MAIN:
					case eCalTarget.PHOENIX_AM2_LOW_SPEED:
						// Only 10 Volt and 'All' remain usable.
						OneVoltRangeButton.Enabled = false;
						TwoVoltRangeButton.Enabled = false;
						FiveVoltRangeButton.Enabled = false;
						FiftyVoltRangeButton.Enabled = false;
						break;

					case eCalTarget.PHOENIX_C3_LEIA:
						// 1, 5 and 10 Volt remain usable.
						FiftyVoltRangeButton.Enabled = false;
						TwoVoltRangeButton.Enabled = false;
						break;

					case eCalTarget.PHOENIX_AM2_HIGH_SPEED:
						FiftyVoltRangeButton.Enabled = false;
						break;
				}
			}
		}

		/**
		 * When any range value is clicked, trigger the event for it so we can notify the host.
		 */
		private void Buttons_CheckedChanged(object sender, EventArgs e)
		{
			// A change in selection raises CheckedChanged on both the button losing the check and
			// the one gaining it, so hosts get AfterChecked twice. They should read the Checked
			// properties rather than count events. A null event means there are no subscribers.
			if (AfterChecked != null)
			{
				AfterChecked(this, EventArgs.Empty);
			}
		}

		[Category("Property AfterChecked")]
		[Description("Event raised when the value of one of the radio buttons have been changed")] 
		public event EventHandler AfterChecked;
	}
}
