namespace ECommunicationServerService
{
    /// <summary>
    /// Služba eMessage serveru: skutečný stav SMS pro eBooking a naplánované SMS.
    /// </summary>
    [System.ServiceModel.ServiceContract(Namespace = "http://cz.valvivex.com/")]
    public interface IEmessageService : eMessage.IeMessageForEbookingServer, eMessage.eBooking.IeMessageServer
    {
    }
}
