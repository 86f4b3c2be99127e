/*
 * Drives ProductionTestForm the way an operator would, calling its private click handlers through
 * Private and reading its private controls, against the bench set up by Bench, with WorkFolder and
 * DialogAnswerer around each test. The Connected helper gives every test its starting point:
 * NewForm shows a form and connects it, Test fetches the form's ProductionTest, Pump spins the
 * message loop until a condition holds and Select switches a tab page. The tests cover connecting
 * to each board family and to no board, flashing the board identity and keeping its MAC list, an
 * expansion identity, a board error code and reboot.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    /// <summary>
    /// A form connected to the running bench, as the operator gets it with the Connect button.
    /// </summary>
    internal static class Connected
    {
        /// <summary>
        /// Show comes before the Connect click, and the assert fails the calling test at once if
        /// the connection did not come up, so a returned form is connected at that moment.
        /// </summary>
        public static ProductionTestForm NewForm()
        {
            ProductionTestForm Form = new ProductionTestForm();

            Form.Show();
            Private.Click(Form, "ConnectButton_Click");
            Assert.True(Test(Form).IsConnected());
            return Form;
        }

        /// <summary>
        /// Each call reads the form's private TheProductionTest member afresh, so tests can call it
        /// after Connect, Disconnect or Reboot and see the object the form holds then.
        /// </summary>
        public static ProductionTest Test(ProductionTestForm Form)
        {
            return Private.Get<ProductionTest>(Form, "TheProductionTest");
        }

        /// <summary>
        /// Pumps the form's events until Done holds (a worker's completion arrives as an event).
        /// </summary>
        public static void Pump(Func<bool> Done, int iTimeoutMs = 20000)
        {
            // The deadline is wall-clock time; with the default 20000 ms and a 10 ms sleep per
            // round the loop runs at most about 2000 rounds.
            DateTime Deadline = DateTime.Now.AddMilliseconds(iTimeoutMs);

            while (!Done() && DateTime.Now < Deadline)
            {
                // DoEvents runs the queued messages on this thread, which is how a worker's
                // completion event reaches the form while the test waits here; without it a
                // condition set by such an event would not turn true inside the loop.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Done is checked once more after the loop so that a timeout fails the test instead of
            // letting it go on as if the condition held.
            Assert.True(Done());
        }

        public static void Select(TabControl Tabs, string strPage)
        {
            // Pages are matched by Name, not by caption; First throws InvalidOperationException
            // when no page has that name, which fails the test.
            Tabs.SelectedTab = Tabs.TabPages.Cast<TabPage>().First(p => p.Name == strPage);
            // Letting the selection's events run means whatever the page loads when shown is in
            // place before the caller reads it; the identity tests read the board's MAC and serial
            // this way.
            Application.DoEvents();
        }
    }

    public class BoardLinkTests
    {
        /// <summary>
        /// Each row names the bench board, the connection type Connect must detect, the number of
        /// top-level tab pages and the calibration targets joined by '|'; Phoenix lists none, and
        /// String.Join over no items gives the empty string.
        /// </summary>
        [Theory]
        [InlineData("phoenix", eConnectionType.CONNECTED_PHOENIX_AM, 3, "")]
        [InlineData("falcon", eConnectionType.CONNECTED_FALCON, 2, "C3-MP|C3-VI Board 1|C3-VI Board 2|C3-VI Board 3")]
        [InlineData("am2", eConnectionType.CONNECTED_AM2, 2, "AM2 Aux Channels|AM2 AIN Channels")]
        public void ConnectFindsTheBoardFamily(string strBoard, eConnectionType Expected, int iTabs, string strTargets)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench("--board " + strBoard))
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = Connected.NewForm();
                ComboBox Targets = Private.Get<ComboBox>(Form, "cboCalTarget");

                Assert.Equal(Expected, Form.m_eConnectionType);
                Assert.Equal(iTabs, Private.Get<TabControl>(Form, "ProductionTestTabControl").TabPages.Count);
                Assert.Equal(strTargets, String.Join("|", Targets.Items.Cast<object>()));
                Assert.Equal("HP3245A", Connected.Test(Form).VoltageSourceInterface.Name);
                // 1.5 V is set first so that the 0.0 read from the bench after Disconnect shows
                // the disconnect drove the source output back to zero, not merely that it was
                // never set.
                Assert.True(Connected.Test(Form).VoltageSourceInterface.SetDCVoltage(1.5, 0));
                Private.Click(Form, "DisconnectButton_Click");
                Assert.False(Connected.Test(Form).IsConnected());
                Assert.Equal(0.0, Bench.SourceOutput());
                Form.Close();
            }
        }

        [Fact]
        public void ConnectWithoutBoardReportsItAndStaysDisconnected()
        {
            // No Bench is created here, so no board answers and Connect has to fail.
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = new ProductionTestForm();

                Form.Show();
                Private.Click(Form, "ConnectButton_Click");
                Assert.False(Connected.Test(Form).IsConnected());
                Assert.Equal(eConnectionType.CONNECTED_NONE, Form.m_eConnectionType);
                // Connect stays available after the failure so the operator can try again.
                Assert.True(Private.Get<ToolStrip>(Form, "ProductionTestToolStrip").Items["ConnectButton"].Available);
                // VoltageSourceTests.OutputLines reads the form's output log; the failed Connect
                // has to be reported there with the command and sub-command it was on.
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.Contains("to command 0x01 sub-command 0"));
                Form.Close();
            }
        }

        [Fact]
        public void IdentityIsReadFlashedAndItsMacListKept()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = Connected.NewForm();
                MACAddressControlLib.MACAddressControl Mac = Private.Get<MACAddressControlLib.MACAddressControl>(Form, "MACAddress");
                NumericTextBox Serial = Private.Get<NumericTextBox>(Form, "SerialNumber");

                // Selecting the identity page loads the bench's stored identity, MAC
                // 00-09-1F-00-00-01 and serial 1, before anything is flashed.
                Connected.Select(Private.Get<TabControl>(Form, "ProductionTestTabControl"), "BoardIdentityTabPage");
                Assert.Equal("00-09-1F-00-00-01", Mac.MACAddressFormated);
                Assert.Equal(1u, Serial.Value);
                // NICSpecificBytes fills only the last three boxes, so the flashed address keeps
                // 00-09-1F and becomes 00-09-1F-12-34-56.
                Mac.NICSpecificBytes = new byte[] { 0x12, 0x34, 0x56 };
                Serial.Value = 4711;
                Private.Click(Form, "FlashBoardIdentityButton_Click");
                Assert.Contains(Answerer.Texts, t => t.StartsWith("Phoenix board was flashed successfully"));

                BOARD_IDENTITY_DATA Identity;
                // Reading the identity back from the board proves the flash reached it, not just
                // the form's fields.
                Assert.True(Connected.Test(Form).GetBoardIdentity(out Identity));
                Assert.Equal(4711u, Identity.SerialNumber);
                Assert.Equal(new byte[] { 0, 0x09, 0x1F, 0x12, 0x34, 0x56 }, Identity.MacAddress);
                Form.Close();

                // the next start loads the saved list without asking
                Answerer.Texts.Clear();
                ProductionTestForm Next = new ProductionTestForm();
                Next.Show();
                Assert.DoesNotContain("Error Openning macaddr.dat", Answerer.Texts);
                // Single fails unless the saved list holds exactly one entry, the flashed address,
                // so the flash stored it once.
                Assert.Equal("00-09-1F-12-34-56", Next.m_MACList.Single().Text);
                Next.Close();
            }
        }

        [Fact]
        public void ReusedMacIsRefusedUnlessTheOverridePasswordIsTyped()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = Connected.NewForm();
                BOARD_IDENTITY_DATA Identity;

                Connected.Select(Private.Get<TabControl>(Form, "ProductionTestTabControl"), "BoardIdentityTabPage");
                // Marking the bench's current address 00-09-1F-00-00-01 as used makes a flash of
                // the unchanged MAC a reuse.
                Form.m_MACList.Add(new ProductionTestForm.MACAddressSave(new byte[] { 0, 0x09, 0x1F, 0, 0, 1 }));
                Private.Get<NumericTextBox>(Form, "SerialNumber").Value = 99;
                Private.Click(Form, "FlashBoardIdentityButton_Click");
                Assert.Contains(Answerer.Texts, t => t.StartsWith("MAC Address already used"));
                Assert.True(Connected.Test(Form).GetBoardIdentity(out Identity));
                // The serial is still 1, not 99, so the refused flash wrote nothing to the board.
                Assert.Equal(1u, Identity.SerialNumber);

                // With the override password in txtMACPassword the same flash goes through.
                Private.Get<TextBox>(Form, "txtMACPassword").Text = "andmac";
                Private.Click(Form, "FlashBoardIdentityButton_Click");
                Assert.True(Connected.Test(Form).GetBoardIdentity(out Identity));
                Assert.Equal(99u, Identity.SerialNumber);
                // The list still holds one entry, so flashing an address already listed adds no
                // duplicate.
                Assert.Single(Form.m_MACList);
                Form.Close();
            }
        }

        [Fact]
        public void BlankExpansionIdentityIsSavedThroughIdentityForm()
        {
            // Starts at 1 so that reading 0 afterwards proves IdentityForm showed a blank serial
            // rather than leaving the variable untouched.
            uint uiShownSerial = 1;
            // Answers every box: any form but IdentityForm gets OK, while IdentityForm has its
            // shown serial recorded, set to 777 and saved.
            Func<Form, bool> EditAndSave = f =>
            {
                if (!(f is IdentityForm))
                {
                    return DialogAnswerer.PressButton(f, "OK");
                }
                uiShownSerial = Private.Get<NumericTextBox>(f, "SerialNumber").Value;
                Private.Get<NumericTextBox>(f, "SerialNumber").Value = 777;
                return DialogAnswerer.PressButton(f, "Save");
            };

            // The vi-blank:1 fault marks entry 1 in the bench's ViBlank flags; the test then picks
            // index 1 in cboBoard and reads expansion 1 back.
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench("--board falcon --fault vi-blank:1"))
            using (DialogAnswerer Answerer = new DialogAnswerer(EditAndSave))
            {
                ProductionTestForm Form = Connected.NewForm();
                BOARD_IDENTITY_EXPANSION_DATA Expansion;

                Private.Get<ComboBox>(Form, "cboBoard").SelectedIndex = 1;
                Private.Click(Form, "SetBoardInfo_Click");
                Assert.Equal(0u, uiShownSerial);
                Assert.Equal("Updated C3-VI Board Identity", Private.Get<ToolStripStatusLabel>(Form, "ProductionTestStatusLabel").Text);
                // The read-back with type 20 and index 1 must return the saved serial 777 and a
                // production date in the current year.
                Assert.True(Connected.Test(Form).GetBoardExpansionIdentity(20u, 1, out Expansion));
                Assert.Equal(20u, Expansion.BoardType);
                Assert.Equal(777u, Expansion.SerialNumber);
                Assert.Equal(DateTime.Now.Year, Expansion.ProductionDate.Year);
                Form.Close();
            }
        }

        [Fact]
        public void BoardErrorCodeShowsItsExtendedText()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = Connected.NewForm();
                ushort uGain;
                ushort uOffset;

                // The request for channel 12 fails with board error code 2; the code is kept in
                // LastParseErrorCode and its extended text goes to the output log.
                Assert.False(Connected.Test(Form).ReadDACValues(12, out uGain, out uOffset));
                Assert.Equal(2u, Connected.Test(Form).LastParseErrorCode);
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Board error 2: the board rejected a parameter"));
                Form.Close();
            }
        }

        [Fact]
        public void RebootAsksThenDisconnects()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            {
                ProductionTestForm Form;
                // Each phase gets its own DialogAnswerer, so Texts holds only the boxes of that
                // phase.
                using (DialogAnswerer Answerer = new DialogAnswerer())
                {
                    Form = Connected.NewForm();
                }
                // Answering No to the confirmation must leave the board connected.
                using (DialogAnswerer Answerer = new DialogAnswerer(f => DialogAnswerer.PressButton(f, "No")))
                {
                    Private.Click(Form, "RebootButton_Click");
                    Assert.Contains("Confirm you wish to reboot Phoenix", Answerer.Texts);
                }
                Assert.True(Connected.Test(Form).IsConnected());
                // The default answerer lets the reboot go ahead, after which the form is
                // disconnected and offers Connect again.
                using (DialogAnswerer Answerer = new DialogAnswerer())
                {
                    Private.Click(Form, "RebootButton_Click");
                }
                Assert.False(Connected.Test(Form).IsConnected());
                Assert.True(Private.Get<ToolStrip>(Form, "ProductionTestToolStrip").Items["ConnectButton"].Available);
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Phoenix rebooted successfully"));
                Form.Close();
            }
        }
    }
}
