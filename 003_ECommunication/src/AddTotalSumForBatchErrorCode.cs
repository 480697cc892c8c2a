/*
 * COM-visible result codes for adding a total sum to a batch; NoError is 0 and the other members
 * follow as 1 to 6 in declaration order.
 */
using System.Runtime.InteropServices;

namespace ECommunication
{
    /// <summary>
    /// Vysledek SubmissionRequest.AddTotalSumForBatch.
    /// </summary>
    [ComVisible(true)]
    [Guid("E4B6F8A0-2C5D-4E9F-9B3A-5D7F9B1C4E68")]
    public enum AddTotalSumForBatchErrorCode
    {
        NoError = 0,
        BatchNumberValueError,
        BatchNumberIsZero,
        TotalSumValueError,
        NoBatches,
        TotalSumIsLessThanZUM,
        BatchNumberNoFound,
    }
}
