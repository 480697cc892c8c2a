/*
 * Actions recorded over a submission's lifecycle, from creation through sending, resending,
 * deletion, replacement and manual state change; Created is the zero value.
 */
namespace ECommunication.Protocol
{
	public enum SubmissionAction
	{
		Created,
		SendingStarted,
		SendingDelayed,
		SendingCancelledByUser,
		SendingFinished,
		ResendStarted,
		DeletedByUser,
		DeletedByAis,
		SupersededByNextSubmission,
		SavedToDisk,
		SetStateToSentByUser,
	}
}
