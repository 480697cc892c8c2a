using System;

namespace EDokument.IOTools
{
    /// <summary>
    /// Exception pro situace, kdy neuspel zapis na disk
    /// </summary>
    [Serializable]
    class DiskException : ApplicationException
    {
        /// <summary>
        /// The parameterless form uses a fixed Czech message for a generic disk error.
        /// </summary>
        public DiskException()
            : base("Při přístupu na disk došlo k chybě.") { }
        public DiskException(string message)
            : base(message) { }
        public DiskException(string message, Exception innerException)
            : base(message, innerException) { }
    }
    /// <summary>
    /// Exception pro situace, kdy neuspel zapis na disketu
    /// </summary>
    [Serializable]
    class DisketteException : DiskException
    {
        /// <summary>
        /// Derives from DiskException, so a handler for DiskException also catches diskette errors.
        /// </summary>
        public DisketteException()
            : base("Při přístupu na disketu došlo k chybě.") { }
        public DisketteException(string message)
            : base(message) { }
        public DisketteException(string message, Exception innerException)
            : base(message, innerException) { }
    }
    /// <summary>
    /// Exception pro situace, kdy neexituje cilovy adresar
    /// </summary>
    [Serializable]
    class DirectoryNotFoundUserException : ApplicationException
    {
        /// <summary>
        /// Derives from ApplicationException and not from System.IO.DirectoryNotFoundException, so
        /// IO handlers do not catch it.
        /// </summary>
        public DirectoryNotFoundUserException()
            : base("Adresář neexistuje.") { }
        public DirectoryNotFoundUserException(string message)
            : base(message) { }
        public DirectoryNotFoundUserException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
