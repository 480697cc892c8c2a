using System;
using ECommunicationServer.Persistence;

namespace ECommunicationServer.Tasks
{
	/// <summary>
	/// Jeden dotaz na službu B2B vykonávaný přes ClientContext.ExecuteTasks; chyba zůstane v Error.
	/// </summary>
	public abstract class B2BTask
	{
		public Exception Error { get; set; }
		public abstract RecordType Type { get; }
		public abstract void Execute(ClientContext ctx);
	}
}
