/*
 * Checks the switching thresholds of the digital inputs by driving them from the voltage source
 * through a series resistance and reading the input word back from the device. DoWork runs one
 * stage per call: set a 2.5 V threshold and choose 12 or 8 channels, bring the source to 5 V, and
 * confirm every input reads 0 when disconnected. It then runs RunThresholdTest for ten
 * combinations of input setup and polarity and finally puts the source in standby. Each threshold
 * run sets the device threshold, applies a voltage just above it and one just below it (scaled for
 * the input's attenuation), and checks the channels one at a time. Limit failures throw CIOTestEx,
 * whose message becomes the status; command failures throw a plain Exception.
 */
namespace QuadaLio.IOTest
{
    using ProductionTestControlsLib;
    using System;
    using System.Linq;
    using System.Text;
    using System.Threading;
    
    /// <summary>
    /// Test the switching thresholds of the digital inputs
    /// </summary>
    public class CTestDigitalThreshlods : CIOTest
    {
        /// <summary>
        /// Holds the last input word read in iCheckInputs where the tested bit was clear.
        /// </summary>
        uint m_digital_error;
        /// <summary>
        /// Series resistance in ohms, used in every attenuation ratio in RunThresholdTest.
        /// </summary>
        private const double series_resistance = 100000.0;

        /// <summary>
        /// Max Number of digital inputs (12). For Falcon, set to 8
        /// </summary>
        private int max_inputs = 12;

        /// <summary>
        /// Constructor for CTestDigitalThreshlods, register the CompletionCallback and WorkerCallback wit ProductionTestControl
        /// </summary>
        /// <param name="ctrl"> ProductionTestControl from form</param>
        /// <param name="vsource"> IVoltageSource instance</param>
        /// <param name="phx"> IDeviceInterface instance</param>
        public CTestDigitalThreshlods(PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form)
            : base(vsource, phx, ctrl, form)
        {
            ctrl.SetCallback(DoWork, Complete);
            m_strLogBaseFileName = "digital-thresholds";
        }

        /// <summary>
        /// ProductioTestControl Worker callback to run the Digital Threshold test
        /// </summary>
        /// <param name="strStatus">Return Status</param>
        /// <returns>Test Status/ Percent Done</returns>
        public override int DoWork (ref string strStatus)
        {
            uint digitals = 0;

            try
            {
                // Percent rises by 10 per stage for steps 0 to 2 and by 5 per threshold run for
                // steps 3 to 12, reaching 80 before the default branch sets 100.
                switch (m_iStep)
                {
                    case 0:
                        OpenLogFile("Result, Test        , Comments");
                        // The threshold is set to 2.5 V for the disconnect check. Each
                        // RunThresholdTest later sets its own threshold.
                        SetupDigitalThresholds(2.5);
                        m_iStep++;
                        m_iPercentDone += 10;
                        strStatus = "Starting...";
                        // Reset before the Falcon check so that each run takes its channel count
                        // from the current connection type.
                        max_inputs = 12;
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                        {
                            max_inputs = 8;
                        }
                        break;
                    case 1:
                        // The source stays at 5 V through the step 2 disconnect check. Each
                        // threshold run then sets its own voltages.
                        m_VoltageSource.SetCalibratorOperational();
                        m_VoltageSource.SetDCVoltage(5.0, 1000);
                        m_iStep++;
                        m_iPercentDone += 10;
                        strStatus = "Running Disconnect Test";
                        break;
                    case 2:
                        for (int chan = 0; chan < max_inputs; chan++)
                        {
                            SetupDigitalInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
                        }
                        // With every channel disconnected, any set bit is a fault. For example,
                        // digitals = 0x5 compared against an expected 0 gives "Bit 1, 3" from
                        // WriteFailedDigitals.
                        ReadDigitalInputs(out digitals);
                        if (digitals > 0)
                        {
                            throw new CIOTestEx(string.Format("Error Diconnecting Digitals {0}",WriteFailedDigitals(0, digitals)));
                        }
                        m_iPercentDone += 10;
                        m_LogFile.WriteLine("Passed, DIO Diconnect");
                        m_iStep++;
                        strStatus = "Running +Differential Test";
                        break;

                    case 3:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL, true);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running -Differential Test";
                        break;
                    case 4:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL, false);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running +SE None";
                        break;
                    case 5:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE, true);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running -SE None";
                        break;
                    case 6:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE, false);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running +SE 1M";
                        break;
                    case 7:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M, true);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running -SE 1M";
                        break;
                    case 8:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M, false);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running +SE 100K";
                        break;
                    case 9:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K, true);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running -SE 100K";
                        break;
                    case 10:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K, false);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running +SE 10K";
                        break;
                    case 11:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_10K, true);
                        m_iPercentDone += 5;
                        m_iStep++;
                        strStatus = "Running -SE 10K";
                        break;
                    case 12:
                        RunThresholdTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_10K, false);
                        m_iPercentDone += 5;
                        m_iStep++;
                        m_iStep++;
                        m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
                        m_LogFile.WriteLine("Note 1) Thresholds checked ±0.25mVdc Plus Input Attenuation");
                        m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
                        break;
                    default:
                        strStatus = "Passed";
                        m_iPercentDone = 100;
                        m_VoltageSource.SetCalibratorStandby();
                        m_LogFile.Close();
                        break;
                }
            }
            catch ( CIOTestEx ctest_ex )
            {
                // Threshold and disconnect failures arrive here with a message already formatted
                // for the status line.
                strStatus = ctest_ex.Message;
                if (m_LogFile != null)
                {
                    m_LogFile.Close();
                }
                return (0);
            }
            catch( Exception ex)
            {
                // Device command errors from the helpers below are plain Exception. Their message
                // goes only to the log, and the status shows "Unexpected Exception".
                strStatus = "Unexpected Exception";
                if(m_LogFile != null)
                {
                    m_LogFile.WriteLine(ex.Message);
                    m_LogFile.Close();
                }
                return (0);
            }

            return (m_iPercentDone);
        }
        /// <summary>
        /// ProductionTestControl Complete Callback
        /// </summary>
        /// <param name="iStatus">Test Status</param>
        public override void Complete(int iStatus)
        {
            // Without this reset, a later run would start at the default branch and report Passed
            // immediately.
            m_iStep = 0;
            m_iPercentDone = 0;
        }

        /// <summary>
        /// Check Digitals input loops number of times
        /// </summary>
        /// <param name="bit">Bit to check for</param>
        /// <param name="iTestLoops">Number of time to check for </param>
        /// <param name="bInvert">Invert if TRUE</param>
        /// <returns>Number of times the bit failed</returns>
        private int iCheckInputs(uint bit, int iTestLoops, bool bInvert)
        {
            uint digitals;
            int iBit = 0;
            for (int index = 0; index < iTestLoops; index++)
            {
                ReadDigitalInputs(out digitals, bInvert);
                // Counts a miss whenever the bit is clear in the word, which may have been
                // inverted. With bInvert true this counts reads where the input was high, so the
                // same routine serves the off check.
                if ((digitals & bit) == 0)
                {
                    iBit++;
                    m_digital_error = digitals;
                }
            }

            return (iBit);
        }

        #region Phoenix communications 
        /// <summary>
        ///  Read Digital Input, Blocks
        /// </summary>
        /// <param name="digitals"> Digital Input</param>
        /// <param name="bInvert">Invert input of TRUE</param>
        private void ReadDigitalInputs (out uint digitals, bool bInvert = false)
        {
            // No parameters are sent (length 0); the buffer only fills the argument.
            byte[] cmd_reply = new byte[128];
            byte[] reply;
            bool bError = true;
            int reply_index = 0;
            ePTACTION_TYPE action_type = ePTACTION_TYPE.PTACT_DINPUTS_READ;

            reply = m_Phoenix.SendCommandAndWaitForReply((int)ePTCMD_TYPE.PTCMD_RWAction, (int)action_type, cmd_reply, 0);
            // bError stays true unless ParseResponse clears it, so a reply whose RT_REPLY_MT_INDEX
            // byte is 0 throws.
            if (reply[(int)eRT_REPLY_OFFSETS.RT_REPLY_MT_INDEX] != 0)
            {
                reply_index = ParseResponse(reply, action_type, out bError);
            }

            if (!bError)
            {
                // Reads four bytes at the offset ParseResponse returned. Bit n is taken as channel
                // n by RunThresholdTest and WriteFailedDigitals, and inverting flips all 32 bits.
                digitals = BitConverter.ToUInt32(reply, reply_index);
                if (bInvert)
                {
                    digitals = ~digitals;
                }
            }
            else
            {
                throw new Exception("Error Sending Command to Phoenix!");
            } 
        }

        /// <summary>
        /// Setup Digital Threshold
        /// </summary>
        /// <param name="fVoltage">Digital Theshold voltage</param>
        private void SetupDigitalThresholds (double fVoltage)
        {
            byte[] cmd_params = new byte[128];
            byte[] reply;
            bool bError = true;
            int reply_index = 0;
            ePTACTION_TYPE action_type = ePTACTION_TYPE.PTACT_DINPUTS_THRESHOLD;

            // The threshold is sent as a 4-byte single-precision float, so the double is narrowed
            // before sending. The block is 4 bytes long.
            Array.Copy(BitConverter.GetBytes((Single)(fVoltage)), 0, cmd_params, 0, 4);
            reply_index += 4;

            reply = m_Phoenix.SendCommandAndWaitForReply((int)ePTCMD_TYPE.PTCMD_RWAction, (int)action_type, cmd_params, reply_index);
            if (reply[(int)eRT_REPLY_OFFSETS.RT_REPLY_MT_INDEX] != 0)
            {
                reply_index = ParseResponse(reply, action_type, out bError);
            }
            
            if (bError)
            {
                throw new Exception("Error Sending Command to Phoenix!");
            }
        }

         /// <summary>
         /// Sends an 8-byte block: byte 0 is the low byte of chan, bytes 1 to 3 are zero, and bytes
         /// 4 to 7 hold the input setup value as an int.
         /// </summary>
         private void SetupDigitalInputs (int chan, eINPUT_SETUP_TYPE input)
        {
            byte[] cmd_params = new byte[128];
            byte[] reply;
            bool bError = true;
            int reply_index = 0;
            ePTACTION_TYPE action_type = ePTACTION_TYPE.PTACT_DINPUT_SETUP;

            Array.Copy(BitConverter.GetBytes((int)(chan)), 0, cmd_params, 0, 1);
            reply_index += 4;
            Array.Copy(BitConverter.GetBytes((int)(input)), 0, cmd_params, reply_index, 4);
            reply_index += 4;

            reply = m_Phoenix.SendCommandAndWaitForReply((int)ePTCMD_TYPE.PTCMD_RWAction, (int)action_type, cmd_params, reply_index);
            if (reply[(int) eRT_REPLY_OFFSETS.RT_REPLY_MT_INDEX] != 0)
            {
                reply_index = ParseResponse(reply, action_type, out bError);
            }
            
            if (bError)
            {
                throw new Exception("Error Sending Command to Phoenix!");
            }    
        }

        #endregion
        #region Digital Threshold Test
         /// <summary>
        /// Add or remove 250,000uV for checking the threshold
         /// </summary>
        /// <param name="dThreshVolts">Threshold voltage</param>
        /// <param name="bPositive">Add volatage if true, else subtract if false</param>
        /// <returns>Vlotage for the output source</returns>
        private double GetOutputVoltage (double dThreshVolts, bool bPositive, double dOffset = 0.25)
        {
            // For example, threshold 5 with offset 0.25 gives 5.25 when bPositive is true and 4.75
            // when false. For -5 it gives -4.75 and -5.25.
            if (!bPositive)
            {
                return (dThreshVolts - dOffset);
            }

            return (dThreshVolts + dOffset);
        }
        /// <summary>
        /// Test the threhold of the digital input by applying the incremented the voltage +/- 250,000uV
        /// </summary>
        /// <param name="input">Diital Input type</param>
        /// <param name="bPositiveThreshold">Test for + threshold or else -</param>
        private void RunThresholdTest (eINPUT_SETUP_TYPE input, bool bPositiveThreshold)
        {
            double fOn = 0;
            double fOff = 0;
            double fThreshold = 0;
            double fOffset = 0.25;      // For climbing and falling thresholds, default to 0.250 
            double fAttenuation = 1.0;
            string test_type = "";

            // ±5 V is the threshold for differential, SE None and SE 1M; the 100K and 10K cases
            // replace it below.
            fThreshold = (bPositiveThreshold == true)?5 :  -5;

            switch (input)
            {
                case eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL:
                    // The ratio is load / (load + series_resistance), a voltage divider: 10e6 /
                    // (10e6 + 1e5) ≈ 0.990 here.
                    fAttenuation = (10.0 * 1000.0 * 1000.0) / (10.0 * 1000.0 * 1000.0 + series_resistance);
                    test_type = "Differential";
                    break;

                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE:
                    fAttenuation = (10.0 * 1000.0 * 1000.0) / (10.0 * 1000.0 * 1000.0 + series_resistance);
                    test_type = "SE None";
                    break;

                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M:
                    // 1e6 / (1e6 + 1e5) ≈ 0.909, so +5 V gives fOn = 5.25 / 0.909 ≈ 5.78 V.
                    fAttenuation = (1.0 * 1000.0*1000.0) / (1.0 * 1000.0 * 1000.0 + series_resistance);
                    test_type = "SE 1M";
                    break;

                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K:
                    // 100000 / 200000 = 0.5, so the source must supply twice the voltage wanted at
                    // the input. At +4 V that gives fOn = 8.5 V and fOff = 7.5 V.
                    fAttenuation = (100000.0) / (100000.0 + series_resistance);
                    fThreshold = (bPositiveThreshold == true) ? 4 : -4;
                    test_type = "SE 100K";
                    break;

                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_10K:
                    // 10000 / 110000 ≈ 0.091, with the threshold lowered to ±0.5 V. That gives fOn
                    // = 0.75 / 0.091 ≈ 8.25 V and fOff = 0.25 / 0.091 ≈ 2.75 V.
                    fAttenuation = (10000.0) / (10000.0 + series_resistance);
                    fThreshold = (bPositiveThreshold == true) ? 0.5 : -0.5;
                    test_type = "SE 10K";
                    break;
            }

            // The source voltage is the wanted input voltage divided by the attenuation. For
            // differential at +5 V, fOn = 5.25 / 0.990 ≈ 5.30 V and fOff = 4.75 / 0.990 ≈ 4.80 V.
            // For -5 V the two become about -4.80 V and -5.30 V.
            fOn = GetOutputVoltage(fThreshold, true, fOffset) / fAttenuation;
            fOff = GetOutputVoltage(fThreshold, false, fOffset) / fAttenuation;
            uint bit = 0x01;

            // The device gets the unattenuated threshold (5, 4, 0.5 or its negative), because the
            // attenuation is already compensated in the source voltage.
            SetupDigitalThresholds(fThreshold);

            m_VoltageSource.SetDCVoltage(fOn, 1000);
            // Each channel is set to the input type under test and disconnected again after
            // checking, so only one channel has this setup at a time.
            for (int chan = 0; chan < max_inputs; chan++)
            {
                SetupDigitalInputs(chan, input);
                Thread.Sleep(10);
                string str_bit = "Bit " + (chan+1).ToString();
                uint test_bit = (uint)bit << chan;
                // A channel fails when more than 2 of 10 reads show the bit clear, so up to 2
                // misses are tolerated. The first failing channel throws, skipping the remaining
                // channels and the off pass.
                if (iCheckInputs((uint)test_bit,10, false) > 2)
                {
                    string strPass = (bPositiveThreshold == true) ? "Failed, +" + test_type : "Failed, -" + test_type;
                    string strResultFail = String.Format("{0,-20}, Threshold={1,5}Vdc On={2,5}Vdc {3}", strPass, fThreshold.ToString("F2"), fOn.ToString("F2"), str_bit);
                    m_LogFile.WriteLine(strResultFail);
                    throw new CIOTestEx(strResultFail);
                }
                SetupDigitalInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
            }

            // The off pass reads with bInvert true, so a miss is a read that still shows the bit
            // set. The same more-than-2-of-10 rule applies.
            m_VoltageSource.SetDCVoltage(fOff, 1000);
            for (int chan = 0; chan < max_inputs; chan++)
            {
                SetupDigitalInputs(chan, input);
                string str_bit = "Bit " + (chan + 1).ToString();
                uint test_bit = (uint)bit << chan;
                if (iCheckInputs((uint)test_bit, 10, true) > 2)
                {
                    string strPass = (bPositiveThreshold == true) ? "Failed, +" + test_type : "Failed, -" + test_type;
                    string strResultFail = String.Format("{0,-20}, Threshold={1,5}Vdc On={2,5}Vdc {3}", strPass, fThreshold.ToString("F2"), fOff.ToString("F2"), str_bit);
                    m_LogFile.WriteLine(strResultFail);
                    throw new CIOTestEx(strResultFail);
                }
                SetupDigitalInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
            }

            string strPassed = (bPositiveThreshold == true) ? "Passed, +" + test_type : "Passed, -" + test_type;
            string strResult = String.Format("{0,-20}, Threshold={1,5}Vdc On={2,5}Vdc Off={3,5}Vdc Attenuation={4,5}", strPassed, fThreshold.ToString("F2"), fOn.ToString("F2"), fOff.ToString("F2"), fAttenuation.ToString("F2"));
            m_LogFile.WriteLine(strResult);
            // Flushed after each passed run so that its line is written out before the next run
            // starts.
            m_LogFile.Flush();
        }
        #endregion
        #region Utility/Helpers

        /// <summary>
        /// Lists the 1-based channel numbers whose bit differs between expected and results, within
        /// max_inputs; for example, expected 0 and results 0b1010 give "Bit 2, 4". max_error caps
        /// the count, and with the default of 16 and at most 12 channels the ", ..." suffix is not
        /// reached.
        /// </summary>
        private string WriteFailedDigitals (uint expected, uint results, int max_error = 16)
        {
            string strFailed = "";
            for (int chan = 0; chan < max_inputs; chan++)
            {
                uint bit = 0x0000001;

                uint digi_test = expected & (uint)(bit << chan);
                uint digi_read = results & (uint)(bit << chan);
                if ( digi_test != digi_read)
                {
                    if (strFailed.Length == 0)
                    {
                        strFailed = "Bit ";
                    }
                    else if(strFailed.Length > 0)
                    {
                        strFailed += ", ";
                    }
                    strFailed += (chan +1).ToString();
                    max_error--;
                }

                if (max_error <= 0)
                {
                    strFailed += ", ...";
                    break;
                } 
            }

            return (strFailed);
        }
        #endregion
    }
    /// <summary>
    /// IOTestEx Exception
    /// </summary>
    public class CIOTestEx : Exception
    {
        /// <summary>
        /// Constructor for IOTestEx exception
        /// </summary>
        /// <param name="strMessage">Exception Message</param>
        public CIOTestEx(string strMessage) : base(strMessage)
        {}
    }
}
