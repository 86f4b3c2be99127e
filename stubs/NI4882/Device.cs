// Stand-in for the NI-488.2 .NET driver (NationalInstruments.NI4882): only the members the
// program calls. It carries the bytes to the bench stand-in's GPIB-LAN port on loopback and
// selects the instrument there with "++addr N", so the NI transport runs without a GPIB board.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace NationalInstruments.NI4882
{
	[Flags]
	public enum GpibStatusFlags
	{
		None = 0,
		Remote = 0x40,
	}

	public class Device : IDisposable
	{
		private const string AdapterHost = "127.0.0.1";
		private const int AdapterPort = 1234;
		private const int TimeOutMs = 3000;

		private TcpClient m_Client;
		private NetworkStream m_Stream;

		public Device(int boardNumber, byte primaryAddress, byte secondaryAddress)
		{
			m_Client = new TcpClient();
			m_Client.Connect(AdapterHost, AdapterPort);
			m_Client.ReceiveTimeout = TimeOutMs;
			m_Stream = m_Client.GetStream();
			Send(String.Format("++addr {0}", primaryAddress));
		}

		public int EndOfStringCharacter
		{
			get; set;
		}

		public bool TerminateReadOnEndOfString
		{
			get; set;
		}

		public void Clear()
		{
		}

		public GpibStatusFlags Wait(GpibStatusFlags mask)
		{
			return mask & GpibStatusFlags.Remote;
		}

		public void Write(string data)
		{
			Send(data);
		}

		/// <summary>
		/// Reads up to the end-of-string character when TerminateReadOnEndOfString is set;
		/// throws when nothing arrives in time, as the driver does.
		/// </summary>
		public string ReadString()
		{
			StringBuilder Reply = new StringBuilder();

			while (true)
			{
				int iByte;

				try
				{
					iByte = m_Stream.ReadByte();
				}
				catch (IOException)
				{
					throw new TimeoutException("GPIB read timed out");
				}
				if (iByte < 0)
				{
					throw new IOException("GPIB connection closed");
				}
				Reply.Append((char)iByte);
				if (TerminateReadOnEndOfString && iByte == EndOfStringCharacter)
				{
					return Reply.ToString();
				}
			}
		}

		private void Send(string strData)
		{
			byte[] Bytes = Encoding.ASCII.GetBytes(strData + "\n");

			m_Stream.Write(Bytes, 0, Bytes.Length);
		}

		public void Dispose()
		{
			if (m_Client != null)
			{
				m_Client.Close();
				m_Client = null;
			}
		}
	}
}
