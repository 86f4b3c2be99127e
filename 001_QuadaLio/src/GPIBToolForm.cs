/*
 * Lets the user pick one of three voltage source models, open it by board ID and address, send a
 * command from a preset list and see any reply. The constructor fills in the board ID, the address
 * and an IP string from configuration. OpenVoltageSource builds the device object for the checked
 * radio button, opens it, switches it to operational and loads that model's commands into the
 * combo box. The single InfVoltageSource field holds the open device. Close, Exit and Dispose each
 * close it if it is set. UpdateButtons flips every control between the open and closed layouts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuadaLio
{
    public class GPIBToolForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label txtBoardID;
        private System.Windows.Forms.Label txtPrimaryAddress;
        private System.Windows.Forms.TextBox BoardID;
        private System.Windows.Forms.TextBox PrimaryAddress;
        private System.Windows.Forms.Button OpenDeviceButton;
        private System.Windows.Forms.Button CloseDeviceButton;
        private System.Windows.Forms.Label txtCommand;
        private System.Windows.Forms.Button SendCommandButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox CommandComboBox;
        private System.Windows.Forms.TextBox ResponseTextBox;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Passed to each device constructor.
        /// </summary>
        private ProductionTestForm MyParent;
        /// <summary>
        /// Holds the device that is open now, or null when none is open. Open failures, Close
        /// Device and Exit all set it back to null.
        /// </summary>
        private IVoltageSource InfVoltageSource = null;
        private System.Windows.Forms.RadioButton HP3245AVoltageSourceButton;
        private System.Windows.Forms.RadioButton Fluke5440BAFVoltageSourceButton;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Each list is loaded into the combo box after an open, and its first entry is
        /// preselected. The combo box uses the default editable style, so the user can also type a
        /// command that is not in the list.
        /// </summary>
        string[] HP3245ACommands =
                                { "ID?",
                                  "RST",
                                  "SCRATCH",
                                  "APPLY DCV 3.5",
                                  "OUTPUT?"
                                };
         string[] Fluke5440BAFCommands =
                                {   "GVRS",
                                    "RESET",
                                    "STBY",
                                    "OPER",
                                    "GVLM",
                                    "GOUT",
                                    "SOUT +3.5"
                                } ;
        /// <summary>
        /// Passed to each device constructor alongside MyParent.
        /// </summary>
        string strIpAddress = "";
        private System.Windows.Forms.RadioButton ADR6161VoltageSourceButton;
        string[] ADR6161Commands =
                                {   "OP,E",
                                    "SB,H",
                                    "D5.0V",
                                    "D-5.0V",
                                    "D0.0V",
                                    "*IDN?"
                                   
                                } ;


        /// <summary>
        /// Overwrites the designer's default board ID "0" and address "9" with the configured
        /// values.
        /// </summary>
        public GPIBToolForm(ProductionTestForm Parent, ConfigurationSettings configSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MyParent = Parent;
            BoardID.Text = configSettings.BoardId.ToString();
            PrimaryAddress.Text = configSettings.VoltageSourceAddress.ToString();
            strIpAddress = configSettings.EthernetIPAddress_GPIB;
            InfVoltageSource = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closes any open device when the form is disposed, without the standby step that
                // Close Device performs.
                if (InfVoltageSource != null)
                {
                    InfVoltageSource.Close();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtBoardID = new System.Windows.Forms.Label();
            this.txtPrimaryAddress = new System.Windows.Forms.Label();
            this.BoardID = new System.Windows.Forms.TextBox();
            this.PrimaryAddress = new System.Windows.Forms.TextBox();
            this.OpenDeviceButton = new System.Windows.Forms.Button();
            this.CloseDeviceButton = new System.Windows.Forms.Button();
            this.txtCommand = new System.Windows.Forms.Label();
            this.CommandComboBox = new System.Windows.Forms.ComboBox();
            this.SendCommandButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ResponseTextBox = new System.Windows.Forms.TextBox();
            this.ExitButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.HP3245AVoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.Fluke5440BAFVoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.ADR6161VoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtBoardID
            // 
            this.txtBoardID.Location = new System.Drawing.Point(21, 9);
            this.txtBoardID.Name = "txtBoardID";
            this.txtBoardID.Size = new System.Drawing.Size(100, 16);
            this.txtBoardID.TabIndex = 0;
            this.txtBoardID.Text = "GPIB Board ID:";
            // 
            // txtPrimaryAddress
            // 
            this.txtPrimaryAddress.Location = new System.Drawing.Point(127, 8);
            this.txtPrimaryAddress.Name = "txtPrimaryAddress";
            this.txtPrimaryAddress.Size = new System.Drawing.Size(112, 17);
            this.txtPrimaryAddress.TabIndex = 1;
            this.txtPrimaryAddress.Text = "GPIB Address (0-30):";
            // 
            // BoardID
            // 
            this.BoardID.Location = new System.Drawing.Point(24, 28);
            this.BoardID.Name = "BoardID";
            this.BoardID.Size = new System.Drawing.Size(56, 20);
            this.BoardID.TabIndex = 4;
            this.BoardID.Text = "0";
            this.toolTip1.SetToolTip(this.BoardID, "This is the assigned GPIB board ID.");
            // 
            // PrimaryAddress
            // 
            this.PrimaryAddress.Location = new System.Drawing.Point(130, 28);
            this.PrimaryAddress.Name = "PrimaryAddress";
            this.PrimaryAddress.Size = new System.Drawing.Size(56, 20);
            this.PrimaryAddress.TabIndex = 5;
            this.PrimaryAddress.Text = "9";
            this.toolTip1.SetToolTip(this.PrimaryAddress, "This is the GPIB address of the device.");
            // 
            // OpenDeviceButton
            // 
            this.OpenDeviceButton.Location = new System.Drawing.Point(218, 26);
            this.OpenDeviceButton.Name = "OpenDeviceButton";
            this.OpenDeviceButton.Size = new System.Drawing.Size(75, 24);
            this.OpenDeviceButton.TabIndex = 6;
            this.OpenDeviceButton.Text = "Open";
            this.toolTip1.SetToolTip(this.OpenDeviceButton, "This opens the seleced voltage source device.");
            this.OpenDeviceButton.Click += new System.EventHandler(this.OpenDevice_Click);
            // 
            // CloseDeviceButton
            // 
            this.CloseDeviceButton.Enabled = false;
            this.CloseDeviceButton.Location = new System.Drawing.Point(305, 28);
            this.CloseDeviceButton.Name = "CloseDeviceButton";
            this.CloseDeviceButton.Size = new System.Drawing.Size(75, 23);
            this.CloseDeviceButton.TabIndex = 7;
            this.CloseDeviceButton.Text = "Close Device";
            this.toolTip1.SetToolTip(this.CloseDeviceButton, "This closes the selected voltage source device.");
            this.CloseDeviceButton.Click += new System.EventHandler(this.CloseDevice_Click);
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(21, 115);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(100, 16);
            this.txtCommand.TabIndex = 8;
            this.txtCommand.Text = "Command:";
            // 
            // CommandComboBox
            // 
            this.CommandComboBox.Enabled = false;
            this.CommandComboBox.Location = new System.Drawing.Point(20, 134);
            this.CommandComboBox.Name = "CommandComboBox";
            this.CommandComboBox.Size = new System.Drawing.Size(219, 21);
            this.CommandComboBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.CommandComboBox, "These are a list of discovery command to send to the device.");
            // 
            // SendCommandButton
            // 
            this.SendCommandButton.Enabled = false;
            this.SendCommandButton.Location = new System.Drawing.Point(305, 133);
            this.SendCommandButton.Name = "SendCommandButton";
            this.SendCommandButton.Size = new System.Drawing.Size(75, 23);
            this.SendCommandButton.TabIndex = 10;
            this.SendCommandButton.Text = "Send";
            this.toolTip1.SetToolTip(this.SendCommandButton, "This sends the command to the selected voltage source device.");
            this.SendCommandButton.Click += new System.EventHandler(this.SendCommandButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(21, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "Response (if query):";
            // 
            // ResponseTextBox
            // 
            this.ResponseTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.ResponseTextBox.Location = new System.Drawing.Point(20, 190);
            this.ResponseTextBox.Name = "ResponseTextBox";
            this.ResponseTextBox.ReadOnly = true;
            this.ResponseTextBox.Size = new System.Drawing.Size(360, 20);
            this.ResponseTextBox.TabIndex = 12;
            this.toolTip1.SetToolTip(this.ResponseTextBox, "This is the response to the send command if a query command was sent.");
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(164, 231);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(75, 23);
            this.ExitButton.TabIndex = 14;
            this.ExitButton.Text = "Exit";
            this.toolTip1.SetToolTip(this.ExitButton, "This exits the dialog.");
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // HP3245AVoltageSourceButton
            // 
            this.HP3245AVoltageSourceButton.AutoSize = true;
            this.HP3245AVoltageSourceButton.Checked = true;
            this.HP3245AVoltageSourceButton.Location = new System.Drawing.Point(24, 82);
            this.HP3245AVoltageSourceButton.Name = "HP3245AVoltageSourceButton";
            this.HP3245AVoltageSourceButton.Size = new System.Drawing.Size(74, 17);
            this.HP3245AVoltageSourceButton.TabIndex = 15;
            this.HP3245AVoltageSourceButton.TabStop = true;
            this.HP3245AVoltageSourceButton.Text = "HP 3245A";
            this.toolTip1.SetToolTip(this.HP3245AVoltageSourceButton, "This is the voltage source selection.");
            this.HP3245AVoltageSourceButton.UseVisualStyleBackColor = true;
            // 
            // Fluke5440BAFVoltageSourceButton
            // 
            this.Fluke5440BAFVoltageSourceButton.AutoSize = true;
            this.Fluke5440BAFVoltageSourceButton.Location = new System.Drawing.Point(104, 82);
            this.Fluke5440BAFVoltageSourceButton.Name = "Fluke5440BAFVoltageSourceButton";
            this.Fluke5440BAFVoltageSourceButton.Size = new System.Drawing.Size(103, 17);
            this.Fluke5440BAFVoltageSourceButton.TabIndex = 16;
            this.Fluke5440BAFVoltageSourceButton.Text = "Fluke 5440B/AF";
            this.toolTip1.SetToolTip(this.Fluke5440BAFVoltageSourceButton, "This is the voltage source selection.");
            this.Fluke5440BAFVoltageSourceButton.UseVisualStyleBackColor = true;
            // 
            // ADR6161VoltageSourceButton
            // 
            this.ADR6161VoltageSourceButton.AutoSize = true;
            this.ADR6161VoltageSourceButton.Location = new System.Drawing.Point(218, 82);
            this.ADR6161VoltageSourceButton.Name = "ADR6161VoltageSourceButton";
            this.ADR6161VoltageSourceButton.Size = new System.Drawing.Size(75, 17);
            this.ADR6161VoltageSourceButton.TabIndex = 18;
            this.ADR6161VoltageSourceButton.Text = "AD R6161";
            this.toolTip1.SetToolTip(this.ADR6161VoltageSourceButton, "This is the voltage source selection.");
            this.ADR6161VoltageSourceButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(21, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 17;
            this.label1.Text = "Voltage Source:";
            // 
            // GPIBToolForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(406, 266);
            this.Controls.Add(this.ADR6161VoltageSourceButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Fluke5440BAFVoltageSourceButton);
            this.Controls.Add(this.HP3245AVoltageSourceButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ResponseTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.SendCommandButton);
            this.Controls.Add(this.CommandComboBox);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.CloseDeviceButton);
            this.Controls.Add(this.OpenDeviceButton);
            this.Controls.Add(this.PrimaryAddress);
            this.Controls.Add(this.BoardID);
            this.Controls.Add(this.txtPrimaryAddress);
            this.Controls.Add(this.txtBoardID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "GPIBToolForm";
            this.Text = "GPIB Discovery";
            this.Load += new System.EventHandler(this.GPIBToolForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void GPIBToolForm_Load(object sender, System.EventArgs e)
        {
            CenterToParent();
        }

        /// <summary>
        /// Picks the layout from OpenDeviceButton.Enabled, not from InfVoltageSource. Each call
        /// therefore flips the state, and it must run once per real open or close. For example,
        /// after a successful open the Open button is still enabled, so the controls switch to the
        /// open layout and the inputs are locked.
        /// </summary>
        private void UpdateButtons()
        {
            if (OpenDeviceButton.Enabled)
            {
                CloseDeviceButton.Enabled = true;
                SendCommandButton.Enabled = true;
                CommandComboBox.Enabled = true;
                OpenDeviceButton.Enabled = false;
                BoardID.Enabled = false;
                PrimaryAddress.Enabled = false;
                HP3245AVoltageSourceButton.Enabled = false;
                Fluke5440BAFVoltageSourceButton.Enabled = false;
                ADR6161VoltageSourceButton.Enabled = false;
            }
            else
            {
                CloseDeviceButton.Enabled = false;
                SendCommandButton.Enabled = false;
                CommandComboBox.Enabled = false;
                OpenDeviceButton.Enabled = true;
                BoardID.Enabled = true;
                PrimaryAddress.Enabled = true;
                HP3245AVoltageSourceButton.Enabled = true;
                Fluke5440BAFVoltageSourceButton.Enabled = true;
                ADR6161VoltageSourceButton.Enabled = true;
            }
        }

        private void OpenDevice_Click(object sender, System.EventArgs e)
        {
            eVOLTAGE_SOURCE_MODEL VSModel;

            // If neither the HP nor the Fluke button is checked, the ADR6161 model is chosen.
            if(HP3245AVoltageSourceButton.Checked)
                VSModel = eVOLTAGE_SOURCE_MODEL.HP3245A;
            else if(Fluke5440BAFVoltageSourceButton.Checked)
                VSModel = eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF;
            else
                VSModel = eVOLTAGE_SOURCE_MODEL.ADR6161;

            // The controls switch to the open state only when the source opened.
            if (OpenVoltageSource(VSModel))
            {
                UpdateButtons();
            }
        }

        /// <summary>
        /// Any exception, including a non-numeric board ID or an address outside 0-255, is shown in
        /// a message box instead of propagating. Returns false, with no source held, when the
        /// source did not open.
        /// </summary>
        private bool OpenVoltageSource(eVOLTAGE_SOURCE_MODEL VoltageSource)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clears the previous model's commands first, so a failed open leaves the list
                // empty.
                CommandComboBox.Items.Clear();

                // Closes any device still held before the field is replaced.
                if(InfVoltageSource != null)
                {
                    InfVoltageSource.Close();
                }

                string []SelectedModeCommandList;

                switch(VoltageSource)
                {
                    // Any unlisted model value falls through to the HP3245A case.
                    default:
                    case eVOLTAGE_SOURCE_MODEL.HP3245A:
                        InfVoltageSource = (IVoltageSource)new HP3245ADevice(MyParent, strIpAddress);                        
                        SelectedModeCommandList = HP3245ACommands;
                        break;
                    case eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF:
                        InfVoltageSource = (IVoltageSource)new Fluke5440BAFDevice(MyParent, strIpAddress);
                        SelectedModeCommandList = Fluke5440BAFCommands;
                        break;
                     case eVOLTAGE_SOURCE_MODEL.ADR6161:
                        InfVoltageSource = (IVoltageSource)new ADR6161Device(MyParent, strIpAddress);
                        SelectedModeCommandList = ADR6161Commands;
                        break;
                }

                // A false result returns without a message from this form, and the new device
                // object is dropped. Parsing happens only after the device object is built, so bad
                // text also discards that object through the catch block below.
                if (!InfVoltageSource.Open(Convert.ToInt32(BoardID.Text), Convert.ToByte(PrimaryAddress.Text)))
                {
                    InfVoltageSource = null;
                    return false;
                }
                // Runs only after a successful open. If it throws, the catch block drops the
                // reference and the method returns false.
                InfVoltageSource.SetCalibratorOperational();

                foreach (string item in SelectedModeCommandList)
                {
                    CommandComboBox.Items.Add(item);
                }
                // Every command list is non-empty, so index 0 always exists and Send has text
                // ready.
                CommandComboBox.SelectedIndex = 0;
                return true;
            }
            catch (Exception ex)
            {
                InfVoltageSource = null;
                MessageBox.Show(this, ex.Message);
                return false;
            }
            finally
            {
                // Restores the cursor on the success path, the false path and the exception path.
                Cursor.Current = Cursors.Default;
            }
        }

        
        /// <summary>
        /// Puts the device in standby before closing it. UpdateButtons runs even when no device is
        /// held, which still returns the controls to the closed layout.
        /// </summary>
        private void CloseDevice_Click(object sender, System.EventArgs e)
        {
            if(InfVoltageSource != null)
            {
                InfVoltageSource.SetCalibratorStandby();
                InfVoltageSource.Close();
                InfVoltageSource = null;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Closes the device without standby and clears the field, so Dispose later finds nothing
        /// to close.
        /// </summary>
        private void ExitButton_Click(object sender, System.EventArgs e)
        {
            if(InfVoltageSource != null)
            {
                InfVoltageSource.Close();
                InfVoltageSource = null;
            }
            Close();
        }

        private void SendCommandButton_Click(object sender, System.EventArgs e)
        {
            try			
            {
                Cursor.Current = Cursors.WaitCursor;
                if (InfVoltageSource != null)
                {
                    string strResponse;

                    // Sends whatever text the combo box holds, typed or selected. The reply
                    // out-parameter is shown even for commands that are not queries.
                    InfVoltageSource.WriteCommand(CommandComboBox.Text, out strResponse);
                    ResponseTextBox.Text = strResponse;
                }
            }
            catch (Exception exp)
            {
                // The form's title is used as the message box caption.
                MessageBox.Show(this, exp.Message, Text);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
