/*
 * Flags enum for item warnings whose only member is NoWarning = 0.
 */
using System;

namespace ECommunication.HIFileObjects
{
    [Flags]
    enum HIItemWarningCodeEnum
    {
        NoWarning = 0,
    }
}
