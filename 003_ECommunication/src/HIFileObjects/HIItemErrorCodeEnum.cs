/*
 * Per-item validation error codes with explicit values 0 to 11, so reordering members keeps each
 * number unchanged.
 */
namespace ECommunication.HIFileObjects
{
    enum HIItemErrorCodeEnum
    {
        NoError = 0,
        MaxLengthExceeded = 1,
        ValueContainsInvalidCharacter = 2,
        InvalidDay = 3,
        InvalidYear = 4,
        InvalidMonth = 5,
        InvalidDate = 6,
        InvalidDecimalValue = 7,
        InvalidIntValue = 8,
        ValueIsEmpty = 9,
        IllegalValue = 10,
        LengthIsTooShort = 11
    }
}
