namespace valvivex.eneschopenka
{
    /// <summary>
    /// Výsledek transakce, který ví, zda se podařila.
    /// </summary>
    public interface IInterubleResult
    {
        bool IsSuccessful { get; }
    }
}
