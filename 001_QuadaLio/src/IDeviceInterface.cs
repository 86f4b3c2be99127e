using System.Net.Sockets;


namespace QuadaLio
{
    /// <summary>
    /// Board link used by the tests. All commands are sent through the SendCommandAndWaitForReply
    /// overloads, which return the raw reply bytes that ParseResponse reads from offset 12 on.
    /// </summary>
    public interface IDeviceInterface
    {
        int SendCommandBufferMaxSize
        {
            get;
        }
        bool IsConnected 
        {
            get;
        }
        /// <summary>
        /// Timeouts are in milliseconds.
        /// </summary>
        bool Connect(string Server, int Port, int SendTimeOutMs, int RecieveTimeOutMs);
        void Disconnect();
        
        //Send and Wait for reply methods
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd);                         //Send a command and wait for raw reply data
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, out int BytesReceived);  //Send a command and wait for a raw reply, but telll me the size
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, int TimeOutMs);          //Send a command and wait for raw reply data with a new timeout defined
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen, int TimeOutMs); //Send a command and wait for raw reply data with a new timout defined
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, string strData, int iDataLen); //Send a command and wait for raw reply data, send a string data buffer
        /// <summary>
        /// Only the first DataLen bytes of pData are sent, so a larger buffer can be reused for
        /// shorter requests.
        /// </summary>
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen);     //Send a command and wait for raw reply data, send a data buffer
        byte[] SendCommandAndWaitForReply(int Cmd, int SubCmd, byte[] pData, int DataLen, out int BytesReceived); //Send a command and wait for raw reply data, and how many bytes were returned.

        //Recieve only methods
        void RecieveCommandResponse(ref byte[] RcvReply, out int BytesReceived);        //Recieve a command response only
        byte[] RecieveCommandResponse(int TimeOutMs);                                   //Recieve a command response only, with a new timeout                
        byte[] RecieveCommandResponse(bool bAnnoy);                                        

        //Send Only Methods ( with a data buffers and all that jazz ) send a command and data, don't wait for reply.
        bool SendCommand(int Cmd, int SubCmd, byte[] pData, int DataLen);               //Send a command and struct only, don't wait for reply
        bool SendCommand(int Cmd, int SubCmd, byte[] pData, int DataLen, int TimeOutMs);//Send command and struc witha new timeout, don't wait for reply and use the timeout defined
        bool SendCommand(int Cmd, int SubCmd);                                          //Send a command, don't wait for reply
                
    }   
}
