namespace ECommunication
{
    /// <summary>
    /// This class holds result of Portal.SendSubmission method.
    /// </summary>
    internal class PortalResult : IPortalResult
    {
        #region Fields

        private PortalResultEnum _result;
        private IServerResponse _serverResponse;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to be used when a response could be received from server.
        /// Result is determined from result of th response, if ServerResponse == null => WizardCancelled.
        /// </summary>
        internal PortalResult(IServerResponse serverResponse)
        {
            //set the server response
            _serverResponse=serverResponse;

            //determine result
            if (serverResponse == null)
                _result = PortalResultEnum.WizardCancelledByUser;

            else if (serverResponse.SentResult == SentResultEnum.Success)
                _result = PortalResultEnum.SuccessfulySent;

            else if (serverResponse.SentResult == SentResultEnum.PartialSuccess)
                _result = PortalResultEnum.PartiallySuccessfulySent;

            else
                _result = PortalResultEnum.ServerReturnedError;
        }
        
        /// <summary>
        /// Constructor to be used when a response is not received from the server
        /// and a value for Result property is sent as parameter
        /// </summary>
        /// <param name="serverResponse">Leave a null value of no response from the server.</param>
        internal PortalResult(IServerResponse serverResponse, PortalResultEnum result)
        {
            //set the server response
            _serverResponse = serverResponse;

            //set the result
            _result = result;
        }

        #endregion

        #region Properties

        public PortalResultEnum Result
        {
            get { return _result; }
        }

        public IServerResponse ServerResponse
        {
            get { return _serverResponse; }
        }

        #endregion
   }
}
