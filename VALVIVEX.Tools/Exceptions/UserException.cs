using System;

namespace VALVIVEX.Tools.Exceptions
{
    /// <summary>
    ///     Výjimka, jejíž text je určen uživateli (zobrazí se mu tak, jak je)
    /// </summary>
    public class UserException : Exception
    {
        public UserException(string message) : base(message)
        {
        }

        public UserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
