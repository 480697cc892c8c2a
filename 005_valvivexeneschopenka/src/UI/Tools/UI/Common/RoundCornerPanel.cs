namespace valvivex.eneschopenka.UI.Tools.UI.Common
{
    /// <summary>
    /// Panel se zaoblenymi rohy (z 008) pod jmenem, ktere pouzivaji okna modulu.
    /// </summary>
    public class RoundCornerPanel : valvivex.eneschopenka.Tools.UI.Common.RoundCornerPanel
    {
    }
}
