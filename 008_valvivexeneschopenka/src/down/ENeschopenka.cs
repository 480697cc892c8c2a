/*
 * Downloads a URL with an HTTP GET. It returns the body bytes and content type as a Result, or a
 * GeneralFailure carrying the exception and the phase reached. The request and the response are
 * registered with the Synchronizer's abort group so another thread can stop the transfer, and each
 * Terminated check returns null instead of a result. Results and failures write themselves to XML
 * with their full type name, and the Result also writes its input URL and data.
 */
namespace valvivex.eneschopenka.down
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;

    /// <summary>
    /// Holds an exception plus the State reached when it was thrown. IsSuccessful returns false.
    /// </summary>
    public class GeneralFailure : IResult, IInterubleResult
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
    /// Holds the body bytes and the content type. The input is kept only so that ToXml can write
    /// it.
    /// </summary>
    public class Result : IResult, IInterubleResult
    {
        private Params Input;
        public readonly byte[] Data;
        public readonly string ContentType;
        public Result(Params input, string contentType, byte[] data)
        {
            ContentType = contentType;
            Data = data;
            Input = input;
        }

        public bool IsSuccessful
        {
            get { return true; }
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Input.ToXml("Input", w);
            w.WriteElementString("ContentType", ContentType);

 
            
            CsszToolbox.ByteArrayToXml(w, "Data", Data);
         
            w.WriteEndElement();
        }
    }


    /// <summary>
    /// Input of DownTrans: only the URL to fetch.
    /// </summary>
    public class Params
    {
        public readonly string Url;

        public Params(string url)
        {
            Url = url;
        }

        public void ToXml(string elementName, XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("Url", Url);
            w.WriteEndElement();
        }
    }




    /// <summary>
    /// Poskytuje služby pro komunikaci s eNeschopenkou, Downtransmitter.
    /// </summary>
    public class ENeschopenka
    {
        /// <summary>
        /// http GET
        /// </summary>
        /// <returns>Result nebo GeneralFailure, případně null při přerušení</returns>
        public static IResult DownTrans(Synchronizer sr, Params input)
        {
            TraceHelper.WriteLine(null, "+", "stat ENeschopneka.DownTrans");
            State state = State.Init;
            using (MethodLogger<IResult> logger = new MethodLogger<IResult>("UpdateMelvilixResponse", new object[] { input }))
            {
                try
                {
                    TraceHelper.WriteLine(null, "", "stat ENeschopneka.DownTrans cdServiceUrl", input.Url);
                    // State advances through ResolvingHost, WaitingForResponse and
                    // ReceivingResponse, so a GeneralFailure shows how far the download got.
                    state = State.ResolvingHost;
                    WebRequest webRequest = WebRequest.Create(input.Url);
                    webRequest.Timeout = -1; //infinite

                    // Registered before GetResponse so that an abort from another thread can reach
                    // a request that is still waiting, which matters because the timeout is
                    // infinite.
                    sr.abortGroup.Enqueue(webRequest.Abort);
                    webRequest.Method = "GET";


                    if (sr.Terminated)
                    {
                        logger.Result = null;
                        return null;
                    }


                    state = State.WaitingForResponse;

                    byte[] data;
                    string contentType;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // GetResponse throws for failed requests. The catch below turns that into
                        // a GeneralFailure unless the run was terminated.
                        using (WebResponse response = webRequest.GetResponse())
                        {
                            // Close is registered as well, so an abort can also cut off reading
                            // the body.
                            sr.abortGroup.Enqueue(response.Close);
                            contentType = response.ContentType;
                            if (sr.Terminated)
                            {
                                logger.Result = null;
                                return null;
                            }

                            using (Stream responseStream = response.GetResponseStream())
                            {
                                if (sr.Terminated)
                                {
                                    logger.Result = null;
                                    return null;
                                }

                                // The status code is traced only for HTTP responses; any other
                                // WebResponse kind logs "???".
                                TraceHelper.WriteLine(null, "", "stat ENeschopneka.DownTrans", response is HttpWebResponse

                                ? ((HttpWebResponse)response).StatusCode.ToString()
                                : "???");



                                state = State.ReceivingResponse;

                                byte[] buffer = new byte[4096];
                                // Reads the body into the memory stream through a 4096-byte
                                // buffer. ToArray then copies it out, so data survives disposal of
                                // the streams.
                                CsszToolbox.Copy(responseStream, ms, buffer);
                                data = ms.ToArray();
                            }
                        }
                    }
                    // A termination during the read discards the downloaded data.
                    if (sr.Terminated)
                    {
                        return null;
                    }

                    return logger.Result = new Result(input, contentType, data);
                }
                catch (Exception e)
                {
                    // Exceptions after termination, such as the one WebRequest.Abort causes,
                    // return null.
                    if (sr.Terminated)
                    {
                        return null;
                    }
                    return logger.Result = new GeneralFailure(state, e);
                }
            }
        }
    }

}
