/*
 * Runs the calibration and digital compensation tabs of the production test form, plus a few board
 * identity helpers. A start click checks the board (the revision on Phoenix AM, then the
 * identity), builds a run argument from the tab's controls and hands it to a BackgroundWorker.
 * DoWork opens log files that share one timestamp and calls the Phoenix or Falcon run path chosen
 * by m_eConnectionType. The completion handler deals with an optional reboot, closes the logs and
 * unlocks the tabs. Run code sends text back through ReportProgressItem, which uses a busy
 * worker's ReportProgress, Invoke from another thread, or a direct write on the UI thread. The
 * connection type and the selected calibration target together choose channel counts, target types
 * and the configured tolerance limits used by the tolerance bars.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using NationalInstruments.NI4882;
using System.Threading;
using ProductionTestControlsLib;

namespace QuadaLio
{
    public partial class ProductionTestForm : Form
    {
        #region METHODS

        #region Calibration Tab Page Methods
        /// <summary>
        /// Fills the last-calibration date and initials labels from
        /// CalibrationInterface.ReadCalibrationInfo. It falls back to "Unknown" and "???" both when
        /// the read fails and when the stored day, month or year is outside what ValidateDate
        /// accepts. Every path sets both labels, so no value from an earlier board is left showing.
        /// </summary>
        private void PopulateLastCalibrationInfo()
        {
            CALIBRATION_INFO_DATA CalibrationInfo;

            if( CalibrationInterface.ReadCalibrationInfo(out CalibrationInfo) == true )
            {
                if( ValidateDate(CalibrationInfo.CalibrationDate.Day, CalibrationInfo.CalibrationDate.Month, CalibrationInfo.CalibrationDate.Year) == true )
                {
                    // The DateTime constructor takes year, month and day, the reverse of the day,
                    // month, year order that ValidateDate uses.
                    DateTime CalibrationDate = new DateTime(CalibrationInfo.CalibrationDate.Year, CalibrationInfo.CalibrationDate.Month, CalibrationInfo.CalibrationDate.Day);
                    LastCalibrationDate.Text = CalibrationDate.ToLongDateString();
                    // Initials are the first three elements joined with no separator, so
                    // CalibratorInitials must hold at least three entries.
                    LastCalibratorInitials.Text = String.Format("{0}{1}{2}", CalibrationInfo.CalibratorInitials[0], CalibrationInfo.CalibratorInitials[1], CalibrationInfo.CalibratorInitials[2]);
                }
                else
                {
                    LastCalibrationDate.Text = "Unknown";
                    LastCalibratorInitials.Text = "???";
                }
            }
            else
            {
                LastCalibrationDate.Text = "Unknown";
                LastCalibratorInitials.Text = "???";
            }
        }

        /// <summary>
        /// Restyles every output tolerance label: the label at MinToleranceBarValue becomes bold,
        /// the one at BarValue italic, and every other one regular. Because the minimum is tested
        /// first, a label at both positions is bold; for example BarValue 3 with
        /// MinToleranceBarValue 3 gives a bold label 3 and regular labels elsewhere. An index
        /// outside the label array matches no label.
        /// </summary>
        private void UpdateOutputVoltageToleranceTrackBarLabels(int BarValue, int MinToleranceBarValue)
        {
            for (int iLabelIndex = 0; iLabelIndex < OutputVoltageToleranceTrackBarLabels.Length; iLabelIndex++)
            {
                if (iLabelIndex == MinToleranceBarValue)
                {
                    // The new Font is built from the label's current font with only the style
                    // replaced, so family and size carry over.
                    OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Bold);
                }
                else if (iLabelIndex == BarValue)
                {
                    OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Italic);
                }
                else
                {
                    OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(OutputVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Applies the same styling rules to the source tolerance labels;
        /// SourceVoltageToleranceTrackBar_Scroll passes the configured source tolerance minus one
        /// as the bold position.
        /// </summary>
        private void UpdateSourceVoltageToleranceTrackBarLabels(int BarValue, int MinToleranceBarValue)
        {
            for (int iLabelIndex = 0; iLabelIndex < SourceVoltageToleranceTrackBarLabels.Length; iLabelIndex++)
            {
                if (iLabelIndex == MinToleranceBarValue)
                {
                    SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Bold);
                }
                else if (iLabelIndex == BarValue)
                {
                    SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Italic);
                }
                else
                {
                    SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font = new Font(SourceVoltageToleranceTrackBarLabels[iLabelIndex].Font, FontStyle.Regular);
                }
            }
        }
        #endregion

        #region General GUI Maintenance and Reporting Methods
        /// <summary>
        /// Resets the calibration tab to its idle state: Start is shown, Stop is hidden, the option
        /// boxes are unchecked, the last calibration info is reread, and both tolerance bars move
        /// to the configured pass/fail tolerance for the connection type and selected target. It
        /// runs after each target change and after each calibration run, so user choices on these
        /// controls do not survive either.
        /// </summary>
        private void InitializeCalibrationTabPage()
        {
            StartCalibrationButton.Enabled = true;
            StartCalibrationButton.Visible = true;
            StopCalibrationButton.Enabled = false;
            StopCalibrationButton.Visible = false;

            // Outside debug mode every channel is preselected; in debug mode the previous channel
            // selection stays as it was.
            if (TheConfigurationSettings.DebugMode == false)
            {
                CalibrationChannels.AllChecked = true;
            }

            // The fifty volt range button is hidden first and shown only for the two voltage
            // source models named here.
            CalibrationRanges.ShowFiftyVoltRangeButton = false;
            if (TheConfigurationSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF || TheConfigurationSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.ADR6161)
            {
                CalibrationRanges.ShowFiftyVoltRangeButton = true;
            }

            RebootAfterCalCheckBox.Checked = false;
            StopOnVerificationErrorCheckBox.Checked = false;
            StopOnCalibrationWarningCheckBox.Checked = false;

            PopulateLastCalibrationInfo();

            UpdateStatusLabel("Ready");
            grpChannels.Text = "C3 " + cboCalTarget.Text + " Channels";

            ushort outputTol, sourceTol;
            // Tolerance choice: Phoenix AM uses the general settings. Otherwise target index 0
            // uses the C3_MP settings, and any other index uses C3_VI on a Falcon connection or
            // the general settings on any other connection.
            if (m_eConnectionType == eConnectionType.CONNECTED_PHOENIX_AM)
            {
                grpChannels.Text = "AM Channels";
                outputTol = TheConfigurationSettings.CalibrationOutputVoltagePassFailTolerance;
                sourceTol = TheConfigurationSettings.CalibrationSourceVoltagePassFailTolerance;
            }
            else
            {
                grpChannels.Text = cboCalTarget.Text + " Channels";
                if (cboCalTarget.SelectedIndex == 0)
                {
                    outputTol = TheConfigurationSettings.CalibrationOutputVoltagePassFailToleranceC3_MP;
                    sourceTol = TheConfigurationSettings.CalibrationSourceVoltagePassFailToleranceC3_MP;
                }
                else
                {
                    if (m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                    {
                        outputTol = TheConfigurationSettings.CalibrationOutputVoltagePassFailToleranceC3_VI;
                        sourceTol = TheConfigurationSettings.CalibrationSourceVoltagePassFailToleranceC3_VI;
                    }
                    else
                    {
                        outputTol = TheConfigurationSettings.CalibrationOutputVoltagePassFailTolerance;
                        sourceTol = TheConfigurationSettings.CalibrationSourceVoltagePassFailTolerance;
                    }
                }
            }
            // Clamping to Maximum keeps a configured tolerance larger than the bar's range from
            // being rejected, since TrackBar throws when Value exceeds Maximum; a configured 12
            // with Maximum 9 puts the bar at 9.
            VoltageToleranceTrackBar.Value = Math.Min(VoltageToleranceTrackBar.Maximum, outputTol);
            SourceVoltageToleranceTrackBar.Value = Math.Min(SourceVoltageToleranceTrackBar.Maximum, sourceTol);
            // The same value is passed as bar value and as minimum, so the label at the current
            // position is shown bold.
            UpdateOutputVoltageToleranceTrackBarLabels(VoltageToleranceTrackBar.Value, VoltageToleranceTrackBar.Value);
            UpdateSourceVoltageToleranceTrackBarLabels(SourceVoltageToleranceTrackBar.Value, SourceVoltageToleranceTrackBar.Value);
        }

        /// <summary>
        /// Sets which calibration tab controls are enabled. Start's enabled state comes from
        /// bEnableStartButton, while Start and Stop swap visibility on bCalibrationIsRunning, so
        /// exactly one of them shows. bEnableTreeAndRadioButtons locks or unlocks every option
        /// control, the target combo included, which keeps the target from changing during a run.
        /// </summary>
        private void AdjustCalibrationTabPage(bool bEnableStartButton, bool bEnableTreeAndRadioButtons, bool bModifyCursor, bool bCalibrationIsRunning)
        {
            StartCalibrationButton.Enabled = bEnableStartButton;
            StartCalibrationButton.Visible = !bCalibrationIsRunning;
            StopCalibrationButton.Enabled = bCalibrationIsRunning;
            StopCalibrationButton.Visible = bCalibrationIsRunning;

            CalibrationChannels.Enabled = bEnableTreeAndRadioButtons;
            CalibrationRanges.Enabled = bEnableTreeAndRadioButtons;
            RebootAfterCalCheckBox.Enabled = bEnableTreeAndRadioButtons;

            StopOnVerificationErrorCheckBox.Enabled = bEnableTreeAndRadioButtons;
            StopOnCalibrationWarningCheckBox.Enabled = bEnableTreeAndRadioButtons;

            VerifyOnlyCheckBox.Enabled = bEnableTreeAndRadioButtons; 
            VerifyComponentTolerance.Enabled = bEnableTreeAndRadioButtons;

            CheckLinearization.Enabled = bEnableTreeAndRadioButtons;

            RebootButton.Enabled = bEnableTreeAndRadioButtons;

            lblCalTarget.Enabled = bEnableTreeAndRadioButtons;
            cboCalTarget.Enabled = bEnableTreeAndRadioButtons;
        }

        /// <summary>
        /// Switching the target changes the channel count in ProductionTest.number_of_channels and
        /// the target of both the channel and range selectors. It then passes the index to
        /// SetFalconOptions and reinitializes the tab, so the tolerance bars pick up the new
        /// target's settings. Index 0 is handled as MP and any other index as VI.
        /// </summary>
        private void cboCalTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AM2 uses 2 or 12 channels and the AM2 targets; every other connection type, Phoenix
            // AM included, goes to the second branch with 2 or 4 channels.
            if (m_eConnectionType == eConnectionType.CONNECTED_AM2)
            {
                if (cboCalTarget.SelectedIndex == 0)    
                {
                    ProductionTest.number_of_channels = 2;                                     
                    CalibrationChannels.CalTarget = eCalTarget.CALTARGET_AM2_MP;
                    CalibrationRanges.CalTarget = eCalTarget.CALTARGET_AM2_MP;
                }
                else
                {
                    // VI
                    ProductionTest.number_of_channels = 12;
                    CalibrationChannels.CalTarget = eCalTarget.CALTARGET_AM2_VI;
                    CalibrationRanges.CalTarget = eCalTarget.CALTARGET_AM2_VI;
                }
                // The filter type is the same in every branch; only the target index varies.
                TheProductionTest.SetFalconOptions(cboCalTarget.SelectedIndex, ProductionTest.eFilterType.FILTER_12D5KHZ);
                InitializeCalibrationTabPage();
            }   // End of logic for AM2
            else  // Falcon 
            {
                if (cboCalTarget.SelectedIndex == 0)    // MP
                {
                    ProductionTest.number_of_channels = 2;
                    CalibrationChannels.CalTarget = eCalTarget.CALTARGET_TD;
                    CalibrationRanges.CalTarget = eCalTarget.CALTARGET_TD;
                }
                else
                {
                    // VI
                    ProductionTest.number_of_channels = 4;
                    CalibrationChannels.CalTarget = eCalTarget.CALTARGET_VI;
                    CalibrationRanges.CalTarget = eCalTarget.CALTARGET_VI;
                }
                TheProductionTest.SetFalconOptions(cboCalTarget.SelectedIndex, ProductionTest.eFilterType.FILTER_12D5KHZ);
                InitializeCalibrationTabPage();
            }
        }

        // Enable the start button only while at least one channel is checked
        private void CalibrationChannels_AfterChecked(object sender, EventArgs e)
        {
            // The loop ORs all flags together; with no channels at all the result stays false and
            // Start is disabled.
            bool nextState = false;
            foreach (bool state in CalibrationChannels.ChannelsChecked)
            {
                if (state)
                    nextState = true;
            }
            // The options stay enabled and the tab is put in the not-running state, since the
            // channel tree is locked while a run is active.
            AdjustCalibrationTabPage(nextState, true, false, false);
        }

        #endregion

        #region Main Board Calibration Methods
        /// <summary>
        /// Reads the main DSP revision and accepts it when it is at least
        /// Calibration.MinimumCompatiblePhoenixRevison. Both failures, a revision that is too old
        /// and a failed read, show a message box before returning false, so callers only need to
        /// stop.
        /// </summary>
        private bool CheckBoardRevisionCompatibilityForCalibration()
        {
            bool Rtn = false;
            PHOENIX_REVISION Revision;
            int CurrentRev, MinRev;

            Revision = new PHOENIX_REVISION();
            if( BoardTestInterface.ReadMainDspRevision(out Revision) == true )
            {
                MinRev = ( Calibration.MinimumCompatiblePhoenixRevison.Major * 1000 ) + ( Calibration.MinimumCompatiblePhoenixRevison.Minor * 100 ) + 
                         ( Calibration.MinimumCompatiblePhoenixRevison.Build * 10 ) + ( Calibration.MinimumCompatiblePhoenixRevison.Development );
                CurrentRev = ( Revision.Major * 1000 ) + ( Revision.Minor * 100 ) + ( Revision.Build * 10 ) + ( Revision.Development );
                if( CurrentRev >= MinRev )
                {
                    Rtn = true;
                }
                else
                {
                    String ErrorMesg = String.Format("The Phoenix board revision {0}.{1}.{2}.{3} is not compatible for the minimum required revision {4}.{5}.{6}.{7}. Goodbye.", Revision.Major, Revision.Minor, Revision.Build, Revision.Development, Calibration.MinimumCompatiblePhoenixRevison.Major, Calibration.MinimumCompatiblePhoenixRevison.Minor, Calibration.MinimumCompatiblePhoenixRevison.Build, Calibration.MinimumCompatiblePhoenixRevison.Development);
                    MessageBox.Show(this, ErrorMesg, "Revision Compatibility", MessageBoxButtons.OK);
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to verify Phoenix board revision compatibility. Goodbye", "Revision Compatibility", MessageBoxButtons.OK);
            }

            return Rtn;
        }

        /// <summary>
        /// Builds a CALIBRATE_RUN_ARG from the tab's controls and starts
        /// CalibrationBackgroundWorker with it. It then locks the calibration, board test and board
        /// identity tabs until RunWorkerCompleted unlocks them.
        /// </summary>
        private void StartCalibrationBtn_Click(object sender, EventArgs e)
        {
            int iTolValue;
            double dTol;
            CALIBRATE_RUN_ARG Arg = new CALIBRATE_RUN_ARG();

            
            // On Phoenix AM the revision check runs before the identity refresh; either failure
            // ends the click without starting a run.
            if (m_eConnectionType == eConnectionType.CONNECTED_PHOENIX_AM)
            {
                if (CheckBoardRevisionCompatibilityForCalibration() == false)
                {
                    return;
                }
            }
            if (RefreshBoardIdentity() == false)
            {
                return;
            }
            // The serial number field must hold an unsigned integer here; Convert.ToUInt32 throws
            // FormatException or OverflowException otherwise, and an empty field throws as well.
            this.uiTestSerialNumber = Convert.ToUInt32(this.SerialNumber.Text);

            // The board type comes from the connection and the target index, and index 0 gives 10
            // on both Falcon and AM2. On Phoenix AM no branch runs, so uiBoardType keeps the value
            // the new CALIBRATE_RUN_ARG started with. The same value is later passed to
            // OpenCalibrationLogFile.
            if (m_eConnectionType == eConnectionType.CONNECTED_FALCON)
            {
                if (cboCalTarget.SelectedIndex == 0)
                {
                    Arg.uiBoardType = 10;
                }
                else
                {
                    Arg.uiBoardType = 20;
                }
            }
            else if (m_eConnectionType == eConnectionType.CONNECTED_AM2)
            {
                if (cboCalTarget.SelectedIndex == 0)
                {
                    Arg.uiBoardType = 10;
                }
                else
                {
                    Arg.uiBoardType = 30;
                }
            }
            // Every run started from this tab allows coefficients to be committed.
            Arg.bAllowCommitOfCoefficients = true;

            // One flag per channel is copied in order, checked or not, so a position in the list
            // matches a channel position.
            Arg.CalibrateThisChannelList = new ArrayList();
            foreach (bool CalChannel in this.CalibrationChannels.ChannelsChecked)
            {
                Arg.CalibrateThisChannelList.Add(CalChannel);
            }

            // The first checked option wins, in the order all, 1, 2, 5, 10; when none of those is
            // checked the fifty volt range is used.
            if (this.CalibrationRanges.AllRangesChecked == true)
            {
                Arg.CalibrateThisRange = eCAL_RANGE.ALL;
            }
            else if (this.CalibrationRanges.OneVoltRangeChecked == true)
            {
                Arg.CalibrateThisRange = eCAL_RANGE.ONE;
            }
            else if (this.CalibrationRanges.TwoVoltRangeChecked == true)
            {
                Arg.CalibrateThisRange = eCAL_RANGE.TWO;
            }
            else if (this.CalibrationRanges.FiveVoltRangeChecked == true)
            {
                Arg.CalibrateThisRange = eCAL_RANGE.FIVE;
            }
            else if (this.CalibrationRanges.TenVoltRangeChecked == true)
            {
                Arg.CalibrateThisRange = eCAL_RANGE.TEN;
            }
            else // 50 volt range
            {
                Arg.CalibrateThisRange = eCAL_RANGE.FIFTY;
            }

            // Bar positions 0, 1 and 2 map to 0.1, 0.2 and 0.5; from position 3 up the value is
            // the position minus 2, so 3 gives 1 and 7 gives 5.
            iTolValue = this.VoltageToleranceTrackBar.Value;
            switch (iTolValue)
            {
                case 0:
                    dTol = 0.1;
                    break;
                case 1:
                    dTol = 0.2;
                    break;
                case 2:
                    dTol = 0.5;
                    break;
                default:
                    dTol = Convert.ToDouble(this.VoltageToleranceTrackBar.Value - 2);
                    break;
            }
            // The mapped value is halved and divided by 100: position 4 gives 2, then 1, then
            // 0.01, and position 0 gives 0.0005.
            Arg.OutputVoltageVerificationTolerance = (dTol / 2.0) / 100.0;

            Arg.bReboot = this.RebootAfterCalCheckBox.Checked;
            Arg.bStopOnError = this.StopOnVerificationErrorCheckBox.Checked;
            Arg.bStopOnWarning = this.StopOnCalibrationWarningCheckBox.Checked;

            // Uses the same two-model condition as InitializeCalibrationTabPage, which shows the
            // fifty volt button.
            if (TheConfigurationSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF || TheConfigurationSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.ADR6161)
            {
                Arg.bAllowFiftyVoltRangeCalibration = true;
            }
            else
            {
                Arg.bAllowFiftyVoltRangeCalibration = false;
            }

            // The source tolerance grows in steps of 5 from 10, with the same halving and division
            // by 100: position 0 gives 10 and then 0.05, and position 2 gives 20 and then 0.1.
            dTol = 10 + (this.SourceVoltageToleranceTrackBar.Value * 5.0);
            Arg.SourceVoltageVerificationTolerance = (dTol / 2.0) / 100.0;

            // Both flags are set before RunWorkerAsync, because ReportProgress and CancelAsync
            // throw InvalidOperationException when their flag is false.
            CalibrationBackgroundWorker.WorkerSupportsCancellation = true;
            CalibrationBackgroundWorker.WorkerReportsProgress = true;
            Arg.bVerifyComponentTolerance = VerifyComponentTolerance.Checked;
            Arg.bVerifyOnly = VerifyOnlyCheckBox.Checked;
            Arg.bCheckLinearization = CheckLinearization.Checked;
            // RunWorkerAsync returns at once; the run happens in
            // CalibrationBackgroundWorker_DoWork on a pool thread while the lines below lock the
            // controls.
            CalibrationBackgroundWorker.RunWorkerAsync(Arg);
            AdjustCalibrationTabPage(false, false, true, true);

            AdjustBoardTestTabPage(false, false);
            AdjustBoardIdentityTabPage(false);
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending, and the run code must check it.
        /// RunWorkerCompleted still runs afterwards to restore the tab and close the logs.
        /// </summary>
        private void StopCalibrationButton_Click(object sender, EventArgs e)
        {
            CalibrationBackgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Caps the output tolerance bar at the configured pass/fail tolerance for the connection
        /// and target: Phoenix AM uses the general setting, target index 0 uses C3_MP, and any
        /// other index uses C3_VI. Dragging past the cap snaps the bar back to it, and the labels
        /// are left unchanged.
        /// </summary>
        private void VoltageToleranceTrackBar_Scroll(object sender, EventArgs e)
        {
            TrackBar trackBar = (TrackBar)sender;

            ushort residueMaxTolerance = 0;
            if (m_eConnectionType == eConnectionType.CONNECTED_PHOENIX_AM)
            {
                residueMaxTolerance = TheConfigurationSettings.CalibrationOutputVoltagePassFailTolerance;
            }
            else 
            {
                if (cboCalTarget.SelectedIndex == 0)
                {
                    residueMaxTolerance = TheConfigurationSettings.CalibrationOutputVoltagePassFailToleranceC3_MP;
                }
                else
                {
                    residueMaxTolerance = TheConfigurationSettings.CalibrationOutputVoltagePassFailToleranceC3_VI;
                }
            }
            if (trackBar.Value > residueMaxTolerance)
            {
                trackBar.Value = residueMaxTolerance;
            }
        }

        /// <summary>
        /// Restyles the source labels with the configured tolerance minus one shown bold, and shows
        /// an error icon to the right of the bar while the bar sits past that position. With a
        /// configured 4, positions 0 to 3 clear the error and 4 or more set it.
        /// </summary>
        private void SourceVoltageToleranceTrackBar_Scroll(object sender, EventArgs e)
        {
            TrackBar trackBar = (TrackBar)sender;
            UpdateSourceVoltageToleranceTrackBarLabels(trackBar.Value, TheConfigurationSettings.CalibrationSourceVoltagePassFailTolerance - 1);

            if (trackBar.Value > (TheConfigurationSettings.CalibrationSourceVoltagePassFailTolerance - 1))
            {
                this.MainErrorProvider.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
                this.MainErrorProvider.SetError((Control)sender, "The tolerance is set greater than the required minimum");
            }
            else
            {
                // An empty string clears the error icon for this control.
                this.MainErrorProvider.SetError((Control)sender, "");
            }
        }
        #endregion

        #region Digital Compensation methods
        /// <summary>
        /// Starts DigCalBackgroundWorker only after a successful identity refresh. It then hides
        /// Start, shows Stop and locks the compensation group and the other tabs until
        /// DigCalBackgroundWorker_RunWorkerCompleted restores them.
        /// </summary>
        private void StartDigCalButton_Click(object sender, EventArgs e)
        {
            DIGCAL_RUN_ARG Arg = new DIGCAL_RUN_ARG();

            if (RefreshBoardIdentity() == false)
            {
                return;
            }

            DigCalBackgroundWorker.WorkerSupportsCancellation = true;
            DigCalBackgroundWorker.WorkerReportsProgress = true;
            Arg.bReboot = this.RebootAfterDigCalCheckBox.Checked;

            DigCalBackgroundWorker.RunWorkerAsync(Arg);
            DigCompGroupBox.Enabled = false;
            StartDigCalButton.Visible = false;
            StopDigCalButton.Visible = true;

            AdjustBoardTestTabPage(false, false);
            AdjustBoardIdentityTabPage(false);
        }

        private void StopDigCalButton_Click(object sender, EventArgs e)
        {
            DigCalBackgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Follows the same flow as PopulateLastCalibrationInfo but reads the digital compensation
        /// info into the LastDigCal labels. It falls back to "Unknown" and "???" on a failed read
        /// or an out-of-range date.
        /// </summary>
        private void UpdateDigCalInfo()
        {
            CALIBRATION_INFO_DATA DigCalInfo;
            DigCalInfo = new CALIBRATION_INFO_DATA();

            if( DigitalCalInterface.ReadDigCalibrationInfo(out DigCalInfo) == true )
            {
                if( ValidateDate(DigCalInfo.CalibrationDate.Day, DigCalInfo.CalibrationDate.Month, DigCalInfo.CalibrationDate.Year) == true )
                {
                    DateTime DigCalDate = new DateTime(DigCalInfo.CalibrationDate.Year, DigCalInfo.CalibrationDate.Month, DigCalInfo.CalibrationDate.Day);
                    LastDigCalDate.Text = DigCalDate.ToLongDateString();
                    LastDigCalInitials.Text = String.Format("{0}{1}{2}", DigCalInfo.CalibratorInitials[0], DigCalInfo.CalibratorInitials[1], DigCalInfo.CalibratorInitials[2]);
                }
                else
                {
                    LastDigCalDate.Text = "Unknown";
                    LastDigCalInitials.Text = "???";
                }
            }
            else
            {
                LastDigCalDate.Text = "Unknown";
                LastDigCalInitials.Text = "???";
            }
        }

        /// <summary>
        /// Reads two eight-entry register blocks and reports both on one line. When either read
        /// returns zero or less, it reports TheProductionTest.LastParseErrorMessage instead. The
        /// same crc variable is passed by reference to both reads.
        /// </summary>
        private void ReadDigCalButton_Click(object sender, EventArgs e)
        {
            eREAD_REGISTER_COMMAND cmd = eREAD_REGISTER_COMMAND.READ_DIRECR;
            uint crc = 0;
            int[] reg1 = new int[8];
            // A positive return means success. The second register block is only read after the
            // first one is read successfully; either failure is reported.
            if( DigitalCalInterface.DigCalRegister(cmd, (float) 0, ref crc, ref reg1) > 0 )
            {
                int[] reg2 = new int[8];
                cmd = eREAD_REGISTER_COMMAND.READ_DIFECR;
                if( DigitalCalInterface.DigCalRegister(cmd, (float) 0, ref crc, ref reg2) > 0 )
                {
                    String strOut = String.Format( "DIREG: DIRECR[" );
                    foreach (int reg in reg1)
                    {
                        // Casting to uint keeps the hex text unsigned. "{0,4:X2}" pads each value
                        // to at least two hex digits, right-aligned in four characters, so 10
                        // prints as "  0A" and -1 prints as "FFFFFFFF".
                        uint ureg = (uint)reg;
                        strOut += String.Format("{0,4:X2}", ureg);
                    }
                    strOut += " ] DIFECR[";
                    foreach (int reg in reg2)
                    {
                        uint ureg = (uint)reg;
                        strOut += String.Format("{0,4:X2}", ureg);
                    }
                    strOut += " ]";
                    this.ReportProgressItem(strOut, "Reading", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
                }
                else
                {
                    this.ReportProgressItem(TheProductionTest.LastParseErrorMessage, "Error", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
                }
            }
            else
            {
                this.ReportProgressItem(TheProductionTest.LastParseErrorMessage, "Error", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }

        /// <summary>
        /// Sends the zero command with a value of 0. It reports "DICR: Zero" on a positive return
        /// and the last parse error otherwise; the register array it passes is not read afterwards.
        /// </summary>
        private void ZeroDigCalButton_Click(object sender, EventArgs e)
        {
            eREAD_REGISTER_COMMAND cmd = eREAD_REGISTER_COMMAND.ZERO_DICR;
            uint crc = 0;
            int[] reg = new int[8];
            if (DigitalCalInterface.DigCalRegister(cmd, (float)0, ref crc, ref reg) > 0)
            {
                this.ReportProgressItem("DICR: Zero", "Zero", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
            }
            else
            {
                this.ReportProgressItem(TheProductionTest.LastParseErrorMessage, "Error", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }
        #endregion

        #region Calibration BackgroundWorker methods
        /// <summary>
        /// Runs on the worker thread. All log files are opened with one shared timestamp, and the
        /// linearization log only when bCheckLinearization is set. Phoenix AM goes to RunPhoenix
        /// and every other connection, AM2 included, goes to RunFalcon; the returned value is cast
        /// to bool in RunWorkerCompleted.
        /// </summary>
        private void CalibrationBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Calibration Cal = new Calibration(this);
            CALIBRATE_RUN_ARG Arg = (CALIBRATE_RUN_ARG)e.Argument;
            DateTime DateTimeNow = DateTime.Now;

            OpenCalibrationLogFile(TheConfigurationSettings.LogFileDirectory, DateTimeNow, Arg.uiBoardType);
            OpenDiagnosticLogFile(TheConfigurationSettings.LogFileDirectory, DateTimeNow);
            OpenVerificationFile(TheConfigurationSettings.LogFileDirectory, DateTimeNow, Arg);
            if (Arg.bCheckLinearization)
            {
                OpenLinearizationLogFile(TheConfigurationSettings.LogFileDirectory, DateTimeNow);
            }

            if (m_eConnectionType == eConnectionType.CONNECTED_PHOENIX_AM)
            {
                e.Result = Cal.RunPhoenix( sender as BackgroundWorker, Arg);
            }
            else
            {
                e.Result = Cal.RunFalcon( sender as BackgroundWorker, Arg);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call made through ReportProgressItem. Each
        /// non-null, non-empty field goes to its own output: calibration text, status label,
        /// diagnostic file, verification file or linearization file. Empty fields are skipped and
        /// the percentage is not used.
        /// </summary>
        private void CalibrationBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PRODUCTION_TEST_PROG_STAT ProgressInfo = (PRODUCTION_TEST_PROG_STAT)e.UserState;
            if (ProgressInfo.strProgress != null && ProgressInfo.strProgress != String.Empty)
            {
                this.AddCalibrationString(ProgressInfo.strProgress, ProgressInfo.Level);
            }
            if (ProgressInfo.strStatus != null && ProgressInfo.strStatus != String.Empty)
            {
                this.UpdateStatusLabel(ProgressInfo.strStatus);
            }
            if (ProgressInfo.strDiagnostic != null && ProgressInfo.strDiagnostic != String.Empty)
            {
                this.WriteToDiagnosticLogFile(ProgressInfo.strDiagnostic);
            }
            if (ProgressInfo.strVerification != null && ProgressInfo.strVerification != String.Empty)
            {
                this.WriteToVerificationFile(ProgressInfo.strVerification);
            }
            if (ProgressInfo.strLinearization != null && ProgressInfo.strLinearization != String.Empty)
            {
                this.WriteToLinearizationLogFile(ProgressInfo.strLinearization);
            }
        }

        /// <summary>
        /// Finishes a calibration run on the UI thread: an optional disconnect after a reboot,
        /// closing every log, unlocking the tabs and resetting the calibration tab.
        /// </summary>
        private void CalibrationBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result rethrows when DoWork threw, so a run that threw counts as failed.
            bool Result = (e.Error == null) && (bool)e.Result;
            // The reboot checkbox is read here, before InitializeCalibrationTabPage below unchecks
            // it, and the reboot branch runs only after a successful run.
            if (Result == true && this.RebootAfterCalCheckBox.Checked == true)
            {
                this.ReportProgressItem(String.Format("Phoenix rebooted on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
                this.ReportProgressItem(String.Format("Please wait for Phoenix to reboot before proceeding..."), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.WARNING);
                this.DisconnectPhoenix(true);
                TheProductionTest.FlushARPCache(true);
            }

            this.CloseCalibrationLogFile();
            this.CloseDiagnosticLogFile();
            // The flag passed is the inverse of Result: true when the run failed or threw, false
            // on success.
            this.CloseVerificationFile((Result == true) ? (false) : (true));
            this.CloseLinearizationFile();


            this.AdjustCalibrationTabPage(true, true, true, false);
            this.AdjustBoardTestTabPage(true, false);
            this.AdjustBoardIdentityTabPage(true);

            // Runs last, so the tab ends up idle with fresh last-calibration info and default
            // options.
            InitializeCalibrationTabPage();
        }

        /// <summary>
        /// Sends progress text only, with no status, at INFORMATIONAL level and a percentage of -1.
        /// </summary>
        public void ReportProgressItem(String strProgress)
        {
            this.ReportProgressItem(strProgress, String.Empty, String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL, null);
        }

        /// <summary>
        /// Sends progress text and status at INFORMATIONAL level.
        /// </summary>
        public void ReportProgressItem(String strProgress, String strStatus)
        {
            this.ReportProgressItem(strProgress, strStatus, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
        }

        /// <summary>
        /// Sends progress text, status and level; the diagnostic, verification and linearization
        /// fields stay empty.
        /// </summary>
        public void ReportProgressItem(String strProgress, String strStatus, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            this.ReportProgressItem(strProgress, strStatus, String.Empty, String.Empty, String.Empty, -1, Level, null);
        }

        // There are up to three backgroundworkers that could be running:
        // Channel Calibration, Artifact Verification, or Digital Compensation
        public void ReportProgressItem( String strProgress, String strStatus, String strDiagnostic, String strVerify, String strLinearization, int PercentProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level, Object OptArgs)
        {
            // While the calibration or board test worker is busy, every field is packed into a
            // PRODUCTION_TEST_PROG_STAT and passed to that worker's ReportProgress. ReportProgress
            // raises the worker's ProgressChanged handler on the UI thread. When both workers are
            // busy, the calibration worker gets the report.
            if (this.CalibrationBackgroundWorker.IsBusy == true || this.BoardTestBackgroundWorker.IsBusy == true)
            {
                PRODUCTION_TEST_PROG_STAT PgressInfo = new PRODUCTION_TEST_PROG_STAT();
                PgressInfo.strProgress = strProgress;
                PgressInfo.strStatus = strStatus;
                PgressInfo.strDiagnostic = strDiagnostic;
                PgressInfo.strVerification = strVerify;
                PgressInfo.strLinearization = strLinearization;
                PgressInfo.Level = Level;
                PgressInfo.OptArgs = OptArgs;

                if (this.CalibrationBackgroundWorker.IsBusy == true)
                {
                    this.CalibrationBackgroundWorker.ReportProgress(PercentProgress, PgressInfo);
                }
                else if (this.BoardTestBackgroundWorker.IsBusy == true)
                {
                    this.BoardTestBackgroundWorker.ReportProgress(PercentProgress, PgressInfo);
                }
            }
            else if (this.InvokeRequired)
            {
                // The digital compensation worker reports here; its text is written on the UI thread.
                this.Invoke(new Action(() => this.ReportProgressItem(strProgress, strStatus, strDiagnostic, strVerify, strLinearization, PercentProgress, Level, OptArgs)));
            }
            else
            {
                // With neither worker busy and the call on the UI thread, each non-empty field is
                // written at once, and progress text goes to AddProgressString rather than
                // AddCalibrationString. Calls from the completion handlers land here, because a
                // worker no longer reports busy when its RunWorkerCompleted runs.
                if (strProgress != String.Empty)
                {
                    this.AddProgressString(strProgress, Level);
                }
                if (strStatus != String.Empty)
                {
                    this.UpdateStatusLabel(strStatus);
                }
                if (strDiagnostic != String.Empty)
                {
                    this.WriteToDiagnosticLogFile(strDiagnostic);
                }
                if (strVerify != String.Empty)
                {
                    this.WriteToVerificationFile(strVerify);
                }
                if (strLinearization != String.Empty)
                {
                    this.WriteToLinearizationLogFile(strLinearization);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It opens the calibration and diagnostic logs with a shared
        /// timestamp, then calls RunPhoenix for Phoenix AM and RunFalcon for any other connection.
        /// The result is read as bool in DigCalBackgroundWorker_RunWorkerCompleted.
        /// </summary>
        private void DigCalBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DigitalCalibration Digcal = new DigitalCalibration(this);
            DIGCAL_RUN_ARG Arg = (DIGCAL_RUN_ARG)e.Argument;
            DateTime DateNow = DateTime.Now;

            // Digital compensation passes board type 0 when opening the calibration log. Both logs
            // are closed when the run completes.
            OpenCalibrationLogFile(TheConfigurationSettings.LogFileDirectory, DateNow, 0);
            OpenDiagnosticLogFile(TheConfigurationSettings.LogFileDirectory, DateNow);

            if (m_eConnectionType == eConnectionType.CONNECTED_PHOENIX_AM)
            {
                e.Result = Digcal.RunPhoenix(sender as BackgroundWorker, Arg);
            }
            else
            {
                e.Result = Digcal.RunFalcon(sender as BackgroundWorker, Arg);
            }
        }

        /// <summary>
        /// Restores the compensation controls first, then handles the result, closes the two logs
        /// opened in DoWork and unlocks the other tabs. A failed or throwing run skips both the
        /// reboot handling and the info refresh.
        /// </summary>
        private void DigCalBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.StartDigCalButton.Visible = true;
            this.StopDigCalButton.Visible = false;
            this.DigCompGroupBox.Enabled = true;

            // The stored compensation info is only refreshed when no reboot follows, because a
            // rebooting board cannot be read. Result rethrows when DoWork threw.
            if (e.Error == null && (bool)e.Result == true)
            {
                if (this.RebootAfterDigCalCheckBox.Checked == true)
                {
                    this.ReportProgressItem(String.Format("Phoenix rebooted successfully on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
                    this.ReportProgressItem(String.Format("Please wait for Phoenix to reboot before proceeding..."), "Ready", e_OUTPUT_HIGHLIGHT_LEVEL.WARNING);
                    this.DisconnectPhoenix(true);
                    TheProductionTest.FlushARPCache(true);
                }
                else
                {
                    UpdateDigCalInfo();
                }
            }

            this.CloseCalibrationLogFile();
            this.CloseDiagnosticLogFile();

            this.AdjustBoardTestTabPage(true, true);         
            this.AdjustBoardIdentityTabPage(true);
        }
        #endregion
        #region Board Identity Tab Methods
        // Enables or disables ability to set most fields in the tab, effectively switchable between read-only or read-write modes.
        private void AdjustBoardIdentityTabPage(bool bEnabled)
        {
            MACAddress.Enabled = bEnabled;
            ProductionDate.Enabled = bEnabled;
            SerialNumber.Enabled = bEnabled;
            FlashBoardIdentityButton.Enabled = bEnabled;
            RebootAfterBoardIdentityFlashCheckBox.Enabled = bEnabled;
            AllAccessRadioButton.Enabled = bEnabled;
            SlaveOnlyAccessRadioButton.Enabled = bEnabled;
            EngineeringChangeOrder.Enabled = bEnabled;
            ProductModificationNumber.Enabled = bEnabled;
        }

        /// <summary>
        /// Accepts a day from 1 to 31, a month from 1 to 12 and a year from 1 to 9999, the
        /// component ranges of DateTime.MinValue and DateTime.MaxValue. A day of 0 or a month of 13
        /// returns false.
        /// </summary>
        private bool ValidateDate(int Day, int Month, int Year)
        {
            bool Rtn = true;

            if( Day < DateTime.MinValue.Day || Day > DateTime.MaxValue.Day ||
                Month < DateTime.MinValue.Month || Month > DateTime.MaxValue.Month ||
                Year < DateTime.MinValue.Year || Year > DateTime.MaxValue.Year )
            {
                Rtn = false;
            }

            return Rtn;
        }

        /// <summary>
        /// The identity counts as valid when its production date passes ValidateDate. No other
        /// field is checked, and the ref argument is only read.
        /// </summary>
        private bool ValidateBoardIdentityData(ref BOARD_IDENTITY_DATA BoardIdentity)
        {
            return ValidateDate(BoardIdentity.ProductionDate.Day, BoardIdentity.ProductionDate.Month, BoardIdentity.ProductionDate.Year) ;
        }

        /// <summary>
        /// Refreshes the identity data and puts the tab in its unedited state: Flash and the reboot
        /// option are disabled and the reboot box is unchecked, even when the refresh fails. It
        /// returns the refresh result, and a failure is also written to the progress output.
        /// </summary>
        private bool InitializeBoardIdentityTabPage()
        {
            bool bRet = this.RefreshBoardIdentity();
            if (!bRet)
            {
                this.AddProgressString(String.Format("Failed to get board identity data on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
            }
            this.FlashBoardIdentityButton.Enabled = false;
            this.RebootAfterBoardIdentityFlashCheckBox.Checked = false;
            this.RebootAfterBoardIdentityFlashCheckBox.Enabled = false;
            return bRet;
        }

        /// <summary>
        /// Any edit to the identity fields enables Flash and the reboot option, which
        /// InitializeBoardIdentityTabPage disables, so flashing needs a change after each load.
        /// </summary>
        private void BoardInformation_Changed(object sender, EventArgs e)
        {
            this.FlashBoardIdentityButton.Enabled = true;
            this.RebootAfterBoardIdentityFlashCheckBox.Enabled = true;
        }

        /// <summary>
        /// Returns true when any saved entry in m_MACList has the same byte as mac at every
        /// position of mac. An empty list returns false, and an empty mac matches the first entry.
        /// Each entry must be at least as long as mac.
        /// </summary>
        private bool IsMACUsed(byte[] mac)
        {
            foreach (MACAddressSave item in m_MACList)
            {
                byte[] mac_list = item.mac;
                int index = 0;
                bool match = true;
                foreach (byte bytemac in mac)
                {
                    if (bytemac != mac_list[index++])
                    {
                        match = false;
                    }
                }
                if (match == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes identity data through BoardIdentityInterface.SaveBoardIdentity, using the reboot
        /// checkbox's current state. The result is stored in m_bFlashIdentifyRet rather than
        /// returned, so a caller reads that field after this method has finished.
        /// </summary>
        private void FlashMainBoardIdentify(object boardIdentity)
        {
            BOARD_IDENTITY_DATA boardIdentityData = (BOARD_IDENTITY_DATA)boardIdentity;
            m_bFlashIdentifyRet = BoardIdentityInterface.SaveBoardIdentity(boardIdentityData, this.RebootAfterBoardIdentityFlashCheckBox.Checked);
        }

        /// <summary>
        /// Waits 8 seconds, then pings the given address up to 30 times with a 1000 ms timeout
        /// each, stopping at the first successful reply. It returns the same way whether or not the
        /// board answered, so the caller learns only that the wait has ended.
        /// </summary>
        private void WaitForRebootThread(object ipaddr)
        {
            string pingIP = (string)ipaddr;
            int rebootDelayTimePh1 = 8000;  // 8 seconds            
            int tryCount = 30;

            System.Threading.Thread.Sleep(rebootDelayTimePh1);

            using Ping pingSender = new Ping();

            // The post-decrement lets the body run 30 times unless a successful reply ends the
            // loop first.
            while (tryCount-- > 0)
            {
                // Ping.Send throws PingException when the host cannot be resolved or the network
                // is unreachable, rather than returning a failed status; that try waits and counts
                // as unanswered.
                try
                {
                    PingReply reply = pingSender.Send(pingIP, 1000);
                    // Other statuses, such as a timeout, go straight to the next try without the
                    // extra one-second sleep that the exception path takes.
                    if (reply.Status == IPStatus.Success)
                    {
                        break;
                    }
                }
                catch (PingException)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        #endregion

        #endregion
    }
}
