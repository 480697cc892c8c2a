namespace valvivex.eMessageLib
{
    /// <summary>
    ///     Modul popsany v inicializacnim dokumentu hostitele
    /// </summary>
    public interface IInitModule
    {
        /// <summary>
        ///     Logicke jmeno modulu
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        ///     Verze modulu
        /// </summary>
        int Version { get; }
    }
}
