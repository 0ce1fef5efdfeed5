/*
 * Connects to a server through an ITransportClient and lets the server call locally registered
 * methods. Methods are keyed by MethodSig, so an incoming call reaches the entry whose name and
 * parameter types match its values. A lost connection reinitialises the transport and then either
 * schedules reconnect attempts or stops the worker, depending on autoReConn. The optional callback
 * hears about connects and losses.
 */
using System;

namespace TALVEVIK.RPC
{
    public class Client : AClient
    {
        private readonly bool autoReConn;

        private IClientCallback callback;
        private Map<MethodSig, Method> methods = new Map<MethodSig, Method>();

        /// <summary>
        /// Starts in the disconnected state; ConnectAsync starts the worker.
        /// </summary>
        public Client(ITransportClient transport, int sendTimeoutMSec, bool autoReConn, IClientCallback callback, bool debug)
            : base(transport, sendTimeoutMSec, false, debug)
        {
            this.autoReConn = autoReConn;
            this.callback = callback;
        }
        public Client(ITransportClient transport, int sendTimeoutMSec, bool autoReConn, IClientCallback callback)
            : this(transport, sendTimeoutMSec, autoReConn, callback, false)
        {
        }
        public Client(ITransportClient transport, int sendTimeoutMSec, bool autoReConn)
            : this(transport, sendTimeoutMSec, autoReConn, null)
        {
        }

        public void SetCallback(IClientCallback callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Adding a second method with the same name and parameter types makes the sorted list
        /// throw ArgumentException.
        /// </summary>
        public Method AddMethod(string methodName, Vector<Param> parameters, Type.TypeDef returnType, Method.MethodDelegate methodDelegate)
        {
            Method method = new Method(methodName, parameters, returnType, methodDelegate);
            lock (methods)
            {
                methods.Add(method.CreateSig(), method);
                return method;
            }
        }
        public bool RemoveMethod(Method method)
        {
            lock (methods)
            {
                return methods.Remove(method.CreateSig());
            }
        }

        /// <summary>
        /// The methods lock is held while the delegate runs, so AddMethod and RemoveMethod wait
        /// until it finishes.
        /// </summary>
        public override void ExecuteCall(Call call, ref MethodResponse response)
        {
            lock (methods)
            {
                Method method;
                if (!methods.TryGetValue(call.CreateSig(), out method))
                {
                    response = MethodResponse.CreateException(XmlProtocolDefs.LCNRPC_XMLPROTOCOL_EXCEPTION_ERRORMETHODNOTFOUND, "Method not found.");
                    return;
                }

                response = method.ExecuteCall(call.GetParamValues());
            }
        }

        /// <summary>
        /// Stops and joins any previous worker, sets reConnEv so the new worker's first wake-up
        /// tries to connect, then starts it. It returns before any connection exists, so callers
        /// use WaitForConnection.
        /// </summary>
        public bool ConnectAsync()
        {
            SignalTermination();
            WaitForTermination(-1);

            SetConnEvs(false, true);
            Run();
            return true;
        }

        /// <summary>
        /// With autoReConn false both events end reset, which asks the worker to stop.
        /// </summary>
        public override void OnConnectionLost()
        {
            ((ITransportClient)transport).Reinit();
            SetConnEvs(false, autoReConn);

            if (callback != null)
                callback.NotifyConnectionLost();
        }

        /// <summary>
        /// A refused connect leaves reConnEv set, so the worker tries again after a 100 ms pause. A
        /// transport error resets the transport and retries at once, without the pause.
        /// </summary>
        public override void OnDisconnected()
        {
            try
            {
                if (((ITransportClient)transport).Connect())
                {
                    SetConnEvs(true, false);

                    if (callback != null)
                        callback.NotifyConnectionEstablished();
                }
                else
                    System.Threading.Thread.Sleep(100);
            }
            catch (TransportException)
            {
                ((ITransportClient)transport).Reinit();
            }
        }
    }
}
