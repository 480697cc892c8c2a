namespace valvivex.eneschopenka.etransaction
{
    /// <summary>
    /// Dodává CorporateAccountSapId, které IntegrationServiceInvoker vkládá do požadavků.
    /// </summary>
    public interface ICorporateAccountSapIdSupplier
    {
        string CorporateAccountSapId { get; }
    }
}
