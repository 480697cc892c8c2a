/*
 * Doklad error levels, numbered implicitly from NoError = 0 to RecordError = 2.
 */
namespace ECommunication.HIFileObjects
{
	enum DokladErrorCodeEnum
	{
		NoError,
		HeaderRecordError,
		RecordError
	}
}
