/*
 * Sends eNeschopenka transactions to a URL and wraps the outcome for logging. CsszTrans builds a
 * signed GovTalk document from Params, and CsszTransNasty builds an unsigned one from NastyParams.
 * Both hand the document to PostData, which posts it through xml.ENeschopenka.XmlTrans and maps
 * the xml-layer outcome to Result, XmlHttpFailure or XmlGeneralFailure. A State value passed by
 * ref records the phase reached, so a failure reports where it stopped, and a terminated
 * Synchronizer turns the outcome into null. Each params and result type writes itself to an
 * XmlWriter as an element that carries its runtime type's full name.
 */
namespace valvivex.eneschopenka.cssz
{
    using System;
    using System.Xml;
    using xml = valvivex.eneschopenka.xml;

    /// <summary>
    /// Holds the target URL and the GovTalk qualifier, function and correlation id that both
    /// transaction kinds share.
    /// </summary>
    public class CommonParams : IParams
    {
        public readonly string Url;
        public readonly string Qualifier;
        public readonly string Function;
        public readonly string CorrelationId;
        public CommonParams(string url, string correlationId, string qualifier, string function)
        {
            Url = url;
            CorrelationId = correlationId;
            Qualifier = qualifier;
            Function = function;
        }

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("Url", Url);
            w.WriteElementString("CorrelationId", CorrelationId);
            w.WriteElementString("Qualifier", Qualifier);
            w.WriteElementString("Function", Function);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Input for the unsigned transaction. It holds only the common fields, written under a Common
    /// child element.
    /// </summary>
    public class NastyParams : IParams
    {
        public readonly CommonParams Common;
        public NastyParams(string url, string correlationId, string qualifier, string function)
        {
            Common = new CommonParams(url, correlationId, qualifier, function);
        }

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Common.ToXml("Common", w);
            w.WriteEndElement();
        }
    }


    /// <summary>
    /// Input for the signed transaction: the common fields plus the signed message and the sender
    /// details that go into the GovTalk envelope.
    /// </summary>
    public class Params : IParams
    {
        public readonly CommonParams Common;
        public readonly CsszMessageSigned CsszMessage;
        public readonly string ProductName;
        public readonly string Version;
        public readonly string Email;
        public readonly string Vars;
        public Params(
            string url
            , string correlationId
            , string qualifier
            , string function
            , CsszMessageSigned csszMessageSigned
            , string productName
            , string version
            , string email
            , string vars)
        {
            Common = new CommonParams(url, correlationId, qualifier, function);
            CsszMessage = csszMessageSigned;
            ProductName = productName;
            Version = version;
            Email = email;
            Vars = vars;
        }

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Common.ToXml("Common", w);
            // CsszMessage must be set, because its ToXml is called unconditionally.
            CsszMessage.ToXml("CsszMessage", w);
            w.WriteElementString("ProductName", ProductName);
            w.WriteElementString("Version", Version);
            w.WriteElementString("Email", Email);
            w.WriteElementString("Vars", Vars);
            w.WriteEndElement();
        }
    }


    /// <summary>
    /// Wraps an exception thrown during a transaction together with the phase reached. IsSuccessful
    /// returns false.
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

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            CsszToolbox.ExceptionToXml("Exception", Exception, w);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Wraps a failure reported by the xml layer, together with the phase PostData had reached when
    /// it received it.
    /// </summary>
    public class XmlGeneralFailure : IResult, IInterubleResult
    {
        public readonly State State;
        public readonly xml.GeneralFailure Failure;
        public XmlGeneralFailure(State state, xml.GeneralFailure failure)
        {
            State = state;
            Failure = failure;
        }

        public bool IsSuccessful
        {
            get { return false; }
        }



        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            Failure.ToXml("Failure", w);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Wraps an HTTP failure reported by the xml layer, together with the phase at which it
    /// arrived.
    /// </summary>
    public class XmlHttpFailure : IResult, IInterubleResult
    {
        public readonly State State;
        public readonly xml.HttpFailure Failure;
        public XmlHttpFailure(State state, xml.HttpFailure failure)
        {
            State = state;
            Failure = failure;
        }

        public bool IsSuccessful
        {
            get { return false; }
        }



        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            w.WriteElementString("State", State.ToString());
            Failure.ToXml("Failure", w);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Successful outcome: the input, the xml-layer result and the processing protocol extracted
    /// from the response, if there was one.
    /// </summary>
    public class Result : IResult, IInterubleResult
    {
        public readonly IParams Input;
        public readonly xml.Result XmlResult;
        public readonly byte[] ZpracovaniProtokol;
        public readonly System.Xml.XmlDocument ZpracovaniProtokolXml;

        public Result(IParams input, xml.Result xmlResult, byte[] zpracovaniProtokol)
        {
            XmlResult = xmlResult;
            Input = input;
            ZpracovaniProtokol = zpracovaniProtokol;
            ZpracovaniProtokolXml = CsszToolbox.ConvertByteArrayToXmlDocument(zpracovaniProtokol);
        }

        /// <summary>
        /// Implemented explicitly, so IsSuccessful is reachable only through an IInterubleResult
        /// reference, unlike in the failure types.
        /// </summary>
        bool IInterubleResult.IsSuccessful
        {
            get { return true; }
        }

        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("type", GetType().FullName);
            Input.ToXml("Input", w);
            XmlResult.ToXml("XmlResult", w);
            CsszToolbox.ByteArrayToXml(w, "ZpracovaniProtokol", ZpracovaniProtokol);
            // The parsed protocol is written as a child element only when the conversion produced
            // a document.
            if (ZpracovaniProtokolXml != null)
            {
                w.WriteStartElement("ZpracovaniProtokolXml");
                ZpracovaniProtokolXml.WriteTo(w);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }


    /// <summary>
    /// Poskytuje služby pro komunikaci s eNeschopenkou.
    /// </summary>
    public class ENeschopenka
    {

        /// <summary>
        /// Provede transakci stejně jako metoda CsszTrans. 
        /// Tato varianta není podepsaná, proto je nastavená funkce v govelope na NASTY
        /// </summary>
        public static IResult CsszTransNasty(Synchronizer sr, NastyParams input)
        {
            // state is set to SendingData before anything can throw. A GeneralFailure from here
            // therefore reports SendingData, unless PostData has already moved it to Done.
            State state = State.Init;
            try
            {
                // cs: 'Vysílání dat'
                state = State.SendingData;

                XmlDocument govTalk
                    = GovTalkCreator.CreateNasty(new GovTalkCreatorParams(input.Common.Qualifier, input.Common.Function, input.Common.CorrelationId));

                CommonParams inputCommon = input.Common;

                // PostData sets Input to the CommonParams, and this variant returns that Result
                // unchanged.
                IResult ret = PostData(sr, ref state, govTalk, inputCommon);
                // If termination is seen after the post, even a completed result is discarded.
                if (sr.Terminated)
                {
                    return null;
                }
                return ret;
            }
            catch (Exception e)
            {
                // An exception raised after termination yields null instead of a GeneralFailure.
                if (sr.Terminated)
                {
                    return null;
                }
                return new GeneralFailure(state, e);
            }
        }

        /// <summary>
        /// Pošle transakci EDNP na server v URL a přijme a navrátí odpověď.
        /// </summary>
        /// <returns>Result, GeneralFailure, XmlGeneralFailure, XmlHttpFailure</returns>
        public static IResult CsszTrans(Synchronizer sr, Params input)
        {

            State state = State.Init;
            try
            {
                // cs: 'Vysílání dat'
                state = State.SendingData;

                // Builds the signed envelope from the message data and signature plus the product,
                // version, e-mail and vars.
                XmlDocument govTalk
                    = GovTalkCreator.Create(new GovTalkCreatorSignParams(
                    input.Common.Qualifier
                    , input.Common.Function
                    , input.Common.CorrelationId
                    , input.CsszMessage.Data
                    , input.CsszMessage.Signature
                    , input.ProductName
                    , input.Version
                    , input.Email
                    , input.Vars
                    ));

                CommonParams inputCommon = input.Common;
                // Checked before posting, so a terminated run sends nothing.
                if (sr.Terminated)
                {
                    return null;
                }


                IResult ret = PostData(sr, ref state, govTalk, inputCommon);
                // PostData returns null only when XmlTrans returned null.
                if (ret == null)
                {
                    return null;
                }
                if (sr.Terminated)
                {
                    return null;
                }
                // Rebuilds the Result with the full Params as Input, so the logged input includes
                // the signed message and sender details and not only the common fields. The
                // protocol bytes are converted again in the new Result.
                if (ret is Result)
                {
                    var retR = (Result)ret;
                    ret = new Result(input, retR.XmlResult, retR.ZpracovaniProtokol);
                }

                return ret;
            }
            catch (Exception e)
            {
                if (sr.Terminated)
                {
                    return null;
                }
                return new GeneralFailure(state, e);
            }
        }

        /// <summary>
        /// Posts the envelope as text/xml and maps the reply. xml.Result becomes Result with state
        /// Done, while xml.HttpFailure and xml.GeneralFailure keep the current state. Any other
        /// type throws, and the callers turn that into a GeneralFailure.
        /// </summary>
        private static IResult PostData(Synchronizer sr, ref State state, XmlDocument govTalk, CommonParams inputCommon)
        {
            GovTalkCreator.CreateNasty(new GovTalkCreatorParams(inputCommon.Qualifier, inputCommon.Function, inputCommon.CorrelationId));

            IResult ret;
            xml.Params xmlParams = new valvivex.eneschopenka.xml.Params(govTalk, inputCommon.Url, "text/xml", "POST");
            xml.IResult return_xml_ENeschopenka_XmlTrans = xml.ENeschopenka.XmlTrans(sr, xmlParams);
            if (return_xml_ENeschopenka_XmlTrans == null)
            {
                return null; //Může nastat, pokud je call abortován pomocí webrequest.Abort z jiného threadu.
            }
            if (return_xml_ENeschopenka_XmlTrans is xml.Result)
            {
                // Done is set before the Result is built, so an exception raised later in the
                // Result constructor is reported with state Done.
                state = State.Done;
                xml.Result xmlRes = (xml.Result)return_xml_ENeschopenka_XmlTrans;
                byte[] zpracovaniProtokol;
                // A response with no extractable protocol still counts as success, with null
                // protocol bytes.
                try
                {
                    zpracovaniProtokol = CsszToolbox.ExtractZpracovaniProtokol(xmlRes.XmlDocument);
                }
                catch
                {
                    zpracovaniProtokol = null;
                }
                ret = new Result(inputCommon, xmlRes, zpracovaniProtokol);
            }
            else if (return_xml_ENeschopenka_XmlTrans is xml.HttpFailure)
            {
                ret = new XmlHttpFailure(state, (xml.HttpFailure)return_xml_ENeschopenka_XmlTrans);
            }
            else if (return_xml_ENeschopenka_XmlTrans is xml.GeneralFailure)
            {
                ret = new XmlGeneralFailure(state, (xml.GeneralFailure)return_xml_ENeschopenka_XmlTrans);
            }
            else
            {
                throw new ApplicationException("neocekavany navratovy kod");
            }
            return ret;
        }
    }

}
