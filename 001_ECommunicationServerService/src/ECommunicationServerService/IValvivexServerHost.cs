namespace ECommunicationServerService
{
    /// <summary>
    /// Základní adresa serveru: všechny jeho služby v jedné smlouvě.
    /// </summary>
    [System.ServiceModel.ServiceContract(Namespace = "http://cz.valvivex.com/")]
    public interface IValvivexServerHost : EbookingContract.IMSQLWcfInterface, ECommunicationServer.Portal.Hosts.IWcfHost, IEKontrolAsyncService, IEmessageService, IEDavkyService
    {
    }
}
