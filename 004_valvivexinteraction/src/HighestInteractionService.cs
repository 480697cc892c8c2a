/*
 * Turns an input XML document, read from a COM stream or a string, into an interaction request.
 * The code attribute of each Medicament child of the root goes into a JSON array posted under
 * "Code". The API path gets locale and allowLio parameters, plus an invoke parameter for the
 * valvivex server. Send posts through G3Sender and stores the JSON reply, converted to XML with
 * root "Result", in Output; on an exception Output instead holds an error XML that FailedAsync can
 * read. Output stays null until Send runs, so ToIStream and ToString must follow Send.
 */
using valvivex.interaction.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Xml;

namespace valvivex.interaction
{
    /// <summary>
    /// Sender test service.
    /// </summary>
    internal class HighestInteractionService : IDisposable
    {
        /// <summary>
        /// Returns url for service.
        /// </summary>
        /// <param name="testServerId">Test server id.</param>
        /// <returns>URL</returns>
        public string apiUrl(int testServerId)
        {
            // Server id -2 selects the dev path; every other id, including the default 1, gets the
            // production path.
            if (testServerId == -2) // e-recept-dev
            {
                return "di-dev/api/highestInteraction";
            }

            return "di/api/highestInteraction";
        }

        private bool tokenRequested { get; set; }
        /// <summary>
        /// Input parameters.
        /// </summary>
        private Xml Input { get; set; }

        /// <summary>
        /// Gets the output.
        /// </summary>
        /// <value>
        /// The output.
        /// </value>
        public Xml Output { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HighestInteractionService"/> class.
        /// </summary>
        /// <param name="xmlInput">The XML input.</param>
        public HighestInteractionService(System.Runtime.InteropServices.ComTypes.IStream xmlInput)
        {
            logger.Logger.Method();

            // An empty input is only reported through the logger here; Input is still set, and
            // Send checks IsEmpty again and returns -1 without sending.
            Input = new Xml(xmlInput);
            if (Input.IsEmpty)
            {
                logger.Logger.Exception(
                    new ArgumentException(Localization.GetResource("argumentCantBeEmpty", "xmlInput")),
                    showError: Globals.showErrorRequested
                    );
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HighestInteractionService"/> class.
        /// </summary>
        /// <param name="xmlInput">The XML input.</param>
        public HighestInteractionService(string xmlInput)
        {
            logger.Logger.Method();

            // Checked before parsing; the value is still handed to the Xml wrapper afterwards.
            if (xmlInput.IsNullOrWhiteSpace())
            {
                logger.Logger.Exception(
                    new ArgumentException(Localization.GetResource("argumentCantBeEmpty", "xmlInput")),
                    showError: Globals.showErrorRequested
                    );
            }

            Input = new Xml(xmlInput);
        }

        public void Dispose()
        {
            Input?.Dispose();
            logger.Logger.Result();
        }

        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <returns>HTTP status or -1 on error</returns>
        internal int Send()
        {
            logger.Logger.Method();

            // Guards the case where a constructor accepted empty input: no request is made and
            // Output stays unset.
            if (Input.IsEmpty)
            {
                logger.Logger.Exception(
                    new ArgumentException(Localization.GetResource("parametrCantBeEmpty", "xmlInput")),
                    showError: Globals.showErrorRequested
                    );
                return -1;
            }

            int status;
            SenderResult result = null;
            JArray drugs = null;
            JObject jPostParam = null;
            try
            {
                //vytvoření pole z kódů předepsaných lividentností
                drugs = JsonConvert.DeserializeObject<JArray>("[]");
                // Only Medicament elements directly under the document element are read, whatever
                // the root is called.
                string str = Input.DocumentElement.Name + "/Medicament";
                foreach (XmlNode item in Input.SelectNodes(str))
                {
                    // A Medicament without a code attribute makes this throw, which lands in the
                    // catch block and yields status -1.
                    drugs.Add((string)item.Attributes["code"].InnerText);
                }

                // Two medicaments with codes A and B give the body {"Code": ["A", "B"]}; no
                // medicaments give an empty array.
                jPostParam = new JObject { new JProperty("Code", drugs) };

                using (G3Sender sender = new G3Sender())
                {
                    using (G3Settings settings = new G3Settings(Input))
                    {
                        using (RequestSettings requestSettings = new RequestSettings())
                        {
                            int id = 1;
                            using (ServerIdHelper serverIdHelper = new ServerIdHelper(Input))
                            {
                                // GetServerID may change UseValvivexServer. That is why it goes
                                // through a local ref and is copied back.
                                bool b = settings.UseValvivexServer;
                                id = serverIdHelper.GetServerID(ref b);
                                settings.UseValvivexServer = b;
                            }
                            string apiMethod = apiUrl(id);
                            // StateCodes defaults to "cs" and AllowLio to "false" when the
                            // elements are missing.
                            UrlBuilder.AddParam(ref apiMethod, "locale", Input.SelectSingleValue("StateCodes") ?? "cs");
                            UrlBuilder.AddParam(ref apiMethod, "allowLio", Input.SelectSingleValue("AllowLio") ?? false.ToString().ToLower());

                            // Read after GetServerID, so the flag it may have changed decides
                            // whether the server id goes into the invoke parameter.
                            if (settings.UseValvivexServer)
                            {
                                UrlBuilder.AddParam(ref apiMethod, "invoke", id.ToString());
                            }

                            requestSettings.ApiMethod = apiMethod;
                            requestSettings.DataIsJArray = true;
                            // 30000 is passed to ToInt as the fallback timeout for when Timeout is
                            // missing.
                            requestSettings.TimeOut = Input.SelectSingleValue("Timeout").ToInt(30000);
                            requestSettings.Json = jPostParam;

                            result = sender.JsonSend(settings, requestSettings);
                            // A reply without an HTTP status is reported as 403.
                            status = result.HttpStatus ?? 403;
                            if (result != null)
                            {
                                // The JSON reply is converted to XML under a "Result" root so
                                // callers read XML rather than JSON.
                                Output = new Xml(valvivex.Tools.JsonTool.JsonToXmlStr(result.json, "Result"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while building, sending or converting gives -1 and an Output of the
                // form
                // <Result><exception>Exception</exception><message>…</message><data>…</data></Result>,
                // whose message element FailedAsync reads.
                status = -1;
                string xml = new System.Xml.Linq.XDocument(
                    new System.Xml.Linq.XElement("Result",
                        new System.Xml.Linq.XElement("exception", "Exception"),
                        new System.Xml.Linq.XElement("message", ex?.Message),
                        new System.Xml.Linq.XElement("data", ex?.ToString())
                        )
                    ).ToString();

                Output = new Xml(xml);
                logger.Logger.Exception(ex, false, new logger.LoggerParams("xmlOutput", Output?.ToString()));
            }
            finally
            {
                // Runs on success and failure alike, emptying the temporary JSON objects once
                // Output has been built from them.
                drugs?.Clear();
                result?.json?.RemoveAll();
                result = null;
                jPostParam?.RemoveAll();
                jPostParam = null;
            }

            logger.Logger.Result(
                new logger.LoggerParams("return", status),
                new logger.LoggerParams("xmlOutput", Output)
                );

            return status;
        }

        /// <summary>
        /// Outputs to stream.
        /// </summary>
        /// <param name="xmlOutput">The XML output.</param>
        internal void ToIStream(System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            logger.Logger.Method();

            // Needs Send to have run first; before that Output is null.
            StreamConventor.StringToIStream(xmlOutput, Output.ToString());

            logger.Logger.Result();
        }

        /// <summary>
        /// Outputs to string.
        /// </summary>
        /// <returns>Output string</returns>
        internal new string ToString()
        {
            logger.Logger.Method();

            return this.Output.ToString();
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <param name="outputXml">The output XML.</param>
        /// <returns>Message text</returns>
        internal static string FailedAsync(Xml outputXml)
        {
            // Returns "neznámý." both for an empty document and for one with no message value,
            // such as a successful reply.
            string message = "neznámý.";
            if (!outputXml.IsEmpty)
            {
                Xml output = new Xml(outputXml);
                message = output.SelectSingleValue("message") ?? "neznámý.";
            }

            return message;
        }

    }
}
