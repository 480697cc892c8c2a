/*
 * Sends one prepared CSSZ message through Sender and wraps the raw outcome in an IResult. A
 * success becomes a CsszSenderResult, and HTTP, web and general failures become the matching
 * Xml*Failure objects. An exception thrown while sending is returned through the out
 * CsszException, with a null result.
 */
namespace valvivex.eNeschopenka
{
    using System;
    using System.Runtime.InteropServices;
    using valvivex.eNeschopenka.xmlSender;
    using System.Security.Cryptography.X509Certificates;
    using Newtonsoft.Json;
    using System.Net;
    using System.Threading;

    [ComVisible(false)]
    public static class CsszSender
    {
        public static IResult PostData(CancellationToken token, CsszMessageCustom csszMessage, User user, ParamsWriter input, out CsszException ex, ServerCertificatePolicy serverCertPolicy = null)
        {
            // The message, URL, SOAP actions, server type and the user's client SSL certificate
            // are bundled into SenderParams, which is passed by ref to Sender.Send.
            SenderParams senderParams = new xmlSender.SenderParams(csszMessage.xmlCsszMessage, csszMessage.Url, csszMessage.SoapAction, user.SslClientCertificate, csszMessage.ServerType, csszMessage.ValvivexSoapAction, input);
            IResult result;
            try
            {
                result = Sender.Send(token, ref senderParams, serverCertPolicy, out ex);
            }
            catch (Exception raw_ex)
            {
                result = null;
                ex = new CsszException(raw_ex);
            }
            if (result == null)
            {
                return null;
            }
            if (result is ResultSender)
            {
                IResult tmpResult = new CsszSenderResult(input, result as ResultSender);
                (result as ResultSender).Dispose();
                return tmpResult;
            }
            if (result is HttpFailureSender)
            {
                return new XmlHttpFailure(State.WebException, (HttpFailureSender)result);
            }
            // webfailure
            if (result is WebFailureSender)
            {
                IResult tmpResult = new XmlWebFailure(State.WebException, (WebFailureSender)result);
                // A web failure without an exception from Sender still reports one, code 10300, so
                // the caller sees ex set.
                if (ex == null)
                    ex = new CsszException(10300, "WebException", (System.Reflection.MethodBase)null);
                return tmpResult;
            }
            // generalFailure
            if (result is GeneralFailureSender)
            {
                return new XmlGeneralFailure(State.WebException, (GeneralFailureSender)result);
            }
            // A result of any other type is thrown as error 10305 instead of being returned.
            throw new CsszException(10305, "Neočekávaný návratový kód");
        }
    }
}
