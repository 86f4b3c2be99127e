/*
 * Runs a stepped production test of analog input noise with each channel's input shorted. It
 * measures first with no filter, then with the 50 kHz filter type selected on module 1. The test
 * control calls DoWork repeatedly: m_iStep picks the phase and m_iChannel the channel, so each
 * call measures one channel through RunNoiseTest and returns progress, or 0 after a failure. A
 * failing channel is logged and recorded in m_Failed, and the phase throws once all its channels
 * are done. Complete resets the step and progress for the next run.
 */
namespace QuadaLio.IOTest
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using QuadaLio;


    //**************************************************************
    /// <summary>
    /// Represents the System Analog Noise test class
    /// </summary>
    public class ClsAnalogNoise : CIOTest
    {
        /// <summary>
        /// Production test
        /// </summary>
        public ProductionTest m_PTest;

        //constant channel tolerance in mV
        private const double const_pkpk_tol = 10.0;
        //! Constant stdev tolerance in mV
        private const double const_stdev_tol = 1.0;

        /// <summary>
        /// Next channel to measure; reset to 0 at the start of each phase.
        /// </summary>
        private int m_iChannel;
        /// <summary>
        /// Sticky failure flag, checked at the end of each phase and cleared only in step 0.
        /// </summary>
        private bool m_Failed;
        /// <summary>
        /// Tolerance text for the header, built in step 1.
        /// </summary>
        private string m_strTol;
        /// <summary>
        /// 4 for Falcon, otherwise 12. It is also the channel count passed to ReadADCSamples.
        /// </summary>
        private int max_inputs = 12;

        /// <summary>
        /// Module number passed to SetFalconOptions and shown in the Falcon header. Step 0 sets it
        /// to 1.
        /// </summary>
        private int module = 1;
        /// <summary>
        /// Progress added per channel. Step 0 sets 4 for 12 channels or 8 for 4 channels, so the
        /// two phases add 96 or 64 on top of the starting 2.
        /// </summary>
        private int inc = 3;
        /// <summary>
        /// Test constructor
        /// </summary>
        /// <param name="ctrl">controls lib</param>
        /// <param name="vsource">satec calibrator</param>
        /// <param name="phx">system</param>
        /// <param name="form">prod test form</param>
        /// <param name="ptest">production test</param>
        public ClsAnalogNoise(ProductionTestControlsLib.PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form, ProductionTest ptest)
            : base(vsource, phx, ctrl, form)
        {
            ctrl.SetCallback(DoWork, new ProductionTestControlsLib.PhoenixTestControl.CompletionCallback(this.Complete));
            this.m_strLogBaseFileName = "analog-noise";

            this.m_PTest = ptest;
        }


        /// <summary>
        /// Prints the test start information to the log screen.
        /// </summary>
        private void WriteTestStart()
        {
            // Only the Falcon header includes the module number.
            if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
            {
                m_LogFile.WriteLine(string.Format("Noise Test @ 1V Range VI = {0} [ " + m_strTol + " ]", module));
            }
            else
            {
                m_LogFile.WriteLine("Noise Test @ 1V Range [ " + m_strTol + " ]");
            }
            this.m_LogFile.WriteLine("--------------------------------------------------------------------------------------------------------------");
            this.m_LogFile.WriteLine("Results,Test,Ch,mVpp,StdDev,mVMax,mVMin,mVRms,mVAvg");
        }

        //! Doing work.
        public override int DoWork(ref string strStatus)
        {
            //! Readings.
            List<float> Readings = new List<float>();

            try
            {
                switch (this.m_iStep)
                {
                    case 0: //! Opening log file.
                        OpenLogFile("");
                        this.m_strTestName = "";
                        strStatus = "Starting...";
                        this.m_iPercentDone = 01;
                        m_iStep++;
                        m_Failed = false;
                        // Resetting these here means a rerun starts from the defaults, whatever
                        // the previous connection type was.
                        max_inputs = 12;
                        inc = 4;
                        module = 1;

                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_FALCON)
                        {
                            max_inputs = 4;
                            inc = 8;
                        }

                        break;

                    case 1: //! Setting up filter for analog test.
                        // No filter for the first phase. The header is written once here and
                        // covers both phases; their rows are told apart by the test-name column.
                        this.m_PTest.SetFalconOptions(module, ProductionTest.eFilterType.FILTER_NONE);
                        m_iPercentDone = 02;


                        this.m_strTestName = "Shorted & No Filter";
                        this.m_strTol = String.Format("Tolerance = ±{0} mVpp ±{1} StdDev", const_pkpk_tol, const_stdev_tol);
                        WriteTestStart();
                        this.m_iChannel = 0;
                        m_iStep++;
                        break;

                    case 2: //! Doing no filter
                        // A failing channel is only recorded, so every channel is still measured
                        // and logged before the phase fails.
                        if (!RunNoiseTest(m_iChannel++, eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + inc;

                        // After the last channel, a recorded failure stops the run before the
                        // filter phase. Otherwise the 50 kHz filter type is selected for the next
                        // phase.
                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }

                            m_iChannel = 0;
                            this.m_strTestName = "Shorted & 50Khz Filter";
                            this.m_PTest.SetFalconOptions(module, ProductionTest.eFilterType.FILTER_50KHZ);
                            m_iStep++;
                        }

                        break;

                    case 3: //! Doing 50KHz
                        if (!RunNoiseTest(m_iChannel++, eINPUT_SETUP_TYPE.INPUT_SETUP_SHORT)) this.m_Failed = true;
                        m_iPercentDone = m_iPercentDone + inc;

                        if (m_iChannel >= max_inputs)
                        {
                            if (this.m_Failed)
                            {
                                throw new CIOTestEx("Failed " + this.m_strTestName + " Test");
                            }
                            // Clearing the name stops the per-channel status, and the next call
                            // reaches the default case.
                            this.m_strTestName = "";

                            this.m_iChannel = 0;
                            m_iStep++;
                        }
                        break;

                    // This test never switches the calibrator on, so nothing is put in standby
                    // here.
                    default:
                        strStatus = "Passed";
                        this.m_iPercentDone = 100;

                        this.m_LogFile.Close();
                        break;
                }

                if (this.m_strTestName.Length > 0)
                {
                    strStatus = String.Format("Running {0} Channel={1}", this.m_strTestName, (m_iChannel + 1).ToString());
                }
            }
            catch (CIOTestEx ex)
            {
                strStatus = ex.Message;
                if (this.m_LogFile != null) this.m_LogFile.Close();

                // RunNoiseTest ends calibration itself on a normal return; this call covers a
                // throw in the middle of a measurement.
                m_PTest.StopCalibration();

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
        /// Runs the test for each analog channel
        ///</summary>
        ///<param name="channel">int passed in to index the channel</param>
        ///<param name="input">input setup used for the channel</param>
        ///<returns>bool Pass or fail</returns>
        private bool RunNoiseTest(int channel, eINPUT_SETUP_TYPE input, bool bDebug = false)
        {
            // Range index 1, which the log header calls the 1V range.
            int range = 1;
            bool is_passed = true;

            m_PTest.PrepareForCalibration(false);
            SetupAnalogInputs(channel, input);
            this.m_PTest.SetMeasuringRangeAndConnectChannel(range, channel);

            // 250 ms to settle after switching the channel and range.
            Thread.Sleep(250);  // Give the AD Converter time to sample the new inputs

            CALIBRATE_READ_RESPONSE res;

            // Max and min start at opposite extremes so that the first read replaces both.
            double max_voltage = double.MinValue;
            double min_voltage = double.MaxValue;
            double sum_voltage = 0.0;
            double sum_rms_voltage = 0;
            double sum_std_dev = 0;

            // Five reads. Max and min are kept across all five, so peak-to-peak covers the whole
            // window, while mean, RMS and standard deviation are averaged. All values are scaled
            // to mV.
            for (int i = 0; i < 5; i++)
            {
                // gather ADC data
                this.m_PTest.ReadADCSamples(out res, max_inputs);

                max_voltage = System.Math.Max(max_voltage, res.MaxVolts[channel] * 1000.0);
                min_voltage = System.Math.Min(min_voltage, res.MinVolts[channel] * 1000.0);
                sum_voltage += res.Voltages[channel] * 1000.0;
                sum_rms_voltage += res.RmsVolts[channel] * 1000.0;
                sum_std_dev += res.StdVolts[channel] * 1000.0;
            }

            double diffVoltage = max_voltage - min_voltage;

            sum_voltage /= 5.0;
            sum_rms_voltage /= 5.0;
            sum_std_dev /= 5.0;

            string strResult = "Passed";
            // Fails when peak-to-peak exceeds 10 mV or the mean standard deviation exceeds 1 mV.
            // For example, max 3.2 and min −4.1 give 7.3 mVpp, which passes if σ ≤ 1.
            if ((System.Math.Abs(diffVoltage) > const_pkpk_tol) || (sum_std_dev > const_stdev_tol)) //! Check max noise.
            {
                strResult = "Failed";
                is_passed = false; 
            }

            //! Results are True only if within tolerance
            m_LogFile.WriteLine("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                strResult, m_strTestName, channel + 1, diffVoltage.ToString("F1"), sum_std_dev.ToString("F2"), max_voltage.ToString("F1"), min_voltage.ToString("F1"),
                sum_rms_voltage.ToString("F1"), sum_voltage.ToString("F1"));

            // Ends the calibration mode entered at the top of this method for each channel.
            m_PTest.StopCalibration();

            return is_passed;
        }

        //! Filter info structure.
        public class CFilterInfo
        {
            //! Name of filter.
            public string Name;
            //! Type of the filter.
            public ProductionTest.eFilterType Filter;
            //! Cutoff frequency of the filter test.
            public double Cutoff;
        }
    }
}
