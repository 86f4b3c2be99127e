namespace QuadaLio
{
    partial class ConfigurationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            this.label1 = new System.Windows.Forms.Label();
            this.BoardId = new ProductionTestControlsLib.NumericTextBox();
            this.VoltageSourceAddress = new ProductionTestControlsLib.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.DacMuxAddress = new ProductionTestControlsLib.NumericTextBox();
            this.GPIBToolButton = new System.Windows.Forms.Button();
            this.SaveGPIBConfigurationButton = new System.Windows.Forms.Button();
            this.GPIBConfigurationTabPage = new System.Windows.Forms.TabPage();
            this.ToleranceGroupBox = new System.Windows.Forms.GroupBox();
            this.rdoC3_VI = new System.Windows.Forms.RadioButton();
            this.rdoC3_MP = new System.Windows.Forms.RadioButton();
            this.rdoAM = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SourceVoltageToleranceUpDown = new System.Windows.Forms.DomainUpDown();
            this.VoltageToleranceUpDown = new System.Windows.Forms.DomainUpDown();
            this.VerfificationToleranceLabel = new System.Windows.Forms.Label();
            this.GPIBDriverGroupBox = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ipAddressGPIB = new IPAddressControlLib.IPAddressControl();
            this.DACMUXGroupBox = new System.Windows.Forms.GroupBox();
            this.VoltageSourceGroupBox = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Fluke5440BAFVoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.HP3245AVoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.ADR6161VoltageSourceButton = new System.Windows.Forms.RadioButton();
            this.ExitButton = new System.Windows.Forms.Button();
            this.ConfigurationTabControl = new System.Windows.Forms.TabControl();
            this.LogFileConfigurationTabPage = new System.Windows.Forms.TabPage();
            this.ExitTwoButton = new System.Windows.Forms.Button();
            this.SaveLogFileConfigurationButton = new System.Windows.Forms.Button();
            this.AppendLogFileCheckBox = new System.Windows.Forms.CheckBox();
            this.SelectLogFileButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.LogFileName = new System.Windows.Forms.TextBox();
            this.EthernetConfigurationTabPage = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.ToolsGroupBox = new System.Windows.Forms.GroupBox();
            this.PingPhoenixButton = new System.Windows.Forms.Button();
            this.FlushArpCacheButton = new System.Windows.Forms.Button();
            this.ConfigurationGroupBox = new System.Windows.Forms.GroupBox();
            this.EthernetAddress = new IPAddressControlLib.IPAddressControl();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.EthernetPortNumber = new ProductionTestControlsLib.NumericTextBox();
            this.SocketSendTimeOutMs = new ProductionTestControlsLib.NumericTextBox();
            this.SocketRecieveTimeOutMs = new ProductionTestControlsLib.NumericTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.EthernetConfigurationSaveButton = new System.Windows.Forms.Button();
            this.MainErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GPIBConfigurationTabPage.SuspendLayout();
            this.ToleranceGroupBox.SuspendLayout();
            this.GPIBDriverGroupBox.SuspendLayout();
            this.DACMUXGroupBox.SuspendLayout();
            this.VoltageSourceGroupBox.SuspendLayout();
            this.ConfigurationTabControl.SuspendLayout();
            this.LogFileConfigurationTabPage.SuspendLayout();
            this.EthernetConfigurationTabPage.SuspendLayout();
            this.ToolsGroupBox.SuspendLayout();
            this.ConfigurationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(26, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Board GPIB ID (dec)";
            // 
            // BoardId
            // 
            this.BoardId.Location = new System.Drawing.Point(140, 45);
            this.BoardId.Name = "BoardId";
            this.BoardId.Size = new System.Drawing.Size(37, 20);
            this.BoardId.TabIndex = 13;
            this.BoardId.Text = "0";
            this.BoardId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.BoardId.Value = ((uint)(0u));
            this.BoardId.Value64 = ((ulong)(0ul));
            this.BoardId.TextChanged += new System.EventHandler(this.GPIBConfiguration_TextChanged);
            // 
            // VoltageSourceAddress
            // 
            this.VoltageSourceAddress.Location = new System.Drawing.Point(24, 101);
            this.VoltageSourceAddress.Name = "VoltageSourceAddress";
            this.VoltageSourceAddress.Size = new System.Drawing.Size(67, 20);
            this.VoltageSourceAddress.TabIndex = 14;
            this.VoltageSourceAddress.Text = "9";
            this.VoltageSourceAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VoltageSourceAddress.Value = ((uint)(9u));
            this.VoltageSourceAddress.Value64 = ((ulong)(9ul));
            this.VoltageSourceAddress.ValueDouble = 9D;
            this.VoltageSourceAddress.TextChanged += new System.EventHandler(this.GPIBConfiguration_TextChanged);
            this.VoltageSourceAddress.Validating += new System.ComponentModel.CancelEventHandler(this.VoltageSourceAddress_Validating);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(21, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 16);
            this.label2.TabIndex = 12;
            this.label2.Text = "GPIB Address (dec)";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(26, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 20);
            this.label5.TabIndex = 2;
            this.label5.Text = "GPIB Address (dec)";
            // 
            // DacMuxAddress
            // 
            this.DacMuxAddress.Location = new System.Drawing.Point(29, 38);
            this.DacMuxAddress.Name = "DacMuxAddress";
            this.DacMuxAddress.Size = new System.Drawing.Size(67, 20);
            this.DacMuxAddress.TabIndex = 4;
            this.DacMuxAddress.Text = "12";
            this.DacMuxAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DacMuxAddress.Value = ((uint)(12u));
            this.DacMuxAddress.Value64 = ((ulong)(12ul));
            this.DacMuxAddress.ValueDouble = 12D;
            this.DacMuxAddress.TextChanged += new System.EventHandler(this.GPIBConfiguration_TextChanged);
            this.DacMuxAddress.Validating += new System.ComponentModel.CancelEventHandler(this.DacMuxAddress_Validating);
            // 
            // GPIBToolButton
            // 
            this.GPIBToolButton.Location = new System.Drawing.Point(228, 197);
            this.GPIBToolButton.Name = "GPIBToolButton";
            this.GPIBToolButton.Size = new System.Drawing.Size(75, 23);
            this.GPIBToolButton.TabIndex = 23;
            this.GPIBToolButton.Text = "Tool...";
            this.GPIBToolButton.Click += new System.EventHandler(this.GPIBToolButton_Click);
            // 
            // SaveGPIBConfigurationButton
            // 
            this.SaveGPIBConfigurationButton.Location = new System.Drawing.Point(134, 197);
            this.SaveGPIBConfigurationButton.Name = "SaveGPIBConfigurationButton";
            this.SaveGPIBConfigurationButton.Size = new System.Drawing.Size(75, 23);
            this.SaveGPIBConfigurationButton.TabIndex = 22;
            this.SaveGPIBConfigurationButton.Text = "Apply";
            this.SaveGPIBConfigurationButton.Click += new System.EventHandler(this.SaveGPIBConfigurationButton_Click);
            // 
            // GPIBConfigurationTabPage
            // 
            this.GPIBConfigurationTabPage.Controls.Add(this.ToleranceGroupBox);
            this.GPIBConfigurationTabPage.Controls.Add(this.GPIBDriverGroupBox);
            this.GPIBConfigurationTabPage.Controls.Add(this.DACMUXGroupBox);
            this.GPIBConfigurationTabPage.Controls.Add(this.VoltageSourceGroupBox);
            this.GPIBConfigurationTabPage.Controls.Add(this.ExitButton);
            this.GPIBConfigurationTabPage.Controls.Add(this.GPIBToolButton);
            this.GPIBConfigurationTabPage.Controls.Add(this.SaveGPIBConfigurationButton);
            this.GPIBConfigurationTabPage.Location = new System.Drawing.Point(4, 22);
            this.GPIBConfigurationTabPage.Name = "GPIBConfigurationTabPage";
            this.GPIBConfigurationTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GPIBConfigurationTabPage.Size = new System.Drawing.Size(658, 231);
            this.GPIBConfigurationTabPage.TabIndex = 0;
            this.GPIBConfigurationTabPage.Text = "Calibration";
            this.GPIBConfigurationTabPage.UseVisualStyleBackColor = true;
            // 
            // ToleranceGroupBox
            // 
            this.ToleranceGroupBox.Controls.Add(this.rdoC3_VI);
            this.ToleranceGroupBox.Controls.Add(this.rdoC3_MP);
            this.ToleranceGroupBox.Controls.Add(this.rdoAM);
            this.ToleranceGroupBox.Controls.Add(this.label8);
            this.ToleranceGroupBox.Controls.Add(this.txtPassword);
            this.ToleranceGroupBox.Controls.Add(this.label7);
            this.ToleranceGroupBox.Controls.Add(this.SourceVoltageToleranceUpDown);
            this.ToleranceGroupBox.Controls.Add(this.VoltageToleranceUpDown);
            this.ToleranceGroupBox.Controls.Add(this.VerfificationToleranceLabel);
            this.ToleranceGroupBox.Location = new System.Drawing.Point(369, 7);
            this.ToleranceGroupBox.Name = "ToleranceGroupBox";
            this.ToleranceGroupBox.Size = new System.Drawing.Size(262, 182);
            this.ToleranceGroupBox.TabIndex = 31;
            this.ToleranceGroupBox.TabStop = false;
            this.ToleranceGroupBox.Text = "Tolerance";
            // 
            // rdoC3_VI
            // 
            this.rdoC3_VI.AutoSize = true;
            this.rdoC3_VI.Location = new System.Drawing.Point(6, 119);
            this.rdoC3_VI.Name = "rdoC3_VI";
            this.rdoC3_VI.Size = new System.Drawing.Size(51, 17);
            this.rdoC3_VI.TabIndex = 9;
            this.rdoC3_VI.Text = "C3-VI";
            this.rdoC3_VI.UseVisualStyleBackColor = true;
            this.rdoC3_VI.CheckedChanged += new System.EventHandler(this.ToleranceSelection_CheckedChanged);
            // 
            // rdoC3_MP
            // 
            this.rdoC3_MP.AutoSize = true;
            this.rdoC3_MP.Location = new System.Drawing.Point(6, 96);
            this.rdoC3_MP.Name = "rdoC3_MP";
            this.rdoC3_MP.Size = new System.Drawing.Size(109, 17);
            this.rdoC3_MP.TabIndex = 8;
            this.rdoC3_MP.Text = "C3-MP/AM2-AUX";
            this.rdoC3_MP.UseVisualStyleBackColor = true;
            this.rdoC3_MP.CheckedChanged += new System.EventHandler(this.ToleranceSelection_CheckedChanged);
            // 
            // rdoAM
            // 
            this.rdoAM.AutoSize = true;
            this.rdoAM.Checked = true;
            this.rdoAM.Location = new System.Drawing.Point(6, 75);
            this.rdoAM.Name = "rdoAM";
            this.rdoAM.Size = new System.Drawing.Size(95, 17);
            this.rdoAM.TabIndex = 7;
            this.rdoAM.TabStop = true;
            this.rdoAM.Text = "AM / AM2-AIN";
            this.rdoAM.UseVisualStyleBackColor = true;
            this.rdoAM.CheckedChanged += new System.EventHandler(this.ToleranceSelection_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(6, 40);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(73, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(121, 85);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(129, 42);
            this.label7.TabIndex = 4;
            this.label7.Text = "Calibration Source Voltage Mimimum Pass Fail Tolerance Range";
            // 
            // SourceVoltageToleranceUpDown
            // 
            this.SourceVoltageToleranceUpDown.Enabled = false;
            this.SourceVoltageToleranceUpDown.Items.Add("±20.0%");
            this.SourceVoltageToleranceUpDown.Items.Add("±17.5%");
            this.SourceVoltageToleranceUpDown.Items.Add("±15.0%");
            this.SourceVoltageToleranceUpDown.Items.Add("±12.5%");
            this.SourceVoltageToleranceUpDown.Items.Add("±10.0%");
            this.SourceVoltageToleranceUpDown.Items.Add("±7.5%");
            this.SourceVoltageToleranceUpDown.Items.Add("±5.0%");
            this.SourceVoltageToleranceUpDown.Location = new System.Drawing.Point(124, 130);
            this.SourceVoltageToleranceUpDown.Name = "SourceVoltageToleranceUpDown";
            this.SourceVoltageToleranceUpDown.ReadOnly = true;
            this.SourceVoltageToleranceUpDown.Size = new System.Drawing.Size(120, 20);
            this.SourceVoltageToleranceUpDown.TabIndex = 3;
            this.SourceVoltageToleranceUpDown.Wrap = true;
            this.SourceVoltageToleranceUpDown.SelectedItemChanged += new System.EventHandler(this.SourceVoltageToleranceUpDown_SelectedItemChanged);
            // 
            // VoltageToleranceUpDown
            // 
            this.VoltageToleranceUpDown.Enabled = false;
            this.VoltageToleranceUpDown.Items.Add("±5.0%");
            this.VoltageToleranceUpDown.Items.Add("±4.5%");
            this.VoltageToleranceUpDown.Items.Add("±4.0%");
            this.VoltageToleranceUpDown.Items.Add("±3.5%");
            this.VoltageToleranceUpDown.Items.Add("±3.0%");
            this.VoltageToleranceUpDown.Items.Add("±2.5%");
            this.VoltageToleranceUpDown.Items.Add("±2.0%");
            this.VoltageToleranceUpDown.Items.Add("±1.5%");
            this.VoltageToleranceUpDown.Items.Add("±1.0%");
            this.VoltageToleranceUpDown.Items.Add("±0.5%");
            this.VoltageToleranceUpDown.Items.Add("±0.25%");
            this.VoltageToleranceUpDown.Items.Add("±0.10%");
            this.VoltageToleranceUpDown.Items.Add("±0.05%");
            this.VoltageToleranceUpDown.Location = new System.Drawing.Point(124, 60);
            this.VoltageToleranceUpDown.Name = "VoltageToleranceUpDown";
            this.VoltageToleranceUpDown.ReadOnly = true;
            this.VoltageToleranceUpDown.Size = new System.Drawing.Size(120, 20);
            this.VoltageToleranceUpDown.TabIndex = 2;
            this.VoltageToleranceUpDown.Wrap = true;
            this.VoltageToleranceUpDown.SelectedItemChanged += new System.EventHandler(this.VoltageToleranceUpDown_SelectedItemChanged);
            // 
            // VerfificationToleranceLabel
            // 
            this.VerfificationToleranceLabel.Location = new System.Drawing.Point(121, 15);
            this.VerfificationToleranceLabel.Name = "VerfificationToleranceLabel";
            this.VerfificationToleranceLabel.Size = new System.Drawing.Size(129, 42);
            this.VerfificationToleranceLabel.TabIndex = 1;
            this.VerfificationToleranceLabel.Text = "Calibration Voltage Mimimum Pass Fail Tolerance Range";
            // 
            // GPIBDriverGroupBox
            // 
            this.GPIBDriverGroupBox.Controls.Add(this.label10);
            this.GPIBDriverGroupBox.Controls.Add(this.ipAddressGPIB);
            this.GPIBDriverGroupBox.Controls.Add(this.BoardId);
            this.GPIBDriverGroupBox.Controls.Add(this.label1);
            this.GPIBDriverGroupBox.Location = new System.Drawing.Point(18, 7);
            this.GPIBDriverGroupBox.Name = "GPIBDriverGroupBox";
            this.GPIBDriverGroupBox.Size = new System.Drawing.Size(195, 82);
            this.GPIBDriverGroupBox.TabIndex = 30;
            this.GPIBDriverGroupBox.TabStop = false;
            this.GPIBDriverGroupBox.Text = "GPIB Driver";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(26, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(18, 16);
            this.label10.TabIndex = 15;
            this.label10.Text = "IP";
            // 
            // ipAddressGPIB
            // 
            this.ipAddressGPIB.AllowInternalTab = false;
            this.ipAddressGPIB.AutoHeight = true;
            this.ipAddressGPIB.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddressGPIB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddressGPIB.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddressGPIB.Location = new System.Drawing.Point(50, 19);
            this.ipAddressGPIB.MinimumSize = new System.Drawing.Size(87, 20);
            this.ipAddressGPIB.Name = "ipAddressGPIB";
            this.ipAddressGPIB.ReadOnly = false;
            this.ipAddressGPIB.Size = new System.Drawing.Size(127, 20);
            this.ipAddressGPIB.TabIndex = 14;
            this.ipAddressGPIB.Text = "...";
            this.ipAddressGPIB.TextChanged += new System.EventHandler(this.GPIBConfiguration_TextChanged);
            // 
            // DACMUXGroupBox
            // 
            this.DACMUXGroupBox.Controls.Add(this.DacMuxAddress);
            this.DACMUXGroupBox.Controls.Add(this.label5);
            this.DACMUXGroupBox.Location = new System.Drawing.Point(18, 116);
            this.DACMUXGroupBox.Name = "DACMUXGroupBox";
            this.DACMUXGroupBox.Size = new System.Drawing.Size(196, 73);
            this.DACMUXGroupBox.TabIndex = 29;
            this.DACMUXGroupBox.TabStop = false;
            this.DACMUXGroupBox.Text = "DAC/MUX ";
            // 
            // VoltageSourceGroupBox
            // 
            this.VoltageSourceGroupBox.Controls.Add(this.label9);
            this.VoltageSourceGroupBox.Controls.Add(this.label4);
            this.VoltageSourceGroupBox.Controls.Add(this.label3);
            this.VoltageSourceGroupBox.Controls.Add(this.Fluke5440BAFVoltageSourceButton);
            this.VoltageSourceGroupBox.Controls.Add(this.HP3245AVoltageSourceButton);
            this.VoltageSourceGroupBox.Controls.Add(this.ADR6161VoltageSourceButton);
            this.VoltageSourceGroupBox.Controls.Add(this.VoltageSourceAddress);
            this.VoltageSourceGroupBox.Controls.Add(this.label2);
            this.VoltageSourceGroupBox.Location = new System.Drawing.Point(220, 7);
            this.VoltageSourceGroupBox.Name = "VoltageSourceGroupBox";
            this.VoltageSourceGroupBox.Size = new System.Drawing.Size(143, 182);
            this.VoltageSourceGroupBox.TabIndex = 28;
            this.VoltageSourceGroupBox.TabStop = false;
            this.VoltageSourceGroupBox.Text = "Voltage Source";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(9, 160);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 18);
            this.label9.TabIndex = 29;
            this.label9.Text = "AD R6161: 5";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 18);
            this.label4.TabIndex = 28;
            this.label4.Text = "Fluke 5440B/A: 7";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 17);
            this.label3.TabIndex = 27;
            this.label3.Text = "HP 3245A: 9";
            // 
            // Fluke5440BAFVoltageSourceButton
            // 
            this.Fluke5440BAFVoltageSourceButton.AutoSize = true;
            this.Fluke5440BAFVoltageSourceButton.Location = new System.Drawing.Point(24, 41);
            this.Fluke5440BAFVoltageSourceButton.Name = "Fluke5440BAFVoltageSourceButton";
            this.Fluke5440BAFVoltageSourceButton.Size = new System.Drawing.Size(103, 17);
            this.Fluke5440BAFVoltageSourceButton.TabIndex = 26;
            this.Fluke5440BAFVoltageSourceButton.Text = "Fluke 5440B/AF";
            this.Fluke5440BAFVoltageSourceButton.UseVisualStyleBackColor = true;
            this.Fluke5440BAFVoltageSourceButton.CheckedChanged += new System.EventHandler(this.Fluke5440BAFVoltageSourceButton_CheckedChanged);
            // 
            // HP3245AVoltageSourceButton
            // 
            this.HP3245AVoltageSourceButton.AutoSize = true;
            this.HP3245AVoltageSourceButton.Checked = true;
            this.HP3245AVoltageSourceButton.Location = new System.Drawing.Point(24, 18);
            this.HP3245AVoltageSourceButton.Name = "HP3245AVoltageSourceButton";
            this.HP3245AVoltageSourceButton.Size = new System.Drawing.Size(74, 17);
            this.HP3245AVoltageSourceButton.TabIndex = 25;
            this.HP3245AVoltageSourceButton.TabStop = true;
            this.HP3245AVoltageSourceButton.Text = "HP 3245A";
            this.HP3245AVoltageSourceButton.UseVisualStyleBackColor = true;
            this.HP3245AVoltageSourceButton.CheckedChanged += new System.EventHandler(this.HP3245AVoltageSourceButton_CheckedChanged);
            // 
            // ADR6161VoltageSourceButton
            // 
            this.ADR6161VoltageSourceButton.AutoSize = true;
            this.ADR6161VoltageSourceButton.Location = new System.Drawing.Point(25, 63);
            this.ADR6161VoltageSourceButton.Name = "ADR6161VoltageSourceButton";
            this.ADR6161VoltageSourceButton.Size = new System.Drawing.Size(72, 17);
            this.ADR6161VoltageSourceButton.TabIndex = 30;
            this.ADR6161VoltageSourceButton.Text = "ADR6161";
            this.ADR6161VoltageSourceButton.UseVisualStyleBackColor = true;
            this.ADR6161VoltageSourceButton.CheckedChanged += new System.EventHandler(this.ADR6161VoltageSourceButton_CheckedChanged);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new System.Drawing.Point(322, 197);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(75, 23);
            this.ExitButton.TabIndex = 24;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ConfigurationTabControl
            // 
            this.ConfigurationTabControl.Controls.Add(this.GPIBConfigurationTabPage);
            this.ConfigurationTabControl.Controls.Add(this.LogFileConfigurationTabPage);
            this.ConfigurationTabControl.Controls.Add(this.EthernetConfigurationTabPage);
            this.ConfigurationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationTabControl.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationTabControl.Multiline = true;
            this.ConfigurationTabControl.Name = "ConfigurationTabControl";
            this.ConfigurationTabControl.SelectedIndex = 0;
            this.ConfigurationTabControl.Size = new System.Drawing.Size(666, 257);
            this.ConfigurationTabControl.TabIndex = 0;
            this.ConfigurationTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.ConfigurationTabControl_Selected);
            // 
            // LogFileConfigurationTabPage
            // 
            this.LogFileConfigurationTabPage.Controls.Add(this.ExitTwoButton);
            this.LogFileConfigurationTabPage.Controls.Add(this.SaveLogFileConfigurationButton);
            this.LogFileConfigurationTabPage.Controls.Add(this.AppendLogFileCheckBox);
            this.LogFileConfigurationTabPage.Controls.Add(this.SelectLogFileButton);
            this.LogFileConfigurationTabPage.Controls.Add(this.label6);
            this.LogFileConfigurationTabPage.Controls.Add(this.LogFileName);
            this.LogFileConfigurationTabPage.Location = new System.Drawing.Point(4, 22);
            this.LogFileConfigurationTabPage.Name = "LogFileConfigurationTabPage";
            this.LogFileConfigurationTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.LogFileConfigurationTabPage.Size = new System.Drawing.Size(658, 231);
            this.LogFileConfigurationTabPage.TabIndex = 2;
            this.LogFileConfigurationTabPage.Text = "Log File";
            this.LogFileConfigurationTabPage.UseVisualStyleBackColor = true;
            // 
            // ExitTwoButton
            // 
            this.ExitTwoButton.Location = new System.Drawing.Point(265, 196);
            this.ExitTwoButton.Name = "ExitTwoButton";
            this.ExitTwoButton.Size = new System.Drawing.Size(75, 23);
            this.ExitTwoButton.TabIndex = 24;
            this.ExitTwoButton.Text = "Exit";
            this.ExitTwoButton.UseVisualStyleBackColor = true;
            this.ExitTwoButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // SaveLogFileConfigurationButton
            // 
            this.SaveLogFileConfigurationButton.Enabled = false;
            this.SaveLogFileConfigurationButton.Location = new System.Drawing.Point(162, 196);
            this.SaveLogFileConfigurationButton.Name = "SaveLogFileConfigurationButton";
            this.SaveLogFileConfigurationButton.Size = new System.Drawing.Size(75, 23);
            this.SaveLogFileConfigurationButton.TabIndex = 23;
            this.SaveLogFileConfigurationButton.Text = "Apply";
            this.SaveLogFileConfigurationButton.Click += new System.EventHandler(this.SaveLogFileConfigurationButton_Click);
            // 
            // AppendLogFileCheckBox
            // 
            this.AppendLogFileCheckBox.AutoSize = true;
            this.AppendLogFileCheckBox.Location = new System.Drawing.Point(15, 65);
            this.AppendLogFileCheckBox.Name = "AppendLogFileCheckBox";
            this.AppendLogFileCheckBox.Size = new System.Drawing.Size(181, 17);
            this.AppendLogFileCheckBox.TabIndex = 3;
            this.AppendLogFileCheckBox.Text = "Append Production Test Log File";
            this.AppendLogFileCheckBox.UseVisualStyleBackColor = true;
            this.AppendLogFileCheckBox.CheckedChanged += new System.EventHandler(this.AppendLogFileCheckBox_CheckedChanged);
            // 
            // SelectLogFileButton
            // 
            this.SelectLogFileButton.Location = new System.Drawing.Point(346, 85);
            this.SelectLogFileButton.Name = "SelectLogFileButton";
            this.SelectLogFileButton.Size = new System.Drawing.Size(36, 23);
            this.SelectLogFileButton.TabIndex = 2;
            this.SelectLogFileButton.Text = "...";
            this.SelectLogFileButton.UseVisualStyleBackColor = true;
            this.SelectLogFileButton.Click += new System.EventHandler(this.SelectLogFileButton_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(328, 33);
            this.label6.TabIndex = 1;
            this.label6.Text = "Production Test Log and Calibration Log File(s) Root Directory";
            // 
            // LogFileName
            // 
            this.LogFileName.Location = new System.Drawing.Point(15, 88);
            this.LogFileName.Name = "LogFileName";
            this.LogFileName.Size = new System.Drawing.Size(325, 20);
            this.LogFileName.TabIndex = 0;
            this.LogFileName.TextChanged += new System.EventHandler(this.LogFileName_TextChanged);
            // 
            // EthernetConfigurationTabPage
            // 
            this.EthernetConfigurationTabPage.Controls.Add(this.button1);
            this.EthernetConfigurationTabPage.Controls.Add(this.ToolsGroupBox);
            this.EthernetConfigurationTabPage.Controls.Add(this.ConfigurationGroupBox);
            this.EthernetConfigurationTabPage.Controls.Add(this.EthernetConfigurationSaveButton);
            this.EthernetConfigurationTabPage.Location = new System.Drawing.Point(4, 22);
            this.EthernetConfigurationTabPage.Name = "EthernetConfigurationTabPage";
            this.EthernetConfigurationTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.EthernetConfigurationTabPage.Size = new System.Drawing.Size(658, 231);
            this.EthernetConfigurationTabPage.TabIndex = 3;
            this.EthernetConfigurationTabPage.Text = "Ethernet";
            this.EthernetConfigurationTabPage.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(272, 195);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 45;
            this.button1.Text = "Exit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ToolsGroupBox
            // 
            this.ToolsGroupBox.Controls.Add(this.PingPhoenixButton);
            this.ToolsGroupBox.Controls.Add(this.FlushArpCacheButton);
            this.ToolsGroupBox.Location = new System.Drawing.Point(343, 7);
            this.ToolsGroupBox.Name = "ToolsGroupBox";
            this.ToolsGroupBox.Size = new System.Drawing.Size(177, 163);
            this.ToolsGroupBox.TabIndex = 44;
            this.ToolsGroupBox.TabStop = false;
            this.ToolsGroupBox.Text = "Tools";
            // 
            // PingPhoenixButton
            // 
            this.PingPhoenixButton.Location = new System.Drawing.Point(22, 22);
            this.PingPhoenixButton.Name = "PingPhoenixButton";
            this.PingPhoenixButton.Size = new System.Drawing.Size(130, 22);
            this.PingPhoenixButton.TabIndex = 41;
            this.PingPhoenixButton.Text = "Ping";
            this.PingPhoenixButton.UseVisualStyleBackColor = true;
            this.PingPhoenixButton.Click += new System.EventHandler(this.PingPhoenixButton_Click);
            // 
            // FlushArpCacheButton
            // 
            this.FlushArpCacheButton.Location = new System.Drawing.Point(22, 50);
            this.FlushArpCacheButton.Name = "FlushArpCacheButton";
            this.FlushArpCacheButton.Size = new System.Drawing.Size(130, 22);
            this.FlushArpCacheButton.TabIndex = 40;
            this.FlushArpCacheButton.Text = "Flush ARP Cache";
            this.FlushArpCacheButton.UseVisualStyleBackColor = true;
            this.FlushArpCacheButton.Click += new System.EventHandler(this.FlushArpCacheButton_Click);
            // 
            // ConfigurationGroupBox
            // 
            this.ConfigurationGroupBox.Controls.Add(this.EthernetAddress);
            this.ConfigurationGroupBox.Controls.Add(this.label26);
            this.ConfigurationGroupBox.Controls.Add(this.label25);
            this.ConfigurationGroupBox.Controls.Add(this.label23);
            this.ConfigurationGroupBox.Controls.Add(this.EthernetPortNumber);
            this.ConfigurationGroupBox.Controls.Add(this.SocketSendTimeOutMs);
            this.ConfigurationGroupBox.Controls.Add(this.SocketRecieveTimeOutMs);
            this.ConfigurationGroupBox.Controls.Add(this.label24);
            this.ConfigurationGroupBox.Location = new System.Drawing.Point(8, 7);
            this.ConfigurationGroupBox.Name = "ConfigurationGroupBox";
            this.ConfigurationGroupBox.Size = new System.Drawing.Size(329, 163);
            this.ConfigurationGroupBox.TabIndex = 43;
            this.ConfigurationGroupBox.TabStop = false;
            this.ConfigurationGroupBox.Text = "Communication Configuration";
            // 
            // EthernetAddress
            // 
            this.EthernetAddress.AllowInternalTab = false;
            this.EthernetAddress.AutoHeight = true;
            this.EthernetAddress.BackColor = System.Drawing.SystemColors.Window;
            this.EthernetAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EthernetAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.EthernetAddress.Location = new System.Drawing.Point(22, 44);
            this.EthernetAddress.MinimumSize = new System.Drawing.Size(87, 20);
            this.EthernetAddress.Name = "EthernetAddress";
            this.EthernetAddress.ReadOnly = false;
            this.EthernetAddress.Size = new System.Drawing.Size(87, 20);
            this.EthernetAddress.TabIndex = 33;
            this.EthernetAddress.Text = "10.203.0.207";
            this.EthernetAddress.TextChanged += new System.EventHandler(this.EthernetConfiguration_TextChanged);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(22, 25);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(116, 16);
            this.label26.TabIndex = 30;
            this.label26.Text = "Phoenix IP Address";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(22, 78);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(165, 16);
            this.label25.TabIndex = 31;
            this.label25.Text = "Phoenix Port Number (dec)";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(171, 27);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(150, 17);
            this.label23.TabIndex = 39;
            this.label23.Text = "Socket Send TimeOut (ms)";
            // 
            // EthernetPortNumber
            // 
            this.EthernetPortNumber.Location = new System.Drawing.Point(22, 98);
            this.EthernetPortNumber.Name = "EthernetPortNumber";
            this.EthernetPortNumber.Size = new System.Drawing.Size(59, 20);
            this.EthernetPortNumber.TabIndex = 32;
            this.EthernetPortNumber.Text = "6000";
            this.EthernetPortNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.EthernetPortNumber.Value = ((uint)(6000u));
            this.EthernetPortNumber.Value64 = ((ulong)(6000ul));
            this.EthernetPortNumber.ValueDouble = 6000D;
            this.EthernetPortNumber.TextChanged += new System.EventHandler(this.EthernetConfiguration_TextChanged);
            // 
            // SocketSendTimeOutMs
            // 
            this.SocketSendTimeOutMs.Location = new System.Drawing.Point(174, 55);
            this.SocketSendTimeOutMs.Name = "SocketSendTimeOutMs";
            this.SocketSendTimeOutMs.Size = new System.Drawing.Size(59, 20);
            this.SocketSendTimeOutMs.TabIndex = 38;
            this.SocketSendTimeOutMs.Text = "2000";
            this.SocketSendTimeOutMs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SocketSendTimeOutMs.Value = ((uint)(2000u));
            this.SocketSendTimeOutMs.Value64 = ((ulong)(2000ul));
            this.SocketSendTimeOutMs.ValueDouble = 2000D;
            this.SocketSendTimeOutMs.TextChanged += new System.EventHandler(this.EthernetConfiguration_TextChanged);
            // 
            // SocketRecieveTimeOutMs
            // 
            this.SocketRecieveTimeOutMs.Location = new System.Drawing.Point(174, 125);
            this.SocketRecieveTimeOutMs.Name = "SocketRecieveTimeOutMs";
            this.SocketRecieveTimeOutMs.Size = new System.Drawing.Size(59, 20);
            this.SocketRecieveTimeOutMs.TabIndex = 36;
            this.SocketRecieveTimeOutMs.Text = "2000";
            this.SocketRecieveTimeOutMs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SocketRecieveTimeOutMs.Value = ((uint)(2000u));
            this.SocketRecieveTimeOutMs.Value64 = ((ulong)(2000ul));
            this.SocketRecieveTimeOutMs.ValueDouble = 2000D;
            this.SocketRecieveTimeOutMs.TextChanged += new System.EventHandler(this.EthernetConfiguration_TextChanged);
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(171, 94);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(168, 18);
            this.label24.TabIndex = 37;
            this.label24.Text = "Socket Recieve TimeOut (ms)";
            // 
            // EthernetConfigurationSaveButton
            // 
            this.EthernetConfigurationSaveButton.Enabled = false;
            this.EthernetConfigurationSaveButton.Location = new System.Drawing.Point(174, 196);
            this.EthernetConfigurationSaveButton.Name = "EthernetConfigurationSaveButton";
            this.EthernetConfigurationSaveButton.Size = new System.Drawing.Size(74, 22);
            this.EthernetConfigurationSaveButton.TabIndex = 34;
            this.EthernetConfigurationSaveButton.Text = "Apply";
            this.EthernetConfigurationSaveButton.Click += new System.EventHandler(this.EthernetConfigurationSaveButton_Click);
            // 
            // MainErrorProvider
            // 
            this.MainErrorProvider.ContainerControl = this;
            // 
            // ConfigurationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 257);
            this.Controls.Add(this.ConfigurationTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ConfigurationForm";
            this.Text = "Production Test Configuration";
            this.Load += new System.EventHandler(this.ConfigurationForm_Load);
            this.GPIBConfigurationTabPage.ResumeLayout(false);
            this.ToleranceGroupBox.ResumeLayout(false);
            this.ToleranceGroupBox.PerformLayout();
            this.GPIBDriverGroupBox.ResumeLayout(false);
            this.GPIBDriverGroupBox.PerformLayout();
            this.DACMUXGroupBox.ResumeLayout(false);
            this.DACMUXGroupBox.PerformLayout();
            this.VoltageSourceGroupBox.ResumeLayout(false);
            this.VoltageSourceGroupBox.PerformLayout();
            this.ConfigurationTabControl.ResumeLayout(false);
            this.LogFileConfigurationTabPage.ResumeLayout(false);
            this.LogFileConfigurationTabPage.PerformLayout();
            this.EthernetConfigurationTabPage.ResumeLayout(false);
            this.ToolsGroupBox.ResumeLayout(false);
            this.ConfigurationGroupBox.ResumeLayout(false);
            this.ConfigurationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private ProductionTestControlsLib.NumericTextBox BoardId;
        private ProductionTestControlsLib.NumericTextBox VoltageSourceAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private ProductionTestControlsLib.NumericTextBox DacMuxAddress;
        private System.Windows.Forms.Button GPIBToolButton;
        private System.Windows.Forms.Button SaveGPIBConfigurationButton;
        private System.Windows.Forms.TabPage GPIBConfigurationTabPage;
        private System.Windows.Forms.TabControl ConfigurationTabControl;
        private System.Windows.Forms.ErrorProvider MainErrorProvider;
        private System.Windows.Forms.TabPage LogFileConfigurationTabPage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox LogFileName;
        private System.Windows.Forms.Button SelectLogFileButton;
        private System.Windows.Forms.CheckBox AppendLogFileCheckBox;
        private System.Windows.Forms.Button SaveLogFileConfigurationButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Button ExitTwoButton;
        private System.Windows.Forms.GroupBox VoltageSourceGroupBox;
        private System.Windows.Forms.RadioButton Fluke5440BAFVoltageSourceButton;
        private System.Windows.Forms.RadioButton HP3245AVoltageSourceButton;
        private System.Windows.Forms.RadioButton ADR6161VoltageSourceButton;
        private System.Windows.Forms.GroupBox DACMUXGroupBox;
        private System.Windows.Forms.GroupBox GPIBDriverGroupBox;
        private System.Windows.Forms.GroupBox ToleranceGroupBox;
        private System.Windows.Forms.Label VerfificationToleranceLabel;
        private System.Windows.Forms.DomainUpDown VoltageToleranceUpDown;
        private System.Windows.Forms.TabPage EthernetConfigurationTabPage;
        private System.Windows.Forms.GroupBox ConfigurationGroupBox;
        private IPAddressControlLib.IPAddressControl EthernetAddress;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button EthernetConfigurationSaveButton;
        private ProductionTestControlsLib.NumericTextBox EthernetPortNumber;
        private ProductionTestControlsLib.NumericTextBox SocketSendTimeOutMs;
        private ProductionTestControlsLib.NumericTextBox SocketRecieveTimeOutMs;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox ToolsGroupBox;
        private System.Windows.Forms.Button PingPhoenixButton;
        private System.Windows.Forms.Button FlushArpCacheButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DomainUpDown SourceVoltageToleranceUpDown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.RadioButton rdoC3_MP;
        private System.Windows.Forms.RadioButton rdoAM;
        private System.Windows.Forms.RadioButton rdoC3_VI;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private IPAddressControlLib.IPAddressControl ipAddressGPIB;
    }
}
