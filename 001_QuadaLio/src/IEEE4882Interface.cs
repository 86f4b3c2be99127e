using System;
using ProductionTestControlsLib;
using NationalInstruments.NI4882;
using System.Windows.Forms;

namespace QuadaLio
{
    #region GPIB Drivers
    /// <summary>
    /// Base transport for a 488.2 instrument. The defaults report failure, so a subclass that
    /// overrides nothing never appears connected.
    /// </summary>
    public abstract class IEEE4882Interface
    {
        public virtual bool Open(int BoardId, byte PrimaryAddress)    { return false; }
        public virtual void Close() { }
        public virtual bool Write(string strCommand) { return false; }
        public virtual bool Read(out string strResponse) { strResponse = ""; return false; }
    }

    /// <summary>
    /// This class is used to encapsulate the GPIB National Instrument Driver 
    /// </summary>
    public class NI4882DriverInterface : IEEE4882Interface, IDisposable
    {
        private ProductionTestForm MyParent;            // Parent of the application
        private Device TheNI4882Driver;                 // National Instrument Driver interface
        private bool bIsDisposed;                       // Flag used to indicate the class has been disposed

        public NI4882DriverInterface(ProductionTestForm Parent)
        {
            MyParent = Parent;
        }

        /// <summary>
        /// Thread communication to GUI
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="strStatus">      The Status data to be updated</param>
        /// <param name="PercentProgress">The percent progress data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, string strStatus, int PercentProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, strStatus, string.Empty, string.Empty, string.Empty, PercentProgress, Level, null);
        }

        /// <summary>
        /// Thread communication to GUI
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="strStatus">      The Status data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, string strStatus, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, strStatus, string.Empty, string.Empty, string.Empty, -1, Level, null);
        }

        /// <summary>
        /// Serial communication to GUI without status and percent complete updating
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, string.Empty, string.Empty, string.Empty, string.Empty, -1, Level, null);
        }


        /// <summary>
        /// Returns false and reports a fatal error when the NI device cannot be created or cleared.
        /// The third argument is passed as 0.
        /// </summary>
        public override bool Open(int BoardId, byte PrimaryAddress)
        {
            try
            {
                TheNI4882Driver = new Device(BoardId, PrimaryAddress, 0);
                // Clears the device so each session starts from a known state.
                TheNI4882Driver.Clear();
            }
            catch (Exception exp)
            {
                UpdateProgress("NI4882 open failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                TheNI4882Driver = null;
            }
            if(TheNI4882Driver == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close disposes the driver, so after Close this instance cannot be reopened.
        /// </summary>
        public override void Close()
        {
            Dispose();
        }

        public bool WaitForRemote()
        {
            bool bRetVal = false;

            if(TheNI4882Driver != null)
            {
                try
                {
                    TheNI4882Driver.Wait(GpibStatusFlags.Remote);
                    bRetVal = true;
                }
                catch(Exception exp)
                {
                    UpdateProgress("NI4882 wait for remote failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    bRetVal = false;
                }
            }
            return bRetVal;
        }

        public override bool Write(string strCommand)
        {
            bool bRetVal = false;

            if (TheNI4882Driver != null)
            {
                try
                {
                    TheNI4882Driver.Write(strCommand);
                    bRetVal = true;
                }
                catch (Exception exp)
                {
                    UpdateProgress("NI4882 write failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    bRetVal = false;
                }
            }
            return bRetVal;
        }

        public override bool Read(out string strResponse)
        {
            if(TheNI4882Driver != null)
            {
                try
                {
                    // Reads stop at character 10 (line feed), so one call returns one line of the
                    // reply.
                    TheNI4882Driver.EndOfStringCharacter = 10;
                    TheNI4882Driver.TerminateReadOnEndOfString = true;
                    strResponse = TheNI4882Driver.ReadString();
                    return true;
                }
                catch(Exception exp)
                {
                    UpdateProgress("NI4882 read failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    //intentionay fall thru
                }
            }
            strResponse = string.Empty;
            return false;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The bIsDisposed flag makes repeated calls harmless. The NI device is released only on an
        /// explicit dispose, never from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!bIsDisposed)
            {
                if (disposing)
                {
                    if (TheNI4882Driver != null)
                    {
                        try
                        {
                            TheNI4882Driver.Dispose();
                        }
                        catch (Exception ex)
                        {
                            // A failure while releasing the driver is shown to the user instead of
                            // being thrown out of Dispose.
                            MessageBox.Show(ex.Message, "NI4882Device");
                        }
                    }
                }
                bIsDisposed = true;
            }
        }

        ~NI4882DriverInterface()
        {
            Dispose(false);
        }
        #endregion
    }
    #endregion

    #region GpibLanBasedInterface
    /// <summary>
    /// This class is used to encapsulate the Ethernet GPIB-LAN Driver 
    /// </summary>
    public class GpibLanDriverInterface : IEEE4882Interface
    {
        private ProductionTestForm MyParent;            // Parent of the application
        /// <summary>
        /// These fields are static, so every instance shares one connect-completion state; two
        /// connects running at the same time would interfere with each other.
        /// </summary>
        private static System.Exception socketexception;
        private static System.Threading.ManualResetEvent TimeoutObject = new System.Threading.ManualResetEvent(false);
        private static bool IsConnectionSuccessful = false;
        private System.Net.IPEndPoint IpEndPoint;
        private int DefaultSendTimeOutMs;
        private int DefaultReceiveTimeOutMs;
        System.Net.Sockets.Socket TheSocket;

        string TheIp;
        public GpibLanDriverInterface(ProductionTestForm Parent, string strIp)
        {
            MyParent = Parent;
            TheIp = strIp;
        }

        /// <summary>
        /// Thread communication to GUI
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="strStatus">      The Status data to be updated</param>
        /// <param name="PercentProgress">The percent progress data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, string strStatus, int PercentProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, strStatus, string.Empty, string.Empty, string.Empty, PercentProgress, Level, null);
        }

        /// <summary>
        /// Thread communication to GUI
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="strStatus">      The Status data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, string strStatus, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, strStatus, string.Empty, string.Empty, string.Empty, -1, Level, null);
        }

        /// <summary>
        /// Serial communication to GUI without status and percent complete updating
        /// </summary>
        /// <param name="strProgress">    The progress data to be updated</param>
        /// <param name="Level">The ErrorLevelId to be used if this is an error</param>
        private void UpdateProgress(string strProgress, e_OUTPUT_HIGHLIGHT_LEVEL Level)
        {
            MyParent.ReportProgressItem(strProgress, string.Empty, string.Empty, string.Empty, string.Empty, -1, Level, null);
        }

        /// <summary>
        /// Callback method to process async connection
        /// </summary>
        /// <param name="asyncresult">Delegate whose callback method is the delegate's invocation list</param>
        /// <remarks>The whole method is embedded with a try-catch block and signal must be set to prevent waiting infinetly</remarks>
        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                // The success flag is cleared first so a socket that is null or fails cannot leave
                // an earlier success set.
                IsConnectionSuccessful = false;
                System.Net.Sockets.Socket socket = asyncresult.AsyncState as System.Net.Sockets.Socket;
                if (socket != null)
                {
                    socket.EndConnect(asyncresult);
                    IsConnectionSuccessful = true;
                }                
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                socketexception = ex;
            }
            finally
            {
                // Signal waiting thread
                TimeoutObject.Set();
            }
        }

        /// <summary>
        /// Connect Socket Object
        /// </summary>
        /// <param name="Server">Server IP Address</param>
        /// <param name="Port">Service Port Number</param>
        /// <param name="SendTimeOutMs">Send timeout in milliseconds</param>
        /// <param name="RecieveTimeOutMs">Receive timeout in milliseconds</param>
        /// <returns>Socket</returns>
        private System.Net.Sockets.Socket ConnectSocket(string Server, int Port, int SendTimeOutMs=2000, int RecieveTimeOutMs=2000)
        {
            // Stays null unless the connect completes within the wait, so callers treat null as
            // failure.
            System.Net.Sockets.Socket socket = null;

            // Create new endpoint from IP and port and new socket instance  
            System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse(Server);
            IpEndPoint = new System.Net.IPEndPoint(ipAddress, Port);
            System.Net.Sockets.Socket sock = new System.Net.Sockets.Socket(IpEndPoint.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            sock.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.SendTimeout, SendTimeOutMs);
            sock.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Socket, System.Net.Sockets.SocketOptionName.ReceiveTimeout, RecieveTimeOutMs);
            DefaultSendTimeOutMs = SendTimeOutMs;
            DefaultReceiveTimeOutMs = RecieveTimeOutMs;
            
            // Reset event to block current thread
            TimeoutObject.Reset();

            // BeginConnect plus a one-second wait bounds the connect time, which a blocking
            // Connect would not.
            try
            {
                // Make the call async
                sock.BeginConnect(IpEndPoint, new AsyncCallback(CallBackMethod), sock);

                // Wait for our 1 second
                if (TimeoutObject.WaitOne(1000, false))
                {
                    // If we are here it could be succeeded
                    if (IsConnectionSuccessful)
                        socket = sock;
                    else
                        sock.Close();
                }
                else
                {
                    // Indicate time out
                    UpdateProgress("GPIB-LAN Socket Connect Timeout!", e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);

                    // Close it explicitly, if not it might leave a CLOSE_WAIT 
                    sock.Close();
                }
            }
            catch (Exception ex)
            {
                UpdateProgress("GPIB-LAN Socket Connect failed: " + ex.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                sock.Close();
            }
            return socket;
        }

        
        /// <summary>
        /// BoardId is not used on this transport. Port 1234 is fixed, and the primary address is
        /// selected by sending "++addr N\n" to the adapter; for example, address 9 sends "++addr
        /// 9\n".
        /// </summary>
        public override bool Open(int BoardId, byte PrimaryAddress)
        {
            try
            {
                /* connect to the supplied IP address */
                TheSocket = ConnectSocket(TheIp, 1234, 2000, 2000);

                string s = "++addr " + PrimaryAddress.ToString() + "\n";

                System.Text.ASCIIEncoding asciiEncoded = new System.Text.ASCIIEncoding();
                byte[] CommandToSend = asciiEncoded.GetBytes(s);

                // When ConnectSocket returns null this call throws, and the catch turns that into
                // a false return.
                TheSocket.Send(CommandToSend);
            }
            catch (Exception exp)
            {
                UpdateProgress("GPIB-LAN 488.2 open failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                TheSocket = null;
            }
            if(TheSocket == null)
            {
                return false;
            }
            return true;
        }

        public override void Close()
        {
            if (TheSocket != null)
            {
                TheSocket.Close();
                TheSocket = null;
            }
        }

        /// <summary>
        /// No remote-state check is made here: any open socket reports true.
        /// </summary>
        public bool WaitForRemote()
        {
            bool bRetVal = false;

            if(TheSocket != null)
            {
                try
                {
                    bRetVal = true;
                }
                catch(Exception exp)
                {
                    UpdateProgress("EthNet wait for remote failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    bRetVal = false;
                }
            }
            return bRetVal;
        }

        public override bool Write(string strCommand)
        {
            bool bRetVal = false;

            if (TheSocket != null)
            {
                try
                {
                    System.Text.ASCIIEncoding asen = new System.Text.ASCIIEncoding();
                    // Every command is terminated with a line feed, so callers pass the command
                    // text without one.
                    byte[] CommandToSend = asen.GetBytes(strCommand + "\n");

                    TheSocket.Send(CommandToSend);
                    bRetVal = true;
                }
                catch (Exception exp)
                {
                    UpdateProgress("EthNet write failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    bRetVal = false;
                }
            }
            return bRetVal;
        }

        public override bool Read(out string strResponse)
        {
            if(TheSocket != null)
            {
                try
                {
                    // A single Receive of at most 128 bytes. A longer reply, or one split across
                    // packets, comes back only in part, and a timeout lands in the catch.
                    Byte[] ReceiveBuffer = new Byte[128];

                    int bytesRec = TheSocket.Receive(ReceiveBuffer);

                    strResponse = System.Text.Encoding.ASCII.GetString(ReceiveBuffer, 0, bytesRec);

                    return true;
                }
                catch(Exception exp)
                {
                    UpdateProgress("EthNet read failed: " + exp.Message, e_OUTPUT_HIGHLIGHT_LEVEL.FATAL_ERROR);
                    //intentionay fall thru
                }
            }
            strResponse = string.Empty;
            return false;
        }
    }

    #endregion
}
