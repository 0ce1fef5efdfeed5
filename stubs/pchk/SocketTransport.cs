// Stand-in for the PCHK service: no part of the product.
// The transport of one accepted monitor connection, so that the library's Client serves it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TALVEVIK.RPC;

namespace pchk
{
	class SocketTransport : ITransportClient
	{
		private readonly Socket sock;
		private readonly ManualResetEvent connClosedEv = new ManualResetEvent(true);
		private readonly ManualResetEvent readEv = new ManualResetEvent(false);
		private readonly byte[] buffer = new byte[4096];
		private MemoryStream inBuf = new MemoryStream();
		private bool started = false;

		public SocketTransport(Socket sock)
		{
			this.sock = sock;
		}

		public bool IsLocalConnection()
		{
			return IPAddress.IsLoopback(((IPEndPoint)sock.RemoteEndPoint).Address);
		}

		// The socket is connected already: the first Connect starts receiving, a later one fails.
		public bool Connect()
		{
			if(started)
				throw new TransportException();
			started = true;
			connClosedEv.Reset();
			sock.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveCallback, null);
			return true;
		}

		public bool Reinit()
		{
			connClosedEv.Set();
			sock.Close();
			return true;
		}

		public bool Read(Stream buf)
		{
			if(connClosedEv.WaitOne(0))
				throw new TransportException();
			if(!readEv.WaitOne(1000))
				return false;
			lock(this)
			{
				readEv.Reset();
				buf.Seek(0, SeekOrigin.End);
				buf.Write(inBuf.ToArray(), 0, (int)inBuf.Length);
				bool any = inBuf.Length != 0;
				inBuf = new MemoryStream();
				return any;
			}
		}

		public void Write(Stream buf)
		{
			if(connClosedEv.WaitOne(0))
				throw new TransportException();
			try
			{
				sock.Send(((MemoryStream)buf).ToArray());
			}
			catch(Exception)
			{
				throw new TransportException();
			}
		}

		public WaitHandle GetReadEvent() { return readEv; }

		public WaitHandle GetConnClosedEvent() { return connClosedEv; }

		private void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				int n = sock.EndReceive(ar);
				if(n == 0)
				{
					connClosedEv.Set();
					return;
				}
				lock(this)
				{
					inBuf.Write(buffer, 0, n);
				}
				readEv.Set();
				sock.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveCallback, null);
			}
			catch(Exception)
			{
				connClosedEv.Set();
			}
		}
	}
}
