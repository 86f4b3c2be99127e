/*
 * Runs the form's analog and digital calibration end to end against a bench started with board,
 * noise and fault options, then checks what each run leaves behind: the coefficients on the board,
 * the initials shown, the verification CSV rows, the log files and the source output. Every test
 * opens a work folder, a bench and a dialog answerer in using blocks, so they are disposed in
 * reverse order when the test ends. Each test then gets a connected form from CalRun.Connect
 * before acting on it. CalRun.Calibrate sets the target, channel and range controls, clicks Start
 * and pumps messages until the worker's completion handler records a result, so it needs an
 * already connected form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void PhoenixCalibrationAppliesSignsOffAndLogsPassed()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench("--fault gain:0=0.98"))
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "TST")))
            {
                ProductionTestForm Form = CalRun.Connect();

                // A 2 % gain error is what calibration removes; plain reading noise is no
                // calibration warning, so the run completes with "Stop on calibration warning" on.
                Private.Get<CheckBox>(Form, "StopOnCalibrationWarningCheckBox").Checked = true;
                // -1 keeps the target the form already shows; only channel 1 and the ten-volt
                // range are calibrated.
                Assert.True(CalRun.Calibrate(Form, -1, eCAL_RANGE.TEN));
                // The apply prompt appears only after verification succeeds, and the answerer
                // confirms it, so the new coefficients are written.
                Assert.Contains(CalRun.ApplyPrompt, Answerer.Texts);

                CALIBRATION_INFO_DATA Info;
                Assert.True(Form.CalibrationInterface.ReadCalibrationInfo(out Info));
                // CalibratorInitials is a char array; only its first three characters are compared
                // with the initials the answerer typed.
                Assert.Equal("TST", new string(Info.CalibratorInitials, 0, 3));
                Assert.Equal("TST", Private.Get<Label>(Form, "LastCalibratorInitials").Text);

                float[] Slopes, Offsets;
                // Target 0, channel index 0 (channel 1). Index 3 is read for the ten-volt run,
                // following the same order as the search test, where FIVE reads index 2 and TWO
                // reads index 1.
                Assert.True(Form.CalibrationInterface.GetActiveCalibrationCoefficients(0, 0, out Slopes, out Offsets));
                // The slope undoes the 0.98 gain: 1 / 0.98 ≈ 1.0204, which lies inside 1.015 to
                // 1.025.
                Assert.InRange(Slopes[3], 1.015, 1.025);
                // Rows start with channel, range and status; (int)eCAL_RANGE.TEN is 10, so a
                // passing row begins "1,10,Passed,".
                Assert.Contains(CalRun.VerificationRows(Folder, "00-09-1F-00-00-01"), r => r.StartsWith("1,10,Passed,"));
                string strBoard = Path.Combine(Folder.Path, "Logs", "00-09-1F-00-00-01");
                // Single fails unless exactly one calibration log exists, and that log must hold
                // the sign-off line ending with the initials.
                Assert.Contains(File.ReadAllLines(Directory.GetFiles(strBoard, "calibration@*.log").Single()), l => l.StartsWith("[*] Writing calibration signoff") && l.EndsWith("by TST"));
                Assert.Single(Directory.GetFiles(strBoard, "diagnostic@*.log"));
            }
        }

        [Fact]
        public void VerifyOnlyOfADriftingChannelFailsAndSignsNothing()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench("--fault gain:0=0.98"))
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "TST")))
            {
                ProductionTestForm Form = CalRun.Connect();

                Private.Get<CheckBox>(Form, "VerifyOnlyCheckBox").Checked = true;
                // Verify-only skips the adjustment, so the 2 % gain error stays and verification
                // of the one-volt range fails.
                Assert.False(CalRun.Calibrate(Form, -1, eCAL_RANGE.ONE));
                Assert.Contains("Verification of the calibration coefficients failed.", Answerer.Texts);
                // With nothing signed, the label keeps the initials it showed on connecting.
                Assert.Equal("SIM", Private.Get<Label>(Form, "LastCalibratorInitials").Text);
                string[] Rows = CalRun.VerificationRows(Folder, "00-09-1F-00-00-01");
                Assert.Contains(Rows, r => r.StartsWith("1,1,Failed,"));
                // Besides the failed row, the file carries this exact line on its own.
                Assert.Contains("ERROR DETECTED DURING CALIBRATION!", Rows);
            }
        }

        /// <summary>
        /// Each row gives the bench options, the index to select in cboCalTarget, the range, the
        /// board's log folder and the verification file prefix, which is "main-verify@" for am2.
        /// </summary>
        [Theory]
        [InlineData("--board falcon", 0, eCAL_RANGE.TEN, "C3-MP0000000001", "verify@")]
        [InlineData("--board falcon", 1, eCAL_RANGE.FIVE, "C3-VI0000000101", "verify@")]
        [InlineData("--board am2", 1, eCAL_RANGE.TWO, "AM2-0000000001", "main-verify@")]
        public void FalconTargetCalibrationPassesAndSignsOff(string strBench, int iTarget, eCAL_RANGE Range, string strFolder, string strFile)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench(strBench))
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "FAL")))
            {
                ProductionTestForm Form = CalRun.Connect();

                Assert.True(CalRun.Calibrate(Form, iTarget, Range));
                Assert.Equal("FAL", Private.Get<Label>(Form, "LastCalibratorInitials").Text);
                // The expected row is built from the range's value; for FIVE it becomes
                // "1,5,Passed,".
                Assert.Contains(CalRun.VerificationRows(Folder, strFolder, strFile), r => r.StartsWith(String.Format("1,{0},Passed,", (int)Range)));
            }
        }

        [Theory]
        [InlineData("--board falcon --noise 0.01 --fault offset:0=-0.0001220703125", 1, eCAL_RANGE.FIVE, 2, false, 32769f)]
        [InlineData("--board am2 --noise 0.01 --fault gain:0=0.9999938965216277", 1, eCAL_RANGE.TWO, 1, true, 32768f)]
        public void ZeroAndGainSearchesKeepTheBestCodeFound(string strBench, int iTarget, eCAL_RANGE Range, int iRange, bool bGain, float fExpected)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench(strBench))
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "FAL")))
            {
                ProductionTestForm Form = CalRun.Connect();
                float[] Slopes, Offsets;

                // The fault puts the ideal code a fifth of a step from the one expected, while the
                // successive approximation ends on, or last tries, its neighbour.
                Assert.True(CalRun.Calibrate(Form, iTarget, Range));
                Assert.True(Form.CalibrationInterface.GetActiveCalibrationCoefficients((uint)iTarget, 0, out Slopes, out Offsets));
                // bGain picks the slope or offset array and iRange the range index. The comparison
                // is exact, so the search has to keep the best code it found, not the last one it
                // tried.
                Assert.Equal(fExpected, (bGain ? Slopes : Offsets)[iRange]);
            }
        }

        /// <summary>
        /// The first row is a full calibration on a noisy bench; the second is verify-only on a
        /// falcon with a gain fault, stopping on the first verification error.
        /// </summary>
        [Theory]
        [InlineData("--noise 10", -1, eCAL_RANGE.ONE, false, "Output voltage verification of Channel 1 Range 1 out of range... maximum iterations exceeded")]
        [InlineData("--board falcon --fault gain:0=0.98", 0, eCAL_RANGE.TEN, true, "Output voltage verification of Channel 1 Range 10 Out Of Range")]
        public void FailedVerificationLeavesTheSourceInStandby(string strBench, int iTarget, eCAL_RANGE Range, bool bVerifyOnlyStopOnError, string strLine)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench(strBench))
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "TST")))
            {
                ProductionTestForm Form = CalRun.Connect();

                // Noise keeps the 1 V range out of tolerance through all three rounds; the drifting
                // gain fails verification at once.
                Private.Get<CheckBox>(Form, "VerifyOnlyCheckBox").Checked = bVerifyOnlyStopOnError;
                // The same flag drives both check boxes, so the noisy case runs full calibration
                // without stopping early.
                Private.Get<CheckBox>(Form, "StopOnVerificationErrorCheckBox").Checked = bVerifyOnlyStopOnError;
                Assert.False(CalRun.Calibrate(Form, iTarget, Range));
                Assert.Contains(VoltageSourceTests.OutputLines(Form), l => l.StartsWith(strLine));
                // Whichever way verification fails, the source must end at 0 V.
                Assert.Equal(0.0, Bench.SourceOutput());
            }
        }

        /// <summary>
        /// Each row pairs a Start handler with the worker it launches and the calibration tab page
        /// it runs from.
        /// </summary>
        [Theory]
        [InlineData("StartCalibrationBtn_Click", "CalibrationBackgroundWorker", "AnalogCalTabPage")]
        [InlineData("StartDigCalButton_Click", "DigCalBackgroundWorker", "DigitalCalTabPage")]
        public void RunThatCannotOpenItsLogsFailsAndFreesTheTabs(string strStart, string strWorker, string strPage)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "TST")))
            {
                ProductionTestForm Form = CalRun.Connect();
                BackgroundWorker Worker = Private.Get<BackgroundWorker>(Form, strWorker);
                Button FlashIdentity = Private.Get<Button>(Form, "FlashBoardIdentityButton");

                // The run's own tab page is selected before its Start handler is clicked.
                Private.Get<TabControl>(Form, "CalibrationTabControl").SelectedTab = Private.Get<TabPage>(Form, strPage);
                // A file stands where the board's log folder would be made, so the worker throws.
                Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").LogFileDirectory = Path.Combine(Folder.Path, "errors.txt");
                Private.Click(Form, strStart);
                // Clicking Start has to start the worker at once, before any messages are pumped.
                Assert.True(Worker.IsBusy);
                // The test passes only once the worker has finished and the Flash Board Identity
                // button is enabled again, showing that the failed run released the form's
                // controls.
                Connected.Pump(() => !Worker.IsBusy && FlashIdentity.Enabled);
            }
        }

        [Fact]
        public void StopEndsTheRunWithoutApplying()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "TST")))
            {
                ProductionTestForm Form = CalRun.Connect();
                // The output ListBox sits inside the OutputListBoxControl, so it is fetched in two
                // steps.
                ListBox Lines = Private.Get<ListBox>(Private.Get<Control>(Form, "OutputListBoxControl"), "OutputListBox");
                // Baseline line count, so the Tick below reacts only to lines this run adds.
                int iLines = Lines.Items.Count;

                // All ranges keep the run going long enough to interrupt. After more than 20 new
                // output lines, Tick clicks Stop on every pump pass until the worker completes.
                Assert.False(CalRun.Calibrate(Form, -1, eCAL_RANGE.ALL, () =>
                {
                    if (Lines.Items.Count > iLines + 20)
                    {
                        Private.Click(Form, "StopCalibrationButton_Click");
                    }
                }));
                // A stopped run must never reach the apply prompt, and the initials stay as they
                // were.
                Assert.DoesNotContain(CalRun.ApplyPrompt, Answerer.Texts);
                Assert.Equal("SIM", Private.Get<Label>(Form, "LastCalibratorInitials").Text);
            }
        }

        [Fact]
        public void SnapshotShowsTheCoefficientsJustApplied()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = CalRun.Connect();

                // Writes slope 1.25 and offset -32700 for index 2 at the 5 V range. The apply call
                // then passes a flag array whose third entry alone is true.
                Assert.True(Form.CalibrationInterface.WriteCalibrationCoefficients(2, 5, 1.25f, -32700f));
                Assert.True(Form.CalibrationInterface.ApplyCalibrationCoefficients(2, new[] { false, false, true, false, false }));
                Private.Click(Form, "CoefficentSnapshotButton_Click");

                CoefficientForm Snapshot = Application.OpenForms.OfType<CoefficientForm>().Single();
                // The grid lists index 2 as channel 3, so the row is found by channel 3 and the
                // text "5 V".
                DataGridViewRow Row = Private.Get<DataGridView>(Snapshot, "CoefficientGridView").Rows.Cast<DataGridViewRow>()
                    .Single(r => r.Cells[0].Value.Equals(3) && "5 V".Equals(r.Cells[1].Value));
                // The cells hold the channel number, the range text and then four string values,
                // the first two being the slope and offset just written.
                Assert.Equal(new object[] { 3, "5 V", "1.25", "-32700", "1", "-32768" }, Row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Snapshot.Close();
            }
        }
    }

    /// <summary>
    /// Drives a connected form's calibration the way the operator does, pumping the window's
    /// messages until the worker is done.
    /// </summary>
    internal static class CalRun
    {
        /// <summary>
        /// Compared verbatim against the texts the answerer saw.
        /// </summary>
        public const string ApplyPrompt = "Verification of the calibration coefficients succeeded, would you like to apply the new coefficients?";

        /// <summary>
        /// Shows a new form, clicks Connect and requires the production tabs to be enabled, which
        /// is how the test detects a successful connection.
        /// </summary>
        public static ProductionTestForm Connect()
        {
            // Worker events come back to this thread, as they do to the program's UI thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ProductionTestForm Form = new ProductionTestForm();

            Form.Show();
            Private.Click(Form, "ConnectButton_Click");
            Assert.True(Private.Get<TabControl>(Form, "ProductionTestTabControl").Enabled);
            return Form;
        }

        /// <summary>
        /// Answers the calibration dialogs: the sign-off gets the initials, the offer to view the
        /// verification file is declined, any other box is confirmed.
        /// </summary>
        public static bool Answer(Form Dialog, string strInitials)
        {
            // The initials go into the sign-off form before its button is pressed, so the form
            // takes them with the confirmation.
            if (Dialog is CalibrationVerifiedForm)
            {
                Private.Get<TextBox>(Dialog, "InitialsTextBox").Text = strInitials;
            }
            if (Dialog.Text == "View Verification File")
            {
                return DialogAnswerer.PressButton(Dialog, "No");
            }
            // "Yes" is tried only when no "OK" button was pressed, which covers both message box
            // styles.
            return DialogAnswerer.PressButton(Dialog, "OK") || DialogAnswerer.PressButton(Dialog, "Yes");
        }

        /// <summary>
        /// Chooses the target (-1 leaves it), channel 1 alone and the range, presses Start and
        /// waits for the worker's result; Tick runs between message pumps.
        /// </summary>
        public static bool Calibrate(ProductionTestForm Form, int iTarget, eCAL_RANGE Range, Action Tick = null)
        {
            PhoenixModuleChannelSelectionControl Channels = Private.Get<PhoenixModuleChannelSelectionControl>(Form, "CalibrationChannels");
            PhoenixModuleRangeSelectionControl Ranges = Private.Get<PhoenixModuleRangeSelectionControl>(Form, "CalibrationRanges");
            BackgroundWorker Worker = Private.Get<BackgroundWorker>(Form, "CalibrationBackgroundWorker");
            // Stays null until RunWorkerCompleted fires, which lets the loop below tell "not
            // finished" apart from a false result.
            bool? bResult = null;

            if (iTarget >= 0)
            {
                Private.Get<ComboBox>(Form, "cboCalTarget").SelectedIndex = iTarget;
            }
            Channels.AllChecked = false;
            // All channels are cleared first, so the first check box (channel 1) is the only one
            // calibrated.
            Private.Get<CheckBox[]>(Channels, "ChannelCheckBoxes")[0].Checked = true;
            // Exactly one of these flags becomes true; ALL sets only AllRangesChecked.
            Ranges.AllRangesChecked = Range == eCAL_RANGE.ALL;
            Ranges.OneVoltRangeChecked = Range == eCAL_RANGE.ONE;
            Ranges.TwoVoltRangeChecked = Range == eCAL_RANGE.TWO;
            Ranges.FiveVoltRangeChecked = Range == eCAL_RANGE.FIVE;
            Ranges.TenVoltRangeChecked = Range == eCAL_RANGE.TEN;
            // Checking e.Error first keeps e.Result from being read after a failure, because
            // Result throws when Error is set. An exception or a false result both count as false.
            Worker.RunWorkerCompleted += (s, e) => bResult = e.Error == null && (bool)e.Result;
            Private.Click(Form, "StartCalibrationBtn_Click");
            Assert.True(Worker.IsBusy);
            // The loop stops as soon as a result arrives, or after five minutes.
            for (DateTime End = DateTime.Now.AddMinutes(5); bResult == null && DateTime.Now < End; )
            {
                // DoEvents lets the completion event, posted through the
                // WindowsFormsSynchronizationContext set in Connect, run on this thread.
                Application.DoEvents();
                Thread.Sleep(5);
                if (Tick != null)
                {
                    Tick();
                }
            }
            // A run that timed out fails here rather than returning a default value.
            Assert.NotNull(bResult);
            return bResult.Value;
        }

        /// <summary>
        /// The lines of the one verification file in the board's log folder.
        /// </summary>
        public static string[] VerificationRows(WorkFolder Folder, string strBoardFolder, string strPrefix = "verify@")
        {
            // Single requires exactly one file with the prefix in the board's folder under Logs.
            string strFile = Directory.GetFiles(Path.Combine(Folder.Path, "Logs", strBoardFolder), strPrefix + "*.csv").Single();

            return File.ReadAllLines(strFile);
        }
    }
}
