/*
 * Task for the insurance status query. Execute passes Request to
 * ClientContext.Process_stavPojisteniB2B with null and false and stores the reply in Response,
 * which stays null if the call throws.
 */
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.StavPojisteniWebReference;

namespace ECommunicationServer.Tasks
{
	public class stavPojisteniB2BTask : B2BTask
	{
		public stavPojisteniB2BTask(stavPojisteniB2B request)
		{
			Request = request;
		}

		public stavPojisteniB2B Request { get; private set; }
		public stavPojisteniB2BOdpoved Response { get; private set; }
		public override RecordType Type { get { return RecordType.B2BStavPojisteni; } }

		public override void Execute(ClientContext ctx)
		{
			Response = ctx.Process_stavPojisteniB2B(Request, null, false);
		}
	}
}
