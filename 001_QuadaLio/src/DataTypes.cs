/*
 * Defines the shared vocabulary for talking to boards and instruments: numeric command and
 * sub-command codes, plain data structs passed into and out of board operations, and the
 * interfaces those operations are called through. The enum members are the wire codes themselves,
 * so a member's position or explicit value is part of the protocol. The structs have public fields
 * and no behavior; any reference fields they hold are null until a caller fills them. IBoardTest,
 * IBoardIdentity, ICalibration, IDigitalCalibration and IFlashFile all inherit
 * IParseResponseError, so code holding any of them can read a last error code and message after a
 * call.
 */
using System;
using System.Collections;
using System.Linq;


namespace QuadaLio
{
    /// <summary>
    /// Error Accessing Interface methods
    /// </summary>
    public interface IParseResponseError
    {
        /// <summary>
        /// Both members are get-only, so the error code and message can only be set by the
        /// implementing class.
        /// </summary>
        uint LastParseErrorCode
        {
            get;
        }
        string LastParseErrorMessage
        {
            get;
        }
    }



    /// <summary>
    /// IVoltageSource
    /// 
    /// Base interface for connecting with a voltage source.
    /// </summary>
    public interface IVoltageSource
    {
        bool Open(int BoardId, byte PrimaryAddress);
        void Close();

         bool SetCalibratorOperational();
         bool SetCalibratorStandby();
           
        /// <summary>
        /// Defaults on interface methods are bound from the static type at the call site, so a call
        /// made through IVoltageSource uses 1000 here (and 10 for SetFrequency) whatever default an
        /// implementing class declares.
        /// </summary>
        bool SetDCVoltage(double Voltage, int AdditionalDelay = 1000);
        bool SetACVoltage(double Voltage, int AdditionalDelay = 1000);
        bool SetFrequency(double Frequency, int AdditionalDelay = 10);

        /// <summary>
        /// One overload returns the device's reply through an out string and the other sends
        /// without returning one; both report success as a bool.
        /// </summary>
        bool WriteCommand(string strCommand, out string strResponse);
        bool WriteCommand(string strCommand);
        string Name
        {
            get;
        }
        

    }

    /// <summary>
    /// Socket Command Definitions
    /// 
    /// This are the command definitions for the socket. 
    /// Obtained from Identify Am Master Slaves
    /// </summary>
    public enum eSOCKET_COMMANDS
    {
        /// <summary>
        /// Only the first member has an explicit value, so each later one is one more than the
        /// member before it. Inserting or reordering a member shifts every code after it; the
        /// trailing hex comments would then no longer match.
        /// </summary>
        UDP_CONNECT = 1,			//!< 0x01
        UDP_DISCONNECT,				//!< 0x02
        UDP_SET_ENGINE_CONFIGURATION,//!< 0x03
        UDP_SET_ENCODER_CONFIGURATION,//!< 0x04
        UDP_SET_SIGNALS_CONFIGURATION,//!< 0x05
        UDP_SET_CALC_CONFIGURATION,	//!< 0x06
        UDP_SET_TIMER_CONFIGURATION,//!< 0x07
        UDP_SET_DIGITAL_INPUTS_CONFIGURATION,//!< 0x08
        UDP_SET_DECIMATION_PATTERN,	//!< 0x09
        UDP_SET_SAMPLING_CONFIGURATION,//!< 0x0a
        UDP_SET_USER_DEFINED_ENGINE_CYCLE,//!< 0x0b
        UDP_SET_TEST_MODE,			//!< 0x0c
        UDP_SET_DAC_OUTPUTS_CONFIGURATION,//!< 0x0d
        UDP_SET_LOGGING_TRIGGER_SOURCE,//!< 0x0e
        UDP_SET_ENCODER_LOG_CONFIGURATION,//!< 0x0f
        UDP_SET_DIGITAL_OUTPUTS_CONFIGURATION,//!< 0x10
        UDP_SET_CAPRO_CONFIGURATION,//!< 0x11
        UDP_GET_ADC_CONFIGURATION,	//!< 0x12
        UDP_GET_SYSTEM_CONFIGURATION,//!< 0x13
        UDP_ACTION,					//!< 0x14
        UDP_RESET_SYNC,				//!< 0x15
        UDP_CREATE_LIST,			//!< 0x16
        UDP_DESTROY_LIST,			//!< 0x17
        UDP_REQUEST_LIST_DATA,		//!< 0x18
        UDP_DIGITAL_OUTPUT_WRITE,	//!< 0x19
        UDP_SET_BROADCAST,			//!< 0x1a
        UDP_GET_NOTIFY_INFO,		//!< 0x1b
        UDP_RESET_ON,				//!< 0x1c
        UDP_RESET_OFF,				//!< 0x1d
        UDP_INITIALIZE,				//!< 0x1e
        UDP_AUTOTRACK_OFF,			//!< 0x1f
        UDP_CALIBRATE,				//!< 0x20
        UDP_READ_CALIBRATE,			//!< 0x21
        UDP_READ_CALIBRATION_STATUS,//!< 0x22
        UDP_READ_PODID,				//!< 0x23
        UDP_READ_PODCOMM,			//!< 0x24
        UDP_SET_CHARGEAMP_SETUP,	//!< 0x25
        UDP_READ_CHARGEAMP_SETUP,	//!< 0x26
        UDP_SET_AUTOTRACK_SETUP,	//!< 0x27
        UDP_READ_AUTOTRACK_SETUP,	//!< 0x28
        UDP_UPDATE_FLASH,			//!< 0x29
        UDP_START_ENCODER_TEST,		//!< 0x2a ADD
        UDP_STOP_ENCODER_TEST,		//!< 0x2b
        UDP_GET_ENCODER_TEST_RESULTS,//!< 0x2c
        UDP_START_DATA_INTEGRITY_TEST,//!< 0x2d
        UDP_STOP_DATA_INTEGRITY_TEST,//!< 0x2e
        UDP_GET_DATA_INTEGRITY_TEST_RESULTS,//!< 0x2f
        UDP_START_ETHERNET_TRANSFER_TEST,//!< 0x30
        UDP_STOP_ETHERNET_TRANSFER_TEST,//!< 0x31
        UDP_GET_ETHERNET_TRANSFER_TEST_RESULTS,//!< 0x32
        UDP_SET_EXTENCODER_CONFIGURATION,//!< 0x33
        /// <summary>
        /// Counting up from UDP_CONNECT = 1 gives this 52nd member the value 0x34, which agrees
        /// with its comment.
        /// </summary>
        UDP_PRODUCTION_TEST,		//!< 0x34

        /// <summary>
        /// The explicit 0x54 jumps over 0x35 to 0x53, so no member of this enum has a value in that
        /// range.
        /// </summary>
        UDP_PRODTEST_TEST_ACTION = 0x54, //!< Added,General porptojue use tests fro testing low level I/O capability of the system

    }

    /// <summary>
    /// Production Test Sub-Command IDs
    /// 
    /// These are the commands available to the production test functionality of the system
    /// implemented in Main DSP and map to the sub commands of the PRODUCTION_TEST_REQUEST command type,
    /// which is applied to the UDP_PRODUCTION_TEST command type.4
    /// </summary>
    public enum eSOCKET_PRODUCTION_TEST_SUB_COMMANDS
    {
        //BOARD COMMANDS
        BOARD_TEST_READ_FPGA_REG = 1,
        /// <summary>
        /// Numbered implicitly from BOARD_TEST_READ_FPGA_REG = 1, so this block runs 2 to 16,
        /// ending at BOARD_TEST_READ_ADC_VALUES = 16.
        /// </summary>
        BOARD_TEST_READ_BOARD_SPI_CHAIN,
        BOARD_TEST_WRITE_FRONT_PANEL_SPI_CHAIN,
        BOARD_TEST_DDR2_MEMORY,
        BOARD_TEST_READ_DAC_VALUES,
        BOARD_TEST_WRITE_DAC_VALUES,
        BOARD_TEST_WRITE_ADC_CONFIG_VALUES,
        BOARD_TEST_ETHERNET_START,
        BOARD_TEST_ETHERNET_STOP,
        BOARD_TEST_ADC_CONVERSION,
        BOARD_TEST_ENCODER_PROCESSOR,
        BOARD_TEST_ENCODER_FRONT_END,
        BOARD_TEST_PCI_BUS,
        BOARD_TEST_READ_MAIN_DSP_REVISION,
        BOARD_TEST_READ_ENCODER_DSP_REVISION,
        BOARD_TEST_READ_ADC_VALUES,

        //BOARD IDENTIFICATION
        BOARD_IDENTITY_READ     = 50,
        /// <summary>
        /// Identity codes are all explicit (50, 51, 60, 61), so members can be reordered without
        /// changing their values.
        /// </summary>
        BOARD_IDENTITY_FLASH    = 51,
        BOARD_IDENTITY_EXPANSION_READ = 60, //all board expansion identities and revision info all stored in flash
        BOARD_IDENTITY_EXPANSION_WRITE = 61,
        
        //BOARD CALIBRATION
        CALIBRATE_READ_DATE_PERF_BY = 100,
        /// <summary>
        /// Counting on from 100 gives 101 here up to CALIBRATE_STOP = 113. Seven more members would
        /// bring the next one to 120 and duplicate CALIBRATE_DI_READ_DATE_PERF_BY.
        /// </summary>
        CALIBRATE_PREPARE,
        CALIBRATE_SET_RANGE,
        CALIBRATE_READ_ADC_VALUES,
        CALIBRATE_READ_CALCOEFFS,
        CALIBRATE_WRITE_CALCOEFFS,
        CALIBRATE_APPLY_CALCOEFFS,
        CALIBRATE_WRITE_CALSIGNOFF,
        CALIBRATE_UPDATE_CHANGES,
        CALIBRATE_WRITE_ADC_FRONT_END_CONNECTION_STATE, //begin connect/disconnect of reference cal voltages
        CALIBRATE_READ_ADC_FRONT_END_CONNECTION_STATE,  //read adc connection state
        GET_ACTIVE_CALIBRATION_COEFFICENTS,
        GET_THEORETICAL_CALIBRATION_COEFFICENTS,
        CALIBRATE_STOP,
        
        //Digital CALIBRATION
        CALIBRATE_DI_READ_DATE_PERF_BY = 120,
        /// <summary>
        /// Counting on from 120, the digital calibration codes run 121 to 125.
        /// </summary>
        CALIBRATE_DI_REGISTER_VALUES,
        CALIBRATE_DI_READ_COMP_VALUES,
        CALIBRATE_DI_WRITE_COMP_VALUES,
        CALIBRATE_DI_WRITE_CALSIGNOFF,
        CALIBRATE_DI_UPDATE_CHANGES,

        /// <summary>
        /// Stands alone at 150, with nothing numbered after it until the flash block restarts at
        /// 200.
        /// </summary>
        CALIBRATE_FALCON_OPTIONS = 150,
        
        FLASH_PREPARE_BUFFER_FOR_CODE = 200,
        /// <summary>
        /// Counting on from 200 gives 201 here, so BOARD_REBOOT ends up as 204.
        /// </summary>
        FLASH_DOWNLOAD_CODE,
        FLASH_CHECK_SUM_VALIDATE_CODE,
        FLASH_WRITE_CODE,
        BOARD_REBOOT

    }

    /// <summary>
    /// eANKAA_COMMANDS
    /// 
    /// Ankaa FPGA analog calibration commands.
    /// For running the CAL process without a voltage source, parameters delivered from the host.
    /// </summary>
    public enum eANKAA_COMMANDS
    { 
	    /// <summary>
	    /// Starts explicitly at 0 and counts up by one to ANKAA_CMD_GET_CAL_STATUS = 0x0B, matching
	    /// the hex in each trailing comment.
	    /// </summary>
	    ANKAA_CMD_HW_CAL_INIT = 0,				//! (0x00)	= CMD_HW_CAL_INIT
	    ANKAA_CMD_OUTPUT_PLUS_FULL,				//! (0x01)	= CMD_OUTPUT_PLUS_FULL
	    ANKAA_CMD_OUTPUT_MINUS_FULL,			//! (0x02)	= CMD_OUTPUT_MINUS_FULL
	    ANKAA_CMD_SET_VALUE_PER_CH,				//! (0x03)	= CMD_SET_VALUE_PER_CH
	    ANKAA_CMD_SET_MEASURE_DATA,				//! (0x04)	= CMD_SET_MEASURE_DATA
	    ANKAA_CMD_SET_RANGE_DATA,				//! (0x05)	= CMD_SET_RANGE_DATA
	    ANKAA_CMD_CALC_CAL,						//! (0x06)	= CMD_CALC_CAL
	    ANKAA_CMD_CALC_CAL_PER_CH,				//! (0x07)	= CMD_CALC_CAL_PER_CH
	    ANKAA_CMD_SET_CAL_DATA,					//! (0x08)	= CMD_SET_CAL_DATA
	    ANKAA_CMD_SET_CAL_DATA_PER_CH,			//! (0x09)	= CMD_SET_CAL_DATA_PER_CH
	    ANKAA_CMD_CAL_BURN_E2P,					//! (0x0A)	= CMD_CAL_BURN_E2P
        ANKAA_CMD_GET_CAL_STATUS,				//! (0x0B)	= CMD_GET_CAL_STATUS
    }

    public enum eBACK_GROUND_BOARD_TESTS
    {
        /// <summary>
        /// Numbered 100 to 104 in order; a new member added at the end takes 105.
        /// </summary>
        DDR2_MEMORY = 100,
        FLASH_MAIN_CODE,
        FLASH_ENCODER_CODE,
        FLASH_FPGA_CODE,
        READ_ADC_SAMPLES,
    }

    public enum eDISPLAY_DATA_AS
    {
        /// <summary>
        /// Starts at 1, so a default (zero) value of this enum matches no named member.
        /// </summary>
        DISPLAY_AS_STRING = 1,
        DISPLAY_AS_HEX,
        DISPLAY_AS_BINARY,
        DISPLAY_AS_FLOAT,
        DISPLAY_AS_INT,
        DISPLAY_AS_SHORT,
    }

    public enum eLED_FUNCTION
    {
        GREEN = 0,
        RED,
        FIFTY_VOLT,
    }

    public enum eDDR_MEMORY_TEST_RESPONSE
    {
        PROGRESS_UPDATE = 1,
        FAILED_MEMORY,
        TEST_DONE,
    }


    public enum eDDR2_MEMORY_TEST
    {
        MEMORY_FILL_TEST = 1,
        MEMORY_ADDRESS_TEST,
        MEMORY_WALKING_TEST,
        MEMORY_BYTE_STROBE_TEST,
    }

    public enum eCAL_RANGE
    { 
        /// <summary>
        /// Apart from ALL = 0, each value equals the number in its name; for example,
        /// (int)eCAL_RANGE.FIFTY is 50.
        /// </summary>
        ALL   = 0,
        ONE   = 1,
        TWO   = 2,
        FIVE  = 5,
        TEN   = 10,
        FIFTY = 50, 
    }

    public enum eBOARD_ACCESS_LEVEL
    {
        /// <summary>
        /// The two values are bitwise complements in 16 bits (0xF0F0 ^ 0xFFFF = 0x0F0F), and
        /// neither one is zero.
        /// </summary>
        BOARD_ACCESS_ALL = 0xF0F0,
        BOARD_ACCESS_SLAVE_ONLY = 0x0F0F,
    }

    public enum eUPDATE_TARGET
    { 
        /// <summary>
        /// Every value is explicit and the values are not consecutive (1, 11, 15), so reordering
        /// the members leaves the codes unchanged.
        /// </summary>
        FPGA_CODE       = 1,
        MAIN_DSP_CODE   = 11,
        ENCODER_DSP_CODE = 15,
    }

    public enum eREAD_REGISTER_COMMAND
    {
        /// <summary>
        /// No explicit values, so the codes run 0 to 4 in declaration order; READ_DICSR_POS_EDGE is
        /// 0 and is also the enum's default.
        /// </summary>
        READ_DICSR_POS_EDGE,
        READ_DICSR_NEG_EDGE,
        READ_DIFECR,
        READ_DIRECR,
        ZERO_DICR,
    }

    public struct BOARD_SPI_CHAIN_DATA
    {
        public ushort PCBRevison;
        public ushort AssemblyRevision;
        public ushort DipSwitchS3;
    }

    public struct PHOENIX_REVISION
    {
        public ushort Major;
        public ushort Minor;
        public ushort Development;
        public ushort Build;
    }

    public struct FRONT_PANEL_SPI_CHAIN_DATA
    { 
        /// <summary>
        /// ArrayList is untyped, so whoever reads it must cast each element, and a default instance
        /// of this struct leaves this field and both bool arrays null.
        /// </summary>
        public ArrayList ChannelLedDataList;
        public bool[] DualChannelLedStates;
        public bool[] PodPowerLedStates;
        public bool FiveVoltPowerLedOn;
        public bool ThreeVoltPowerLedOn;
    }

    public struct BACK_GROUND_BOARD_TESTS_RUN_ARG
    {
        public eBACK_GROUND_BOARD_TESTS RunThisTest;
        /// <summary>
        /// Typed as object, so a receiver must cast it to whatever type the chosen test expects; a
        /// value-type argument is boxed when it is stored here.
        /// </summary>
        public object OptionalTestArgs;
    }

    public struct FRONT_PANEL_CHANNEL_LED_DATA
    { 
        public bool LedOn;
        public eLED_FUNCTION Function;
    }


    public struct BACK_GROUND_BOARD_TEST_PROGRESS_OPT_ARGS
    {
        public eBACK_GROUND_BOARD_TESTS TheTest;
        public object Arg;
    }


    public struct BACK_GROUND_BOARD_TEST_RESULTS_ARG
    {
        public eBACK_GROUND_BOARD_TESTS TheTest;
        public bool bError;
    }

    public struct BOARD_TEST_RUN_RESULTS
    {
        public bool bCancelled;
        public bool bError;
    }

    public struct DIGCAL_RUN_ARG
    { 
        public bool bReboot;
    }

    public struct CALIBRATE_RUN_ARG
    {
        public eCAL_RANGE CalibrateThisRange;
        /// <summary>
        /// Like every reference field in these structs, this list is shared rather than copied when
        /// the struct is copied by value.
        /// </summary>
        public ArrayList CalibrateThisChannelList;
        public double OutputVoltageVerificationTolerance;
        public bool bReboot;
        public bool bAllowFiftyVoltRangeCalibration;
        public bool bAllowCommitOfCoefficients;
        public bool bStopOnError;
        public bool bStopOnWarning;
        public double SourceVoltageVerificationTolerance;
        public bool bVerifyOnly;
        public uint uiBoardType;
        public bool bVerifyComponentTolerance;
        public bool bCheckLinearization;
    }

    public struct DDR2_MEMORY_TEST_ARG
    { 
        public eDDR2_MEMORY_TEST WhichTest;
        public uint StartAddress;
        public uint Length;
    }

    public struct BOARD_IDENTITY_DATA
    {

        /// <summary>
        /// Array length is not fixed by the type; both MacAddress fields are null in a default
        /// instance.
        /// </summary>
        public byte[] MacAddress;
        public uint SerialNumber;
        public DATE ProductionDate;

        public eBOARD_ACCESS_LEVEL eBoardAccessLevel;

        public uint EngineeringChangeOrder;

        public uint ProductModificationNumber;
        public DATE ProductionModDate;
        public byte[] MacAddress2;
    }

    public struct BOARD_IDENTITY_EXPANSION_DATA
    {
        public uint BoardType;
        public uint SerialNumber;
        public uint EngineeringChangeOrder;
        public uint ProductModificationNumber;
        public DATE ProductionDate;
        public DATE ProductionModDate;
    }

    public struct CALIBRATION_INFO_DATA
    {
        public DATE CalibrationDate;
        public char[] CalibratorInitials;
    }

    /// <summary>
    /// No validation; a default DATE is day 0, month 0, year 0.
    /// </summary>
    public struct DATE
    {
        public ushort Day;
        public ushort Month;
        public ushort Year;
    }

    public struct FLASH_MEMORY_ARGS
    {
        public string FileName;
        public bool bReboot;
    }

    public struct ADC_CONFIG_ARG
    {
        public bool IsVRefConnected;
        public int VRefSelectionId;
        public bool ConversionTriggeredFromTimer;
        public float ConversionRateHz;
        public int FullScaleVoltage;
    }


    public interface IBoardTest : IParseResponseError
    {
        bool RunDDR2MemoryTest(eDDR2_MEMORY_TEST WhichTest, uint StartAddress, uint Length);        
        bool ReadFPGARegisterValue(int RegisterIndex, out UInt64 RegisterValue);
        bool ReadFPGARevision(out PHOENIX_REVISION Revision);
        bool ReadBoardSPIChain(out BOARD_SPI_CHAIN_DATA SpiChainData);
        bool WriteFrontPanelSpiData(FRONT_PANEL_SPI_CHAIN_DATA SpiChainData);
        bool ReadDACValues(int Channel, out ushort Gain, out ushort Offset);
        bool WriteDACValues(int Channel, ushort Gain, ushort Offset);
        bool WriteADCConfigValues(ADC_CONFIG_ARG AdcConfigData);
        /// <summary>
        /// Passed by ref, so the method both receives the caller's array and can hand back a
        /// different one.
        /// </summary>
        bool ReadBoardADCSamples(ref double[] Samples);
        bool ReadMainDspRevision(out PHOENIX_REVISION Revision);
        bool ReadEncoderDspRevision(out PHOENIX_REVISION Revision);

        bool RebootPhoenix();
    }

    public interface IBoardIdentity : IParseResponseError
    {
        bool IsConnected();
        
        bool GetBoardIdentity(out BOARD_IDENTITY_DATA BoardIdentity);
        bool SaveBoardIdentity(BOARD_IDENTITY_DATA BoardIdentity, bool bReboot);
        /// <summary>
        /// Lookup takes both a board type and a board number, while SaveBoardExpansionIdentity
        /// takes only the number and gets the type from the BoardType field of the struct.
        /// </summary>
        bool GetBoardExpansionIdentity(uint BoardType, uint BoardNum, out BOARD_IDENTITY_EXPANSION_DATA BoardIdentity);
        bool SaveBoardExpansionIdentity(uint BoardNum, BOARD_IDENTITY_EXPANSION_DATA BoardIdentity, bool bReboot);
    }

    public interface ICalibration : IParseResponseError
    {
        bool ReadCalibrationInfo(out CALIBRATION_INFO_DATA CalInfo);
        bool PrepareForCalibration(bool SetTheoreticalCoefficients);
        /// <summary>
        /// Coefficients are addressed by channel plus full-scale voltage, the same pair
        /// WriteCalibrationCoefficients takes.
        /// </summary>
        bool ReadCalibrationCoefficients(int Channel, int FullScaleVoltage, out float Gain, out float Offset);
        bool SetMeasuringRange(int FullScaleVoltage, int Channel);
        bool SetMeasuringRangeAndConnectChannel(int FullScaleVoltage, int Channel);
        bool ReadADCSamples(ref double[] Samples);
        /// <summary>
        /// Unlike the ref double[] overload, this one returns a CALIBRATE_READ_RESPONSE and takes a
        /// channel count.
        /// </summary>
        bool ReadADCSamples(out CALIBRATE_READ_RESPONSE response, int chan_count);
        bool WriteCalibrationCoefficients(int Channel, int FullScaleVoltage, float Gain, float Offset);        
        /// <summary>
        /// One bool per range; the declaration does not fix how many ranges the array must hold.
        /// </summary>
        bool ApplyCalibrationCoefficients(int Channel, bool[] Ranges);
        bool WriteCalibrationSignoff(CALIBRATION_INFO_DATA CalInfo);
        bool UpdateCalibrationChanges(bool Reboot);
        bool ConnectAllADCChannelsToFrontEnd();
        bool DisconnectAllADCChannelsFromFrontEnd();
        /// <summary>
        /// Both arrays come back through out parameters, so the caller passes in no buffers.
        /// </summary>
        bool GetActiveCalibrationCoefficients(uint BoardNum, int Channel, out float[] SlopeCoeffs, out float[] OffsetCoeffs);
        bool GetTheoreticalCalibrationCoefficients(out float[] SlopeCoeffs, out float[] OffsetCoeffs);
        bool StopCalibration();
    }

    public interface IDigitalCalibration : IParseResponseError
    {
        /// <summary>
        /// Takes a Windows Forms Form, which ties implementations to System.Windows.Forms.
        /// </summary>
        bool CheckBoardRevisionCompatibility(System.Windows.Forms.Form myForm);
        bool WriteDigCalCompValues(int NumberOfInputs, int Index, int[] PosCompValues, int[] NegCompValues);
        bool ReadDigCalCompValues(int index, ref int[] PosCompValues, ref int[] NegCompValues);
        bool ReadDigCalibrationInfo(out CALIBRATION_INFO_DATA CalInfo);
        /// <summary>
        /// The only member of these five operation interfaces that returns a uint instead of a
        /// bool; it also updates a counter and an array through ref parameters.
        /// </summary>
        uint DigCalRegister(eREAD_REGISTER_COMMAND cmd, float ThresholdVoltage, ref uint Counter, ref int[] CompValues);
        bool WriteDigCalibrationSignoff(CALIBRATION_INFO_DATA CalInfo);
        bool UpdateDigCalibrationChanges(bool Reboot);
    }

    public interface IFlashFile : IParseResponseError
    {
        /// <summary>
        /// All three flash methods take the same FLASH_MEMORY_ARGS: a file name plus a reboot flag.
        /// </summary>
        bool FlashMainHexFile(FLASH_MEMORY_ARGS Args);
        bool FlashEncoderHexFile(FLASH_MEMORY_ARGS Args);
        bool FlashFpgaLcaFile(FLASH_MEMORY_ARGS Args);
    }

    public struct READ_ADC_SAMPLES_ARGS
    {
        public int Channel;
        /// <summary>
        /// This spelling is the field's real name; code that uses it must match it exactly.
        /// </summary>
        public double UpdataRateHz;
    }

    public struct CALIBRATE_READ_RESPONSE
    {
        /// <summary>
        /// Five separate statistic arrays; nothing in the struct requires them to have the same
        /// length, and all five are null in a default instance.
        /// </summary>
        public float[] Voltages;
        public float[] MaxVolts;
        public float[] MinVolts;
        public float[] StdVolts;
        public float[] RmsVolts;
    }
}
