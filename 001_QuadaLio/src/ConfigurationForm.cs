/*
 * Lets the operator view, edit and save the persisted test configuration on three tabs:
 * calibration instruments and tolerances, the log file path, and the Ethernet link. Every tab
 * follows the same cycle: an Initialize method copies values from the shared settings object into
 * the controls and then disables that tab's Apply button, edit events re-enable it, and the Apply
 * handler writes the controls back and calls SaveCurrentSettings. Selecting a tab re-runs its
 * Initialize method, so unsaved edits on the controls are replaced by the stored values. The
 * parent form receives progress messages, has its log file reopened, and has its tolerance track
 * bars enabled from here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// Summary description for ConfigurationForm.
    /// </summary>
    public partial class ConfigurationForm : Form
    {
		#region DEFINITIONS---------------------------------------------
		#endregion

		#region PROPERTIES----------------------------------------------
		/// This reference to MyParent allows 
		/// us to call public methods of the parent form.
		ProductionTestForm  MyParent;
		/// This reference allows us to update the configuration that gets persisted.
		ConfigurationSettings TheConfigSettings;
		/// <summary>
		/// Used only by the Ethernet tools buttons, for the ARP flush and ping calls.
		/// </summary>
		ProductionTest TheProductionTest;
		#endregion

		#region LOCALS------------------------------------------------

		#endregion
    
		#region FUNCTIONS-----------------------------------------------
		/// <summary>
		/// Stores the parent form, test and settings references before InitializeComponent, so any
		/// handler raised while the controls are built already finds them set.
		/// </summary>
		public ConfigurationForm(ProductionTestForm Parent, ref ProductionTest ProdTest, ref ConfigurationSettings ConfigSettings)
        {
            MyParent = Parent;
            TheConfigSettings = ConfigSettings;
            TheProductionTest = ProdTest;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }//end constructor ConfigurationForm

		private void ConfigurationForm_Load(object sender, System.EventArgs e)
		{
			// Only the calibration tab is loaded here; it is selected by default, so the Selected
			// event does not fire for it when the form first opens.
			CenterToParent();
			
			InitializeGPIBConfigurationTabPage();
		}//end function ConfigurationForm_Load

        /// <summary>
        /// Re-reads the stored settings each time a tab is chosen, discarding any unapplied edits
        /// on the controls of that tab.
        /// </summary>
        private void ConfigurationTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == GPIBConfigurationTabPage)
            {
                InitializeGPIBConfigurationTabPage();
            }
            else if (e.TabPage == LogFileConfigurationTabPage)
            {
                InitializeLogFileConfigurationTabPage();
            }
            else if (e.TabPage == EthernetConfigurationTabPage)
            {
                InitializeEthernetConfigurationTabPage();
            }


        }//end function ConfigurationTabControl_Selected

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			// Only pending calibration-tab changes prompt a save; all three Exit buttons share
			// this handler, and log file or Ethernet edits are not asked about.
			if ((SaveGPIBConfigurationButton.Enabled == true) &&
				(MessageBox.Show(this, "Do you want to save recent changes?", "Save Changes", MessageBoxButtons.YesNo) == DialogResult.Yes))
				SaveGPIBConfigurationButton_Click(sender, e);
			Close();
		}//end function ExitButton_Click

		/// <summary>
		/// Setting the Text properties below raises TextChanged and the radio and spinner changes
		/// raise their own events, all of which enable Apply.
		/// </summary>
		private void InitializeGPIBConfigurationTabPage()
		{   //display copy of current GPIB configuration for user edit
			ipAddressGPIB.Text = TheConfigSettings.EthernetIPAddress_GPIB; 
			BoardId.Text = TheConfigSettings.BoardId.ToString();
			VoltageSourceAddress.Text = TheConfigSettings.VoltageSourceAddress.ToString();
            DacMuxAddress.Text = TheConfigSettings.DacMuxAddress.ToString();

			if (TheConfigSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF)
                Fluke5440BAFVoltageSourceButton.Checked = true;
			else if (TheConfigSettings.VoltageSourceMakeAndModel == eVOLTAGE_SOURCE_MODEL.HP3245A)
				HP3245AVoltageSourceButton.Checked = true;
            else
                ADR6161VoltageSourceButton.Checked = true;

            // Loads the tolerance spinners for whichever product radio button is currently
            // checked.
            ToleranceSelection_CheckedChanged(null, null);

			// Must come after every assignment above, because each of them re-enabled Apply
			// through its change handler.
			SaveGPIBConfigurationButton.Enabled = false;
		}//end function InitializeGPIBConfigurationTabPage
		
		/// <summary>
		/// Writes all calibration-tab controls into the settings, persists them, then logs a
		/// timestamped success line to the parent.
		/// </summary>
		private void SaveGPIBConfigurationButton_Click(object sender, System.EventArgs e)
		{	//copy user changes to current, and persist
			// An all-zero address is stored as an empty string rather than as the literal text.
			if (ipAddressGPIB.Text != "0.0.0.0")
				TheConfigSettings.EthernetIPAddress_GPIB = ipAddressGPIB.Text;
			else
				TheConfigSettings.EthernetIPAddress_GPIB = "";
			TheConfigSettings.BoardId = Convert.ToInt32(BoardId.Text);
			// The Validating handlers hold both addresses to 0–30, which fits in a signed byte.
			TheConfigSettings.VoltageSourceAddress = Convert.ToSByte(VoltageSourceAddress.Text);
            TheConfigSettings.DacMuxAddress = Convert.ToSByte(DacMuxAddress.Text);

			if (Fluke5440BAFVoltageSourceButton.Checked)
                TheConfigSettings.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
			else if (HP3245AVoltageSourceButton.Checked)
				TheConfigSettings.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.HP3245A;
			else
                TheConfigSettings.VoltageSourceMakeAndModel = eVOLTAGE_SOURCE_MODEL.ADR6161;

            

            // Only the tolerance pair of the checked product group is written; the other groups
            // keep their stored values. The stored number counts from the end of the list: in the
            // 13-item voltage list, index 0 ("±5.0%") saves 13 and index 12 ("±0.05%") saves 1; in
            // the 7-item source list, index 0 ("±20.0%") saves 7.
            if (rdoAM.Checked)
            {
                TheConfigSettings.CalibrationOutputVoltagePassFailTolerance = (ushort)(VoltageToleranceUpDown.Items.Count - VoltageToleranceUpDown.SelectedIndex);
                TheConfigSettings.CalibrationSourceVoltagePassFailTolerance = (ushort)(SourceVoltageToleranceUpDown.Items.Count - SourceVoltageToleranceUpDown.SelectedIndex);
            }
            else if (rdoC3_MP.Checked)
            {
                TheConfigSettings.CalibrationOutputVoltagePassFailToleranceC3_MP = (ushort)(VoltageToleranceUpDown.Items.Count - VoltageToleranceUpDown.SelectedIndex);
                TheConfigSettings.CalibrationSourceVoltagePassFailToleranceC3_MP = (ushort)(SourceVoltageToleranceUpDown.Items.Count - SourceVoltageToleranceUpDown.SelectedIndex);
            }
            else if (rdoC3_VI.Checked)
            {
                TheConfigSettings.CalibrationOutputVoltagePassFailToleranceC3_VI = (ushort)(VoltageToleranceUpDown.Items.Count - VoltageToleranceUpDown.SelectedIndex);
                TheConfigSettings.CalibrationSourceVoltagePassFailToleranceC3_VI = (ushort)(SourceVoltageToleranceUpDown.Items.Count - SourceVoltageToleranceUpDown.SelectedIndex);
            }

			TheConfigSettings.SaveCurrentSettings();

			SaveGPIBConfigurationButton.Enabled = false;
			MyParent.AddProgressString(string.Format("Successfully saved new GPIB configuration values  on {0} at {1}", 
				DateTime.Now.ToLongDateString(), 
				DateTime.Now.ToLongTimeString()),
				e_OUTPUT_HIGHLIGHT_LEVEL.GREEN);
		}//end function SaveGPIBConfigurationButton_Click 
		
		/// <summary>
		/// Shared by the address fields and the GPIB IP control; any edit marks the tab as changed.
		/// </summary>
		private void GPIBConfiguration_TextChanged(object sender, System.EventArgs e)
		{   
			SaveGPIBConfigurationButton.Enabled = true;
		}//end function GPIBConfiguration_TextChanged

		private void HP3245AVoltageSourceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			SaveGPIBConfigurationButton.Enabled = true;
		}//end function HP3245AVoltageSourceButton_CheckedChanged

		private void Fluke5440BAFVoltageSourceButton_CheckedChanged(object sender, System.EventArgs e)
		{
			SaveGPIBConfigurationButton.Enabled = true;
		}//end function Fluke5440BAFVoltageSourceButton_CheckedChanged

        private void ADR6161VoltageSourceButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveGPIBConfigurationButton.Enabled = true;
        }//end function ADR6161VoltageSourceButton_CheckedChanged

		private void VoltageToleranceUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			SaveGPIBConfigurationButton.Enabled = true;
		}//end function VoltageToleranceUpDown_SelectedItemChanged

        private void SourceVoltageToleranceUpDown_SelectedItemChanged(object sender, System.EventArgs e)
        {
            SaveGPIBConfigurationButton.Enabled = true;
        }//end function SourceVoltageToleranceUpDown_SelectedItemChanged

		private void GPIBToolButton_Click(object sender, System.EventArgs e)
		{
			// Opened modeless and owned by this form, so both windows stay usable together.
			GPIBToolForm GPIBToolDiag = new GPIBToolForm(MyParent, TheConfigSettings);
			
			GPIBToolDiag.Show(this);
		}//end function GPIBToolButton_Click

		/// <summary>
		/// Setting e.Cancel keeps focus in the field until the value is accepted; an empty error
		/// string clears the icon once it is.
		/// </summary>
		private void VoltageSourceAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((VoltageSourceAddress.Value < 0) || (VoltageSourceAddress.Value > 30))
			{
				MainErrorProvider.SetIconAlignment((TextBox)sender, ErrorIconAlignment.MiddleRight);
				MainErrorProvider.SetError((TextBox)sender, "This is the GPIB address (0-30) of the universal voltage source.");
				e.Cancel = true;
			}//if
			else if (VoltageSourceAddress.Value == DacMuxAddress.Value)
			{
				MainErrorProvider.SetIconAlignment((TextBox)sender, ErrorIconAlignment.MiddleRight);
				MainErrorProvider.SetError((TextBox)sender, "GBIB addresses must be unique, change either the voltage source or DAC/MUX address.");
				e.Cancel = true;
			}//elseif
			else MainErrorProvider.SetError((TextBox)sender, "");			
		}//end function VoltageSourceAddress_Validating

		private void DacMuxAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((DacMuxAddress.Value < 0) || (DacMuxAddress.Value > 30))
			{
				MainErrorProvider.SetIconAlignment((TextBox)sender, ErrorIconAlignment.MiddleRight);
				MainErrorProvider.SetError((TextBox)sender, "This is the GPIB address (0-30) of the DAC/MUX.");
				e.Cancel = true;
			}//if
			else if (VoltageSourceAddress.Value == DacMuxAddress.Value)
			{
				MainErrorProvider.SetIconAlignment((TextBox)sender, ErrorIconAlignment.MiddleRight);
				MainErrorProvider.SetError((TextBox)sender, "GBIB addresses must be unique, change either the voltage source or DAC/MUX address.");
				e.Cancel = true;
			}//elseif
			else MainErrorProvider.SetError((TextBox)sender, "");
		}//end function DacMuxAddress_Validating

        /// <summary>
        /// Inverts the saving formula to select spinner items: a stored voltage tolerance of 13
        /// gives index 13 − 13 = 0, showing "±5.0%". Called from InitializeGPIBConfigurationTabPage
        /// with null arguments and on every product radio change, so switching products replaces
        /// the spinner positions with that product's stored values. The index changes also enable
        /// Apply.
        /// </summary>
        private void ToleranceSelection_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoAM.Checked)
            {
                VoltageToleranceUpDown.SelectedIndex = (int)(ushort)(VoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationOutputVoltagePassFailTolerance);
                SourceVoltageToleranceUpDown.SelectedIndex = (int)(ushort)(SourceVoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationSourceVoltagePassFailTolerance);
            }
            else if (rdoC3_MP.Checked)
            {
                VoltageToleranceUpDown.SelectedIndex = (int)(ushort)(VoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationOutputVoltagePassFailToleranceC3_MP);
                SourceVoltageToleranceUpDown.SelectedIndex = (int)(ushort)(SourceVoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationSourceVoltagePassFailToleranceC3_MP);
            }
            else
            {
                VoltageToleranceUpDown.SelectedIndex = (int)(ushort)(VoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationOutputVoltagePassFailToleranceC3_VI);
                SourceVoltageToleranceUpDown.SelectedIndex = (int)(ushort)(SourceVoltageToleranceUpDown.Items.Count - TheConfigSettings.CalibrationSourceVoltagePassFailToleranceC3_VI);
            }
            
        }//end function ToleranceSelection_CheckedChanged


		private void InitializeLogFileConfigurationTabPage()
		{
			// Shows directory and file name joined by a backslash;
			// SaveLogFileConfigurationButton_Click splits them at the last backslash.
			LogFileName.Text = string.Format("{0}\\{1}", TheConfigSettings.LogFileDirectory, TheConfigSettings.LogFileName);
			AppendLogFileCheckBox.Checked = TheConfigSettings.AppendLogFile;
			SaveLogFileConfigurationButton.Enabled = false;

		}//end function InitilizeLogFileConfigurationTabPage

		
		private void SelectLogFileButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog OpenLogFilesDialog = new OpenFileDialog();
			// CheckFileExists is false, so a name for a log file that does not exist yet can be
			// chosen.
			OpenLogFilesDialog.FileName = TheConfigSettings.LogFileName;
			OpenLogFilesDialog.DefaultExt = "log";
			OpenLogFilesDialog.Filter = "LOG files (*.log)|*.log";
			OpenLogFilesDialog.InitialDirectory = TheConfigSettings.LogFileDirectory;
			OpenLogFilesDialog.CheckFileExists = false;
			if(OpenLogFilesDialog.ShowDialog() == DialogResult.OK)
			{
				LogFileName.Text = OpenLogFilesDialog.FileName;
				SaveLogFileConfigurationButton.Enabled = true;
			}
		}//end function SelectLogFileButton_Click


		private void AppendLogFileCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			SaveLogFileConfigurationButton.Enabled = true;
		}//end function AppendLogFileCheckBox_CheckedChanged


		private void SaveLogFileConfigurationButton_Click(object sender, System.EventArgs e)
		{
			TheConfigSettings.AppendLogFile = AppendLogFileCheckBox.Checked;
			// For "C:\logs\prod.log" the last backslash is at index 7, giving directory "C:\logs"
			// and name "prod.log". Without any backslash the stored path is left as it was and
			// only the append flag changes.
			int Index = LogFileName.Text.LastIndexOf('\\');
			if (Index > -1) 
			{
				TheConfigSettings.LogFileDirectory = LogFileName.Text.Substring(0, Index);
				TheConfigSettings.LogFileName = LogFileName.Text.Substring(Index+1);
			}
			// The settings are persisted before the log is reopened, and the reopen uses the
			// stored values, not the text box.
			TheConfigSettings.SaveCurrentSettings();

			//reset the current opened log file
			MyParent.CloseProgressLogFile();
			// Closing first and reopening with the new path and append flag makes later progress
			// lines go to the new file.
			MyParent.OpenProgressLogFile(string.Format("{0}\\{1}", TheConfigSettings.LogFileDirectory, TheConfigSettings.LogFileName), TheConfigSettings.AppendLogFile);
			SaveLogFileConfigurationButton.Enabled = false;

			MyParent.AddProgressString(string.Format("Successfully saved new Log file configuration values  on {0} at {1}", 
				DateTime.Now.ToLongDateString(), 
				DateTime.Now.ToLongTimeString()),
				e_OUTPUT_HIGHLIGHT_LEVEL.GREEN);
		}//end function SaveLogFileConfigurationButton_Click

        private void LogFileName_TextChanged(object sender, EventArgs e)
        {
            SaveLogFileConfigurationButton.Enabled = true;
        }


		/// <summary>
		/// As on the other tabs, the Text assignments raise TextChanged, so Apply is disabled only
		/// after them.
		/// </summary>
		private void InitializeEthernetConfigurationTabPage()
		{
			EthernetAddress.Text = TheConfigSettings.EthernetIPAddress;
			EthernetPortNumber.Text = TheConfigSettings.EthernetPort.ToString();
			SocketRecieveTimeOutMs.Text = TheConfigSettings.SocketRecieveTimeOutMs.ToString();
			SocketSendTimeOutMs.Text = TheConfigSettings.SocketSendTimeOutMs.ToString();
			EthernetConfigurationSaveButton.Enabled = false;
		}//end function InitializeEthernetConfigurationTabPage

		private void EthernetConfiguration_TextChanged(object sender, System.EventArgs e)
		{
			EthernetConfigurationSaveButton.Enabled = true;
		}//end function EthernetAddress_TextChanged


		/// <summary>
		/// Reads the numeric Value of each field rather than its text. Unlike the other Apply
		/// handlers, no progress line is logged.
		/// </summary>
		private void EthernetConfigurationSaveButton_Click(object sender, System.EventArgs e)
		{
			TheConfigSettings.EthernetIPAddress = EthernetAddress.Text;
			TheConfigSettings.EthernetPort = (int)EthernetPortNumber.Value;
			TheConfigSettings.SocketRecieveTimeOutMs = (int)SocketRecieveTimeOutMs.Value;
			TheConfigSettings.SocketSendTimeOutMs = (int)SocketSendTimeOutMs.Value;
			TheConfigSettings.SaveCurrentSettings();
			EthernetConfigurationSaveButton.Enabled = false;
		}//end function EthernetConfigurationSaveButton_Click

		private void FlushArpCacheButton_Click(object sender, System.EventArgs e)
		{
			// The wait cursor covers the call, which runs on the UI thread; the cursor is restored
			// whether or not it succeeds.
			Cursor = Cursors.WaitCursor;
			if (TheProductionTest.FlushARPCache(true) != true)
			{
				// Only a failed submission is reported.
				MyParent.AddProgressString(string.Format("Error submitting FlushARPCache on {0} at {1}", 
					DateTime.Now.ToLongDateString(), 
					DateTime.Now.ToLongTimeString()),
					e_OUTPUT_HIGHLIGHT_LEVEL.GREEN); 
			}//end if
			Cursor = Cursors.Default;
		}//end function FlushArpCacheButton_Click

		private void PingPhoenixButton_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			// Pings the address currently typed in the box, which may differ from the saved
			// setting if Apply was not pressed.
			if (TheProductionTest.PingPhoenixDevice(EthernetAddress.Text)  != true)
			{
				MyParent.AddProgressString(string.Format("Error submitting PingPhoenixDevice on {0} at {1}", 
					DateTime.Now.ToLongDateString(), 
					DateTime.Now.ToLongTimeString()),
					e_OUTPUT_HIGHLIGHT_LEVEL.GREEN); 
			}//end if
			Cursor = Cursors.Default;
		}//end function PingPhoenixButton_Click

        /// <summary>
        /// Checked on every keystroke; once the text matches, the two tolerance spinners here and
        /// the parent's two tolerance track bars are enabled. Nothing in this form disables them
        /// again, and enabling them alone does not enable Apply.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text == "PASSWORD_PLACEHOLDER")
            {
                SourceVoltageToleranceUpDown.Enabled = true;
                VoltageToleranceUpDown.Enabled = true;
                MyParent.VoltageToleranceTrackBar.Enabled = true;
                MyParent.SourceVoltageToleranceTrackBar.Enabled = true;
            }
        }
		#endregion

		#region PROPERTIES----------------------------------------------
		#endregion
    

	}//end class ConfigurationForm
}//end namespace QuadaLio
