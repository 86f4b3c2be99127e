/*
 * Sets up the production test main window: the constructor builds the designer controls, gathers
 * tolerance labels into two index-ordered arrays, then creates one ConfigurationSettings and
 * passes it, with the form itself, to a new ProductionTest. The rest of the file declares the
 * controls, log writers and state that the other parts of this partial class share. Order matters:
 * the label arrays read fields that InitializeComponent assigns, and ProductionTest is built last
 * so it receives ready settings and a fully built form. Dispose closes that ProductionTest before
 * the designer components are released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Main form for the Phoenix Production Test system
    /// </summary>
    public partial class ProductionTestForm : Form
    {
        /// <summary>
        /// Constructor for the Phoenix Production Test
        /// </summary>
        public ProductionTestForm()
        {
            // Visual styles are meant to be enabled before controls are created, which is why this
            // call comes ahead of InitializeComponent.
            Application.EnableVisualStyles();
            // InitializeComponent creates the designer controls and assigns fields such as
            // PointOnePercentLabel; until it returns those fields are null, so the array filling
            // below must stay after it or the arrays would hold nulls.
            InitializeComponent();

            // Initialize the array that holds the labels for the voltage tolerance trackbar values
            OutputVoltageToleranceTrackBarLabels = new System.Windows.Forms.Label[13];
            // Slot order follows the label names from PointOne up to Ten, so index 0 holds
            // PointOnePercentLabel and index 12 holds TenPercentLabel; the size 13 must match the
            // number of assignments, since a fourteenth would throw IndexOutOfRangeException and a
            // missing one would leave a null slot for any loop over the array to hit.
            OutputVoltageToleranceTrackBarLabels[0] = this.PointOnePercentLabel;
            OutputVoltageToleranceTrackBarLabels[1] = this.PointTwoPercentLabel;
            OutputVoltageToleranceTrackBarLabels[2] = this.PointFivePercentLabel;
            OutputVoltageToleranceTrackBarLabels[3] = this.OnePercentLabel;
            OutputVoltageToleranceTrackBarLabels[4] = this.TwoPercentLabel;
            OutputVoltageToleranceTrackBarLabels[5] = this.ThreePercentLabel;
            OutputVoltageToleranceTrackBarLabels[6] = this.FourPercentLabel;
            OutputVoltageToleranceTrackBarLabels[7] = this.FivePercentLabel;
            OutputVoltageToleranceTrackBarLabels[8] = this.SixPercentLabel;
            OutputVoltageToleranceTrackBarLabels[9] = this.SevenPercentLabel;
            OutputVoltageToleranceTrackBarLabels[10] = this.EightPercentLabel;
            OutputVoltageToleranceTrackBarLabels[11] = this.NinePercentLabel;
            OutputVoltageToleranceTrackBarLabels[12] = this.TenPercentLabel;

            // Initialize the array that holds the labels for the source voltage tolerance trackbar values            
            SourceVoltageToleranceTrackBarLabels = new System.Windows.Forms.Label[7];
            // Seven slots, filled from label10p to label40p in name order; as with the array
            // above, code that picks a label by index depends on this order, so inserting a label
            // in the middle shifts every later index by one.
            SourceVoltageToleranceTrackBarLabels[0] = this.label10p;
            SourceVoltageToleranceTrackBarLabels[1] = this.label15p;
            SourceVoltageToleranceTrackBarLabels[2] = this.label20p;
            SourceVoltageToleranceTrackBarLabels[3] = this.label25p;
            SourceVoltageToleranceTrackBarLabels[4] = this.label30p;
            SourceVoltageToleranceTrackBarLabels[5] = this.label35p;
            SourceVoltageToleranceTrackBarLabels[6] = this.label40p;
            // The settings object is created here, before ProductionTest, because it is an
            // argument to that constructor.
            TheConfigurationSettings = new ConfigurationSettings();

            // Start the production test
            TheProductionTest = new ProductionTest(this, TheConfigurationSettings);
        }

        /// <summary>
        /// Called with disposing true from Form.Dispose() and false from the finalizer; only the
        /// true path touches managed objects, because during finalization they may already have
        /// been finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Close runs before components.Dispose, so at that point the form's controls have
                // not yet been disposed.
                TheProductionTest.Close();

                // components may be null, for example when InitializeComponent did not assign it;
                // the check keeps Dispose from throwing NullReferenceException.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Runs whether or not disposing is true, so the base Form always performs its own
            // cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Mutex for ensuring only one instance of the production test
        /// runs per system.
        /// </summary>
        private static Mutex m_OnceInstanceMutex;
        /// <summary>
        /// A public field rather than a property, so any code holding the form can read or change
        /// the connection type directly, with no change notification.
        /// </summary>
        public eConnectionType m_eConnectionType;
        /// <summary>
        /// A plain string, unlike the VerificationFile field below, which is an open StreamWriter.
        /// </summary>
        private string m_strVerificationFile;

        // Form elements

        /// <summary>
        /// The container holding the form components
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabControl ProductionTestTabControl;
        private System.Windows.Forms.TabPage BoardTestsTabPage;
        private System.Windows.Forms.TabPage CalibrationTabPage;

        /// <summary>
        /// An untyped ArrayList: elements come back as object and must be cast by the reader, and a
        /// wrong element type only shows up as an InvalidCastException at that cast.
        /// </summary>
        private System.Collections.ArrayList OutputListBoxLineBrush;

        private System.Windows.Forms.MainMenu ProductionTestMainMenu;
        private System.Windows.Forms.MenuItem MenuItemFile;
        private System.Windows.Forms.MenuItem MenuItemClose;
        private System.Windows.Forms.MenuItem MenuItemHelp;
        /// <summary>
        /// BackgroundWorker runs its DoWork handler on a thread-pool thread; controls should be
        /// updated from ProgressChanged or RunWorkerCompleted, which run on the UI thread when
        /// RunWorkerAsync is called from it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker CalibrationBackgroundWorker;
        private System.Windows.Forms.StatusStrip ProductionTestStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel ProductionTestStatusLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage BoardIdentityTabPage;
        private System.Windows.Forms.TabControl BoardTestsTabControl;
        private System.Windows.Forms.TabPage MainDspTestTabPage;
        private System.Windows.Forms.TabPage EthernetTestTabPage;
        private ProductionTestControlsLib.NumericTextBox DDR2MemoryAddressLength;
        private ProductionTestControlsLib.NumericTextBox DDR2MemoryStartAddress;
        private System.Windows.Forms.Label LengthLabel;
        private System.Windows.Forms.Label StartAddressLabel;
        private System.Windows.Forms.RadioButton MemoryFillTestButton;
        private System.Windows.Forms.Button StartDDR2MemoryTestButton;
        private System.Windows.Forms.RadioButton MemoryByteStrobeTestButton;
        private System.Windows.Forms.RadioButton MemoryWalkingTestButton;
        private System.Windows.Forms.RadioButton MemoryAddressTestButton;
        private System.Windows.Forms.GroupBox DDR2MemoryTestsGroupBox;
        /// <summary>
        /// ErrorProvider shows an icon next to a control once SetError gives it a message, and
        /// keeps it there until SetError clears it.
        /// </summary>
        private System.Windows.Forms.ErrorProvider MainErrorProvider;
        /// <summary>
        /// Works like CalibrationBackgroundWorker; calling RunWorkerAsync while IsBusy is true
        /// throws InvalidOperationException, so a second board test cannot start on this worker
        /// until the first finishes.
        /// </summary>
        private System.ComponentModel.BackgroundWorker BoardTestBackgroundWorker;
        /// <summary>
        /// The progress bar's Value must stay between its Minimum and Maximum; setting it outside
        /// that range throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar ProductionTestProgressBar;
        private System.Windows.Forms.MenuItem MenuItemAbout;
        /// <summary>
        /// Created once in the constructor with this form and the settings, exposed through the
        /// interface properties of this partial class and closed in Dispose; it is null until the
        /// constructor's last line runs.
        /// </summary>
        private ProductionTest TheProductionTest;
        private System.Windows.Forms.TabPage FPGATestTabPage;
        private System.Windows.Forms.TabPage DACADCTestTabPage;
        private System.Windows.Forms.ListBox FPGARegistersListBox;
        private System.Windows.Forms.Button ReadFPGARegisterButton;
        private System.Windows.Forms.Label FPGARegisterValue;
        private System.Windows.Forms.GroupBox FPGARegistersGroupBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label AssemblyRevision;
        private System.Windows.Forms.Label PCBRevision;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ReadBoardSPIChainButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label DIPSwitchS3;
        private System.Windows.Forms.Button FlashFPGAButton;
        private System.Windows.Forms.Label FPGARevision;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button FlashMainDSPButton;
        private System.Windows.Forms.Label MainDSPRevision;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage TedsPodsTestTabPage;
        private System.Windows.Forms.TabPage EncoderTestTabPage;
        private System.Windows.Forms.TabPage PCIEBusTestTabPage;
        private System.Windows.Forms.TabPage I2CTestTabPage;
        private System.Windows.Forms.TabPage USBTestTabPage;
        private System.Windows.Forms.Button FlashEncoderDSPButton;
        private System.Windows.Forms.Label EncoderDSPRevision;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton GreenLedButton;
        private System.Windows.Forms.RadioButton RedLedButton;
        private System.Windows.Forms.RadioButton FiftyVoltButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox DualCh11_12CheckBox;
        private System.Windows.Forms.CheckBox DualCh9_10CheckBox;
        private System.Windows.Forms.CheckBox DualCh7_8CheckBox;
        private System.Windows.Forms.CheckBox DualCh5_6CheckBox;
        private System.Windows.Forms.CheckBox DualCh3_4CheckBox;
        private System.Windows.Forms.CheckBox DualCh1_2CheckBox;
        private System.Windows.Forms.Button WriteFrontPanelSpiChainButton;
        private System.Windows.Forms.CheckBox ThreeVoltCheckBox;
        private System.Windows.Forms.CheckBox FiveVoltCheckBox;
        private ProductionTestControlsLib.PhoenixModuleChannelSelectionControl FrontPanelSpiChainChannels;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox Pod3CheckBox;
        private System.Windows.Forms.CheckBox Pod2CheckBox;
        private System.Windows.Forms.CheckBox Pod1CheckBox;
        private System.Windows.Forms.GroupBox DACCalibrationGroupBox;
        private ProductionTestControlsLib.NumericTextBox DACGainValue;
        private System.Windows.Forms.Label label9;
        private ProductionTestControlsLib.NumericTextBox DACOffsetValue;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ReadDACButton;
        private System.Windows.Forms.Button WriteDACButton;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox DACADCChannelComboBox;
        private System.Windows.Forms.GroupBox ADCCalibrationGroupBox;
        private ProductionTestControlsLib.PhoenixModuleRangeSelectionControl DACADCRanges;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private ProductionTestControlsLib.NumericTextBox ADCOffsetCoeff;
        private System.Windows.Forms.Label label13;
        private ProductionTestControlsLib.NumericTextBox ADCGainCoeff;
        private System.Windows.Forms.Button ReadADCCoeffButton;
        private System.Windows.Forms.Button WriteADCCoeffButton;
        private System.Windows.Forms.ComboBox VrefSelectionComboBox;
        private System.Windows.Forms.Button ADCUpdate;
        private System.Windows.Forms.Button OneShotReadAdcSampleButton;
        private System.Windows.Forms.Label label17;
        private ProductionTestControlsLib.NumericTextBox ConversionRateHz;
        private System.Windows.Forms.RadioButton EncoderBasedConversionsRadioButton;
        private System.Windows.Forms.RadioButton TimerBasedConversionsRadioButton;
        private System.Windows.Forms.Label ADCSample;
        private System.Windows.Forms.CheckBox RebootAfterMainDspFlashCheckBox;
        #region My objects

        /// <summary>
        /// One instance per form, created in the constructor before TheProductionTest, which
        /// receives the same reference.
        /// </summary>
        private ConfigurationSettings TheConfigurationSettings;
        private System.Windows.Forms.CheckBox RebootAfterFpgaFlashCheckBox;
        private System.Windows.Forms.CheckBox RebootAfterEncoderDspFlashCheckBox;
        #region Test log and verification strings

        /// <summary>
        /// Progress log file.
        /// </summary>
        private StreamWriter ProgressLogFile;

        /// <summary>
        /// Verification log file.
        /// </summary>
        private StreamWriter VerificationFile;
        private System.Windows.Forms.ToolStripStatusLabel ProductionTestProgressStatusLabel;
        private System.Windows.Forms.ContextMenuStrip DDR2MemoryContextMenuStrip;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button PingPhoenixButton;
        private System.Windows.Forms.Button FlushArpCacheButton;
        private System.Windows.Forms.ImageList MyImageList;
        private System.Windows.Forms.ToolStrip ProductionTestToolStrip;
        private System.Windows.Forms.ToolStripButton ConfigurationButton;
        private System.Windows.Forms.ToolStripButton AccessKeyButton;
        private System.Windows.Forms.ToolStripButton RebootButton;
        private System.Windows.Forms.ToolStripButton ConnectButton;
        private System.Windows.Forms.ToolStripButton DisconnectButton;
        private System.Windows.Forms.MenuItem MenuItemUnitTest;
        private ProductionTestControlsLib.OutputListBoxControl OutputListBoxControl;

        /// <summary>
        /// A bool field starts false, so it reads false until something assigns it.
        /// </summary>
        private bool m_bFlashIdentifyRet;
        private System.Windows.Forms.ToolStripButton ViewLogFilesButton;
        /// <summary>
        /// StreamWriter buffers its text; lines written to it reach the file only on Flush, with
        /// AutoFlush, or on Dispose, so a crash before then can lose the latest entries.
        /// </summary>
        private System.IO.StreamWriter CalibrationLogFile;
        private System.Windows.Forms.Button ContinuousReadAdcSampleButton;
        private System.Windows.Forms.ComboBox ContinuousAdcSampleUpdateRateComboBox;
        /// <summary>
        /// Like CalibrationLogFile, this and LinearizationLogFile are declared without an
        /// initializer, so they are null until a writer is assigned.
        /// </summary>
        private System.IO.StreamWriter DiagnosticLogFile;
        private System.IO.StreamWriter LinearizationLogFile;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Filled in the constructor with 13 labels in a fixed order; index i refers to the i-th
        /// label assigned there.
        /// </summary>
        private System.Windows.Forms.Label[] OutputVoltageToleranceTrackBarLabels;
        private System.Windows.Forms.ToolStripButton CoefficentSnapshotButton;
        /// <summary>
        /// Initialized at declaration, and field initializers run before the constructor body, so
        /// the list is empty but not null once the form is built; being public, other code can add
        /// or remove entries directly.
        /// </summary>
        public List<MACAddressSave> m_MACList = new List<MACAddressSave>();

        #endregion // Test log and verification strings
        
        /// <summary>
        /// Declared with no access modifier, so C# makes this field private.
        /// </summary>
        System.Windows.Forms.ToolTip TheToolTip;
 
        private System.Windows.Forms.RadioButton VrefConnectedRadioButton;
        private System.Windows.Forms.RadioButton FrontEndRadioButton;
        private System.Windows.Forms.TextBox ADCConfigStatusTextBox;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TabControl CalibrationTabControl;
        private System.Windows.Forms.TabPage AnalogCalTabPage;
        private System.Windows.Forms.CheckBox VerifyComponentTolerance;
        private System.Windows.Forms.CheckBox VerifyOnlyCheckBox;
        private System.Windows.Forms.Button StopCalibrationButton;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label10p;
        private System.Windows.Forms.Label label15p;
        private System.Windows.Forms.Label label20p;
        private System.Windows.Forms.Label label25p;
        private System.Windows.Forms.Label label30p;
        private System.Windows.Forms.Label label35p;
        private System.Windows.Forms.Label label40p;
        /// <summary>
        /// Public, so other classes can read its Value directly; TrackBar throws
        /// ArgumentOutOfRangeException if Value is set outside Minimum and Maximum.
        /// </summary>
        public System.Windows.Forms.TrackBar SourceVoltageToleranceTrackBar;
        private System.Windows.Forms.Label TenPercentLabel;
        private System.Windows.Forms.Label NinePercentLabel;
        private System.Windows.Forms.Label EightPercentLabel;
        private System.Windows.Forms.Label SevenPercentLabel;
        private System.Windows.Forms.Label SixPercentLabel;
        private System.Windows.Forms.Label FivePercentLabel;
        private System.Windows.Forms.Label FourPercentLabel;
        private System.Windows.Forms.Label ThreePercentLabel;
        private System.Windows.Forms.Label TwoPercentLabel;
        private System.Windows.Forms.Label OnePercentLabel;
        private System.Windows.Forms.Label PointFivePercentLabel;
        private System.Windows.Forms.Label PointOnePercentLabel;
        private System.Windows.Forms.CheckBox StopOnCalibrationWarningCheckBox;
        private System.Windows.Forms.CheckBox StopOnVerificationErrorCheckBox;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label PointTwoPercentLabel;
        /// <summary>
        /// Public like SourceVoltageToleranceTrackBar; its labels sit in
        /// OutputVoltageToleranceTrackBarLabels, while the source bar's labels sit in
        /// SourceVoltageToleranceTrackBarLabels.
        /// </summary>
        public System.Windows.Forms.TrackBar VoltageToleranceTrackBar;
        private System.Windows.Forms.CheckBox RebootAfterCalCheckBox;
        private System.Windows.Forms.Label LastCalibratorInitials;
        private ProductionTestControlsLib.PhoenixModuleChannelSelectionControl CalibrationChannels;
        private System.Windows.Forms.Label LastCalibrationDate;
        private System.Windows.Forms.GroupBox CalibrationRangeType;
        private ProductionTestControlsLib.PhoenixModuleRangeSelectionControl CalibrationRanges;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button StartCalibrationButton;
        private System.Windows.Forms.TabPage DigitalCalTabPage;
        private System.Windows.Forms.Label LastDigCalInitials;
        private System.Windows.Forms.Label LastDigCalDate;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button StopDigCalButton;
        private System.Windows.Forms.Button StartDigCalButton;
        /// <summary>
        /// The third BackgroundWorker on the form; each worker has its own IsBusy flag, so one
        /// being busy does not block RunWorkerAsync on another.
        /// </summary>
        private System.ComponentModel.BackgroundWorker DigCalBackgroundWorker;
        private System.Windows.Forms.CheckBox RebootAfterDigCalCheckBox;
        private System.Windows.Forms.GroupBox DigCompGroupBox;
        private System.Windows.Forms.Button ZeroDigCalButton;
        private System.Windows.Forms.Button ReadDigCalButton;
        private System.Windows.Forms.Label lblCalTarget;
        private System.Windows.Forms.ComboBox cboCalTarget;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.CheckBox CheckLinearization;
        private MACAddressControlLib.MACAddressControl MACAddress2;
        private System.Windows.Forms.Button btnViewMAC;
        private System.Windows.Forms.TextBox txtMACPassword;
        private System.Windows.Forms.Label lblMacPassword;
        private System.Windows.Forms.Button btnCreateBinary;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label18;
        private ProductionTestControlsLib.NumericTextBox ProductModificationNumber;
        private ProductionTestControlsLib.NumericTextBox EngineeringChangeOrder;
        private System.Windows.Forms.GroupBox grpBoardAccess;
        private System.Windows.Forms.RadioButton SlaveOnlyAccessRadioButton;
        private System.Windows.Forms.RadioButton AllAccessRadioButton;
        private System.Windows.Forms.CheckBox RebootAfterBoardIdentityFlashCheckBox;
        private MACAddressControlLib.MACAddressControl MACAddress;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.Button FlashBoardIdentityButton;
        private System.Windows.Forms.Label ProductionDateLabel;
        /// <summary>
        /// DateTimePicker.Value is a DateTime that must lie between MinDate and MaxDate, or setting
        /// it throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.DateTimePicker ProductionDate;
        private System.Windows.Forms.Label MacAddressLabel;
        private ProductionTestControlsLib.NumericTextBox SerialNumber;
        private System.Windows.Forms.GroupBox grpExpIdentity;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cboBoard;
        private System.Windows.Forms.Button SetBoardInfo;
        private System.Windows.Forms.GroupBox grpChannels;
        private System.Windows.Forms.TabPage BoardIO;
        #endregion // My objects

        private ProductionTestControlsLib.PhoenixTestControl phxTestDigitalThresholds;
        private ProductionTestControlsLib.PhoenixTestControl phxTestAnalogImpedance;
        private ProductionTestControlsLib.PhoenixTestControl phxTestAnalogFilters;
        private ProductionTestControlsLib.PhoenixTestControl phxTestDigtalOutputs;
        private ProductionTestControlsLib.PhoenixTestControl phxTestDebug;
        private ProductionTestControlsLib.PhoenixTestControl phxTestAnalogOffsets;
        private ProductionTestControlsLib.PhoenixTestControl phxTestAnalogNoise;
        /// <summary>
        /// Filled in the constructor with seven labels, label10p at index 0 through label40p at
        /// index 6.
        /// </summary>
        private System.Windows.Forms.Label[] SourceVoltageToleranceTrackBarLabels;

    }
}
