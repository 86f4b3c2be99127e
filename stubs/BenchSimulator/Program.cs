// Part of the bench stand-in that replaces the test board and the GPIB-LAN adapter with its
// voltage source: the command line and the start of both sides.
using System;
using System.Globalization;
using System.Net.Sockets;

namespace BenchSimulator
{
    /// <summary>
    /// Turns the command line into BenchOptions and starts the bench from it: one BenchState is
    /// built from the options and shared by the GPIB side and the board side, which are started in
    /// that order before control passes to the board side's Run. Every option takes the following
    /// argument as its value, and each --fault adds one fault. A bad option or value prints the
    /// reason and the usage and exits with 2, and a socket error while starting exits with 1.
    /// </summary>
    internal class BenchOptions
    {
        #region Fields

        public int Port = 6000;
        public eFamily Family = eFamily.Phoenix;
        public double NoiseMv = 0.2;
        public double[] GainFault = new double[BenchState.Channels];
        public double[] OffsetFault = new double[BenchState.Channels];
        public uint DiStuck;
        public double CutoffFactor = 1.0;
        public bool[] ViBlank = new bool[3];
        public string FaultText = "";

        #endregion

        #region Parsing

        public const string Usage =
            "usage: BenchSimulator [--port N] [--board phoenix|falcon|am2] [--noise MV]\n" +
            "                      [--fault gain:CH=A|offset:CH=E|di-stuck:N|cutoff=K|vi-blank:N]...";

        public BenchOptions()
        {
            for (int c = 0; c < BenchState.Channels; c++)
            {
                GainFault[c] = 1.0;
            }
        }

        /// <summary>
        /// Parses the command line; throws FormatException with the reason on a bad argument.
        /// </summary>
        public static BenchOptions Parse(string[] args)
        {
            BenchOptions options = new BenchOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string strValue = (i + 1 < args.Length) ? args[i + 1] : null;
                if (strValue == null)
                {
                    throw new FormatException(String.Format("{0} needs a value", args[i]));
                }
                switch (args[i])
                {
                    case "--port":
                        options.Port = (int)Number(strValue, 1, 65535);
                        break;
                    case "--board":
                        int index = Array.IndexOf(new string[] { "phoenix", "falcon", "am2" }, strValue.ToLowerInvariant());
                        if (index < 0)
                        {
                            throw new FormatException("unknown board " + strValue);
                        }
                        options.Family = (eFamily)(index + 1);
                        break;
                    case "--noise":
                        options.NoiseMv = Number(strValue, 0, 1e6);
                        break;
                    case "--fault":
                        options.AddFault(strValue);
                        break;
                    default:
                        throw new FormatException("unknown option " + args[i]);
                }
                i++;
            }
            return options;
        }

        private void AddFault(string strFault)
        {
            string[] parts = strFault.Split(new char[] { ':', '=' });
            string strKind = parts[0].ToLowerInvariant();
            if (strKind == "gain" && parts.Length == 3)
            {
                GainFault[(int)Number(parts[1], 0, 11)] = Number(parts[2], -1e6, 1e6);
            }
            else if (strKind == "offset" && parts.Length == 3)
            {
                OffsetFault[(int)Number(parts[1], 0, 11)] = Number(parts[2], -1e6, 1e6);
            }
            else if (strKind == "di-stuck" && parts.Length == 2)
            {
                DiStuck |= 1u << (int)Number(parts[1], 0, 11);
            }
            else if (strKind == "cutoff" && parts.Length == 2)
            {
                CutoffFactor = Number(parts[1], 1e-6, 1e6);
            }
            else if (strKind == "vi-blank" && parts.Length == 2)
            {
                ViBlank[(int)Number(parts[1], 0, 2)] = true;
            }
            else
            {
                throw new FormatException("unknown fault " + strFault);
            }
            FaultText += (FaultText.Length > 0 ? " " : "") + strFault;
        }

        private static double Number(string strText, double min, double max)
        {
            double value;
            if (!Double.TryParse(strText, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ||
                value < min || value > max)
            {
                throw new FormatException(String.Format("bad number {0} (expected {1}..{2})", strText, min, max));
            }
            return value;
        }

        #endregion
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            BenchOptions options;
            try
            {
                options = BenchOptions.Parse(args);
            }
            catch (FormatException ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(BenchOptions.Usage);
                return 2;
            }

            BenchState state = new BenchState(options);
            GpibSide gpib = new GpibSide(state);
            BoardSide board = new BoardSide(state, options.Port);
            try
            {
                gpib.Start();
                board.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine(String.Format("cannot listen: {0}", ex.Message));
                return 1;
            }

            Console.WriteLine(String.Format(CultureInfo.InvariantCulture,
                "BenchSimulator: {0} board on UDP 127.0.0.1:{1}, GPIB-LAN adapter on TCP 127.0.0.1:{2}, noise {3} mV, faults: {4}",
                options.Family.ToString().ToLowerInvariant(), options.Port, GpibSide.Port, options.NoiseMv,
                options.FaultText.Length > 0 ? options.FaultText : "none"));
            Console.Out.Flush();

            board.Run();
            return 0;
        }
    }
}
