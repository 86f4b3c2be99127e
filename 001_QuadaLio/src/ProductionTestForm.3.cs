/*
 * Runs the test application and, in this part of the form, manages its log files, its device
 * connection and the end of background board tests. Main allows one instance through a named mutex
 * and reruns the form after an unhandled exception. Load opens the progress log and reads the MAC
 * address list. Connect calls FindDevice, which sets m_eConnectionType; that value later picks
 * file prefixes, the log header, which tabs are shown and the coefficient grid. Each log writer is
 * null-checked on every write, so a file that failed to open is skipped without an error.
 */
namespace QuadaLio
{
    using IPAddressControlLib;
    using MACAddressControlLib;
    using ProductionTestControlsLib;
    using System;
    using System.ComponentModel;		// used for BackgroundWorker
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows.Forms;
    using System.Collections;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Reflection;
    using System.Collections.Generic;

    public partial class ProductionTestForm : Form
    {
        /// <summary>
        /// Entry point. The mutex lives in a static field, so it stays referenced until the process
        /// ends. Because of that, a second launch finds the name already created and exits after
        /// its message box.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            bool NewMutexCreated;
            // initiallyOwned is false: the name alone marks a running instance, and
            // NewMutexCreated reports whether this call made it.
            m_OnceInstanceMutex = new Mutex(false, "ProductionTest-deadbeef", out NewMutexCreated);

            if (!NewMutexCreated)
            {
                MessageBox.Show("Another instance of this appplication is already running!", "Epic Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool restartApp = true;
            // restartApp is cleared before each run, so a normal close ends the loop. An exception
            // that escapes Application.Run sets it again, and a brand new form is built after the
            // message box.
            while (restartApp)
            {
                try
                {
                    restartApp = false;
                    Application.Run(new ProductionTestForm());
                }
                catch (Exception e)
                {
                    restartApp = true;
                    MessageBox.Show("Unhandled Exception " + e.Message);
                }
            }
        }

        private void ProductionTestForm_Load(object sender, EventArgs e)
        {
            // OutputListBoxLineBrush must exist before anything is written to the output list, so
            // it is set up first. The progress log path is LogFileDirectory\LogFileName, and
            // AppendLogFile picks append or overwrite.
            OutputListBoxLineBrush = new ArrayList();
            OpenProgressLogFile(String.Format("{0}\\{1}", TheConfigurationSettings.LogFileDirectory, TheConfigurationSettings.LogFileName), TheConfigurationSettings.AppendLogFile);

            // Load a list of MAC Addresses to assign
            try
            {
                // FileMode.Open throws when macaddr.dat is absent. That lands in the outer catch,
                // which shows the error and reveals btnCreateBinary.
                Stream stream = new FileStream("macaddr.dat", FileMode.Open);
                try
                {
                    BinaryFormatter bformatter = new BinaryFormatter();
                    // A failed deserialize is printed to the console and rethrown to the same
                    // outer handler. A list of the wrong type fails the cast and also reaches that
                    // handler. In both cases m_MACList keeps whatever it held before.
                    m_MACList = (List<MACAddressSave>)bformatter.Deserialize(stream);
                }
                catch (SerializationException SE)
                {
                    Console.WriteLine("Failed to deserialize. Error: " + SE.Message);
                    throw;
                }
                finally
                {
                    // Runs on success and on failure, so the file handle is released before the
                    // outer catch shows its message box.
                    stream.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error Openning macaddr.dat");
                btnCreateBinary.Visible = true;
            }
        }

        /// <summary>
        /// FormClosed runs after FormClosing has already disconnected the device. Only the progress
        /// log and the settings remain to be closed and saved.
        /// </summary>
        private void ProductionTestForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseProgressLogFile();
            TheConfigurationSettings.SaveCurrentSettings();
        }

        private void ProductionTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The visible Disconnect button serves as the "connected" flag: Connect shows it and
            // DisconnectPhoenix hides it again.
            if (ProductionTestToolStrip.Items["DisconnectButton"].Visible)
            {
                DisconnectPhoenix();
            }
        }

        /// <summary>
        /// Any failure leaves ProgressLogFile as it was, null if it was never opened, and
        /// WriteToProgressLogFile then skips every entry. bAppend false truncates an existing file.
        /// </summary>
        public void OpenProgressLogFile(string LogFileName, bool bAppend)
        {
            try
            {
                ProgressLogFile = new StreamWriter(LogFileName, bAppend);
                ProgressLogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
                ProgressLogFile.WriteLine(String.Format("Log session started on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                ProgressLogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
            }
            catch (Exception)
            {

            }
        }

        public void CloseProgressLogFile()
        {
            if (ProgressLogFile != null)
            {
                ProgressLogFile.Close();
            }
        }

        /// <summary>
        /// Flushing after every line keeps the log complete up to the last entry, even if the
        /// process dies mid-test.
        /// </summary>
        private void WriteToProgressLogFile(string strEntry)
        {
            if (ProgressLogFile != null)
            {
                ProgressLogFile.WriteLine(strEntry);
                ProgressLogFile.Flush();
            }
        }

        /// <summary>
        /// Builds a sortable timestamp for file names. The year is padded to four digits and every
        /// other part to two, so month 3 and minute 7 become 03 and 07. Hyphens are used instead of
        /// colons because Windows file names cannot contain colons.
        /// </summary>
        private string GetDateForFile(DateTime dt)
        {
            return (string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}-{4:d2}-{5:d2}",
                            dt.Year,
                            dt.Month,
                            dt.Day,
                            dt.TimeOfDay.Hours,
                            dt.TimeOfDay.Minutes,
                            dt.TimeOfDay.Seconds));
        }

        public string GetLogFile(string strBaseFileName)
        {
            // generate a date
            DateTime dt = DateTime.Now;
            // create the sub directory
            string FullName = String.Format("{0}\\{1}", TheConfigurationSettings.LogFileDirectory, strTestFileFolder);
            DirectoryInfo info = new DirectoryInfo(String.Format(FullName));
            if (!info.Exists)
            {
                info.Create();
            }
            // ok, return the filename
            return (string.Format("{0}\\{1}@{2}.csv", FullName, strBaseFileName, GetDateForFile(dt)));
        }

        public void OpenVerificationFile(string LogFileDirectory, DateTime dt, CALIBRATE_RUN_ARG arg)
        {
            // The folder is created before the try block, so a path error here propagates. Only a
            // failure to open the writer is absorbed below.
            DirectoryInfo info = new DirectoryInfo(string.Format("{0}\\{1}", LogFileDirectory, strTestFileFolder));
            if (!info.Exists)
            {
                info.Create();
            }
            try
            {
                string prefix = "verify";
                // Only an AM2 connection splits the name by board type: 0x0A gives aux-verify and
                // 0x1E gives main-verify. Any other board type, or any other connection type,
                // keeps plain verify.
                if (m_eConnectionType == eConnectionType.CONNECTED_AM2)
                {
                    switch(arg.uiBoardType)
                    {
                        case 0x0A:
                            prefix = "aux-verify";
                            break;
                        case 0x1E:
                            prefix = "main-verify";
                            break;
                    }
                }
                m_strVerificationFile = string.Format("{0}\\{1}@{2}.csv", info.FullName, prefix, GetDateForFile(dt));
                VerificationFile = new StreamWriter(m_strVerificationFile);
            }
            catch (Exception)
            {
                // A failed open leaves VerificationFile null. The header is skipped, later writes
                // do nothing, and CloseVerificationFile returns at once.
                VerificationFile = null;
                return;
            }

            VerificationFile.WriteLine(string.Format("Verification Summary File {0}", DateTime.Now));
            // The 0000000000 format pads the serial to ten digits, so 42 is written as 0000000042.
            // P2 writes the tolerance as a percentage: 0.005 prints as 0.50 % (spacing depends on
            // the culture).
            VerificationFile.WriteLine(string.Format("Serial Number {0:0000000000}", uiTestSerialNumber));
            VerificationFile.WriteLine(string.Format("MAC Address {0}", MACAddress.MACAddressFormated));
            VerificationFile.WriteLine(string.Format("FSE Tolerance = +-{0:P2}", arg.OutputVoltageVerificationTolerance));

            string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            VerificationFile.WriteLine(String.Format("Phoenix Production Test Version {0}", strVersion));
            VerificationFile.WriteLine("");

            // Rows added later through AddVerificationString must follow this column order.
            VerificationFile.WriteLine(string.Format("Channel,Range,Status,MaxFSE,Target,Actual,Slope,Offset"));
        }

        /// <summary>
        /// Appends the notes and an error line when bFail is set, then closes the file. Outside
        /// DebugMode it offers to open the saved file with the desktop's default handler.
        /// </summary>
        public void CloseVerificationFile(bool bFail)
        {
            // No file was made when it could not be created.
            if (VerificationFile == null)
            {
                return;
            }
            VerificationFile.WriteLine(string.Format("Notes:"));
            VerificationFile.WriteLine(string.Format("FSE = Full scale error"));
            VerificationFile.WriteLine(string.Format("MaxFSE = Full scale error of measured point with highest percentage for the range"));

            if (bFail)
            {
                VerificationFile.WriteLine(string.Format("ERROR DETECTED DURING CALIBRATION!"));
            }
            VerificationFile.Close();
            if (!TheConfigurationSettings.DebugMode)
            {
                DialogResult result;
                result = MessageBox.Show(this, "Verification file saved, would you like to view the file?", "View Verification File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    PhoenixTestControl.OpenWithDesktop(m_strVerificationFile, null);
                }
            }
        }

        private void WriteToVerificationFile(string strEntry)
        {
            if (VerificationFile != null)
            {
                VerificationFile.WriteLine(strEntry);
                VerificationFile.Flush();
            }
        }

        public string GetLogHeader()
        {
            // The MAC and the ten-digit serial come from the form's current fields, so these must
            // be filled in before a log is opened. The embedded newlines make this one entry span
            // several lines.
            string strLogHeader = string.Format("Board MAC Address {0} Serial Number {1:0000000000} Production Date {2}\n", MACAddress.MACAddressFormated, uiTestSerialNumber, ProductionDate.Value);
            // AM2 and FALCON connections carry a second MAC address, written on its own indented
            // line.
            if (m_eConnectionType == eConnectionType.CONNECTED_AM2 ||
                m_eConnectionType == eConnectionType.CONNECTED_FALCON)
            {
                strLogHeader += String.Format("                  {0}\n", MACAddress2.MACAddressFormated);
            }
            string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            strLogHeader += string.Format("Phoenix Production Test Version {0}", strVersion);
            return strLogHeader;
        }

        /// <summary>
        /// Follows the same steps as the verification file, with no board-type prefix. The header
        /// is framed by two rows of asterisks.
        /// </summary>
        public void OpenLinearizationLogFile(string LogFileDirectory, DateTime dt)
        {
            DirectoryInfo info = new DirectoryInfo(string.Format("{0}\\{1}", LogFileDirectory, strTestFileFolder));
            if (!info.Exists)
            {
                info.Create();
            }
            try
            {
                string strFileName = string.Format("{0}\\linearization@{1}.log", info.FullName, GetDateForFile(dt));
                LinearizationLogFile = new StreamWriter(strFileName);
            }
            catch (Exception)
            {
                LinearizationLogFile = null;
                return;
            }
            WriteToLinearizationLogFile("**************************************************************************************************************");
            WriteToLinearizationLogFile(GetLogHeader());
            WriteToLinearizationLogFile("**************************************************************************************************************");
        }

        public void OpenCalibrationLogFile(string LogFileDirectory, DateTime dt, uint uiBoardType)
        {
            DirectoryInfo info = new DirectoryInfo(string.Format("{0}\\{1}", LogFileDirectory, strTestFileFolder));
            if (!info.Exists)
            {
                info.Create();
            }
            try
            {
                string prefix = "calibration";
                // The board type comes from the caller here rather than from a run argument. The
                // 0x0A and 0x1E mapping matches the one for verification files.
                if (m_eConnectionType == eConnectionType.CONNECTED_AM2)
                {
                    switch(uiBoardType)
                    {
                        case 0x0A:
                            prefix = "aux-calibration";
                            break;
                        case 0x1E:
                            prefix = "main-calibration";
                            break;
                    }
                }
                string strFileName = string.Format("{0}\\{1}@{2}.log", info.FullName, prefix, GetDateForFile(dt));
                CalibrationLogFile = new StreamWriter(strFileName);
            }
            catch (Exception)
            {
                CalibrationLogFile = null;
                return;
            }
            WriteToCalibrationLogFile("**************************************************************************************************************", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
            WriteToCalibrationLogFile(GetLogHeader(), e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
            WriteToCalibrationLogFile("**************************************************************************************************************", e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL);
        }

        public void CloseCalibrationLogFile()
        {
            if (CalibrationLogFile != null)
            {
                CalibrationLogFile.Close();
            }
        }

        /// <summary>
        /// Marks each line by severity: ERROR gets [-], WARN gets [~], and every other level,
        /// including NORMAL and INFORMATIONAL, gets [*].
        /// </summary>
        public void WriteToCalibrationLogFile(string strEntry, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            if (CalibrationLogFile != null)
            {
                string strPrefix;

                if (Level == e_OUTPUT_HIGHLIGHT_LEVEL.ERROR)
                {
                    strPrefix = String.Format("[-] {0}", strEntry);
                }
                else if (Level == e_OUTPUT_HIGHLIGHT_LEVEL.WARN)
                {
                    strPrefix = String.Format("[~] {0}", strEntry);
                }
                else
                {
                    strPrefix = String.Format("[*] {0}", strEntry);
                }

                CalibrationLogFile.WriteLine(strPrefix);
                CalibrationLogFile.Flush();
            }
        }

        /// <summary>
        /// Only the program version is written as a header. Later entries come through
        /// WriteToDiagnosticLogFile.
        /// </summary>
        public void OpenDiagnosticLogFile(string LogFileDirectory,DateTime dt)
        {
            DirectoryInfo info = new DirectoryInfo(string.Format("{0}\\{1}", LogFileDirectory, strTestFileFolder));
            if (!info.Exists)
            {
                info.Create();
            }
            try
            {
                DiagnosticLogFile = new StreamWriter(string.Format("{0}\\diagnostic@{1}.log", info.FullName, GetDateForFile(dt)));
            }
            catch (Exception)
            {
                DiagnosticLogFile = null;
                return;
            }
            string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            WriteToDiagnosticLogFile(String.Format("Phoenix Production Test Version {0}", strVersion));
        }

        public void CloseDiagnosticLogFile()
        {
            if (DiagnosticLogFile != null)
            {
                DiagnosticLogFile.Close();
            }
        }

        public void CloseLinearizationFile()
        {
            if (LinearizationLogFile != null)
            {
                LinearizationLogFile.Close();
            }
        }

        public void WriteToDiagnosticLogFile(string strEntry)
        {
            if (DiagnosticLogFile != null)
            {
                DiagnosticLogFile.WriteLine(strEntry);
                DiagnosticLogFile.Flush();
            }
        }

        public void WriteToLinearizationLogFile(string strEntry)
        {
            if (LinearizationLogFile != null)
            {
                LinearizationLogFile.WriteLine(strEntry);
                LinearizationLogFile.Flush();
            }
        }

        private void ViewLogFilesButton_Click(object sender, EventArgs e)
        {
            ViewLogFileForm VLFF;
            // ConfigurationButton is enabled only while disconnected. In that case the viewer
            // opens with no folder; when connected it opens on the current test folder.
            if (ConfigurationButton.Enabled)
            {
                VLFF = new ViewLogFileForm(ref TheConfigurationSettings, null);
            }
            else
            {
                DirectoryInfo info = new DirectoryInfo(string.Format("{0}\\{1}", TheConfigurationSettings.LogFileDirectory, strTestFileFolder));
                // Holding Shift while clicking opens the test folder in Explorer instead of the
                // viewer.
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    PhoenixTestControl.OpenWithDesktop(info.FullName, "explorer");
                    return;
                }
                else
                {
                    VLFF = new ViewLogFileForm(ref TheConfigurationSettings, info.FullName);
                }
            }
            VLFF.Show();
        }

        // Extended error processing below
        public void ShowExtendedError(string s)
        {
            // Reads key extended_error_txt from section ERROR#s in errors.txt, with an empty
            // default. A code with no entry therefore adds nothing to the output.
            Ini errIni = new Ini();
            string section = "ERROR#" + s;
            String msg = errIni.GetIniFileString("errors.txt", section, "extended_error_txt", "");
            if (msg.Length > 0)
            {
                AddProgressString(msg, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }

        public void AddProgressString(String strProgress)
        {
            AddProgressString(strProgress, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
        }

        /// <summary>
        /// Each progress line goes both to the on-screen list and to the progress log file.
        /// </summary>
        public void AddProgressString(String strProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            OutputListBoxControl.AddItem(strProgress, Level);
            WriteToProgressLogFile(strProgress);
        }

        /// <summary>
        /// Calibration lines go to the list and the calibration log, not to the progress log.
        /// </summary>
        public void AddCalibrationString(String strEntry, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            OutputListBoxControl.AddItem(strEntry, Level);
            WriteToCalibrationLogFile(strEntry, Level);
        }

        /// <summary>
        /// Verification rows go only to the CSV file, never to the on-screen list.
        /// </summary>
        public void AddVerificationString(String strEntry)
        {
            WriteToVerificationFile(strEntry);
        }

        public void UpdateStatusLabel(String strStatus)
        {
            ProductionTestStatusLabel.Text = strStatus;
        }

        /// <summary>
        /// A value of -1 hides the bar and its label. Any other value is assigned to
        /// ProgressBar.Value, so it must lie between the bar's Minimum and Maximum or the setter
        /// throws.
        /// </summary>
        public void UpdateProgressBar(int ProgressPercentage)
        {
            if (ProgressPercentage == -1)
            {
                ProductionTestProgressBar.Visible = false;
                ProductionTestProgressStatusLabel.Visible = false;
            }
            else
            {
                ProductionTestProgressBar.Visible = true;
                ProductionTestProgressStatusLabel.Visible = true;
                ProductionTestProgressBar.Value = ProgressPercentage;
                ProductionTestProgressStatusLabel.Text = String.Format("{0}% done", ProgressPercentage);
            }
        }

        private void ConfigurationButton_Click(object sender, EventArgs e)
        {
            ConfigurationForm ConfigForm = new ConfigurationForm(this, ref TheProductionTest, ref TheConfigurationSettings);
            ConfigForm.Show(this);
        }

        private void AccessKeyButton_Click(object sender, EventArgs e)
        {
            // Keeps one key generator window: an open one is brought to the front instead of
            // creating another.
            foreach (Form frm in Application.OpenForms)
            {
                if (frm is BoardAccessKeyGeneratorForm)
                {
                    frm.BringToFront();
                    return;
                }
            }
            BoardAccessKeyGeneratorForm KeyGenForm = new BoardAccessKeyGeneratorForm(this, ref TheConfigurationSettings);
            KeyGenForm.Show(this);
        }

        private void RebootButton_Click(object sender, EventArgs e)
        {
            DialogResult result;
            // The calibration worker is checked first, so when both workers are busy the
            // calibration warning is the one shown.
            if (CalibrationBackgroundWorker.IsBusy)
            {
                result = MessageBox.Show(this, "A calibration is currently active. Are you sure you want to reboot?", "Are you sure you want to reboot?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else if (BoardTestBackgroundWorker.IsBusy)
            {
                result = MessageBox.Show(this, "A board test is currently active. Are you sure you want to reboot?", "Are you sure you want to reboot?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show(this, "Confirm you wish to reboot Phoenix", "Reboot Phoenix", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (result == DialogResult.Yes)
            {
                // After a successful reboot the form disconnects with bReboot true, so it sends no
                // ADC deselect to a board that is restarting. It then flushes the ARP cache. A
                // failed reboot only logs an error and stays connected.
                if (BoardTestInterface.RebootPhoenix())
                {
                    ReportProgressItem(String.Format("Phoenix rebooted successfully on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL, null);
                    ReportProgressItem(String.Format("Please wait for Phoenix to reboot before proceeding..."), "Ready", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.WARN, null);
                    DisconnectPhoenix(true);
                    TheProductionTest.FlushARPCache(true);
                }
                else
                {
                    ReportProgressItem(String.Format("Phoenix reboot failed on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Failed", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR, null);
                }
            }
        }

        /// <summary>
        /// Identifies the board and sets up the UI for it. The first connect attempt must succeed,
        /// or the method returns false with CONNECTED_NONE. If IsConnected then holds, the board is
        /// treated as CONNECTED_PHOENIX_AM. Otherwise a second connect is tried; an answer to the
        /// expansion identity query picks CONNECTED_AM2, and no answer picks CONNECTED_FALCON.
        /// </summary>
        private bool FindDevice()
        {
            bool bRetVal = false;
            m_eConnectionType = eConnectionType.CONNECTED_NONE;

            // See if this is a direct Phoenix board design
            bRetVal = TheProductionTest.ConnectToPhoenixDevice(TheConfigurationSettings.EthernetIPAddress,
                                                            TheConfigurationSettings.EthernetPort,
                                                            TheConfigurationSettings.SocketSendTimeOutMs,
                                                            TheConfigurationSettings.SocketRecieveTimeOutMs,
                                                            false); // non-quiet mode
            // The first attempt runs in non-quiet mode. Quiet mode is then turned on for the
            // probes that follow, and only the PHOENIX_AM branch turns it off again.
            TheProductionTest.PhoenixDeviceQuiet = true; // now set it into quiet mode
            if (bRetVal)
            {
                // These defaults assume the dual layout. The branches below re-enable only what
                // their board type uses.
                grpExpIdentity.Enabled = false;
                grpBoardAccess.Enabled = false;
                MACAddress2.Enabled = false;

                lblCalTarget.Visible = false;
                cboCalTarget.Visible = false;
                CalibrationChannels.CalTarget = eCalTarget.PHOENIX_DUAL;
                CalibrationRanges.CalTarget = eCalTarget.PHOENIX_DUAL;

                // See if this is an AM or AM2 board
                bRetVal = TheProductionTest.IsConnected();
                if (!bRetVal)
                {
                    bRetVal = TheProductionTest.ConnectToFalconDevice(TheConfigurationSettings.EthernetIPAddress,
                                                                    TheConfigurationSettings.EthernetPort,
                                                                    TheConfigurationSettings.SocketSendTimeOutMs,
                                                                    TheConfigurationSettings.SocketRecieveTimeOutMs);
                    // If the second connect or its IsConnected check fails, bRetVal stays false,
                    // the type stays CONNECTED_NONE, and the groups disabled above stay disabled.
                    if (bRetVal)
                    {
                        bRetVal = TheProductionTest.IsConnected();
                        if (bRetVal)
                        {
                            MACAddress2.Enabled = true;
                            lblCalTarget.Visible = true;
                            cboCalTarget.Items.Clear();
                            BOARD_IDENTITY_EXPANSION_DATA bed;
                            bed = new BOARD_IDENTITY_EXPANSION_DATA();
                            if (TheProductionTest.GetBoardExpansionIdentity(30u, 0, out bed))
                            {
                                cboCalTarget.Items.Add("AM2 Aux Channels");
                                cboCalTarget.Items.Add("AM2 AIN Channels");
                                // number_of_channels is set on the ProductionTest type itself, not
                                // on TheProductionTest, so the value is shared. Both the AM2 and
                                // FALCON branches set it to 2.
                                ProductionTest.number_of_channels = 2;
                                CalibrationChannels.CalTarget = eCalTarget.FALCON_AM2;
                                CalibrationRanges.CalTarget = eCalTarget.FALCON_AM2;
                                TheProductionTest.SetFalconOptions((int)cboCalTarget.SelectedIndex, ProductionTest.eFilterType.FILTER_12D5KHZ);
                                m_eConnectionType = eConnectionType.CONNECTED_AM2;
                                // The combo was cleared above, which drops any selection. Setting
                                // index 0 here selects its first entry.
                                cboCalTarget.SelectedIndex = 0;
                            }
                            else
                            {
                                // Only a FALCON board uses the expansion identity group. It has
                                // four calibration targets, while AM2 has two.
                                grpExpIdentity.Enabled = true;
                                cboCalTarget.Items.Add("C3-MP");
                                cboCalTarget.Items.Add("C3-VI Board 1");
                                cboCalTarget.Items.Add("C3-VI Board 2");
                                cboCalTarget.Items.Add("C3-VI Board 3");
                                ProductionTest.number_of_channels = 2;
                                CalibrationChannels.CalTarget = eCalTarget.FALCON_AM;
                                CalibrationRanges.CalTarget = eCalTarget.FALCON_AM;
                                TheProductionTest.SetFalconOptions((int)cboCalTarget.SelectedIndex, ProductionTest.eFilterType.FILTER_12D5KHZ);
                                m_eConnectionType = eConnectionType.CONNECTED_FALCON;
                                cboCalTarget.SelectedIndex = 0;
                            }
                            cboCalTarget.Visible = true;
                        }
                    }
                }
                else
                {
                    grpBoardAccess.Enabled = true;
                    TheProductionTest.PhoenixDeviceQuiet = false;
                    m_eConnectionType = eConnectionType.CONNECTED_PHOENIX_AM;
                }
            }
            return bRetVal;
        }

        private bool Connect()
        {
            // Disconnect any MAC address filtering during connect
            MACAddress.NICSpecificBytes = new byte[3];
            // FindDevice both connects and sets m_eConnectionType. Everything below depends on
            // that type.
            bool bRetVal = FindDevice();
            if (bRetVal)
            {
                // If deselecting the ADC channels fails, the method returns false and leaves the
                // UI in its disconnected layout.
                bRetVal = CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd(); // make sure all analog input field inputs are de-selected
                if (bRetVal)
                {

                    ProductionTestTabControl.Enabled = true;
                    ProductionTestTabControl.SelectedIndex = 0; // always go to tab 0
                    // The board identity page can fail to initialize, and that failure becomes the
                    // return value. The toolbar still switches to its connected state.
                    bRetVal = InitailizeTabPage(ProductionTestTabControl.TabPages[0]);
                    ConfigurationButton.Enabled = false;
                    RebootButton.Enabled = true;
                    CoefficentSnapshotButton.Enabled = true;
                    ProductionTestToolStrip.Items["ConnectButton"].Visible = false;
                    ProductionTestToolStrip.Items["DisconnectButton"].Visible = true;
                    CalibrationTabControl.SelectedTab = AnalogCalTabPage;
                    // FALCON and AM2 boards have no board tests tab. For other boards it is added
                    // back only when exactly two pages remain, which keeps it from being added
                    // twice.
                    if (m_eConnectionType == eConnectionType.CONNECTED_FALCON ||
                        m_eConnectionType == eConnectionType.CONNECTED_AM2)
                    {
                        ProductionTestTabControl.TabPages.Remove(BoardTestsTabPage);
                    }
                    else
                    {
                        if (ProductionTestTabControl.TabPages.Count == 2)
                        {
                            ProductionTestTabControl.TabPages.Add(BoardTestsTabPage);
                        }
                    }
                }
            }
            return(bRetVal);
        }

        /// <summary>
        /// bReboot true skips the ADC deselect, because the board is already restarting and would
        /// not answer. The toolbar, buttons and tab control return to their disconnected state
        /// whether or not DisconnectDevice succeeds.
        /// </summary>
        private void DisconnectPhoenix(bool bReboot = false)
        {
            ProductionTestToolStrip.Items["DisconnectButton"].Visible = false;
            ProductionTestToolStrip.Items["ConnectButton"].Visible = true;
            // Disconnect any MAC address filtering during connect
            MACAddress.NICSpecificBytes = new byte[3];
            if (!bReboot)
            {
                CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd(); // make sure all analog input field inputs are de-selected
            }
            TheProductionTest.DisconnectDevice();
            ProductionTestTabControl.Enabled = false;
            ProductionTestTabControl.SelectedIndex = 0; // always go to tab 0
            ConfigurationButton.Enabled = true;
            RebootButton.Enabled = false;
            CoefficentSnapshotButton.Enabled = false;

            // TS API delegate clean up
            phxTestDigitalThresholds.Reset();
            phxTestAnalogFilters.Reset();
            phxTestAnalogNoise.Reset();
            phxTestAnalogImpedance.Reset();
            phxTestDigtalOutputs.Reset();
            phxTestDebug.Reset();
            phxTestAnalogOffsets.Reset();
            phxTestAnalogNoise.Reset();
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            // The calibration voltage source is attached only when Connect reports success.
            if (Connect())
            {
                TheProductionTest.ConnectCalibrationVoltageSource();
            }
        }

        private void DisconnectButton_Click(object sender, EventArgs e)
        {
            // The user is asked to confirm only when a worker is busy; answering No cancels the
            // disconnect. Answering Yes disconnects without stopping the worker.
            if (CalibrationBackgroundWorker.IsBusy)
            {
                DialogResult result;
                result = MessageBox.Show(this, "A calibration is currently active. Are you sure you want to disconnect?", "Are you sure you want to disconnect?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            else if (BoardTestBackgroundWorker.IsBusy)
            {
                DialogResult result;
                result = MessageBox.Show(this, "A board test is currently active. Are you sure you want to disconnect?", "Are you sure you want to disconnect?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            DisconnectPhoenix();
            TheProductionTest.DisconnectCalibrationVoltageSource();
        }

        private void CoefficentSnapshotButton_Click(object sender, EventArgs e)
        {
            CoefficientForm CF = null;
            // The combo index doubles as the range type, but only FALCON boards pass it on. Every
            // other connection type uses the PHOENIX grids with range 0.
            uint rangeType = (uint)cboCalTarget.SelectedIndex;
            if (m_eConnectionType == eConnectionType.CONNECTED_FALCON)
            {
                // For FALCON, the digital tab wins over the combo. Otherwise index 0 picks the
                // FALCON grid and any other index picks FALCON_EX.
                if (CalibrationTabControl.SelectedTab == DigitalCalTabPage)
		        {
			        CF = new CoefficientForm(DigitalCalInterface, TheConfigurationSettings, eGridType.FALCON_DIGITAL, rangeType);
		        }
		        else if (cboCalTarget.SelectedIndex == 0)
                {
		            CF = new CoefficientForm(CalibrationInterface, TheConfigurationSettings, eGridType.FALCON, rangeType);
		        }
		        else
                {
		            CF = new CoefficientForm(CalibrationInterface, TheConfigurationSettings, eGridType.FALCON_EX, rangeType);
		        }
            }
            else if (CalibrationTabControl.SelectedTab == DigitalCalTabPage)
            {
                CF = new CoefficientForm(DigitalCalInterface, TheConfigurationSettings, eGridType.PHOENIX_DIGITAL, 0);
            }
            else
            {
                CF = new CoefficientForm(CalibrationInterface, TheConfigurationSettings, eGridType.PHOENIX, 0);
            }
	        CF.Show();
        }

        private void MenuItemClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuItemAbout_Click(object sender, EventArgs e)
        {
            AboutBox aBox = new AboutBox();
            aBox.ShowDialog(this);
        }

        private void MenuItemUnitTest_Click(object sender, EventArgs e)
        {
            RunUnitTest();
        }

        /// <summary>
        /// Only the board identity page can report failure. The other pages, and any unknown tab,
        /// return true.
        /// </summary>
        private bool InitailizeTabPage(TabPage Tp)
        {
            bool bRetVal = true;
            if (Tp == CalibrationTabPage)
            {
                InitializeCalibrationTabPage();
            }
            else if (Tp == BoardTestsTabPage)
            {
                InitializeBoardTestTabPage();
            }
            else if (Tp == BoardIdentityTabPage)
            {
                bRetVal = InitializeBoardIdentityTabPage();
            }
            return bRetVal;
        }

        private void DeselectBoardTestsTabPage()
        {
            // make sure you deselect all analog inpout fields
            CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd();
        }

        private void CalibrationTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CalibrationTabControl.SelectedTab == DigitalCalTabPage)
            {
                // If the board revision is incompatible, the control switches back to the analog
                // tab. UpdateDigCalInfo still runs either way.
                if (!DigitalCalInterface.CheckBoardRevisionCompatibility(this))
                {
                    CalibrationTabControl.SelectedTab = AnalogCalTabPage;
                }
                UpdateDigCalInfo();
            }
        }

        private void ProductionTestTabControl_Selected(object sender, TabControlEventArgs e)
        {
            InitailizeTabPage(e.TabPage);
        }

        private void ProductionTestTabControl_Deselected(object sender, TabControlEventArgs e)
        {
            // Leaving the board tests tab releases any analog inputs those tests left connected.
            if (e.TabPage == BoardTestsTabPage)
            {
                DeselectBoardTestsTabPage();
            }
        }

        // BACKGROUND WORKER MAIN PROCESSING THREAD****
        private void BoardTestBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // get sender as background worker and pass it in so we can report progress
            BoardTests bt = new BoardTests(this);
            BACK_GROUND_BOARD_TEST_RESULTS_ARG Results;
            Results = new BACK_GROUND_BOARD_TEST_RESULTS_ARG();
            Results.TheTest = ((BACK_GROUND_BOARD_TESTS_RUN_ARG)(e.Argument)).RunThisTest;
            Results.bError = bt.Run(sender as BackgroundWorker, (BACK_GROUND_BOARD_TESTS_RUN_ARG)e.Argument).bError;
            e.Result = Results; // success
        }

        private void BoardTestBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PRODUCTION_TEST_PROG_STAT ptps = (PRODUCTION_TEST_PROG_STAT)e.UserState;
            // An empty progress or status string means "no update" for that part. A percentage of
            // -1 hides the progress bar.
            if (ptps.strProgress != String.Empty)
            {
                AddProgressString(ptps.strProgress, ptps.Level);
            }
            if (ptps.strStatus != String.Empty)
            {
                UpdateStatusLabel(ptps.strStatus);
            }
            UpdateProgressBar(e.ProgressPercentage);

            // OptArgs must be a BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS. For READ_ADC_SAMPLES its
            // Arg must hold a boxed double, or the unboxing cast throws.
            if(ptps.OptArgs != null)
                if (((BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS)ptps.OptArgs).TheTest == eBACK_GROUND_BOARD_TESTS.READ_ADC_SAMPLES)
                {
                    ADCSample.Text = String.Format("{0}", (double)((BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS)ptps.OptArgs).Arg);
                }
        }

        // main gui after completeion
        private void BoardTestBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Despite its name, this flag means a reboot is pending. It is set only when a flash
            // test succeeded and its matching reboot checkbox is ticked.
            bool bWasCancelled = false;
            // Result rethrows when DoWork threw, so it is read only without an error.
            if (e.Error == null && e.Result != null)
            {
                BACK_GROUND_BOARD_TEST_RESULTS_ARG bgBoardTestResults = (BACK_GROUND_BOARD_TEST_RESULTS_ARG)e.Result;
                if (bgBoardTestResults.TheTest == eBACK_GROUND_BOARD_TESTS.FLASH_MAIN_CODE)
                {
                    if (!bgBoardTestResults.bError)
                    {
                        if (RebootAfterMainDspFlashCheckBox.Checked)
                        {
                            // set for reboot, but after board tests are updated below
                            bWasCancelled = true;
                        }
                    }
                }
                else if (bgBoardTestResults.TheTest == eBACK_GROUND_BOARD_TESTS.FLASH_ENCODER_CODE)
                {
                    if (!bgBoardTestResults.bError)
                    {
                        if (RebootAfterEncoderDspFlashCheckBox.Checked)
                        {
                            // set for reboot, but after board tests are updated below
                            bWasCancelled = true;
                        }
                    }
                }
                else if (bgBoardTestResults.TheTest == eBACK_GROUND_BOARD_TESTS.FLASH_FPGA_CODE)
                {
                    if (!bgBoardTestResults.bError)
                    {
                        if (RebootAfterFpgaFlashCheckBox.Checked)
                        {
                            // set for reboot, but after board tests are updated below
                            bWasCancelled = true;
                        }
                    }
                }
                else if (bgBoardTestResults.TheTest == eBACK_GROUND_BOARD_TESTS.READ_ADC_SAMPLES)
                {
                    AdjustDACADCTestTabPage(false);
                }
            }
            // The same steps as a successful reboot from RebootButton_Click: report that the board
            // rebooted, warn the user to wait, disconnect with bReboot true, then flush the ARP
            // cache.
            if (bWasCancelled)
            {
                ReportProgressItem(String.Format("Phoenix rebooted successfully on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.NORMAL, null);
                ReportProgressItem(String.Format("Please wait for Phoenix to reboot before proceeding..."), "Ready", String.Empty, String.Empty, String.Empty, -1, e_OUTPUT_HIGHLIGHT_LEVEL.WARN, null);
                DisconnectPhoenix(true);
                TheProductionTest.FlushARPCache(true);
            }
            // The tab pages are adjusted again after every run, whether it errored, succeeded or
            // was followed by a disconnect.
            AdjustCalibrationTabPage(true, true, true, false);
            AdjustBoardTestTabPage(true, true);
            AdjustBoardIdentityTabPage(true);
        }
    }
}
