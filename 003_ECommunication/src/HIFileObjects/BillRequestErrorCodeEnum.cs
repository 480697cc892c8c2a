/*
 * Bill request error levels: NoError = 0, HeaderRecordError = 1, RecordError = 2.
 */
namespace ECommunication.HIFileObjects
{
    enum BillRequestErrorCodeEnum
    {
        NoError,
        HeaderRecordError,
        RecordError
    }
}
