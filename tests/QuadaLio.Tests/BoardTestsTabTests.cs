/*
 * Exercises the pages of the Board Tests tab on a connected form against the bench set up by
 * Bench, each test inside a WorkFolder and with a DialogAnswerer for the boxes. OpenPage connects
 * and selects the outer tab and then the inner page, RunOnWorker starts a handler that uses the
 * form's shared BackgroundWorker and waits until it has finished, FileChooser answers file dialogs
 * and Text reads a control's text by name. Results are checked through
 * VoltageSourceTests.OutputLines and the named controls. The pages covered are Ethernet, FPGA,
 * Main DSP memory and flashing, and DAC/ADC.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class BoardTestsTabTests
    {
        /// <summary>
        /// A connected Phoenix AM form showing the given page of the Board Tests tab.
        /// </summary>
        private static ProductionTestForm OpenPage(string strPage)
        {
            // Connected.Select pumps events after each switch, so the outer tab is shown before
            // its inner page is picked and the page's load has run when the form is returned; the
            // FPGA and Main DSP revisions are read that way, without any click.
            ProductionTestForm Form = Connected.NewForm();

            Connected.Select(Private.Get<TabControl>(Form, "ProductionTestTabControl"), "BoardTestsTabPage");
            Connected.Select(Private.Get<TabControl>(Form, "BoardTestsTabControl"), strPage);
            return Form;
        }

        private static void RunOnWorker(ProductionTestForm Form, string strHandler)
        {
            // The wait below allows 60000 ms, three times Pump's default.
            BackgroundWorker Worker = Private.Get<BackgroundWorker>(Form, "BoardTestBackgroundWorker");

            Private.Click(Form, strHandler);
            // IsBusy right after the click shows the handler handed its work to the worker instead
            // of doing it inline; a handler that finished inline would fail here.
            Assert.True(Worker.IsBusy);
            // the completion handler gives the cursor back
            Connected.Pump(() => !Worker.IsBusy && Form.Cursor == Cursors.Default, 60000);
        }

        /// <summary>
        /// Picks the named file in Mono's file dialog, which opens in ~/Desktop, missing here: it
        /// goes to the file's folder, then picks. Other boxes get No or OK.
        /// </summary>
        private static Func<Form, bool> FileChooser(Func<string> Chosen)
        {
            // iOpens counts the rounds that met a file dialog and is kept across every dialog this
            // chooser answers: even rounds type the chosen file's folder, odd rounds its full
            // path. A pick therefore has to take exactly two rounds, or the order flips for the
            // next one.
            int iOpens = 0;

            return f =>
            {
                // A file dialog is recognised by an editable DropDown-style combo box for the file
                // name; a box without one is treated as a plain message box.
                ComboBox FileName = DialogAnswerer.AllControls(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (FileName == null)
                {
                    // Plain boxes get No if they have it, else OK; the result says whether a
                    // button was pressed.
                    return DialogAnswerer.PressButton(f, "No") || DialogAnswerer.PressButton(f, "OK");
                }
                // Chosen is called on each round, so a test can change the file between picks;
                // round 0 types the folder, round 1 the full path.
                FileName.Text = (iOpens++ % 2 == 0) ? Path.GetDirectoryName(Chosen()) : Chosen();
                return DialogAnswerer.PressButton(f, "Open");
            };
        }

        private static string Text(ProductionTestForm Form, string strControl)
        {
            return Private.Get<Control>(Form, strControl).Text;
        }

        [Fact]
        public void EthernetPagePingsTheBoardAndFlushesTheArpCache()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = OpenPage("EthernetTestTabPage");

                // The bench runs on loopback, so the ping reply has to come from 127.0.0.1.
                Private.Click(Form, "PingPhoenixButton_Click");
                Private.Click(Form, "FlushArpCacheButton_Click");
                Assert.DoesNotContain(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Error submitting"));
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Reply from 127.0.0.1: time="));
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("ARP cache flushed"));
                Form.Close();
            }
        }

        [Fact]
        public void FpgaPageReadsRevisionRegistersAndSpiChains()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = OpenPage("FPGATestTabPage");

                // The revision is already shown after OpenPage, with no click, because the page
                // fills it when selected.
                Assert.Equal("2.0.0.17", Text(Form, "FPGARevision"));
                Private.Click(Form, "ReadFPGARegisterButton_Click");
                Assert.Equal("0x1100000002", Text(Form, "FPGARegisterValue"));
                Private.Click(Form, "ReadBoardSPIChainButton_Click");
                Assert.Equal("0x1", Text(Form, "PCBRevision"));
                // The front-panel write reports only in the output log, so its success is checked
                // by the log line.
                Private.Click(Form, "WriteFrontPanelSpiChainButton_Click");
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Front panel SPI chain write succeded"));
                Form.Close();
            }
        }

        [Fact]
        public void MainDspDdr2TestPassesInMemoryAndFailsPastItsEnd()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = OpenPage("MainDspTestTabPage");
                NumericTextBox Start = Private.Get<NumericTextBox>(Form, "DDR2MemoryStartAddress");
                NumericTextBox Length = Private.Get<NumericTextBox>(Form, "DDR2MemoryAddressLength");

                Assert.Equal("4.4.0.0", Text(Form, "MainDSPRevision"));
                // Only the length is set; the start keeps the page's own value, and 0x100000 bytes
                // from there lie inside the bench's memory, so the fill test passes.
                Length.Value = 0x100000;
                RunOnWorker(Form, "StartDDR2MemoryTestButton_Click");
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("DDR2 memory fill test passed"));

                // Starting at 0xE8000000 with length 0x0FFFFFFF reaches past the memory the bench
                // has: the first failure is at 0xF0000000, 0x08000000 bytes (128 MiB) in, where a
                // walking 1 reads back as 0.
                Start.Value = 0xE8000000u;
                Length.Value = 0x0FFFFFFFu;
                // The walking test is chosen with its radio button; the first run used the page's
                // default test, which reports as the fill test.
                Private.Get<RadioButton>(Form, "MemoryWalkingTestButton").Checked = true;
                RunOnWorker(Form, "StartDDR2MemoryTestButton_Click");
                string[] Lines = VoltageSourceTests.OutputLines(Form);
                Assert.Contains("DDR2 MEMORY_WALKING_TEST failed at address 0xF0000000: expected 0x00000001, read 0x00000000", Lines);
                Assert.Contains(Lines, l => l.StartsWith("DDR2 memory walking test failed"));
                Form.Close();
            }
        }

        [Fact]
        public void MainDspImageIsCheckedByNameFlashedAndTheBoardRebooted()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            {
                string strChosen = null;
                Func<Form, bool> ChooseFile = FileChooser(() => strChosen);
                // 2500 bytes, byte i being i*7 cut to a byte (i = 40 gives 280, stored as 24);
                // both files get the same bytes, so only the file name decides whether the image
                // is accepted.
                byte[] Image = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();

                File.WriteAllBytes(Path.Combine(Folder.Path, "firmware.hex"), Image);
                File.WriteAllBytes(Path.Combine(Folder.Path, "main.test.hex"), Image);
                using (DialogAnswerer Answerer = new DialogAnswerer(ChooseFile))
                {
                    ProductionTestForm Form = OpenPage("MainDspTestTabPage");

                    strChosen = Path.Combine(Folder.Path, "firmware.hex");
                    Private.Click(Form, "FlashMainDSPButton_Click");
                    // firmware.hex is refused with a message before any work starts, so the worker
                    // never becomes busy.
                    Assert.Contains(Answerer.Texts, t => t.StartsWith("This file doesn't appear to be a Main DSP hex file"));
                    Assert.False(Private.Get<BackgroundWorker>(Form, "BoardTestBackgroundWorker").IsBusy);

                    strChosen = Path.Combine(Folder.Path, "main.test.hex");
                    // With the reboot box checked, a successful flash is followed by a reboot,
                    // which leaves the form disconnected.
                    Private.Get<CheckBox>(Form, "RebootAfterMainDspFlashCheckBox").Checked = true;
                    RunOnWorker(Form, "FlashMainDSPButton_Click");
                    string[] Lines = VoltageSourceTests.OutputLines(Form);
                    Assert.Contains(Lines, l => l.StartsWith("Flash of Main DSP image succeeded"));
                    Assert.Contains(Lines, l => l.StartsWith("Phoenix rebooted successfully"));
                    Assert.False(Connected.Test(Form).IsConnected());
                    Form.Close();
                }
            }
        }

        [Fact]
        public void DacValuesAndAdcCoefficientsAreWrittenAndReadBack()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = OpenPage("DACADCTestTabPage");
                ComboBox Channel = Private.Get<ComboBox>(Form, "DACADCChannelComboBox");
                NumericTextBox Gain = Private.Get<NumericTextBox>(Form, "DACGainValue");
                NumericTextBox Offset = Private.Get<NumericTextBox>(Form, "DACOffsetValue");
                NumericTextBox CoeffGain = Private.Get<NumericTextBox>(Form, "ADCGainCoeff");
                NumericTextBox CoeffOffset = Private.Get<NumericTextBox>(Form, "ADCOffsetCoeff");
                PhoenixModuleRangeSelectionControl Ranges = Private.Get<PhoenixModuleRangeSelectionControl>(Form, "DACADCRanges");

                // Channel index 3 gets DAC gain 0x1234 and offset 0x4321, then ADC coefficients
                // 1.25 and -100 for the 5 V range.
                Channel.SelectedIndex = 3;
                Gain.Value = 0x1234;
                Offset.Value = 0x4321;
                Private.Click(Form, "WriteDACButton_Click");
                Ranges.FiveVoltRangeChecked = true;
                CoeffGain.ValueDouble = 1.25;
                CoeffOffset.ValueDouble = -100;
                Private.Click(Form, "WriteADCCoeffButton_Click");

                // Untouched channel 2 reads back gain 0x8000 and a gain coefficient of 1.0, so the
                // writes above landed only on channel 3.
                Channel.SelectedIndex = 2;
                Private.Click(Form, "ReadDACButton_Click");
                Assert.Equal(0x8000u, Gain.Value);
                Ranges.TenVoltRangeChecked = true;
                Private.Click(Form, "ReadADCCoeffButton_Click");
                Assert.Equal(1.0, CoeffGain.ValueDouble);

                // Back on channel 3, with the 5 V range selected again for the coefficients, every
                // written value reads back exactly.
                Channel.SelectedIndex = 3;
                Private.Click(Form, "ReadDACButton_Click");
                Assert.Equal(0x1234u, Gain.Value);
                Assert.Equal(0x4321u, Offset.Value);
                Ranges.FiveVoltRangeChecked = true;
                Private.Click(Form, "ReadADCCoeffButton_Click");
                Assert.Equal(1.25, CoeffGain.ValueDouble);
                Assert.Equal(-100.0, CoeffOffset.ValueDouble);
                Form.Close();
            }
        }

        [Fact]
        public void AdcSamplesFollowTheSourceOnceAndContinuouslyUntilStopped()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer(FileChooser(() => Path.Combine(Folder.Path, "encoder.test.hex"))))
            {
                ProductionTestForm Form = OpenPage("DACADCTestTabPage");
                ProductionTest Test = Connected.Test(Form);
                Button OneShot = Private.Get<Button>(Form, "OneShotReadAdcSampleButton");
                Button Continuous = Private.Get<Button>(Form, "ContinuousReadAdcSampleButton");
                BackgroundWorker Worker = Private.Get<BackgroundWorker>(Form, "BoardTestBackgroundWorker");
                Func<double> Sample = () => Double.Parse(Text(Form, "ADCSample"));

                // Index 4 is the fifth channel, which the stop message later names Channel 5.
                Private.Get<ComboBox>(Form, "DACADCChannelComboBox").SelectedIndex = 4;
                // All ADC channels are switched to the front end and the source is set to 2.5 V,
                // so the sample should read that voltage; Equal with precision 2 compares after
                // rounding to two decimals.
                Assert.True(Test.ConnectAllADCChannelsToFrontEnd());
                Assert.True(Test.VoltageSourceInterface.SetDCVoltage(2.5, 0));
                // One-shot reading stays disabled until ADCUpdate_Click has run.
                Assert.False(OneShot.Enabled);
                Private.Click(Form, "ADCUpdate_Click");
                Assert.True(OneShot.Enabled);
                Private.Click(Form, "OneShotReadAdcSampleButton_Click");
                Assert.Equal(2.5, Sample(), 2);

                Private.Get<ComboBox>(Form, "ContinuousAdcSampleUpdateRateComboBox").SelectedIndex = 4;
                // While the continuous read holds the worker, the same button shows 'Stop
                // Continuous' and a second click stops it.
                Private.Click(Form, "ContinuousReadAdcSampleButton_Click");
                Assert.Equal("Stop Continuous", Continuous.Text);
                // Flashing the encoder has to wait for the shared worker.
                File.WriteAllBytes(Path.Combine(Folder.Path, "encoder.test.hex"), new byte[16]);
                Private.Click(Form, "FlashEncoderDSPButton_Click");
                Assert.True(Test.VoltageSourceInterface.SetDCVoltage(-1.25, 0));
                // Waiting until the sample is within 0.01 of -1.25 shows the continuous read is
                // still running after the flash click and follows the new voltage.
                Connected.Pump(() => Math.Abs(Sample() + 1.25) < 0.01);
                Private.Click(Form, "ContinuousReadAdcSampleButton_Click");
                // The wait needs both the worker idle and the button text back to 'Start
                // Continuous' before the stop message is checked.
                Connected.Pump(() => !Worker.IsBusy && Continuous.Text == "Start Continuous");
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith("Continuous read of Channel 5 ADC values stopped"));
                Form.Close();
            }
        }
    }
}
