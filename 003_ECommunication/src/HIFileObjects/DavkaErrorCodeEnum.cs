/*
 * Davka error levels, numbered implicitly from NoError = 0 to RecordError = 2.
 */
namespace ECommunication.HIFileObjects
{
    enum DavkaErrorCodeEnum
    {
        NoError,
        HeaderRecordError,
        RecordError
    }
}
