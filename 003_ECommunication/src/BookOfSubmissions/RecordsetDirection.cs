namespace ECommunication.BookOfSubmissions
{
    /// <summary>
    /// Recordset direction for newly loaded items.
    /// </summary>
    public enum RecordsetDirection
    {
        /// <summary>
        /// Newly loaded items should be marked forward.
        /// </summary>
        Forward,
        /// <summary>
        /// Newly loaded items should be marked backward.
        /// </summary>
        Backward
    }
}
