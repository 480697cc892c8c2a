/*
 * Task for the capitation registration query. Execute passes Request to
 * ClientContext.Process_InfoRegPojKeKapitaciB2B with null and false and stores the reply in
 * Response, which stays null if the call throws.
 */
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;

namespace ECommunicationServer.Tasks
{
	public class InfoRegPojKeKapitaciB2BTask : B2BTask
	{
		public InfoRegPojKeKapitaciB2BTask(kapitacniRegistrace request)
		{
			Request = request;
		}

		public kapitacniRegistrace Request { get; private set; }
		public kapitacniRegistraceResponse Response { get; private set; }
		public override RecordType Type { get { return RecordType.B2BPojKeKapitaciRegistrace; } }

		public override void Execute(ClientContext ctx)
		{
			Response = ctx.Process_InfoRegPojKeKapitaciB2B(Request, null, false);
		}
	}
}
