namespace valvivex.etransaction.Integration
{
    /// <summary>
    /// Model, který zná kód integrovaného systému (šablony oken se vybírají podle něj).
    /// </summary>
    public interface IIntegrationSystemAware
    {
        string IntegrationSystemCode { get; }

        string SystemName { get; }
    }
}
