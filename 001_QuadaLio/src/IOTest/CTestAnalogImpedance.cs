/*
 * Runs a stepped production test that checks each analog input's switching and input impedance
 * while the calibrator supplies 5 V DC. The test control calls DoWork repeatedly, and m_iStep
 * advances once per call after the switch, so each call runs one stage; the m_strTestName set in a
 * stage names the stage that the next call runs. Connection stages use RunConnectionTest to
 * configure all channels and check the voltage each one reads. Impedance stages use
 * RunImpedanceTest to compare each channel with the voltage expected after the calibrator's series
 * resistance. A failure is thrown as CIOTestEx and logged, and DoWork then returns 0. Complete
 * resets the step and progress for the next run.
 */
namespace QuadaLio.IOTest
{
    using System;
    using System.Collections.Generic;
    using QuadaLio;


    //**************************************************************
    /// <summary>
    /// Represents the analog input impedance test class
    /// </summary>
    public class CTestAnalogImpedance : CIOTest
    {
        /// <summary>
        /// Channels tested in every stage: set in step 0 to 4 for Falcon, otherwise 12.
        /// </summary>
        private int max_inputs = 12;

        /// <summary>
        /// Series resistance of the calibrator source
        /// </summary>
        private readonly double series_resistance = 100000.0;

        /// <summary>
        /// Analog impedance test constructor
        /// </summary>
        public CTestAnalogImpedance(ProductionTestControlsLib.PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form)
            : base(vsource, phx, ctrl, form)
        {
            ctrl.SetCallback(DoWork, new ProductionTestControlsLib.PhoenixTestControl.CompletionCallback(this.Complete));
            this.m_strLogBaseFileName = "analog-impedances";
        }

        //! Doing work.
        public override int DoWork(ref string strStatus)
        {
            //! Readings.
            List<float> Readings = new List<float>();

            try
            {
                // Each stage sets m_strTestName for the following stage. RunConnectionTest uses
                // that name in its log line and failure text.
                switch (this.m_iStep)
                {
                    case 0:
                        OpenLogFile("Result, Test        , Comments");
                        this.m_iPercentDone += 10;
                        this.m_strTestName = "";
                        strStatus = "Starting...";

                        //! For falcon the max input is 4.
                        max_inputs = 12;
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                        {
                            max_inputs = 4;
                        }

                        break;

                    case 1: //! Setting calibrator voltage to 5V.
                        this.m_VoltageSource.SetCalibratorOperational();
                        // The 5 V DC stays applied through all later stages; only the default
                        // stage puts the calibrator in standby.
                        this.m_VoltageSource.SetDCVoltage(5.0, 1000);

                        this.m_iPercentDone += 10;
                        this.m_strTestName = "Connected, Test Channel Input Switches";
                        break;

                    case 2: //! Connected test.
                        // With no termination, every channel must read the 5 V source within 0.1
                        // V.
                        RunConnectionTest(true, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE, (float)5.0);
                        m_iPercentDone += 10;
                        m_LogFile.WriteLine("Passed, " + this.m_strTestName);

                        // Only AM2 has the charge-pod stage. Other connections increment the step
                        // here as well as at the end of the call, which skips step 3.
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                        {
                            this.m_strTestName = "Charge Pod, Test Charge Pod Input Switches";
                        }
                        else
                        {
                            this.m_strTestName = "Disconnect, Test Channel Input Switches";
                            m_iStep++;
                        }

                        break;
                    case 3: //! Disconnected test
                        // Charge pods disconnected and channels given the 1M setup: every channel
                        // must read 0 V.
                        RunConnectionTest(false, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M, (float)0.0);
                        m_iPercentDone += 10;
                        this.m_strTestName = "Disconnect, Test Channel Input Switches";
                        break;

                    case 4: //! Disconnected test
                        // Pods connected but channel inputs disconnected: every channel must read
                        // 0 V.
                        RunConnectionTest(true, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT, (float)0.0);
                        m_iPercentDone += 10;
                        this.m_strTestName = "Differential Impedance";
                        break;

                    case 5: //! Differential impedance test
                        // Differential and no-termination setups expect the full 5 V. Debug mode
                        // is off here, so the stage stops at the first bad channel.
                        RunImpedanceTest(eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL, false);
                        m_iPercentDone += 10;
                        this.m_strTestName = "SE No Impedance";
                        break;

                    case 6:
                        RunImpedanceTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE, false);
                        m_iPercentDone += 10;
                        this.m_strTestName = "SE 1M Impedance";
                        break;

                    case 7:
                        RunImpedanceTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M, false);
                        m_iPercentDone += 10;
                        this.m_strTestName = "SE 100K Impedance";
                        break;

                    case 8:
                        // The 100K and shorted stages run in debug mode, so every channel is
                        // checked and logged before the stage fails. Progress adds 5 here rather
                        // than 10, bringing the total to 90 before the final 100.
                        RunImpedanceTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K, true);
                        m_iPercentDone += 5;
                        this.m_strTestName = "Shorted";
                        break;

                    case 9:
                        RunImpedanceTest(eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT, true);
                        m_iPercentDone += 5;
                        this.m_strTestName = "";
                        break;

                    // Every call after the last stage lands here, because the step keeps
                    // increasing.
                    default:
                        strStatus = "Passed";
                        this.m_iPercentDone = 100;

                        m_VoltageSource.SetCalibratorStandby();
                        this.m_LogFile.Close();
                        break;
                }

                // Runs for every stage, including the one that also incremented inside the switch.
                this.m_iStep++;

                if (this.m_strTestName.Length > 0)
                {
                    strStatus = "Running " + m_strTestName;
                }
            }
            catch (CIOTestEx ex)
            {
                // The failure text becomes the status and is appended to the log before the log is
                // closed.
                strStatus = ex.Message;
                if (m_LogFile != null)
                {
                    this.m_LogFile.WriteLine(ex.Message);
                    this.m_LogFile.Close();
                }

                return (0);
            }
            catch (Exception ex)
            {
                strStatus = "Unexpected Exception";

                if (m_LogFile != null)
                {
                    this.m_LogFile.WriteLine(ex.Message);
                    this.m_LogFile.Close();
                }

                return (0);
            }

            return (this.m_iPercentDone);
        }

        /// <summary>
        /// Virtual function called to when test has completed execution.
        /// </summary>
        /// <param name="iStatus">single param to indicate the completion state.</param>
        public override void Complete(int iStatus)
        {
            this.m_iStep = 0;
            this.m_iPercentDone = 0;
        }

        ///<summary>
        ///Function to run the impedance test. Sets the inputs to the option passed in and checks to make sure
        ///there input voltage matches what is expected after inout transorms are taken into account.
        ///</summary>
        private void RunImpedanceTest(eINPUT_SETUP_TYPE input, bool bDebug = false)
        {
            //Settup varibles to set expected input volatage. Due to series impedance in calibrator this is not 5V.
            double expectedVoltage = 5.0;
            //Tolerance for any change.
            double tolerance = 0.25;
            double input_transform = 1.0;

            string InputType = "";
            //Set the input transform for each setting.
            //If changing input transfor, make sure to change accuracy strings
            //in config data that will count the input correctly.
            switch (input)
            {
                case eINPUT_SETUP_TYPE.INPUT_SETUP_DIFFERENTIAL://50uA Current inject type input.
                    InputType = "Differential";
                    break;
                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE://50uA Current inject type input.
                    InputType = "SE None";
                    break;
                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_1M://1mOHm pull down resistor.
                    // The 100 kΩ source and the 1 MΩ pull-down form a divider: 1e6/1.1e6 ≈ 0.909,
                    // so 5 V gives about 4.55 V.
                    input_transform = 1000000 / (series_resistance + 1000000);
                    InputType = "SE 1M";
                    break;
                case eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K://100K pull down resistor.
                    // Equal resistances halve the input, so 5 V gives 2.5 V.
                    input_transform = 100000 / (series_resistance + 100000);
                    InputType = "SE 100K";
                    break;

                case eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT://Shorted
                    // A shorted input is expected to read 0 V. Differential and no-termination
                    // setups keep a transform of 1.0, which gives 5 V.
                    input_transform = 0.0;
                    InputType = "Shorted";
                    break;
            }

            int max_input_setup = max_inputs;
            // Every channel is disconnected first, so only the channel under test carries the
            // setup.
            for (int i = 0; i < max_input_setup; i++)
            {
                SetupAnalogInputs(i, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
            }

            double expected_Volts_at_module = expectedVoltage * input_transform;
            int retry_count = 10;
            bool is_passed = false;

            for (int i = 0; i < max_input_setup; i++)
            {
                //Setup each input
                SetupAnalogInputs(i, input);

                //Get the Average reading from the module.
                float averageReading = ReadAnalog(i, retry_count);

                // The tolerance is ±0.25 V. For SE 1M, a reading between about 4.30 V and 4.80 V
                // passes.
                if (Math.Abs(averageReading - expected_Volts_at_module) > tolerance)//Check for tolerance
                {
                    m_LogFile.WriteLine(String.Format("{0,-20}, Input={1,3}Vdc Reading={2,3}Vdc Expected={3,3}Vdc Channel={4}",
                        "Failed, " + InputType, expectedVoltage.ToString("F2"),
                        averageReading.ToString("F2"), expected_Volts_at_module.ToString("F2"), i + 1));
                    // In debug mode the failure is remembered in is_passed and the loop goes on,
                    // leaving that channel in the tested setup. Otherwise the first failure
                    // throws.
                    if (bDebug == true)
                    {
                        is_passed = true;
                    }
                    else
                    {
                        throw new CIOTestEx("Failed, " + InputType);
                    }
                }
                else
                {
                    SetupAnalogInputs(i, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
                }
            }

            // is_passed being true means at least one channel failed while in debug mode.
            if (is_passed == true)
            {
                throw new CIOTestEx("Failed, " + InputType);
            }

            // The Reading field of this line shows expected_Volts_at_module together with the ±
            // tolerance.
            string strResult = String.Format("{0,-20}, Input={1,3}Vdc Reading={2,3}Vdc ±{3,3}Vdc",
                "Passed, " + InputType, expectedVoltage.ToString("F2"),
                            expected_Volts_at_module.ToString("F2"), tolerance.ToString("F2"));

            m_LogFile.WriteLine(strResult);
        }

        /// <summary>
        /// Configures every channel (and its charge pod on AM2) before checking any of them. Each
        /// channel must then read fExpectedVolts within 0.1 V, and the first bad channel throws
        /// with its 1-based number.
        /// </summary>
        private void RunConnectionTest(bool bEnableCPod, eINPUT_SETUP_TYPE input, float fExpectedVolts)
        {
            for (int i = 0; i < max_inputs; i++)
            {
                if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                {
                    ConnectChargePodChannels(i, bEnableCPod);
                }
                SetupAnalogInputs(i, input);
            }

            for (int i = 0; i < max_inputs; i++)
            {
                if (CheckAnalog(i, 10, fExpectedVolts, 0.1f) == false)
                {
                    throw new CIOTestEx("Failed, " + m_strTestName + ", Channel " + (i + 1));
                }
            }

            m_LogFile.WriteLine("Passed, " + m_strTestName);
        }
    }
}
