/*
 * Gives an outgoing SOAP message a typed parameter object of T. The object is created empty on
 * construction and stored in the base class's untyped ParameterObjectInternal.
 */
namespace ECommunication.VZP
{
    internal class SoapOutgoingMessage<T> : SoapOutgoingMessage where T : class, new()
    {
        protected SoapOutgoingMessage(string action, string url)
            : base(action, url)
        {
            ParameterObject = new T();
        }

        public T ParameterObject
        {
            get { return (T)ParameterObjectInternal; }
            set { ParameterObjectInternal = value; }
        }
    }
}
