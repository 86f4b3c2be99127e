/*
 * Exercises the digital calibration tab against the bench. One test runs a full calibration that
 * signs off and stores compensation values, one checks that the tab is refused when the board can
 * no longer be queried, and one covers the read and zero buttons for the edge-count registers.
 * EnterDigitalTab connects through CalRun.Connect and requires the digital page to stay selected.
 * The full run waits on DigCalBackgroundWorker itself, the same way CalRun.Calibrate waits on the
 * analog worker.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ProductionTestControlsLib;
using Xunit;

namespace QuadaLio.Tests
{
    public class DigitalCalibrationTests
    {
        [Fact]
        public void DigitalCalibrationWritesEveryEntryAndSignsOff()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer(f => CalRun.Answer(f, "DIG")))
            {
                ProductionTestForm Form = EnterDigitalTab();
                BackgroundWorker Worker = Private.Get<BackgroundWorker>(Form, "DigCalBackgroundWorker");
                bool? bResult = null;

                // Initials shown before the run, to contrast with the ones the sign-off writes.
                Assert.Equal("SIM", Private.Get<Label>(Form, "LastDigCalInitials").Text);
                // An exception or a false result counts as failure; e.Error is checked first
                // because Result throws when Error is set.
                Worker.RunWorkerCompleted += (s, e) => bResult = e.Error == null && (bool)e.Result;
                Private.Click(Form, "StartDigCalButton_Click");
                // Pumps messages for up to two minutes so the completion event can run on this
                // thread.
                for (DateTime End = DateTime.Now.AddMinutes(2); bResult == null && DateTime.Now < End; )
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
                // bResult is a nullable bool, so a run that never completed also fails this
                // assert.
                Assert.True(bResult);
                Assert.Equal("DIG", Private.Get<Label>(Form, "LastDigCalInitials").Text);
                Assert.Contains("Digital calibration passed", VoltageSourceTests.OutputLines(Form));
                // Reads entries 0 through 28 and checks channel index 0 of both arrays in each.
                for (int i = 0; i < 29; i++)
                {
                    // Eight-element arrays are passed by ref for the form to fill.
                    int[] Pos = new int[8], Neg = new int[8];
                    Assert.True(Form.DigitalCalInterface.ReadDigCalCompValues(i, ref Pos, ref Neg));
                    // Input 1 sits 7 counts below input 8 on the bench, give or take its jitter.
                    Assert.InRange(Pos[0], 5, 9);
                    Assert.InRange(Neg[0], 5, 9);
                }
            }
        }

        [Fact]
        public void DigitalTabIsRefusedWhenTheRevisionsCannotBeVerified()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form;
                // The bench is disposed right after connecting, so the form still counts as
                // connected but nothing answers when the tab is chosen.
                using (Bench TheBench = new Bench())
                {
                    Form = CalRun.Connect();
                }
                TabControl Tabs = Private.Get<TabControl>(Form, "CalibrationTabControl");

                Tabs.SelectedTab = Private.Get<TabPage>(Form, "DigitalCalTabPage");
                // The selection is pushed back to the analog page, and the refusal message is
                // shown.
                Assert.Same(Private.Get<TabPage>(Form, "AnalogCalTabPage"), Tabs.SelectedTab);
                Assert.Contains("Unable to verify the board revisions for digital calibration.", Answerer.Texts);
            }
        }

        [Fact]
        public void ZeroClearsTheEdgeCountsThatReadPrints()
        {
            using (WorkFolder Folder = new WorkFolder())
            using (Bench TheBench = new Bench())
            using (DialogAnswerer Answerer = new DialogAnswerer())
            {
                ProductionTestForm Form = EnterDigitalTab();
                // Builds the thresholds test directly from the form's panel, voltage source,
                // device and the form itself.
                IOTest.CTestDigitalThreshlods Thresholds = new IOTest.CTestDigitalThreshlods(Private.Get<PhoenixTestControl>(Form, "phxTestDigitalThresholds"), Form.VoltageSourceInterface, Form.PhoenixDevice, Form);
                string strStatus = String.Empty;

                // The thresholds test up to its first mode switches every input on and off once.
                for (int i = 0; i < 4; i++)
                {
                    Thresholds.DoWork(ref strStatus);
                }
                Private.Click(Form, "ReadDigCalButton_Click");
                // Each of the eight inputs counted one rising and one falling edge.
                Assert.Equal(Registers("  01"), VoltageSourceTests.OutputLines(Form).Last());
                Private.Click(Form, "ZeroDigCalButton_Click");
                Private.Click(Form, "ReadDigCalButton_Click");
                string[] Lines = VoltageSourceTests.OutputLines(Form);
                // Zeroing prints its confirmation, and the read after it prints all counts as
                // zero.
                Assert.Equal("DICR: Zero", Lines[Lines.Length - 2]);
                Assert.Equal(Registers("  00"), Lines.Last());
            }
        }

        /// <summary>
        /// Builds the expected register line from eight copies of the count text, for example
        /// "DIREG: DIRECR[  01  01  01  01  01  01  01  01 ] DIFECR[  01  01  01  01  01  01  01
        /// 01 ]".
        /// </summary>
        private static string Registers(string strCount)
        {
            string strBlock = String.Concat(Enumerable.Repeat(strCount, 8));

            return "DIREG: DIRECR[" + strBlock + " ] DIFECR[" + strBlock + " ]";
        }

        private static ProductionTestForm EnterDigitalTab()
        {
            ProductionTestForm Form = CalRun.Connect();
            TabControl Tabs = Private.Get<TabControl>(Form, "CalibrationTabControl");

            Tabs.SelectedTab = Private.Get<TabPage>(Form, "DigitalCalTabPage");
            Assert.Same(Private.Get<TabPage>(Form, "DigitalCalTabPage"), Tabs.SelectedTab);
            return Form;
        }
    }
}
