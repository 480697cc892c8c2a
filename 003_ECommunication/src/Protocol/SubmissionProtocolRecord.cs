/*
 * Immutable entry of a submission protocol: the constructor stores the time, action, resulting
 * state, user name and text, and the private setters keep them fixed afterwards.
 */
using System;
using ECommunication.BookOfSubmissions;

namespace ECommunication.Protocol
{
	/// <summary>
	/// Jeden zaznam protokolu podani.
	/// </summary>
	public class SubmissionProtocolRecord
	{
		public SubmissionProtocolRecord(DateTime time, SubmissionAction action, SubmissionStateEnum state, string user, string text)
		{
			Time = time;
			Action = action;
			State = state;
			User = user;
			Text = text;
		}

		public DateTime Time { get; private set; }
		public SubmissionAction Action { get; private set; }
		public SubmissionStateEnum State { get; private set; }
		public string User { get; private set; }
		public string Text { get; private set; }
	}
}
