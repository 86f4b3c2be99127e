/*
 * Debug run that drives the source at 1.0 V and rewrites the calibration coefficients for
 * measuring range 5 from their read-back values. It then connects each of 12 channels at that
 * range and takes two sets of ADC samples per channel. DoWork advances one stage per call: open
 * the log, run TestAMOffsetRange, close the log. Complete resets the step and percent. The
 * ProductionTest passed to the constructor does the calibration and ADC work, while the base-class
 * members handle the source and the input setup.
 */
namespace QuadaLio.IOTest
{
    using ProductionTestControlsLib;
    using System;
    using System.Linq;

    /// <summary>
    /// Debug test of the analog measuring range offsets
    /// </summary>
    class ClsDebug : CIOTest
    {
        /// <summary>
        /// Set once in the constructor and used by every calibration and ADC call below, so it must
        /// be non-null before step 1 runs.
        /// </summary>
        public ProductionTest m_PTest;
        /// <summary>
        /// Constructor for ClsDebug
        /// </summary>
        /// <param name="ctrl">PhoenixTestControl from form</param>
        /// <param name="vsource">IVoltageSource instance</param>
        /// <param name="phx">IDeviceInterface instance</param>
        /// <param name="form">ProductionTestForm instance</param>
        public ClsDebug( PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form, ProductionTest ptest)
            : base(vsource, phx, ctrl, form)
        {
            ctrl.SetCallback(DoWork, Complete);
            m_strLogBaseFileName = "debug";
            m_PTest = ptest;
        }
        /// <summary>
        /// DoWork from PhoenixTestControl
        /// </summary>
        /// <param name="strStatus">Returned status</param>
        public override int DoWork(ref string strStatus)
        {
            try
            {
                // Percent goes to 50, then 90 after the offset test, then 100.
                switch (m_iStep)
                {
                    case 0:
                        OpenLogFile("Result, Test        , Comments");
                        m_iStep++;
                        m_iPercentDone += 50;
                        strStatus = "Starting...";
                        break;
                    case 1:
                        // The step advances before the test runs, so if TestAMOffsetRange throws,
                        // the step is already 2 until Complete resets it.
                        m_iStep++;
                        TestAMOffsetRange();
                        m_iPercentDone = 90;
                        break;
                    default:
                        strStatus = "Passed";
                        m_iPercentDone = 100;
                        m_LogFile.Close();
                        break;
                }
            }
            catch (CIOTestEx ctest_ex)
            {
                strStatus = ctest_ex.Message;
                if (m_LogFile != null)
                {
                    m_LogFile.Close();
                }
                return (0);
            }
            catch (Exception ex)
            {
                strStatus = "Unexpected Exception";
                if (m_LogFile != null)
                {
                    m_LogFile.WriteLine(ex.Message);
                    m_LogFile.Close();
                }
                return (0);
            }

            return (m_iPercentDone);
        }
        /// <summary>
        /// Complete Phoenix Test Control
        /// </summary>
        /// <param name="iStatus">Test Status</param>
        public override void Complete(int iStatus)
        {
            m_iStep = 0;
            m_iPercentDone = 0;
        }

        #region Private Functions
        /// <summary>
        /// Read back and rewrite the calibration coefficients of each channel
        /// </summary>
        /// <param name="iRange">Measuring range</param>
        private void WriteCoefficents (int iRange)
        {
            // Coefficients are written back only for channels whose read succeeds. A failed read
            // leaves that channel untouched and does not stop the loop.
            for (int chan = 0; chan < 12; chan++)
            {
                float gain, offset;
                if (m_PTest.ReadCalibrationCoefficients(chan, iRange, out gain, out offset) == true)
                {
                    m_PTest.WriteCalibrationCoefficients(chan, iRange, gain, offset);
                }
            }
        }

        /// <summary>
        /// Test Routine
        /// </summary>
        private void TestAMOffsetRange ()
 
        {
            double[] fValues = new double[12];
            // The same range is used both for the coefficient rewrite and for connecting each
            // channel.
            int MeasuringRange = 5;

            m_VoltageSource.SetCalibratorOperational();
            m_VoltageSource.SetDCVoltage(1.0, 1000);

    

            try
            {
                m_PTest.SetFalconOptions(1, ProductionTest.eFilterType.FILTER_NONE);
                // The coefficient rewrite and the sampling only happen when PrepareForCalibration
                // returns true; the finally block runs either way.
                if (m_PTest.PrepareForCalibration(false) == true)
                {
                    WriteCoefficents(MeasuringRange);

                    for (int chan = 0; chan < 12; chan++)
                    {
                        if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
                        {
                            ConnectChargePodChannels(chan, true);
                        }
                        SetupAnalogInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K);


                        if (m_PTest.SetMeasuringRangeAndConnectChannel(MeasuringRange, chan))
                        {
                            // Takes two sample reads per channel into the same 12-element array,
                            // each overwriting fValues. The 10 ms pause follows only a successful
                            // read.
                            for (int samples = 0; samples < 2; samples++)
                            {
                                if (m_PTest.ReadADCSamples(ref fValues))
                                {

                                    System.Threading.Thread.Sleep(10);


                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Cleanup runs whether or not preparation succeeded, and also when an exception
                // escapes, so the ADC is disconnected and the source is at 0 V in standby afterwards.
                m_PTest.DisconnectAllADCChannelsFromFrontEnd();
                m_PTest.StopCalibration();
                m_VoltageSource.SetDCVoltage(0.0, 1000);
                m_VoltageSource.SetCalibratorStandby();
            }
            
        }


        #endregion
    }
}
