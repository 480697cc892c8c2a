/*
 * Record warning flags; ItemWarning = 1 is the only non-zero bit.
 */
using System;

namespace ECommunication.HIFileObjects
{
    [Flags]
    enum HIRecordWarningCodeEnum
    {
        NoWarning = 0,
        ItemWarning = 1,
    }
}
