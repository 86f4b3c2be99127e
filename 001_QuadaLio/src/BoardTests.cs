/*
 * Runs one long board operation on a BackgroundWorker thread and turns its outcome into a
 * BOARD_TEST_RUN_RESULTS. Run dispatches on the test kind to the DDR2 memory test, to one of three
 * image flashes, or to a continuous ADC read loop. Each of these wraps calls on the parent form's
 * BoardTestInterface or FlashFileInterface with start and end reports. Failures are reported with
 * the interface's LastParseErrorCode and LastParseErrorMessage, read right after the failed call.
 * Only the ADC loop checks CancellationPending, so it is the only path that can end as cancelled.
 */
using System;
using System.ComponentModel;
using System.Threading;
using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// The board tests that run on the BoardTestBackgroundWorker thread: DDR2 memory test, flash
    /// of the Main DSP, Encoder DSP and FPGA images, and continuous ADC sampling. All output goes
    /// through ProductionTestForm.ReportProgressItem, which posts it to the worker's
    /// ProgressChanged handler.
    /// </summary>
    public class BoardTests
    {
        #region PROPERTIES----------------------------------------------
        /// <summary>
        /// Parent form; it supplies both hardware interfaces and the progress reporting used by
        /// every test method.
        /// </summary>
        private ProductionTestForm MyParent;
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public BoardTests(ProductionTestForm Parent)
        {
            MyParent = Parent;
        }

        /// <summary>
        /// Runs the test named in Arg.RunThisTest with the arguments in Arg.OptionalTestArgs.
        /// </summary>
        public BOARD_TEST_RUN_RESULTS Run(BackgroundWorker Worker, BACK_GROUND_BOARD_TESTS_RUN_ARG Arg)
        {
            // This result is returned unchanged for any test kind the switch does not list.
            BOARD_TEST_RUN_RESULTS Results = new BOARD_TEST_RUN_RESULTS();
            switch (Arg.RunThisTest)
            {
                case eBACK_GROUND_BOARD_TESTS.DDR2_MEMORY:
                    // The test methods return true on success, so their result is inverted into
                    // bError.
                    Results.bError = !RunDDR2MemoryTest((DDR2_MEMORY_TEST_ARG)Arg.OptionalTestArgs);
                    break;
                case eBACK_GROUND_BOARD_TESTS.FLASH_MAIN_CODE:
                case eBACK_GROUND_BOARD_TESTS.FLASH_ENCODER_CODE:
                case eBACK_GROUND_BOARD_TESTS.FLASH_FPGA_CODE:
                    // The three flash kinds share one path; FlashImage picks the image and the
                    // interface method from the test kind itself.
                    Results.bError = !FlashImage(Arg.RunThisTest, (FLASH_MEMORY_ARGS)Arg.OptionalTestArgs);
                    break;
                case eBACK_GROUND_BOARD_TESTS.READ_ADC_SAMPLES:
                    // The ADC loop builds its own result because it can end cancelled as well as
                    // failed.
                    Results = ReadAdcSamples(Worker, (READ_ADC_SAMPLES_ARGS)Arg.OptionalTestArgs);
                    break;
            }
            return Results;
        }

        private bool RunDDR2MemoryTest(DDR2_MEMORY_TEST_ARG TestArg)
        {
            string strTestName;
            // Only the name used in the messages depends on this switch: any kind other than the
            // three listed is called "byte strobe". The kind itself goes unchanged to the
            // interface.
            switch (TestArg.WhichTest)
            {
                case eDDR2_MEMORY_TEST.MEMORY_FILL_TEST:
                    strTestName = "fill";
                    break;
                case eDDR2_MEMORY_TEST.MEMORY_ADDRESS_TEST:
                    strTestName = "address";
                    break;
                case eDDR2_MEMORY_TEST.MEMORY_WALKING_TEST:
                    strTestName = "walking";
                    break;
                default:
                    strTestName = "byte strobe";
                    break;
            }

            // Address and length are printed in hex, e.g. a StartAddress of 4096 shows as 0x1000.
            MyParent.ReportProgressItem(String.Format("Starting DDR2 memory {0} test at address 0x{1:X} length 0x{2:X} on {3} at {4}",
                                                      strTestName, TestArg.StartAddress, TestArg.Length,
                                                      DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                        "Testing", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);

            if (MyParent.BoardTestInterface.RunDDR2MemoryTest(TestArg.WhichTest, TestArg.StartAddress, TestArg.Length))
            {
                MyParent.ReportProgressItem(String.Format("DDR2 memory {0} test passed on {1} at {2}",
                                                          strTestName, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                            "Passed", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
                return true;
            }
            // Error code and message are taken from the interface right after the failed call.
            MyParent.ReportProgressItem(String.Format("DDR2 memory {0} test failed on {1} at {2} : Error code: {3} Error Data : {4}",
                                                      strTestName, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                      MyParent.BoardTestInterface.LastParseErrorCode, MyParent.BoardTestInterface.LastParseErrorMessage),
                                        "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            return false;
        }

        private bool FlashImage(eBACK_GROUND_BOARD_TESTS WhichImage, FLASH_MEMORY_ARGS FlashArgs)
        {
            string strImageName;
            // Holding the chosen interface method as a delegate lets one reporting path serve all
            // three images.
            Func<FLASH_MEMORY_ARGS, bool> Flash;
            if (WhichImage == eBACK_GROUND_BOARD_TESTS.FLASH_MAIN_CODE)
            {
                strImageName = "Main DSP";
                Flash = MyParent.FlashFileInterface.FlashMainHexFile;
            }
            else if (WhichImage == eBACK_GROUND_BOARD_TESTS.FLASH_ENCODER_CODE)
            {
                strImageName = "Encoder DSP";
                Flash = MyParent.FlashFileInterface.FlashEncoderHexFile;
            }
            else
            {
                // Any kind other than Main or Encoder flashes the FPGA; Run only sends
                // FLASH_FPGA_CODE down this branch.
                strImageName = "FPGA";
                Flash = MyParent.FlashFileInterface.FlashFpgaLcaFile;
            }

            MyParent.ReportProgressItem(String.Format("Flashing {0} image {1} on {2} at {3}",
                                                      strImageName, FlashArgs.FileName,
                                                      DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                        "Flashing", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);

            // The flash runs synchronously on the worker thread; progress is reported only before
            // and after it.
            bool bRetVal = Flash(FlashArgs);
            if (bRetVal)
            {
                MyParent.ReportProgressItem(String.Format("Flash of {0} image succeeded on {1} at {2}",
                                                          strImageName, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                            "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
            }
            else
            {
                MyParent.ReportProgressItem(String.Format("Flash of {0} image failed on {1} at {2} : Error code: {3} Error Data : {4}",
                                                          strImageName, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                          MyParent.FlashFileInterface.LastParseErrorCode, MyParent.FlashFileInterface.LastParseErrorMessage),
                                            "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads the ADC samples at the requested rate until the worker is cancelled or a read
        /// fails. Each value goes to the form's ADC sample label through the OptArgs of a progress
        /// report; only the start, the stop and a failure are written to the output list.
        /// </summary>
        private BOARD_TEST_RUN_RESULTS ReadAdcSamples(BackgroundWorker Worker, READ_ADC_SAMPLES_ARGS AdcArgs)
        {
            BOARD_TEST_RUN_RESULTS Results = new BOARD_TEST_RUN_RESULTS();
            // One buffer reused for every read and passed by ref to the interface; only the entry
            // at AdcArgs.Channel is reported.
            double[] dSamples = new double[12];
            // Pause per pass derived from the rate and truncated to whole milliseconds: 4 Hz gives
            // 250 ms, 3 Hz gives 333 ms. The read and report time adds to this, so each pass takes
            // longer than the pause alone.
            int iSleepMs = (int)(1000.0 / AdcArgs.UpdataRateHz);

            // Channel is zero-based; messages show it plus one, so index 0 reads as Channel 1.
            MyParent.ReportProgressItem(String.Format("Continuous read of Channel {0} ADC values at {1} Hz started on {2} at {3}",
                                                      AdcArgs.Channel + 1, AdcArgs.UpdataRateHz,
                                                      DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                        "Sampling", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);

            // Cancellation is seen only at the top of each pass, so a stop request waits for the
            // current read and sleep to finish.
            while (!Worker.CancellationPending)
            {
                if (!MyParent.BoardTestInterface.ReadBoardADCSamples(ref dSamples))
                {
                    MyParent.ReportProgressItem(String.Format("Read of Channel {0} ADC value failed on {1} at {2} : Error code: {3} Error Data : {4}",
                                                              AdcArgs.Channel + 1, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                              MyParent.BoardTestInterface.LastParseErrorCode, MyParent.BoardTestInterface.LastParseErrorMessage),
                                                "Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
                    // A failed read ends the loop as an error, not a cancellation; bCancelled is
                    // not set on this path.
                    Results.bError = true;
                    return Results;
                }

                BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS OptArgs = new BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS();
                OptArgs.TheTest = eBACK_GROUND_BOARD_TESTS.READ_ADC_SAMPLES;
                // Boxing copies the double, so a later read into dSamples does not change a value
                // already handed to the report.
                OptArgs.Arg = (object)dSamples[AdcArgs.Channel];
                // The text arguments are empty; the sample travels only in OptArgs.
                MyParent.ReportProgressItem(String.Empty, "Sampling", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL, OptArgs);

                Thread.Sleep(iSleepMs);
            }

            // Reached only by leaving the loop through CancellationPending.
            Results.bCancelled = true;
            MyParent.ReportProgressItem(String.Format("Continuous read of Channel {0} ADC values stopped on {1} at {2}",
                                                      AdcArgs.Channel + 1, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),
                                        "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
            return Results;
        }
        #endregion
    }
}
