/*
 * Runs one worker thread per client that multiplexes a connection. The worker reads
 * zero-terminated XML messages from the transport, matches responses to waiting calls by a
 * one-byte id, answers incoming calls through ExecuteCall, writes queued outgoing calls, and
 * drives reconnects through the subclass hooks OnConnectionLost and OnDisconnected. SendCallAsync
 * puts a call into the calls map and releases callsSem. The worker takes that count, dequeues an
 * entry and writes it, while the matching PendingCall stays in pendingCalls until
 * TryHandleMethodResponse delivers its response or CancelPendingCall drops it. Wherever both maps
 * are held at once, calls is locked before pendingCalls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace TALVEVIK.RPC
{
    /// <summary>
    /// Subclasses supply the transport, ExecuteCall for incoming calls, and the two connection
    /// hooks. Run must be started before any call can be sent, because SendCallAsync returns null
    /// while no worker thread is alive.
    /// </summary>
    public abstract class AClient : AThread
    {
        protected ITransportNode transport;

        /// <summary>
        /// Serves as both the semaphore's maximum count and the queue limit that SendCallAsync and
        /// the requeue path check.
        /// </summary>
        private const int LCNRPC_ACLIENT_MAXPENDINGCALLSQUEUELENGTH = 64;

        /// <summary>
        /// Set while a connection is up; WaitForConnection blocks on it.
        /// </summary>
        private readonly ManualResetEvent connEv;
        /// <summary>
        /// Set while the worker should attempt to connect. It is one of the worker's wait handles,
        /// so OnDisconnected runs each time the worker wakes while it stays set.
        /// </summary>
        private readonly ManualResetEvent reConnEv;

        /// <summary>
        /// Counts the entries in calls, starting at zero. Each release is paired with one Add, so
        /// each successful wait entitles the taker to remove one entry.
        /// </summary>
        private readonly Semaphore callsSem = new Semaphore(0, LCNRPC_ACLIENT_MAXPENDINGCALLSQUEUELENGTH);
        /// <summary>
        /// Starts at 255 so that the first increment in SendCallAsync yields id 0.
        /// </summary>
        private byte currCallId = byte.MaxValue;
        /// <summary>
        /// Calls queued but not yet written, keyed by id. Being a sorted list, it always hands the
        /// worker the smallest id first, not the oldest call.
        /// </summary>
        private Map<byte, Call> calls = new Map<byte, Call>();

        /// <summary>
        /// Calls awaiting a response, keyed by the same id; an id stays reserved here until a
        /// response arrives or the call is cancelled.
        /// </summary>
        private Map<byte, PendingCall> pendingCalls = new Map<byte, PendingCall>();

        private readonly int sendTimeoutMSec;

        private readonly bool debug;

        /// <summary>
        /// isConn chooses the starting state: true marks the client connected, while false leaves
        /// reConnEv set so the worker's first wake-up starts a connect attempt.
        /// </summary>
        public AClient(ITransportNode transport, int sendTimeoutMSec, bool isConn, bool debug)
        {
            this.connEv = new ManualResetEvent(isConn);
            this.reConnEv = new ManualResetEvent(!isConn);
            this.sendTimeoutMSec = sendTimeoutMSec;
            this.debug = debug;

            this.transport = transport;
        }

        public ITransportNode GetTransport()
        {
            return transport;
        }

        public bool WaitForConnection()
        {
            return WaitForConnection(-1);
        }
        /// <summary>
        /// A timeout of -1 waits indefinitely.
        /// </summary>
        public bool WaitForConnection(int timeoutMSec)
        {
            return connEv.WaitOne(timeoutMSec, false);
        }

        public bool Disconnect()
        {
            return Disconnect(-1);
        }
        /// <summary>
        /// Stops the worker and runs OnConnectionLost only if the worker ended within the timeout;
        /// otherwise it returns false and the hook is not run.
        /// </summary>
        public bool Disconnect(int timeoutMSec)
        {
            SignalTermination();
            if (!WaitForTermination(timeoutMSec))
                return false;
            OnConnectionLost();
            return true;
        }

        public abstract void ExecuteCall(Call call, ref MethodResponse response);

        /// <summary>
        /// Runs on the worker thread until a stop request arrives, and on the way out drops every
        /// queued and pending call.
        /// </summary>
        public override void ThreadMain()
        {
            MemoryStream buf = new MemoryStream();
            // WaitAny reports the lowest signalled index, so a stop request wins over everything
            // and reads come before reconnects. Queued calls are not written while reConnEv is
            // set; they wait until a connect succeeds.
            WaitHandle[] waitHandles =
                new WaitHandle[] {
				GetTerminateRequestEvent(),
				transport.GetReadEvent(),
				reConnEv,
				callsSem,
				transport.GetConnClosedEvent()
			};
            int signalledIndex;
            while ((signalledIndex = WaitHandle.WaitAny(waitHandles)) != 0)
            {
                switch (signalledIndex)
                {
                    case 1:
                        // Read
                        try
                        {
                            // Read appends to buf, which keeps undelivered bytes across reads;
                            // false means a timeout or no new data.
                            if (transport.Read(buf))
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                // Each pass takes one message up to its zero terminator. If no
                                // terminator remains, the loop stops and the incomplete tail waits
                                // in buf for more bytes. Example: with buf holding A,0,B,0,C the
                                // first pass handles A, the second B, and C is kept.
                                while (buf.Length > 0)
                                {
                                    byte[] data = buf.ToArray();
                                    int n = 0;
                                    foreach (byte b in data)
                                    {
                                        if (b == 0) break;
                                        n++;
                                    }
                                    if (n == data.Length)
                                        break;

                                    try
                                    {
                                        MemoryStream ms = new MemoryStream();
                                        ms.Write(data, 0, n);
                                        ms.Seek(0, SeekOrigin.Begin);
                                        XmlTextReader reader = new XmlTextReader(ms);
                                        // DTDs are refused and no resolver is set, so parsing
                                        // loads no external resources.
                                        reader.DtdProcessing = DtdProcessing.Prohibit;
                                        reader.XmlResolver = null;
                                        XmlElement xmlElement =
                                            (XmlElement)xmlDoc.ReadNode(reader);

                                        // A message is tried first as a response, then as an
                                        // incoming call; any exception raised while parsing or
                                        // handling drops only that message.
                                        if (!TryHandleMethodResponse(xmlElement) && !TryHandleIncomingCall(xmlDoc, xmlElement))
                                            if (debug) throw new AssertionFailedException();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // buf is rebuilt from what follows the terminator, data.Length
                                    // - n - 1 bytes. Example: 10 bytes with the zero at index 3
                                    // leave 6 bytes starting at index 4.
                                    buf = new MemoryStream();
                                    int remainingLength = data.Length - n - 1;
                                    if (remainingLength > 0)
                                        buf.Write(data, n + 1, remainingLength);
                                }
                            }
                        }
                        catch (TransportException)
                        {
                            // Read throws once the transport is marked closed; the subclass then
                            // resets the connection.
                            OnConnectionLost();
                        }
                        break;

                    case 2:
                        // ReConn
                        OnDisconnected();
                        break;

                    case 3:
                        // Calls
                        byte callId;
                        Call call;
                        // WaitAny has already taken one semaphore count for this pass, which pairs
                        // with exactly one queued entry.
                        lock (calls)
                        {
                            IEnumerator<KeyValuePair<byte, Call>> it = calls.GetEnumerator();
                            if (!it.MoveNext()) throw new AssertionFailedException();
                            callId = it.Current.Key;
                            call = it.Current.Value;
                            calls.Remove(callId);
                        }
                        // The element carries the call's id so that the response can be matched to
                        // its pending entry.
                        XmlElement callElement = call.CreateXmlElement(new XmlDocument(), callId);
                        if (callElement == null) throw new AssertionFailedException();
                        try
                        {
                            MemoryStream ms = new MemoryStream();
                            // A message on the wire is the UTF-8 bytes of the element followed by
                            // a single zero byte, the terminator the read path splits on.
                            byte[] data = Encoding.UTF8.GetBytes(callElement.OuterXml);
                            ms.Write(data, 0, data.Length);
                            ms.WriteByte(0);
                            transport.Write(ms);
                        }
                        catch (TransportException)
                        {
                            OnConnectionLost();
                            // The call is requeued under the same id and the semaphore count is
                            // restored, so it is written again once reconnected. Its pending entry
                            // is left untouched. A call that was cancelled meanwhile is dropped, and
                            // so is one that finds the queue refilled to the semaphore's maximum.
                            lock (calls)
                            {
                                lock (pendingCalls)
                                {
                                    if (pendingCalls.ContainsKey(callId) && calls.Count < LCNRPC_ACLIENT_MAXPENDINGCALLSQUEUELENGTH)
                                    {
                                        calls.Add(callId, call);
                                        callsSem.Release();
                                    }
                                }
                            }
                        }
                        break;

                    case 4:
                        // ConnClosed
                        OnConnectionLost();
                        break;
                }
            }

            // Dismiss queued calls
            while (callsSem.WaitOne(0, false))
            {
                // Each count taken here removes one queued entry, so the queue and the semaphore
                // both end empty before the worker exits.
                lock (calls)
                {
                    IEnumerator<KeyValuePair<byte, Call>> it = calls.GetEnumerator();
                    if (!it.MoveNext()) throw new AssertionFailedException();
                    calls.Remove(it.Current.Key);
                }
            }

            // Remove all pending calls
            lock (pendingCalls)
            {
                // Cleared entries never receive a response, so their waiters see WaitFinished time
                // out, and a later cancel finds nothing to remove.
                pendingCalls.Clear();
            }
        }

        // 64 pending call max
        public PendingCall SendCallAsync(Call call)
        {
            // WaitForTermination(0) is also true when no worker was ever started, so nothing is
            // queued before Run.
            if (WaitForTermination(0))
                return null;
            lock (calls)
            {
                // A full queue returns null at once; SendCall then sleeps and retries.
                if (calls.Count == LCNRPC_ACLIENT_MAXPENDINGCALLSQUEUELENGTH)
                    return null;
                lock (pendingCalls)
                {
                    // Skips ids that still await a response or are still queued, wrapping from 255
                    // to 0. When all 256 ids are taken, no call can be sent until one is freed.
                    int triedIds = 0;
                    while (pendingCalls.ContainsKey(++currCallId) || calls.ContainsKey(currCallId))
                        if (++triedIds > byte.MaxValue)
                            return null;

                    calls.Add(currCallId, call);
                    // Release happens after Add, under the calls lock. The worker takes the same
                    // lock before dequeuing, so it never sees the count without the entry.
                    callsSem.Release();
                    // The PendingCall is registered under the same id, which keeps the id reserved
                    // after the worker removes the queued copy.
                    PendingCall pendingCall = new PendingCall(currCallId);
                    pendingCalls.Add(currCallId, pendingCall);
                    return pendingCall;
                }
            }
        }
        /// <summary>
        /// Returns whether the call was still awaiting a response; a response that arrives
        /// afterwards finds no entry and is discarded.
        /// </summary>
        public bool CancelPendingCall(PendingCall pendingCall)
        {
            lock (calls)
            {
                lock (pendingCalls)
                {
                    // A copy still queued is dropped with its semaphore count, so it is never
                    // written. If the worker has already taken that count, the copy is written and
                    // its response ignored.
                    if (calls.ContainsKey(pendingCall.GetId()) && callsSem.WaitOne(0, false))
                        calls.Remove(pendingCall.GetId());
                    return pendingCalls.Remove(pendingCall.GetId());
                }
            }
        }

        public bool SendCall(Call call)
        {
            MethodResponse response;
            return SendCall(call, out response);
        }
        public bool SendCall(Call call, out MethodResponse response)
        {
            return SendCall(call, out response, -1);
        }
        /// <summary>
        /// Each attempt queues a fresh copy under a new id and waits at most sendTimeoutMSec; an
        /// attempt that times out is cancelled before the next one. With timeoutMSec -1 it retries
        /// until a response arrives. A response flagged as an exception still counts as success, so
        /// callers check IsException.
        /// </summary>
        public bool SendCall(Call call, out MethodResponse response, int timeoutMSec)
        {
            response = null;
            bool success = false;
            do
            {
                int waitmsec = (timeoutMSec == -1) ? sendTimeoutMSec : ((timeoutMSec < sendTimeoutMSec) ? timeoutMSec : sendTimeoutMSec);
                PendingCall pendingCall;
                if ((pendingCall = SendCallAsync(call)) != null)
                {
                    if (pendingCall.WaitFinished(waitmsec))
                    {
                        response = pendingCall.GetResponse();
                        success = true;
                    }
                    else
                        CancelPendingCall(pendingCall);
                }
                else
                    Thread.Sleep(waitmsec);

                // The remaining time shrinks by one sendTimeoutMSec per attempt and is clamped to
                // 0 when less is left. Example: 2500 with sendTimeoutMSec 1000 gives waits of
                // 1000, 1000 and 500, then stops.
                if (timeoutMSec != -1)
                    timeoutMSec = (timeoutMSec < sendTimeoutMSec) ? 0 : timeoutMSec - sendTimeoutMSec;
                if (timeoutMSec != -1 && timeoutMSec <= 0) break;
            } while (!success);
            return success;
        }

        /// <summary>
        /// Resets run before sets, so each event ends matching its flag. Clearing both flags also
        /// asks the worker to stop, which is how a client without automatic reconnect shuts down
        /// after losing its connection.
        /// </summary>
        protected void SetConnEvs(bool isConn, bool reConn)
        {
            if (!isConn)
            {
                connEv.Reset();
            }
            if (!reConn)
            {
                reConnEv.Reset();
            }

            if (isConn)
            {
                connEv.Set();
            }
            if (reConn)
            {
                reConnEv.Set();
            }

            if (!isConn && !reConn)
            {
                SignalTermination();
            }
        }

        public abstract void OnConnectionLost();

        public abstract void OnDisconnected();

        /// <summary>
        /// Returns false when the element is not a loadable response or its id is missing or
        /// outside 0..255, and throws for those cases in debug mode. A valid response whose id has
        /// no pending entry is consumed and ignored.
        /// </summary>
        private bool TryHandleMethodResponse(XmlElement xmlElement)
        {
            MethodResponse response = new MethodResponse();
            if (!response.LoadFromXmlElement(xmlElement))
                return false;

            try
            {
                // A missing or non-numeric id makes int.Parse throw, which the catch below reports
                // as not handled.
                int callId = int.Parse(xmlElement.GetAttribute("id"));
                if (callId >= 0 && callId <= byte.MaxValue)
                {
                    lock (pendingCalls)
                    {
                        PendingCall pendingCall;
                        if (pendingCalls.TryGetValue((byte)callId, out pendingCall))
                        {
                            // The entry is removed before SetResponse under the lock, so the
                            // response is delivered at most once and a later cancel reports false.
                            pendingCalls.Remove((byte)callId);
                            pendingCall.SetResponse(response);
                        }
                    }
                    return true;
                }
                else
                    if (debug)
                        throw new AssertionFailedException();
            }
            catch (Exception)
            {
                if (debug)
                    throw new AssertionFailedException();
            }

            return false;
        }

        /// <summary>
        /// The method runs on the worker thread, so a slow method stalls reading and sending for
        /// this client until it returns. The reply reuses the incoming id.
        /// </summary>
        private bool TryHandleIncomingCall(XmlDocument xmlDoc, XmlElement xmlElement)
        {
            Call call = new Call();
            if (!call.LoadFromXmlElement(xmlElement))
                return false;

            try
            {
                int callId = int.Parse(xmlElement.GetAttribute("id"));
                // ExecuteCall receives this default response and may replace it.
                MethodResponse response = new MethodResponse();
                try
                {
                    ExecuteCall(call, ref response);
                }
                catch (Exception ex)
                {
                    // A failing method is answered with an error, so the caller does not wait
                    // out its timeout.
                    response = MethodResponse.CreateException(XmlProtocolDefs.LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORCALLCANCELED, ex.Message);
                }
                // xmlDoc is the document the message was read into; it is reused for every message
                // handled in one read.
                XmlElement e = response.CreateXmlElement(xmlDoc, callId);
                if (e == null)
                    throw new AssertionFailedException();
                MemoryStream buf = new MemoryStream();
                byte[] data = Encoding.UTF8.GetBytes(e.OuterXml);
                buf.Write(data, 0, data.Length);
                buf.WriteByte(0);
                transport.Write(buf);
                return true;

            }
            catch (TransportException)
            {
                // The reply could not be written, so the connection is lost.
                OnConnectionLost();
                return true;
            }
            catch (Exception)
            {
                if (debug)
                    throw new AssertionFailedException();
            }
            return false;
        }
    }

    /// <summary>
    /// Owns one worker thread and a manual-reset stop request; ThreadMain must return once the
    /// event from GetTerminateRequestEvent is set.
    /// </summary>
    public abstract class AThread
    {
        private Thread thread = null;

        private ManualResetEvent terminateRequestEv = new ManualResetEvent(false);

        public EventWaitHandle GetTerminateRequestEvent()
        {
            return terminateRequestEv;
        }

        /// <summary>
        /// Clears any earlier stop request first, because the new thread would otherwise see it and
        /// exit at once. Callers stop and join the previous worker beforehand, as
        /// Client.ConnectAsync does.
        /// </summary>
        public void Run()
        {
            terminateRequestEv.Reset();
            thread = new Thread(new ThreadStart(ThreadMain));
            thread.Start();
        }

        public void SignalTermination()
        {
            terminateRequestEv.Set();
        }

        /// <summary>
        /// True when no thread was ever created, or when Join throws ThreadStateException because
        /// the thread was never started; -1 waits indefinitely.
        /// </summary>
        public bool WaitForTermination(int timeoutMSec)
        {
            try
            {
                return (thread == null || thread.Join(timeoutMSec));
            }
            catch (ThreadStateException)
            {
                return true;
            }
        }

        public abstract void ThreadMain();
    }
}
