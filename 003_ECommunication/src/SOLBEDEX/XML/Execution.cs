namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Vysledky kroku odeslani na portal SOLBEDEX.
    /// </summary>
    public static class Execution
    {
        /// <summary>
        /// Rozpor faktury v AIS a faktury portalu.
        /// </summary>
        public enum ConflictTypeEnum
        {
            NoConflict,
            Solvable,
            Unsolvable,
        }
    }
}
