// Part of the bench stand-in that replaces the test board and the GPIB-LAN adapter with its
// voltage source: the board's UDP port, with the handshake, the production-test sub-commands
// (0x34) and the PTACT sub-commands (0x54) of board-link.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace BenchSimulator
{
    internal class BoardSide
    {
        #region Constants

        private const int UDP_CONNECT = 1;
        private const int UDP_DISCONNECT = 2;
        private const int UDP_PRODUCTION_TEST = 0x34;
        private const int UDP_PRODTEST_TEST_ACTION = 0x54;

        private const int RESULT_OK = 0;
        private const int RESULT_UNKNOWN = 1;
        private const int RESULT_BAD_PARAMETER = 2;
        private const int RESULT_SEQUENCE = 3;
        private const int RESULT_CHECKSUM = 4;
        private const int RESULT_DINPUTS = 100;
        private const int RESULT_VI_BLANK = 202;

        private const int FLASH_MAX_LENGTH = 64 * 1024 * 1024;

        /// <summary>
        /// DataLen of the fixed-size requests per sub-command; 3, 123 and 201 check their own.
        /// </summary>
        private static readonly Dictionary<int, int> s_ProdTestLength = new Dictionary<int, int>
        {
            { 1, 4 }, { 2, 0 }, { 4, 12 }, { 5, 4 }, { 6, 8 }, { 7, 20 }, { 14, 0 }, { 15, 0 },
            { 16, 4 }, { 50, 0 }, { 51, 40 }, { 60, 8 }, { 61, 32 }, { 100, 0 }, { 101, 4 },
            { 102, 12 }, { 103, 4 }, { 104, 8 }, { 105, 16 }, { 106, 8 }, { 107, 10 }, { 108, 0 },
            { 109, 4 }, { 111, 8 }, { 112, 0 }, { 113, 0 }, { 120, 0 }, { 121, 8 }, { 122, 4 },
            { 124, 10 }, { 125, 0 }, { 150, 8 }, { 200, 8 }, { 202, 8 }, { 203, 4 }, { 204, 0 },
        };

        private static readonly Dictionary<int, int> s_ActionLength = new Dictionary<int, int>
        {
            { 26, 4 }, { 100, 0 }, { 101, 8 }, { 102, 8 }, { 103, 8 }, { 104, 8 }, { 105, 2 }, { 106, 8 },
        };

        #endregion

        #region Fields

        private readonly BenchState m_State;
        private readonly int m_Port;
        private Socket m_Socket;

        // the request in hand
        private int m_Cmd;
        private int m_SubCmd;
        private int m_DataLen;
        private BinaryReader m_In;
        private BinaryWriter m_Out;
        private List<byte[]> m_Replies;

        private class FlashBuffer
        {
            public byte[] Data;
            public bool bChecksumOk;
        }

        private Dictionary<uint, FlashBuffer> m_Flash = new Dictionary<uint, FlashBuffer>();

        /// <summary>
        /// Thrown by Require; the request then gets result 2 and no state has changed.
        /// </summary>
        private class BadParameterException : Exception
        {
        }

        #endregion

        #region Socket

        public BoardSide(BenchState state, int port)
        {
            m_State = state;
            m_Port = port;
        }

        public void Start()
        {
            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // This stub binds only to the loopback address, so clients must reach it on this
            // machine, whereas a real board answers on its own network address.
            m_Socket.Bind(new IPEndPoint(IPAddress.Loopback, m_Port));
        }

        /// <summary>
        /// Answers datagrams until the process is killed.
        /// </summary>
        public void Run()
        {
            byte[] buffer = new byte[65536];
            while (true)
            {
                EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                int length;
                try
                {
                    length = m_Socket.ReceiveFrom(buffer, ref remote);
                }
                catch (SocketException)
                {
                    continue;
                }
                if (length < 12)
                {
                    continue;
                }
                foreach (byte[] reply in Handle(buffer, length))
                {
                    try
                    {
                        m_Socket.SendTo(reply, remote);
                    }
                    catch (SocketException)
                    {
                    }
                }
            }
        }

        #endregion

        #region Request and reply

        private List<byte[]> Handle(byte[] buffer, int length)
        {
            m_Cmd = BitConverter.ToInt32(buffer, 0);
            m_SubCmd = BitConverter.ToInt32(buffer, 4);
            m_DataLen = BitConverter.ToInt32(buffer, 8);
            m_Replies = new List<byte[]>();
            MemoryStream payload = new MemoryStream();
            m_Out = new BinaryWriter(payload);

            Dictionary<int, int> lengths = (m_Cmd == UDP_PRODUCTION_TEST) ? s_ProdTestLength
                : ((m_Cmd == UDP_PRODTEST_TEST_ACTION) ? s_ActionLength : null);
            int expected;
            int result;
            try
            {
                Require(m_DataLen >= 0 && m_DataLen <= length - 12);
                Require(lengths == null || !lengths.TryGetValue(m_SubCmd, out expected) || expected == m_DataLen);
                m_In = new BinaryReader(new MemoryStream(buffer, 12, m_DataLen));
                lock (m_State.Lock)
                {
                    switch (m_Cmd)
                    {
                        case UDP_CONNECT:
                            m_Out.Write((uint)m_State.Family);
                            result = RESULT_OK;
                            break;
                        case UDP_DISCONNECT:
                            result = RESULT_OK;
                            break;
                        case UDP_PRODUCTION_TEST:
                            result = ProductionTest();
                            break;
                        case UDP_PRODTEST_TEST_ACTION:
                            result = TestAction();
                            break;
                        default:
                            result = RESULT_UNKNOWN;
                            break;
                    }
                }
            }
            catch (BadParameterException)
            {
                result = RESULT_BAD_PARAMETER;
            }
            bool bPayload = (result == RESULT_OK || result == RESULT_DINPUTS);
            m_Replies.Add(MakeReply(result, bPayload ? payload.ToArray() : new byte[0]));
            return m_Replies;
        }

        private byte[] MakeReply(int result, byte[] payload)
        {
            byte[] reply = new byte[16 + payload.Length];
            BitConverter.GetBytes(m_Cmd).CopyTo(reply, 0);
            BitConverter.GetBytes(m_SubCmd).CopyTo(reply, 4);
            BitConverter.GetBytes(4 + payload.Length).CopyTo(reply, 8);
            BitConverter.GetBytes(result).CopyTo(reply, 12);
            payload.CopyTo(reply, 16);
            return reply;
        }

        /// <summary>
        /// Queues a reply of uint32 fields ahead of the final one (the DDR2 test's stream).
        /// </summary>
        private void Stream(params uint[] fields)
        {
            byte[] payload = new byte[4 * fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                BitConverter.GetBytes(fields[i]).CopyTo(payload, 4 * i);
            }
            m_Replies.Add(MakeReply(RESULT_OK, payload));
        }

        private static void Require(bool bCondition)
        {
            if (!bCondition)
            {
                throw new BadParameterException();
            }
        }

        /// <summary>
        /// Reads an int32 analog or digital channel number, 0..11.
        /// </summary>
        private int ReadChannel()
        {
            int c = m_In.ReadInt32();
            Require(c >= 0 && c < BenchState.Channels);
            return c;
        }

        /// <summary>
        /// Reads an int32 range in volts and returns its index 0..4.
        /// </summary>
        private int ReadRangeIndex()
        {
            int index = BenchState.RangeIndex(m_In.ReadInt32());
            Require(index >= 0);
            return index;
        }

        private void WriteRevision(ushort major, ushort minor, ushort development, ushort build)
        {
            m_Out.Write(major);
            m_Out.Write(minor);
            m_Out.Write(development);
            m_Out.Write(build);
        }

        #endregion

        #region PTACT sub-commands (0x54)

        private int TestAction()
        {
            switch (m_SubCmd)
            {
                case 26:    // PTACT_DINPUTS_THRESHOLD
                    m_State.SetThreshold(m_In.ReadSingle());
                    return RESULT_OK;

                case 100:   // PTACT_DINPUTS_READ: the sub-command is mirrored as the result
                    m_Out.Write(m_State.RefreshDigitalInputs());
                    return RESULT_DINPUTS;

                case 101:   // PTACT_DDCR_WRITE: uint8 aux output, 3 spare bytes, float32 1 = output
                case 102:   // PTACT_DOCR_WRITE: the same, float32 1 = high
                {
                    int n = m_In.ReadInt32() & 0xFF;
                    bool bValue = m_In.ReadSingle() != 0.0f;
                    Require(n <= 3);
                    (m_SubCmd == 101 ? m_State.AuxIsOutput : m_State.AuxHigh)[n] = bValue;
                    return RESULT_OK;
                }

                case 103:   // PTACT_AINPUT_SETUP: int32 channel, uint32 setting
                {
                    int c = ReadChannel();
                    m_State.Setup[c] = BenchState.DecodeSetup(m_In.ReadUInt32());
                    return RESULT_OK;
                }

                case 104:   // PTACT_DINPUT_SETUP: uint8 input in a 4-byte slot, int32 raw mode
                {
                    int n = m_In.ReadInt32() & 0xFF;
                    int mode = m_In.ReadInt32();
                    Require(n < BenchState.Channels && mode >= 0 && mode <= 6);
                    m_State.SetDigitalMode(n, (eSetup)mode);
                    return RESULT_OK;
                }

                case 105:   // PTACT_AINPUT_READ: uint8 channel, uint8 range in volts
                {
                    int c = m_In.ReadByte();
                    int fs = m_In.ReadByte();
                    Require(c < BenchState.Channels && BenchState.RangeIndex(fs) >= 0);
                    m_Out.Write((float)m_State.ReadChannel(c, fs));
                    return RESULT_OK;
                }

                case 106:   // PTACT_CPOD_CONNECT: int32 enable, int32 channel
                {
                    bool bEnable = m_In.ReadInt32() != 0;
                    m_State.PodOn[ReadChannel()] = bEnable;
                    return RESULT_OK;
                }

                default:
                    return RESULT_UNKNOWN;
            }
        }

        #endregion

        #region Production-test sub-commands (0x34)

        private int ProductionTest()
        {
            switch (m_SubCmd)
            {
                case 1:     // BOARD_TEST_READ_FPGA_REG
                {
                    int index = m_In.ReadInt32();
                    Require(index >= 0 && index <= 2);
                    if (index == 0)
                    {
                        WriteRevision(2, 0, 17, 0);
                    }
                    else
                    {
                        m_Out.Write((ulong)(index == 1 ? m_State.RefreshDigitalInputs() : m_State.AuxWord));
                    }
                    return RESULT_OK;
                }

                case 2:     // BOARD_TEST_READ_BOARD_SPI_CHAIN
                    m_Out.Write((ushort)1);
                    m_Out.Write((ushort)1);
                    m_Out.Write((ushort)0);
                    return RESULT_OK;

                case 3:     // BOARD_TEST_WRITE_FRONT_PANEL_SPI_CHAIN: N, N x 2 bytes, 6 + 3 + 1 + 1 bytes
                    Require(m_DataLen >= 4 && m_DataLen == 4 + 2L * m_In.ReadUInt32() + 11);
                    return RESULT_OK;

                case 4:     // BOARD_TEST_DDR2_MEMORY
                    return MemoryTest();

                case 5:     // BOARD_TEST_READ_DAC_VALUES
                {
                    int c = ReadChannel();
                    m_Out.Write(m_State.DacGain[c]);
                    m_Out.Write(m_State.DacOffset[c]);
                    return RESULT_OK;
                }

                case 6:     // BOARD_TEST_WRITE_DAC_VALUES
                {
                    int c = ReadChannel();
                    m_State.DacGain[c] = m_In.ReadUInt16();
                    m_State.DacOffset[c] = m_In.ReadUInt16();
                    return RESULT_OK;
                }

                case 7:     // BOARD_TEST_WRITE_ADC_CONFIG_VALUES (stored only)
                    m_State.AdcConfig = m_In.ReadBytes(20);
                    return RESULT_OK;

                case 14:    // BOARD_TEST_READ_MAIN_DSP_REVISION, 4.4.0.0
                case 15:    // BOARD_TEST_READ_ENCODER_DSP_REVISION, 2.7.0.0
                    WriteRevision((ushort)(m_SubCmd == 14 ? 4 : 2), (ushort)(m_SubCmd == 14 ? 4 : 7), 0, 0);
                    return RESULT_OK;

                case 16:    // BOARD_TEST_READ_ADC_VALUES
                case 103:   // CALIBRATE_READ_ADC_VALUES
                    return ReadAdcValues(m_SubCmd == 103);

                case 50:    // BOARD_IDENTITY_READ
                    m_Out.Write(m_State.Identity);
                    return RESULT_OK;

                case 51:    // BOARD_IDENTITY_FLASH
                    m_State.Identity = m_In.ReadBytes(40);
                    return RESULT_OK;

                case 60:    // BOARD_IDENTITY_EXPANSION_READ
                    return ReadExpansion();

                case 61:    // BOARD_IDENTITY_EXPANSION_WRITE: uint32 slot + 28 bytes, falcon only
                {
                    uint slot = m_In.ReadUInt32();
                    Require(m_State.Family == eFamily.Falcon && slot <= 2);
                    m_State.Expansions[slot] = m_In.ReadBytes(28);
                    return RESULT_OK;
                }

                case 100:   // CALIBRATE_READ_DATE_PERF_BY
                    m_Out.Write(m_State.CalInfo);
                    return RESULT_OK;

                case 101:   // CALIBRATE_PREPARE
                {
                    bool bTheoretical = m_In.ReadInt32() != 0;
                    int target = m_State.Target;
                    if (m_State.Family == eFamily.Falcon && target > 0 && m_State.SlotBlank(target - 1))
                    {
                        return RESULT_VI_BLANK;
                    }
                    m_State.SetAllSetups(eSetup.Cal);
                    if (bTheoretical)
                    {
                        m_State.LoadTheoretical();
                    }
                    return RESULT_OK;
                }

                case 102:   // CALIBRATE_SET_RANGE: int32 range, channel, connect
                {
                    int fs = BenchState.Ranges[ReadRangeIndex()];
                    int c = ReadChannel();
                    m_State.SetRange(c, fs, m_In.ReadInt32() != 0);
                    return RESULT_OK;
                }

                case 104:   // CALIBRATE_READ_CALCOEFFS: int32 channel, range
                case 105:   // CALIBRATE_WRITE_CALCOEFFS: the same, float32 gain, offset
                {
                    int c = ReadChannel();
                    int ri = ReadRangeIndex();
                    CoeffSet working = m_State.Working;
                    if (m_SubCmd == 104)
                    {
                        m_Out.Write(working.Gain[c, ri]);
                        m_Out.Write(working.Offset[c, ri]);
                    }
                    else
                    {
                        working.Gain[c, ri] = m_In.ReadSingle();
                        working.Offset[c, ri] = m_In.ReadSingle();
                    }
                    return RESULT_OK;
                }

                case 106:   // CALIBRATE_APPLY_CALCOEFFS: int32 channel, uint32 range mask
                {
                    int c = ReadChannel();
                    m_State.Apply(c, m_In.ReadUInt32());
                    return RESULT_OK;
                }

                case 107:   // CALIBRATE_WRITE_CALSIGNOFF
                    m_State.CalInfo = m_In.ReadBytes(10);
                    return RESULT_OK;

                case 108:   // CALIBRATE_UPDATE_CHANGES
                    m_State.Persist();
                    return RESULT_OK;

                case 109:   // CALIBRATE_WRITE_ADC_FRONT_END_CONNECTION_STATE
                {
                    int connect = m_In.ReadInt32();
                    Require(connect == 0 || connect == 1);
                    m_State.SetAllSetups(connect == 1 ? eSetup.Cal : eSetup.Disconnect);
                    return RESULT_OK;
                }

                case 111:   // GET_ACTIVE_CALIBRATION_COEFFICENTS: uint32 board (the target), int32 channel
                {
                    uint board = m_In.ReadUInt32();
                    int c = ReadChannel();
                    board = (m_State.Family == eFamily.Phoenix) ? 0 : board;
                    Require(board < m_State.TargetCount);
                    WriteCoefficients(m_State.Active((int)board), c);
                    return RESULT_OK;
                }

                case 112:   // GET_THEORETICAL_CALIBRATION_COEFFICENTS
                    WriteCoefficients(m_State.Theoretical(m_State.Target), 0);
                    return RESULT_OK;

                case 113:   // CALIBRATE_STOP
                case 125:   // CALIBRATE_DI_UPDATE_CHANGES
                    return RESULT_OK;

                case 120:   // CALIBRATE_DI_READ_DATE_PERF_BY
                    m_Out.Write(m_State.DigCalInfo);
                    return RESULT_OK;

                case 121:   // CALIBRATE_DI_REGISTER_VALUES: int32 command, float32 threshold
                {
                    int cmd = m_In.ReadInt32();
                    float threshold = m_In.ReadSingle();
                    Require(cmd >= 0 && cmd <= 4);
                    int[] values = new int[8];
                    m_Out.Write(m_State.DigCalRegister(cmd, threshold, values));
                    m_Out.Write((uint)values.Length);
                    WriteInts(values);
                    return RESULT_OK;
                }

                case 122:   // CALIBRATE_DI_READ_COMP_VALUES: int32 index
                {
                    int[][] values = m_State.GetCompValues(m_In.ReadInt32());
                    m_Out.Write(values[0].Length);
                    WriteInts(values[0]);
                    WriteInts(values[1]);
                    return RESULT_OK;
                }

                case 123:   // CALIBRATE_DI_WRITE_COMP_VALUES: int32 n, index, n pos, n neg
                {
                    Require(m_DataLen >= 8);
                    int n = m_In.ReadInt32();
                    int index = m_In.ReadInt32();
                    Require(n >= 0 && n <= 64 && m_DataLen == 8 + 8 * n);
                    m_State.SetCompValues(index, ReadInts(n), ReadInts(n));
                    return RESULT_OK;
                }

                case 124:   // CALIBRATE_DI_WRITE_CALSIGNOFF
                    m_State.DigCalInfo = m_In.ReadBytes(10);
                    return RESULT_OK;

                case 150:   // CALIBRATE_FALCON_OPTIONS: int32 target, int32 filter
                {
                    int target = m_In.ReadInt32();
                    Require(m_State.SetOptions(target, m_In.ReadInt32()));
                    return RESULT_OK;
                }

                case 200:   // FLASH_PREPARE_BUFFER_FOR_CODE
                case 201:   // FLASH_DOWNLOAD_CODE
                case 202:   // FLASH_CHECK_SUM_VALIDATE_CODE
                case 203:   // FLASH_WRITE_CODE
                    return Flash();

                case 204:   // BOARD_REBOOT: the reply goes out, then the board starts again
                    m_State.Reboot();
                    m_Flash.Clear();
                    return RESULT_OK;

                default:
                    return RESULT_UNKNOWN;
            }
        }

        private int[] ReadInts(int count)
        {
            int[] values = new int[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = m_In.ReadInt32();
            }
            return values;
        }

        private void WriteInts(int[] values)
        {
            foreach (int value in values)
            {
                m_Out.Write(value);
            }
        }

        private void WriteCoefficients(CoeffSet set, int c)
        {
            m_Out.Write((uint)BenchState.RangeCount);
            for (int r = 0; r < BenchState.RangeCount; r++)
            {
                m_Out.Write(set.Gain[c, r]);
            }
            for (int r = 0; r < BenchState.RangeCount; r++)
            {
                m_Out.Write(set.Offset[c, r]);
            }
        }

        /// <summary>
        /// 16: uint32 N, N voltages; 103: uint32 N, then N each of mean, max, min, std, rms.
        /// </summary>
        private int ReadAdcValues(bool bStatistics)
        {
            int n = m_In.ReadInt32();
            Require(n >= 1 && n <= BenchState.Channels);
            float[,] columns = new float[5, n];
            for (int c = 0; c < n; c++)
            {
                double[] statistics = m_State.Statistics(c);
                for (int column = 0; column < 5; column++)
                {
                    columns[column, c] = (float)statistics[column];
                }
            }
            m_Out.Write((uint)n);
            for (int column = 0; column < (bStatistics ? 5 : 1); column++)
            {
                for (int c = 0; c < n; c++)
                {
                    m_Out.Write(columns[column, c]);
                }
            }
            return RESULT_OK;
        }

        /// <summary>
        /// Falcon slots 0..2 read as type 10 or 20; am2 answers type 30 slot 0; all else fails.
        /// </summary>
        private int ReadExpansion()
        {
            uint type = m_In.ReadUInt32();
            uint slot = m_In.ReadUInt32();
            if (m_State.Family == eFamily.Falcon && (type == 10 || type == 20) && slot <= 2)
            {
                m_Out.Write(m_State.Expansions[slot]);
                return RESULT_OK;
            }
            Require(m_State.Family == eFamily.Am2 && type == 30 && slot == 0);
            m_Out.Write(BenchState.MakeExpansion(30, 1));
            return RESULT_OK;
        }

        #endregion

        #region Flash download and DDR2 test

        /// <summary>
        /// 200 prepares a buffer per target, 201 fills it, 202 checks the byte sum, 203 commits.
        /// </summary>
        private int Flash()
        {
            Require(m_SubCmd != 201 || m_DataLen >= 12);
            uint target = m_In.ReadUInt32();
            Require(target == 1 || target == 11 || target == 15);
            FlashBuffer buffer;
            m_Flash.TryGetValue(target, out buffer);

            switch (m_SubCmd)
            {
                case 200:
                {
                    uint length = m_In.ReadUInt32();
                    Require(length <= FLASH_MAX_LENGTH);
                    buffer = new FlashBuffer();
                    buffer.Data = new byte[length];
                    m_Flash[target] = buffer;
                    return RESULT_OK;
                }

                case 201:
                {
                    uint offset = m_In.ReadUInt32();
                    uint length = m_In.ReadUInt32();
                    Require(length <= 1000 && m_DataLen == 12 + length);
                    if (buffer == null)
                    {
                        return RESULT_SEQUENCE;
                    }
                    Require((ulong)offset + length <= (ulong)buffer.Data.Length);
                    m_In.ReadBytes((int)length).CopyTo(buffer.Data, (int)offset);
                    buffer.bChecksumOk = false;
                    return RESULT_OK;
                }

                case 202:
                {
                    uint checksum = m_In.ReadUInt32();
                    if (buffer == null)
                    {
                        return RESULT_SEQUENCE;
                    }
                    uint sum = 0;
                    foreach (byte b in buffer.Data)
                    {
                        sum += b;
                    }
                    buffer.bChecksumOk = (sum == checksum);
                    return buffer.bChecksumOk ? RESULT_OK : RESULT_CHECKSUM;
                }

                default:
                    if (buffer == null || !buffer.bChecksumOk)
                    {
                        return RESULT_SEQUENCE;
                    }
                    // committed; the revisions stay as they are
                    m_Flash.Remove(target);
                    return RESULT_OK;
            }
        }

        /// <summary>
        /// Streams PROGRESS_UPDATE 0, 10 .. 100 %, one FAILED_MEMORY when the range runs past the
        /// end of the 256 MiB from MemoryBase, and ends with TEST_DONE (the final reply).
        /// </summary>
        private int MemoryTest()
        {
            uint test = m_In.ReadUInt32();
            uint start = m_In.ReadUInt32();
            uint length = m_In.ReadUInt32();
            Require(test >= 1 && test <= 4);
            uint end = BenchState.MemoryBase + BenchState.MemorySize;
            bool bFail = (ulong)start + length > end;
            uint failAddress = Math.Max(start, end);
            ulong failPercent = (length == 0) ? 0 : ((ulong)failAddress - start) * 100 / length;
            bool bReported = false;
            for (uint percent = 0; percent <= 100; percent += 10)
            {
                Stream(1, percent);
                if (bFail && !bReported && percent >= failPercent)
                {
                    Stream(2, failAddress, Pattern(test, failAddress), 0);
                    bReported = true;
                }
            }
            m_Out.Write(3u);
            m_Out.Write(bFail ? 1u : 0u);
            return RESULT_OK;
        }

        /// <summary>
        /// The word each test expects at an address: fill, address, walking one, byte strobe.
        /// </summary>
        private static uint Pattern(uint test, uint address)
        {
            switch (test)
            {
                case 1:
                    return 0xA5A5A5A5;
                case 2:
                    return address;
                case 3:
                    return 1u << (int)((address / 4) % 32);
                default:
                    return 0x00FF00FF;
            }
        }

        #endregion
    }
}
