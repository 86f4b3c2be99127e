using System;
using System.Linq;
using System.Text;

namespace QuadaLio.IOTest
{
    /// <summary>
    /// Split of test work into a repeatable work step that reports status text and a final
    /// completion call with the overall status.
    /// </summary>
    internal interface IIOTestCallbacks
    {
        int DoWork(ref string strStatus);
        void Complete(int iStatus);
    }

    /// <summary>
    /// Base for a production test: holds the voltage source, the board link, the UI control and the
    /// form, and supplies the shared analog read, check and setup helpers that send PTACT
    /// sub-commands.
    /// </summary>
    public abstract class CIOTest : IIOTestCallbacks
    {
        protected IVoltageSource m_VoltageSource;
        protected IDeviceInterface m_Phoenix;
        protected ProductionTestControlsLib.PhoenixTestControl m_Ctrl;
        protected ProductionTestForm m_ProdTestForm;

        /// <summary>
        /// DoWork is called again after each return; this field selects which step runs on the next
        /// call, so a subclass must advance it before returning or the same step repeats.
        /// </summary>
        protected int m_iStep;      // Used to controll the work step to perform on next return to DoWork
        protected int m_iPercentDone;
        protected System.IO.StreamWriter m_LogFile;
        protected string m_strLogBaseFileName;
        protected string m_strLogFileNameGenerated;
        protected string m_strTestName;

        protected uint LastParseErrorCode;
        protected string LastParseErrorMessage;

        public abstract int DoWork(ref string strStatus);
        public abstract void Complete(int iStatus);

        
        //this is a helper enum so we can set flags in the Analog inputs channel setup
        //original FPGA code is based on voltage interrupt levels, new one is on single ended bit bucket and impedence bit buckets
        protected enum eINPUT_SETUP_TYPE
        {
            /// <summary>
            /// The numeric values are sent to the board as the channel setting unchanged unless the
            /// connection is a Falcon, so they must stay in step with the board's own numbering.
            /// </summary>
            INPUT_SETUP_DIFFERENTIAL            = 0,        //original no biasing at all
            INPUT_SETUP_SINGLE_ENDED_1M         = 1,        //original bias to 1.2V

            INPUT_SETUP_SINGLE_ENDED_100K       = 2,        //original bias to 60mv
            INPUT_SETUP_SINGLE_ENDED_10K        = 3,        //this was original HI-Z with OA buffer
            INPUT_SETUP_SINGLE_ENDED_NONE       = 4,        //this directly drives the single ended node with no impedence buckets in the way, intended for stepping when in overriding impedence branch with LOW, and for tracking in HI-Z mode
            INPUT_SETUP_DISCONNECT              = 5,        //disconnect single ended and impedence buckets
            INPUT_SETUP_SHORT                   = 6,        //connect AINPx and AINNx together
        }

        /// <summary>
        /// Production test action sub-commands sent with the UDP_PRODTEST_TEST_ACTION command
        /// </summary>
        public enum ePTACTION_TYPE
        {
            PTACT_START                         = 0,
            PTACT_STOP                          = 1,
            PTACT_DACOUT_MIDRANGESCALE_ALL      = 2,
            PTACT_DACOUT_POSFULLSCALE_ALL       = 3,
            PTACT_DACOUT_NEGFULLSCALE_ALL       = 4,
            PTACT_DACOUT_SETBYCHANNEL           = 5,
            PTACT_TRIGGER_AO_TEST               = 6,
            PTACT_DOOUT_POSFULLSCALE_ALL        = 7,
            PTACT_DOOUT_ZERO_ALL                = 8,
            PTACT_DOOUT_SETBYCHANNEL            = 9,
            PTACT_TRIGGER_DO_TEST               = 10,
            PTACT_SET_ALL_32LEDS                = 11,
            PTACT_LEDS_UPPER_BYINDEX_AND_COLOR  = 12,
            PTACT_LEDS_LOWER_BYINDEX_AND_COLOR  = 13,
            PTACT_LEDMAP_SET_ALL                = 14,
            PTACT_PWRLED_SET                    = 15,
            PTACT_FIBEROPTIC_TEST               = 16,
            PTACT_USBSTORAGE_TEST               = 17,
            PTACT_SDCARDSTORAGE_TEST            = 18,
            PTACT_ESATASTORAGE_TEST             = 19,
            PTACT_DACIN_SET_RANGE               = 20,
            PTACT_IDENTIFY_AM_MASTER_SLAVES     = 21,
            PTACT_GET_SYSTEM_CONFIGURATION      = 22,
            PTACT_INITIATE_SYNC_COMMUNICATIONS  = 23,
            PTACT_INITIATE_IMMUNITY_TEST        = 24,
            PTACT_DACOUT_SET_ALL                = 25,
            PTACT_DINPUTS_THRESHOLD             = 26,
            PTACT_DINPUTS_READ                  = 100,
            PTACT_DDCR_WRITE                    = 101,
            PTACT_DOCR_WRITE                    = 102,
            PTACT_AINPUT_SETUP                  = 103,
            PTACT_DINPUT_SETUP                  = 104,
            PTACT_AINPUT_READ                   = 105,
            PTACT_CPOD_CONNECT                  = 106,
        }

        /// <summary>
        /// These bits are only used for a Falcon connection, where SetupAnalogInputs combines them
        /// into one switch word in place of the enum value.
        /// </summary>
        protected uint ASWITCH_BIT_CONNECT = 0x0200;        //analog input switch bit for connecting to phoenix ADC0
        protected uint ASWITCH_BIT_IMP100K = 0x0010;        //analog input switch bit for switching to 100KV/V when differential
        protected uint ASWITCH_BIT_IMP1M = 0x0020;        //analog input switch bit for switching to 1MV/V when differential
        protected uint ASWITCH_BIT_IMP10K = 0x0040;        //analog input switch bit for switching to 10KV/V when differential
        protected uint ASWITCH_BIT_SE = 0x0002;        //analog input switch bit for single-ended
        protected uint ASWITCH_BIT_RANGE2 = 0x0001;        //analog input switch bit for ranges 0 and 1
        protected uint ASWITCH_BIT_RANGE1 = 0x0008;        //analog input switch bit for ranges 2 and 3
        protected uint ASWITCH_BIT_SHORT = 0x0100;        //analog input switch bit for connecting AIN+ and AIN- for noise level checks
        /// <summary>
        /// With single-ended off, setting this bit on its own does not give a cal path.
        /// </summary>
        protected uint ASWITCH_BIT_CAL1VN = 0x0004;        //analog input switch bit for enabling cal negative (must have ASWITCH_BIT_SE enabled)
        protected uint ASWITCH_BIT_CAL1VP = 0x0080;        //analog input switch bit for enabling cal positive (must have ASWITCH_BIT_SE enabled)
        protected uint ASWITCH_BIT_LED_CFG = 0x0800;        //analog input switch bit for enabling chargepod CFG LED
        protected uint ASWITCH_BIT_LED_SAT = 0x1000;        //analog input switch bit for enabling chargepod SAT LED


        /// ----------------------------------------------------------------------
        /// CTOR
        /// 
        public CIOTest(IVoltageSource vs, IDeviceInterface di, ProductionTestControlsLib.PhoenixTestControl ctrl,
                       ProductionTestForm ptform)
        {
            m_VoltageSource = vs;
            
            m_Phoenix = di;
            m_Ctrl = ctrl;
            m_ProdTestForm = ptform;
        }

        /// <summary>
        /// Builds the file name from the form, overwrites any existing file at that name, writes
        /// the form's header between separator lines, then points the control at the same file.
        /// Pass an empty string to skip the column header row.
        /// </summary>
        protected void OpenLogFile(string strColHeader = "Result, Test        , Comments")
        {
            DateTime now = DateTime.Now;

            m_strLogFileNameGenerated = m_ProdTestForm.GetLogFile(m_strLogBaseFileName);
            m_LogFile = new System.IO.StreamWriter(m_strLogFileNameGenerated, false, System.Text.Encoding.UTF8);
            m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
            m_LogFile.WriteLine(m_ProdTestForm.GetLogHeader());
            m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
            if (strColHeader.Length > 0)
            {
                m_LogFile.WriteLine(strColHeader);
            }

            m_Ctrl.SetLogFile(m_strLogFileNameGenerated);
        }

        /// ----------------------------------------------------------------------
        /// ParseResponse
        /// 
        /// This function will parse the reply argument
        /// This is called after we have received a command response from sendandwait for reply
        /// so we can look at the result and error code the device responded with.
        /// 
        /// Reply - Message in the command response to parse
        /// Error - Set to true if the response reports an error
        /// SubCommand - The sub command that we expect to be the response, if all are true
        ///          
        public int ParseResponse(byte[] Reply, ePTACTION_TYPE SubCommand, out bool Error)
        {
            Error = false;
            // Replies carry the sub-command result as a 32-bit int at byte offset 12; the payload
            // starts at 16.
            int iIndex = 12;
            //Get the result from the message
            int iSubCmd = System.BitConverter.ToInt32(Reply, iIndex);

            //is this a read of digital inputs, the sub-command is mirrored back in the response
            if (SubCommand == ePTACTION_TYPE.PTACT_DINPUTS_READ)
            {
                if (iSubCmd != (int)SubCommand)
                {
                    LastParseErrorCode = 0;
                    LastParseErrorMessage = "Test response sub-command does not match expected value " + SubCommand.ToString();
                    Error = true;
                    return -1;
                }
            }
            else if (iSubCmd != 0)
            {
                LastParseErrorCode = 0;
                LastParseErrorMessage = "Test response sub-command return is not zero ";
                Error = true;
                return -1;
            }

            // On success the return is 16, the offset of the first payload byte; -1 means failure
            // and the message fields hold the reason.
            iIndex += 4;

            return iIndex;
        }


        /// ----------------------------------------------------------------------
        /// ParseResponseFloat
        /// 
        /// This function will parse the reply argument for a float value
        /// This is called after we have received a command response from sendandwait for reply
        /// so we can look at the result and error code the device responded with.
        /// as well as getting a calculated float value from the reply, used for analogs
        /// 
        /// Reply - Message in the command response to parse
        /// SubCommand - The sub command that we expect to be the response, if all are true
        /// fValue - Reference to the value we extract from the reply buffer      
        /// </summary>
        /// <param name="Reply"></param>
        /// <param name="SubCommand"></param>
        /// <param name="fValue"></param>
        /// <returns></returns>
        public int ParseResponseFloat(byte[] Reply, ePTACTION_TYPE SubCommand, out float fValue)
        {
            fValue = 0.0f;
            int iIndex = 12;
            //Get the result from the message
            int iSubCmd = System.BitConverter.ToInt32(Reply, iIndex);
            iIndex+=4;

            // Only a successful analog read carries a float; any other sub-command or a non-zero
            // result fails with -1 and leaves fValue at zero.
            if (SubCommand == ePTACTION_TYPE.PTACT_AINPUT_READ && iSubCmd == 0)
            {
                fValue = System.BitConverter.ToSingle(Reply, iIndex);
            }
            else
            {
                LastParseErrorCode = 0;
                LastParseErrorMessage = "Test response return " + SubCommand;
                return -1;
            }
            // On success the return is 20, past the 4-byte float at offset 16, so callers treat
            // any positive value as success.
            iIndex += 4;
            
            return iIndex;        
        }
        
        /// <summary>
        /// ReadAnalog
        /// 
        /// Reads an analog values directly from the hardware and returns the value
        /// </summary>
        /// <param name="iChan">The channel to s read</param>
        /// <param name="iRange">The range of the channel, they are country dependantl</param>
        /// <returns>A float value that is the result of the analog read</returns>
        public float ReadAnalog(int iChan, int iRange)
        {
            //use a max size, we don't care if we waste a few bytes and it
            //greatly simplifies array management
            byte[] pData = new byte[32];
            byte[] pReply;

            //populate the command parameters
            ePTACTION_TYPE SubCommand = ePTACTION_TYPE.PTACT_AINPUT_READ;
            int iIndex = 0;
            // Only the low byte of the channel and of the range is sent, so each must fit in 0 to
            // 255; the request is 2 bytes long.
            System.Array.Copy(System.BitConverter.GetBytes(iChan), 0, pData, 0, sizeof(byte));
            iIndex += sizeof(byte);
            System.Array.Copy(System.BitConverter.GetBytes(iRange), 0, pData, iIndex, sizeof(byte));
            iIndex += sizeof(byte);

            //Send the command
            pReply = m_Phoenix.SendCommandAndWaitForReply((int)eSOCKET_COMMANDS.UDP_PRODTEST_TEST_ACTION,
                                                          (int)SubCommand, pData, iIndex);
            // A zero first byte is treated as no valid reply.
            if (pReply[0] != 0)
            {
                float fReadValue;
                if (ParseResponseFloat(pReply, SubCommand, out fReadValue) > 0)
                {
                    return fReadValue;
                }
                else
                {
                    throw new CIOTestEx("Error parsing analog input");
                }
            }
            else
            {
                throw new CIOTestEx("Error reading analog input response");
            }

        }

        /// <summary>
        /// CheckAnalog
        /// 
        /// Checks the reading of an analog value directly from the hardware and returns true if the target
        /// is within the given tolerance
        /// </summary>
        /// <param name="iChan">The channel to s read</param>
        /// <param name="iRange">The range of the channel, they are country dependantl</param>
        /// <param name="fTargetVoltage">The target voltage that is beign compared to.</param>
        /// <param name="fTolerance">The level of tolerance allowed between the read and the target voltage.</param>
        /// <returns>A bool result of the analog check</returns>
        protected bool CheckAnalog(int iChan, int iRange, float fTargetVoltage, float fTolerance = 0.1f)
        {
            //Get the reading from the hardware and
            float fReading = ReadAnalog(iChan, iRange);
            // The check is inclusive: with target 5.0 and tolerance 0.1, readings from 4.9 to 5.1
            // pass.
            float diff = Math.Abs(fReading - fTargetVoltage);
            if (diff > fTolerance)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Setup Analog Inputs
        /// </summary>
        /// <param name="chan"></param>
        /// <param name="input"></param>
        protected void SetupAnalogInputs(int chan, eINPUT_SETUP_TYPE input)
        {
            //use a max size, we don't care if we waste a few bytes and it
            //greatly simplifies array management
            byte[] pData = new byte[128];
            byte[] pReply;
            // Starts true so that a reply with a zero first byte, which skips parsing, is still
            // reported as a failure.
            bool Error = true;

            int iIndex = 0;


            //populate the command parameters
            ePTACTION_TYPE SubCommand = ePTACTION_TYPE.PTACT_AINPUT_SETUP;
            // Request layout: 4-byte channel, then a 4-byte setting word, 8 bytes in all.
            System.Array.Copy(System.BitConverter.GetBytes((int)chan), 0, pData, 0, sizeof(int));
            iIndex += sizeof(int);

            uint uiSetting = (uint)input;
            //falcon uses switched elements and not direct driving like originally done in phoenix
            //we want to map the requests of this application to the right commands for faclon.
            if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
            {
                switch (input)
                {
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL:
                        uiSetting = (ASWITCH_BIT_CONNECT);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M:
                        uiSetting = (ASWITCH_BIT_IMP1M | ASWITCH_BIT_SE | ASWITCH_BIT_CONNECT);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K: 
                        uiSetting = (ASWITCH_BIT_IMP100K | ASWITCH_BIT_SE | ASWITCH_BIT_CONNECT);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_10K: 
                        uiSetting = (ASWITCH_BIT_IMP10K | ASWITCH_BIT_SE | ASWITCH_BIT_CONNECT);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE: 
                        uiSetting = (ASWITCH_BIT_SE | ASWITCH_BIT_CONNECT);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT:
                        // Disconnect leaves the connect bit off but keeps the 1M and single-ended
                        // bits set.
                        uiSetting = (ASWITCH_BIT_IMP1M | ASWITCH_BIT_SE);
                        break;
                    case eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT:
                        uiSetting = (ASWITCH_BIT_SHORT | ASWITCH_BIT_SE);
                        break;

                }
               
            }
            System.Array.Copy(System.BitConverter.GetBytes(uiSetting), 0, pData, iIndex, sizeof(uint));
            iIndex += sizeof(uint);

            //Send the command
            pReply = m_Phoenix.SendCommandAndWaitForReply((int)eSOCKET_COMMANDS.UDP_PRODTEST_TEST_ACTION,
                                                          (int)SubCommand, pData, iIndex);
            if (pReply[0] != 0)
            {
                iIndex = ParseResponse(pReply, SubCommand, out Error);
            }
            if (Error)
            {
                throw new System.Exception("Error Sending Command to Phoenix!");
            }
        }

        /// <summary>
        /// Setup Chargepod Channels, enables and disables via FPGA switching.
        /// </summary>
        /// <param name="chan">0-7, which pod of 8</param>
        /// <param name="bEnable">True to enable pod, false to disable</param>
        protected void ConnectChargePodChannels(int chan, bool bEnable)
        {
            //use a max size, we don't care if we waste a few bytes and it
            //greatly simplifies array management
            byte[] pData = new byte[128];
            byte[] pReply;
            // Starts true so a reply with a zero first byte still ends in an exception.
            bool Error = true;

            int iIndex = 0;


            //populate the command parameters
            ePTACTION_TYPE SubCommand = ePTACTION_TYPE.PTACT_CPOD_CONNECT;
            // Request layout: 4-byte enable flag (1 or 0) first, then the 4-byte channel; the
            // order is the reverse of the analog setup request.
            System.Array.Copy(System.BitConverter.GetBytes((bEnable) ? 1 : 0), 0, pData, 0, sizeof(int));
            iIndex += sizeof(int);

            System.Array.Copy(System.BitConverter.GetBytes((int)chan), 0, pData, iIndex, sizeof(int));
            iIndex += sizeof(int);

            //Send the command
            pReply = m_Phoenix.SendCommandAndWaitForReply((int)eSOCKET_COMMANDS.UDP_PRODTEST_TEST_ACTION,
                                                          (int)SubCommand, pData, iIndex);
            if (pReply[0] != 0)
            {
                iIndex = ParseResponse(pReply, SubCommand, out Error);
            }
            if (Error)
            {
                throw new System.Exception("Error Sending Command to Phoenix!");
            }
        }
    }
}
