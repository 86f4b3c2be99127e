/*
 * Shows one check box per channel of the target set through CalTarget, in columns of six.
 * ChannelsChecked reads their states back in order, AllChecked sets them all at once, and every
 * change of any box raises AfterChecked. The boxes are created and replaced only by the CalTarget
 * setter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProductionTestControlsLib
{
	/// <summary>
	/// One check box per channel of the calibration target; the count follows CalTarget.
	/// </summary>
	public class PhoenixModuleChannelSelectionControl : UserControl
	{
		private CheckBox[] ChannelCheckBoxes = new CheckBox[0];

		public PhoenixModuleChannelSelectionControl()
		{
			// Without this call ChannelCheckBoxes stays empty, so ChannelsChecked would return an
			// empty array and no boxes would be shown.
			CalTarget = eCalTarget.PHOENIX_AM;
		}

		/**
		 * Target that sets the number of channels shown. This property is always write only
		 */
		[DefaultValue(eCalTarget.PHOENIX_AM)]
		[Category("Appearance")]
		[Browsable(true)]
		public eCalTarget CalTarget
		{
			set
			{
				// Any target not named below keeps 12 channels. C3 main and AM2 low speed get 2,
				// and C3 LEIA gets 4.
				int iChannels = 12;

				switch (value)
				{
					case eCalTarget.PHOENIX_C3_MAIN:
					case eCalTarget.PHOENIX_AM2_LOW_SPEED:
						iChannels = 2;
						break;

					case eCalTarget.PHOENIX_C3_LEIA:
						iChannels = 4;
						break;
				}

				SuspendLayout();
				// Every old box is removed and disposed before rebuilding, even when the same
				// target is set again, so all checked states are lost.
				foreach (CheckBox Box in ChannelCheckBoxes)
				{
					Controls.Remove(Box);
					Box.Dispose();
				}
				ChannelCheckBoxes = new CheckBox[iChannels];
				for (int i = 0; i < iChannels; i++)
				{
					CheckBox Box = new CheckBox();
					Box.AutoSize = true;
					// Boxes fill columns of six, with columns 60 px apart and rows 23 px apart.
					// For example, index 7 lands in column 1, row 1, at (70, 30).
					Box.Location = new Point(10 + (i / 6) * 60, 7 + (i % 6) * 23);
					Box.Name = String.Format("Channel{0}CheckBox", i + 1);
					Box.Text = String.Format("Ch {0}", i + 1);
					Box.CheckedChanged += new EventHandler(Boxes_CheckedChanged);
					ChannelCheckBoxes[i] = Box;
					Controls.Add(Box);
				}
				ResumeLayout();
			}
		}

		/// <summary>
		/// One entry per channel, in check-box order.
		/// </summary>
		[Browsable(false)]
		public bool[] ChannelsChecked
		{
			get
			{
				bool[] bChecked = new bool[ChannelCheckBoxes.Length];

				for (int i = 0; i < ChannelCheckBoxes.Length; i++)
				{
					bChecked[i] = ChannelCheckBoxes[i].Checked;
				}
				return bChecked;
			}
		}

		[Browsable(false)]
		public bool AllChecked
		{
			set
			{
				foreach (CheckBox Box in ChannelCheckBoxes)
				{
					// Each box whose state actually changes raises CheckedChanged, so AfterChecked
					// can fire once per channel here.
					Box.Checked = value;
				}
			}
		}

		private void Boxes_CheckedChanged(object sender, EventArgs e)
		{
			if (AfterChecked != null)
			{
				AfterChecked(this, EventArgs.Empty);
			}
		}

		[Category("Property AfterChecked")]
		[Description("Event raised when one of the channel check boxes has been changed")]
		public event EventHandler AfterChecked;
	}
}
