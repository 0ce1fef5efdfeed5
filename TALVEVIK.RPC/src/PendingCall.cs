/*
 * Lets a caller wait for the response to one sent call, identified by its one-byte id; the worker
 * stores the response and signals the event.
 */
using System.Threading;

namespace TALVEVIK.RPC
{
    public class PendingCall
    {
        private readonly byte id;
        private MethodResponse response = null;

        private ManualResetEvent finishedEv = new ManualResetEvent(false);

        public PendingCall(byte id)
        {
            this.id = id;
        }

        public byte GetId()
        {
            return id;
        }

        public bool WaitFinished()
        {
            return WaitFinished(-1);
        }
        public bool WaitFinished(int timeoutMSec)
        {
            return finishedEv.WaitOne(timeoutMSec, false);
        }

        public MethodResponse GetResponse()
        {
            // Returns null until a response has arrived.
            if (!WaitFinished(0))
                return null;
            return response;
        }

        public void SetResponse(MethodResponse response)
        {
            // The response is stored before the event is set, so a woken waiter reads it.
            this.response = response;
            finishedEv.Set();
        }
    }
}
