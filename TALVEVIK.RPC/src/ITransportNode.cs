/*
 * Transport contract: read and write streams, expose read and close wait handles, report locality.
 */
using System.Threading;
using System.IO;

namespace TALVEVIK.RPC
{
	public interface ITransportNode
	{
		bool Read(Stream buf);
		void Write(Stream buf);
		WaitHandle GetReadEvent();
		WaitHandle GetConnClosedEvent();
		bool IsLocalConnection();
	}
}
