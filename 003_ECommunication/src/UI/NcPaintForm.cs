namespace ECommunication.UI
{
    /// <summary>
    /// Formular s vlastnim ramem s parametry oken modulu.
    /// </summary>
    internal class NcPaintForm : NcPaintFormTemplate<ECommunicationGuiParams>
    {
    }
}
