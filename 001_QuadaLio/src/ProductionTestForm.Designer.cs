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
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductionTestForm));
            this.ProductionTestMainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.MenuItemFile = new System.Windows.Forms.MenuItem();
            this.MenuItemClose = new System.Windows.Forms.MenuItem();
            this.MenuItemHelp = new System.Windows.Forms.MenuItem();
            this.MenuItemAbout = new System.Windows.Forms.MenuItem();
            this.MenuItemUnitTest = new System.Windows.Forms.MenuItem();
            this.CalibrationBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.BoardTestBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.DigCalBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.DDR2MemoryContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MyImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TheToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ProductionTestToolStrip = new System.Windows.Forms.ToolStrip();
            this.ConfigurationButton = new System.Windows.Forms.ToolStripButton();
            this.AccessKeyButton = new System.Windows.Forms.ToolStripButton();
            this.RebootButton = new System.Windows.Forms.ToolStripButton();
            this.ConnectButton = new System.Windows.Forms.ToolStripButton();
            this.DisconnectButton = new System.Windows.Forms.ToolStripButton();
            this.ViewLogFilesButton = new System.Windows.Forms.ToolStripButton();
            this.CoefficentSnapshotButton = new System.Windows.Forms.ToolStripButton();
            this.ProductionTestStatusStrip = new System.Windows.Forms.StatusStrip();
            this.ProductionTestStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ProductionTestProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.ProductionTestProgressStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.OutputListBoxControl = new ProductionTestControlsLib.OutputListBoxControl();
            this.ProductionTestTabControl = new System.Windows.Forms.TabControl();
            this.CalibrationTabPage = new System.Windows.Forms.TabPage();
            this.BoardIdentityTabPage = new System.Windows.Forms.TabPage();
            this.BoardTestsTabPage = new System.Windows.Forms.TabPage();
            this.CalibrationTabControl = new System.Windows.Forms.TabControl();
            this.AnalogCalTabPage = new System.Windows.Forms.TabPage();
            this.DigitalCalTabPage = new System.Windows.Forms.TabPage();
            this.BoardIO = new System.Windows.Forms.TabPage();
            this.lblCalTarget = new System.Windows.Forms.Label();
            this.cboCalTarget = new System.Windows.Forms.ComboBox();
            this.grpChannels = new System.Windows.Forms.GroupBox();
            this.CalibrationChannels = new ProductionTestControlsLib.PhoenixModuleChannelSelectionControl();
            this.CalibrationRangeType = new System.Windows.Forms.GroupBox();
            this.CalibrationRanges = new ProductionTestControlsLib.PhoenixModuleRangeSelectionControl();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.VerifyOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.VerifyComponentTolerance = new System.Windows.Forms.CheckBox();
            this.CheckLinearization = new System.Windows.Forms.CheckBox();
            this.StopOnCalibrationWarningCheckBox = new System.Windows.Forms.CheckBox();
            this.StopOnVerificationErrorCheckBox = new System.Windows.Forms.CheckBox();
            this.RebootAfterCalCheckBox = new System.Windows.Forms.CheckBox();
            this.StartCalibrationButton = new System.Windows.Forms.Button();
            this.StopCalibrationButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.LastCalibrationDate = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LastCalibratorInitials = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.VoltageToleranceTrackBar = new System.Windows.Forms.TrackBar();
            this.PointOnePercentLabel = new System.Windows.Forms.Label();
            this.PointTwoPercentLabel = new System.Windows.Forms.Label();
            this.PointFivePercentLabel = new System.Windows.Forms.Label();
            this.OnePercentLabel = new System.Windows.Forms.Label();
            this.TwoPercentLabel = new System.Windows.Forms.Label();
            this.ThreePercentLabel = new System.Windows.Forms.Label();
            this.FourPercentLabel = new System.Windows.Forms.Label();
            this.FivePercentLabel = new System.Windows.Forms.Label();
            this.SixPercentLabel = new System.Windows.Forms.Label();
            this.SevenPercentLabel = new System.Windows.Forms.Label();
            this.EightPercentLabel = new System.Windows.Forms.Label();
            this.NinePercentLabel = new System.Windows.Forms.Label();
            this.TenPercentLabel = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.SourceVoltageToleranceTrackBar = new System.Windows.Forms.TrackBar();
            this.label10p = new System.Windows.Forms.Label();
            this.label15p = new System.Windows.Forms.Label();
            this.label20p = new System.Windows.Forms.Label();
            this.label25p = new System.Windows.Forms.Label();
            this.label30p = new System.Windows.Forms.Label();
            this.label35p = new System.Windows.Forms.Label();
            this.label40p = new System.Windows.Forms.Label();
            this.StartDigCalButton = new System.Windows.Forms.Button();
            this.StopDigCalButton = new System.Windows.Forms.Button();
            this.DigCompGroupBox = new System.Windows.Forms.GroupBox();
            this.RebootAfterDigCalCheckBox = new System.Windows.Forms.CheckBox();
            this.ReadDigCalButton = new System.Windows.Forms.Button();
            this.ZeroDigCalButton = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.LastDigCalDate = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.LastDigCalInitials = new System.Windows.Forms.Label();
            this.phxTestDigitalThresholds = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestDigtalOutputs = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestAnalogImpedance = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestAnalogFilters = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestAnalogOffsets = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestAnalogNoise = new ProductionTestControlsLib.PhoenixTestControl();
            this.phxTestDebug = new ProductionTestControlsLib.PhoenixTestControl();
            this.MacAddressLabel = new System.Windows.Forms.Label();
            this.MACAddress = new MACAddressControlLib.MACAddressControl();
            this.label32 = new System.Windows.Forms.Label();
            this.MACAddress2 = new MACAddressControlLib.MACAddressControl();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.SerialNumber = new ProductionTestControlsLib.NumericTextBox();
            this.ProductionDateLabel = new System.Windows.Forms.Label();
            this.ProductionDate = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.EngineeringChangeOrder = new ProductionTestControlsLib.NumericTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.ProductModificationNumber = new ProductionTestControlsLib.NumericTextBox();
            this.grpBoardAccess = new System.Windows.Forms.GroupBox();
            this.AllAccessRadioButton = new System.Windows.Forms.RadioButton();
            this.SlaveOnlyAccessRadioButton = new System.Windows.Forms.RadioButton();
            this.RebootAfterBoardIdentityFlashCheckBox = new System.Windows.Forms.CheckBox();
            this.FlashBoardIdentityButton = new System.Windows.Forms.Button();
            this.lblMacPassword = new System.Windows.Forms.Label();
            this.txtMACPassword = new System.Windows.Forms.TextBox();
            this.btnViewMAC = new System.Windows.Forms.Button();
            this.btnCreateBinary = new System.Windows.Forms.Button();
            this.grpExpIdentity = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cboBoard = new System.Windows.Forms.ComboBox();
            this.SetBoardInfo = new System.Windows.Forms.Button();
            this.BoardTestsTabControl = new System.Windows.Forms.TabControl();
            this.FPGATestTabPage = new System.Windows.Forms.TabPage();
            this.MainDspTestTabPage = new System.Windows.Forms.TabPage();
            this.DACADCTestTabPage = new System.Windows.Forms.TabPage();
            this.EthernetTestTabPage = new System.Windows.Forms.TabPage();
            this.TedsPodsTestTabPage = new System.Windows.Forms.TabPage();
            this.EncoderTestTabPage = new System.Windows.Forms.TabPage();
            this.PCIEBusTestTabPage = new System.Windows.Forms.TabPage();
            this.I2CTestTabPage = new System.Windows.Forms.TabPage();
            this.USBTestTabPage = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.FPGARevision = new System.Windows.Forms.Label();
            this.FlashFPGAButton = new System.Windows.Forms.Button();
            this.RebootAfterFpgaFlashCheckBox = new System.Windows.Forms.CheckBox();
            this.FPGARegistersGroupBox = new System.Windows.Forms.GroupBox();
            this.FPGARegistersListBox = new System.Windows.Forms.ListBox();
            this.ReadFPGARegisterButton = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.FPGARegisterValue = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.PCBRevision = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.AssemblyRevision = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.DIPSwitchS3 = new System.Windows.Forms.Label();
            this.ReadBoardSPIChainButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.FrontPanelSpiChainChannels = new ProductionTestControlsLib.PhoenixModuleChannelSelectionControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GreenLedButton = new System.Windows.Forms.RadioButton();
            this.RedLedButton = new System.Windows.Forms.RadioButton();
            this.FiftyVoltButton = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.DualCh1_2CheckBox = new System.Windows.Forms.CheckBox();
            this.DualCh3_4CheckBox = new System.Windows.Forms.CheckBox();
            this.DualCh5_6CheckBox = new System.Windows.Forms.CheckBox();
            this.DualCh7_8CheckBox = new System.Windows.Forms.CheckBox();
            this.DualCh9_10CheckBox = new System.Windows.Forms.CheckBox();
            this.DualCh11_12CheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.Pod1CheckBox = new System.Windows.Forms.CheckBox();
            this.Pod2CheckBox = new System.Windows.Forms.CheckBox();
            this.Pod3CheckBox = new System.Windows.Forms.CheckBox();
            this.FiveVoltCheckBox = new System.Windows.Forms.CheckBox();
            this.ThreeVoltCheckBox = new System.Windows.Forms.CheckBox();
            this.WriteFrontPanelSpiChainButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.MainDSPRevision = new System.Windows.Forms.Label();
            this.FlashMainDSPButton = new System.Windows.Forms.Button();
            this.RebootAfterMainDspFlashCheckBox = new System.Windows.Forms.CheckBox();
            this.DDR2MemoryTestsGroupBox = new System.Windows.Forms.GroupBox();
            this.StartAddressLabel = new System.Windows.Forms.Label();
            this.DDR2MemoryStartAddress = new ProductionTestControlsLib.NumericTextBox();
            this.LengthLabel = new System.Windows.Forms.Label();
            this.DDR2MemoryAddressLength = new ProductionTestControlsLib.NumericTextBox();
            this.MemoryFillTestButton = new System.Windows.Forms.RadioButton();
            this.MemoryAddressTestButton = new System.Windows.Forms.RadioButton();
            this.MemoryWalkingTestButton = new System.Windows.Forms.RadioButton();
            this.MemoryByteStrobeTestButton = new System.Windows.Forms.RadioButton();
            this.StartDDR2MemoryTestButton = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.DACADCChannelComboBox = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.DACADCRanges = new ProductionTestControlsLib.PhoenixModuleRangeSelectionControl();
            this.DACCalibrationGroupBox = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.DACGainValue = new ProductionTestControlsLib.NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.DACOffsetValue = new ProductionTestControlsLib.NumericTextBox();
            this.ReadDACButton = new System.Windows.Forms.Button();
            this.WriteDACButton = new System.Windows.Forms.Button();
            this.ADCCalibrationGroupBox = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ADCGainCoeff = new ProductionTestControlsLib.NumericTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ADCOffsetCoeff = new ProductionTestControlsLib.NumericTextBox();
            this.ReadADCCoeffButton = new System.Windows.Forms.Button();
            this.WriteADCCoeffButton = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.FrontEndRadioButton = new System.Windows.Forms.RadioButton();
            this.VrefConnectedRadioButton = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.VrefSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.EncoderBasedConversionsRadioButton = new System.Windows.Forms.RadioButton();
            this.TimerBasedConversionsRadioButton = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.ConversionRateHz = new ProductionTestControlsLib.NumericTextBox();
            this.ADCUpdate = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.ADCConfigStatusTextBox = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.OneShotReadAdcSampleButton = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.ADCSample = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.ContinuousAdcSampleUpdateRateComboBox = new System.Windows.Forms.ComboBox();
            this.ContinuousReadAdcSampleButton = new System.Windows.Forms.Button();
            this.PingPhoenixButton = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.FlushArpCacheButton = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.EncoderDSPRevision = new System.Windows.Forms.Label();
            this.FlashEncoderDSPButton = new System.Windows.Forms.Button();
            this.RebootAfterEncoderDspFlashCheckBox = new System.Windows.Forms.CheckBox();
            this.ProductionTestToolStrip.SuspendLayout();
            this.ProductionTestStatusStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.ProductionTestTabControl.SuspendLayout();
            this.CalibrationTabPage.SuspendLayout();
            this.BoardIdentityTabPage.SuspendLayout();
            this.BoardTestsTabPage.SuspendLayout();
            this.CalibrationTabControl.SuspendLayout();
            this.AnalogCalTabPage.SuspendLayout();
            this.DigitalCalTabPage.SuspendLayout();
            this.BoardIO.SuspendLayout();
            this.grpChannels.SuspendLayout();
            this.CalibrationRangeType.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.DigCompGroupBox.SuspendLayout();
            this.grpBoardAccess.SuspendLayout();
            this.grpExpIdentity.SuspendLayout();
            this.BoardTestsTabControl.SuspendLayout();
            this.FPGATestTabPage.SuspendLayout();
            this.MainDspTestTabPage.SuspendLayout();
            this.DACADCTestTabPage.SuspendLayout();
            this.EthernetTestTabPage.SuspendLayout();
            this.TedsPodsTestTabPage.SuspendLayout();
            this.EncoderTestTabPage.SuspendLayout();
            this.PCIEBusTestTabPage.SuspendLayout();
            this.I2CTestTabPage.SuspendLayout();
            this.USBTestTabPage.SuspendLayout();
            this.FPGARegistersGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.DDR2MemoryTestsGroupBox.SuspendLayout();
            this.DACCalibrationGroupBox.SuspendLayout();
            this.ADCCalibrationGroupBox.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VoltageToleranceTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceVoltageToleranceTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ProductionTestMainMenu
            // 
            this.ProductionTestMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItemFile,
            this.MenuItemHelp});
            // 
            // MenuItemFile
            // 
            this.MenuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItemClose});
            this.MenuItemFile.Index = 0;
            this.MenuItemFile.Text = "&File";
            // 
            // MenuItemClose
            // 
            this.MenuItemClose.Index = 0;
            this.MenuItemClose.Text = "&Close";
            // 
            // MenuItemHelp
            // 
            this.MenuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItemAbout,
            this.MenuItemUnitTest});
            this.MenuItemHelp.Index = 1;
            this.MenuItemHelp.Text = "&Help";
            // 
            // MenuItemAbout
            // 
            this.MenuItemAbout.Index = 0;
            this.MenuItemAbout.Text = "&About...";
            // 
            // MenuItemUnitTest
            // 
            this.MenuItemUnitTest.Index = 1;
            this.MenuItemUnitTest.Text = "&Unit Test";
            // 
            // CalibrationBackgroundWorker
            // 
            this.CalibrationBackgroundWorker.WorkerReportsProgress = true;
            this.CalibrationBackgroundWorker.WorkerSupportsCancellation = true;
            // 
            // BoardTestBackgroundWorker
            // 
            this.BoardTestBackgroundWorker.WorkerReportsProgress = true;
            this.BoardTestBackgroundWorker.WorkerSupportsCancellation = true;
            // 
            // DigCalBackgroundWorker
            // 
            this.DigCalBackgroundWorker.WorkerReportsProgress = true;
            this.DigCalBackgroundWorker.WorkerSupportsCancellation = true;
            // 
            // DDR2MemoryContextMenuStrip
            // 
            this.DDR2MemoryContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("Cut"),
            new System.Windows.Forms.ToolStripMenuItem("Copy"),
            new System.Windows.Forms.ToolStripMenuItem("Paste"),
            new System.Windows.Forms.ToolStripMenuItem("Select All")});
            this.DDR2MemoryContextMenuStrip.Name = "DDR2MemoryContextMenuStrip";
            this.DDR2MemoryContextMenuStrip.Size = new System.Drawing.Size(180, 92);
            // 
            // MyImageList
            // 
            this.MyImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.MyImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MyImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MyImageList.Images.Add("plus", ((System.Drawing.Image)(resources.GetObject("plus"))));
            this.MyImageList.Images.Add("cross", ((System.Drawing.Image)(resources.GetObject("cross"))));
            this.MyImageList.Images.Add("bullet", ((System.Drawing.Image)(resources.GetObject("bullet"))));
            this.MyImageList.Images.Add("bullet2", ((System.Drawing.Image)(resources.GetObject("bullet2"))));
            this.MyImageList.Images.Add("ok", ((System.Drawing.Image)(resources.GetObject("ok"))));
            // 
            // MainErrorProvider
            // 
            this.MainErrorProvider.ContainerControl = this;
            // 
            // ProductionTestToolStrip
            // 
            this.ProductionTestToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConfigurationButton,
            this.AccessKeyButton,
            this.RebootButton,
            this.ConnectButton,
            this.DisconnectButton,
            this.ViewLogFilesButton,
            this.CoefficentSnapshotButton});
            this.ProductionTestToolStrip.Location = new System.Drawing.Point(0, 0);
            this.ProductionTestToolStrip.Name = "ProductionTestToolStrip";
            this.ProductionTestToolStrip.Size = new System.Drawing.Size(984, 25);
            this.ProductionTestToolStrip.TabIndex = 3;
            this.ProductionTestToolStrip.Text = "ProductionTestToolStrip";
            // 
            // ConfigurationButton
            // 
            this.ConfigurationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ConfigurationButton.Name = "ConfigurationButton";
            this.ConfigurationButton.Size = new System.Drawing.Size(87, 22);
            this.ConfigurationButton.Text = "Configuration";
            // 
            // AccessKeyButton
            // 
            this.AccessKeyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AccessKeyButton.Name = "AccessKeyButton";
            this.AccessKeyButton.Size = new System.Drawing.Size(69, 22);
            this.AccessKeyButton.Text = "Access Key";
            // 
            // RebootButton
            // 
            this.RebootButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.RebootButton.Enabled = false;
            this.RebootButton.Name = "RebootButton";
            this.RebootButton.Size = new System.Drawing.Size(45, 22);
            this.RebootButton.Text = "Reboot";
            // 
            // ConnectButton
            // 
            this.ConnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(51, 22);
            this.ConnectButton.Text = "Connect";
            // 
            // DisconnectButton
            // 
            this.DisconnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DisconnectButton.Name = "DisconnectButton";
            this.DisconnectButton.Size = new System.Drawing.Size(69, 22);
            this.DisconnectButton.Text = "Disconnect";
            this.DisconnectButton.Visible = false;
            // 
            // ViewLogFilesButton
            // 
            this.ViewLogFilesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ViewLogFilesButton.Name = "ViewLogFilesButton";
            this.ViewLogFilesButton.Size = new System.Drawing.Size(93, 22);
            this.ViewLogFilesButton.Text = "View Log Files";
            // 
            // CoefficentSnapshotButton
            // 
            this.CoefficentSnapshotButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CoefficentSnapshotButton.Enabled = false;
            this.CoefficentSnapshotButton.Name = "CoefficentSnapshotButton";
            this.CoefficentSnapshotButton.Size = new System.Drawing.Size(129, 22);
            this.CoefficentSnapshotButton.Text = "Coefficient Snapshot";
            // 
            // ProductionTestStatusStrip
            // 
            this.ProductionTestStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProductionTestStatusLabel,
            this.ProductionTestProgressBar,
            this.ProductionTestProgressStatusLabel});
            this.ProductionTestStatusStrip.Location = new System.Drawing.Point(0, 679);
            this.ProductionTestStatusStrip.Name = "ProductionTestStatusStrip";
            this.ProductionTestStatusStrip.Size = new System.Drawing.Size(984, 22);
            this.ProductionTestStatusStrip.TabIndex = 2;
            this.ProductionTestStatusStrip.Text = "ProductionTestStatusStrip";
            // 
            // ProductionTestStatusLabel
            // 
            this.ProductionTestStatusLabel.Name = "ProductionTestStatusLabel";
            this.ProductionTestStatusLabel.Size = new System.Drawing.Size(867, 17);
            this.ProductionTestStatusLabel.Spring = true;
            this.ProductionTestStatusLabel.Text = "Not connected";
            this.ProductionTestStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProductionTestProgressBar
            // 
            this.ProductionTestProgressBar.Name = "ProductionTestProgressBar";
            this.ProductionTestProgressBar.Size = new System.Drawing.Size(200, 16);
            this.ProductionTestProgressBar.Visible = false;
            // 
            // ProductionTestProgressStatusLabel
            // 
            this.ProductionTestProgressStatusLabel.Name = "ProductionTestProgressStatusLabel";
            this.ProductionTestProgressStatusLabel.Size = new System.Drawing.Size(60, 17);
            this.ProductionTestProgressStatusLabel.Text = "0% done";
            this.ProductionTestProgressStatusLabel.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ProductionTestTabControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 504);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.OutputListBoxControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 529);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(3);
            this.panel2.Size = new System.Drawing.Size(984, 150);
            this.panel2.TabIndex = 1;
            // 
            // OutputListBoxControl
            // 
            this.OutputListBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutputListBoxControl.Location = new System.Drawing.Point(3, 3);
            this.OutputListBoxControl.Name = "OutputListBoxControl";
            this.OutputListBoxControl.Size = new System.Drawing.Size(978, 144);
            this.OutputListBoxControl.TabIndex = 0;
            // 
            // ProductionTestTabControl
            // 
            this.ProductionTestTabControl.Controls.Add(this.CalibrationTabPage);
            this.ProductionTestTabControl.Controls.Add(this.BoardIdentityTabPage);
            this.ProductionTestTabControl.Controls.Add(this.BoardTestsTabPage);
            this.ProductionTestTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProductionTestTabControl.Enabled = false;
            this.ProductionTestTabControl.Location = new System.Drawing.Point(0, 0);
            this.ProductionTestTabControl.Name = "ProductionTestTabControl";
            this.ProductionTestTabControl.SelectedIndex = 0;
            this.ProductionTestTabControl.Size = new System.Drawing.Size(984, 504);
            this.ProductionTestTabControl.TabIndex = 0;
            // 
            // CalibrationTabPage
            // 
            this.CalibrationTabPage.Controls.Add(this.CalibrationTabControl);
            this.CalibrationTabPage.Location = new System.Drawing.Point(4, 22);
            this.CalibrationTabPage.Name = "CalibrationTabPage";
            this.CalibrationTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.CalibrationTabPage.Size = new System.Drawing.Size(960, 460);
            this.CalibrationTabPage.TabIndex = 0;
            this.CalibrationTabPage.Text = "Calibration";
            this.CalibrationTabPage.UseVisualStyleBackColor = true;
            // 
            // BoardIdentityTabPage
            // 
            this.BoardIdentityTabPage.Controls.Add(this.MacAddressLabel);
            this.BoardIdentityTabPage.Controls.Add(this.MACAddress);
            this.BoardIdentityTabPage.Controls.Add(this.label32);
            this.BoardIdentityTabPage.Controls.Add(this.MACAddress2);
            this.BoardIdentityTabPage.Controls.Add(this.SerialNumberLabel);
            this.BoardIdentityTabPage.Controls.Add(this.SerialNumber);
            this.BoardIdentityTabPage.Controls.Add(this.ProductionDateLabel);
            this.BoardIdentityTabPage.Controls.Add(this.ProductionDate);
            this.BoardIdentityTabPage.Controls.Add(this.label18);
            this.BoardIdentityTabPage.Controls.Add(this.EngineeringChangeOrder);
            this.BoardIdentityTabPage.Controls.Add(this.label27);
            this.BoardIdentityTabPage.Controls.Add(this.ProductModificationNumber);
            this.BoardIdentityTabPage.Controls.Add(this.grpBoardAccess);
            this.BoardIdentityTabPage.Controls.Add(this.RebootAfterBoardIdentityFlashCheckBox);
            this.BoardIdentityTabPage.Controls.Add(this.FlashBoardIdentityButton);
            this.BoardIdentityTabPage.Controls.Add(this.lblMacPassword);
            this.BoardIdentityTabPage.Controls.Add(this.txtMACPassword);
            this.BoardIdentityTabPage.Controls.Add(this.btnViewMAC);
            this.BoardIdentityTabPage.Controls.Add(this.btnCreateBinary);
            this.BoardIdentityTabPage.Controls.Add(this.grpExpIdentity);
            this.BoardIdentityTabPage.Location = new System.Drawing.Point(4, 22);
            this.BoardIdentityTabPage.Name = "BoardIdentityTabPage";
            this.BoardIdentityTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.BoardIdentityTabPage.Size = new System.Drawing.Size(960, 460);
            this.BoardIdentityTabPage.TabIndex = 1;
            this.BoardIdentityTabPage.Text = "Board Identity";
            this.BoardIdentityTabPage.UseVisualStyleBackColor = true;
            // 
            // BoardTestsTabPage
            // 
            this.BoardTestsTabPage.Controls.Add(this.BoardTestsTabControl);
            this.BoardTestsTabPage.Location = new System.Drawing.Point(4, 22);
            this.BoardTestsTabPage.Name = "BoardTestsTabPage";
            this.BoardTestsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.BoardTestsTabPage.Size = new System.Drawing.Size(960, 460);
            this.BoardTestsTabPage.TabIndex = 2;
            this.BoardTestsTabPage.Text = "Board Tests";
            this.BoardTestsTabPage.UseVisualStyleBackColor = true;
            // 
            // CalibrationTabControl
            // 
            this.CalibrationTabControl.Controls.Add(this.AnalogCalTabPage);
            this.CalibrationTabControl.Controls.Add(this.DigitalCalTabPage);
            this.CalibrationTabControl.Controls.Add(this.BoardIO);
            this.CalibrationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalibrationTabControl.Location = new System.Drawing.Point(3, 3);
            this.CalibrationTabControl.Name = "CalibrationTabControl";
            this.CalibrationTabControl.SelectedIndex = 0;
            this.CalibrationTabControl.Size = new System.Drawing.Size(970, 472);
            this.CalibrationTabControl.TabIndex = 0;
            // 
            // AnalogCalTabPage
            // 
            this.AnalogCalTabPage.Controls.Add(this.lblCalTarget);
            this.AnalogCalTabPage.Controls.Add(this.cboCalTarget);
            this.AnalogCalTabPage.Controls.Add(this.grpChannels);
            this.AnalogCalTabPage.Controls.Add(this.CalibrationRangeType);
            this.AnalogCalTabPage.Controls.Add(this.groupBox8);
            this.AnalogCalTabPage.Controls.Add(this.StartCalibrationButton);
            this.AnalogCalTabPage.Controls.Add(this.StopCalibrationButton);
            this.AnalogCalTabPage.Controls.Add(this.label2);
            this.AnalogCalTabPage.Controls.Add(this.LastCalibrationDate);
            this.AnalogCalTabPage.Controls.Add(this.label3);
            this.AnalogCalTabPage.Controls.Add(this.LastCalibratorInitials);
            this.AnalogCalTabPage.Controls.Add(this.groupBox9);
            this.AnalogCalTabPage.Location = new System.Drawing.Point(4, 22);
            this.AnalogCalTabPage.Name = "AnalogCalTabPage";
            this.AnalogCalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AnalogCalTabPage.Size = new System.Drawing.Size(960, 460);
            this.AnalogCalTabPage.TabIndex = 0;
            this.AnalogCalTabPage.Text = "Analog Calibration";
            this.AnalogCalTabPage.UseVisualStyleBackColor = true;
            // 
            // DigitalCalTabPage
            // 
            this.DigitalCalTabPage.Controls.Add(this.StartDigCalButton);
            this.DigitalCalTabPage.Controls.Add(this.StopDigCalButton);
            this.DigitalCalTabPage.Controls.Add(this.DigCompGroupBox);
            this.DigitalCalTabPage.Controls.Add(this.label35);
            this.DigitalCalTabPage.Controls.Add(this.LastDigCalDate);
            this.DigitalCalTabPage.Controls.Add(this.label36);
            this.DigitalCalTabPage.Controls.Add(this.LastDigCalInitials);
            this.DigitalCalTabPage.Location = new System.Drawing.Point(4, 22);
            this.DigitalCalTabPage.Name = "DigitalCalTabPage";
            this.DigitalCalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.DigitalCalTabPage.Size = new System.Drawing.Size(960, 460);
            this.DigitalCalTabPage.TabIndex = 1;
            this.DigitalCalTabPage.Text = "Digital Calibration";
            this.DigitalCalTabPage.UseVisualStyleBackColor = true;
            // 
            // BoardIO
            // 
            this.BoardIO.Controls.Add(this.phxTestDigitalThresholds);
            this.BoardIO.Controls.Add(this.phxTestDigtalOutputs);
            this.BoardIO.Controls.Add(this.phxTestAnalogImpedance);
            this.BoardIO.Controls.Add(this.phxTestAnalogFilters);
            this.BoardIO.Controls.Add(this.phxTestAnalogOffsets);
            this.BoardIO.Controls.Add(this.phxTestAnalogNoise);
            this.BoardIO.Controls.Add(this.phxTestDebug);
            this.BoardIO.AutoScroll = true;
            this.BoardIO.Location = new System.Drawing.Point(4, 22);
            this.BoardIO.Name = "BoardIO";
            this.BoardIO.Padding = new System.Windows.Forms.Padding(3);
            this.BoardIO.Size = new System.Drawing.Size(960, 460);
            this.BoardIO.TabIndex = 2;
            this.BoardIO.Text = "Board I/O Tests";
            this.BoardIO.UseVisualStyleBackColor = true;
            // 
            // lblCalTarget
            // 
            this.lblCalTarget.AutoSize = true;
            this.lblCalTarget.Location = new System.Drawing.Point(10, 13);
            this.lblCalTarget.Name = "lblCalTarget";
            this.lblCalTarget.Size = new System.Drawing.Size(69, 13);
            this.lblCalTarget.TabIndex = 0;
            this.lblCalTarget.Text = "Cal Target:";
            this.lblCalTarget.Visible = false;
            // 
            // cboCalTarget
            // 
            this.cboCalTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalTarget.FormattingEnabled = true;
            this.cboCalTarget.Location = new System.Drawing.Point(90, 10);
            this.cboCalTarget.Name = "cboCalTarget";
            this.cboCalTarget.Size = new System.Drawing.Size(160, 21);
            this.cboCalTarget.TabIndex = 1;
            this.cboCalTarget.Visible = false;
            // 
            // grpChannels
            // 
            this.grpChannels.Controls.Add(this.CalibrationChannels);
            this.grpChannels.Location = new System.Drawing.Point(10, 40);
            this.grpChannels.Name = "grpChannels";
            this.grpChannels.Size = new System.Drawing.Size(170, 180);
            this.grpChannels.TabIndex = 2;
            this.grpChannels.TabStop = false;
            this.grpChannels.Text = "AM Channels";
            // 
            // CalibrationChannels
            // 
            this.CalibrationChannels.Location = new System.Drawing.Point(10, 19);
            this.CalibrationChannels.Name = "CalibrationChannels";
            this.CalibrationChannels.Size = new System.Drawing.Size(150, 150);
            this.CalibrationChannels.TabIndex = 0;
            // 
            // CalibrationRangeType
            // 
            this.CalibrationRangeType.Controls.Add(this.CalibrationRanges);
            this.CalibrationRangeType.Location = new System.Drawing.Point(190, 40);
            this.CalibrationRangeType.Name = "CalibrationRangeType";
            this.CalibrationRangeType.Size = new System.Drawing.Size(175, 100);
            this.CalibrationRangeType.TabIndex = 3;
            this.CalibrationRangeType.TabStop = false;
            this.CalibrationRangeType.Text = "Ranges";
            // 
            // CalibrationRanges
            // 
            this.CalibrationRanges.Location = new System.Drawing.Point(10, 19);
            this.CalibrationRanges.Name = "CalibrationRanges";
            this.CalibrationRanges.Size = new System.Drawing.Size(148, 73);
            this.CalibrationRanges.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.VerifyOnlyCheckBox);
            this.groupBox8.Controls.Add(this.VerifyComponentTolerance);
            this.groupBox8.Controls.Add(this.CheckLinearization);
            this.groupBox8.Controls.Add(this.StopOnCalibrationWarningCheckBox);
            this.groupBox8.Controls.Add(this.StopOnVerificationErrorCheckBox);
            this.groupBox8.Controls.Add(this.RebootAfterCalCheckBox);
            this.groupBox8.Location = new System.Drawing.Point(375, 40);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(250, 180);
            this.groupBox8.TabIndex = 4;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Options";
            // 
            // VerifyOnlyCheckBox
            // 
            this.VerifyOnlyCheckBox.AutoSize = true;
            this.VerifyOnlyCheckBox.Location = new System.Drawing.Point(12, 22);
            this.VerifyOnlyCheckBox.Name = "VerifyOnlyCheckBox";
            this.VerifyOnlyCheckBox.Size = new System.Drawing.Size(87, 17);
            this.VerifyOnlyCheckBox.TabIndex = 0;
            this.VerifyOnlyCheckBox.Text = "Verify only";
            this.VerifyOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // VerifyComponentTolerance
            // 
            this.VerifyComponentTolerance.AutoSize = true;
            this.VerifyComponentTolerance.Location = new System.Drawing.Point(12, 47);
            this.VerifyComponentTolerance.Name = "VerifyComponentTolerance";
            this.VerifyComponentTolerance.Size = new System.Drawing.Size(177, 17);
            this.VerifyComponentTolerance.TabIndex = 1;
            this.VerifyComponentTolerance.Text = "Verify component tolerance";
            this.VerifyComponentTolerance.UseVisualStyleBackColor = true;
            // 
            // CheckLinearization
            // 
            this.CheckLinearization.AutoSize = true;
            this.CheckLinearization.Location = new System.Drawing.Point(12, 72);
            this.CheckLinearization.Name = "CheckLinearization";
            this.CheckLinearization.Size = new System.Drawing.Size(135, 17);
            this.CheckLinearization.TabIndex = 2;
            this.CheckLinearization.Text = "Check linearization";
            this.CheckLinearization.UseVisualStyleBackColor = true;
            // 
            // StopOnCalibrationWarningCheckBox
            // 
            this.StopOnCalibrationWarningCheckBox.AutoSize = true;
            this.StopOnCalibrationWarningCheckBox.Location = new System.Drawing.Point(12, 97);
            this.StopOnCalibrationWarningCheckBox.Name = "StopOnCalibrationWarningCheckBox";
            this.StopOnCalibrationWarningCheckBox.Size = new System.Drawing.Size(183, 17);
            this.StopOnCalibrationWarningCheckBox.TabIndex = 3;
            this.StopOnCalibrationWarningCheckBox.Text = "Stop on calibration warning";
            this.StopOnCalibrationWarningCheckBox.UseVisualStyleBackColor = true;
            // 
            // StopOnVerificationErrorCheckBox
            // 
            this.StopOnVerificationErrorCheckBox.AutoSize = true;
            this.StopOnVerificationErrorCheckBox.Location = new System.Drawing.Point(12, 122);
            this.StopOnVerificationErrorCheckBox.Name = "StopOnVerificationErrorCheckBox";
            this.StopOnVerificationErrorCheckBox.Size = new System.Drawing.Size(177, 17);
            this.StopOnVerificationErrorCheckBox.TabIndex = 4;
            this.StopOnVerificationErrorCheckBox.Text = "Stop on verification error";
            this.StopOnVerificationErrorCheckBox.UseVisualStyleBackColor = true;
            // 
            // RebootAfterCalCheckBox
            // 
            this.RebootAfterCalCheckBox.AutoSize = true;
            this.RebootAfterCalCheckBox.Location = new System.Drawing.Point(12, 147);
            this.RebootAfterCalCheckBox.Name = "RebootAfterCalCheckBox";
            this.RebootAfterCalCheckBox.Size = new System.Drawing.Size(165, 17);
            this.RebootAfterCalCheckBox.TabIndex = 5;
            this.RebootAfterCalCheckBox.Text = "Reboot after calibration";
            this.RebootAfterCalCheckBox.UseVisualStyleBackColor = true;
            // 
            // StartCalibrationButton
            // 
            this.StartCalibrationButton.Location = new System.Drawing.Point(640, 45);
            this.StartCalibrationButton.Name = "StartCalibrationButton";
            this.StartCalibrationButton.Size = new System.Drawing.Size(110, 30);
            this.StartCalibrationButton.TabIndex = 5;
            this.StartCalibrationButton.Text = "Start";
            this.StartCalibrationButton.UseVisualStyleBackColor = true;
            // 
            // StopCalibrationButton
            // 
            this.StopCalibrationButton.Location = new System.Drawing.Point(760, 45);
            this.StopCalibrationButton.Name = "StopCalibrationButton";
            this.StopCalibrationButton.Size = new System.Drawing.Size(110, 30);
            this.StopCalibrationButton.TabIndex = 6;
            this.StopCalibrationButton.Text = "Stop";
            this.StopCalibrationButton.UseVisualStyleBackColor = true;
            this.StopCalibrationButton.Enabled = false;
            this.StopCalibrationButton.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(640, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Last calibration date:";
            // 
            // LastCalibrationDate
            // 
            this.LastCalibrationDate.AutoSize = true;
            this.LastCalibrationDate.Location = new System.Drawing.Point(780, 95);
            this.LastCalibrationDate.Name = "LastCalibrationDate";
            this.LastCalibrationDate.Size = new System.Drawing.Size(45, 13);
            this.LastCalibrationDate.TabIndex = 8;
            this.LastCalibrationDate.Text = "Unknown";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(640, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(123, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Calibrator initials:";
            // 
            // LastCalibratorInitials
            // 
            this.LastCalibratorInitials.AutoSize = true;
            this.LastCalibratorInitials.Location = new System.Drawing.Point(780, 120);
            this.LastCalibratorInitials.Name = "LastCalibratorInitials";
            this.LastCalibratorInitials.Size = new System.Drawing.Size(21, 13);
            this.LastCalibratorInitials.TabIndex = 10;
            this.LastCalibratorInitials.Text = "???";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label29);
            this.groupBox9.Controls.Add(this.VoltageToleranceTrackBar);
            this.groupBox9.Controls.Add(this.PointOnePercentLabel);
            this.groupBox9.Controls.Add(this.PointTwoPercentLabel);
            this.groupBox9.Controls.Add(this.PointFivePercentLabel);
            this.groupBox9.Controls.Add(this.OnePercentLabel);
            this.groupBox9.Controls.Add(this.TwoPercentLabel);
            this.groupBox9.Controls.Add(this.ThreePercentLabel);
            this.groupBox9.Controls.Add(this.FourPercentLabel);
            this.groupBox9.Controls.Add(this.FivePercentLabel);
            this.groupBox9.Controls.Add(this.SixPercentLabel);
            this.groupBox9.Controls.Add(this.SevenPercentLabel);
            this.groupBox9.Controls.Add(this.EightPercentLabel);
            this.groupBox9.Controls.Add(this.NinePercentLabel);
            this.groupBox9.Controls.Add(this.TenPercentLabel);
            this.groupBox9.Controls.Add(this.label30);
            this.groupBox9.Controls.Add(this.SourceVoltageToleranceTrackBar);
            this.groupBox9.Controls.Add(this.label10p);
            this.groupBox9.Controls.Add(this.label15p);
            this.groupBox9.Controls.Add(this.label20p);
            this.groupBox9.Controls.Add(this.label25p);
            this.groupBox9.Controls.Add(this.label30p);
            this.groupBox9.Controls.Add(this.label35p);
            this.groupBox9.Controls.Add(this.label40p);
            this.groupBox9.Location = new System.Drawing.Point(10, 228);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(615, 200);
            this.groupBox9.TabIndex = 11;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Verification tolerances";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(10, 20);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(267, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Output voltage tolerance (full-scale error):";
            // 
            // VoltageToleranceTrackBar
            // 
            this.VoltageToleranceTrackBar.LargeChange = 1;
            this.VoltageToleranceTrackBar.Location = new System.Drawing.Point(10, 36);
            this.VoltageToleranceTrackBar.Maximum = 12;
            this.VoltageToleranceTrackBar.Minimum = 0;
            this.VoltageToleranceTrackBar.Name = "VoltageToleranceTrackBar";
            this.VoltageToleranceTrackBar.Size = new System.Drawing.Size(595, 45);
            this.VoltageToleranceTrackBar.TabIndex = 1;
            this.VoltageToleranceTrackBar.Value = 0;
            // 
            // PointOnePercentLabel
            // 
            this.PointOnePercentLabel.Location = new System.Drawing.Point(3, 78);
            this.PointOnePercentLabel.Name = "PointOnePercentLabel";
            this.PointOnePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.PointOnePercentLabel.TabIndex = 2;
            this.PointOnePercentLabel.Text = "0.1%";
            this.PointOnePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PointTwoPercentLabel
            // 
            this.PointTwoPercentLabel.Location = new System.Drawing.Point(50, 78);
            this.PointTwoPercentLabel.Name = "PointTwoPercentLabel";
            this.PointTwoPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.PointTwoPercentLabel.TabIndex = 3;
            this.PointTwoPercentLabel.Text = "0.2%";
            this.PointTwoPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PointFivePercentLabel
            // 
            this.PointFivePercentLabel.Location = new System.Drawing.Point(98, 78);
            this.PointFivePercentLabel.Name = "PointFivePercentLabel";
            this.PointFivePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.PointFivePercentLabel.TabIndex = 4;
            this.PointFivePercentLabel.Text = "0.5%";
            this.PointFivePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // OnePercentLabel
            // 
            this.OnePercentLabel.Location = new System.Drawing.Point(145, 78);
            this.OnePercentLabel.Name = "OnePercentLabel";
            this.OnePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.OnePercentLabel.TabIndex = 5;
            this.OnePercentLabel.Text = "1%";
            this.OnePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TwoPercentLabel
            // 
            this.TwoPercentLabel.Location = new System.Drawing.Point(192, 78);
            this.TwoPercentLabel.Name = "TwoPercentLabel";
            this.TwoPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.TwoPercentLabel.TabIndex = 6;
            this.TwoPercentLabel.Text = "2%";
            this.TwoPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ThreePercentLabel
            // 
            this.ThreePercentLabel.Location = new System.Drawing.Point(240, 78);
            this.ThreePercentLabel.Name = "ThreePercentLabel";
            this.ThreePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.ThreePercentLabel.TabIndex = 7;
            this.ThreePercentLabel.Text = "3%";
            this.ThreePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FourPercentLabel
            // 
            this.FourPercentLabel.Location = new System.Drawing.Point(287, 78);
            this.FourPercentLabel.Name = "FourPercentLabel";
            this.FourPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.FourPercentLabel.TabIndex = 8;
            this.FourPercentLabel.Text = "4%";
            this.FourPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FivePercentLabel
            // 
            this.FivePercentLabel.Location = new System.Drawing.Point(334, 78);
            this.FivePercentLabel.Name = "FivePercentLabel";
            this.FivePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.FivePercentLabel.TabIndex = 9;
            this.FivePercentLabel.Text = "5%";
            this.FivePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SixPercentLabel
            // 
            this.SixPercentLabel.Location = new System.Drawing.Point(382, 78);
            this.SixPercentLabel.Name = "SixPercentLabel";
            this.SixPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.SixPercentLabel.TabIndex = 10;
            this.SixPercentLabel.Text = "6%";
            this.SixPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SevenPercentLabel
            // 
            this.SevenPercentLabel.Location = new System.Drawing.Point(429, 78);
            this.SevenPercentLabel.Name = "SevenPercentLabel";
            this.SevenPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.SevenPercentLabel.TabIndex = 11;
            this.SevenPercentLabel.Text = "7%";
            this.SevenPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // EightPercentLabel
            // 
            this.EightPercentLabel.Location = new System.Drawing.Point(476, 78);
            this.EightPercentLabel.Name = "EightPercentLabel";
            this.EightPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.EightPercentLabel.TabIndex = 12;
            this.EightPercentLabel.Text = "8%";
            this.EightPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NinePercentLabel
            // 
            this.NinePercentLabel.Location = new System.Drawing.Point(524, 78);
            this.NinePercentLabel.Name = "NinePercentLabel";
            this.NinePercentLabel.Size = new System.Drawing.Size(40, 13);
            this.NinePercentLabel.TabIndex = 13;
            this.NinePercentLabel.Text = "9%";
            this.NinePercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TenPercentLabel
            // 
            this.TenPercentLabel.Location = new System.Drawing.Point(571, 78);
            this.TenPercentLabel.Name = "TenPercentLabel";
            this.TenPercentLabel.Size = new System.Drawing.Size(40, 13);
            this.TenPercentLabel.TabIndex = 14;
            this.TenPercentLabel.Text = "10%";
            this.TenPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(10, 108);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(153, 13);
            this.label30.TabIndex = 15;
            this.label30.Text = "Source voltage tolerance:";
            // 
            // SourceVoltageToleranceTrackBar
            // 
            this.SourceVoltageToleranceTrackBar.LargeChange = 1;
            this.SourceVoltageToleranceTrackBar.Location = new System.Drawing.Point(10, 124);
            this.SourceVoltageToleranceTrackBar.Maximum = 6;
            this.SourceVoltageToleranceTrackBar.Minimum = 0;
            this.SourceVoltageToleranceTrackBar.Name = "SourceVoltageToleranceTrackBar";
            this.SourceVoltageToleranceTrackBar.Size = new System.Drawing.Size(595, 45);
            this.SourceVoltageToleranceTrackBar.TabIndex = 16;
            this.SourceVoltageToleranceTrackBar.Value = 0;
            // 
            // label10p
            // 
            this.label10p.Location = new System.Drawing.Point(3, 166);
            this.label10p.Name = "label10p";
            this.label10p.Size = new System.Drawing.Size(40, 13);
            this.label10p.TabIndex = 17;
            this.label10p.Text = "10%";
            this.label10p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label15p
            // 
            this.label15p.Location = new System.Drawing.Point(98, 166);
            this.label15p.Name = "label15p";
            this.label15p.Size = new System.Drawing.Size(40, 13);
            this.label15p.TabIndex = 18;
            this.label15p.Text = "15%";
            this.label15p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label20p
            // 
            this.label20p.Location = new System.Drawing.Point(192, 166);
            this.label20p.Name = "label20p";
            this.label20p.Size = new System.Drawing.Size(40, 13);
            this.label20p.TabIndex = 19;
            this.label20p.Text = "20%";
            this.label20p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label25p
            // 
            this.label25p.Location = new System.Drawing.Point(287, 166);
            this.label25p.Name = "label25p";
            this.label25p.Size = new System.Drawing.Size(40, 13);
            this.label25p.TabIndex = 20;
            this.label25p.Text = "25%";
            this.label25p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label30p
            // 
            this.label30p.Location = new System.Drawing.Point(382, 166);
            this.label30p.Name = "label30p";
            this.label30p.Size = new System.Drawing.Size(40, 13);
            this.label30p.TabIndex = 21;
            this.label30p.Text = "30%";
            this.label30p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label35p
            // 
            this.label35p.Location = new System.Drawing.Point(476, 166);
            this.label35p.Name = "label35p";
            this.label35p.Size = new System.Drawing.Size(40, 13);
            this.label35p.TabIndex = 22;
            this.label35p.Text = "35%";
            this.label35p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label40p
            // 
            this.label40p.Location = new System.Drawing.Point(571, 166);
            this.label40p.Name = "label40p";
            this.label40p.Size = new System.Drawing.Size(40, 13);
            this.label40p.TabIndex = 23;
            this.label40p.Text = "40%";
            this.label40p.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // StartDigCalButton
            // 
            this.StartDigCalButton.Location = new System.Drawing.Point(10, 12);
            this.StartDigCalButton.Name = "StartDigCalButton";
            this.StartDigCalButton.Size = new System.Drawing.Size(110, 30);
            this.StartDigCalButton.TabIndex = 0;
            this.StartDigCalButton.Text = "Start";
            this.StartDigCalButton.UseVisualStyleBackColor = true;
            // 
            // StopDigCalButton
            // 
            this.StopDigCalButton.Location = new System.Drawing.Point(130, 12);
            this.StopDigCalButton.Name = "StopDigCalButton";
            this.StopDigCalButton.Size = new System.Drawing.Size(110, 30);
            this.StopDigCalButton.TabIndex = 1;
            this.StopDigCalButton.Text = "Stop";
            this.StopDigCalButton.UseVisualStyleBackColor = true;
            this.StopDigCalButton.Visible = false;
            // 
            // DigCompGroupBox
            // 
            this.DigCompGroupBox.Controls.Add(this.RebootAfterDigCalCheckBox);
            this.DigCompGroupBox.Controls.Add(this.ReadDigCalButton);
            this.DigCompGroupBox.Controls.Add(this.ZeroDigCalButton);
            this.DigCompGroupBox.Location = new System.Drawing.Point(10, 52);
            this.DigCompGroupBox.Name = "DigCompGroupBox";
            this.DigCompGroupBox.Size = new System.Drawing.Size(400, 85);
            this.DigCompGroupBox.TabIndex = 2;
            this.DigCompGroupBox.TabStop = false;
            this.DigCompGroupBox.Text = "Digital compensation";
            // 
            // RebootAfterDigCalCheckBox
            // 
            this.RebootAfterDigCalCheckBox.AutoSize = true;
            this.RebootAfterDigCalCheckBox.Location = new System.Drawing.Point(12, 22);
            this.RebootAfterDigCalCheckBox.Name = "RebootAfterDigCalCheckBox";
            this.RebootAfterDigCalCheckBox.Size = new System.Drawing.Size(213, 17);
            this.RebootAfterDigCalCheckBox.TabIndex = 0;
            this.RebootAfterDigCalCheckBox.Text = "Reboot after digital calibration";
            this.RebootAfterDigCalCheckBox.UseVisualStyleBackColor = true;
            // 
            // ReadDigCalButton
            // 
            this.ReadDigCalButton.Location = new System.Drawing.Point(12, 48);
            this.ReadDigCalButton.Name = "ReadDigCalButton";
            this.ReadDigCalButton.Size = new System.Drawing.Size(120, 23);
            this.ReadDigCalButton.TabIndex = 1;
            this.ReadDigCalButton.Text = "Read registers";
            this.ReadDigCalButton.UseVisualStyleBackColor = true;
            // 
            // ZeroDigCalButton
            // 
            this.ZeroDigCalButton.Location = new System.Drawing.Point(142, 48);
            this.ZeroDigCalButton.Name = "ZeroDigCalButton";
            this.ZeroDigCalButton.Size = new System.Drawing.Size(120, 23);
            this.ZeroDigCalButton.TabIndex = 2;
            this.ZeroDigCalButton.Text = "Zero registers";
            this.ZeroDigCalButton.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(10, 152);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(183, 13);
            this.label35.TabIndex = 3;
            this.label35.Text = "Last digital calibration date:";
            // 
            // LastDigCalDate
            // 
            this.LastDigCalDate.AutoSize = true;
            this.LastDigCalDate.Location = new System.Drawing.Point(190, 152);
            this.LastDigCalDate.Name = "LastDigCalDate";
            this.LastDigCalDate.Size = new System.Drawing.Size(45, 13);
            this.LastDigCalDate.TabIndex = 4;
            this.LastDigCalDate.Text = "Unknown";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(10, 177);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(123, 13);
            this.label36.TabIndex = 5;
            this.label36.Text = "Calibrator initials:";
            // 
            // LastDigCalInitials
            // 
            this.LastDigCalInitials.AutoSize = true;
            this.LastDigCalInitials.Location = new System.Drawing.Point(190, 177);
            this.LastDigCalInitials.Name = "LastDigCalInitials";
            this.LastDigCalInitials.Size = new System.Drawing.Size(21, 13);
            this.LastDigCalInitials.TabIndex = 6;
            this.LastDigCalInitials.Text = "???";
            // 
            // phxTestDigitalThresholds
            // 
            this.phxTestDigitalThresholds.Location = new System.Drawing.Point(10, 10);
            this.phxTestDigitalThresholds.Name = "phxTestDigitalThresholds";
            this.phxTestDigitalThresholds.TabIndex = 0;
            this.phxTestDigitalThresholds.Title = "Digital Thresholds";
            // 
            // phxTestDigtalOutputs
            // 
            this.phxTestDigtalOutputs.Location = new System.Drawing.Point(420, 10);
            this.phxTestDigtalOutputs.Name = "phxTestDigtalOutputs";
            this.phxTestDigtalOutputs.TabIndex = 1;
            this.phxTestDigtalOutputs.Title = "Digital Outputs";
            // 
            // phxTestAnalogImpedance
            // 
            this.phxTestAnalogImpedance.Location = new System.Drawing.Point(10, 102);
            this.phxTestAnalogImpedance.Name = "phxTestAnalogImpedance";
            this.phxTestAnalogImpedance.TabIndex = 2;
            this.phxTestAnalogImpedance.Title = "Analog Impedance";
            // 
            // phxTestAnalogFilters
            // 
            this.phxTestAnalogFilters.Location = new System.Drawing.Point(420, 102);
            this.phxTestAnalogFilters.Name = "phxTestAnalogFilters";
            this.phxTestAnalogFilters.TabIndex = 3;
            this.phxTestAnalogFilters.Title = "Analog Filters";
            // 
            // phxTestAnalogOffsets
            // 
            this.phxTestAnalogOffsets.Location = new System.Drawing.Point(10, 194);
            this.phxTestAnalogOffsets.Name = "phxTestAnalogOffsets";
            this.phxTestAnalogOffsets.TabIndex = 4;
            this.phxTestAnalogOffsets.Title = "Analog Offsets";
            // 
            // phxTestAnalogNoise
            // 
            this.phxTestAnalogNoise.Location = new System.Drawing.Point(420, 194);
            this.phxTestAnalogNoise.Name = "phxTestAnalogNoise";
            this.phxTestAnalogNoise.TabIndex = 5;
            this.phxTestAnalogNoise.Title = "Analog Noise";
            // 
            // phxTestDebug
            // 
            this.phxTestDebug.Location = new System.Drawing.Point(10, 286);
            this.phxTestDebug.Name = "phxTestDebug";
            this.phxTestDebug.TabIndex = 6;
            this.phxTestDebug.Title = "Debug";
            this.phxTestDebug.Visible = false;
            // 
            // MacAddressLabel
            // 
            this.MacAddressLabel.AutoSize = true;
            this.MacAddressLabel.Location = new System.Drawing.Point(10, 15);
            this.MacAddressLabel.Name = "MacAddressLabel";
            this.MacAddressLabel.Size = new System.Drawing.Size(75, 13);
            this.MacAddressLabel.TabIndex = 0;
            this.MacAddressLabel.Text = "MAC address:";
            // 
            // MACAddress
            // 
            this.MACAddress.Location = new System.Drawing.Point(200, 12);
            this.MACAddress.Name = "MACAddress";
            this.MACAddress.Size = new System.Drawing.Size(176, 20);
            this.MACAddress.TabIndex = 1;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(10, 43);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(87, 13);
            this.label32.TabIndex = 2;
            this.label32.Text = "MAC address 2:";
            // 
            // MACAddress2
            // 
            this.MACAddress2.Location = new System.Drawing.Point(200, 40);
            this.MACAddress2.Name = "MACAddress2";
            this.MACAddress2.Size = new System.Drawing.Size(176, 20);
            this.MACAddress2.TabIndex = 3;
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.AutoSize = true;
            this.SerialNumberLabel.Location = new System.Drawing.Point(10, 71);
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new System.Drawing.Size(87, 13);
            this.SerialNumberLabel.TabIndex = 4;
            this.SerialNumberLabel.Text = "Serial number:";
            // 
            // SerialNumber
            // 
            this.SerialNumber.Location = new System.Drawing.Point(200, 68);
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(120, 20);
            this.SerialNumber.TabIndex = 5;
            this.SerialNumber.Text = "0";
            // 
            // ProductionDateLabel
            // 
            this.ProductionDateLabel.AutoSize = true;
            this.ProductionDateLabel.Location = new System.Drawing.Point(10, 99);
            this.ProductionDateLabel.Name = "ProductionDateLabel";
            this.ProductionDateLabel.Size = new System.Drawing.Size(99, 13);
            this.ProductionDateLabel.TabIndex = 6;
            this.ProductionDateLabel.Text = "Production date:";
            // 
            // ProductionDate
            // 
            this.ProductionDate.Location = new System.Drawing.Point(200, 96);
            this.ProductionDate.Name = "ProductionDate";
            this.ProductionDate.Size = new System.Drawing.Size(200, 20);
            this.ProductionDate.TabIndex = 7;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(10, 127);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(153, 13);
            this.label18.TabIndex = 8;
            this.label18.Text = "Engineering change order:";
            // 
            // EngineeringChangeOrder
            // 
            this.EngineeringChangeOrder.Location = new System.Drawing.Point(200, 124);
            this.EngineeringChangeOrder.Name = "EngineeringChangeOrder";
            this.EngineeringChangeOrder.Size = new System.Drawing.Size(120, 20);
            this.EngineeringChangeOrder.TabIndex = 9;
            this.EngineeringChangeOrder.Text = "0";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(10, 155);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(171, 13);
            this.label27.TabIndex = 10;
            this.label27.Text = "Product modification number:";
            // 
            // ProductModificationNumber
            // 
            this.ProductModificationNumber.Location = new System.Drawing.Point(200, 152);
            this.ProductModificationNumber.Name = "ProductModificationNumber";
            this.ProductModificationNumber.Size = new System.Drawing.Size(120, 20);
            this.ProductModificationNumber.TabIndex = 11;
            this.ProductModificationNumber.Text = "0";
            // 
            // grpBoardAccess
            // 
            this.grpBoardAccess.Controls.Add(this.AllAccessRadioButton);
            this.grpBoardAccess.Controls.Add(this.SlaveOnlyAccessRadioButton);
            this.grpBoardAccess.Location = new System.Drawing.Point(10, 182);
            this.grpBoardAccess.Name = "grpBoardAccess";
            this.grpBoardAccess.Size = new System.Drawing.Size(390, 50);
            this.grpBoardAccess.TabIndex = 12;
            this.grpBoardAccess.TabStop = false;
            this.grpBoardAccess.Text = "Board access level";
            // 
            // AllAccessRadioButton
            // 
            this.AllAccessRadioButton.AutoSize = true;
            this.AllAccessRadioButton.Checked = true;
            this.AllAccessRadioButton.Location = new System.Drawing.Point(12, 21);
            this.AllAccessRadioButton.Name = "AllAccessRadioButton";
            this.AllAccessRadioButton.Size = new System.Drawing.Size(81, 17);
            this.AllAccessRadioButton.TabIndex = 0;
            this.AllAccessRadioButton.Text = "All access";
            this.AllAccessRadioButton.TabStop = true;
            this.AllAccessRadioButton.UseVisualStyleBackColor = true;
            // 
            // SlaveOnlyAccessRadioButton
            // 
            this.SlaveOnlyAccessRadioButton.AutoSize = true;
            this.SlaveOnlyAccessRadioButton.Location = new System.Drawing.Point(160, 21);
            this.SlaveOnlyAccessRadioButton.Name = "SlaveOnlyAccessRadioButton";
            this.SlaveOnlyAccessRadioButton.Size = new System.Drawing.Size(123, 17);
            this.SlaveOnlyAccessRadioButton.TabIndex = 1;
            this.SlaveOnlyAccessRadioButton.Text = "Slave only access";
            this.SlaveOnlyAccessRadioButton.UseVisualStyleBackColor = true;
            // 
            // RebootAfterBoardIdentityFlashCheckBox
            // 
            this.RebootAfterBoardIdentityFlashCheckBox.AutoSize = true;
            this.RebootAfterBoardIdentityFlashCheckBox.Location = new System.Drawing.Point(12, 244);
            this.RebootAfterBoardIdentityFlashCheckBox.Name = "RebootAfterBoardIdentityFlashCheckBox";
            this.RebootAfterBoardIdentityFlashCheckBox.Size = new System.Drawing.Size(267, 17);
            this.RebootAfterBoardIdentityFlashCheckBox.TabIndex = 13;
            this.RebootAfterBoardIdentityFlashCheckBox.Text = "Reboot after flash and wait for the board";
            this.RebootAfterBoardIdentityFlashCheckBox.UseVisualStyleBackColor = true;
            this.RebootAfterBoardIdentityFlashCheckBox.Enabled = false;
            // 
            // FlashBoardIdentityButton
            // 
            this.FlashBoardIdentityButton.Location = new System.Drawing.Point(10, 270);
            this.FlashBoardIdentityButton.Name = "FlashBoardIdentityButton";
            this.FlashBoardIdentityButton.Size = new System.Drawing.Size(160, 23);
            this.FlashBoardIdentityButton.TabIndex = 14;
            this.FlashBoardIdentityButton.Text = "Flash Board Identity";
            this.FlashBoardIdentityButton.UseVisualStyleBackColor = true;
            this.FlashBoardIdentityButton.Enabled = false;
            // 
            // lblMacPassword
            // 
            this.lblMacPassword.AutoSize = true;
            this.lblMacPassword.Location = new System.Drawing.Point(185, 275);
            this.lblMacPassword.Name = "lblMacPassword";
            this.lblMacPassword.Size = new System.Drawing.Size(111, 13);
            this.lblMacPassword.TabIndex = 15;
            this.lblMacPassword.Text = "Override password:";
            this.lblMacPassword.Visible = false;
            // 
            // txtMACPassword
            // 
            this.txtMACPassword.Location = new System.Drawing.Point(300, 272);
            this.txtMACPassword.Name = "txtMACPassword";
            this.txtMACPassword.PasswordChar = '*';
            this.txtMACPassword.Size = new System.Drawing.Size(100, 20);
            this.txtMACPassword.TabIndex = 16;
            this.txtMACPassword.Visible = false;
            // 
            // btnViewMAC
            // 
            this.btnViewMAC.Location = new System.Drawing.Point(10, 305);
            this.btnViewMAC.Name = "btnViewMAC";
            this.btnViewMAC.Size = new System.Drawing.Size(160, 23);
            this.btnViewMAC.TabIndex = 17;
            this.btnViewMAC.Text = "View MAC List";
            this.btnViewMAC.UseVisualStyleBackColor = true;
            // 
            // btnCreateBinary
            // 
            this.btnCreateBinary.Location = new System.Drawing.Point(185, 305);
            this.btnCreateBinary.Name = "btnCreateBinary";
            this.btnCreateBinary.Size = new System.Drawing.Size(160, 23);
            this.btnCreateBinary.TabIndex = 18;
            this.btnCreateBinary.Text = "Create MAC List";
            this.btnCreateBinary.UseVisualStyleBackColor = true;
            this.btnCreateBinary.Visible = false;
            // 
            // grpExpIdentity
            // 
            this.grpExpIdentity.Controls.Add(this.label31);
            this.grpExpIdentity.Controls.Add(this.cboBoard);
            this.grpExpIdentity.Controls.Add(this.SetBoardInfo);
            this.grpExpIdentity.Location = new System.Drawing.Point(430, 12);
            this.grpExpIdentity.Name = "grpExpIdentity";
            this.grpExpIdentity.Size = new System.Drawing.Size(310, 60);
            this.grpExpIdentity.TabIndex = 19;
            this.grpExpIdentity.TabStop = false;
            this.grpExpIdentity.Text = "C3-VI expansion board identity";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(12, 27);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(39, 13);
            this.label31.TabIndex = 0;
            this.label31.Text = "Board:";
            // 
            // cboBoard
            // 
            this.cboBoard.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.cboBoard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoard.FormattingEnabled = true;
            this.cboBoard.Location = new System.Drawing.Point(60, 24);
            this.cboBoard.Name = "cboBoard";
            this.cboBoard.Size = new System.Drawing.Size(60, 21);
            this.cboBoard.TabIndex = 1;
            this.cboBoard.SelectedIndex = 0;
            // 
            // SetBoardInfo
            // 
            this.SetBoardInfo.Location = new System.Drawing.Point(140, 22);
            this.SetBoardInfo.Name = "SetBoardInfo";
            this.SetBoardInfo.Size = new System.Drawing.Size(150, 23);
            this.SetBoardInfo.TabIndex = 2;
            this.SetBoardInfo.Text = "Set Board Info...";
            this.SetBoardInfo.UseVisualStyleBackColor = true;
            // 
            // BoardTestsTabControl
            // 
            this.BoardTestsTabControl.Controls.Add(this.FPGATestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.MainDspTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.DACADCTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.EthernetTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.TedsPodsTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.EncoderTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.PCIEBusTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.I2CTestTabPage);
            this.BoardTestsTabControl.Controls.Add(this.USBTestTabPage);
            this.BoardTestsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BoardTestsTabControl.Location = new System.Drawing.Point(3, 3);
            this.BoardTestsTabControl.Name = "BoardTestsTabControl";
            this.BoardTestsTabControl.SelectedIndex = 0;
            this.BoardTestsTabControl.Size = new System.Drawing.Size(970, 472);
            this.BoardTestsTabControl.TabIndex = 0;
            // 
            // FPGATestTabPage
            // 
            this.FPGATestTabPage.Controls.Add(this.label4);
            this.FPGATestTabPage.Controls.Add(this.FPGARevision);
            this.FPGATestTabPage.Controls.Add(this.FlashFPGAButton);
            this.FPGATestTabPage.Controls.Add(this.RebootAfterFpgaFlashCheckBox);
            this.FPGATestTabPage.Controls.Add(this.FPGARegistersGroupBox);
            this.FPGATestTabPage.Controls.Add(this.groupBox1);
            this.FPGATestTabPage.Controls.Add(this.groupBox2);
            this.FPGATestTabPage.Location = new System.Drawing.Point(4, 22);
            this.FPGATestTabPage.Name = "FPGATestTabPage";
            this.FPGATestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.FPGATestTabPage.Size = new System.Drawing.Size(960, 460);
            this.FPGATestTabPage.TabIndex = 0;
            this.FPGATestTabPage.Text = "FPGA";
            this.FPGATestTabPage.UseVisualStyleBackColor = true;
            // 
            // MainDspTestTabPage
            // 
            this.MainDspTestTabPage.Controls.Add(this.label5);
            this.MainDspTestTabPage.Controls.Add(this.MainDSPRevision);
            this.MainDspTestTabPage.Controls.Add(this.FlashMainDSPButton);
            this.MainDspTestTabPage.Controls.Add(this.RebootAfterMainDspFlashCheckBox);
            this.MainDspTestTabPage.Controls.Add(this.DDR2MemoryTestsGroupBox);
            this.MainDspTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.MainDspTestTabPage.Name = "MainDspTestTabPage";
            this.MainDspTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MainDspTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.MainDspTestTabPage.TabIndex = 1;
            this.MainDspTestTabPage.Text = "Main DSP";
            this.MainDspTestTabPage.UseVisualStyleBackColor = true;
            // 
            // DACADCTestTabPage
            // 
            this.DACADCTestTabPage.Controls.Add(this.label10);
            this.DACADCTestTabPage.Controls.Add(this.DACADCChannelComboBox);
            this.DACADCTestTabPage.Controls.Add(this.label12);
            this.DACADCTestTabPage.Controls.Add(this.DACADCRanges);
            this.DACADCTestTabPage.Controls.Add(this.DACCalibrationGroupBox);
            this.DACADCTestTabPage.Controls.Add(this.ADCCalibrationGroupBox);
            this.DACADCTestTabPage.Controls.Add(this.groupBox7);
            this.DACADCTestTabPage.Controls.Add(this.groupBox10);
            this.DACADCTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.DACADCTestTabPage.Name = "DACADCTestTabPage";
            this.DACADCTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.DACADCTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.DACADCTestTabPage.TabIndex = 2;
            this.DACADCTestTabPage.Text = "DAC / ADC";
            this.DACADCTestTabPage.UseVisualStyleBackColor = true;
            // 
            // EthernetTestTabPage
            // 
            this.EthernetTestTabPage.Controls.Add(this.PingPhoenixButton);
            this.EthernetTestTabPage.Controls.Add(this.label19);
            this.EthernetTestTabPage.Controls.Add(this.FlushArpCacheButton);
            this.EthernetTestTabPage.Controls.Add(this.label20);
            this.EthernetTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.EthernetTestTabPage.Name = "EthernetTestTabPage";
            this.EthernetTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.EthernetTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.EthernetTestTabPage.TabIndex = 3;
            this.EthernetTestTabPage.Text = "Ethernet";
            this.EthernetTestTabPage.UseVisualStyleBackColor = true;
            // 
            // TedsPodsTestTabPage
            // 
            this.TedsPodsTestTabPage.Controls.Add(this.label22);
            this.TedsPodsTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.TedsPodsTestTabPage.Name = "TedsPodsTestTabPage";
            this.TedsPodsTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TedsPodsTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.TedsPodsTestTabPage.TabIndex = 4;
            this.TedsPodsTestTabPage.Text = "TEDS Pods";
            this.TedsPodsTestTabPage.UseVisualStyleBackColor = true;
            // 
            // EncoderTestTabPage
            // 
            this.EncoderTestTabPage.Controls.Add(this.label6);
            this.EncoderTestTabPage.Controls.Add(this.EncoderDSPRevision);
            this.EncoderTestTabPage.Controls.Add(this.FlashEncoderDSPButton);
            this.EncoderTestTabPage.Controls.Add(this.RebootAfterEncoderDspFlashCheckBox);
            this.EncoderTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.EncoderTestTabPage.Name = "EncoderTestTabPage";
            this.EncoderTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.EncoderTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.EncoderTestTabPage.TabIndex = 5;
            this.EncoderTestTabPage.Text = "Encoder DSP";
            this.EncoderTestTabPage.UseVisualStyleBackColor = true;
            // 
            // PCIEBusTestTabPage
            // 
            this.PCIEBusTestTabPage.Controls.Add(this.label24);
            this.PCIEBusTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.PCIEBusTestTabPage.Name = "PCIEBusTestTabPage";
            this.PCIEBusTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PCIEBusTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.PCIEBusTestTabPage.TabIndex = 6;
            this.PCIEBusTestTabPage.Text = "PCIe Bus";
            this.PCIEBusTestTabPage.UseVisualStyleBackColor = true;
            // 
            // I2CTestTabPage
            // 
            this.I2CTestTabPage.Controls.Add(this.label25);
            this.I2CTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.I2CTestTabPage.Name = "I2CTestTabPage";
            this.I2CTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.I2CTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.I2CTestTabPage.TabIndex = 7;
            this.I2CTestTabPage.Text = "I2C";
            this.I2CTestTabPage.UseVisualStyleBackColor = true;
            // 
            // USBTestTabPage
            // 
            this.USBTestTabPage.Controls.Add(this.label26);
            this.USBTestTabPage.Location = new System.Drawing.Point(4, 22);
            this.USBTestTabPage.Name = "USBTestTabPage";
            this.USBTestTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.USBTestTabPage.Size = new System.Drawing.Size(960, 460);
            this.USBTestTabPage.TabIndex = 8;
            this.USBTestTabPage.Text = "USB";
            this.USBTestTabPage.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "FPGA revision:";
            // 
            // FPGARevision
            // 
            this.FPGARevision.AutoSize = true;
            this.FPGARevision.Location = new System.Drawing.Point(110, 15);
            this.FPGARevision.Name = "FPGARevision";
            this.FPGARevision.Size = new System.Drawing.Size(45, 13);
            this.FPGARevision.TabIndex = 1;
            this.FPGARevision.Text = "?.?.?.?";
            // 
            // FlashFPGAButton
            // 
            this.FlashFPGAButton.Location = new System.Drawing.Point(330, 10);
            this.FlashFPGAButton.Name = "FlashFPGAButton";
            this.FlashFPGAButton.Size = new System.Drawing.Size(130, 23);
            this.FlashFPGAButton.TabIndex = 2;
            this.FlashFPGAButton.Text = "Flash FPGA...";
            this.FlashFPGAButton.UseVisualStyleBackColor = true;
            // 
            // RebootAfterFpgaFlashCheckBox
            // 
            this.RebootAfterFpgaFlashCheckBox.AutoSize = true;
            this.RebootAfterFpgaFlashCheckBox.Location = new System.Drawing.Point(475, 13);
            this.RebootAfterFpgaFlashCheckBox.Name = "RebootAfterFpgaFlashCheckBox";
            this.RebootAfterFpgaFlashCheckBox.Size = new System.Drawing.Size(129, 17);
            this.RebootAfterFpgaFlashCheckBox.TabIndex = 3;
            this.RebootAfterFpgaFlashCheckBox.Text = "Reboot after flash";
            this.RebootAfterFpgaFlashCheckBox.UseVisualStyleBackColor = true;
            // 
            // FPGARegistersGroupBox
            // 
            this.FPGARegistersGroupBox.Controls.Add(this.FPGARegistersListBox);
            this.FPGARegistersGroupBox.Controls.Add(this.ReadFPGARegisterButton);
            this.FPGARegistersGroupBox.Controls.Add(this.label21);
            this.FPGARegistersGroupBox.Controls.Add(this.FPGARegisterValue);
            this.FPGARegistersGroupBox.Location = new System.Drawing.Point(10, 42);
            this.FPGARegistersGroupBox.Name = "FPGARegistersGroupBox";
            this.FPGARegistersGroupBox.Size = new System.Drawing.Size(310, 220);
            this.FPGARegistersGroupBox.TabIndex = 4;
            this.FPGARegistersGroupBox.TabStop = false;
            this.FPGARegistersGroupBox.Text = "FPGA registers";
            // 
            // FPGARegistersListBox
            // 
            this.FPGARegistersListBox.FormattingEnabled = true;
            this.FPGARegistersListBox.IntegralHeight = false;
            this.FPGARegistersListBox.Location = new System.Drawing.Point(10, 20);
            this.FPGARegistersListBox.Name = "FPGARegistersListBox";
            this.FPGARegistersListBox.Size = new System.Drawing.Size(200, 160);
            this.FPGARegistersListBox.TabIndex = 0;
            // 
            // ReadFPGARegisterButton
            // 
            this.ReadFPGARegisterButton.Location = new System.Drawing.Point(220, 20);
            this.ReadFPGARegisterButton.Name = "ReadFPGARegisterButton";
            this.ReadFPGARegisterButton.Size = new System.Drawing.Size(80, 23);
            this.ReadFPGARegisterButton.TabIndex = 1;
            this.ReadFPGARegisterButton.Text = "Read";
            this.ReadFPGARegisterButton.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(10, 192);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(39, 13);
            this.label21.TabIndex = 2;
            this.label21.Text = "Value:";
            // 
            // FPGARegisterValue
            // 
            this.FPGARegisterValue.AutoSize = true;
            this.FPGARegisterValue.Location = new System.Drawing.Point(60, 192);
            this.FPGARegisterValue.Name = "FPGARegisterValue";
            this.FPGARegisterValue.Size = new System.Drawing.Size(21, 13);
            this.FPGARegisterValue.TabIndex = 3;
            this.FPGARegisterValue.Text = "0x0";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.PCBRevision);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.AssemblyRevision);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.DIPSwitchS3);
            this.groupBox1.Controls.Add(this.ReadBoardSPIChainButton);
            this.groupBox1.Location = new System.Drawing.Point(10, 270);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 130);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Board SPI chain";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(81, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "PCB revision:";
            // 
            // PCBRevision
            // 
            this.PCBRevision.AutoSize = true;
            this.PCBRevision.Location = new System.Drawing.Point(130, 24);
            this.PCBRevision.Name = "PCBRevision";
            this.PCBRevision.Size = new System.Drawing.Size(21, 13);
            this.PCBRevision.TabIndex = 1;
            this.PCBRevision.Text = "0x0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 47);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(111, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Assembly revision:";
            // 
            // AssemblyRevision
            // 
            this.AssemblyRevision.AutoSize = true;
            this.AssemblyRevision.Location = new System.Drawing.Point(130, 47);
            this.AssemblyRevision.Name = "AssemblyRevision";
            this.AssemblyRevision.Size = new System.Drawing.Size(21, 13);
            this.AssemblyRevision.TabIndex = 3;
            this.AssemblyRevision.Text = "0x0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "DIP switch S3:";
            // 
            // DIPSwitchS3
            // 
            this.DIPSwitchS3.AutoSize = true;
            this.DIPSwitchS3.Location = new System.Drawing.Point(130, 70);
            this.DIPSwitchS3.Name = "DIPSwitchS3";
            this.DIPSwitchS3.Size = new System.Drawing.Size(21, 13);
            this.DIPSwitchS3.TabIndex = 5;
            this.DIPSwitchS3.Text = "0x0";
            // 
            // ReadBoardSPIChainButton
            // 
            this.ReadBoardSPIChainButton.Location = new System.Drawing.Point(12, 95);
            this.ReadBoardSPIChainButton.Name = "ReadBoardSPIChainButton";
            this.ReadBoardSPIChainButton.Size = new System.Drawing.Size(160, 23);
            this.ReadBoardSPIChainButton.TabIndex = 6;
            this.ReadBoardSPIChainButton.Text = "Read Board SPI Chain";
            this.ReadBoardSPIChainButton.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.WriteFrontPanelSpiChainButton);
            this.groupBox2.Location = new System.Drawing.Point(330, 42);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(620, 260);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Front panel SPI chain";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.FrontPanelSpiChainChannels);
            this.groupBox4.Location = new System.Drawing.Point(10, 20);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(170, 185);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Channel LEDs";
            // 
            // FrontPanelSpiChainChannels
            // 
            this.FrontPanelSpiChainChannels.Location = new System.Drawing.Point(10, 19);
            this.FrontPanelSpiChainChannels.Name = "FrontPanelSpiChainChannels";
            this.FrontPanelSpiChainChannels.Size = new System.Drawing.Size(150, 155);
            this.FrontPanelSpiChainChannels.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.GreenLedButton);
            this.groupBox3.Controls.Add(this.RedLedButton);
            this.groupBox3.Controls.Add(this.FiftyVoltButton);
            this.groupBox3.Location = new System.Drawing.Point(190, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(140, 100);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "LED function";
            // 
            // GreenLedButton
            // 
            this.GreenLedButton.AutoSize = true;
            this.GreenLedButton.Checked = true;
            this.GreenLedButton.Location = new System.Drawing.Point(12, 22);
            this.GreenLedButton.Name = "GreenLedButton";
            this.GreenLedButton.Size = new System.Drawing.Size(51, 17);
            this.GreenLedButton.TabIndex = 0;
            this.GreenLedButton.Text = "Green";
            this.GreenLedButton.TabStop = true;
            this.GreenLedButton.UseVisualStyleBackColor = true;
            // 
            // RedLedButton
            // 
            this.RedLedButton.AutoSize = true;
            this.RedLedButton.Location = new System.Drawing.Point(12, 47);
            this.RedLedButton.Name = "RedLedButton";
            this.RedLedButton.Size = new System.Drawing.Size(39, 17);
            this.RedLedButton.TabIndex = 1;
            this.RedLedButton.Text = "Red";
            this.RedLedButton.UseVisualStyleBackColor = true;
            // 
            // FiftyVoltButton
            // 
            this.FiftyVoltButton.AutoSize = true;
            this.FiftyVoltButton.Location = new System.Drawing.Point(12, 72);
            this.FiftyVoltButton.Name = "FiftyVoltButton";
            this.FiftyVoltButton.Size = new System.Drawing.Size(63, 17);
            this.FiftyVoltButton.TabIndex = 2;
            this.FiftyVoltButton.Text = "50 Volt";
            this.FiftyVoltButton.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.DualCh1_2CheckBox);
            this.groupBox5.Controls.Add(this.DualCh3_4CheckBox);
            this.groupBox5.Controls.Add(this.DualCh5_6CheckBox);
            this.groupBox5.Controls.Add(this.DualCh7_8CheckBox);
            this.groupBox5.Controls.Add(this.DualCh9_10CheckBox);
            this.groupBox5.Controls.Add(this.DualCh11_12CheckBox);
            this.groupBox5.Location = new System.Drawing.Point(340, 20);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(270, 100);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Dual channel LEDs";
            // 
            // DualCh1_2CheckBox
            // 
            this.DualCh1_2CheckBox.AutoSize = true;
            this.DualCh1_2CheckBox.Location = new System.Drawing.Point(12, 22);
            this.DualCh1_2CheckBox.Name = "DualCh1_2CheckBox";
            this.DualCh1_2CheckBox.Size = new System.Drawing.Size(57, 17);
            this.DualCh1_2CheckBox.TabIndex = 0;
            this.DualCh1_2CheckBox.Text = "Ch 1-2";
            this.DualCh1_2CheckBox.UseVisualStyleBackColor = true;
            // 
            // DualCh3_4CheckBox
            // 
            this.DualCh3_4CheckBox.AutoSize = true;
            this.DualCh3_4CheckBox.Location = new System.Drawing.Point(12, 47);
            this.DualCh3_4CheckBox.Name = "DualCh3_4CheckBox";
            this.DualCh3_4CheckBox.Size = new System.Drawing.Size(57, 17);
            this.DualCh3_4CheckBox.TabIndex = 1;
            this.DualCh3_4CheckBox.Text = "Ch 3-4";
            this.DualCh3_4CheckBox.UseVisualStyleBackColor = true;
            // 
            // DualCh5_6CheckBox
            // 
            this.DualCh5_6CheckBox.AutoSize = true;
            this.DualCh5_6CheckBox.Location = new System.Drawing.Point(12, 72);
            this.DualCh5_6CheckBox.Name = "DualCh5_6CheckBox";
            this.DualCh5_6CheckBox.Size = new System.Drawing.Size(57, 17);
            this.DualCh5_6CheckBox.TabIndex = 2;
            this.DualCh5_6CheckBox.Text = "Ch 5-6";
            this.DualCh5_6CheckBox.UseVisualStyleBackColor = true;
            // 
            // DualCh7_8CheckBox
            // 
            this.DualCh7_8CheckBox.AutoSize = true;
            this.DualCh7_8CheckBox.Location = new System.Drawing.Point(142, 22);
            this.DualCh7_8CheckBox.Name = "DualCh7_8CheckBox";
            this.DualCh7_8CheckBox.Size = new System.Drawing.Size(57, 17);
            this.DualCh7_8CheckBox.TabIndex = 3;
            this.DualCh7_8CheckBox.Text = "Ch 7-8";
            this.DualCh7_8CheckBox.UseVisualStyleBackColor = true;
            // 
            // DualCh9_10CheckBox
            // 
            this.DualCh9_10CheckBox.AutoSize = true;
            this.DualCh9_10CheckBox.Location = new System.Drawing.Point(142, 47);
            this.DualCh9_10CheckBox.Name = "DualCh9_10CheckBox";
            this.DualCh9_10CheckBox.Size = new System.Drawing.Size(63, 17);
            this.DualCh9_10CheckBox.TabIndex = 4;
            this.DualCh9_10CheckBox.Text = "Ch 9-10";
            this.DualCh9_10CheckBox.UseVisualStyleBackColor = true;
            // 
            // DualCh11_12CheckBox
            // 
            this.DualCh11_12CheckBox.AutoSize = true;
            this.DualCh11_12CheckBox.Location = new System.Drawing.Point(142, 72);
            this.DualCh11_12CheckBox.Name = "DualCh11_12CheckBox";
            this.DualCh11_12CheckBox.Size = new System.Drawing.Size(69, 17);
            this.DualCh11_12CheckBox.TabIndex = 5;
            this.DualCh11_12CheckBox.Text = "Ch 11-12";
            this.DualCh11_12CheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.Pod1CheckBox);
            this.groupBox6.Controls.Add(this.Pod2CheckBox);
            this.groupBox6.Controls.Add(this.Pod3CheckBox);
            this.groupBox6.Controls.Add(this.FiveVoltCheckBox);
            this.groupBox6.Controls.Add(this.ThreeVoltCheckBox);
            this.groupBox6.Location = new System.Drawing.Point(190, 130);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(420, 75);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Power LEDs";
            // 
            // Pod1CheckBox
            // 
            this.Pod1CheckBox.AutoSize = true;
            this.Pod1CheckBox.Location = new System.Drawing.Point(12, 22);
            this.Pod1CheckBox.Name = "Pod1CheckBox";
            this.Pod1CheckBox.Size = new System.Drawing.Size(51, 17);
            this.Pod1CheckBox.TabIndex = 0;
            this.Pod1CheckBox.Text = "Pod 1";
            this.Pod1CheckBox.UseVisualStyleBackColor = true;
            // 
            // Pod2CheckBox
            // 
            this.Pod2CheckBox.AutoSize = true;
            this.Pod2CheckBox.Location = new System.Drawing.Point(112, 22);
            this.Pod2CheckBox.Name = "Pod2CheckBox";
            this.Pod2CheckBox.Size = new System.Drawing.Size(51, 17);
            this.Pod2CheckBox.TabIndex = 1;
            this.Pod2CheckBox.Text = "Pod 2";
            this.Pod2CheckBox.UseVisualStyleBackColor = true;
            // 
            // Pod3CheckBox
            // 
            this.Pod3CheckBox.AutoSize = true;
            this.Pod3CheckBox.Location = new System.Drawing.Point(212, 22);
            this.Pod3CheckBox.Name = "Pod3CheckBox";
            this.Pod3CheckBox.Size = new System.Drawing.Size(51, 17);
            this.Pod3CheckBox.TabIndex = 2;
            this.Pod3CheckBox.Text = "Pod 3";
            this.Pod3CheckBox.UseVisualStyleBackColor = true;
            // 
            // FiveVoltCheckBox
            // 
            this.FiveVoltCheckBox.AutoSize = true;
            this.FiveVoltCheckBox.Location = new System.Drawing.Point(12, 47);
            this.FiveVoltCheckBox.Name = "FiveVoltCheckBox";
            this.FiveVoltCheckBox.Size = new System.Drawing.Size(39, 17);
            this.FiveVoltCheckBox.TabIndex = 3;
            this.FiveVoltCheckBox.Text = "5 V";
            this.FiveVoltCheckBox.UseVisualStyleBackColor = true;
            // 
            // ThreeVoltCheckBox
            // 
            this.ThreeVoltCheckBox.AutoSize = true;
            this.ThreeVoltCheckBox.Location = new System.Drawing.Point(112, 47);
            this.ThreeVoltCheckBox.Name = "ThreeVoltCheckBox";
            this.ThreeVoltCheckBox.Size = new System.Drawing.Size(51, 17);
            this.ThreeVoltCheckBox.TabIndex = 4;
            this.ThreeVoltCheckBox.Text = "3.3 V";
            this.ThreeVoltCheckBox.UseVisualStyleBackColor = true;
            // 
            // WriteFrontPanelSpiChainButton
            // 
            this.WriteFrontPanelSpiChainButton.Location = new System.Drawing.Point(10, 220);
            this.WriteFrontPanelSpiChainButton.Name = "WriteFrontPanelSpiChainButton";
            this.WriteFrontPanelSpiChainButton.Size = new System.Drawing.Size(200, 23);
            this.WriteFrontPanelSpiChainButton.TabIndex = 4;
            this.WriteFrontPanelSpiChainButton.Text = "Write Front Panel SPI Chain";
            this.WriteFrontPanelSpiChainButton.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Main DSP revision:";
            // 
            // MainDSPRevision
            // 
            this.MainDSPRevision.AutoSize = true;
            this.MainDSPRevision.Location = new System.Drawing.Point(130, 15);
            this.MainDSPRevision.Name = "MainDSPRevision";
            this.MainDSPRevision.Size = new System.Drawing.Size(45, 13);
            this.MainDSPRevision.TabIndex = 1;
            this.MainDSPRevision.Text = "?.?.?.?";
            // 
            // FlashMainDSPButton
            // 
            this.FlashMainDSPButton.Location = new System.Drawing.Point(330, 10);
            this.FlashMainDSPButton.Name = "FlashMainDSPButton";
            this.FlashMainDSPButton.Size = new System.Drawing.Size(130, 23);
            this.FlashMainDSPButton.TabIndex = 2;
            this.FlashMainDSPButton.Text = "Flash Main DSP...";
            this.FlashMainDSPButton.UseVisualStyleBackColor = true;
            // 
            // RebootAfterMainDspFlashCheckBox
            // 
            this.RebootAfterMainDspFlashCheckBox.AutoSize = true;
            this.RebootAfterMainDspFlashCheckBox.Location = new System.Drawing.Point(475, 13);
            this.RebootAfterMainDspFlashCheckBox.Name = "RebootAfterMainDspFlashCheckBox";
            this.RebootAfterMainDspFlashCheckBox.Size = new System.Drawing.Size(129, 17);
            this.RebootAfterMainDspFlashCheckBox.TabIndex = 3;
            this.RebootAfterMainDspFlashCheckBox.Text = "Reboot after flash";
            this.RebootAfterMainDspFlashCheckBox.UseVisualStyleBackColor = true;
            // 
            // DDR2MemoryTestsGroupBox
            // 
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.StartAddressLabel);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.DDR2MemoryStartAddress);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.LengthLabel);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.DDR2MemoryAddressLength);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.MemoryFillTestButton);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.MemoryAddressTestButton);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.MemoryWalkingTestButton);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.MemoryByteStrobeTestButton);
            this.DDR2MemoryTestsGroupBox.Controls.Add(this.StartDDR2MemoryTestButton);
            this.DDR2MemoryTestsGroupBox.Location = new System.Drawing.Point(10, 42);
            this.DDR2MemoryTestsGroupBox.Name = "DDR2MemoryTestsGroupBox";
            this.DDR2MemoryTestsGroupBox.Size = new System.Drawing.Size(450, 170);
            this.DDR2MemoryTestsGroupBox.TabIndex = 4;
            this.DDR2MemoryTestsGroupBox.TabStop = false;
            this.DDR2MemoryTestsGroupBox.Text = "DDR2 memory tests";
            // 
            // StartAddressLabel
            // 
            this.StartAddressLabel.AutoSize = true;
            this.StartAddressLabel.Location = new System.Drawing.Point(12, 27);
            this.StartAddressLabel.Name = "StartAddressLabel";
            this.StartAddressLabel.Size = new System.Drawing.Size(123, 13);
            this.StartAddressLabel.TabIndex = 0;
            this.StartAddressLabel.Text = "Start address (hex):";
            // 
            // DDR2MemoryStartAddress
            // 
            this.DDR2MemoryStartAddress.ContextMenuStrip = this.DDR2MemoryContextMenuStrip;
            this.DDR2MemoryStartAddress.Location = new System.Drawing.Point(140, 24);
            this.DDR2MemoryStartAddress.Name = "DDR2MemoryStartAddress";
            this.DDR2MemoryStartAddress.NumericBase = ProductionTestControlsLib.NumericBases.HEXADECIMAL_BASE;
            this.DDR2MemoryStartAddress.Size = new System.Drawing.Size(110, 20);
            this.DDR2MemoryStartAddress.TabIndex = 1;
            this.DDR2MemoryStartAddress.Text = "E0000000";
            // 
            // LengthLabel
            // 
            this.LengthLabel.AutoSize = true;
            this.LengthLabel.Location = new System.Drawing.Point(12, 55);
            this.LengthLabel.Name = "LengthLabel";
            this.LengthLabel.Size = new System.Drawing.Size(81, 13);
            this.LengthLabel.TabIndex = 2;
            this.LengthLabel.Text = "Length (hex):";
            // 
            // DDR2MemoryAddressLength
            // 
            this.DDR2MemoryAddressLength.ContextMenuStrip = this.DDR2MemoryContextMenuStrip;
            this.DDR2MemoryAddressLength.Location = new System.Drawing.Point(140, 52);
            this.DDR2MemoryAddressLength.Name = "DDR2MemoryAddressLength";
            this.DDR2MemoryAddressLength.NumericBase = ProductionTestControlsLib.NumericBases.HEXADECIMAL_BASE;
            this.DDR2MemoryAddressLength.Size = new System.Drawing.Size(110, 20);
            this.DDR2MemoryAddressLength.TabIndex = 3;
            this.DDR2MemoryAddressLength.Text = "0";
            // 
            // MemoryFillTestButton
            // 
            this.MemoryFillTestButton.AutoSize = true;
            this.MemoryFillTestButton.Checked = true;
            this.MemoryFillTestButton.Location = new System.Drawing.Point(280, 22);
            this.MemoryFillTestButton.Name = "MemoryFillTestButton";
            this.MemoryFillTestButton.Size = new System.Drawing.Size(75, 17);
            this.MemoryFillTestButton.TabIndex = 4;
            this.MemoryFillTestButton.Text = "Fill test";
            this.MemoryFillTestButton.TabStop = true;
            this.MemoryFillTestButton.UseVisualStyleBackColor = true;
            // 
            // MemoryAddressTestButton
            // 
            this.MemoryAddressTestButton.AutoSize = true;
            this.MemoryAddressTestButton.Location = new System.Drawing.Point(280, 47);
            this.MemoryAddressTestButton.Name = "MemoryAddressTestButton";
            this.MemoryAddressTestButton.Size = new System.Drawing.Size(93, 17);
            this.MemoryAddressTestButton.TabIndex = 5;
            this.MemoryAddressTestButton.Text = "Address test";
            this.MemoryAddressTestButton.UseVisualStyleBackColor = true;
            // 
            // MemoryWalkingTestButton
            // 
            this.MemoryWalkingTestButton.AutoSize = true;
            this.MemoryWalkingTestButton.Location = new System.Drawing.Point(280, 72);
            this.MemoryWalkingTestButton.Name = "MemoryWalkingTestButton";
            this.MemoryWalkingTestButton.Size = new System.Drawing.Size(93, 17);
            this.MemoryWalkingTestButton.TabIndex = 6;
            this.MemoryWalkingTestButton.Text = "Walking test";
            this.MemoryWalkingTestButton.UseVisualStyleBackColor = true;
            // 
            // MemoryByteStrobeTestButton
            // 
            this.MemoryByteStrobeTestButton.AutoSize = true;
            this.MemoryByteStrobeTestButton.Location = new System.Drawing.Point(280, 97);
            this.MemoryByteStrobeTestButton.Name = "MemoryByteStrobeTestButton";
            this.MemoryByteStrobeTestButton.Size = new System.Drawing.Size(117, 17);
            this.MemoryByteStrobeTestButton.TabIndex = 7;
            this.MemoryByteStrobeTestButton.Text = "Byte strobe test";
            this.MemoryByteStrobeTestButton.UseVisualStyleBackColor = true;
            // 
            // StartDDR2MemoryTestButton
            // 
            this.StartDDR2MemoryTestButton.Location = new System.Drawing.Point(12, 130);
            this.StartDDR2MemoryTestButton.Name = "StartDDR2MemoryTestButton";
            this.StartDDR2MemoryTestButton.Size = new System.Drawing.Size(160, 23);
            this.StartDDR2MemoryTestButton.TabIndex = 8;
            this.StartDDR2MemoryTestButton.Text = "Start Memory Test";
            this.StartDDR2MemoryTestButton.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 15);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Channel:";
            // 
            // DACADCChannelComboBox
            // 
            this.DACADCChannelComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.DACADCChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DACADCChannelComboBox.FormattingEnabled = true;
            this.DACADCChannelComboBox.Location = new System.Drawing.Point(80, 12);
            this.DACADCChannelComboBox.Name = "DACADCChannelComboBox";
            this.DACADCChannelComboBox.Size = new System.Drawing.Size(60, 21);
            this.DACADCChannelComboBox.TabIndex = 1;
            this.DACADCChannelComboBox.SelectedIndex = 0;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 47);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(39, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Range:";
            // 
            // DACADCRanges
            // 
            this.DACADCRanges.Location = new System.Drawing.Point(70, 40);
            this.DACADCRanges.Name = "DACADCRanges";
            this.DACADCRanges.ShowAllRangeButton = false;
            this.DACADCRanges.Size = new System.Drawing.Size(148, 73);
            this.DACADCRanges.TabIndex = 3;
            // 
            // DACCalibrationGroupBox
            // 
            this.DACCalibrationGroupBox.Controls.Add(this.label9);
            this.DACCalibrationGroupBox.Controls.Add(this.DACGainValue);
            this.DACCalibrationGroupBox.Controls.Add(this.label7);
            this.DACCalibrationGroupBox.Controls.Add(this.DACOffsetValue);
            this.DACCalibrationGroupBox.Controls.Add(this.ReadDACButton);
            this.DACCalibrationGroupBox.Controls.Add(this.WriteDACButton);
            this.DACCalibrationGroupBox.Location = new System.Drawing.Point(10, 120);
            this.DACCalibrationGroupBox.Name = "DACCalibrationGroupBox";
            this.DACCalibrationGroupBox.Size = new System.Drawing.Size(300, 85);
            this.DACCalibrationGroupBox.TabIndex = 4;
            this.DACCalibrationGroupBox.TabStop = false;
            this.DACCalibrationGroupBox.Text = "DAC values";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Gain (hex):";
            // 
            // DACGainValue
            // 
            this.DACGainValue.Location = new System.Drawing.Point(100, 22);
            this.DACGainValue.Name = "DACGainValue";
            this.DACGainValue.NumericBase = ProductionTestControlsLib.NumericBases.HEXADECIMAL_BASE;
            this.DACGainValue.Size = new System.Drawing.Size(90, 20);
            this.DACGainValue.TabIndex = 1;
            this.DACGainValue.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Offset (hex):";
            // 
            // DACOffsetValue
            // 
            this.DACOffsetValue.Location = new System.Drawing.Point(100, 50);
            this.DACOffsetValue.Name = "DACOffsetValue";
            this.DACOffsetValue.NumericBase = ProductionTestControlsLib.NumericBases.HEXADECIMAL_BASE;
            this.DACOffsetValue.Size = new System.Drawing.Size(90, 20);
            this.DACOffsetValue.TabIndex = 3;
            this.DACOffsetValue.Text = "0";
            // 
            // ReadDACButton
            // 
            this.ReadDACButton.Location = new System.Drawing.Point(205, 20);
            this.ReadDACButton.Name = "ReadDACButton";
            this.ReadDACButton.Size = new System.Drawing.Size(80, 23);
            this.ReadDACButton.TabIndex = 4;
            this.ReadDACButton.Text = "Read";
            this.ReadDACButton.UseVisualStyleBackColor = true;
            // 
            // WriteDACButton
            // 
            this.WriteDACButton.Location = new System.Drawing.Point(205, 48);
            this.WriteDACButton.Name = "WriteDACButton";
            this.WriteDACButton.Size = new System.Drawing.Size(80, 23);
            this.WriteDACButton.TabIndex = 5;
            this.WriteDACButton.Text = "Write";
            this.WriteDACButton.UseVisualStyleBackColor = true;
            // 
            // ADCCalibrationGroupBox
            // 
            this.ADCCalibrationGroupBox.Controls.Add(this.label13);
            this.ADCCalibrationGroupBox.Controls.Add(this.ADCGainCoeff);
            this.ADCCalibrationGroupBox.Controls.Add(this.label14);
            this.ADCCalibrationGroupBox.Controls.Add(this.ADCOffsetCoeff);
            this.ADCCalibrationGroupBox.Controls.Add(this.ReadADCCoeffButton);
            this.ADCCalibrationGroupBox.Controls.Add(this.WriteADCCoeffButton);
            this.ADCCalibrationGroupBox.Location = new System.Drawing.Point(10, 213);
            this.ADCCalibrationGroupBox.Name = "ADCCalibrationGroupBox";
            this.ADCCalibrationGroupBox.Size = new System.Drawing.Size(300, 85);
            this.ADCCalibrationGroupBox.TabIndex = 5;
            this.ADCCalibrationGroupBox.TabStop = false;
            this.ADCCalibrationGroupBox.Text = "ADC coefficients";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Gain:";
            // 
            // ADCGainCoeff
            // 
            this.ADCGainCoeff.Location = new System.Drawing.Point(100, 22);
            this.ADCGainCoeff.Name = "ADCGainCoeff";
            this.ADCGainCoeff.Size = new System.Drawing.Size(90, 20);
            this.ADCGainCoeff.TabIndex = 1;
            this.ADCGainCoeff.Text = "0";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 53);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(45, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Offset:";
            // 
            // ADCOffsetCoeff
            // 
            this.ADCOffsetCoeff.Location = new System.Drawing.Point(100, 50);
            this.ADCOffsetCoeff.Name = "ADCOffsetCoeff";
            this.ADCOffsetCoeff.Size = new System.Drawing.Size(90, 20);
            this.ADCOffsetCoeff.TabIndex = 3;
            this.ADCOffsetCoeff.Text = "0";
            // 
            // ReadADCCoeffButton
            // 
            this.ReadADCCoeffButton.Location = new System.Drawing.Point(205, 20);
            this.ReadADCCoeffButton.Name = "ReadADCCoeffButton";
            this.ReadADCCoeffButton.Size = new System.Drawing.Size(80, 23);
            this.ReadADCCoeffButton.TabIndex = 4;
            this.ReadADCCoeffButton.Text = "Read";
            this.ReadADCCoeffButton.UseVisualStyleBackColor = true;
            // 
            // WriteADCCoeffButton
            // 
            this.WriteADCCoeffButton.Location = new System.Drawing.Point(205, 48);
            this.WriteADCCoeffButton.Name = "WriteADCCoeffButton";
            this.WriteADCCoeffButton.Size = new System.Drawing.Size(80, 23);
            this.WriteADCCoeffButton.TabIndex = 5;
            this.WriteADCCoeffButton.Text = "Write";
            this.WriteADCCoeffButton.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.groupBox13);
            this.groupBox7.Controls.Add(this.groupBox11);
            this.groupBox7.Controls.Add(this.ADCUpdate);
            this.groupBox7.Controls.Add(this.label23);
            this.groupBox7.Controls.Add(this.ADCConfigStatusTextBox);
            this.groupBox7.Location = new System.Drawing.Point(320, 8);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(320, 290);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "ADC configuration";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.FrontEndRadioButton);
            this.groupBox13.Controls.Add(this.VrefConnectedRadioButton);
            this.groupBox13.Controls.Add(this.label15);
            this.groupBox13.Controls.Add(this.VrefSelectionComboBox);
            this.groupBox13.Location = new System.Drawing.Point(10, 19);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(300, 75);
            this.groupBox13.TabIndex = 0;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Input";
            // 
            // FrontEndRadioButton
            // 
            this.FrontEndRadioButton.AutoSize = true;
            this.FrontEndRadioButton.Checked = true;
            this.FrontEndRadioButton.Location = new System.Drawing.Point(12, 22);
            this.FrontEndRadioButton.Name = "FrontEndRadioButton";
            this.FrontEndRadioButton.Size = new System.Drawing.Size(75, 17);
            this.FrontEndRadioButton.TabIndex = 0;
            this.FrontEndRadioButton.Text = "Front end";
            this.FrontEndRadioButton.TabStop = true;
            this.FrontEndRadioButton.UseVisualStyleBackColor = true;
            // 
            // VrefConnectedRadioButton
            // 
            this.VrefConnectedRadioButton.AutoSize = true;
            this.VrefConnectedRadioButton.Location = new System.Drawing.Point(12, 47);
            this.VrefConnectedRadioButton.Name = "VrefConnectedRadioButton";
            this.VrefConnectedRadioButton.Size = new System.Drawing.Size(45, 17);
            this.VrefConnectedRadioButton.TabIndex = 1;
            this.VrefConnectedRadioButton.Text = "Vref";
            this.VrefConnectedRadioButton.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(110, 49);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Vref value:";
            // 
            // VrefSelectionComboBox
            // 
            this.VrefSelectionComboBox.Items.AddRange(new object[] {
            "1.0 V",
            "2.5 V",
            "5.0 V"});
            this.VrefSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VrefSelectionComboBox.Enabled = false;
            this.VrefSelectionComboBox.FormattingEnabled = true;
            this.VrefSelectionComboBox.Location = new System.Drawing.Point(190, 45);
            this.VrefSelectionComboBox.Name = "VrefSelectionComboBox";
            this.VrefSelectionComboBox.Size = new System.Drawing.Size(95, 21);
            this.VrefSelectionComboBox.TabIndex = 3;
            this.VrefSelectionComboBox.SelectedIndex = 0;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.EncoderBasedConversionsRadioButton);
            this.groupBox11.Controls.Add(this.TimerBasedConversionsRadioButton);
            this.groupBox11.Controls.Add(this.label17);
            this.groupBox11.Controls.Add(this.ConversionRateHz);
            this.groupBox11.Location = new System.Drawing.Point(10, 100);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(300, 75);
            this.groupBox11.TabIndex = 1;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Conversion trigger";
            // 
            // EncoderBasedConversionsRadioButton
            // 
            this.EncoderBasedConversionsRadioButton.AutoSize = true;
            this.EncoderBasedConversionsRadioButton.Checked = true;
            this.EncoderBasedConversionsRadioButton.Location = new System.Drawing.Point(12, 22);
            this.EncoderBasedConversionsRadioButton.Name = "EncoderBasedConversionsRadioButton";
            this.EncoderBasedConversionsRadioButton.Size = new System.Drawing.Size(63, 17);
            this.EncoderBasedConversionsRadioButton.TabIndex = 0;
            this.EncoderBasedConversionsRadioButton.Text = "Encoder";
            this.EncoderBasedConversionsRadioButton.TabStop = true;
            this.EncoderBasedConversionsRadioButton.UseVisualStyleBackColor = true;
            // 
            // TimerBasedConversionsRadioButton
            // 
            this.TimerBasedConversionsRadioButton.AutoSize = true;
            this.TimerBasedConversionsRadioButton.Location = new System.Drawing.Point(12, 47);
            this.TimerBasedConversionsRadioButton.Name = "TimerBasedConversionsRadioButton";
            this.TimerBasedConversionsRadioButton.Size = new System.Drawing.Size(51, 17);
            this.TimerBasedConversionsRadioButton.TabIndex = 1;
            this.TimerBasedConversionsRadioButton.Text = "Timer";
            this.TimerBasedConversionsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(110, 49);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Rate (Hz):";
            // 
            // ConversionRateHz
            // 
            this.ConversionRateHz.Enabled = false;
            this.ConversionRateHz.Location = new System.Drawing.Point(190, 46);
            this.ConversionRateHz.Name = "ConversionRateHz";
            this.ConversionRateHz.Size = new System.Drawing.Size(95, 20);
            this.ConversionRateHz.TabIndex = 3;
            this.ConversionRateHz.Text = "1000";
            // 
            // ADCUpdate
            // 
            this.ADCUpdate.Location = new System.Drawing.Point(10, 188);
            this.ADCUpdate.Name = "ADCUpdate";
            this.ADCUpdate.Size = new System.Drawing.Size(160, 23);
            this.ADCUpdate.TabIndex = 2;
            this.ADCUpdate.Text = "Write ADC Configuration";
            this.ADCUpdate.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 232);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(45, 13);
            this.label23.TabIndex = 3;
            this.label23.Text = "Status:";
            // 
            // ADCConfigStatusTextBox
            // 
            this.ADCConfigStatusTextBox.Location = new System.Drawing.Point(60, 229);
            this.ADCConfigStatusTextBox.Name = "ADCConfigStatusTextBox";
            this.ADCConfigStatusTextBox.ReadOnly = true;
            this.ADCConfigStatusTextBox.Size = new System.Drawing.Size(250, 20);
            this.ADCConfigStatusTextBox.TabIndex = 4;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.OneShotReadAdcSampleButton);
            this.groupBox10.Controls.Add(this.label28);
            this.groupBox10.Controls.Add(this.ADCSample);
            this.groupBox10.Controls.Add(this.label16);
            this.groupBox10.Controls.Add(this.ContinuousAdcSampleUpdateRateComboBox);
            this.groupBox10.Controls.Add(this.ContinuousReadAdcSampleButton);
            this.groupBox10.Location = new System.Drawing.Point(650, 8);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(300, 165);
            this.groupBox10.TabIndex = 7;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "ADC samples";
            // 
            // OneShotReadAdcSampleButton
            // 
            this.OneShotReadAdcSampleButton.Location = new System.Drawing.Point(12, 20);
            this.OneShotReadAdcSampleButton.Name = "OneShotReadAdcSampleButton";
            this.OneShotReadAdcSampleButton.Size = new System.Drawing.Size(140, 23);
            this.OneShotReadAdcSampleButton.TabIndex = 0;
            this.OneShotReadAdcSampleButton.Text = "Read One Sample";
            this.OneShotReadAdcSampleButton.UseVisualStyleBackColor = true;
            this.OneShotReadAdcSampleButton.Enabled = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 55);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(45, 13);
            this.label28.TabIndex = 1;
            this.label28.Text = "Sample:";
            // 
            // ADCSample
            // 
            this.ADCSample.AutoSize = true;
            this.ADCSample.Location = new System.Drawing.Point(90, 55);
            this.ADCSample.Name = "ADCSample";
            this.ADCSample.Size = new System.Drawing.Size(9, 13);
            this.ADCSample.TabIndex = 2;
            this.ADCSample.Text = "0";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 88);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(75, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "Update rate:";
            // 
            // ContinuousAdcSampleUpdateRateComboBox
            // 
            this.ContinuousAdcSampleUpdateRateComboBox.Items.AddRange(new object[] {
            "1 Hz",
            "2 Hz",
            "3 Hz",
            "4 Hz",
            "5 Hz"});
            this.ContinuousAdcSampleUpdateRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContinuousAdcSampleUpdateRateComboBox.Enabled = false;
            this.ContinuousAdcSampleUpdateRateComboBox.FormattingEnabled = true;
            this.ContinuousAdcSampleUpdateRateComboBox.Location = new System.Drawing.Point(90, 85);
            this.ContinuousAdcSampleUpdateRateComboBox.Name = "ContinuousAdcSampleUpdateRateComboBox";
            this.ContinuousAdcSampleUpdateRateComboBox.Size = new System.Drawing.Size(80, 21);
            this.ContinuousAdcSampleUpdateRateComboBox.TabIndex = 4;
            this.ContinuousAdcSampleUpdateRateComboBox.SelectedIndex = 0;
            // 
            // ContinuousReadAdcSampleButton
            // 
            this.ContinuousReadAdcSampleButton.Location = new System.Drawing.Point(12, 120);
            this.ContinuousReadAdcSampleButton.Name = "ContinuousReadAdcSampleButton";
            this.ContinuousReadAdcSampleButton.Size = new System.Drawing.Size(140, 23);
            this.ContinuousReadAdcSampleButton.TabIndex = 5;
            this.ContinuousReadAdcSampleButton.Text = "Start Continuous";
            this.ContinuousReadAdcSampleButton.UseVisualStyleBackColor = true;
            this.ContinuousReadAdcSampleButton.Enabled = false;
            // 
            // PingPhoenixButton
            // 
            this.PingPhoenixButton.Location = new System.Drawing.Point(10, 12);
            this.PingPhoenixButton.Name = "PingPhoenixButton";
            this.PingPhoenixButton.Size = new System.Drawing.Size(140, 23);
            this.PingPhoenixButton.TabIndex = 0;
            this.PingPhoenixButton.Text = "Ping Board";
            this.PingPhoenixButton.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(165, 17);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(357, 13);
            this.label19.TabIndex = 1;
            this.label19.Text = "Pings the board at the IP address set in the configuration.";
            // 
            // FlushArpCacheButton
            // 
            this.FlushArpCacheButton.Location = new System.Drawing.Point(10, 47);
            this.FlushArpCacheButton.Name = "FlushArpCacheButton";
            this.FlushArpCacheButton.Size = new System.Drawing.Size(140, 23);
            this.FlushArpCacheButton.TabIndex = 2;
            this.FlushArpCacheButton.Text = "Flush ARP Cache";
            this.FlushArpCacheButton.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(165, 52);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(489, 13);
            this.label20.TabIndex = 3;
            this.label20.Text = "Flushes this computer's ARP cache so that the board's address is looked up again.";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(10, 15);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(195, 13);
            this.label22.TabIndex = 0;
            this.label22.Text = "No TEDS pod tests are available.";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 15);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(195, 13);
            this.label24.TabIndex = 0;
            this.label24.Text = "No PCIe bus tests are available.";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(10, 15);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(165, 13);
            this.label25.TabIndex = 0;
            this.label25.Text = "No I2C tests are available.";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(10, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(165, 13);
            this.label26.TabIndex = 0;
            this.label26.Text = "No USB tests are available.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(129, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Encoder DSP revision:";
            // 
            // EncoderDSPRevision
            // 
            this.EncoderDSPRevision.AutoSize = true;
            this.EncoderDSPRevision.Location = new System.Drawing.Point(140, 15);
            this.EncoderDSPRevision.Name = "EncoderDSPRevision";
            this.EncoderDSPRevision.Size = new System.Drawing.Size(45, 13);
            this.EncoderDSPRevision.TabIndex = 1;
            this.EncoderDSPRevision.Text = "?.?.?.?";
            // 
            // FlashEncoderDSPButton
            // 
            this.FlashEncoderDSPButton.Location = new System.Drawing.Point(330, 10);
            this.FlashEncoderDSPButton.Name = "FlashEncoderDSPButton";
            this.FlashEncoderDSPButton.Size = new System.Drawing.Size(140, 23);
            this.FlashEncoderDSPButton.TabIndex = 2;
            this.FlashEncoderDSPButton.Text = "Flash Encoder DSP...";
            this.FlashEncoderDSPButton.UseVisualStyleBackColor = true;
            // 
            // RebootAfterEncoderDspFlashCheckBox
            // 
            this.RebootAfterEncoderDspFlashCheckBox.AutoSize = true;
            this.RebootAfterEncoderDspFlashCheckBox.Location = new System.Drawing.Point(485, 13);
            this.RebootAfterEncoderDspFlashCheckBox.Name = "RebootAfterEncoderDspFlashCheckBox";
            this.RebootAfterEncoderDspFlashCheckBox.Size = new System.Drawing.Size(129, 17);
            this.RebootAfterEncoderDspFlashCheckBox.TabIndex = 3;
            this.RebootAfterEncoderDspFlashCheckBox.Text = "Reboot after flash";
            this.RebootAfterEncoderDspFlashCheckBox.UseVisualStyleBackColor = true;
            this.TheToolTip.SetToolTip(this.DDR2MemoryStartAddress, "Right-click to insert the DDR2 base address");
            this.TheToolTip.SetToolTip(this.DDR2MemoryAddressLength, "Right-click to insert the remaining DDR2 length");
            // 
            // ProductionTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 701);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.ProductionTestStatusStrip);
            this.Controls.Add(this.ProductionTestToolStrip);
            this.Menu = this.ProductionTestMainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "ProductionTestForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuadaLio Production Test";
            ((System.ComponentModel.ISupportInitialize)(this.MainErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VoltageToleranceTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceVoltageToleranceTrackBar)).EndInit();
            this.ProductionTestToolStrip.ResumeLayout(false);
            this.ProductionTestToolStrip.PerformLayout();
            this.ProductionTestStatusStrip.ResumeLayout(false);
            this.ProductionTestStatusStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ProductionTestTabControl.ResumeLayout(false);
            this.CalibrationTabPage.ResumeLayout(false);
            this.CalibrationTabPage.PerformLayout();
            this.BoardIdentityTabPage.ResumeLayout(false);
            this.BoardIdentityTabPage.PerformLayout();
            this.BoardTestsTabPage.ResumeLayout(false);
            this.BoardTestsTabPage.PerformLayout();
            this.CalibrationTabControl.ResumeLayout(false);
            this.AnalogCalTabPage.ResumeLayout(false);
            this.AnalogCalTabPage.PerformLayout();
            this.DigitalCalTabPage.ResumeLayout(false);
            this.DigitalCalTabPage.PerformLayout();
            this.BoardIO.ResumeLayout(false);
            this.BoardIO.PerformLayout();
            this.grpChannels.ResumeLayout(false);
            this.grpChannels.PerformLayout();
            this.CalibrationRangeType.ResumeLayout(false);
            this.CalibrationRangeType.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.DigCompGroupBox.ResumeLayout(false);
            this.DigCompGroupBox.PerformLayout();
            this.grpBoardAccess.ResumeLayout(false);
            this.grpBoardAccess.PerformLayout();
            this.grpExpIdentity.ResumeLayout(false);
            this.grpExpIdentity.PerformLayout();
            this.BoardTestsTabControl.ResumeLayout(false);
            this.FPGATestTabPage.ResumeLayout(false);
            this.FPGATestTabPage.PerformLayout();
            this.MainDspTestTabPage.ResumeLayout(false);
            this.MainDspTestTabPage.PerformLayout();
            this.DACADCTestTabPage.ResumeLayout(false);
            this.DACADCTestTabPage.PerformLayout();
            this.EthernetTestTabPage.ResumeLayout(false);
            this.EthernetTestTabPage.PerformLayout();
            this.TedsPodsTestTabPage.ResumeLayout(false);
            this.TedsPodsTestTabPage.PerformLayout();
            this.EncoderTestTabPage.ResumeLayout(false);
            this.EncoderTestTabPage.PerformLayout();
            this.PCIEBusTestTabPage.ResumeLayout(false);
            this.PCIEBusTestTabPage.PerformLayout();
            this.I2CTestTabPage.ResumeLayout(false);
            this.I2CTestTabPage.PerformLayout();
            this.USBTestTabPage.ResumeLayout(false);
            this.USBTestTabPage.PerformLayout();
            this.FPGARegistersGroupBox.ResumeLayout(false);
            this.FPGARegistersGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.DDR2MemoryTestsGroupBox.ResumeLayout(false);
            this.DDR2MemoryTestsGroupBox.PerformLayout();
            this.DACCalibrationGroupBox.ResumeLayout(false);
            this.DACCalibrationGroupBox.PerformLayout();
            this.ADCCalibrationGroupBox.ResumeLayout(false);
            this.ADCCalibrationGroupBox.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            // 
            // Events, wired last: the handlers use TheConfigurationSettings and TheProductionTest,
            // which the constructor creates after InitializeComponent returns, so none may be raised
            // by the property settings above.
            // 
            this.phxTestDigitalThresholds.Load += new System.EventHandler(this.phxTestDigitalThresholds_Load);
            this.phxTestDigtalOutputs.Load += new System.EventHandler(this.phxTestDigtalOutputs_Load);
            this.phxTestAnalogImpedance.Load += new System.EventHandler(this.phxTestAnalogImpedance_Load);
            this.phxTestAnalogFilters.Load += new System.EventHandler(this.phxTestAnalogFilters_Load);
            this.phxTestAnalogOffsets.Load += new System.EventHandler(this.phoenixTestAnalogOffsets_Load);
            this.phxTestAnalogNoise.Load += new System.EventHandler(this.phxTestAnalogNoise_Load);
            this.phxTestDebug.Load += new System.EventHandler(this.phxTestDebug_Load);
            this.ReadFPGARegisterButton.Click += new System.EventHandler(this.ReadFPGARegisterButton_Click);
            this.ReadBoardSPIChainButton.Click += new System.EventHandler(this.ReadBoardSPIChainButton_Click);
            this.FlashFPGAButton.Click += new System.EventHandler(this.FlashFPGAButton_Click);
            this.WriteFrontPanelSpiChainButton.Click += new System.EventHandler(this.WriteFrontPanelSpiChainButton_Click);
            this.FlashMainDSPButton.Click += new System.EventHandler(this.FlashMainDSPButton_Click);
            this.StartDDR2MemoryTestButton.Click += new System.EventHandler(this.StartDDR2MemoryTestButton_Click);
            this.ViewLogFilesButton.Click += new System.EventHandler(this.ViewLogFilesButton_Click);
            this.ConfigurationButton.Click += new System.EventHandler(this.ConfigurationButton_Click);
            this.AccessKeyButton.Click += new System.EventHandler(this.AccessKeyButton_Click);
            this.RebootButton.Click += new System.EventHandler(this.RebootButton_Click);
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            this.DisconnectButton.Click += new System.EventHandler(this.DisconnectButton_Click);
            this.CoefficentSnapshotButton.Click += new System.EventHandler(this.CoefficentSnapshotButton_Click);
            this.MenuItemClose.Click += new System.EventHandler(this.MenuItemClose_Click);
            this.MenuItemAbout.Click += new System.EventHandler(this.MenuItemAbout_Click);
            this.MenuItemUnitTest.Click += new System.EventHandler(this.MenuItemUnitTest_Click);
            this.StartCalibrationButton.Click += new System.EventHandler(this.StartCalibrationBtn_Click);
            this.StopCalibrationButton.Click += new System.EventHandler(this.StopCalibrationButton_Click);
            this.StartDigCalButton.Click += new System.EventHandler(this.StartDigCalButton_Click);
            this.StopDigCalButton.Click += new System.EventHandler(this.StopDigCalButton_Click);
            this.ReadDigCalButton.Click += new System.EventHandler(this.ReadDigCalButton_Click);
            this.ZeroDigCalButton.Click += new System.EventHandler(this.ZeroDigCalButton_Click);
            this.ReadDACButton.Click += new System.EventHandler(this.ReadDACButton_Click);
            this.WriteDACButton.Click += new System.EventHandler(this.WriteDACButton_Click);
            this.ReadADCCoeffButton.Click += new System.EventHandler(this.ReadADCCoeffButton_Click);
            this.WriteADCCoeffButton.Click += new System.EventHandler(this.WriteADCCoeffButton_Click);
            this.OneShotReadAdcSampleButton.Click += new System.EventHandler(this.OneShotReadAdcSampleButton_Click);
            this.ContinuousReadAdcSampleButton.Click += new System.EventHandler(this.ContinuousReadAdcSampleButton_Click);
            this.ADCUpdate.Click += new System.EventHandler(this.ADCUpdate_Click);
            this.FlashEncoderDSPButton.Click += new System.EventHandler(this.FlashEncoderDSPButton_Click);
            this.PingPhoenixButton.Click += new System.EventHandler(this.PingPhoenixButton_Click);
            this.FlushArpCacheButton.Click += new System.EventHandler(this.FlushArpCacheButton_Click);
            this.CalibrationTabPage.Click += new System.EventHandler(this.CalibrationTabPage_Click);
            this.FlashBoardIdentityButton.Click += new System.EventHandler(this.FlashBoardIdentityButton_Click);
            this.btnCreateBinary.Click += new System.EventHandler(this.btnCreateBinary_Click);
            this.btnViewMAC.Click += new System.EventHandler(this.btnViewMAC_Click);
            this.SetBoardInfo.Click += new System.EventHandler(this.SetBoardInfo_Click);
            this.BoardTestsTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.BoardTestsTabControl_Selected);
            this.BoardTestsTabControl.Deselected += new System.Windows.Forms.TabControlEventHandler(this.BoardTestsTabControl_Deselected);
            this.DDR2MemoryStartAddress.Validating += new System.ComponentModel.CancelEventHandler(this.DDR2MemoryStartAddress_Validating);
            this.DDR2MemoryAddressLength.Validating += new System.ComponentModel.CancelEventHandler(this.DDR2MemoryAddressLength_Validating);
            this.DDR2MemoryContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.DDR2MemoryContextMenuStrip_Opening);
            this.DDR2MemoryContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.DDR2MemoryContextMenuStrip_ItemClicked);
            this.CalibrationTabControl.SelectedIndexChanged += new System.EventHandler(this.CalibrationTabControl_SelectedIndexChanged);
            this.ProductionTestTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.ProductionTestTabControl_Selected);
            this.ProductionTestTabControl.Deselected += new System.Windows.Forms.TabControlEventHandler(this.ProductionTestTabControl_Deselected);
            this.ProductionTestTabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductionTestTabControl_KeyDown);
            this.BoardTestBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BoardTestBackgroundWorker_DoWork);
            this.BoardTestBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BoardTestBackgroundWorker_ProgressChanged);
            this.BoardTestBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BoardTestBackgroundWorker_RunWorkerCompleted);
            this.CalibrationBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.CalibrationBackgroundWorker_DoWork);
            this.CalibrationBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.CalibrationBackgroundWorker_ProgressChanged);
            this.CalibrationBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.CalibrationBackgroundWorker_RunWorkerCompleted);
            this.DigCalBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DigCalBackgroundWorker_DoWork);
            this.DigCalBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.DigCalBackgroundWorker_RunWorkerCompleted);
            this.cboCalTarget.SelectedIndexChanged += new System.EventHandler(this.cboCalTarget_SelectedIndexChanged);
            this.CalibrationChannels.AfterChecked += new System.EventHandler(this.CalibrationChannels_AfterChecked);
            this.VoltageToleranceTrackBar.Scroll += new System.EventHandler(this.VoltageToleranceTrackBar_Scroll);
            this.SourceVoltageToleranceTrackBar.Scroll += new System.EventHandler(this.SourceVoltageToleranceTrackBar_Scroll);
            this.MACAddress.TextChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.MACAddress2.TextChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.SerialNumber.TextChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.ProductionDate.ValueChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.EngineeringChangeOrder.TextChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.ProductModificationNumber.TextChanged += new System.EventHandler(this.BoardInformation_Changed);
            this.SlaveOnlyAccessRadioButton.CheckedChanged += new System.EventHandler(this.SlaveOnlyAccessRadioButton_CheckedChanged);
            this.DACGainValue.Validating += new System.ComponentModel.CancelEventHandler(this.DacValues_Validating);
            this.DACOffsetValue.Validating += new System.ComponentModel.CancelEventHandler(this.DacValues_Validating);
            this.VrefConnectedRadioButton.CheckedChanged += new System.EventHandler(this.VrefConnectionRadioButton_CheckedChanged);
            this.TimerBasedConversionsRadioButton.CheckedChanged += new System.EventHandler(this.TimerBasedConversionsRadioButton_CheckedChanged);
            this.ConversionRateHz.Validating += new System.ComponentModel.CancelEventHandler(this.ConversionRateHz_Validating);
            this.DACADCRanges.AfterChecked += new System.EventHandler(this.DACADCRanges_AfterChecked);
            this.Load += new System.EventHandler(this.ProductionTestForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProductionTestForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProductionTestForm_FormClosed);
        }

        #endregion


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
                    string strMac = Path.GetFileName(filename);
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
                ProductionTestControlsLib.PhoenixTestControl.OpenWithDesktop("macaddr.txt", null);

            }
            catch (System.Exception )
            {
                MessageBox.Show(this,"Error creating and viewing MAC Address text file");
            }

        }

        private void SetBoardInfo_Click(object sender, EventArgs e)
        {
            uint board = System.Convert.ToUInt32(cboBoard.Text);
            using IdentityForm theIdentityForm = new IdentityForm(TheProductionTest, board);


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
