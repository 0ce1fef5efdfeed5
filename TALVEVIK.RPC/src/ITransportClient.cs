/*
 * A transport node that can also connect and reinitialize, each reporting success.
 */
namespace TALVEVIK.RPC
{
	public interface ITransportClient : ITransportNode
	{
		bool Connect();
		bool Reinit();
	}
}
