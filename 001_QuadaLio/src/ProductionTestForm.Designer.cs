using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;

namespace QuadaLio
{
    partial class ProductionTestForm
    {

        private void FlashBoardIdentityButton_Click(object sender, EventArgs e)
        {
            BOARD_IDENTITY_DATA boardID;
            boardID = new BOARD_IDENTITY_DATA();

            byte[] nu = new byte[] { 0, 0x09, 0x1f };

            MACAddress.OUIBytes  = nu;
            MACAddress2.OUIBytes = nu;

            boardID.MacAddress  = MACAddress.MACAddressBytes;
            boardID.MacAddress2 = MACAddress2.MACAddressBytes;

            // Check whether the MAC address has been used before
            bool macUsed = IsMACUsed(boardID.MacAddress);

            // only care if this one is enabled
            bool macUsed2 = false;
            if (MACAddress2.Enabled)
            {
                if (boardID.MacAddress2.SequenceEqual(boardID.MacAddress))
                {
                    MessageBox.Show(this, "MAC Addressess must be unique.  The two MAC addresses are the same",
                        "MAC Address Used!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                
                macUsed2 = IsMACUsed(boardID.MacAddress2);
            }

            if ((!macUsed && !macUsed2) || (txtMACPassword.Text == "andmac")) 
            {
                lblMacPassword.Visible = false;
                txtMACPassword.Visible = false;

                boardID.ProductionDate.Day   = (UInt16)ProductionDate.Value.Day;
                boardID.ProductionDate.Month = (UInt16)ProductionDate.Value.Month;
                boardID.ProductionDate.Year  = (UInt16)ProductionDate.Value.Year;
                boardID.SerialNumber = SerialNumber.Value;
                if (SlaveOnlyAccessRadioButton.Checked)
                {
                    boardID.eBoardAccessLevel = eBOARD_ACCESS_LEVEL.BOARD_ACCESS_SLAVE_ONLY;
                }
                else
                {
                    boardID.eBoardAccessLevel = eBOARD_ACCESS_LEVEL.BOARD_ACCESS_ALL;
                }
                boardID.EngineeringChangeOrder     = EngineeringChangeOrder.Value;
                boardID.ProductModificationNumber = ProductModificationNumber.Value;

                UpdateStatusLabel("Updating Main Board");
                ProductionTestProgressBar.Visible = true;
                ProductionTestProgressBar.Style = ProgressBarStyle.Marquee;

                Thread theThread = new Thread(FlashMainBoardIdentify);
                theThread.Start(boardID);
                while (theThread.IsAlive)
                {
                    Application.DoEvents();
                }
                if (m_bFlashIdentifyRet)
                {
                    if (!macUsed)
                    {
                        m_MACList.Add(new MACAddressSave(boardID.MacAddress));
                    }
                    if (MACAddress2.Enabled && !macUsed2)
                    {
                        m_MACList.Add(new MACAddressSave(boardID.MacAddress2));
                    }
                    SaveMACAddresses();
                    if (RebootAfterBoardIdentityFlashCheckBox.Checked)
                    {
                        UpdateStatusLabel("Waiting For Reboot");
                        theThread = new Thread(WaitForRebootThread);
                        theThread.Start(TheConfigurationSettings.EthernetIPAddress);
                        while (theThread.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        DisconnectPhoenix(false);
                        TheProductionTest.FlushARPCache(false);
                        FindDevice();
                    }
                    else
                    {
                        MessageBox.Show(this, "Phoenix board was flashed successfully.\nPhoenix will need to be re-booted and the ARP cache flushed for the\nnew data to be applied and communication to be re-established.", "Board Identity Flashed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    InitializeBoardIdentityTabPage();
                    AddProgressString(String.Format("Successfully saved board identity data to flash on {0} at {1} : MACAddress {2} Serial Number {3} Production Date {4} Board Access Level {5} ECO {6} PMN {7}",
                                                                  DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString(),
                                                                  MACAddress.MACAddressFormated, SerialNumber.Value, ProductionDate.Value, boardID.eBoardAccessLevel.ToString(),
                                                                  EngineeringChangeOrder.Value, ProductModificationNumber.Value));
                }
                else
                {
                    AddProgressString(String.Format("Failed to save board identity data to flash on {0} at {1}",
                                                               DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                }
            }
            else
            {
                MessageBox.Show(this, "MAC Address already used.  Make sure you have entered the MAC correctly and overide if replacing main board",
                       "MAC Address Used!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lblMacPassword.Visible = true;
                txtMACPassword.Visible = true;
                
            }

            ProductionTestProgressBar.Visible = false;
            ProductionTestProgressBar.Style = ProgressBarStyle.Continuous;
            UpdateStatusLabel("");
        }

        private bool RefreshBoardIdentity()
        {
            BOARD_IDENTITY_DATA boardID;
            bool ret = true;
			
            if (BoardIdentityInterface.GetBoardIdentity(out boardID))
            {
                if (ValidateBoardIdentityData(ref boardID))
                {
                    MACAddress.MACAddressBytes = boardID.MacAddress;
                    MACAddress2.MACAddressBytes = boardID.MacAddress2;
                    SerialNumber.Value = boardID.SerialNumber;

                    uiTestSerialNumber = System.Convert.ToUInt32(SerialNumber.Text);

                    if (m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                    {
                        int iCalTargetIndex = cboCalTarget.SelectedIndex;
                        if (iCalTargetIndex <= 0) 
                        {   // Falcon
                            strTestFileFolder = string.Format("C3-MP" + uiTestSerialNumber.ToString("D10"));
                        }
                        else
                        {   // Valkyrie
                            BOARD_IDENTITY_EXPANSION_DATA boardExpIId = new BOARD_IDENTITY_EXPANSION_DATA();
                            if (TheProductionTest.GetBoardExpansionIdentity(10u, (uint) (iCalTargetIndex - 1), out boardExpIId))
                            {
                                uiTestSerialNumber = boardExpIId.SerialNumber;
                                strTestFileFolder = string.Format("C3-VI" + uiTestSerialNumber.ToString("D10"));
                            }
                        }
                    }
                    else if (m_eConnectionType == eConnectionType.CONNECTED_AM2)
                    {
                        strTestFileFolder = string.Format("AM2-" + uiTestSerialNumber.ToString("D10"));
                    }
                    else
                    {
                        strTestFileFolder = MACAddress.MACAddressFormated;
                    }

                    DateTime previousProductionDate = new DateTime((int)boardID.ProductionDate.Year, (int)boardID.ProductionDate.Month, (int)boardID.ProductionDate.Day);
                    ProductionDate.Value = previousProductionDate;

                    if (boardID.eBoardAccessLevel == eBOARD_ACCESS_LEVEL.BOARD_ACCESS_ALL)
                    {
                        SlaveOnlyAccessRadioButton.Checked = false;
                    }
                    else
                    {
                        SlaveOnlyAccessRadioButton.Checked = true;
                    }
                    AllAccessRadioButton.Checked = !SlaveOnlyAccessRadioButton.Checked;
                    EngineeringChangeOrder.Value    = boardID.EngineeringChangeOrder;
                    ProductModificationNumber.Value = boardID.ProductModificationNumber;
                }
                else
                {
                    MACAddress.OUIBytes = new byte[] { 0, 0x09, 0x1f };
                    MACAddress.NICSpecificBytes = new byte[3];

                    SerialNumber.Value = 0;

                    AddProgressString(String.Format("Board identity data found to be invalid on {0} at {1}",
                                                    DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                    ret=false;
                }
            }
            else
            {
                AddProgressString(string.Format("Error returned from GetBoardIdentity : Error code: {0} Error Data: {1}",
                                                             TheProductionTest.LastParseErrorCode, TheProductionTest.LastParseErrorMessage));
                ret=false;
            }
            return ret;
        }


        private void SlaveOnlyAccessRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            FlashBoardIdentityButton.Enabled = true;
            RebootAfterBoardIdentityFlashCheckBox.Enabled = true;
        }

        private void SaveMACAddresses()
        {
            FileStream fs = new FileStream(@"macaddr.dat",FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, m_MACList);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                fs.Close();
            }
        }

        private void btnCreateBinary_Click(object sender, EventArgs e)
        {
            string[] TestResultsDirList=Directory.GetDirectories(TheConfigurationSettings.LogFileDirectory);
            m_MACList.Clear();
            int iCreatedEntries=0;

            foreach (string filename in TestResultsDirList)
            {
                if (filename.Contains("00-09-1F"))
                {
                    int macStart = filename.LastIndexOf("\\")+1;
                    string strMac = filename.Substring(macStart);
                    string[] MACValues = strMac.Split('-');
                    byte[]MACAddressValue = new byte[6];
                    int index = 0;
                    foreach (string hexvalue in MACValues)
                    {
                        MACAddressValue[index++]=System.Convert.ToByte(hexvalue,16);
                    }
                    iCreatedEntries++;
                    m_MACList.Add(new MACAddressSave(MACAddressValue));
                }
            }
            SaveMACAddresses();
            MessageBox.Show(this, String.Format("Added {0} MAC Entries",iCreatedEntries), "MAC Entries Added", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            btnCreateBinary.Visible=false;
        }

        private void btnViewMAC_Click(object sender, EventArgs e)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"macaddr.txt",false);
                int index=0;
                foreach (MACAddressSave mac in m_MACList)
                {
                    index++;
                    sw.WriteLine("{0}\t{1}",index,mac.Text);
                }
                sw.Close();
                System.Diagnostics.Process.Start("macaddr.txt");

            }
            catch (System.Exception )
            {
                MessageBox.Show(this,"Error creating and viewing MAC Address text file");
            }

        }

        private void SetBoardInfo_Click(object sender, EventArgs e)
        {
            uint board = System.Convert.ToUInt32(cboBoard.Text);
            IdentityForm theIdentityForm = new IdentityForm(TheProductionTest, board);


            BOARD_IDENTITY_EXPANSION_DATA data = new BOARD_IDENTITY_EXPANSION_DATA();
            if (TheProductionTest.GetBoardExpansionIdentity(20u, board - 1, out data)==true)
            {
                if (data.BoardType == uint.MaxValue)
                {
                    data.BoardType = 20u;
                    data.SerialNumber = 0;
                    data.EngineeringChangeOrder = 0;
                    data.ProductModificationNumber = 0;
                    DateTime dt = DateTime.Now;
                    data.ProductionDate.Month = (ushort)dt.Month;
                    data.ProductionDate.Day = (ushort)dt.Day;
                    data.ProductionDate.Year = (ushort)dt.Year;
                    data.ProductionModDate.Month = (ushort)dt.Month;
                    data.ProductionModDate.Day = (ushort)dt.Day;
                    data.ProductionModDate.Year = (ushort)dt.Year;
                }
                theIdentityForm.IdentitySettings = data;
                UpdateStatusLabel("");
                theIdentityForm.ShowDialog();

                if (theIdentityForm.DialogResult == DialogResult.Yes)
                {
                    UpdateStatusLabel("Updated C3-VI Board Identity");
                }
                else if (theIdentityForm.DialogResult == DialogResult.Cancel)
                {
                    UpdateStatusLabel("Failed to Set C3-VI Board Identity");
                }
            }
            else
            {
                UpdateStatusLabel("Error reading expansion board identity");
            }
        }
    }
}
