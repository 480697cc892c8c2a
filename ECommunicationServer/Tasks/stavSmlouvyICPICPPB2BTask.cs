/*
 * Task for the contract status query. Execute passes Request to
 * ClientContext.Process_stavSmlouvyICPICPPB2B with null and false and stores the reply in
 * Response, which stays null if the call throws.
 */
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.StavSmlouvyWebReference;

namespace ECommunicationServer.Tasks
{
	public class stavSmlouvyICPICPPB2BTask : B2BTask
	{
		public stavSmlouvyICPICPPB2BTask(stavSmlouvyICPICPPB2BZadost request)
		{
			Request = request;
		}

		public stavSmlouvyICPICPPB2BZadost Request { get; private set; }
		public stavSmlouvyICPICPPB2BOdpoved Response { get; private set; }
		public override RecordType Type { get { return RecordType.B2BStavSmlouvy; } }

		public override void Execute(ClientContext ctx)
		{
			Response = ctx.Process_stavSmlouvyICPICPPB2B(Request, null, false);
		}
	}
}
