/*
 * Doklad warning flags; HeaderRecordWarning | RecordWarning combine to 3.
 */
using System;

namespace ECommunication.HIFileObjects
{
	[Flags]
	enum DokladWarningCodeEnum
	{
		NoWarning = 0,
		HeaderRecordWarning = 1,
		RecordWarning = 2,
	}
}
