// Part of the bench stand-in that replaces the test board and the GPIB-LAN adapter with its
// voltage source: the one state both sides share (source output and board state), with the
// arithmetic that turns it into readings. Callers hold Lock around every use.
using System;
using System.Collections.Generic;

namespace BenchSimulator
{
    internal enum eFamily
    {
        Phoenix = 1,
        Falcon = 2,
        Am2 = 3,
    }

    /// <summary>
    /// Analog channel setups: 0..6 are the board's own numbers (also the digital input modes),
    /// CAL is the calibration path that PREPARE and the front-end connection select.
    /// </summary>
    internal enum eSetup
    {
        Diff = 0,
        Se1M = 1,
        Se100K = 2,
        Se10K = 3,
        SeNone = 4,
        Disconnect = 5,
        Short = 6,
        Cal = 7,
    }

    internal enum eTargetKind
    {
        Am,         // phoenix AM
        Base,       // C3-MP, AM2 Aux: offset in 10 V/32768 units before the gain
        Vi,         // C3-VI, AM2 AIN: offset-DAC code, 32768 = no shift
    }

    internal class CoeffSet
    {
        public float[,] Gain = new float[BenchState.Channels, BenchState.RangeCount];
        public float[,] Offset = new float[BenchState.Channels, BenchState.RangeCount];

        public CoeffSet Clone()
        {
            CoeffSet copy = new CoeffSet();
            copy.Gain = (float[,])Gain.Clone();
            copy.Offset = (float[,])Offset.Clone();
            return copy;
        }
    }

    internal class BenchState
    {
        #region Constants

        public const int Channels = 12;
        public const int RangeCount = 5;
        public static readonly int[] Ranges = { 1, 2, 5, 10, 50 };
        public const uint MemoryBase = 0xE0000000u;   // the Main DSP's DDR2 base the program offers
        public const uint MemorySize = 256u * 1024u * 1024u;

        public const string ModelHp = "HP3245A";
        public const string ModelFluke = "Fluke 5440B";
        public const string ModelAdr = "ADR6161";

        #endregion

        #region Fields

        public readonly object Lock = new object();

        private readonly BenchOptions m_Options;
        private readonly Random m_Random = new Random();
        private bool m_bHaveSpare;
        private double m_Spare;

        // voltage source, set by the GPIB side, which then calls SourceChanged
        public bool SrcOn = true;
        public bool SrcAc;
        public double SrcLevel;
        public double SrcAcVolts;
        public double SrcFreq;

        // board, volatile
        private int m_Filter;
        public eSetup[] Setup = new eSetup[Channels];
        public bool[] PodOn = new bool[Channels];
        public bool[] AuxIsOutput = new bool[4];
        public bool[] AuxHigh = new bool[4];
        private int[] m_Range = new int[Channels];
        private eSetup[] m_DiMode = new eSetup[Channels];
        private double m_DiThreshold = 2.5;
        private uint m_DiWord;
        private uint[] m_RiseCount = new uint[8];
        private uint[] m_FallCount = new uint[8];
        private uint m_DiReadCounter;

        // board, kept over a reboot
        private CoeffSet[] m_Working;
        private CoeffSet[] m_Active;
        private CoeffSet[] m_Persisted;
        public ushort[] DacGain = new ushort[Channels];
        public ushort[] DacOffset = new ushort[Channels];
        public byte[] Identity;
        public byte[] CalInfo;
        public byte[] DigCalInfo;
        public byte[][] Expansions;
        public byte[] AdcConfig = new byte[20];
        private Dictionary<int, int[][]> m_CompValues = new Dictionary<int, int[][]>();

        #endregion

        #region Construction and reboot

        public BenchState(BenchOptions options)
        {
            m_Options = options;
            Model = ModelHp;
            int targets = TargetCount;
            m_Working = new CoeffSet[targets];
            m_Active = new CoeffSet[targets];
            m_Persisted = new CoeffSet[targets];
            for (int t = 0; t < targets; t++)
            {
                m_Persisted[t] = Theoretical(t);
                m_Active[t] = m_Persisted[t].Clone();
            }
            for (int c = 0; c < Channels; c++)
            {
                DacGain[c] = 0x8000;
                DacOffset[c] = 0x8000;
            }
            Identity = MakeIdentity();
            CalInfo = MakeCalInfo();
            DigCalInfo = MakeCalInfo();
            Expansions = new byte[3][];
            for (int slot = 0; slot < 3; slot++)
            {
                Expansions[slot] = options.ViBlank[slot] ? Blank(28) : MakeExpansion(20, (uint)(101 + slot));
            }
            Reboot();
        }

        /// <summary>
        /// Resets the volatile state; identity, calibration info, expansion slots and the active
        /// and persisted coefficients stay.
        /// </summary>
        public void Reboot()
        {
            for (int t = 0; t < TargetCount; t++)
            {
                m_Working[t] = m_Persisted[t].Clone();
            }
            for (int c = 0; c < Channels; c++)
            {
                Setup[c] = eSetup.Disconnect;
                m_Range[c] = 10;
                PodOn[c] = true;
                m_DiMode[c] = eSetup.Disconnect;
            }
            Array.Clear(AuxIsOutput, 0, 4);
            Array.Clear(AuxHigh, 0, 4);
            m_Filter = 0;
            Target = 0;
            m_DiThreshold = 2.5;
            Array.Clear(m_RiseCount, 0, 8);
            Array.Clear(m_FallCount, 0, 8);
            m_DiWord = ComputeDigitalInputs();
        }

        #endregion

        #region Family and targets

        public eFamily Family
        {
            get { return m_Options.Family; }
        }

        public int TargetCount
        {
            get { return Family == eFamily.Phoenix ? 1 : (Family == eFamily.Falcon ? 4 : 2); }
        }

        public int Target
        {
            get;
            private set;
        }

        public eTargetKind Kind(int target)
        {
            if (Family == eFamily.Phoenix)
            {
                return eTargetKind.Am;
            }
            return target == 0 ? eTargetKind.Base : eTargetKind.Vi;
        }

        /// <summary>
        /// Returns false for a target or filter the family does not have; the phoenix ignores the
        /// target.
        /// </summary>
        public bool SetOptions(int target, int filter)
        {
            if (target == -1 || Family == eFamily.Phoenix)
            {
                target = 0;
            }
            if (target < 0 || target >= TargetCount || filter < 0 || filter > 3)
            {
                return false;
            }
            Target = target;
            m_Filter = filter;
            return true;
        }

        public static int RangeIndex(int fs)
        {
            return Array.IndexOf(Ranges, fs);
        }

        #endregion

        #region Voltage source

        /// <summary>
        /// The model whose dialect the last setting command used.
        /// </summary>
        public string Model
        {
            get;
            private set;
        }

        public double SourceDc
        {
            get { return (SrcOn && !SrcAc) ? SrcLevel : 0.0; }
        }

        public double SourcePeak
        {
            get { return (SrcOn && SrcAc) ? SrcAcVolts / 2.0 : 0.0; }      // APPLY ACV is peak-to-peak
        }

        /// <summary>
        /// What OUTPUT? and GOUT report: the DC level, or the AC setting in AC mode, 0 in standby.
        /// </summary>
        public double OutputVolts
        {
            get { return SrcOn ? (SrcAc ? SrcAcVolts : SrcLevel) : 0.0; }
        }

        /// <summary>
        /// Called after a setting command of strModel's dialect changed the source.
        /// </summary>
        public void SourceChanged(string strModel)
        {
            Model = strModel;
            RefreshDigitalInputs();
        }

        #endregion

        #region Analog inputs

        public void SetAllSetups(eSetup setup)
        {
            for (int c = 0; c < Channels; c++)
            {
                Setup[c] = setup;
            }
        }

        public void SetRange(int c, int fs, bool bConnect)
        {
            m_Range[c] = fs;
            if (bConnect && Setup[c] == eSetup.Disconnect)
            {
                Setup[c] = eSetup.Cal;
            }
        }

        public uint AuxWord
        {
            get
            {
                uint word = 0;
                for (int n = 0; n < 4; n++)
                {
                    word |= (AuxHigh[n] ? 1u : 0u) << n;
                    word |= (AuxIsOutput[n] ? 1u : 0u) << (4 + n);
                }
                return word;
            }
        }

        /// <summary>
        /// Decodes AINPUT_SETUP: raw 0..6, anything larger is the Falcon switch bitmask.
        /// </summary>
        public static eSetup DecodeSetup(uint setting)
        {
            if (setting <= 6)
            {
                return (eSetup)setting;
            }
            if ((setting & 0x0100) != 0)
            {
                return eSetup.Short;
            }
            if ((setting & 0x0200) == 0)
            {
                return eSetup.Disconnect;
            }
            if ((setting & 0x0020) != 0)
            {
                return eSetup.Se1M;
            }
            if ((setting & 0x0010) != 0)
            {
                return eSetup.Se100K;
            }
            if ((setting & 0x0040) != 0)
            {
                return eSetup.Se10K;
            }
            return (setting & 0x0002) != 0 ? eSetup.SeNone : eSetup.Diff;
        }

        /// <summary>
        /// A series 100 kOhm into the input impedance of each setup, indexed by eSetup.
        /// </summary>
        private static readonly double[] s_Transfer = { 1.0, 1.0 / 1.1, 0.5, 1.0 / 11.0, 1.0, 0.0, 0.0, 1.0 };

        private double FilterResponse()
        {
            double[] cutoffs = (Family == eFamily.Falcon)
                ? new double[] { 250000.0, 15000.0, 25000.0, 56000.0 }
                : new double[] { 165000.0, 13000.0, 22900.0, 49200.0 };
            double fc = m_Options.CutoffFactor * cutoffs[m_Filter];
            double ratio = SrcFreq / fc;
            return 1.0 / Math.Sqrt(1.0 + ratio * ratio);
        }

        /// <summary>
        /// The input of channel c: a DC part and the amplitude of the AC part.
        /// </summary>
        private void AnalogInput(int c, out double dc, out double acAmplitude)
        {
            dc = 0.0;
            acAmplitude = 0.0;
            if (Family == eFamily.Am2 && !PodOn[c])
            {
                return;
            }
            eSetup setup = Setup[c];
            if (c < 4 && AuxIsOutput[c] && setup != eSetup.Disconnect && setup != eSetup.Short)
            {
                dc = AuxHigh[c] ? 5.0 : 0.0;
                return;
            }
            double t = s_Transfer[(int)setup];
            dc = t * SourceDc;
            acAmplitude = t * SourcePeak * FilterResponse();
        }

        private double GainFactor(int c, int ri)
        {
            double gain = m_Working[Target].Gain[c, ri];
            if (Kind(Target) == eTargetKind.Vi && Family == eFamily.Am2)
            {
                gain /= 32768.0;
            }
            return gain;
        }

        /// <summary>
        /// The reading of channel c on range fs for an input vin, noise included, clipped.
        /// </summary>
        private double Reading(int c, int fs, double vin)
        {
            int ri = RangeIndex(fs);
            double g = GainFactor(c, ri);
            double offset = m_Working[Target].Offset[c, ri];
            double a = m_Options.GainFault[c];
            double e = m_Options.OffsetFault[c];
            double reading;
            switch (Kind(Target))
            {
                case eTargetKind.Am:
                    reading = g * a * vin + e - (offset + 32768.0) * fs / 32768.0;
                    break;
                case eTargetKind.Base:
                    reading = g * (a * vin + e - offset * 10.0 / 32768.0);
                    break;
                default:
                    reading = g * (a * vin + e + (offset - 32768.0) * fs / 32768.0);
                    break;
            }
            reading += Gauss() * Sigma;
            return Math.Max(-1.2 * fs, Math.Min(1.2 * fs, reading));
        }

        /// <summary>
        /// PTACT_AINPUT_READ: the reading (the mean in AC mode) on the requested range.
        /// </summary>
        public double ReadChannel(int c, int fs)
        {
            double dc, ac;
            AnalogInput(c, out dc, out ac);
            return Reading(c, fs, dc);
        }

        /// <summary>
        /// CALIBRATE_READ_ADC_VALUES statistics of channel c on its range, from one draw: mean,
        /// max, min, standard deviation and RMS (a is the amplitude of the AC part, 0 in DC).
        /// </summary>
        public double[] Statistics(int c)
        {
            double dc, ac;
            AnalogInput(c, out dc, out ac);
            int fs = m_Range[c];
            double mean = Reading(c, fs, dc);
            double a = Math.Abs(GainFactor(c, RangeIndex(fs)) * m_Options.GainFault[c] * ac);
            double s = Sigma;
            return new double[]
            {
                mean, mean + a + 3.0 * s, mean - a - 3.0 * s,
                Math.Sqrt(a * a / 2.0 + s * s), Math.Sqrt(mean * mean + a * a / 2.0 + s * s),
            };
        }

        #endregion

        #region Coefficients

        /// <summary>
        /// The defaults of a target: AM G 1, O -32768; C3-MP and AM2 Aux G 1, O 0; C3-VI G 1 and
        /// AM2 AIN G 32768, O 32768.
        /// </summary>
        public CoeffSet Theoretical(int target)
        {
            eTargetKind kind = Kind(target);
            float gain = (kind == eTargetKind.Vi && Family == eFamily.Am2) ? 32768.0f : 1.0f;
            float offset = (kind == eTargetKind.Am) ? -32768.0f : (kind == eTargetKind.Base ? 0.0f : 32768.0f);
            CoeffSet set = new CoeffSet();
            for (int c = 0; c < Channels; c++)
            {
                for (int r = 0; r < RangeCount; r++)
                {
                    set.Gain[c, r] = gain;
                    set.Offset[c, r] = offset;
                }
            }
            return set;
        }

        public CoeffSet Working
        {
            get { return m_Working[Target]; }
        }

        public CoeffSet Active(int target)
        {
            return m_Active[target];
        }

        public void LoadTheoretical()
        {
            m_Working[Target] = Theoretical(Target);
        }

        public void Apply(int c, uint mask)
        {
            for (int r = 0; r < RangeCount; r++)
            {
                if ((mask & (1u << r)) != 0)
                {
                    m_Active[Target].Gain[c, r] = m_Working[Target].Gain[c, r];
                    m_Active[Target].Offset[c, r] = m_Working[Target].Offset[c, r];
                }
            }
        }

        public void Persist()
        {
            for (int t = 0; t < TargetCount; t++)
            {
                m_Persisted[t] = m_Active[t].Clone();
            }
        }

        #endregion

        #region Digital inputs and digital calibration

        public void SetDigitalMode(int n, eSetup mode)
        {
            m_DiMode[n] = mode;
            RefreshDigitalInputs();
        }

        public void SetThreshold(double volts)
        {
            m_DiThreshold = volts;
            RefreshDigitalInputs();
        }

        private uint ComputeDigitalInputs()
        {
            int count = (Family == eFamily.Falcon) ? 8 : 12;
            uint word = 0;
            for (int n = 0; n < count; n++)
            {
                bool bStuck = (m_Options.DiStuck & (1u << n)) != 0;
                bool bHigh = m_DiMode[n] != eSetup.Disconnect &&
                    s_Transfer[(int)m_DiMode[n]] * SourceDc + Gauss() * Sigma > m_DiThreshold;
                if (bStuck || bHigh)
                {
                    word |= 1u << n;
                }
            }
            return word;
        }

        /// <summary>
        /// Re-evaluates the inputs and counts the edges of inputs 0..7; returns the new word.
        /// </summary>
        public uint RefreshDigitalInputs()
        {
            uint word = ComputeDigitalInputs();
            uint changed = word ^ m_DiWord;
            for (int n = 0; n < 8; n++)
            {
                if ((changed & (1u << n)) != 0)
                {
                    ((word & (1u << n)) != 0 ? m_RiseCount : m_FallCount)[n]++;
                }
            }
            m_DiWord = word;
            return word;
        }

        /// <summary>
        /// CALIBRATE_DI_REGISTER_VALUES: fills 8 values for cmd 0..4 and returns the read counter.
        /// </summary>
        public uint DigCalRegister(int cmd, double threshold, int[] values)
        {
            m_DiReadCounter++;
            for (int n = 0; n < 8; n++)
            {
                switch (cmd)
                {
                    case 0:
                    case 1:
                        double centre = (cmd == 0 ? 64.0 : 62.0) + 8.0 * threshold;
                        int jitter = (int)Math.Round(Gauss() * m_Options.NoiseMv);
                        values[n] = (int)Math.Round(centre, MidpointRounding.AwayFromZero) + n + jitter;
                        break;
                    case 2:
                        values[n] = (int)m_FallCount[n];
                        break;
                    case 3:
                        values[n] = (int)m_RiseCount[n];
                        break;
                    default:
                        m_RiseCount[n] = 0;
                        m_FallCount[n] = 0;
                        values[n] = 0;
                        break;
                }
            }
            return m_DiReadCounter;
        }

        public void SetCompValues(int index, int[] pos, int[] neg)
        {
            m_CompValues[index] = new int[][] { pos, neg };
        }

        public int[][] GetCompValues(int index)
        {
            int[][] values;
            if (!m_CompValues.TryGetValue(index, out values))
            {
                values = new int[][] { new int[8], new int[8] };
            }
            return values;
        }

        #endregion

        #region Identity data

        private static byte[] Date(int day, int month, int year)
        {
            byte[] date = new byte[6];
            BitConverter.GetBytes((ushort)day).CopyTo(date, 0);
            BitConverter.GetBytes((ushort)month).CopyTo(date, 2);
            BitConverter.GetBytes((ushort)year).CopyTo(date, 4);
            return date;
        }

        private static byte[] Blank(int length)
        {
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                data[i] = 0xFF;
            }
            return data;
        }

        private static byte[] MakeIdentity()
        {
            byte[] id = new byte[40];
            new byte[] { 0x00, 0x09, 0x1F, 0x00, 0x00, 0x01 }.CopyTo(id, 0);
            BitConverter.GetBytes(1u).CopyTo(id, 6);
            Date(15, 1, 2020).CopyTo(id, 10);
            BitConverter.GetBytes(0x0F0Fu).CopyTo(id, 16);
            Date(15, 1, 2020).CopyTo(id, 28);
            new byte[] { 0x00, 0x09, 0x1F, 0x00, 0x00, 0x02 }.CopyTo(id, 34);
            return id;
        }

        public static byte[] MakeExpansion(uint boardType, uint serial)
        {
            byte[] data = new byte[28];
            BitConverter.GetBytes(boardType).CopyTo(data, 0);
            BitConverter.GetBytes(serial).CopyTo(data, 4);
            Date(15, 1, 2020).CopyTo(data, 16);
            Date(15, 1, 2020).CopyTo(data, 22);
            return data;
        }

        private static byte[] MakeCalInfo()
        {
            byte[] info = new byte[10];
            Date(1, 6, 2021).CopyTo(info, 0);
            new byte[] { (byte)'S', (byte)'I', (byte)'M', 0 }.CopyTo(info, 6);
            return info;
        }

        /// <summary>
        /// A falcon VI slot whose flash is blank (BoardType all 0xFF).
        /// </summary>
        public bool SlotBlank(int slot)
        {
            return BitConverter.ToUInt32(Expansions[slot], 0) == 0xFFFFFFFF;
        }

        #endregion

        #region Noise

        private double Sigma
        {
            get { return m_Options.NoiseMv / 1000.0; }
        }

        /// <summary>
        /// A standard normal draw (Box-Muller).
        /// </summary>
        public double Gauss()
        {
            if (m_bHaveSpare)
            {
                m_bHaveSpare = false;
                return m_Spare;
            }
            double u1 = 1.0 - m_Random.NextDouble();
            double u2 = m_Random.NextDouble();
            double radius = Math.Sqrt(-2.0 * Math.Log(u1));
            m_Spare = radius * Math.Sin(2.0 * Math.PI * u2);
            m_bHaveSpare = true;
            return radius * Math.Cos(2.0 * Math.PI * u2);
        }

        #endregion
    }
}
