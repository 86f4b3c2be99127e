/*
 * Drives the four auxiliary digital outputs high and low and checks each state with an analog
 * read, logging one pass/fail line per state. The test control calls DoWork repeatedly, and
 * m_iStep picks one stage per call: set the outputs low and driving, run the switching test, then
 * return the outputs to input and close the log. m_iPercentDone builds up the value that DoWork
 * returns. Complete resets both counters so the next run starts at step 0. Any exception ends the
 * run with a status message and a return of 0, after the outputs are set back to input.
 */
using System;
using System.Text;
using ProductionTestControlsLib;

namespace QuadaLio.IOTest
{
    /// <summary>
    /// Test the Digital Outputs for a 5.0 V output.
    /// </summary>
    internal class CTestDigitalOutputs : CIOTest
    {
        /// <summary>
        /// Channels 0 to 3 are driven. DigitalStart, DigitalStop and both loops in
        /// RunDigitalOutputTest all use this bound, so changing it changes all of them together.
        /// </summary>
        private const int max_output = 4;
         /// <summary>
        /// Constrcutor instance for CTestDigitalOutputs
        /// </summary>
        /// <param name="ctrl">ProductionTestControl instance</param>
        /// <param name="vsource">IVoltageSource instance</param>
        /// <param name="phx">IDdeviceInterface</param>
        public CTestDigitalOutputs(PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form)
            : base(vsource, phx, ctrl, form)
        {
            // After construction the test runs only through these two callbacks; nothing else in
            // the class starts it.
            ctrl.SetCallback(DoWork, Complete);
            m_strLogBaseFileName = "digital-outputs";
        }

        /// <summary>
        /// ProductioTestControl Worker callback to run the Digital Output test
        /// </summary>
        /// <param name="strStatus">Returned status</param>
        /// <returns>Test Status/Percent Done</returns>
        public override int DoWork (ref string strStatus)
        {
            try
            {
                // One stage per call: 0 opens the log and prepares the outputs (percent 90), 1
                // runs the measurement (95), and any later step reports Passed at 100 and shuts
                // down. The step goes back to 0 only through Complete.
                switch (m_iStep)
                {
                    case 0:
                        // The log must be open before any stage writes to m_LogFile. If the
                        // failure comes from here, m_LogFile may still be null, which is why both
                        // catch blocks test it.
                        OpenLogFile("");
                        m_iStep++;
                        m_iPercentDone += 90;
                        DigitalStart();
                        strStatus = "Starting...";
                        m_LogFile.WriteLine("Digital Output Switching [5Vdc +/- 10% - 0Vdc +/- 0.10Vd]");
                        m_LogFile.WriteLine("Results,Ch,Comments");
                        break;
                    case 1:
                        // Throws CIOTestEx if any channel reading is out of range. The step then
                        // does not advance and the catch reports "Failed" as the status.
                        RunDigitalOutputTest();
                        m_iStep++;
                        m_iPercentDone += 5;
                        break;
                    default:
                        strStatus = "Passed";
                        m_iPercentDone = 100;
                        DigitalStop();
                        m_LogFile.Close();
                        break;
                }
            }
            catch ( CIOTestEx ctest_ex )
            {
                // The outputs are returned to input direction on every failure path, so the
                // hardware is not left driving; a link that fails the stop too keeps the status.
                DigitalStopAfterFailure();
                // Test-limit failures carry their own message. Device-command errors are thrown as
                // plain Exception and are handled by the next catch instead.
                strStatus = ctest_ex.Message;
                if (m_LogFile != null)
                {
                    m_LogFile.Close();
                }
                return (0);
            }
            catch( Exception ex)
            {
                DigitalStopAfterFailure();
                strStatus = "Unexpected Exception";
                if(m_LogFile != null)
                {
                    m_LogFile.WriteLine(ex.Message);
                    m_LogFile.Close();
                }
                return (0);
            }

            // The running total after a successful stage: 90 after step 0, 95 after step 1, 100 at
            // the end.
            return (m_iPercentDone);
        }

        /// <summary>
        /// ProductionTestControl Complete Callback
        /// </summary>
        /// <param name="iStatus">Test Status</param>
        public override void Complete(int iStatus)
        {
            // Without this reset, the next DoWork on the same instance would go straight to the
            // default branch and report Passed.
            m_iStep = 0;
            m_iPercentDone = 0;
        }

        /// <summary>
        /// Set the Aux Digitals to Output and set the initial State
        /// </summary>
        private void DigitalStart ()
        {
            // For each channel the level is written low first and only then the direction is
            // switched to output, so the level is already low when the channel starts driving.
            for (int chan = 0; chan < max_output; chan++)
            {
                SetAuxDigitalOut(chan, false);
                SetAuxDigitalDirection(chan, true);
            }
        }
        /// <summary>
        /// Stop the Aux Digitals by setting them back to input
        /// </summary>
        private void DigitalStop ()
        {
            for (int chan = 0; chan < max_output; chan++)
            {
                SetAuxDigitalDirection(chan, false);
            }
        }

        /// <summary>
        /// DigitalStop on a failure path: the test has already failed, so a stop that fails as
        /// well is not raised over it.
        /// </summary>
        private void DigitalStopAfterFailure ()
        {
            try
            {
                DigitalStop();
            }
            catch (Exception)
            {
            }
        }

        #region Digital Comms
        /// <summary>
        /// Sends an 8-byte block as a PTACT_DDCR_WRITE action: byte 0 is the low byte of chan,
        /// bytes 1 to 3 are zero, and bytes 4 to 7 hold the float 1.0 for output or 0.0 for input.
        /// </summary>
        private void SetAuxDigitalDirection (int chan, bool bDirOut)
        {
            byte[] cmd_params = new byte[32];
            byte[] reply;
            bool bError = true;
            int reply_index = 0;
            ePTACTION_TYPE action_type = ePTACTION_TYPE.PTACT_DDCR_WRITE;
            float flEnableTriState = (bDirOut == true) ? 1 : 0;

            Array.Copy(BitConverter.GetBytes((int)(chan)), 0, cmd_params, reply_index, 1);
            reply_index += 2;
            // This writes four zero bytes at offsets 2 to 5. Offsets 4 and 5 are then overwritten
            // by the float, so reply_index ends at 8, which is the length sent.
            Array.Copy(BitConverter.GetBytes(0), 0, cmd_params, reply_index, 4);
            reply_index += 2;
            Array.Copy(BitConverter.GetBytes((float)(flEnableTriState)), 0, cmd_params, reply_index, 4);
            reply_index += 4;

            reply = m_Phoenix.SendCommandAndWaitForReply((int)ePTCMD_TYPE.PTCMD_RWAction, (int)action_type, cmd_params, reply_index);
            // bError starts true and only ParseResponse can clear it. A reply whose
            // RT_REPLY_MT_INDEX byte is 0 is therefore treated as an error and throws below.
            if (reply[(int)eRT_REPLY_OFFSETS.RT_REPLY_MT_INDEX] != 0)
            {
                reply_index = ParseResponse(reply, action_type, out bError);
            }
            
            if (bError == true)
            {
                throw new Exception("Error Sending Command to Phoenix!");
            }
        }
        /// <summary>
        /// Uses the same 8-byte layout and reply handling as SetAuxDigitalDirection, sent as
        /// PTACT_DOCR_WRITE with 1.0 for high and 0.0 for low. Only the first 8 bytes of the
        /// 128-byte buffer are sent.
        /// </summary>
        private void SetAuxDigitalOut (int chan, bool bOut)
        {
            byte[] cmd_params = new byte[128];
            byte[] reply;
            bool bError = true;
            int index = 0;
            ePTACTION_TYPE action_type = ePTACTION_TYPE.PTACT_DOCR_WRITE;
            float flDOut = (bOut == true) ? 1 : 0;

            Array.Copy(BitConverter.GetBytes((int)(chan)), 0, cmd_params, index, 1);
            index += 2;
            Array.Copy(BitConverter.GetBytes(0), 0, cmd_params, index, 4);
            index += 2;
            Array.Copy(BitConverter.GetBytes((float)(flDOut)), 0, cmd_params, index, 4);
            index += 4;

            reply = m_Phoenix.SendCommandAndWaitForReply((int)ePTCMD_TYPE.PTCMD_RWAction, (int)action_type, cmd_params, index);
            if (reply[(int)eRT_REPLY_OFFSETS.RT_REPLY_MT_INDEX] != 0)
            {
                index = ParseResponse(reply, action_type, out bError);
            }
            
            if (bError == true)
            {
                throw new Exception("Error Sending Command to Phoenix!");
            }
        }
        #endregion
        #region Digital Test
        /// <summary>
        /// Test the Aux Digital for the correct switching voltage
        /// </summary>
        private void RunDigitalOutputTest()
        {
            bool bFailed = false;

            // The first pass sets every channel low and configures its analog input before any
            // channel goes high. As a result, each "On" reading below is taken while the other
            // channels are low.
            for (int chan = 0; chan < max_output; chan++)
            {
                if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                {
                    ConnectChargePodChannels(chan, true);
                }
                SetAuxDigitalOut(chan, false);
                SetupAnalogInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M);
            }

            for (int chan = 0; chan < max_output; chan++)
            {
                SetAuxDigitalOut(chan, true);
                float vActual = ReadAnalog(chan, 10);
                double vOn = 5.0;
                string strPassed = "Failed";
                // On passes within 10% of 5.0 V. For example, 4.62 V gives |4.62 - 5.0| / 5.0 =
                // 0.076 and passes, while 4.40 V gives 0.12 and fails.
                if (Math.Abs(vActual - vOn)/vOn <= 0.1)
                {
                    strPassed = "Passed";
                }
                else
                {
                    bFailed = true;
                }
                string strResults = String.Format("{0}, {1}, On={2}Vdc", strPassed, (chan + 1), vActual.ToString("F2"));
                m_LogFile.WriteLine(strResults);
                SetAuxDigitalOut(chan, false);
                vActual = ReadAnalog(chan, 10);
                double vOff = 0.0;
                strPassed = "Failed";
                // Off uses an absolute 0.1 V band rather than a ratio: 0.08 V passes and 0.15 V
                // fails.
                if (Math.Abs(vActual - vOff) <= 0.1)
                {
                    strPassed = "Passed";
                }
                else
                {
                    bFailed = true;
                }

                strResults = String.Format("{0}, {1}, Off={2}Vdc", strPassed, (chan + 1), vActual.ToString("F2"));
                m_LogFile.WriteLine(strResults);
            }

            // Every channel is measured and logged before the test fails, so one bad channel does
            // not hide the results for the rest.
            if (bFailed == true)
            {
                throw new CIOTestEx("Failed");
            }
        }
        #endregion
    } // end of Class
}
