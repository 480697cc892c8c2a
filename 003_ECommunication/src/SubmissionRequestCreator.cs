using ECommunication.BookOfSubmissions;

namespace ECommunication
{
    /// <summary>
    /// Provides methods for creating Submission request form e.g. bookOfSubmissions item
    /// </summary>
    internal class SubmissionRequestCreator
    {
        /// <summary>
        /// Creates submission request from book of submission rocord.
        /// </summary>
        /// <param name="bookOfSubmissionRecord">The book of submissions.</param>
        /// <returns>Submission request</returns>
        public static SubmissionRequest Create(IBookOfSubmissionsRecord bookOfSubmissionRecord)
        {

            // The XML request and the KDavka content together form the base request, and the
            // remaining record fields are copied onto it.
            var request = SubmissionRequest.CreateSubmissionRequestFromXML(bookOfSubmissionRecord.Request, bookOfSubmissionRecord.KDavkaContent);
            // Only PartiallySentOK marks the KDavka part as already sent. Every other state yields
            // false.
            request.KDavkaHasAlreadyBeenSent = bookOfSubmissionRecord.State == SubmissionStateEnum.PartiallySentOK;
            request.SubmissionID = bookOfSubmissionRecord.SubmissionID;
            request.FDavkaContent = bookOfSubmissionRecord.FDavkaContent;


            // A null or empty attachment list adds nothing. Otherwise attachments are added in
            // list order.
            if (bookOfSubmissionRecord.Attachments != null && bookOfSubmissionRecord.Attachments.Count > 0)
            {
                for (int i = 0; i < bookOfSubmissionRecord.Attachments.Count; i++)
                {
                    IBookOfSubmissionAttachment attachment = bookOfSubmissionRecord.Attachments[i];
                    request.AddAttachment(attachment);
                }            
            }

            return request;
        }
    }
}
