namespace raldezo
{
    /// <summary>
    ///     Zprava o prubehu operace
    /// </summary>
    public interface IProgress
    {
        string Text { get; }
    }
}
