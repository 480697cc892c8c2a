namespace ECommunication.UI
{
    /// <summary>
    /// Panel se zaoblenymi rohy (z 008) pod jmenem, ktere pouzivaji okna modulu.
    /// </summary>
    internal class RoundCornerPanel : valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel
    {
    }
}
