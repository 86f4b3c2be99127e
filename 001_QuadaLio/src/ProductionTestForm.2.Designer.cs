using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ProductionTestControlsLib;

namespace QuadaLio
{
    partial class ProductionTestForm
    {
        private void InitializeBoardTestTabPage()
        {
            InitializeFPGATestTabPage();
            InitializeMainDspTestTabPage();
            InitializeDACADCTestTabPage();
            InitializeEthernetTestTabPage();
            InitializeEncoderDspTestTabPage();

            UpdateStatusLabel("Ready");
        }

        private void AdjustBoardTestTabPage(bool bEnabled, bool bModifyCursor)
        {
            BoardTestsTabControl.Enabled = bEnabled;
            if(bModifyCursor)
            {
                if (bEnabled)
                {
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    this.Cursor = Cursors.WaitCursor;
                }
            }
        }

        private void BoardTestsTabControl_Deselected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == DACADCTestTabPage)
            {
                DeselectDACADCTestTabPage();
            }
        }
 
        private void BoardTestsTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == FPGATestTabPage)
            {
                InitializeFPGATestTabPage();
            }
            else if(e.TabPage == MainDspTestTabPage)
            {
                InitializeMainDspTestTabPage();
            }
            else if(e.TabPage == DACADCTestTabPage)
            {
                InitializeDACADCTestTabPage();
            }
            else if (e.TabPage == EthernetTestTabPage)
            {
                InitializeEthernetTestTabPage();
            }
            else if (e.TabPage == TedsPodsTestTabPage)
            {
            }
            else if (e.TabPage == EncoderTestTabPage)
            {
                InitializeEncoderDspTestTabPage();
            }
            else if (e.TabPage == PCIEBusTestTabPage)
            {
            }
            else if(e.TabPage == I2CTestTabPage)
            {
            }
            else if(e.TabPage == USBTestTabPage)
            {
            }
        }

        private void InitializeFPGATestTabPage()
        {
            FPGARegistersListBox.Items.Clear();
            foreach (String strRegister in ProductionTest.FPGARegisterList)
            {
                FPGARegistersListBox.Items.Add(strRegister);
            }
            FPGARegistersListBox.SelectedIndex = 0;
            FPGARegisterValue.Text = "0x0";


            PHOENIX_REVISION revision;
            if (BoardTestInterface.ReadFPGARevision(out revision))
            {
                FPGARevision.Text = String.Format("{0}.{1}.{2}.{3}", revision.Major,revision.Minor,revision.Build,revision.Development);
            }
            else
            {
                FPGARevision.Text = String.Format("{0}.{1}.{2}.{3}", "?","?", "?","?");            
            }


            PCBRevision.Text = "0x0";
            AssemblyRevision.Text = "0x0";
            DIPSwitchS3.Text = "0x0";
        }

        private void ReadFPGARegisterButton_Click(object sender, EventArgs e)
        {
            UInt64 Value;
            if (BoardTestInterface.ReadFPGARegisterValue(FPGARegistersListBox.SelectedIndex, out Value))
            {
                FPGARegisterValue.Text = String.Format("0x{0:X}", Value);
                ReportProgressItem(String.Format("FPGA register read {0} : 0x{1:X} successfully on {2} at {3}",ProductionTest.FPGARegisterList[FPGARegistersListBox.SelectedIndex],Value, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),"Ready");
            }
            else
            {
                ReportProgressItem(String.Format("FPGA register {0} read failed on {1} at {2} error code: {3} error data: {4}",ProductionTest.FPGARegisterList[FPGARegistersListBox.SelectedIndex],
                                                                                                                                DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                                                                                                BoardTestInterface.LastParseErrorCode, BoardTestInterface.LastParseErrorMessage),"Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }

        private void ReadBoardSPIChainButton_Click(object sender, EventArgs e)
        {
            BOARD_SPI_CHAIN_DATA Data;
            if (BoardTestInterface.ReadBoardSPIChain(out Data))
            {
                PCBRevision.Text = String.Format("0x{0:X}",Data.PCBRevison);
                AssemblyRevision.Text = String.Format("0x{0:X}",Data.AssemblyRevision);
                DIPSwitchS3.Text = String.Format("0x{0:X}",Data.DipSwitchS3);
                ReportProgressItem(String.Format("Board SPI chain read PCB Rev {0} : Assembly Rev {1} : DIPSwicth3 {2} successfully on {3} at {4}",
                                                                                    PCBRevision.Text,AssemblyRevision.Text,DIPSwitchS3.Text,
                                                                                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()),"Ready");
            }
            else
            {
                ReportProgressItem(String.Format("Board SPI chain read failed on {0} at {1} error code: {2} error data: {3}",
                                                                                                DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                                                                BoardTestInterface.LastParseErrorCode, BoardTestInterface.LastParseErrorMessage),"Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }

        private void FlashFPGAButton_Click(object sender, EventArgs e)
        {
            // The shared worker may still be ending a cancelled run; starting it then throws.
            if (BoardTestBackgroundWorker.IsBusy)
            {
                return;
            }

            BACK_GROUND_BOARD_TESTS_RUN_ARG bgTest;
            bgTest = new BACK_GROUND_BOARD_TESTS_RUN_ARG();
            FLASH_MEMORY_ARGS flashMemoryArg;
            flashMemoryArg = new FLASH_MEMORY_ARGS();

            using OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = "lca";
            openDialog.Filter = "LCA files (*.lca)|*.lca";

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                if (VerifyHexFileName(openDialog.FileName, "Phoenix.", "FPGA") == false)
                {
                    return;
                }
                flashMemoryArg.FileName = openDialog.FileName;
                flashMemoryArg.bReboot = RebootAfterFpgaFlashCheckBox.Checked;
                bgTest.RunThisTest = eBACK_GROUND_BOARD_TESTS.FLASH_FPGA_CODE;
                bgTest.OptionalTestArgs = flashMemoryArg;
                BoardTestBackgroundWorker.WorkerReportsProgress = true;
                BoardTestBackgroundWorker.RunWorkerAsync( bgTest );
                AdjustCalibrationTabPage(false, false, false, false);
                AdjustBoardTestTabPage(false, true);
                AdjustBoardIdentityTabPage(false);
            }
        }

        private void WriteFrontPanelSpiChainButton_Click(object sender, EventArgs e)
        {
            CalibrationInterface.DisconnectAllADCChannelsFromFrontEnd();

            FRONT_PANEL_SPI_CHAIN_DATA spiData;
            spiData = new FRONT_PANEL_SPI_CHAIN_DATA();
            spiData.ChannelLedDataList = new ArrayList();
            FRONT_PANEL_CHANNEL_LED_DATA channel;
            
            foreach (bool ledState in FrontPanelSpiChainChannels.ChannelsChecked)
            {
                channel = new FRONT_PANEL_CHANNEL_LED_DATA();
                channel.LedOn = ledState;
                if (GreenLedButton.Checked)
                {
                    channel.Function = eLED_FUNCTION.GREEN;
                }
                else if (RedLedButton.Checked)
                {
                    channel.Function = eLED_FUNCTION.RED;
                }
                else
                {
                    channel.Function = eLED_FUNCTION.FIFTY_VOLT;
                }
                spiData.ChannelLedDataList.Add(channel);
            }
            spiData.DualChannelLedStates = new bool[6];
            spiData.DualChannelLedStates[0] = DualCh1_2CheckBox.Checked;
            spiData.DualChannelLedStates[1] = DualCh5_6CheckBox.Checked;
            spiData.DualChannelLedStates[2] = DualCh9_10CheckBox.Checked;
            spiData.DualChannelLedStates[3] = DualCh3_4CheckBox.Checked;
            spiData.DualChannelLedStates[4] = DualCh7_8CheckBox.Checked;
            spiData.DualChannelLedStates[5] = DualCh11_12CheckBox.Checked;
            spiData.PodPowerLedStates = new bool[3];
            spiData.PodPowerLedStates[0] = Pod1CheckBox.Checked;
            spiData.PodPowerLedStates[1] = Pod2CheckBox.Checked;
            spiData.PodPowerLedStates[2] = Pod3CheckBox.Checked;
            spiData.FiveVoltPowerLedOn = FiveVoltCheckBox.Checked;
            spiData.ThreeVoltPowerLedOn = ThreeVoltCheckBox.Checked;

            if (BoardTestInterface.WriteFrontPanelSpiData(spiData))
            {
                ReportProgressItem(String.Format("Front panel SPI chain write succeded on {0} at {1}",
                                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), "Ready");
            }
            else
            {
                ReportProgressItem(String.Format("Front panel SPI chain write failed on {0} at {1} error code: {2} error data: {3}",
                                                                                                DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                                                                BoardTestInterface.LastParseErrorCode, BoardTestInterface.LastParseErrorMessage),"Failed", e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
        }

        private void InitializeMainDspTestTabPage()
        {
            PHOENIX_REVISION revision;
            if (BoardTestInterface.ReadMainDspRevision(out revision))
            {
                MainDSPRevision.Text = String.Format("{0}.{1}.{2}.{3}", revision.Major,revision.Minor,revision.Build,revision.Development);
            }
            else
            {
                MainDSPRevision.Text = String.Format("{0}.{1}.{2}.{3}", "?","?", "?","?");            
            }

            DDR2MemoryStartAddress.Value = 0xE0000000u;
            DDR2MemoryAddressLength.Value = 0x00;

            MemoryFillTestButton.Checked = true;
            
            RebootAfterMainDspFlashCheckBox.Checked = false;
            RebootAfterEncoderDspFlashCheckBox.Checked = false;
            RebootAfterFpgaFlashCheckBox.Checked = false;
        }

        private bool VerifyHexFileName(String FilePath, String Prefix, String Description)
        {
            if (!Path.GetFileName(FilePath).StartsWith(Prefix, StringComparison.InvariantCultureIgnoreCase))
            {
                if (DialogResult.Yes != MessageBox.Show(
                    String.Format("This file doesn't appear to be a {0} hex file because it doesn't start with \"{1}\"\n\nAre you sure you want to flash with it?", Description, Prefix),
                            this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return false;
                }
            }
            return true;
        }

        private void FlashMainDSPButton_Click(object sender, EventArgs e)
        {
            // The shared worker may still be ending a cancelled run; starting it then throws.
            if (BoardTestBackgroundWorker.IsBusy)
            {
                return;
            }

            BACK_GROUND_BOARD_TESTS_RUN_ARG bgTest;
            bgTest = new BACK_GROUND_BOARD_TESTS_RUN_ARG();
            FLASH_MEMORY_ARGS flashMemoryArg;
            flashMemoryArg = new FLASH_MEMORY_ARGS();

            using OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = "hex";
            openDialog.Filter = "Hex files (*.hex)|*.hex";

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                if (VerifyHexFileName(openDialog.FileName, "main.", "Main DSP") == false)
                {
                    return;
                }
                flashMemoryArg.FileName = openDialog.FileName;
                flashMemoryArg.bReboot = RebootAfterMainDspFlashCheckBox.Checked;
                bgTest.RunThisTest = eBACK_GROUND_BOARD_TESTS.FLASH_MAIN_CODE;
                bgTest.OptionalTestArgs = flashMemoryArg;
                BoardTestBackgroundWorker.WorkerReportsProgress = true;
                BoardTestBackgroundWorker.RunWorkerAsync(bgTest);
                AdjustCalibrationTabPage(false, false, false, false);
                AdjustBoardTestTabPage(false, true);
                AdjustBoardIdentityTabPage(false);
            }
        }

        private void DDR2MemoryStartAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DDR2MemoryStartAddress.Value > 0xEFFFFFFFu || DDR2MemoryStartAddress.Value < 0xE0000000u)
            {
                MainErrorProvider.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
                MainErrorProvider.SetError((Control)sender, String.Format( "DDR2 start address must be greater than {0:X} and less that {1:X}", 0xE0000000u, 0xEFFFFFFFu));
                e.Cancel = true;
            }
            else
            {
                MainErrorProvider.SetError((Control)sender, "");
            }
        }

        private void DDR2MemoryAddressLength_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DDR2MemoryAddressLength.Value > 0x0FFFFFFFu || DDR2MemoryAddressLength.Value < 0 /* min length */ )
            {
                MainErrorProvider.SetIconAlignment((Control)sender, ErrorIconAlignment.MiddleRight);
                MainErrorProvider.SetError((Control)sender, String.Format("DDR2 address length must be greater than {0:X} and less that {1:X}", 0, 0x0FFFFFFFu));
                e.Cancel = true;
            }
            else
            {
                MainErrorProvider.SetError((Control)sender, "");
            }
        }

        private void StartDDR2MemoryTestButton_Click(object sender, EventArgs e)
        {
            // The shared worker may still be ending a cancelled run; starting it then throws.
            if (BoardTestBackgroundWorker.IsBusy)
            {
                return;
            }

            BACK_GROUND_BOARD_TESTS_RUN_ARG bgTest;
            bgTest = new BACK_GROUND_BOARD_TESTS_RUN_ARG();
            DDR2_MEMORY_TEST_ARG ddr2Args;
            ddr2Args = new DDR2_MEMORY_TEST_ARG();
            ddr2Args.StartAddress = (uint) DDR2MemoryStartAddress.Value;
            ddr2Args.Length = (uint) DDR2MemoryAddressLength.Value;
            if (MemoryFillTestButton.Checked)
            {
                ddr2Args.WhichTest = eDDR2_MEMORY_TEST.MEMORY_FILL_TEST;
            }
            else if (MemoryAddressTestButton.Checked)
            {
                ddr2Args.WhichTest = eDDR2_MEMORY_TEST.MEMORY_ADDRESS_TEST;
            }
            else if (MemoryWalkingTestButton.Checked)
            {
                ddr2Args.WhichTest = eDDR2_MEMORY_TEST.MEMORY_WALKING_TEST;
            }
            else
            {
                ddr2Args.WhichTest = eDDR2_MEMORY_TEST.MEMORY_BYTE_STROBE_TEST;
            }
            bgTest.RunThisTest = eBACK_GROUND_BOARD_TESTS.DDR2_MEMORY;
            bgTest.OptionalTestArgs = ddr2Args;
            BoardTestBackgroundWorker.WorkerReportsProgress = true;
            BoardTestBackgroundWorker.RunWorkerAsync( bgTest );
            AdjustCalibrationTabPage(false, false, false, false);
            AdjustBoardTestTabPage(false, true);
            AdjustBoardIdentityTabPage(false);
        }

        private void DDR2MemoryContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DDR2MemoryContextMenuStrip.Items.Clear();
            if (DDR2MemoryContextMenuStrip.SourceControl == DDR2MemoryStartAddress)
            {
                DDR2MemoryContextMenuStrip.Items.Add( "Insert DDR2 base address", MyImageList.Images["plus"]);
            }
            else if (DDR2MemoryContextMenuStrip.SourceControl == DDR2MemoryAddressLength)
            {
                DDR2MemoryContextMenuStrip.Items.Add("Insert remaining DDR2 length", MyImageList.Images["plus"]);
            }
            DDR2MemoryContextMenuStrip.Items.Add("-");
            DDR2MemoryContextMenuStrip.Items.Add("Cut",MyImageList.Images["cross"]);
            DDR2MemoryContextMenuStrip.Items.Add("Copy",MyImageList.Images["bullet"]);
            DDR2MemoryContextMenuStrip.Items.Add("Paste", MyImageList.Images["bullet2"]);
            DDR2MemoryContextMenuStrip.Items.Add("-");
            DDR2MemoryContextMenuStrip.Items.Add("Select All", MyImageList.Images["ok"]);
        }

        private void DDR2MemoryContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (DDR2MemoryContextMenuStrip.SourceControl == DDR2MemoryStartAddress)
            {
                if (e.ClickedItem.Text.Equals("Insert DDR2 base address"))
                {
                    DDR2MemoryStartAddress.Text = String.Format("{0:X}", 0xE0000000u);
                }
                else if (e.ClickedItem.Text.Equals("Cut"))
                {
                    DDR2MemoryStartAddress.Cut();
                }
                else if (e.ClickedItem.Text.Equals("Copy"))
                {
                    DDR2MemoryStartAddress.Copy();
                }
                else if (e.ClickedItem.Text.Equals("Paste"))
                {
                    DDR2MemoryStartAddress.Paste();
                }
                else if (e.ClickedItem.Text.Equals("Select All"))
                {
                    DDR2MemoryStartAddress.SelectAll();
                }
            }
            else if (DDR2MemoryContextMenuStrip.SourceControl == DDR2MemoryAddressLength)
            {
                if (e.ClickedItem.Text.Equals("Insert remaining DDR2 length"))
                {
                    uint iLen;
                    if (DDR2MemoryStartAddress.Value >= 0xE0000000u && DDR2MemoryStartAddress.Value < 0xEFFFFFFFu)
                    {
                        iLen = 0xEFFFFFFFu - DDR2MemoryStartAddress.Value;
                    }
                    else
                    {
                        iLen = 0;
                    }
                    DDR2MemoryAddressLength.Text = String.Format("{0:X}", iLen);
                }
                else if (e.ClickedItem.Text.Equals("Cut"))
                {
                    DDR2MemoryAddressLength.Cut();
                }
                else if (e.ClickedItem.Text.Equals("Copy"))
                {
                    DDR2MemoryAddressLength.Copy();
                }
                else if (e.ClickedItem.Text.Equals("Paste"))
                {
                    DDR2MemoryAddressLength.Paste();
                }
                else if (e.ClickedItem.Text.Equals("Select All"))
                {
                    DDR2MemoryAddressLength.SelectAll();
                }
            }
        }
    }
}
