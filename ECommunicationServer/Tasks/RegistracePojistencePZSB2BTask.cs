/*
 * Task for the registration-by-specialty query. Execute passes Request to
 * ClientContext.Process_RegistracePojistencePZSB2B with null and false and stores the reply in
 * Response, which stays null if the call throws.
 */
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunicationServer.Tasks
{
	public class RegistracePojistencePZSB2BTask : B2BTask
	{
		public RegistracePojistencePZSB2BTask(registracePojistenceTyp request)
		{
			Request = request;
		}

		public registracePojistenceTyp Request { get; private set; }
		public registracePojistenceResponse Response { get; private set; }
		public override RecordType Type { get { return RecordType.B2BRegistracePojistence; } }

		public override void Execute(ClientContext ctx)
		{
			Response = ctx.Process_RegistracePojistencePZSB2B(Request, null, false);
		}
	}
}
