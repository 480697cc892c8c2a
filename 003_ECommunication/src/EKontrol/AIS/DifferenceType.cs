namespace ECommunication.EKontrol.AIS
{
    /// <summary>
    /// Difference type.
    /// </summary>
    public enum DifferenceType
    {
        /// <summary>
        /// Informative-only difference.
        /// </summary>
        Info,
        /// <summary>
        /// Warning difference.
        /// </summary>
        Warning,
        /// <summary>
        /// Error difference.
        /// </summary>
        Error
    }
}
