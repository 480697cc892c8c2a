/*
 * Record error codes with explicit values: NoError = 0, ItemError = 1, InvalidRecordTypeSequence =
 * 2.
 */
namespace ECommunication.HIFileObjects
{
    enum HIRecordErrorCodeEnum
    {
        NoError = 0,
        ItemError = 1,
        InvalidRecordTypeSequence = 2
    }
}
