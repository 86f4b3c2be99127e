// Part of the bench stand-in that replaces the test board and the GPIB-LAN adapter with its
// voltage source: the adapter's TCP port, with the HP3245A, Fluke 5440B and ADR6161 dialects.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace BenchSimulator
{
    internal class GpibSide
    {
        #region Fields

        /// <summary>
        /// Fixed by the program's GPIB-LAN transport.
        /// </summary>
        public const int Port = 1234;

        private static readonly Regex s_AdrLevel = new Regex(@"^D([-+]?[0-9.]+(E[-+]?[0-9]+)?)V$");

        private readonly BenchState m_State;
        private TcpListener m_Listener;

        #endregion

        #region Connections

        public GpibSide(BenchState state)
        {
            m_State = state;
        }

        public void Start()
        {
            // This stub listens only on the loopback address, so the program must reach the
            // adapter on this machine, whereas a real GPIB-LAN adapter answers on its own network
            // address.
            m_Listener = new TcpListener(IPAddress.Loopback, Port);
            m_Listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                try
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    Thread thread = new Thread(() => Serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
                catch (SocketException ex)
                {
                    Console.Error.WriteLine(String.Format("GPIB accept failed: {0}", ex.Message));
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Reads lines ending in \n (\r ignored) and answers queries with one line in one send.
        /// </summary>
        private void Serve(TcpClient client)
        {
            Socket socket = client.Client;
            byte[] buffer = new byte[1024];
            StringBuilder line = new StringBuilder();
            try
            {
                int count;
                while ((count = socket.Receive(buffer)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        char ch = (char)buffer[i];
                        if (ch == '\n')
                        {
                            string strReply = Execute(line.ToString().Trim());
                            line.Length = 0;
                            if (strReply != null)
                            {
                                socket.Send(Encoding.ASCII.GetBytes(strReply + "\n"));
                            }
                        }
                        else if (ch != '\r')
                        {
                            line.Append(ch);
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // the client went away
            }
            finally
            {
                client.Close();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Carries out one line; returns the reply of a query, or null.
        /// </summary>
        private string Execute(string strLine)
        {
            // "++addr N" and the adapter's other lines: the one source answers at every address
            if (strLine.Length == 0 || strLine.StartsWith("++"))
            {
                return null;
            }
            string strCommand = strLine.ToUpperInvariant();
            string strModel = null;
            double value;
            lock (m_State.Lock)
            {
                switch (strCommand)
                {
                    case "ID?":
                    case "*IDN?":
                        return m_State.Model;
                    case "OUTPUT?":
                    case "GOUT":
                        return m_State.OutputVolts.ToString("0.000000E+00", CultureInfo.InvariantCulture);
                    case "RST":         // HP3245A: no standby
                    case "RESET":       // Fluke 5440B: standby
                        m_State.SrcOn = (strCommand == "RST");
                        m_State.SrcAc = false;
                        m_State.SrcLevel = 0.0;
                        strModel = (strCommand == "RST") ? BenchState.ModelHp : BenchState.ModelFluke;
                        break;
                    case "OPER":
                    case "STBY":
                        m_State.SrcOn = (strCommand == "OPER");
                        strModel = BenchState.ModelFluke;
                        break;
                    case "OP,E":
                    case "SB,H":
                        m_State.SrcOn = (strCommand == "OP,E");
                        strModel = BenchState.ModelAdr;
                        break;
                }

                string strDcModel = Argument(strCommand, "APPLY DCV", out value) ? BenchState.ModelHp
                    : (Argument(strCommand, "SOUT", out value) ? BenchState.ModelFluke
                    : (AdrLevel(strCommand, out value) ? BenchState.ModelAdr : null));
                if (strDcModel != null)
                {
                    m_State.SrcAc = false;
                    m_State.SrcLevel = value;
                    strModel = strDcModel;
                }
                else if (Argument(strCommand, "APPLY ACV", out value))
                {
                    m_State.SrcAc = true;
                    m_State.SrcAcVolts = value;
                    strModel = BenchState.ModelHp;
                }
                else if (Argument(strCommand, "FREQ", out value))
                {
                    m_State.SrcFreq = value;
                    strModel = BenchState.ModelHp;
                }

                if (strModel != null)
                {
                    m_State.SourceChanged(strModel);
                }
            }
            return null;
        }

        /// <summary>
        /// True when strCommand is the word followed by blanks and one number.
        /// </summary>
        private static bool Argument(string strCommand, string strWord, out double value)
        {
            value = 0.0;
            if (!strCommand.StartsWith(strWord + " "))
            {
                return false;
            }
            string strNumber = strCommand.Substring(strWord.Length).Trim();
            return Double.TryParse(strNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The ADR6161 level command, e.g. D-5.0V.
        /// </summary>
        private static bool AdrLevel(string strCommand, out double value)
        {
            value = 0.0;
            Match match = s_AdrLevel.Match(strCommand);
            return match.Success && Double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        #endregion
    }
}
