/*
 * Runs the board-level test tabs of the production test form. The DAC/ADC tab reads and writes
 * per-channel DAC gain and offset and ADC calibration coefficients, writes the ADC configuration
 * and reads samples. The encoder DSP tab shows the firmware revision and flashes a hex image, and
 * the Ethernet tab pings the device and flushes the ARP cache. Sample reads start disabled and
 * become usable only after an ADC configuration write succeeds. Continuous sampling and encoder
 * flashing share BoardTestBackgroundWorker, so a start is refused while it is busy, and leaving
 * the DAC/ADC tab requests cancellation of whatever it runs.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Windows.Forms;

namespace QuadaLio
{
    using SizeType = System.UInt32;
    
    // ReSharper disable InconsistentNaming

    public partial class ProductionTestForm : Form
    {
        #region Data members

 
        #endregion




        // ReSharper restore InconsistentNaming





        #region DAC ADC Test Tab Page

        private void InitializeDACADCTestTabPage()
        {
            // Puts the tab back to its default state: first channel, first Vref entry, first
            // update rate, front-end input and encoder-triggered conversions.
            DACADCChannelComboBox.SelectedIndex = 0;
            VrefSelectionComboBox.SelectedIndex = 0;
            ContinuousAdcSampleUpdateRateComboBox.SelectedIndex = 0;

            FrontEndRadioButton.Checked = true;
            VrefConnectedRadioButton.Checked = false;
            EncoderBasedConversionsRadioButton.Checked = true;

            // Sample reads are blocked until ADCUpdate_Click writes a configuration successfully;
            // that handler re-enables these three controls.
            OneShotReadAdcSampleButton.Enabled = false;
            ContinuousReadAdcSampleButton.Enabled = false;
            ContinuousAdcSampleUpdateRateComboBox.Enabled = false;

            // Clears the last configuration message that ADCUpdate_Click leaves in this box.
            ADCConfigStatusTextBox.Text = "";
        }

        private void AdjustDACADCTestTabPage(bool bContinousSamplingSelected)
        {
            // ContinuousReadAdcSampleButton_Click tests this caption to choose between start and
            // stop, so both strings must match the ones it compares against exactly.
            if (bContinousSamplingSelected)
                ContinuousReadAdcSampleButton.Text = "Stop Continuous";
            else
                ContinuousReadAdcSampleButton.Text = "Start Continuous";

            // While sampling, the channel, range, DAC, coefficient and ADC configuration controls
            // are disabled so the setup cannot change under the running read; passing false turns
            // them all back on.
            DACADCChannelComboBox.Enabled = !bContinousSamplingSelected;
            OneShotReadAdcSampleButton.Enabled = !bContinousSamplingSelected;
            DACADCRanges.Enabled = !bContinousSamplingSelected;

            WriteDACButton.Enabled = !bContinousSamplingSelected;
            ReadDACButton.Enabled = !bContinousSamplingSelected;
            WriteADCCoeffButton.Enabled = !bContinousSamplingSelected;
            ReadADCCoeffButton.Enabled = !bContinousSamplingSelected;

            ADCUpdate.Enabled = !bContinousSamplingSelected;
        }

        private void DeselectDACADCTestTabPage()
        {
            // The worker is shared, so this requests cancellation of whichever background run is
            // active. CancelAsync only sets a request, and the worker can still report busy after
            // this returns.
            if (BoardTestBackgroundWorker.IsBusy)
                BoardTestBackgroundWorker.CancelAsync();

            // Runs even when no worker was active, so every ADC channel is released from the front
            // end whenever the tab is left.
            CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd();
        }

        private void ReadDACButton_Click(object sender, EventArgs e)
        {
            ushort nGain;
            ushort nOffset;

            // The combo index is the zero-based channel number; messages add 1, so index 0 is
            // reported as Channel 1.
            int nChannel = DACADCChannelComboBox.SelectedIndex;

            // On success both ushort values are copied into the numeric boxes; on failure the
            // boxes keep whatever they showed before.
            if (BoardTestInterface.ReadDACValues(nChannel, out nGain, out nOffset))
            {
                DACGainValue.Value = nGain;
                DACOffsetValue.Value = nOffset;

                // Values are formatted in hex, so a gain of 4660 appears as 0x1234.
                ReportProgressItem($"Channel {nChannel + 1} read of DAC value Gain = 0x{nGain:X} Offset = 0x{nOffset:X} succeeded on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()}");
            }
            else
            {
                ReportProgressItem($"Channel {nChannel + 1} read of DAC value failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {BoardTestInterface.LastParseErrorCode} error data: {BoardTestInterface.LastParseErrorMessage}", "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }

        }

        private void WriteDACButton_Click(object sender, EventArgs e)
        {
            int nChannel = DACADCChannelComboBox.SelectedIndex;

            // The casts to ushort depend on DacValues_Validating having held each box to 0..65535.
            if (BoardTestInterface.WriteDACValues(nChannel, (ushort)DACGainValue.Value, (ushort)DACOffsetValue.Value))
            {
                ReportProgressItem($"Channel {nChannel + 1} write of DAC value Gain = 0x{DACGainValue.Value:X} Offset = 0x{DACOffsetValue.Value:X} succeeded on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()}");
            }
            else
            {
                ReportProgressItem($"Channel {nChannel + 1} write of DAC value failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {BoardTestInterface.LastParseErrorCode} error data: {BoardTestInterface.LastParseErrorMessage}", "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }
        }


        private void DacValues_Validating(object sender, CancelEventArgs passed_event_args)
        {
            // Shared Validating handler for both DAC boxes, so the sender is cast to the numeric
            // box type.
            var MyNumericTestBox = (ProductionTestControlsLib.NumericTextBox)sender;
            // Accepts 0 through 65535 inclusive; for example 65535 passes and 65536 is rejected.
            if (MyNumericTestBox.Value < SizeType.MinValue || MyNumericTestBox.Value > ushort.MaxValue)
            {
                MainErrorProvider.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
                MainErrorProvider.SetError((Control)sender, String.Format("DAC values must be greater than {0:X} and less that {1:X}",
                                                                       SizeType.MinValue, ushort.MaxValue));
                // Setting Cancel keeps focus in the box until a value in range is entered.
                passed_event_args.Cancel = true;
            }
            else
            {
                // An accepted value clears any earlier error icon on this box.
                MainErrorProvider.SetError((Control)sender, "");
            }
        }

        private int RangeSelectionToFullScaleVoltage(ref ProductionTestControlsLib.PhoenixModuleRangeSelectionControl RangeSelectionControl)
        {
            int nFullScaleVoltage;
            // Maps the checked range to full-scale volts: 1, 2, 5 or 10, and 50 whenever none of
            // those four is checked. The result is the range key for coefficient reads and writes
            // and the ADC configuration.
            if (RangeSelectionControl.OneVoltRangeChecked)
                nFullScaleVoltage = 1;
            else if (RangeSelectionControl.TwoVoltRangeChecked)
                nFullScaleVoltage = 2;
            else if (RangeSelectionControl.FiveVoltRangeChecked)
                nFullScaleVoltage = 5;
            else if (RangeSelectionControl.TenVoltRangeChecked)
                nFullScaleVoltage = 10;
            else
                nFullScaleVoltage = 50;
            return nFullScaleVoltage;
        }

        private void ReadADCCoeffButton_Click(object sender, EventArgs e)
        {            
            // The call is keyed by both channel and full-scale voltage, so channel 1 at 5 V and
            // channel 1 at 10 V address different coefficient pairs.
            int nFullScaleVoltage = RangeSelectionToFullScaleVoltage(ref DACADCRanges);

            int nChannel = DACADCChannelComboBox.SelectedIndex;

            float fGain;
            float fOffset;

            // On failure the coefficient boxes are left unchanged and the calibration interface's
            // last parse error is reported.
            if (CalibrationInterface.ReadCalibrationCoefficients(nChannel, nFullScaleVoltage, out fGain, out fOffset))
            {                
                ADCGainCoeff.ValueDouble = fGain;
                ADCOffsetCoeff.ValueDouble = fOffset;

                ReportProgressItem($"Channel {nChannel + 1} Range {nFullScaleVoltage} read of ADC coefficients Gain = {fGain} Offset = {fOffset} succeeded on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()}");
            }
            else
            {
                ReportProgressItem($"Channel {nChannel + 1} Range {nFullScaleVoltage} read of ADC coefficients failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {CalibrationInterface.LastParseErrorCode} error data: {CalibrationInterface.LastParseErrorMessage}", "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }
        }

        private void WriteADCCoeffButton_Click(object sender, EventArgs e)
        {

            int nFullScaleVoltage = RangeSelectionToFullScaleVoltage(ref DACADCRanges);

            int nChannel;
            // The boxes hold doubles and the interface takes floats, so digits beyond float
            // precision are dropped before the write and in the reported values.
            var fGain = (float)ADCGainCoeff.ValueDouble;
            var fOffset = (float)ADCOffsetCoeff.ValueDouble;

            nChannel = DACADCChannelComboBox.SelectedIndex;
            if (CalibrationInterface.WriteCalibrationCoefficients(nChannel, nFullScaleVoltage, fGain, fOffset))
            {
                ReportProgressItem($"Channel {nChannel + 1} Range {nFullScaleVoltage} write of ADC coefficients Gain = {fGain} Offset = {fOffset} succeeded on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()}");
            }
            else
            {
                ReportProgressItem($"Channel {nChannel + 1} Range {nFullScaleVoltage} write of ADC coefficients failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {CalibrationInterface.LastParseErrorCode} error data: {CalibrationInterface.LastParseErrorMessage}", "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }
        }

        private void OneShotReadAdcSampleButton_Click(object sender, EventArgs e)
        {
            int nChannel;
            // Room for 12 samples is passed by ref; the read covers the board, and only the entry
            // at the selected channel index is shown.
            double[] dSamples = new double[12];

            nChannel = DACADCChannelComboBox.SelectedIndex;
            if (BoardTestInterface.ReadBoardADCSamples(ref dSamples))
            {
                ADCSample.Text = $"{dSamples[nChannel]}";
                // Indexes with SelectedIndex again rather than nChannel; both hold the same value
                // within this handler.
                ReportProgressItem($"Read of Channel {nChannel + 1} ADC value [{dSamples[DACADCChannelComboBox.SelectedIndex]}] succeeded on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()}");
            }
            else
            {
                ReportProgressItem($"Read of Channel {nChannel + 1} ADC value failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {BoardTestInterface.LastParseErrorCode} error data: {BoardTestInterface.LastParseErrorMessage}", "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }
            
        }

        private void ContinuousReadAdcSampleButton_Click(object sender, EventArgs e)
        {            
            // The caption is the only state flag: "Start Continuous" means idle, and any other
            // text is taken as a request to stop.
            if (ContinuousReadAdcSampleButton.Text == "Start Continuous")
            {
                // When the worker is already busy, for example with a flash or a run still ending
                // after cancellation, the start click does nothing.
                if (!BoardTestBackgroundWorker.IsBusy)
                {
                    var myFlashMemoryImageArgs = new BACK_GROUND_BOARD_TESTS_RUN_ARG();
                    var myAdcReadSamplesArgs = new READ_ADC_SAMPLES_ARGS
                        {
                            Channel = DACADCChannelComboBox.SelectedIndex,
                            UpdataRateHz = ContinuousAdcSampleUpdateRateComboBox.SelectedIndex + 1
                        };                /* add 1 because hz are 1-->5 and selection is zero based */

                    // The READ_ADC_SAMPLES tag selects the test, and the channel and rate travel
                    // in OptionalTestArgs.
                    myFlashMemoryImageArgs.RunThisTest = eBACK_GROUND_BOARD_TESTS.READ_ADC_SAMPLES;
                    myFlashMemoryImageArgs.OptionalTestArgs = myAdcReadSamplesArgs;

                    BoardTestBackgroundWorker.WorkerReportsProgress = true;
                    // Cancellation support is switched on here because Stop and leaving the tab
                    // rely on CancelAsync. The flash path does not set it, so the worker keeps
                    // whatever value was last assigned.
                    BoardTestBackgroundWorker.WorkerSupportsCancellation = true;
                    BoardTestBackgroundWorker.RunWorkerAsync(myFlashMemoryImageArgs);

                    // Switches the tab to its sampling state immediately after the asynchronous
                    // start.
                    AdjustDACADCTestTabPage(true);
                }
            }
            else
            {
                // Stop only requests cancellation; this handler leaves the caption and the
                // disabled controls as they are.
                if (BoardTestBackgroundWorker.IsBusy)
                    BoardTestBackgroundWorker.CancelAsync();
            }
        }

        private void VrefConnectionRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // A Vref is chosen only while Vref is connected.
            VrefSelectionComboBox.Enabled = VrefConnectedRadioButton.Checked;
            // A connected Vref is not allowed with the fifty-volt range, so the range drops to ten
            // volts. DACADCRanges_AfterChecked applies the same rule when the range changes, so
            // the combination cannot be reached from either control.
            if (VrefConnectedRadioButton.Checked && DACADCRanges.FiftyVoltRangeChecked)
                DACADCRanges.TenVoltRangeChecked = true;
        }

        private void TimerBasedConversionsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The rate entry is used only for timer-triggered conversions.
            ConversionRateHz.Enabled = TimerBasedConversionsRadioButton.Checked;
        }

        private void ConversionRateHz_Validating(object sender, CancelEventArgs passed_event_args)
        {
            // Accepts 0 to 3,000,000 Hz inclusive; a value outside that range shows the error and
            // keeps focus in the box.
            if (ConversionRateHz.ValueDouble < 0 || ConversionRateHz.ValueDouble > 3e+06)
            {
                MainErrorProvider.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
                MainErrorProvider.SetError((Control)sender, string.Format("ADC conversion rate must be greater than {0} Hz and less that {1} Hz", 0, 3e+06));
                passed_event_args.Cancel = true;
            }
            else
            {
                MainErrorProvider.SetError((Control)sender, "");
            }
        }

        private void ADCUpdate_Click(object sender, EventArgs e)
        {
            string Msg;
            // Builds the configuration from the tab's current controls. The Vref index and
            // conversion rate are sent even when the front end or the encoder is selected.
            var AdcConfigValues = new ADC_CONFIG_ARG();

            AdcConfigValues.IsVRefConnected = VrefConnectedRadioButton.Checked;
            AdcConfigValues.VRefSelectionId = VrefSelectionComboBox.SelectedIndex;
            AdcConfigValues.ConversionTriggeredFromTimer = TimerBasedConversionsRadioButton.Checked;
            AdcConfigValues.ConversionRateHz = (float)ConversionRateHz.ValueDouble;
            // The range is checked again here, so the configuration matches what coefficient reads
            // and writes use.
            AdcConfigValues.FullScaleVoltage = RangeSelectionToFullScaleVoltage(ref DACADCRanges);
            
            if (BoardTestInterface.WriteADCConfigValues(AdcConfigValues))
            {
                // The message names the input (the Vref item's text or the front end), the trigger
                // (timer rate or encoder) and the range, for example "ADC input front end : using
                // encoder : Range 10 v".
                if (VrefConnectedRadioButton.Checked)
                {
                    if (TimerBasedConversionsRadioButton.Checked)
                    {
                        Msg = $"ADC input VRef [{VrefSelectionComboBox.Items[VrefSelectionComboBox.SelectedIndex]}] : using {ConversionRateHz.ValueDouble} Hz clock : Range {AdcConfigValues.FullScaleVoltage} v";
                        ReportProgressItem($"Update ADC configuration values: {Msg} on {DateTime.Now.ToLongDateString()} {DateTime.Now.ToLongTimeString()}");
                        
                    }
                    else
                    {
                        Msg = string.Format("ADC input VRef [{0}] : using encoder : Range {1} v", 
                                                VrefSelectionComboBox.Items[VrefSelectionComboBox.SelectedIndex],
                                                AdcConfigValues.FullScaleVoltage);
                        ReportProgressItem(string.Format("Update ADC configuration values: {0} on {1} {2}", Msg, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                    }
                }
                else
                {
                    if (TimerBasedConversionsRadioButton.Checked)
                    {
                        Msg = $"ADC input front end : using {ConversionRateHz.ValueDouble} Hz clock : Range {AdcConfigValues.FullScaleVoltage} v";
                        ReportProgressItem($"Update ADC configuration values: {Msg} on {DateTime.Now.ToLongDateString()} {DateTime.Now.ToLongTimeString()}");
                    }
                    else
                    {
                        Msg = $"ADC input front end : using encoder : Range {AdcConfigValues.FullScaleVoltage} v";
                        ReportProgressItem($"Update ADC configuration values: {Msg} on {DateTime.Now.ToLongDateString()} {DateTime.Now.ToLongTimeString()}");
                    }
                }

                // These stay enabled from now on; a later failed write does not disable them
                // again.
                OneShotReadAdcSampleButton.Enabled = true;
                ContinuousReadAdcSampleButton.Enabled = true;
                ContinuousAdcSampleUpdateRateComboBox.Enabled = true;
            }
            else
            {
                Msg = $"Write ADC configuration values failed on {DateTime.Now.ToLongDateString()} at {DateTime.Now.ToLongTimeString()} error code: {BoardTestInterface.LastParseErrorCode} error data: {BoardTestInterface.LastParseErrorMessage}";
                ReportProgressItem(Msg, "Failed", ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL.HIGHLIGHT_ERROR);
            }

            // Msg is assigned on both the success and failure paths, so the status box always
            // shows the latest outcome.
            ADCConfigStatusTextBox.Text = Msg;
        }

        private void DACADCRanges_AfterChecked(object sender, EventArgs e)
        {
            // Applies the same fifty-to-ten-volt rule as VrefConnectionRadioButton_CheckedChanged
            // whenever a range is checked.
            if (DACADCRanges.FiftyVoltRangeChecked && VrefConnectedRadioButton.Checked)
                DACADCRanges.TenVoltRangeChecked = true;
        }

        #endregion

        #region Encoder DSP  Test Tab Page

        private void InitializeEncoderDspTestTabPage()
        {
            // The initial value is replaced through the out parameter.
            var myRevision = new PHOENIX_REVISION();

            if (BoardTestInterface.ReadEncoderDspRevision(out myRevision))
            {
                EncoderDSPRevision.Text = string.Format("{0}.{1}.{2}.{3}",
                                                        myRevision.Major, myRevision.Minor,
                                                        myRevision.Build, myRevision.Development);
            }
            else
            {
                EncoderDSPRevision.Text = string.Format("{0}.{1}.{2}.{3}",
                                                        "?", "?", "?", "?");

            }
        }

        private void FlashEncoderDSPButton_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws while the shared worker is busy, for example while continuous
            // sampling or a cancelled run is still ending, so the click does nothing then.
            if (BoardTestBackgroundWorker.IsBusy)
            {
                return;
            }

            var myFlashMemoryImageArgs = new BACK_GROUND_BOARD_TESTS_RUN_ARG();
            var myFlashMemoryArgs = new FLASH_MEMORY_ARGS();
            // The using declaration disposes the dialog when the method exits, on every return
            // path.
            using var myFileDialogBox = new OpenFileDialog
            {
                DefaultExt = "hex",
                Filter = "Hex files (*.hex)|*.hex"
            };
            // The marker is passed to VerifyHexFileName along with the "Encoder DSP" label, and a
            // false result abandons the flash before the worker is touched.
            const string FILE_NAME_ID = "encoder.";

            if (myFileDialogBox.ShowDialog() == DialogResult.OK)
            {
                if (!VerifyHexFileName(myFileDialogBox.FileName, FILE_NAME_ID, "Encoder DSP"))
                {
                    return;
                }
                else
                {
                    myFlashMemoryArgs.FileName = myFileDialogBox.FileName;
                    // The reboot choice is read when the flash starts; changing the check box
                    // afterwards does not affect a run already started.
                    myFlashMemoryArgs.bReboot = RebootAfterEncoderDspFlashCheckBox.Checked;

                    myFlashMemoryImageArgs.RunThisTest = eBACK_GROUND_BOARD_TESTS.FLASH_ENCODER_CODE;
                    myFlashMemoryImageArgs.OptionalTestArgs = myFlashMemoryArgs;

                    BoardTestBackgroundWorker.WorkerReportsProgress = true;
                    BoardTestBackgroundWorker.RunWorkerAsync(myFlashMemoryImageArgs);

                    // Puts the calibration, board test and board identity tabs into the states
                    // passed here for the duration of the flash.
                    AdjustCalibrationTabPage(false, false, false, false);
                    AdjustBoardTestTabPage(false, true);
                    AdjustBoardIdentityTabPage(false);
                }
            }
        }

        #endregion
    
        #region Ethernet  Test Tab Page


        private void InitializeEthernetTestTabPage()
        {
        }

        private void PingPhoenixButton_Click(object sender, EventArgs e)
        {
            // The ping runs synchronously on the UI thread, so the wait cursor shows until it
            // returns; a false result is logged to the progress output.
            Cursor = Cursors.WaitCursor;
            if (!TheProductionTest.PingPhoenixDevice(TheConfigurationSettings.EthernetIPAddress))
            {
                AddProgressString(string.Format("Error submitting PingPhoenixDevice on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
            }

            Cursor = Cursors.Default;
        }

        private void FlushArpCacheButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Same pattern as the ping: the wait cursor shows during the synchronous call, and a
            // false result is logged.
            if (!TheProductionTest.FlushARPCache(true))
            {
                AddProgressString(string.Format("Error submitting FlushARPCache on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
            }

            Cursor = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// Serializable holder for a MAC address; Text formats the first six bytes as uppercase hex
        /// pairs joined by hyphens, so {0x00,0x1A,0x2B,0x3C,0x4D,0x5E} becomes "00-1A-2B-3C-4D-5E".
        /// </summary>
        [Serializable]
        public class MACAddressSave
        {
            /// <summary>
            /// Keeps the given array reference; Text needs at least six bytes and ignores any after
            /// the sixth.
            /// </summary>
            public MACAddressSave(byte[] ba)
            {
                mac = ba;
            }

            public string Text => $"{mac[0]:X2}-{mac[1]:X2}-{mac[2]:X2}-{mac[3]:X2}-{mac[4]:X2}-{mac[5]:X2}";

            public byte[] mac;
        }

        


        /// <summary>
        /// Static wrapper that runs the calibration unit test; it uses no form state.
        /// </summary>
        private static void RunUnitTest()
        {
            Calibration.UnitTest();
        }

        private void CalibrationTabPage_Click(object sender, EventArgs e)
        {

        }

        

        private void phxTestDigitalThresholds_Load(object sender, EventArgs e)
        {
            // Each panel's Load handler builds its IOTest helper from the panel, the voltage
            // source, the device and this form. The new object is not assigned to anything here.
            new IOTest.CTestDigitalThreshlods(phxTestDigitalThresholds, VoltageSourceInterface, PhoenixDevice, this);
        }

        private void phxTestDigtalOutputs_Load(object sender, EventArgs e)
        {
            new IOTest.CTestDigitalOutputs(phxTestDigtalOutputs, VoltageSourceInterface, PhoenixDevice, this);
        }

        private void phxTestAnalogImpedance_Load(object sender, EventArgs e)
        {
            new IOTest.CTestAnalogImpedance(phxTestAnalogImpedance, VoltageSourceInterface, PhoenixDevice, this);
        }

        private void phxTestAnalogFilters_Load(object sender, EventArgs e)
        {
            // The filter, debug, offset and noise helpers also receive TheProductionTest, unlike
            // the threshold, output and impedance ones.
            new IOTest.CTestAnalogFilters(phxTestAnalogFilters, VoltageSourceInterface, PhoenixDevice, this, TheProductionTest);
        }

        private void phxTestDebug_Load(object sender, EventArgs e)
        {
            new IOTest.ClsDebug(phxTestDebug, VoltageSourceInterface, PhoenixDevice, this, TheProductionTest);
        }

        private void phoenixTestAnalogOffsets_Load(object sender, EventArgs e)
        {
            new IOTest.ClsAnalogOffset(phxTestAnalogOffsets, VoltageSourceInterface, PhoenixDevice, this, TheProductionTest);
        }

        private void phxTestAnalogNoise_Load(object sender, EventArgs e)
        {
            new IOTest.ClsAnalogNoise(phxTestAnalogNoise, VoltageSourceInterface, PhoenixDevice, this, TheProductionTest);
        }

        private void ProductionTestTabControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed while the tab control has focus reveals the debug panel; nothing in
            // this file hides it again.
            phxTestDebug.Visible = true;
        }        
    }
}
