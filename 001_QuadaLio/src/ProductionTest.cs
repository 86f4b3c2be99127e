/*
 * Drives the board's production test over one UDP device link. Each operation packs its arguments
 * into a little-endian request and sends it as a sub-command of a single socket command. Replies
 * go through one shared path, Send or Query to Execute to CheckReply to HasPayload, which records
 * every failure in the last-error fields and clears them on success. One of the two connect
 * methods opens the link and also fixes which board family IsConnected accepts. The calibration
 * voltage source is opened separately and is reached through a holder whose reference never
 * changes. Flash downloads and the DDR2 test are multi-step flows: several requests in a fixed
 * order, or one request followed by a stream of replies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// The production test: calibration, digital calibration, board identity, board tests and
    /// flash downloads, all sent to the board as UDP_PRODUCTION_TEST sub-commands over the one
    /// device link, plus the calibration voltage source.
    /// 
    /// Requests and replies are little-endian. A reply is valid when byte 0 is not 0 and the
    /// int32 result at offset 12 is 0; its payload starts at offset 16. A failed call returns
    /// false and leaves the reason in LastParseErrorCode / LastParseErrorMessage.
    /// </summary>
    public class ProductionTest : ICalibration, IDigitalCalibration, IBoardIdentity, IBoardTest, IFlashFile
    {
        #region Types
        /// <summary>
        /// Front-end filter of a Falcon or AM2 board, sent with CALIBRATE_FALCON_OPTIONS.
        /// </summary>
        public enum eFilterType
        {
            /// <summary>
            /// These values go over the wire as an int32 because SetFalconOptions casts the enum;
            /// Pack would reject the enum value itself.
            /// </summary>
            FILTER_NONE = 0,
            FILTER_12D5KHZ = 1,
            FILTER_25KHZ = 2,
            FILTER_50KHZ = 3,
        }

        /// <summary>
        /// The voltage source handed out to callers. It lives as long as the production test and
        /// forwards to the instrument currently open; with none open every call returns false.
        /// </summary>
        private class VoltageSourceHolder : IVoltageSource
        {
            /// <summary>
            /// Null while no instrument is open. Only ConnectCalibrationVoltageSource sets it,
            /// after a successful Open, and DisconnectCalibrationVoltageSource clears it.
            /// </summary>
            public IVoltageSource Instrument;

            public bool Open(int BoardId, byte PrimaryAddress)
            {
                // Each member reads Instrument into a local once, so the null test and the call
                // use the same reference even if the field is cleared in between.
                IVoltageSource Source = Instrument;
                return Source != null && Source.Open(BoardId, PrimaryAddress);
            }

            public void Close()
            {
                IVoltageSource Source = Instrument;
                if (Source != null)
                {
                    Source.Close();
                }
            }

            public bool SetCalibratorOperational()
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.SetCalibratorOperational();
            }

            public bool SetCalibratorStandby()
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.SetCalibratorStandby();
            }

            public bool SetDCVoltage(double Voltage, int AdditionalDelay = 1000)
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.SetDCVoltage(Voltage, AdditionalDelay);
            }

            public bool SetACVoltage(double Voltage, int AdditionalDelay = 1000)
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.SetACVoltage(Voltage, AdditionalDelay);
            }

            public bool SetFrequency(double Frequency, int AdditionalDelay = 10)
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.SetFrequency(Frequency, AdditionalDelay);
            }

            public bool WriteCommand(string strCommand, out string strResponse)
            {
                IVoltageSource Source = Instrument;
                if (Source == null)
                {
                    // An out parameter must be assigned before returning, so with no instrument
                    // the response is an empty string and the result is false.
                    strResponse = String.Empty;
                    return false;
                }
                return Source.WriteCommand(strCommand, out strResponse);
            }

            public bool WriteCommand(string strCommand)
            {
                IVoltageSource Source = Instrument;
                return Source != null && Source.WriteCommand(strCommand);
            }

            public string Name
            {
                get
                {
                    IVoltageSource Source = Instrument;
                    // Gives an empty string rather than null when nothing is open.
                    return (Source != null) ? Source.Name : String.Empty;
                }
            }
        }
        #endregion // Types

        #region Members
        /// <summary>
        /// Analog channels of the present calibration target: 12 on a Phoenix AM; the form sets
        /// 2, 4 or 12 for the Falcon and AM2 targets.
        /// </summary>
        public static int number_of_channels = 12;

        /// <summary>
        /// The FPGA registers the board tests can read; the list index is the register index.
        /// </summary>
        public static string[] FPGARegisterList = { "FPGA Revision", "Digital Inputs", "Aux Outputs" };

        /// <summary>
        /// All requests go out under this one socket command and the sub-command picks the
        /// operation. RunDDR2MemoryTest matches replies to its test by these two values at reply
        /// offsets 0 and 4.
        /// </summary>
        private const int PRODUCTION_TEST_COMMAND = (int)eSOCKET_COMMANDS.UDP_PRODUCTION_TEST;
        /// <summary>
        /// The header ends with the int32 board result at offset 12. Every Get* helper adds this
        /// offset, so the payload offsets passed to them count from the start of the payload.
        /// </summary>
        private const int REPLY_PAYLOAD_OFFSET = 16;
        /// <summary>
        /// Error code for failures that carry no board result: no reply, a reply too short for its
        /// payload, or a flash file that cannot be read.
        /// </summary>
        private const uint NO_REPLY = 0xFFFFFFFF;
        /// <summary>
        /// IsConnected compares this with the link's Family to tell a Phoenix AM from the other
        /// board families.
        /// </summary>
        private const uint PHOENIX_AM_FAMILY = 1;
        private const int FLASH_CHUNK_SIZE = 1000;              // SendCommandBufferMaxSize - 12 header - 12 fields
        /// <summary>
        /// The only explicit reply wait given to Execute, used for FLASH_WRITE_CODE. Every other
        /// request uses the overload without a timeout.
        /// </summary>
        private const int FLASH_WRITE_TIMEOUT_MS = 30000;
        /// <summary>
        /// Applies to each reply of the DDR2 stream on its own, not to the whole test, so a long
        /// test fails only if the board stays silent this long between two replies.
        /// </summary>
        private const int DDR2_REPLY_TIMEOUT_MS = 30000;
        private const int PING_TIMEOUT_MS = 1000;

        /// <summary>
        /// Receives progress lines, flash progress and extended error texts, and is the owner
        /// passed to the link and to the instruments.
        /// </summary>
        private ProductionTestForm MyParent;
        private ConfigurationSettings m_Settings;
        /// <summary>
        /// Created once in the constructor and never replaced, so a reference taken from
        /// TheConnectedDevice stays valid across reconnects.
        /// </summary>
        private UdpDeviceInterface m_Device;
        private VoltageSourceHolder m_VoltageSource;
        /// <summary>
        /// Set by the last connect call and read only by IsConnected.
        /// </summary>
        private bool m_bPhoenixMode;
        private uint m_uiLastParseErrorCode;
        /// <summary>
        /// Starts empty so LastParseErrorMessage never returns null before the first request.
        /// </summary>
        private string m_strLastParseErrorMessage = String.Empty;
        #endregion // Members

        public ProductionTest(ProductionTestForm form, ConfigurationSettings settings)
        {
            // No connection is made here; the link stays closed until a connect method is called,
            // and the holder starts with no instrument.
            MyParent = form;
            m_Settings = settings;
            m_Device = new UdpDeviceInterface(form);
            m_VoltageSource = new VoltageSourceHolder();
        }

        public void Close()
        {
            // The instrument is put in standby and closed before the board link is dropped. That
            // step does nothing when no instrument is open.
            DisconnectCalibrationVoltageSource();
            m_Device.Disconnect();
        }

        #region Properties
        public uint LastParseErrorCode
        {
            get
            {
                // 0 after the last checked reply succeeded and NO_REPLY for link, length or file
                // failures; otherwise it is the board's result code. A failed DDR2 error count
                // leaves 0 with a non-empty message, so test the message as well.
                return m_uiLastParseErrorCode;
            }
        }

        public string LastParseErrorMessage
        {
            get
            {
                return m_strLastParseErrorMessage;
            }
        }

        /// <summary>
        /// The one device link; the IOTests keep this reference, so it never changes.
        /// </summary>
        public IDeviceInterface TheConnectedDevice
        {
            get
            {
                return m_Device;
            }
        }

        /// <summary>
        /// The one voltage source; it forwards to the instrument opened on connect.
        /// </summary>
        public IVoltageSource VoltageSourceInterface
        {
            get
            {
                return m_VoltageSource;
            }
        }

        /// <summary>
        /// Quiet: the link's timeout reports and the extended error texts of board results are
        /// not shown (set while probing for the board family).
        /// </summary>
        public bool PhoenixDeviceQuiet
        {
            set
            {
                // ShowExtendedError reads the same flag from the link, so quiet also suppresses
                // the board's extended error texts.
                m_Device.Quiet = value;
            }
        }
        #endregion // Properties

        #region Connection
        public bool ConnectToPhoenixDevice(string ipAddress, int Port, int SendTimeOutMs, int RecieveTimeOutMs, bool bQuiet)
        {
            // Quiet is set before connecting, so a timeout during the connect itself is already
            // silenced. The Falcon connect leaves Quiet as it was.
            PhoenixDeviceQuiet = bQuiet;
            // The mode is stored before the connect, so IsConnected judges the family against this
            // call even if the connect fails.
            m_bPhoenixMode = true;
            return m_Device.Connect(ipAddress, Port, SendTimeOutMs, RecieveTimeOutMs);
        }

        public bool ConnectToFalconDevice(string ipAddress, int Port, int SendTimeOutMs, int RecieveTimeOutMs)
        {
            m_bPhoenixMode = false;
            return m_Device.Connect(ipAddress, Port, SendTimeOutMs, RecieveTimeOutMs);
        }

        /// <summary>
        /// True when the link is up and the board family fits the mode of the last connect:
        /// Phoenix AM for ConnectToPhoenixDevice, any other family for ConnectToFalconDevice.
        /// </summary>
        public bool IsConnected()
        {
            // A link that is up but answers with the other family counts as not connected.
            if (!m_Device.IsConnected)
            {
                return false;
            }
            // Examples: Phoenix mode with Family 1 gives true; Falcon mode with Family 1 gives
            // false; Falcon mode with Family 3 gives true.
            return m_bPhoenixMode ? (m_Device.Family == PHOENIX_AM_FAMILY) : (m_Device.Family != PHOENIX_AM_FAMILY);
        }

        public void DisconnectDevice()
        {
            m_Device.Disconnect();
        }

        /// <summary>
        /// Pings the address and puts the answer, or its absence, in the output. Returns false
        /// only when the request could not be sent.
        /// </summary>
        public bool PingPhoenixDevice(string ipAddress)
        {
            PingReply Reply;
            try
            {
                // The Ping is disposed right after Send; the PingReply it returned stays usable
                // after that.
                using (Ping Pinger = new Ping())
                {
                    Reply = Pinger.Send(ipAddress, PING_TIMEOUT_MS);
                }
            }
            catch (Exception)
            {
                // Send throws for an address it cannot use or a ping it cannot issue. This is the
                // only false return, and nothing is written to the output.
                return false;
            }

            // Any other status, such as TimedOut after PING_TIMEOUT_MS, is written as an error
            // line but the method still returns true.
            if (Reply.Status == IPStatus.Success)
            {
                MyParent.ReportProgressItem(String.Format("Reply from {0}: time={1}ms", ipAddress, Reply.RoundtripTime), String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
            }
            else
            {
                MyParent.ReportProgressItem(String.Format("No reply from {0}: {1}", ipAddress, Reply.Status), String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
            }
            return true;
        }

        /// <summary>
        /// Flushes the host's ARP cache, so that a rebooted board is resolved again. Returns
        /// whether the command ran and succeeded; with bReport the outcome goes to the output.
        /// </summary>
        public bool FlushARPCache(bool bReport)
        {
            bool bRetVal = false;
            ProcessStartInfo Info;
            // Unix covers Linux and similar systems and uses the ip tool. Every other platform
            // gets arp -d *.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Info = new ProcessStartInfo("ip", "neigh flush all");
            }
            else
            {
                Info = new ProcessStartInfo("arp", "-d *");
            }
            // UseShellExecute false starts the program directly, which CreateNoWindow needs in
            // order to keep a console window from appearing.
            Info.UseShellExecute = false;
            Info.CreateNoWindow = true;
            try
            {
                using (Process FlushProcess = Process.Start(Info))
                {
                    // Blocks the calling thread until the command exits, with no timeout. A
                    // non-zero exit code counts as not flushed.
                    FlushProcess.WaitForExit();
                    bRetVal = (FlushProcess.ExitCode == 0);
                }
            }
            catch (Exception)
            {
                // the command is missing or may not be run: not flushed
            }

            if (bReport)
            {
                if (bRetVal)
                {
                    MyParent.ReportProgressItem(String.Format("ARP cache flushed on {0} at {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL);
                }
                else
                {
                    // The failure line names the exact program and arguments that were tried.
                    MyParent.ReportProgressItem(String.Format("ARP cache flush ({0} {1}) failed on {2} at {3}", Info.FileName, Info.Arguments, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()), String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
                }
            }
            return bRetVal;
        }
        #endregion // Connection

        #region Voltage source
        /// <summary>
        /// Opens the instrument model chosen in the settings behind VoltageSourceInterface. If it
        /// does not open, the holder stays empty (the transport has reported why).
        /// </summary>
        public void ConnectCalibrationVoltageSource()
        {
            // Any instrument already open is closed first, so at most one is held, and a reconnect
            // after a settings change swaps models.
            DisconnectCalibrationVoltageSource();

            IVoltageSource Source;
            switch (m_Settings.VoltageSourceMakeAndModel)
            {
                case eVOLTAGE_SOURCE_MODEL.FLUKE5440BAF:
                    Source = new Fluke5440BAFDevice(MyParent, m_Settings.EthernetIPAddress_GPIB);
                    break;
                case eVOLTAGE_SOURCE_MODEL.ADR6161:
                    Source = new ADR6161Device(MyParent, m_Settings.EthernetIPAddress_GPIB);
                    break;
                // Any model value other than the two above, including an unknown one, falls back
                // to the HP3245ADevice driver.
                default:
                    Source = new HP3245ADevice(MyParent, m_Settings.EthernetIPAddress_GPIB);
                    break;
            }
            // The address is narrowed to a byte. The holder is filled only after Open succeeds, so
            // after a failed open every holder call keeps returning false.
            if (Source.Open(m_Settings.BoardId, (byte)m_Settings.VoltageSourceAddress))
            {
                m_VoltageSource.Instrument = Source;
            }
        }

        /// <summary>
        /// Puts the open instrument in standby and closes it.
        /// </summary>
        public void DisconnectCalibrationVoltageSource()
        {
            IVoltageSource Source = m_VoltageSource.Instrument;
            if (Source != null)
            {
                // The holder is cleared before standby and close, so callers going through
                // VoltageSourceInterface stop reaching this instrument while it shuts down.
                m_VoltageSource.Instrument = null;
                Source.SetCalibratorStandby();
                Source.Close();
            }
        }
        #endregion // Voltage source

        #region ICalibration
        public bool ReadCalibrationInfo(out CALIBRATION_INFO_DATA CalInfo)
        {
            // Shares its parser with ReadDigCalibrationInfo; only the sub-command differs, and
            // both expect the same 10-byte payload.
            return ReadCalibrationInfo(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_READ_DATE_PERF_BY, out CalInfo);
        }

        /// <summary>
        /// SetTheoreticalCoefficients loads the theoretical coefficients into the working set.
        /// </summary>
        public bool PrepareForCalibration(bool SetTheoreticalCoefficients)
        {
            // The bool is packed as an int32 0 or 1.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_PREPARE, SetTheoreticalCoefficients);
        }

        public bool ReadCalibrationCoefficients(int Channel, int FullScaleVoltage, out float Gain, out float Offset)
        {
            byte[] Reply;
            Gain = 0;
            Offset = 0;
            // Sends Channel, then FullScaleVoltage, as two int32s. SetMeasuringRange uses the
            // opposite order, FullScaleVoltage then Channel.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_READ_CALCOEFFS, 8, out Reply, Channel, FullScaleVoltage))
            {
                return false;
            }
            // Gain is read from payload bytes 0 to 3 and Offset from bytes 4 to 7, both as single
            // floats. On failure both stay 0.
            Gain = BitConverter.ToSingle(Reply, REPLY_PAYLOAD_OFFSET);
            Offset = BitConverter.ToSingle(Reply, REPLY_PAYLOAD_OFFSET + 4);
            return true;
        }

        public bool SetMeasuringRange(int FullScaleVoltage, int Channel)
        {
            // A third int32 of 0 only sets the range. SetMeasuringRangeAndConnectChannel sends 1
            // to connect the channel as well.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_SET_RANGE, FullScaleVoltage, Channel, 0);
        }

        public bool SetMeasuringRangeAndConnectChannel(int FullScaleVoltage, int Channel)
        {
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_SET_RANGE, FullScaleVoltage, Channel, 1);
        }

        /// <summary>
        /// Reads Samples.Length channels and copies their voltages into Samples (the array is
        /// kept).
        /// </summary>
        public bool ReadADCSamples(ref double[] Samples)
        {
            CALIBRATE_READ_RESPONSE Response;
            // Asks for as many channels as Samples holds, so an empty array requests 0 channels.
            if (!ReadADCSamples(out Response, Samples.Length))
            {
                return false;
            }
            // Copies only as many values as both sides have. Example: with 12 requested and 8
            // returned, Samples[8] to Samples[11] keep their old values.
            for (int i = 0; i < Math.Min(Samples.Length, Response.Voltages.Length); i++)
            {
                Samples[i] = Response.Voltages[i];
            }
            return true;
        }

        /// <summary>
        /// Reads chan_count channels; on false the arrays of response stay null.
        /// </summary>
        public bool ReadADCSamples(out CALIBRATE_READ_RESPONSE response, int chan_count)
        {
            byte[] Reply;
            response = new CALIBRATE_READ_RESPONSE();
            // Only the 4-byte count is required up front; the rest of the length is checked once
            // the count is known.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_READ_ADC_VALUES, 4, out Reply, chan_count))
            {
                return false;
            }
            uint Count = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            // Five float arrays of Count entries follow the count, so the payload must hold 4 +
            // 20*Count bytes. The long product keeps a huge count from wrapping round and passing
            // the check. Example: Count 12 needs 244 payload bytes, so a reply of at least 260.
            if (!HasPayload(Reply, 4 + 20L * Count))
            {
                return false;
            }
            int N = (int)Count;
            // The arrays lie back to back. With N of 12: voltages at payload 4, maxima at 52,
            // minima at 100, standard deviations at 148 and RMS values at 196.
            response.Voltages = GetFloats(Reply, 4, N);
            response.MaxVolts = GetFloats(Reply, 4 + 4 * N, N);
            response.MinVolts = GetFloats(Reply, 4 + 8 * N, N);
            response.StdVolts = GetFloats(Reply, 4 + 12 * N, N);
            response.RmsVolts = GetFloats(Reply, 4 + 16 * N, N);
            return true;
        }

        /// <summary>
        /// Writes the working coefficients, effective at once.
        /// </summary>
        public bool WriteCalibrationCoefficients(int Channel, int FullScaleVoltage, float Gain, float Offset)
        {
            // Packed as Channel and FullScaleVoltage as int32s, then gain and offset as floats: 16
            // bytes in all.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_WRITE_CALCOEFFS, Channel, FullScaleVoltage, Gain, Offset);
        }

        /// <summary>
        /// Commits the working coefficients of the flagged ranges (0 = 1 V ... 4 = 50 V) to the
        /// active set.
        /// </summary>
        public bool ApplyCalibrationCoefficients(int Channel, bool[] Ranges)
        {
            // Bit i of the mask stands for Ranges[i]. Example: {true, false, true} gives 1 | 4 =
            // 5, and an all-false array sends 0.
            uint Mask = 0;
            for (int i = 0; i < Ranges.Length; i++)
            {
                if (Ranges[i])
                {
                    Mask |= 1u << i;
                }
            }
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_APPLY_CALCOEFFS, Channel, Mask);
        }

        public bool WriteCalibrationSignoff(CALIBRATION_INFO_DATA CalInfo)
        {
            // A DATE of 6 bytes plus 4 initials bytes gives the same 10-byte layout that
            // ReadCalibrationInfo parses.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_WRITE_CALSIGNOFF, CalInfo.CalibrationDate, InitialsBytes(CalInfo.CalibratorInitials));
        }

        /// <summary>
        /// Persists the active coefficients, then reboots the board if asked.
        /// </summary>
        public bool UpdateCalibrationChanges(bool Reboot)
        {
            // The && short-circuits, so a failed persist never reboots. With Reboot true, the
            // result is that of the reboot request.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_UPDATE_CHANGES) && RebootIfAsked(Reboot);
        }

        public bool ConnectAllADCChannelsToFrontEnd()
        {
            // One int32 state is sent: 1 connects every channel, and 0, sent by the next method,
            // disconnects them.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_WRITE_ADC_FRONT_END_CONNECTION_STATE, 1);
        }

        public bool DisconnectAllADCChannelsFromFrontEnd()
        {
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_WRITE_ADC_FRONT_END_CONNECTION_STATE, 0);
        }

        public bool GetActiveCalibrationCoefficients(uint BoardNum, int Channel, out float[] SlopeCoeffs, out float[] OffsetCoeffs)
        {
            byte[] Reply;
            SlopeCoeffs = null;
            OffsetCoeffs = null;
            // Query requires only the 4-byte count; GetCoefficients then checks the coefficient
            // arrays. On any failure both outputs stay null.
            return Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.GET_ACTIVE_CALIBRATION_COEFFICENTS, 4, out Reply, BoardNum, Channel) &&
                   GetCoefficients(Reply, out SlopeCoeffs, out OffsetCoeffs);
        }

        public bool GetTheoreticalCalibrationCoefficients(out float[] SlopeCoeffs, out float[] OffsetCoeffs)
        {
            byte[] Reply;
            SlopeCoeffs = null;
            OffsetCoeffs = null;
            return Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.GET_THEORETICAL_CALIBRATION_COEFFICENTS, 4, out Reply) &&
                   GetCoefficients(Reply, out SlopeCoeffs, out OffsetCoeffs);
        }

        public bool StopCalibration()
        {
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_STOP);
        }
        #endregion // ICalibration

        #region IDigitalCalibration
        /// <summary>
        /// True when the main DSP, encoder DSP and FPGA revisions are at or above the minimums of
        /// the digital calibration; otherwise a message box over myForm says why.
        /// </summary>
        public bool CheckBoardRevisionCompatibility(Form myForm)
        {
            PHOENIX_REVISION MainRevision, EncoderRevision, FpgaRevision;
            // The three reads run in this order and stop at the first failure. One generic message
            // box then covers whichever read failed.
            if (!ReadMainDspRevision(out MainRevision) || !ReadEncoderDspRevision(out EncoderRevision) || !ReadFPGARevision(out FpgaRevision))
            {
                MessageBox.Show(myForm, "Unable to verify the board revisions for digital calibration.", "Revision Compatibility", MessageBoxButtons.OK);
                return false;
            }

            // Each mismatch line ends in a newline and a passing revision adds an empty string. A
            // non-empty result therefore lists every revision that is too old.
            string strMessage = RevisionMismatch("Main DSP", MainRevision, DigitalCalibration.MinimumCompatiblePhoenixRevison) +
                                RevisionMismatch("Encoder DSP", EncoderRevision, DigitalCalibration.MinimumCompatibleEncoderRevison) +
                                RevisionMismatch("FPGA", FpgaRevision, DigitalCalibration.MinimumCompatibleFpgaRevison);
            if (strMessage.Length > 0)
            {
                MessageBox.Show(myForm, strMessage + "Digital calibration is not possible.", "Revision Compatibility", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        public bool WriteDigCalCompValues(int NumberOfInputs, int Index, int[] PosCompValues, int[] NegCompValues)
        {
            // Packed as NumberOfInputs and Index, then every positive and every negative value as
            // int32s; the arrays carry no length of their own. Example: arrays of two values each
            // give 8 + 8 + 8 = 24 bytes.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_WRITE_COMP_VALUES, NumberOfInputs, Index, PosCompValues, NegCompValues);
        }

        public bool ReadDigCalCompValues(int index, ref int[] PosCompValues, ref int[] NegCompValues)
        {
            byte[] Reply;
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_READ_COMP_VALUES, 4, out Reply, index))
            {
                return false;
            }
            // The count is at payload 0, followed by Count positive and then Count negative
            // int32s. Example: Count 4 needs 4 + 32 = 36 payload bytes.
            uint Count = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            if (!HasPayload(Reply, 4 + 8L * Count))
            {
                return false;
            }
            int N = (int)Count;
            // Both ref arrays are replaced by new arrays of Count entries, unlike DigCalRegister,
            // which copies into the caller's array.
            PosCompValues = GetInts(Reply, 4, N);
            NegCompValues = GetInts(Reply, 4 + 4 * N, N);
            return true;
        }

        public bool ReadDigCalibrationInfo(out CALIBRATION_INFO_DATA CalInfo)
        {
            return ReadCalibrationInfo(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_READ_DATE_PERF_BY, out CalInfo);
        }

        /// <summary>
        /// Reads a digital-input register block: Counter gets the board's read counter, the values
        /// are copied into CompValues. Returns the number of values, 0 on failure.
        /// </summary>
        public uint DigCalRegister(eREAD_REGISTER_COMMAND cmd, float ThresholdVoltage, ref uint Counter, ref int[] CompValues)
        {
            byte[] Reply;
            // Sends cmd as an int32 and the threshold as a float. The 8 required bytes cover the
            // counter and the count.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_REGISTER_VALUES, 8, out Reply, (int)cmd, ThresholdVoltage))
            {
                return 0;
            }
            // This layout differs from the other reads: the counter is at payload 0, the count at
            // payload 4, and the values start at payload 8. Example: Count 3 needs 20 payload
            // bytes.
            uint Count = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 4);
            if (!HasPayload(Reply, 8 + 4L * Count))
            {
                return 0;
            }
            // Counter changes only after the whole block passes the length check; on any failure
            // Counter and CompValues keep what they held.
            Counter = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            int[] Values = GetInts(Reply, 8, (int)Count);
            // Values past CompValues.Length are dropped, but the return value is still the board's
            // full Count.
            Array.Copy(Values, CompValues, Math.Min(Values.Length, CompValues.Length));
            return Count;
        }

        public bool WriteDigCalibrationSignoff(CALIBRATION_INFO_DATA CalInfo)
        {
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_WRITE_CALSIGNOFF, CalInfo.CalibrationDate, InitialsBytes(CalInfo.CalibratorInitials));
        }

        public bool UpdateDigCalibrationChanges(bool Reboot)
        {
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_DI_UPDATE_CHANGES) && RebootIfAsked(Reboot);
        }

        /// <summary>
        /// Selects the calibration target (Falcon: 0 C3-MP, 1..3 C3-VI boards; AM2: 0 Aux, 1 AIN)
        /// and the front-end filter. A target of -1 (no selection) is sent as 0.
        /// </summary>
        public bool SetFalconOptions(int Target, eFilterType Filter)
        {
            // Math.Max turns -1 into 0 and leaves 2 as 2. The filter enum is cast to int because
            // Pack accepts only exact primitive types.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.CALIBRATE_FALCON_OPTIONS, Math.Max(Target, 0), (int)Filter);
        }
        #endregion // IDigitalCalibration

        #region IBoardIdentity
        public bool GetBoardIdentity(out BOARD_IDENTITY_DATA BoardIdentity)
        {
            byte[] Reply;
            BoardIdentity = new BOARD_IDENTITY_DATA();
            // The 40-byte payload holds MAC at 0-5, serial at 6-9, production date at 10-15,
            // access level at 16-19, ECO at 20-23, PMN at 24-27, modification date at 28-33 and
            // second MAC at 34-39.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_IDENTITY_READ, 40, out Reply))
            {
                return false;
            }
            BoardIdentity.MacAddress = GetBytes(Reply, 0, 6);
            BoardIdentity.SerialNumber = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 6);
            BoardIdentity.ProductionDate = GetDate(Reply, 10);
            BoardIdentity.eBoardAccessLevel = (eBOARD_ACCESS_LEVEL)BitConverter.ToInt32(Reply, REPLY_PAYLOAD_OFFSET + 16);
            BoardIdentity.EngineeringChangeOrder = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 20);
            BoardIdentity.ProductModificationNumber = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 24);
            BoardIdentity.ProductionModDate = GetDate(Reply, 28);
            BoardIdentity.MacAddress2 = GetBytes(Reply, 34, 6);
            return true;
        }

        /// <summary>
        /// Writes the identity to flash, then reboots the board if asked.
        /// </summary>
        public bool SaveBoardIdentity(BOARD_IDENTITY_DATA BoardIdentity, bool bReboot)
        {
            // Fields are packed in the order and sizes GetBoardIdentity reads, giving the same 40
            // bytes. MacBytes pads or trims each MAC to 6 bytes, and a null MAC goes out as six
            // zeros.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_IDENTITY_FLASH,
                        MacBytes(BoardIdentity.MacAddress),
                        BoardIdentity.SerialNumber,
                        BoardIdentity.ProductionDate,
                        (uint)BoardIdentity.eBoardAccessLevel,
                        BoardIdentity.EngineeringChangeOrder,
                        BoardIdentity.ProductModificationNumber,
                        BoardIdentity.ProductionModDate,
                        MacBytes(BoardIdentity.MacAddress2)) && RebootIfAsked(bReboot);
        }

        /// <summary>
        /// Reads the identity of expansion board BoardNum of type BoardType (10 and 20 C3-VI, 30
        /// AM2). Blank flash reads as a successful all-0xFF identity.
        /// </summary>
        public bool GetBoardExpansionIdentity(uint BoardType, uint BoardNum, out BOARD_IDENTITY_EXPANSION_DATA BoardIdentity)
        {
            byte[] Reply;
            BoardIdentity = new BOARD_IDENTITY_EXPANSION_DATA();
            // BoardType and BoardNum go out as two uint32s. The 28-byte payload holds type at 0,
            // serial at 4, ECO at 8, PMN at 12, production date at 16-21 and modification date at
            // 22-27.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_IDENTITY_EXPANSION_READ, 28, out Reply, BoardType, BoardNum))
            {
                return false;
            }
            BoardIdentity.BoardType = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            BoardIdentity.SerialNumber = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 4);
            BoardIdentity.EngineeringChangeOrder = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 8);
            BoardIdentity.ProductModificationNumber = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 12);
            BoardIdentity.ProductionDate = GetDate(Reply, 16);
            BoardIdentity.ProductionModDate = GetDate(Reply, 22);
            return true;
        }

        public bool SaveBoardExpansionIdentity(uint BoardNum, BOARD_IDENTITY_EXPANSION_DATA BoardIdentity, bool bReboot)
        {
            // BoardNum comes first, then the same 28-byte layout that GetBoardExpansionIdentity
            // reads. The number is 0-based, which is why IdentityForm passes its board minus one.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_IDENTITY_EXPANSION_WRITE,
                        BoardNum,
                        BoardIdentity.BoardType,
                        BoardIdentity.SerialNumber,
                        BoardIdentity.EngineeringChangeOrder,
                        BoardIdentity.ProductModificationNumber,
                        BoardIdentity.ProductionDate,
                        BoardIdentity.ProductionModDate) && RebootIfAsked(bReboot);
        }
        #endregion // IBoardIdentity

        #region IBoardTest
        /// <summary>
        /// Runs a DDR2 memory test. The board streams progress and failed addresses, which are
        /// reported to the form, and ends with the error count; true when it is 0.
        /// </summary>
        public bool RunDDR2MemoryTest(eDDR2_MEMORY_TEST WhichTest, uint StartAddress, uint Length)
        {
            int SubCmd = (int)eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_DDR2_MEMORY;
            // The request carries the test type, start address and length as three uint32s.
            // SendCommand does not wait, so the reply stream can be read one reply at a time
            // below.
            byte[] Request = Pack((uint)WhichTest, StartAddress, Length);
            if (!m_Device.SendCommand(PRODUCTION_TEST_COMMAND, SubCmd, Request, Request.Length))
            {
                return Fail(NO_REPLY, "no reply");
            }

            while (true)
            {
                // Each wait lasts up to DDR2_REPLY_TIMEOUT_MS. The loop ends only on TEST_DONE or
                // a failed check; a reply type the switch does not list is passed over like a
                // progress update.
                byte[] Reply = m_Device.RecieveCommandResponse(DDR2_REPLY_TIMEOUT_MS);
                // A reply from another command or sub-command is skipped. A reply whose byte 0 is
                // 0 is not skipped, so it reaches CheckReply and ends the test as "no reply".
                if (Reply[0] != 0 && (BitConverter.ToInt32(Reply, 0) != PRODUCTION_TEST_COMMAND || BitConverter.ToInt32(Reply, 4) != SubCmd))
                {
                    continue;   // not part of this test
                }
                // Eight payload bytes: the response type at payload 0 and a value at payload 4.
                // The value is a percentage, a failing address or an error count, depending on the
                // type.
                if (!CheckReply(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_DDR2_MEMORY, Reply, 8))
                {
                    return false;
                }
                uint Value = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 4);
                switch ((eDDR_MEMORY_TEST_RESPONSE)BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET))
                {
                    case eDDR_MEMORY_TEST_RESPONSE.PROGRESS_UPDATE:
                        // The percentage is capped at 100 for the progress bar, while the text
                        // shows the value as sent.
                        MyParent.ReportProgressItem(String.Empty, String.Format("DDR2 memory test {0}% done", Value), String.Empty, String.Empty, String.Empty, (int)Math.Min(Value, 100), e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL, null);
                        break;
                    case eDDR_MEMORY_TEST_RESPONSE.FAILED_MEMORY:
                        // A failure report needs 16 payload bytes: type, address, the expected
                        // value at 8 and the read value at 12. A shorter one ends the test.
                        if (!HasPayload(Reply, 16))
                        {
                            return false;
                        }
                        MyParent.ReportProgressItem(String.Format("DDR2 {0} failed at address 0x{1:X8}: expected 0x{2:X8}, read 0x{3:X8}", WhichTest, Value,
                                                                  BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 8), BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET + 12)),
                                                    String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
                        break;
                    case eDDR_MEMORY_TEST_RESPONSE.TEST_DONE:
                        // Value is the error count. 0 passes; any other count fails with code 0
                        // and the count in the message.
                        if (Value != 0)
                        {
                            return Fail(0, String.Format("DDR2 {0} found {1} memory errors", WhichTest, Value));
                        }
                        return true;
                }
            }
        }

        public bool ReadFPGARegisterValue(int RegisterIndex, out UInt64 RegisterValue)
        {
            byte[] Reply;
            RegisterValue = 0;
            // The register index goes out as an int32, the same index as in FPGARegisterList, and
            // the 64-bit value is read from payload bytes 0 to 7.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_FPGA_REG, 8, out Reply, RegisterIndex))
            {
                return false;
            }
            RegisterValue = BitConverter.ToUInt64(Reply, REPLY_PAYLOAD_OFFSET);
            return true;
        }

        /// <summary>
        /// FPGA register 0 is the revision register.
        /// </summary>
        public bool ReadFPGARevision(out PHOENIX_REVISION Revision)
        {
            // This is the same request as ReadFPGARegisterValue(0), but the 8 payload bytes are
            // decoded as four uint16s instead of one uint64. ReadRevision forwards the 0 as the
            // register index.
            return ReadRevision(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_FPGA_REG, out Revision, 0);
        }

        public bool ReadBoardSPIChain(out BOARD_SPI_CHAIN_DATA SpiChainData)
        {
            byte[] Reply;
            SpiChainData = new BOARD_SPI_CHAIN_DATA();
            // Three uint16 fields, read at payload offsets 0, 2 and 4.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_BOARD_SPI_CHAIN, 6, out Reply))
            {
                return false;
            }
            SpiChainData.PCBRevison = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET);
            SpiChainData.AssemblyRevision = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 2);
            SpiChainData.DipSwitchS3 = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 4);
            return true;
        }

        /// <summary>
        /// The LED states travel as single bytes 0/1.
        /// </summary>
        public bool WriteFrontPanelSpiData(FRONT_PANEL_SPI_CHAIN_DATA SpiChainData)
        {
            // Packed as a uint32 count of channel LEDs, then a state byte and a function byte per
            // channel, then one byte per dual-channel LED and per pod power LED, then the 5 V and
            // 3 V LEDs. Only the channel list carries a count. Example: 2 channels, 1 dual and 1
            // pod give 4 + 4 + 1 + 1 + 2 = 12 bytes.
            List<object> Fields = new List<object>();
            Fields.Add((uint)SpiChainData.ChannelLedDataList.Count);
            foreach (FRONT_PANEL_CHANNEL_LED_DATA Led in SpiChainData.ChannelLedDataList)
            {
                Fields.Add(LedByte(Led.LedOn));
                // Function is narrowed to one byte.
                Fields.Add((byte)Led.Function);
            }
            foreach (bool bOn in SpiChainData.DualChannelLedStates)
            {
                Fields.Add(LedByte(bOn));
            }
            foreach (bool bOn in SpiChainData.PodPowerLedStates)
            {
                Fields.Add(LedByte(bOn));
            }
            Fields.Add(LedByte(SpiChainData.FiveVoltPowerLedOn));
            Fields.Add(LedByte(SpiChainData.ThreeVoltPowerLedOn));
            // Fields.ToArray() is already an object[], so it becomes the params array itself and
            // each element is packed as its own field.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_WRITE_FRONT_PANEL_SPI_CHAIN, Fields.ToArray());
        }

        public bool ReadDACValues(int Channel, out ushort Gain, out ushort Offset)
        {
            byte[] Reply;
            Gain = 0;
            Offset = 0;
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_DAC_VALUES, 4, out Reply, Channel))
            {
                return false;
            }
            Gain = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET);
            Offset = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 2);
            return true;
        }

        public bool WriteDACValues(int Channel, ushort Gain, ushort Offset)
        {
            // Packed as Channel as an int32, then Gain and Offset as uint16s: 8 bytes. Pack
            // matches the exact type, so the ushorts keep their 2-byte size.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_WRITE_DAC_VALUES, Channel, Gain, Offset);
        }

        public bool WriteADCConfigValues(ADC_CONFIG_ARG AdcConfigData)
        {
            // Each member is packed by its own runtime type, so every member of ADC_CONFIG_ARG
            // must be one Pack accepts; bool members go out as int32 0 or 1.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_WRITE_ADC_CONFIG_VALUES,
                        AdcConfigData.IsVRefConnected,
                        AdcConfigData.VRefSelectionId,
                        AdcConfigData.ConversionTriggeredFromTimer,
                        AdcConfigData.ConversionRateHz,
                        AdcConfigData.FullScaleVoltage);
        }

        /// <summary>
        /// Reads Samples.Length channels and copies them into Samples (the array is kept).
        /// </summary>
        public bool ReadBoardADCSamples(ref double[] Samples)
        {
            byte[] Reply;
            // The count is at payload 0, followed by Count floats. Unlike
            // CALIBRATE_READ_ADC_VALUES, this reply has no statistics arrays.
            if (!Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_ADC_VALUES, 4, out Reply, Samples.Length))
            {
                return false;
            }
            uint Count = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            if (!HasPayload(Reply, 4 + 4L * Count))
            {
                return false;
            }
            float[] Values = GetFloats(Reply, 4, (int)Count);
            for (int i = 0; i < Math.Min(Samples.Length, Values.Length); i++)
            {
                Samples[i] = Values[i];
            }
            return true;
        }

        public bool ReadMainDspRevision(out PHOENIX_REVISION Revision)
        {
            return ReadRevision(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_MAIN_DSP_REVISION, out Revision);
        }

        public bool ReadEncoderDspRevision(out PHOENIX_REVISION Revision)
        {
            return ReadRevision(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_TEST_READ_ENCODER_DSP_REVISION, out Revision);
        }

        /// <summary>
        /// The board replies, then restarts; the caller drops the link.
        /// </summary>
        public bool RebootPhoenix()
        {
            // Every RebootIfAsked goes through here, so a failed reboot request turns a successful
            // save, update or flash into a false result.
            return Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.BOARD_REBOOT);
        }
        #endregion // IBoardTest

        #region IFlashFile
        public bool FlashMainHexFile(FLASH_MEMORY_ARGS Args)
        {
            return FlashFile(eUPDATE_TARGET.MAIN_DSP_CODE, "Main DSP", Args);
        }

        public bool FlashEncoderHexFile(FLASH_MEMORY_ARGS Args)
        {
            return FlashFile(eUPDATE_TARGET.ENCODER_DSP_CODE, "Encoder DSP", Args);
        }

        public bool FlashFpgaLcaFile(FLASH_MEMORY_ARGS Args)
        {
            return FlashFile(eUPDATE_TARGET.FPGA_CODE, "FPGA", Args);
        }

        /// <summary>
        /// Downloads the file's bytes to the board's buffer for Target in chunks, has the board
        /// check the byte-sum checksum, writes the flash and reboots if Args.bReboot. The
        /// download percentage goes to the form's progress bar.
        /// </summary>
        private bool FlashFile(eUPDATE_TARGET Target, string strName, FLASH_MEMORY_ARGS Args)
        {
            byte[] Image;
            try
            {
                // The whole file is read into memory and sent byte for byte; its contents are not
                // parsed here.
                Image = File.ReadAllBytes(Args.FileName);
            }
            catch (Exception ex)
            {
                // Nothing has been sent yet; the failure is recorded with code NO_REPLY.
                return Fail(NO_REPLY, String.Format("cannot read {0}: {1}", Args.FileName, ex.Message));
            }

            uint uiTarget = (uint)Target;
            // Resets the progress bar before the board is told the total size.
            ReportFlashProgress(String.Empty, 0);
            // The board is given the target and the total byte count before any chunk is sent.
            if (!Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.FLASH_PREPARE_BUFFER_FOR_CODE, uiTarget, (uint)Image.Length))
            {
                return false;
            }

            uint Checksum = 0;
            int LastPercent = 0;
            // Example: a 2500-byte image goes as 1000 bytes at offset 0, 1000 at 1000 and 500 at
            // 2000. An empty image sends no chunk and validates a checksum of 0.
            for (int Offset = 0; Offset < Image.Length; Offset += FLASH_CHUNK_SIZE)
            {
                byte[] Chunk = new byte[Math.Min(FLASH_CHUNK_SIZE, Image.Length - Offset)];
                Array.Copy(Image, Offset, Chunk, 0, Chunk.Length);
                foreach (byte b in Chunk)
                {
                    // A running sum of every byte, kept in a uint. FLASH_CHECK_SUM_VALIDATE_CODE
                    // asks the board to confirm this sum.
                    Checksum += b;
                }
                // Each chunk carries target, offset and length as uint32s, then the raw bytes. The
                // first failed chunk ends the download.
                if (!Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.FLASH_DOWNLOAD_CODE, uiTarget, (uint)Offset, (uint)Chunk.Length, Chunk))
                {
                    return false;
                }
                // Computed in long so large images cannot overflow the product. A 2500-byte image
                // reports 40, 80 and 100. Because LastPercent starts at 0, nothing is reported
                // until the first whole percent is reached.
                int Percent = (int)((long)(Offset + Chunk.Length) * 100 / Image.Length);
                if (Percent != LastPercent)
                {
                    ReportFlashProgress(String.Empty, Percent);
                    LastPercent = Percent;
                }
            }

            ReportFlashProgress(String.Format("Validating the {0} image checksum", strName), 100);
            // Sent only after every chunk has been accepted.
            if (!Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.FLASH_CHECK_SUM_VALIDATE_CODE, uiTarget, Checksum))
            {
                return false;
            }
            ReportFlashProgress(String.Format("Writing the {0} flash, please wait...", strName), 100);
            byte[] Reply;
            // Packed as the target alone and sent with the long write timeout; no reply payload is
            // required.
            if (!Execute(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS.FLASH_WRITE_CODE, Pack(uiTarget), 0, out Reply, FLASH_WRITE_TIMEOUT_MS))
            {
                return false;
            }
            // Reboots only after the flash write succeeded.
            return RebootIfAsked(Args.bReboot);
        }

        private void ReportFlashProgress(string strProgress, int Percent)
        {
            // The download loop passes an empty text for updates that only change the percentage;
            // the validate and write steps pass a message.
            MyParent.ReportProgressItem(strProgress, "Flashing", String.Empty, String.Empty, String.Empty, Percent, e_OUTPUT_HIGHLIGHT_LEVEL.INFORMATIONAL, null);
        }
        #endregion // IFlashFile

        #region Request and reply helpers
        /// <summary>
        /// Sends a sub-command whose reply carries no payload the caller needs.
        /// </summary>
        private bool Send(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, params object[] Fields)
        {
            byte[] Reply;
            // A PayloadLength of 0 means only the reply's presence and result are checked; the
            // reply itself is discarded.
            return Execute(SubCmd, Pack(Fields), 0, out Reply);
        }

        /// <summary>
        /// Sends a sub-command and returns its reply, which holds at least PayloadLength bytes
        /// from offset 16 when the call succeeds.
        /// </summary>
        private bool Query(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, int PayloadLength, out byte[] Reply, params object[] Fields)
        {
            // Fields are packed in the order given.
            return Execute(SubCmd, Pack(Fields), PayloadLength, out Reply);
        }

        private bool Execute(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, byte[] Request, int PayloadLength, out byte[] Reply, int TimeOutMs = 0)
        {
            // A positive TimeOutMs picks the overload with an explicit wait; 0, the default, uses
            // the overload without one.
            if (TimeOutMs > 0)
            {
                Reply = m_Device.SendCommandAndWaitForReply(PRODUCTION_TEST_COMMAND, (int)SubCmd, Request, Request.Length, TimeOutMs);
            }
            else
            {
                Reply = m_Device.SendCommandAndWaitForReply(PRODUCTION_TEST_COMMAND, (int)SubCmd, Request, Request.Length);
            }
            // Every Send and Query ends here, so the error state follows each request.
            return CheckReply(SubCmd, Reply, PayloadLength);
        }

        /// <summary>
        /// Checks a reply and records the outcome in LastParseErrorCode / LastParseErrorMessage.
        /// A board result other than 0 also shows its extended error text.
        /// </summary>
        private bool CheckReply(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, byte[] Reply, int PayloadLength)
        {
            // A 0 in byte 0 marks the absence of a reply and is checked before anything else is
            // read from it.
            if (Reply[0] == 0)
            {
                return Fail(NO_REPLY, "no reply");
            }
            // Read as a uint, so a negative board int32 is kept as its two's-complement value in
            // LastParseErrorCode.
            uint Result = BitConverter.ToUInt32(Reply, 12);
            if (Result != 0)
            {
                // Fail's false return is not used here, because the extended text must be shown
                // before the method returns.
                Fail(Result, String.Format("{0} failed with board error code {1}", SubCmd, Result));
                ShowExtendedError(Result);
                return false;
            }
            // The length is checked only after a 0 result, so a failing reply need not carry any
            // payload.
            if (!HasPayload(Reply, PayloadLength))
            {
                return false;
            }
            // Success clears the last error, so the fields describe the outcome of the latest
            // checked request.
            m_uiLastParseErrorCode = 0;
            m_strLastParseErrorMessage = String.Empty;
            return true;
        }

        private bool HasPayload(byte[] Reply, long PayloadLength)
        {
            // Compared as a long so that a payload size derived from a large count cannot
            // overflow. Example: a PayloadLength of 40 needs a reply of at least 56 bytes.
            if (Reply.Length < REPLY_PAYLOAD_OFFSET + PayloadLength)
            {
                return Fail(NO_REPLY, "short reply");
            }
            return true;
        }

        private bool Fail(uint Code, string strMessage)
        {
            // Returns false so that callers can write return Fail(...) in one step.
            m_uiLastParseErrorCode = Code;
            m_strLastParseErrorMessage = strMessage;
            return false;
        }

        private bool RebootIfAsked(bool bReboot)
        {
            // With bReboot false this returns true without sending anything.
            return !bReboot || RebootPhoenix();
        }

        /// <summary>
        /// Shows the errors.txt text for a board result code in the output, unless quiet.
        /// </summary>
        private void ShowExtendedError(uint Code)
        {
            if (!m_Device.Quiet)
            {
                // The code is turned into a string before the delegate captures it.
                string strCode = Code.ToString();
                // Goes through RunOnForm because requests may run on a worker thread. When the
                // call is posted, the text appears after this method has returned.
                RunOnForm(MyParent, delegate
                {
                    MyParent.ShowExtendedError(strCode);
                });
            }
        }

        /// <summary>
        /// Runs Action on the form's UI thread: posted when called from another thread (so a
        /// worker never waits on the UI), directly otherwise.
        /// </summary>
        internal static void RunOnForm(Control Form, MethodInvoker Action)
        {
            if (Form.InvokeRequired)
            {
                // BeginInvoke queues the action and returns at once.
                Form.BeginInvoke(Action);
            }
            else
            {
                Action();
            }
        }

        /// <summary>
        /// Little-endian request data: int, uint, float, ushort and byte as themselves, bool as
        /// int32 0/1, DATE as 3 x uint16 (Day, Month, Year), byte[] raw, int[] as int32s.
        /// </summary>
        private static byte[] Pack(params object[] Fields)
        {
            // BinaryWriter writes little-endian whatever the host, which gives the byte order the
            // requests use.
            MemoryStream Stream = new MemoryStream();
            BinaryWriter Writer = new BinaryWriter(Stream);
            foreach (object Field in Fields)
            {
                // The is tests match only the exact boxed type. A long, double, short or enum
                // field reaches the exception below, which is why callers cast enums to int or
                // uint.
                if (Field is int)
                {
                    Writer.Write((int)Field);
                }
                else if (Field is uint)
                {
                    Writer.Write((uint)Field);
                }
                else if (Field is float)
                {
                    Writer.Write((float)Field);
                }
                else if (Field is ushort)
                {
                    Writer.Write((ushort)Field);
                }
                else if (Field is byte)
                {
                    Writer.Write((byte)Field);
                }
                else if (Field is bool)
                {
                    // The conditional yields an int, so a bool takes 4 bytes instead of the 1 byte
                    // BinaryWriter would write for a bool.
                    Writer.Write((bool)Field ? 1 : 0);
                }
                else if (Field is DATE)
                {
                    DATE Date = (DATE)Field;
                    Writer.Write(Date.Day);
                    Writer.Write(Date.Month);
                    Writer.Write(Date.Year);
                }
                else if (Field is byte[])
                {
                    // Raw bytes with no length prefix; the size must travel in another field, as
                    // with the chunk length in FLASH_DOWNLOAD_CODE.
                    Writer.Write((byte[])Field);
                }
                else if (Field is int[])
                {
                    // Each element is written as an int32 with no count before the array.
                    foreach (int Value in (int[])Field)
                    {
                        Writer.Write(Value);
                    }
                }
                else
                {
                    // An unsupported field type is thrown as an exception rather than returned as
                    // false, so it surfaces from the calling method.
                    throw new ArgumentException(String.Format("cannot send a {0}", Field.GetType()));
                }
            }
            return Stream.ToArray();
        }

        private static byte LedByte(bool bOn)
        {
            return (byte)(bOn ? 1 : 0);
        }

        /// <summary>
        /// A MAC address as exactly 6 bytes.
        /// </summary>
        private static byte[] MacBytes(byte[] Mac)
        {
            byte[] Bytes = new byte[6];
            if (Mac != null)
            {
                // Longer arrays are trimmed, shorter ones are zero-padded, and null gives six zero
                // bytes.
                Array.Copy(Mac, Bytes, Math.Min(Mac.Length, 6));
            }
            return Bytes;
        }

        /// <summary>
        /// Calibrator initials as 4 ASCII bytes, zero-padded.
        /// </summary>
        private static byte[] InitialsBytes(char[] Initials)
        {
            byte[] Bytes = new byte[4];
            for (int i = 0; Initials != null && i < Math.Min(Initials.Length, 4); i++)
            {
                // Each char is narrowed to its low 8 bits. Example: 'J','K' gives 'J','K',0,0; a
                // fifth initial is dropped and null gives four zeros.
                Bytes[i] = (byte)Initials[i];
            }
            return Bytes;
        }

        /// <summary>
        /// Count bytes of the reply payload from Offset.
        /// </summary>
        private static byte[] GetBytes(byte[] Reply, int Offset, int Count)
        {
            byte[] Bytes = new byte[Count];
            // Offset counts from the start of the payload, not the reply.
            Array.Copy(Reply, REPLY_PAYLOAD_OFFSET + Offset, Bytes, 0, Count);
            return Bytes;
        }

        private static float[] GetFloats(byte[] Reply, int Offset, int Count)
        {
            float[] Values = new float[Count];
            for (int i = 0; i < Count; i++)
            {
                // Offset counts from the payload, at 4 bytes per float, so Count floats need
                // 4*Count bytes after Offset.
                Values[i] = BitConverter.ToSingle(Reply, REPLY_PAYLOAD_OFFSET + Offset + 4 * i);
            }
            return Values;
        }

        private static int[] GetInts(byte[] Reply, int Offset, int Count)
        {
            int[] Values = new int[Count];
            for (int i = 0; i < Count; i++)
            {
                Values[i] = BitConverter.ToInt32(Reply, REPLY_PAYLOAD_OFFSET + Offset + 4 * i);
            }
            return Values;
        }

        private static DATE GetDate(byte[] Reply, int Offset)
        {
            DATE Date = new DATE();
            // Day, Month and Year sit at +0, +2 and +4, so each date takes 6 bytes.
            Date.Day = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + Offset);
            Date.Month = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + Offset + 2);
            Date.Year = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + Offset + 4);
            return Date;
        }

        private bool ReadCalibrationInfo(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, out CALIBRATION_INFO_DATA CalInfo)
        {
            byte[] Reply;
            CalInfo = new CALIBRATION_INFO_DATA();
            // Ten bytes: the date at payload 0-5 and four initials bytes at 6-9.
            if (!Query(SubCmd, 10, out Reply))
            {
                return false;
            }
            CalInfo.CalibrationDate = GetDate(Reply, 0);
            CalInfo.CalibratorInitials = new char[4];
            for (int i = 0; i < 4; i++)
            {
                // Each byte becomes one char, so zero padding reads back as '\0' characters and
                // the array always has 4 entries.
                CalInfo.CalibratorInitials[i] = (char)Reply[REPLY_PAYLOAD_OFFSET + 6 + i];
            }
            return true;
        }

        /// <summary>
        /// A revision travels as 4 x uint16: Major, Minor, Development, Build.
        /// </summary>
        private bool ReadRevision(eSOCKET_PRODUCTION_TEST_SUB_COMMANDS SubCmd, out PHOENIX_REVISION Revision, params object[] Fields)
        {
            byte[] Reply;
            Revision = new PHOENIX_REVISION();
            // Fields is passed on as the params array, so ReadFPGARevision's register index
            // reaches the request while the DSP revision reads send no fields.
            if (!Query(SubCmd, 8, out Reply, Fields))
            {
                return false;
            }
            Revision.Major = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET);
            Revision.Minor = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 2);
            Revision.Development = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 4);
            Revision.Build = BitConverter.ToUInt16(Reply, REPLY_PAYLOAD_OFFSET + 6);
            return true;
        }

        /// <summary>
        /// The "not compatible" line for one revision, or an empty string when it is at or above
        /// the minimum (compared as Major.Minor.Build.Development).
        /// </summary>
        private static string RevisionMismatch(string strName, PHOENIX_REVISION Revision, PHOENIX_REVISION Minimum)
        {
            // Only the combined values of RevisionValue are compared, so a revision equal to the
            // minimum passes.
            if (RevisionValue(Revision) >= RevisionValue(Minimum))
            {
                return String.Empty;
            }
            // Printed as Major.Minor.Build.Development, the order they are weighted in rather than
            // the order they travel in.
            return String.Format("The {0} revision {1}.{2}.{3}.{4} is below the minimum required revision {5}.{6}.{7}.{8}.\n",
                                 strName, Revision.Major, Revision.Minor, Revision.Build, Revision.Development,
                                 Minimum.Major, Minimum.Minor, Minimum.Build, Minimum.Development);
        }

        private static int RevisionValue(PHOENIX_REVISION Revision)
        {
            return (Revision.Major * 1000) + (Revision.Minor * 100) + (Revision.Build * 10) + Revision.Development;
        }

        /// <summary>
        /// uint32 N, then N slope and N offset coefficients.
        /// </summary>
        private bool GetCoefficients(byte[] Reply, out float[] SlopeCoeffs, out float[] OffsetCoeffs)
        {
            SlopeCoeffs = null;
            OffsetCoeffs = null;
            // N is at payload 0, slopes start at payload 4 and offsets at 4 + 4N. Example: N of 5
            // needs 44 payload bytes, with offsets starting at payload 24.
            uint Count = BitConverter.ToUInt32(Reply, REPLY_PAYLOAD_OFFSET);
            if (!HasPayload(Reply, 4 + 8L * Count))
            {
                return false;
            }
            SlopeCoeffs = GetFloats(Reply, 4, (int)Count);
            // Both outputs are assigned only after the length check, so on failure they stay null.
            OffsetCoeffs = GetFloats(Reply, 4 + 4 * (int)Count, (int)Count);
            return true;
        }
        #endregion // Request and reply helpers
    }
}
