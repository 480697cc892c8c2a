/*
 * Checks that SubmissionProtocol, after reading back stored XML, appends a new record after the
 * stored ones and writes both out again unchanged.
 */
using ECommunication.BookOfSubmissions;
using ECommunication.Protocol;
using Xunit;

namespace ECommunication.Tests
{
    /// <summary>
    /// The test sets UserName on ApplicationSettings.Instance, so it shares this collection with
    /// the other tests that change that singleton.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class ProtocolTests
    {
        /// <summary>
        /// As SetStateToDeleted does: the stored protocol is read back and the deletion appended.
        /// </summary>
        [Fact]
        public void Protocol_appends_to_the_stored_history()
        {
            // The user name in effect when a record is added is stored as that record's User.
            ApplicationSettings.Instance.UserName = "lekar1";
            var created = new SubmissionProtocol();
            // Reading null starts an empty history.
            created.FromXml(null);
            created.AddRecord(SubmissionAction.Created, SubmissionStateEnum.ReadyToSend, "Podání vytvořeno");
            string stored = created.ToXml();

            var protocol = new SubmissionProtocol();
            protocol.FromXml(stored);
            protocol.AddRecord(SubmissionAction.DeletedByAis, SubmissionStateEnum.Deleted, "Smazáno z AIS");

            var reread = new SubmissionProtocol();
            reread.FromXml(protocol.ToXml());
            Assert.Equal(2, reread.Records.Count);
            Assert.Equal(SubmissionAction.Created, reread.Records[0].Action);
            Assert.Equal(SubmissionAction.DeletedByAis, reread.Records[1].Action);
            Assert.Equal(SubmissionStateEnum.Deleted, reread.Records[1].State);
            Assert.Equal("lekar1", reread.Records[1].User);
            Assert.Equal("Smazáno z AIS", reread.Records[1].Text);
            // The time of the first record survives two XML round trips unchanged.
            Assert.Equal(created.Records[0].Time, reread.Records[0].Time);
        }
    }
}
