/*
 * Drives each I/O test panel on the Board I/O tab through its worker and completion callbacks,
 * checking the final status text and the panel's log against a bench that is healthy or has a
 * fault. ConnectedForm sets the GPIB address, connects and visits the pages in the order the
 * panels need. Run then loops the chosen panel's worker callback on the test thread instead of
 * using a background worker. Further tests cover a missing voltage source, the offsets test
 * putting coefficients back, a board that refuses a channel or has gone, an unwritable log,
 * rerunning from Start, and the log viewer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class IOTestPanelTests
    {
        /// <summary>
        /// Each row gives the panel's field name, the bench options and the prefix the final status
        /// must start with.
        /// </summary>
        [Theory]
        [InlineData("phxTestDigitalThresholds", "", "Passed")]
        [InlineData("phxTestDigitalThresholds", "--fault di-stuck:3", "Error Diconnecting Digitals Bit 4")]
        [InlineData("phxTestDigitalThresholds", "--board falcon --fault di-stuck:9", "Passed")]
        [InlineData("phxTestDigtalOutputs", "--fault gain:2=0", "Failed")]
        [InlineData("phxTestAnalogImpedance", "", "Passed")]
        [InlineData("phxTestAnalogImpedance", "--fault gain:4=0.9", "Failed, Connected, Test Channel Input Switches, Channel 5")]
        [InlineData("phxTestAnalogImpedance", "--board falcon --fault gain:5=0", "Passed")]
        [InlineData("phxTestAnalogImpedance", "--board am2", "Passed")]
        [InlineData("phxTestAnalogFilters", "", "Passed")]
        [InlineData("phxTestAnalogFilters", "--fault cutoff=1.2", "Failed 13Khz Filter Test")]
        [InlineData("phxTestAnalogFilters", "--fault gain:0=0", "Failed,1, ,Low Voltage=")]
        [InlineData("phxTestAnalogNoise", "", "Passed")]
        [InlineData("phxTestAnalogNoise", "--noise 2", "Failed Shorted & No Filter Test")]
        [InlineData("phxTestAnalogOffsets", "--fault offset:6=2", "Failed")]
        [InlineData("phxTestDebug", "", "Passed")]
        public void PanelPassesOnTheHealthyBenchAndFailsOnItsFault(string strPanel, string strBench, string strStatus)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench(strBench))
            {
                PhoenixTestControl Panel = Private.Get<PhoenixTestControl>(ConnectedForm(), strPanel);
                ToolStripSplitButton LogButton = Private.Get<ToolStripSplitButton>(Panel, "tssbCmd");

                // Maps the log split button's bounds through screen coordinates into the panel,
                // which requires the whole button to lie inside the panel's client area.
                Assert.True(Panel.ClientRectangle.Contains(Panel.RectangleToClient(LogButton.Owner.RectangleToScreen(LogButton.Bounds))));
                Assert.StartsWith(strStatus, Run(Panel));
                string strLog = File.ReadAllText(Private.Get<string>(Panel, "m_strLogFile"));
                Assert.Contains("Board MAC Address 00-09-1F-00-00-01", strLog);
                // A "Passed" status also requires that the log contains no "Failed"; for other
                // statuses this check is skipped.
                Assert.True(strStatus != "Passed" || !strLog.Contains("Failed"));
            }
        }

        [Theory]
        [InlineData("phxTestDigitalThresholds", "Failed, +Differential, Threshold= 5.00Vdc On= 5.30Vdc Bit 1")]
        [InlineData("phxTestAnalogFilters", "Failed,1, ,Low Voltage=")]
        public void PanelsThatNeedTheSourceFailWithoutIt(string strPanel, string strStatus)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench())
            {
                // A different GPIB address leaves the calibration voltage source unreachable.
                ProductionTestForm Form = ConnectedForm("127.0.0.2");

                Assert.StartsWith(strStatus, Run(Private.Get<PhoenixTestControl>(Form, strPanel)));
            }
        }

        /// <summary>
        /// The expected offset is read at index 0, range 5 after the panel finishes.
        /// </summary>
        [Theory]
        [InlineData("", "Passed", -32768f)]
        [InlineData("--board falcon --fault vi-blank:0", "Failed", 32768f)]
        public void AnalogOffsetsPutsBackTheOffsetsItFoundAndTheSourceInStandby(string strBench, string strStatus, float fOffset)
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench(strBench))
            {
                ProductionTestForm Form = ConnectedForm();
                float fSlope, fRead;

                // On the falcon the test's C3-VI target has no identity, so calibration mode is
                // refused and no offset is saved or zeroed.
                Assert.Equal(strStatus, Run(Private.Get<PhoenixTestControl>(Form, "phxTestAnalogOffsets")));
                // Whether the test passes or fails, the source must end at 0 V.
                Assert.Equal(0.0, Bench.SourceOutput());
                Assert.True(Private.Get<ProductionTest>(Form, "TheProductionTest").ReadCalibrationCoefficients(0, 5, out fSlope, out fRead));
                Assert.Equal(fOffset, fRead);
            }
        }

        [Fact]
        public void AnalogReadTheBoardRefusesIsAnError()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench())
            {
                PhoenixTestControl Panel = Private.Get<PhoenixTestControl>(ConnectedForm(), "phxTestAnalogImpedance");
                // The panel's worker callback is bound to a CIOTest instance, reached here through
                // the delegate's Target.
                IOTest.CIOTest Test = (IOTest.CIOTest)Private.Get<PhoenixTestControl.WorkerCallback>(Panel, "m_WorkCallback").Target;

                // The board answers channel 13 with a bad-parameter result and no reading.
                Assert.Throws<IOTest.CIOTestEx>(() => Test.ReadAnalog(12, 10));
            }
        }

        [Fact]
        public void DigitalOutputsWithTheBoardGoneFailAndCloseTheirLog()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                PhoenixTestControl Panel;
                // The bench is disposed after connecting, so the panel runs against a board that
                // no longer answers.
                using (Bench TheBench = new Bench())
                {
                    Panel = Private.Get<PhoenixTestControl>(ConnectedForm(), "phxTestDigtalOutputs");
                }

                // The command failure is reported as an unexpected exception, and the log still
                // receives the send error, so the log was written before the panel finished.
                Assert.Equal("Unexpected Exception", Run(Panel));
                Assert.Contains("Error Sending Command to Phoenix!", File.ReadAllText(Private.Get<string>(Panel, "m_strLogFile")));
            }
        }

        [Fact]
        public void PanelFailsWhenItsLogCannotBeWritten()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench())
            {
                ProductionTestForm Form = ConnectedForm();

                // A file sits at the configured log folder path, so opening the panel's log fails.
                Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").LogFileDirectory = Path.Combine(Folder.Path, "errors.txt");
                Assert.Equal("Unexpected Exception", Run(Private.Get<PhoenixTestControl>(Form, "phxTestDebug")));
            }
        }

        [Fact]
        public void StartRunsThePanelAgainOnceTheSourceIsBackAndTheViewerListsItsLog()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            using (Bench TheBench = new Bench())
            {
                ProductionTestForm Form = ConnectedForm("127.0.0.2");
                PhoenixTestControl Panel = Private.Get<PhoenixTestControl>(Form, "phxTestAnalogImpedance");
                Button Start = Private.Get<Button>(Panel, "btnStart");

                // The first pass runs without the source and fails; the address is then restored
                // and the source reconnected, so the second pass passes. The reconnect also runs
                // after the last pass.
                foreach (string strStatus in new[] { "Failed, Connected, Test Channel Input Switches, Channel 1", "Passed" })
                {
                    DateTime End = DateTime.Now.AddSeconds(60);
                    Start.PerformClick();
                    // Start is disabled while the panel runs; messages are pumped until it is
                    // enabled again, or for at most 60 seconds.
                    while (!Start.Enabled && DateTime.Now < End)
                    {
                        Application.DoEvents();
                    }
                    Assert.Equal(strStatus, Private.Get<ToolStripStatusLabel>(Panel, "tssStatus").Text);
                    Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").EthernetIPAddress_GPIB = "127.0.0.1";
                    Private.Get<ProductionTest>(Form, "TheProductionTest").ConnectCalibrationVoltageSource();
                }

                Private.Click(Form, "ViewLogFilesButton_Click");
                ViewLogFileForm Viewer = Application.OpenForms.OfType<ViewLogFileForm>().Last();
                // Backslashes become forward slashes so GetFileName splits the path the same way
                // on any platform.
                string strLog = Path.GetFileName(Private.Get<string>(Panel, "m_strLogFile").Replace('\\', '/'));
                Assert.Contains(strLog, Private.Get<ListBox>(Viewer, "LogFilesListBox").Items.Cast<string>());
                Viewer.Close();
            }
        }

        /// <summary>
        /// Connects as the toolbar does, visits the identity page (which names the board's log
        /// folder), reveals the debug panel by a key press on the tabs and opens the Board I/O
        /// page, whose panels bind their tests as they load.
        /// </summary>
        private static ProductionTestForm ConnectedForm(string strGpibIp = "127.0.0.1")
        {
            // Unlike CalRun.Connect, this sets no synchronization context and sets the GPIB
            // address before connecting.
            ProductionTestForm Form = new ProductionTestForm();

            Form.Show();
            Private.Get<ConfigurationSettings>(Form, "TheConfigurationSettings").EthernetIPAddress_GPIB = strGpibIp;
            Private.Click(Form, "ConnectButton_Click");
            TabControl Tabs = Private.Get<TabControl>(Form, "ProductionTestTabControl");
            Tabs.SelectedTab = Private.Get<TabPage>(Form, "BoardIdentityTabPage");
            Tabs.SelectedTab = Private.Get<TabPage>(Form, "CalibrationTabPage");
            Private.Call(Form, "ProductionTestTabControl_KeyDown", Form, new KeyEventArgs(Keys.D));
            Private.Get<TabControl>(Form, "CalibrationTabControl").SelectedTab = Private.Get<TabPage>(Form, "BoardIO");
            return Form;
        }

        /// <summary>
        /// Calls the panel's worker until it returns outside 1..99, then its completion, as
        /// PhoenixTestControl's background worker does; returns the last status text.
        /// </summary>
        private static string Run(PhoenixTestControl Panel)
        {
            // iStatus starts at 1 so the worker runs at least once. A return of 50 keeps looping,
            // while 100, 0 or a negative value ends the loop and is passed to the completion
            // callback.
            PhoenixTestControl.WorkerCallback Worker = Private.Get<PhoenixTestControl.WorkerCallback>(Panel, "m_WorkCallback");
            string strStatus = "";
            int iStatus = 1;

            while (iStatus > 0 && iStatus < 100)
            {
                iStatus = Worker(ref strStatus);
            }
            Private.Get<PhoenixTestControl.CompletionCallback>(Panel, "m_CompleteCallback")(iStatus);
            return strStatus;
        }
    }
}
