/*
 * Sends framed command datagrams to a board over a connected UDP socket and waits for the matching
 * reply, with every exchange serialised on one lock. Connect opens the socket and runs a handshake
 * whose reply gives the board family; only after that is the link marked connected. Disconnect
 * tells the board and closes the socket. Each public send or receive takes m_Lock and goes through
 * Send, Receive, or Transact, which pairs the two; Send drops stale datagrams before writing, and
 * Receive waits against one deadline while skipping replies meant for other commands. Failures are
 * reported to the form and returned as a zero-filled reply rather than thrown.
 */
using System;
using System.Net.Sockets;
using System.Text;
using ProductionTestControlsLib;

namespace QuadaLio
{
    /// <summary>
    /// The board link over UDP: one request per datagram, one reply per datagram. A request is
    /// int32 Cmd, int32 SubCmd, int32 DataLen and the data; a reply echoes Cmd and SubCmd, then
    /// holds a count, an int32 result at offset 12 and the payload from offset 16. Replies are
    /// returned raw, padded with zeros to at least 20 bytes; without a reply a zero-filled array
    /// comes back, so callers see byte 0 == 0.
    /// </summary>
    public class UdpDeviceInterface : IDeviceInterface
    {
        #region Members
        /// <summary>
        /// The request header is three int32 fields, Cmd, SubCmd and DataLen, written in the
        /// machine's byte order by BitConverter.
        /// </summary>
        private const int HEADER_SIZE = 12;
        /// <summary>
        /// The smallest reply handed back covers the header, the int32 result at offset 12 and one
        /// int32 payload word at 16, so callers can read offset 16 without a range check. For
        /// example, a 12-byte datagram comes back as 20 bytes with bytes 12 to 19 set to zero.
        /// </summary>
        private const int MIN_REPLY_SIZE = 20;
        /// <summary>
        /// The receive buffer is larger than any UDP payload, so one Receive always takes a whole
        /// datagram.
        /// </summary>
        private const int MAX_DATAGRAM_SIZE = 65536;

        private ProductionTestForm MyParent;
        private Socket m_Socket;
        /// <summary>
        /// Set only by a successful handshake in Connect and cleared by CloseSocket; IsConnected
        /// needs both this flag and an open socket.
        /// </summary>
        private bool m_bConnected;
        /// <summary>
        /// Zero whenever the link is closed; otherwise set from offset 16 of the handshake reply.
        /// </summary>
        private uint m_uiFamily;
        private int m_iSendTimeOutMs;
        private int m_iRecieveTimeOutMs;
        /// <summary>
        /// Guards the socket and the timeouts. It is held across a whole request and its reply, so
        /// two threads cannot take each other's replies.
        /// </summary>
        private readonly object m_Lock = new object();
        #endregion // Members

        public UdpDeviceInterface(ProductionTestForm Parent)
        {
            MyParent = Parent;
        }

        #region Properties
        public int SendCommandBufferMaxSize
        {
            get
            {
                return 1024;
            }
        }

        public bool IsConnected
        {
            get
            {
                return m_Socket != null && m_bConnected;
            }
        }

        /// <summary>
        /// The family the board gave in the last handshake: 1 Phoenix AM, 2 Falcon (C3), 3 AM2.
        /// </summary>
        public uint Family
        {
            get
            {
                return m_uiFamily;
            }
        }

        /// <summary>
        /// When set, timeouts and socket errors are not reported to the form.
        /// </summary>
        public bool Quiet
        {
            get;
            set;
        }
        #endregion // Properties

        #region Connection
        public bool Connect(string Server, int Port, int SendTimeOutMs, int RecieveTimeOutMs)
        {
            lock (m_Lock)
            {
                // Any earlier socket is closed first, so a failed reconnect leaves the link
                // disconnected rather than still attached to the old board.
                CloseSocket();
                m_iSendTimeOutMs = SendTimeOutMs;
                m_iRecieveTimeOutMs = RecieveTimeOutMs;
                try
                {
                    m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // Only the send timeout is set here; Receive sets ReceiveTimeout on every wait
                    // from its own deadline.
                    m_Socket.SendTimeout = SendTimeOutMs;
                    // Connecting a UDP socket sends nothing. It fixes the peer for Send and makes
                    // the socket accept datagrams only from that peer.
                    m_Socket.Connect(Server, Port);
                }
                catch (Exception ex)
                {
                    Report(String.Format("Unable to open the board link to {0}:{1}: {2}", Server, Port, ex.Message));
                    CloseSocket();
                    return false;
                }

                int BytesReceived;
                // The handshake runs while the lock is still held, so no other request can reach
                // the board before the family is known.
                byte[] pReply = Transact((int)eSOCKET_COMMANDS.UDP_CONNECT, 0, null, 0, RecieveTimeOutMs, out BytesReceived);
                // The zero-filled array returned on any failure has byte 0 equal to 0, so a
                // non-zero byte 0 rules out that array. A zero int32 result at offset 12 means the
                // board accepted the link, and the family follows at offset 16.
                if (pReply[0] != 0 && BitConverter.ToInt32(pReply, 12) == 0)
                {
                    m_uiFamily = BitConverter.ToUInt32(pReply, 16);
                    m_bConnected = true;
                }
                return m_bConnected;
            }
        }

        public void Disconnect()
        {
            lock (m_Lock)
            {
                if (m_bConnected)
                {
                    // The board is told only when the handshake had succeeded; the socket is
                    // closed in either case.
                    Send((int)eSOCKET_COMMANDS.UDP_DISCONNECT, 0, null, 0);
                }
                CloseSocket();
            }
        }

        private void CloseSocket()
        {
            // Both values are reset so that IsConnected and Family read as disconnected after any
            // close, including the one at the start of Connect.
            m_bConnected = false;
            m_uiFamily = 0;
            if (m_Socket != null)
            {
                m_Socket.Close();
                m_Socket = null;
            }
        }
        #endregion // Connection

        #region Send and wait for reply
        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd)
        {
            // An empty array with length 0 sends a header-only request with DataLen 0.
            return SendCommandAndWaitForReply(Cmd, SubCmd, new byte[0], 0);
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, out int BytesReceived)
        {
            return SendCommandAndWaitForReply(Cmd, SubCmd, new byte[0], 0, out BytesReceived);
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, int TimeOutMs)
        {
            return SendCommandAndWaitForReply(Cmd, SubCmd, new byte[0], 0, TimeOutMs);
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen, int TimeOutMs)
        {
            int BytesReceived;
            lock (m_Lock)
            {
                return Transact(Cmd, SubCmd, pData, DataLen, TimeOutMs, out BytesReceived);
            }
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, string strData, int iDataLen)
        {
            // The text is ASCII-encoded into a buffer of exactly iDataLen bytes: longer text is
            // cut off and shorter text is padded with zeros. For example, "AB" with iDataLen 4
            // sends 0x41 0x42 0x00 0x00.
            byte[] pData = new byte[iDataLen];
            byte[] pText = Encoding.ASCII.GetBytes(strData);
            Array.Copy(pText, pData, Math.Min(pText.Length, iDataLen));
            return SendCommandAndWaitForReply(Cmd, SubCmd, pData, iDataLen);
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen)
        {
            // Uses the receive timeout that was given to Connect.
            return SendCommandAndWaitForReply(Cmd, SubCmd, pData, DataLen, m_iRecieveTimeOutMs);
        }

        public byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen, out int BytesReceived)
        {
            lock (m_Lock)
            {
                return Transact(Cmd, SubCmd, pData, DataLen, m_iRecieveTimeOutMs, out BytesReceived);
            }
        }
        #endregion // Send and wait for reply

        #region Receive only
        public void RecieveCommandResponse(ref byte[] RcvReply, out int BytesReceived)
        {
            lock (m_Lock)
            {
                // Cmd -1 takes the first datagram that arrives, whatever command it echoes, and
                // nothing is sent beforehand.
                RcvReply = Receive(-1, -1, m_iRecieveTimeOutMs, true, out BytesReceived);
            }
        }

        public byte[] RecieveCommandResponse(int TimeOutMs)
        {
            int BytesReceived;
            lock (m_Lock)
            {
                return Receive(-1, -1, TimeOutMs, true, out BytesReceived);
            }
        }

        public byte[] RecieveCommandResponse(bool bAnnoy)
        {
            int BytesReceived;
            lock (m_Lock)
            {
                // bAnnoy decides whether a timeout or socket error is reported to the form.
                return Receive(-1, -1, m_iRecieveTimeOutMs, bAnnoy, out BytesReceived);
            }
        }
        #endregion // Receive only

        #region Send only
        public bool SendCommand(int Cmd, int SubCmd, byte[] pData, int DataLen)
        {
            return SendCommand(Cmd, SubCmd, pData, DataLen, m_iSendTimeOutMs);
        }

        public bool SendCommand(int Cmd, int SubCmd, byte[] pData, int DataLen, int TimeOutMs)
        {
            lock (m_Lock)
            {
                if (m_Socket == null)
                {
                    return false;
                }
                // The per-call timeout applies to this one send only; afterwards it is set back to
                // the value given to Connect.
                m_Socket.SendTimeout = TimeOutMs;
                bool bRetVal = Send(Cmd, SubCmd, pData, DataLen);
                if (m_Socket != null)
                {
                    m_Socket.SendTimeout = m_iSendTimeOutMs;
                }
                return bRetVal;
            }
        }

        public bool SendCommand(int Cmd, int SubCmd)
        {
            return SendCommand(Cmd, SubCmd, null, 0);
        }
        #endregion // Send only

        #region Private methods
        /// <summary>
        /// One request and its reply; the caller holds the lock.
        /// </summary>
        private byte[] Transact(int Cmd, int SubCmd, byte[] pData, int DataLen, int TimeOutMs, out int BytesReceived)
        {
            BytesReceived = 0;
            // A failed send returns the same zero-filled array and BytesReceived 0 as a timeout
            // does, so callers need only one failure check.
            if (!Send(Cmd, SubCmd, pData, DataLen))
            {
                return new byte[MIN_REPLY_SIZE];
            }
            return Receive(Cmd, SubCmd, TimeOutMs, true, out BytesReceived);
        }

        /// <summary>
        /// Sends one request. Datagrams still waiting from an earlier request are dropped first,
        /// so a late reply cannot be taken for the answer to this one.
        /// </summary>
        private bool Send(int Cmd, int SubCmd, byte[] pData, int DataLen)
        {
            if (m_Socket == null)
            {
                return false;
            }
            // DataLen bytes are taken from the start of pData. A DataLen larger than pData makes
            // Array.Copy throw, while a DataLen of 0 lets pData be null.
            byte[] pRequest = new byte[HEADER_SIZE + DataLen];
            BitConverter.GetBytes(Cmd).CopyTo(pRequest, 0);
            BitConverter.GetBytes(SubCmd).CopyTo(pRequest, 4);
            BitConverter.GetBytes(DataLen).CopyTo(pRequest, 8);
            if (DataLen > 0)
            {
                Array.Copy(pData, 0, pRequest, HEADER_SIZE, DataLen);
            }
            try
            {
                byte[] pStale = new byte[MAX_DATAGRAM_SIZE];
                // Available counts the bytes waiting, and each Receive takes one whole datagram,
                // so the loop empties the queue before the new request goes out.
                while (m_Socket.Available > 0)
                {
                    m_Socket.Receive(pStale);
                }
                m_Socket.Send(pRequest);
                return true;
            }
            catch (SocketException ex)
            {
                Report(String.Format("Board link error sending command 0x{0:X2} sub-command {1}: {2}", Cmd, SubCmd, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Receives one reply within TimeOutMs. With Cmd >= 0, replies that do not echo Cmd and
        /// SubCmd are dropped and the wait goes on.
        /// </summary>
        private byte[] Receive(int Cmd, int SubCmd, int TimeOutMs, bool bReport, out int BytesReceived)
        {
            BytesReceived = 0;
            if (m_Socket == null)
            {
                return new byte[MIN_REPLY_SIZE];
            }
            byte[] pBuffer = new byte[MAX_DATAGRAM_SIZE];
            // One deadline covers the whole wait, so skipped datagrams use up the timeout instead
            // of restarting it. For example, with 500 ms and a foreign reply arriving after 300
            // ms, the next Receive waits at most about 200 ms.
            DateTime Deadline = DateTime.Now.AddMilliseconds(TimeOutMs);
            try
            {
                while (true)
                {
                    int iRemainingMs = (int)(Deadline - DateTime.Now).TotalMilliseconds;
                    // The wait must stop at 0 or below, because a ReceiveTimeout of 0 would mean
                    // waiting forever.
                    if (iRemainingMs <= 0)
                    {
                        throw new SocketException((int)SocketError.TimedOut);
                    }
                    m_Socket.ReceiveTimeout = iRemainingMs;
                    int iLength = m_Socket.Receive(pBuffer);
                    // The 8-byte length check keeps BitConverter from reading past the end of a
                    // short datagram before Cmd and SubCmd are compared.
                    if (Cmd < 0 || (iLength >= 8 && BitConverter.ToInt32(pBuffer, 0) == Cmd && BitConverter.ToInt32(pBuffer, 4) == SubCmd))
                    {
                        BytesReceived = iLength;
                        // The reply is copied out so the returned array belongs to the caller; it
                        // is sized to the datagram but is never shorter than MIN_REPLY_SIZE.
                        byte[] pReply = new byte[Math.Max(iLength, MIN_REPLY_SIZE)];
                        Array.Copy(pBuffer, pReply, iLength);
                        return pReply;
                    }
                }
            }
            catch (SocketException ex)
            {
                if (bReport)
                {
                    string strWhat = (Cmd < 0) ? String.Empty : String.Format(" to command 0x{0:X2} sub-command {1}", Cmd, SubCmd);
                    // TimedOut, which the deadline check above also raises, and WouldBlock are
                    // both reported as no reply; any other error is reported with its message.
                    if (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock)
                    {
                        Report(String.Format("No reply from the board{0} within {1} ms", strWhat, TimeOutMs));
                    }
                    else
                    {
                        Report(String.Format("Board link error waiting for a reply{0}: {1}", strWhat, ex.Message));
                    }
                }
                // Every failure, reported or not, comes back as a zero-filled array with
                // BytesReceived 0.
                return new byte[MIN_REPLY_SIZE];
            }
        }

        /// <summary>
        /// Error reports go to the form's output list, unless quiet.
        /// </summary>
        private void Report(string strMessage)
        {
            // Reports go to the form through ProductionTest.RunOnForm as ERROR items; with no
            // form, or with Quiet set, they are dropped.
            if (MyParent != null && !Quiet)
            {
                ProductionTest.RunOnForm(MyParent, delegate
                {
                    MyParent.ReportProgressItem(strMessage, String.Empty, e_OUTPUT_HIGHLIGHT_LEVEL.ERROR);
                });
            }
        }
        #endregion // Private methods
    }
}
