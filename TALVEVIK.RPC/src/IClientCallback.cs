/*
 * Receives notifications when a client's connection is established or lost.
 */
namespace TALVEVIK.RPC
{
	public interface IClientCallback
	{
		void NotifyConnectionEstablished();
		void NotifyConnectionLost();
	}
}
