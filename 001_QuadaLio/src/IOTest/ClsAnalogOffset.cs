namespace QuadaLio.IOTest
{
    using System;
    using System.Threading;
    using QuadaLio;

    /// <summary>
    /// Represents the Analog Offset Test class.
    /// </summary>
    internal class ClsAnalogOffset : CIOTest
    {
        public ProductionTest m_PTest;

        //! This is the saved information; null where a channel's offset was not saved.
        float?[] m_faSavedOffsets;
        /// <summary>
        /// Sizes both the saved offset array and the reading array passed to ReadADCSamples.
        /// </summary>
        const int m_max_chan = 12; //! only check the first 12 channels
        const int m_range = 5; //! Use the 200mV range
        private int m_chan;
        private bool m_bPassed;

        /// <summary>
        /// Analog offset test constructor.
        /// </summary>
        public ClsAnalogOffset(ProductionTestControlsLib.PhoenixTestControl ctrl, IVoltageSource vsource, IDeviceInterface phx, ProductionTestForm form, ProductionTest ptest)
            : base(vsource, phx, ctrl, form)
        {
            ctrl.SetCallback(DoWork, new ProductionTestControlsLib.PhoenixTestControl.CompletionCallback(this.Complete));
            this.m_strLogBaseFileName = "analog-offsets";

            this.m_PTest = ptest;

            this.m_faSavedOffsets = new float?[m_max_chan];
        }

        //! Doing work.
        public override int DoWork(ref string strStatus)
        {
            try
            {
                switch (this.m_iStep)
                {
                    case 0: //! Opening log file.
                        OpenLogFile("Result, Test        , Comments");
                        this.m_iStep++;
                        this.m_iPercentDone += 5;
                        this.m_chan = 0;
                        this.m_faSavedOffsets = new float?[m_max_chan];
                        // Cleared by any failing channel; the result is only checked after all
                        // channels are tested.
                        this.m_bPassed = true;

                        strStatus = "Starting...";
                        break;
                    case 1: //! Set calibrator operational
                        this.m_iStep++;

                        m_VoltageSource.SetCalibratorOperational();
                        // 4 V DC on the calibrator; each channel is expected to read below -1.5 V
                        // in the check below.
                        m_VoltageSource.SetDCVoltage(4.0, 1000);
                        m_PTest.SetFalconOptions(1, ProductionTest.eFilterType.FILTER_NONE);
                        // Offsets are saved and zeroed only when calibration mode is entered;
                        // otherwise nothing is saved and nothing is restored.
                        if (this.m_PTest.PrepareForCalibration(false))   //! not using adjustments (i.e. Slope and offset coefficients)
                        {
                            //! This will write the current calibration coefficients offsets.
                            WriteCoefficents(m_range);
                        }

                        m_iPercentDone += 5;

                        break;
                    default:
                        if (this.m_chan < m_max_chan)
                        {
                            TestAMOffsetRange(this.m_chan);
                            this.m_chan++;
                            // Twelve channels × 7 = 84 plus the two 5% steps; the final step sets
                            // 100.
                            m_iPercentDone += 7;
                        }
                        else//! Done whole test.
                        {
                            strStatus = "Passed";

                            // Passed is set first but replaced by the exception message on
                            // failure.
                            if (this.m_bPassed == false)
                            {
                                throw new CIOTestEx("Failed");
                            }

                            StopTest();
                            this.m_iPercentDone = 100;
                            this.m_LogFile.Close();
                        }
                        break;
                }
            }
            catch (CIOTestEx ex)
            {
                // Restores the saved offsets after a failure, as the final step does on success.
                StopTest();
                strStatus = ex.Message;
                if (this.m_LogFile != null)
                    this.m_LogFile.Close();
                return (0);
            }
            catch (Exception ex)
            {
                StopTest();
                strStatus = "Unexpected Exception";
                if (this.m_LogFile != null)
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

        /// <summary>
        /// Put the Hardware back and sets the calibrator to standby.
        /// </summary>
        private void StopTest()
        {
            // Channels are disconnected before the coefficients are rewritten.
            this.m_PTest.DisconnectAllADCChannelsFromFrontEnd();

            //! Restore the original offsets.
            RestoreCoefficents(m_range);
            this.m_PTest.StopCalibration();
            m_VoltageSource.SetDCVoltage(0.0, 1000);
            m_VoltageSource.SetCalibratorStandby();
        }

        ///<summary>
        ///Write coefficents and save value in private member data. Also set the offset to 0.
        ///</summary>
        private void WriteCoefficents(int iRange)
        {
            // Only channels whose coefficients read back are zeroed; others keep their offsets.
            for (int chan = 0; chan < m_max_chan; chan++)
            {
                float fSlope;
                float fOffset;
                if (this.m_PTest.ReadCalibrationCoefficients(chan, iRange, out fSlope, out fOffset) == true)
                {
                    //! Save the original offset.
                    this.m_faSavedOffsets[chan] = fOffset;

                    //! Set the offset to 0
                    fOffset = 0;
                    // The slope is written back unchanged so only the offset moves.
                    this.m_PTest.WriteCalibrationCoefficients(chan, iRange, fSlope, fOffset);
                }
            }
        }

        ///<summary>
        ///Write old coefficents to calibration data.
        ///</summary>
        private void RestoreCoefficents(int iRange)
        {
            for (int chan = 0; chan < m_max_chan; chan++)
            {
                float fSlope;
                float fOffset;
                // The read is needed to get the current slope, so only the offset changes on
                // restore. Channels whose offset was never saved are left as they are.
                if (this.m_faSavedOffsets[chan].HasValue && this.m_PTest.ReadCalibrationCoefficients(chan, iRange, out fSlope, out fOffset) == true)
                {
                    fOffset = this.m_faSavedOffsets[chan].Value;
                    this.m_PTest.WriteCalibrationCoefficients(chan, iRange, fSlope, fOffset);
                }
            }
        }

        ///<summary>
        ///Tests the range on one channel and checks for nagative readings.
        ///Writes output to a log file.
        ///</summary>
        private void TestAMOffsetRange(int chan)
        {
            double[] averageReading = new double[m_max_chan];
            if (m_ProdTestForm.m_eConnectionType == eConnectionType.CONNECTED_AM2)
            {
                ConnectChargePodChannels(chan, true);
            }

            // A 100 kΩ single-ended setup, as in the impedance test.
            SetupAnalogInputs(chan, eINPUT_SETUP_TYPE.INPUT_SETUP_SINGLE_ENDED_100K);

            //! Set the lines to the range being tested.
            if (this.m_PTest.SetMeasuringRangeAndConnectChannel(m_range, chan) == true)
            {
                // A short settle before the single averaged read.
                Thread.Sleep(10);
                if (this.m_PTest.ReadADCSamples(ref averageReading) == true)
                {
                    //! Since optical galvanic is good to 3KV's. Check for negitives of up to 1.5V.
                    string results = "Passed";
                    // A reading above -1.5 V, including any positive value, fails; readings at or
                    // below -1.5 V pass.
                    if (averageReading[chan] > -1.5)
                    {
                        this.m_bPassed = false;
                        results = "Failed";
                    }

                    string Str = String.Format("{0}, AIN {1,-2}, Input={2}Vdc",
                        results, chan + 1, averageReading[chan].ToString("F2"));
                    m_LogFile.WriteLine(Str);
                }
                else
                {
                    this.m_bPassed = false;
                    m_LogFile.WriteLine(String.Format("Failed, AIN {0,-2}, Read failed", chan + 1));
                }
            }
            else
            {
                this.m_bPassed = false;
                m_LogFile.WriteLine(String.Format("Failed, AIN {0,-2}, Range setup failed", chan + 1));
            }

            // Runs even when range setup or the read fails; that channel is logged as failed.
            this.m_PTest.DisconnectAllADCChannelsFromFrontEnd();
        }
    }
}
