/*
 * Tests two library controls on their own, with no form or bench. NumericTextBox must convert
 * between text and numbers as its base changes, and the channel selection control must size its
 * list from the calibration target and report check states in box order.
 */
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class ControlLibraryTests
    {
        [Fact]
        public void NumericTextBoxParsesDecimalAndHexadecimal()
        {
            NumericTextBox Box = new NumericTextBox();

            Box.Text = "4096";
            Assert.Equal(4096u, Box.Value);
            Assert.Equal(4096.0, Box.ValueDouble);

            // Switching base rewrites the text shown: 4096 appears as "1000" in hexadecimal.
            Box.NumericBase = NumericBases.HEXADECIMAL_BASE;
            Assert.Equal("1000", Box.Text);
            // In hexadecimal base, text with a "0x" prefix is accepted.
            Box.Text = "0x0FFFFFFF";
            Assert.Equal(0x0FFFFFFFu, Box.Value);
            Box.Value64 = 0x10000000;
            Assert.Equal("10000000", Box.Text);

            Box.NumericBase = NumericBases.DECIMAL_BASE;
            // Fractions are read through ValueDouble once the base is decimal again.
            Box.Text = "2.5";
            Assert.Equal(2.5, Box.ValueDouble);
        }

        [Theory]
        [InlineData(eCalTarget.PHOENIX_AM, 12)]
        [InlineData(eCalTarget.PHOENIX_C3_MAIN, 2)]
        [InlineData(eCalTarget.PHOENIX_C3_LEIA, 4)]
        [InlineData(eCalTarget.PHOENIX_AM2_LOW_SPEED, 2)]
        [InlineData(eCalTarget.PHOENIX_AM2_HIGH_SPEED, 12)]
        public void ChannelCountFollowsCalTarget(eCalTarget Target, int iChannels)
        {
            PhoenixModuleChannelSelectionControl Channels = new PhoenixModuleChannelSelectionControl();

            Channels.CalTarget = Target;
            // ChannelsChecked has one entry per channel box the target creates.
            Assert.Equal(iChannels, Channels.ChannelsChecked.Length);
        }

        [Fact]
        public void ChannelsCheckedKeepsCheckBoxOrderAndAllCheckedSetsEvery()
        {
            PhoenixModuleChannelSelectionControl Channels = new PhoenixModuleChannelSelectionControl();
            int iEvents = 0;

            Channels.CalTarget = eCalTarget.PHOENIX_C3_LEIA;
            Channels.AfterChecked += (s, e) => iEvents++;
            ((System.Windows.Forms.CheckBox)Channels.Controls[2]).Checked = true;
            Assert.Equal(new[] { false, false, true, false }, Channels.ChannelsChecked);
            // A single box change raises AfterChecked once.
            Assert.Equal(1, iEvents);

            // AllChecked sets every box and clearing it resets every box.
            Channels.AllChecked = true;
            Assert.Equal(new[] { true, true, true, true }, Channels.ChannelsChecked);
            Channels.AllChecked = false;
            Assert.Equal(new[] { false, false, false, false }, Channels.ChannelsChecked);
        }
    }
}
