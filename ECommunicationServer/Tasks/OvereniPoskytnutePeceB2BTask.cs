/*
 * Task for the check of provided care. Execute passes Request to
 * ClientContext.Process_OvereniPoskytnutePeceB2B with null and false and stores the reply in
 * Response, which stays null if the call throws.
 */
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;

namespace ECommunicationServer.Tasks
{
	public class OvereniPoskytnutePeceB2BTask : B2BTask
	{
		public OvereniPoskytnutePeceB2BTask(overeniPoskytnutePeceTyp request)
		{
			Request = request;
		}

		public overeniPoskytnutePeceTyp Request { get; private set; }
		public overeniPoskytnutePeceOdpovedTyp Response { get; private set; }
		public override RecordType Type { get { return RecordType.B2BOvereniPoskytnutePece; } }

		public override void Execute(ClientContext ctx)
		{
			Response = ctx.Process_OvereniPoskytnutePeceB2B(Request, null, false);
		}
	}
}
