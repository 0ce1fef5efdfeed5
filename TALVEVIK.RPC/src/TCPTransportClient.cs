/*
 * Carries the RPC byte stream over one TCP socket. Connect resolves the address, opens the socket
 * and starts an asynchronous receive. The receive callback appends each chunk to inBuf, sets
 * readEv and re-arms itself, and Read later moves everything buffered into the caller's stream.
 * connClosedEv is set while there is no usable connection: initially, after the peer closes or a
 * receive fails, and after Reinit. Read and Write check it first and throw TransportException,
 * which AClient treats as a lost connection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace TALVEVIK.RPC
{
    public class TCPTransportClient : ITransportClient, ITransportNode
    {
        private readonly string addr;
        private readonly int port;
        private readonly int readTimeout;
        private readonly int writeTimeout;

        /// <summary>
        /// Starts set because no socket exists until Connect succeeds.
        /// </summary>
        private ManualResetEvent connClosedEv = new ManualResetEvent(true);
        private ManualResetEvent readEv = new ManualResetEvent(false);

        private Socket sock;

        /// <summary>
        /// Only one receive is outstanding at a time, so each callback reuses this chunk buffer.
        /// </summary>
        private byte[] buffer = new byte[4096];
        private MemoryStream inBuf = new MemoryStream();

        public TCPTransportClient(string addr, int port, int readTimeout, int writeTimeout)
        {
            this.addr = addr;
            this.port = port;
            this.readTimeout = readTimeout;
            this.writeTimeout = writeTimeout;
        }

        /// <summary>
        /// Waits up to readTimeout for data; false means the wait timed out or nothing was
        /// buffered. Bytes are appended after whatever buf already holds, so a partial message kept
        /// by the caller stays in front.
        /// </summary>
        public bool Read(Stream buf)
        {
            // A closed connection throws here even while received bytes are still buffered.
            if (connClosedEv.WaitOne(0, false))
            {
                throw new TransportException();
            }

            if (!readEv.WaitOne(readTimeout, false))
                return false;
            lock (inBuf)
            {
                readEv.Reset();
                bool hasData = (inBuf.Length != 0);
                buf.Seek(0, SeekOrigin.End);
                buf.Write(inBuf.ToArray(), 0, (int)inBuf.Length);
                // Emptied in place, so a callback already waiting for this lock writes into the
                // stream that the next Read drains.
                inBuf.SetLength(0);
                return hasData;
            }
        }

        /// <summary>
        /// Sends the whole stream from its start, whatever its current position, and turns a socket
        /// error into TransportException.
        /// </summary>
        public void Write(Stream buf)
        {
            if (connClosedEv.WaitOne(0, false))
            {
                throw new TransportException();
            }

            try
            {
                buf.Seek(0, SeekOrigin.Begin);
                int n = (int)buf.Length;
                byte[] b = new byte[n];
                buf.Read(b, 0, n);
                sock.Send(b);
            }
            catch (SocketException)
            {
                throw new TransportException();
            }
        }

        public WaitHandle GetReadEvent()
        {
            return readEv;
        }

        public WaitHandle GetConnClosedEvent()
        {
            return connClosedEv;
        }

        public bool IsLocalConnection()
        {
            return IPAddress.IsLoopback(((IPEndPoint)sock.LocalEndPoint).Address);
        }

        /// <summary>
        /// Tries each resolved address in turn and keeps the first that connects. If name
        /// resolution itself throws, addr is parsed as an IP literal instead. Returns false when no
        /// resolved address connects, and throws TransportException when the literal fallback
        /// fails.
        /// </summary>
        public bool Connect()
        {
            Socket s = null;
            try
            {
                IPAddress[] hostIPs = Dns.GetHostEntry(addr).AddressList;
                foreach (IPAddress hostIP in hostIPs)
                {
                    try
                    {
                        IPEndPoint endPoint = new IPEndPoint(hostIP, port);

                        // This local sock hides the field; the field is assigned only after a
                        // connection succeeds.
                        Socket sock = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                        sock.Connect(endPoint);
                        if (sock.Connected)
                        {
                            s = sock;
                            break;
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }
            }
            catch (SocketException)
            {
                try
                {
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(addr), port);

                    Socket sock = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    sock.Connect(endPoint);
                    if (sock.Connected)
                    {
                        s = sock;
                    }
                }
                catch (SocketException)
                {
                    throw new TransportException();
                }
                catch (FormatException)
                {
                    throw new TransportException();
                }
            }

            if (s == null)
                return false;
            // A SendTimeout of 0 would mean no timeout, so a configured 0 becomes 1 ms.
            s.SendTimeout = (writeTimeout == 0) ? 1 : writeTimeout;
            sock = s;
            // The event is reset before the first receive starts, so a close that the callback
            // reports is not overwritten.
            connClosedEv.Reset();
            s.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
            return true;
        }

        /// <summary>
        /// Closes the socket, then under the inBuf lock discards buffered bytes and marks the
        /// connection closed, so this clearing cannot interleave with a callback's write. Always
        /// returns true.
        /// </summary>
        public bool Reinit()
        {
            if (sock != null)
            {
                try
                {
                    sock.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }
                sock.Close();
                sock = null;
            }

            lock (inBuf)
            {
                readEv.Reset();
                inBuf.SetLength(0);
                connClosedEv.Set();
            }
            return true;
        }

        /// <summary>
        /// Static, with the client passed as state. A zero-byte receive means the peer closed, and
        /// any failure other than a disposed socket also marks the connection closed. readEv is set
        /// only once the chunk is in inBuf.
        /// </summary>
        private static void ReceiveCallback(IAsyncResult ar)
        {
            TCPTransportClient client = (TCPTransportClient)ar.AsyncState;

            try
            {
                int readsize = client.sock.EndReceive(ar);
                if (readsize == 0)
                    client.connClosedEv.Set();
                else
                {
                    lock (client.inBuf)
                    {
                        client.inBuf.Write(client.buffer, 0, readsize);
                    }

                    client.readEv.Set();
                    // Re-arming only after a successful chunk keeps a single receive outstanding.
                    client.sock.BeginReceive(client.buffer, 0, client.buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), client);
                }
            }
            catch (ObjectDisposedException)
            {
                // Race condition
            }
            catch (Exception)
            {
                client.connClosedEv.Set();
            }
        }
    }
}
