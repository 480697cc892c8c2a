/*
 * Extends the read-only view with MessageIDs, filled per row by a SQL subquery instead of a stored
 * column.
 */
using DbObjects;
using System;

namespace Sollaza.EDavkyPersistence.BookOfSubmissions
{
	/// <summary>
	/// A class with a MessageIDs extended view.
	/// </summary>
	[Serializable]
	[DbTable("BookOfSubmissions")]
	class BookOfSubmissionsInfoObjEx : BookOfSubmissionsInfoObj
	{
		/// <summary>
		/// Joins with commas the MessageID of every MailboxMessage row sharing this SubmissionID;
		/// COALESCE turns the no-match NULL into an empty string.
		/// </summary>
		private const string SELECT_MESSAGE_IDS = @"
        ( SELECT COALESCE(string_agg(MM.MessageID, ','),'')
                   FROM ecommunication.MailboxMessage AS MM
                   WHERE MM.SubmissionID = BookOfSubmissions.SubmissionID
                    )";

		[DbExpressionColumn(SELECT_MESSAGE_IDS)]
		public string MessageIDs
		{
			get { return this["MessageIDs"].ToString(); }
		}
	}
}
