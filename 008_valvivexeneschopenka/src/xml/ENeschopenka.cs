/*
 * Sends an XML document over HTTP and classifies the outcome as one of three IResult types. Result
 * holds the parsed response, HttpFailure holds the raw body of an HTTP error response, and
 * GeneralFailure holds the exception and the step reached. XmlTrans advances a State value before
 * each step, so a failure reports where it stopped. It also registers abort callbacks with the
 * Synchronizer so the request can be cancelled from elsewhere; once sr.Terminated is set, it
 * returns null instead of a result. Each result and its input can write itself to XML, tagged with
 * its runtime type name.
 */
namespace valvivex.eneschopenka.xml
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Výsledek XML transakce.
    /// </summary>
    public interface IResult : IInterubleResult
    {
        /// <summary>
        /// Implementations here write a single element named elementName whose type attribute holds
        /// the runtime class name, followed by their own data.
        /// </summary>
        void ToXml(string elementName, XmlWriter w);
    }

    /// <summary>
    /// Odesílaný XML dokument, adresa, typ obsahu a metoda HTTP.
    /// </summary>
    public class Params : IParams
    {
        public readonly XmlDocument XmlDocument;
        public readonly string Url;
        public readonly string ContentType;
        public readonly string Method;

        public Params(XmlDocument xmlDocument, string url, string contentType, string method)
        {
            XmlDocument = xmlDocument;
            Url = url;
            ContentType = contentType;
            Method = method;
        }

        /// <summary>
        /// Only the addressing is written; the document body itself is left out.
        /// </summary>
        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("Url", Url);
            w.WriteElementString("ContentType", ContentType);
            w.WriteElementString("Method", Method);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Odpověď serveru načtená jako XML.
    /// </summary>
    public class Result : IResult
    {
        public readonly Params Input;
        public readonly XmlDocument XmlDocument;

        public Result(Params input, XmlDocument xmlDocument)
        {
            Input = input;
            XmlDocument = xmlDocument;
        }

        public bool IsSuccessful
        {
            // True for any response that arrived and parsed as XML, whatever the server put in it.
            get { return true; }
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Input.ToXml("Input", w);
            w.WriteStartElement("XmlDocument");
            // Only the root element is copied, so no second XML declaration lands inside the
            // writer's output; doc.Load in XmlTrans guarantees a root exists.
            XmlDocument.DocumentElement.WriteTo(w);
            w.WriteEndElement();
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Server odpověděl chybovým stavem HTTP; tělo odpovědi je uloženo.
    /// </summary>
    public class HttpFailure : IResult
    {
        public readonly State State;
        public readonly HttpStatusCode StatusCode;
        public readonly string ContentType;
        public readonly byte[] Data;

        /// <summary>
        /// Status and content type are copied at construction because XmlTrans disposes the
        /// response right after this call.
        /// </summary>
        public HttpFailure(State state, HttpWebResponse response, byte[] data)
        {
            State = state;
            StatusCode = response.StatusCode;
            ContentType = response.ContentType;
            Data = data;
        }

        public bool IsSuccessful
        {
            get { return false; }
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            // Written as the number, for example 500, not as the enum name.
            w.WriteElementString("StatusCode", ((int)StatusCode).ToString());
            w.WriteElementString("ContentType", ContentType);
            // Decoded as UTF-8 whatever ContentType says; a null body gives an empty element.
            w.WriteElementString("RawResponse", Data == null ? "" : Encoding.UTF8.GetString(Data));
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Transakce selhala výjimkou v uvedeném kroku.
    /// </summary>
    public class GeneralFailure : IResult
    {
        public readonly State State;
        public readonly Exception Exception;

        public GeneralFailure(State state, Exception e)
        {
            State = state;
            Exception = e;
        }

        public bool IsSuccessful
        {
            get { return false; }
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            CsszToolbox.ExceptionToXml("Exception", Exception, w);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Přenos XML dokumentu na server HTTP (podání ČSSZ).
    /// </summary>
    public class ENeschopenka
    {
        /// <summary>
        /// Pošle dokument na Url a odpověď načte jako XML.
        /// </summary>
        /// <returns>Result, HttpFailure, GeneralFailure, null při přerušení (sr.Terminated)</returns>
        public static IResult XmlTrans(Synchronizer sr, Params input)
        {
            TraceHelper.WriteLine(null, "+", "stat xml.ENeschopenka.XmlTrans", input.Url);
            // State is updated before each step, so the catch below reports the step that threw.
            State state = State.Init;
            try
            {
                state = State.ResolvingHost;
                // A malformed URL or unsupported scheme throws here and becomes GeneralFailure
                // with state ResolvingHost.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(input.Url);
                // Lets the Synchronizer abort the request from another thread; the blocked call
                // then throws, and with Terminated set the method returns null.
                sr.abortGroup.Enqueue(webRequest.Abort);
                webRequest.Method = input.Method;
                webRequest.ContentType = input.ContentType;
                if (sr.Terminated)
                {
                    return null;
                }

                state = State.SendingData;
                // The using block closes the request stream before GetResponse is called.
                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    input.XmlDocument.Save(requestStream);
                }

                state = State.WaitingForResponse;
                HttpWebResponse response;
                try
                {
                    // HttpWebRequest throws WebException for 4xx and 5xx statuses, which the catch
                    // below turns into HttpFailure.
                    response = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException we)
                {
                    // No response at all (name resolution, connection, timeout) or an abort is
                    // rethrown to the outer catch, giving GeneralFailure or null.
                    if (we.Response == null || sr.Terminated)
                    {
                        throw;
                    }
                    // The error response is disposed once its body has been read into memory.
                    using (HttpWebResponse errResponse = (HttpWebResponse)we.Response)
                    {
                        return new HttpFailure(state, errResponse, readAll(errResponse));
                    }
                }
                using (response)
                {
                    // Registered so an abort can also close the response while it is being read.
                    sr.abortGroup.Enqueue(response.Close);
                    state = State.ReceivingResponse;
                    byte[] data = readAll(response);
                    if (sr.Terminated)
                    {
                        return null;
                    }
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, DTDs and external entities referenced by the response are
                    // not fetched.
                    doc.XmlResolver = null;
                    // A body that is not XML, such as an HTML page sent with status 200, throws
                    // here and gives GeneralFailure with state ReceivingResponse.
                    doc.Load(new MemoryStream(data));
                    TraceHelper.WriteLine(null, "-", "stat xml.ENeschopenka.XmlTrans");
                    return new Result(input, doc);
                }
            }
            catch (Exception e)
            {
                // Exceptions caused by an abort give null, the same as the explicit Terminated
                // checks.
                if (sr.Terminated)
                {
                    return null;
                }
                TraceHelper.WriteLine(null, "x", "stat xml.ENeschopenka.XmlTrans", e);
                return new GeneralFailure(state, e);
            }
        }

        /// <summary>
        /// Buffers the whole response stream in memory, copying in 4096-byte chunks.
        /// </summary>
        private static byte[] readAll(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                CsszToolbox.Copy(s, ms, new byte[4096]);
                return ms.ToArray();
            }
        }
    }
}
