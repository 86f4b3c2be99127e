/*
 * Runs a stepped production test of the analog input filters. For each filter and channel it finds
 * the frequency at which a 5 V AC calibrator signal drops to the cutoff threshold. The test
 * control calls DoWork repeatedly: m_iStep selects the phase and m_iChannel the channel, so each
 * call tests one channel and returns the percent done, or 0 once a failure has been caught.
 * Complete resets the step and progress, so the next run starts again at step 0, which picks the
 * filter table for the connection type. RunFilterTest does the frequency sweep and logs one result
 * row per channel under the section header that WriteTestStart writes.
 */
namespace QuadaLio.IOTest
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using QuadaLio;

    //**************************************************************
    /// <summary>
    /// Represents the System Analog Filter test class
    /// </summary>
    public class CTestAnalogFilters : CIOTest
    {
        /// <summary>
        /// Production test
        /// </summary>
        public ProductionTest m_PTest;

        //constant filter tolerance.
        private const int const_filter_tol_per = 10;
        /// <summary>
        /// Constant no filter tolerance in db
        /// </summary>
        private const double const_no_filter_tol_db = -0.5;

        /// <summary>
        /// Channel to be tested on the next DoWork call. It is reset to 0 at the start of each
        /// filter phase and advanced after each RunFilterTest call.
        /// </summary>
        private int m_iChannel;
        /// <summary>
        /// Set when any channel fails. DoWork checks it only after a phase has covered every
        /// channel and then throws, so later filters are not run. Only step 0 clears it.
        /// </summary>
        private bool m_Failed;
        /// <summary>
        /// Tolerance text shown in each section header, built once in step 1.
        /// </summary>
        private string m_strTol;
        /// <summary>
        /// Number of channels swept per filter: 4 for a Falcon connection, otherwise 12, chosen in
        /// step 0. It is also passed to every ReadADCSamples call.
        /// </summary>
        private int max_inputs = 12;

        /// <summary>
        /// Filter info structure
        /// </summary>
        public class CFilterInfo
        {
            //! Name of filter
            public string Name;
            //! Type of the filter
            public ProductionTest.eFilterType Filter;
            //! Cutoff frequency of the filter test.
            public double Cutoff;
        }

        //! Information about filters.
        private CFilterInfo[] m_Filters = new CFilterInfo[4];

        /// <summary>
        /// Test constructor
        /// </summary>
        /// <param name="ctrl">controls lib</param>
        /// <param name="vsource">satec calibrator</param>
        /// <param name="phx">system</param>
        /// <param name="form">prod test form</param>
        /// <param name="ptest">production test</param>
        public CTestAnalogFilters(ProductionTestControlsLib.PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form, ProductionTest ptest)
            : base(vsource, phx, ctrl, form)
        {
            // Registers DoWork as the step function and Complete as the completion handler with
            // the test control.
            ctrl.SetCallback(DoWork, new ProductionTestControlsLib.PhoenixTestControl.CompletionCallback(this.Complete));
            this.m_strLogBaseFileName = "analog-filters";

            this.m_PTest = ptest;

            // The entries are created empty here. Names, filter types and cutoff frequencies are
            // filled in by step 0 of DoWork according to the connection type.
            this.m_Filters[0] = new CFilterInfo();
            this.m_Filters[1] = new CFilterInfo();
            this.m_Filters[2] = new CFilterInfo();
            this.m_Filters[3] = new CFilterInfo();
        }

        /// <summary>
        /// Prints the test start information to the log screen.
        /// </summary>
        private void WriteTestStart()
        {
            this.m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
            this.m_LogFile.WriteLine(this.m_strTestName + " Test [ " + this.m_strTol + " ]");
            this.m_LogFile.WriteLine("Results,Ch,-3db Freq(Khz),Comments");
        }

        //! Doing work.
        public override int DoWork(ref string strStatus)
        {
            //! Readings.
            List<float> Readings = new List<float>();

            try
            {
                // Each case is one stage. The sweeping stages stay on the same step until
                // m_iChannel reaches max_inputs, testing one channel per call.
                switch (this.m_iStep)
                {
                    case 0: //! Opening log file.
                        OpenLogFile("");
                        this.m_strTestName = "";
                        strStatus = "Starting...";
                        this.m_iPercentDone = 01;
                        m_iStep++;
                        m_Failed = false;

                        // Falcon uses a different cutoff for each filter type (for example 15 kHz
                        // where the other table has 13 kHz) and has only 4 inputs.
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                        {
                            max_inputs = 4;
                            m_Filters[0].Name = "No Filter";
                            m_Filters[0].Filter = ProductionTest.eFilterType.FILTER_NONE;
                            m_Filters[0].Cutoff = 250000.0;
                            m_Filters[1].Name = "15Khz Filter";
                            m_Filters[1].Filter = ProductionTest.eFilterType.FILTER_12D5KHZ;
                            m_Filters[1].Cutoff = 15000.0;
                            m_Filters[2].Name = "25.0KHz Filter";
                            m_Filters[2].Filter = ProductionTest.eFilterType.FILTER_25KHZ;
                            m_Filters[2].Cutoff = 25000.0;
                            m_Filters[3].Name = "56.0KHz Filter";
                            m_Filters[3].Filter = ProductionTest.eFilterType.FILTER_50KHZ;
                            m_Filters[3].Cutoff = 56000.0;
                        }
                        else
                        {
                            max_inputs = 12;
                            m_Filters[0].Name = "No Filter";
                            m_Filters[0].Filter = ProductionTest.eFilterType.FILTER_NONE;
                            m_Filters[0].Cutoff = 165000.0;
                            m_Filters[1].Name = "13Khz Filter";
                            m_Filters[1].Filter = ProductionTest.eFilterType.FILTER_12D5KHZ;
                            m_Filters[1].Cutoff = 13000.0;
                            m_Filters[2].Name = "22.9KHz Filter";
                            m_Filters[2].Filter = ProductionTest.eFilterType.FILTER_25KHZ;
                            m_Filters[2].Cutoff = 22900.0;
                            m_Filters[3].Name = "49.2KHz Filter";
                            m_Filters[3].Filter = ProductionTest.eFilterType.FILTER_50KHZ;
                            m_Filters[3].Cutoff = 49200.0;
                        }

                        break;
                    case 1: //! Setting up filter for analog test.
                        // Starts with no filter and the calibrator giving 5 V AC, then disconnects
                        // every channel so that each RunFilterTest call sets up only its own
                        // channel.
                        m_PTest.SetFalconOptions(1, ProductionTest.eFilterType.FILTER_NONE);
                        m_VoltageSource.SetCalibratorOperational();
                        m_VoltageSource.SetACVoltage(5.0, 1000);

                        for (int i = 0; i < max_inputs; i++)
                        {
                            // On AM2 the charge pod channel is connected as well, for every input.
                            if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                            {
                                ConnectChargePodChannels(i, true);
                            }
                            SetupAnalogInputs(i, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);
                        }

                        // Only AM2 runs the unfiltered phase. Other connections increment the step
                        // here and again below, going from step 1 straight to step 3, which tests
                        // m_Filters[1].
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                        {
                            this.m_strTestName = this.m_Filters[0].Name;
                        }
                        else
                        {
                            this.m_strTestName = this.m_Filters[1].Name;
                            this.m_iStep++;
                        }


                        // With const_filter_tol_per at 10 this gives "Tolerance = ±10% Error".
                        this.m_strTol = String.Format("Tolerance = ±{0}% Error", const_filter_tol_per);

                        WriteTestStart();
                        this.m_iChannel = 0;
                        m_iStep++;

                        break;

                    case 2: //! Test no input
                        // Tests the current channel and then advances the index. A failure is only
                        // recorded, so the remaining channels are still measured and logged before
                        // the phase fails. Progress rises by 2 per channel.
                        if (!RunFilterTest(0, this.m_iChannel++)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + 2;

                        // After the last channel, a recorded failure aborts the run. Otherwise the
                        // next filter's header is written and the channel index restarts at 0.
                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }

                            this.m_strTestName = this.m_Filters[1].Name;

                            WriteTestStart();
                            this.m_iChannel = 0;
                            m_iStep++;
                        }
                        break;
                    case 3: //! Analog In filter 1
                        // Same per-channel pattern as step 2, using m_Filters[1].
                        if (!RunFilterTest(1, this.m_iChannel++)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + 2;

                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }

                            this.m_strTestName = this.m_Filters[2].Name;

                            WriteTestStart();
                            this.m_iChannel = 0;
                            m_iStep++;
                        }
                        break;

                    case 4: //! Analog In filter 2
                        // Same pattern again, using m_Filters[2].
                        if (!RunFilterTest(2, this.m_iChannel++)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + 2;

                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }

                            this.m_strTestName = this.m_Filters[3].Name;

                            WriteTestStart();
                            this.m_iChannel = 0;
                            m_iStep++;
                        }
                        break;
                    case 5: //! Analog In filter 3
                        // Last filter phase. Clearing the test name stops the per-channel status
                        // text, and the next call lands in the default case.
                        if (!RunFilterTest(3, this.m_iChannel++)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + 2;

                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }

                            this.m_strTestName = "";
                            this.m_iChannel = 0;
                            m_iStep++;
                        }
                        break;

                    // Reached after the last phase: it reports success, returns 100 and puts the
                    // calibrator in standby.
                    default:
                        strStatus = "Passed";
                        this.m_iPercentDone = 100;

                        m_VoltageSource.SetCalibratorStandby();
                        this.m_LogFile.Close();
                        break;
                }

                // m_iChannel has already been advanced, so the status names the channel that the
                // next call will test.
                if (this.m_strTestName.Length > 0)
                {
                    strStatus = String.Format("Running {0} Channel={1}", this.m_strTestName, (m_iChannel + 1).ToString());
                }
            }
            catch (CIOTestEx ex)
            {
                // Failures reach this handler either from the end-of-phase checks or from
                // RunFilterTest. RunFilterTest throws without disconnecting the channel or
                // stopping calibration, which is why both are done here.
                strStatus = ex.Message;
                if (this.m_LogFile != null) this.m_LogFile.Close();

                // Ends calibration mode on the device and puts the calibrator in standby after any
                // failure so neither is left in that state.
                m_PTest.StopCalibration();
                m_VoltageSource.SetCalibratorStandby();

                return (0);
            }
            catch (Exception ex)
            {
                strStatus = "Unexpected Exception";
                if (this.m_LogFile != null)
                {
                    this.m_LogFile.WriteLine(ex.Message);
                    this.m_LogFile.Close();
                }

                m_PTest.StopCalibration();
                m_VoltageSource.SetCalibratorStandby();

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
            // Resetting to step 0 makes the next run reopen the log and reload the filter table.
            this.m_iStep = 0;
            this.m_iPercentDone = 0;
        }

        /// <summary>
        /// Starts the filter portion of the test.
        /// </summary>
        /// <returns>false when failed</returns>
        private bool RunFilterTest(int iFilterIdx, int channel, bool bDebug = false)
        {
            // Cutoff frequency = 1/sqrt(2) * Amplitude
            double normalized_gain = 1.0 / (2.0 * Math.Sqrt(2));
            // 5 V times normalized_gain (about 0.354) gives about 1.768.
            double Expected_Volts = 5.0 * normalized_gain;         //+- 10%
            int tolerance_percent = const_filter_tol_per;
            bool passed = false;
            double Cutoff_Frequency = m_Filters[iFilterIdx].Cutoff;

            // First measure the voltage with the frequency signal set to 0.
            m_VoltageSource.SetFrequency(0, const_filter_tol_per);
            // Selects this filter and enters calibration mode before measuring. StopCalibration at
            // the end of a successful sweep leaves that mode.
            this.m_PTest.SetFalconOptions(1, this.m_Filters[iFilterIdx].Filter);
            this.m_PTest.PrepareForCalibration(false);
            this.m_PTest.SetMeasuringRange(tolerance_percent, channel);

            // Calculate the expected Vrms
            double rms_voltage = 1.0 / Math.Sqrt(2);

            // With the input shorted, the 0 Hz mean, peak-to-peak and standard deviation (in mV)
            // are taken. They go only into the text appended to this channel's result row.
            SetupAnalogInputs(channel, eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT);
            Thread.Sleep(const_filter_tol_per); // Give the AD Converter some time to update once it has been sampled

            CALIBRATE_READ_RESPONSE res;
            this.m_PTest.ReadADCSamples(out res, max_inputs);

            double actual_voltage = (res.Voltages[channel] * 1000.0);
            // Peak-to-peak is max minus min, multiplied by 1000 to give mV.
            double volatage_variance = (res.MaxVolts[channel] - res.MinVolts[channel]) * 1000.0;
            double volatage_std_dev = res.StdVolts[channel] * 1000.0;

            string reading = String.Format("@ 0Hz in mVdc Vavg={0,5} Vpk-pk={1,5} σ={2,4}",
                actual_voltage.ToString("F1"), volatage_variance.ToString("F1"), volatage_std_dev.ToString("F1"));

            // Switches the channel to single-ended so the calibrator signal reaches it for the
            // sweep.
            SetupAnalogInputs(channel, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_NONE);
            Thread.Sleep(const_filter_tol_per); // Give the AD Converter some time to update once it has been sampled

            // initialise variables
            double volts_at_CoF = Expected_Volts * rms_voltage;    // rms volt that would be measured by AD converter at Cutoff Frequency
            // The threshold is 1.768 × 0.7071 ≈ 1.25. The sweep starts at 85% of the nominal
            // cutoff and must stay inside 60%–140% of it, so for 25 kHz it starts at 21.25 kHz
            // within 15–35 kHz.
            double initial_guess = Cutoff_Frequency * 0.85;      // Initial starting point
            double increment_Greater = 1000.0;
            // The fine step is −1% of the cutoff (−250 Hz for 25 kHz). Once the coarse upward
            // sweep overshoots, the search walks back down in these steps.
            double increment_Lower = Cutoff_Frequency / -100.0;      // much finer increment to refine the frequency once local cutoff frequency is found. 
            double max_guess = Cutoff_Frequency * 1.4;
            double min_guess = Cutoff_Frequency * 0.6;
            bool got_to_CutOff_Frequ = false;

            // Two-phase search. It first climbs in 1 kHz steps until the reading falls below the
            // threshold, then steps down finely until the reading is back at or above it. Example
            // for 25 kHz: 21.25, 22.25 … kHz; if 26.25 kHz reads low and 26.0 kHz reads high, the
            // result is +4%. Leaving the band ends the loop with no result.
            for (double frequency = initial_guess; frequency < max_guess && frequency > min_guess; frequency = frequency + increment_Greater)
            {
                //Set the frequency of the Satec calibrator
                this.m_VoltageSource.SetFrequency(frequency, const_filter_tol_per);

                CALIBRATE_READ_RESPONSE read_res;
                // A failed read skips the checks, but the frequency still advances.
                if (this.m_PTest.ReadADCSamples(out read_res, max_inputs))
                {
                    double rms_voltage_now = read_res.RmsVolts[channel];

                    // test here or else can get stuck in an infinite loop when ain channel doesn't read any volatage (failed channel)
                    if (rms_voltage_now < 1.0)
                    {
                        throw new CIOTestEx(String.Format("Failed,{0}, ,Low Voltage={1}", (channel + 1), rms_voltage_now.ToString("F3")));
                    }

                    // Exact equality holds only after the branch below has copied increment_Lower
                    // into increment_Greater, so this marks the fine, downward phase.
                    if (increment_Greater == increment_Lower) // this would be the final reading in the range 
                    {
                        if (rms_voltage_now >= volts_at_CoF)
                        {
                            got_to_CutOff_Frequ = true;

                            // calcualte the error percentage in Hz - i.e. 25Khz +1Khz is an error of 4%
                            double tol = ((frequency - (double)Cutoff_Frequency) / (double)Cutoff_Frequency) * 100.0;

                            string PassFailStr = "Failed";
                            // Passes only when the found frequency is strictly within ±10% of the
                            // nominal cutoff.
                            if (Math.Abs(tol) < const_filter_tol_per)
                            {
                                PassFailStr = "Passed";
                                passed = true;
                            }

                            //! Results are True only if within tolerance
                            m_LogFile.WriteLine("{0}, {1,-2}, {2,3}, Tol={3,4}% Vpk-pk={4} {5})",
                                PassFailStr, (channel + 1).ToString(), (frequency / 1000.0).ToString("F1"), tol.ToString("F1"),
                                    (rms_voltage_now / normalized_gain).ToString("F2"), reading);
                            // Flushes so the row is written even if a later channel throws.
                            m_LogFile.Flush();

                            break;
                        }
                    }
                    else if (rms_voltage_now < volts_at_CoF)        //change to smaller increment
                    {
                        increment_Greater = increment_Lower;
                    }
                }
            }

            // If no crossing was found inside the band, the run fails at once.
            if (got_to_CutOff_Frequ == false)
            {
                throw new CIOTestEx(String.Format("Failed,{0}, ,Signal not Attenuating", (channel + 1)));
            }

            // Reached only when a crossing was found. The channel is disconnected and calibration
            // mode ended before the next channel.
            SetupAnalogInputs(channel, eINPUT_SETUP_TYPE.INPUT_SETUP_DISCONNECT);

            m_PTest.StopCalibration();

            return passed;
        }
    }
}
