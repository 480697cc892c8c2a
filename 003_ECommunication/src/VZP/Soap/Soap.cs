/*
 * Wraps the B2B SOAP operations in typed requests and responses. Each request fixes its SOAP
 * action URI and fills its parameter object from the constructor arguments. Each response builds
 * on SoapIncomingMessage over a generated XSD result type. Two responses add their own checks to
 * Success and ErrorMessage: message retrieval also needs the payload to deserialize, and
 * submission also needs the server not to have refused it. Requests are made from the endpoint url
 * and their arguments, and responses from the raw bytes that were received.
 */
using System;
using System.Linq;
using System.Text;
using ECommunication.VZP.XSD.b2bwssadapter;
using ECommunication.VZP.XSD;
using VALVIVEX.Tools.Helpers;

using ECommunication.Properties;

namespace ECommunication.VZP.Soap {
    internal class potvrzeniPrijetiZpravySoapResponse : SoapIncomingMessage<messageReadType>
    {
        public potvrzeniPrijetiZpravySoapResponse() : base() { }
        public potvrzeniPrijetiZpravySoapResponse(byte[] rawData)
            : base(rawData) { }

    }

    /// <summary>
    /// Response to message retrieval, which also tries to turn the returned payload into an object
    /// chosen by the message subject.
    /// </summary>
    internal class ziskejZpravuSoapResponse : SoapIncomingMessage<b2bMessageType>, IPortalVzpMessageSoapResponse
    {
        public ziskejZpravuSoapResponse() : base() { }
        public ziskejZpravuSoapResponse(byte[] rawData) : base(rawData) { }

        private object _deserializedPayload = null;
        private Exception _payloadParsingException = null;

        protected override void InitializeInternal(byte[] rawData)
        {
            // Clearing this first means that if the payload fails to parse or no result comes
            // back, no payload from an earlier initialization is left behind.
            _deserializedPayload = null;

            base.InitializeInternal(rawData);

            if (this.Result != null)
            {
                try
                {
                    // The subject decides how the payload bytes are read. A parse failure is
                    // stored rather than thrown, so the response can still be used and reports the
                    // failure through Success and ErrorMessage.
                    _deserializedPayload = XsdSerializationHelper.DeserializePayload(Result.subject, Result.payload);
                }
                catch (Exception ex)
                {
                    _payloadParsingException = ex;
                }
            }
        }

        public override bool Success
        {
            get
            {
                // Success here means a parsed payload exists, so a payload that could not be
                // parsed counts as a failure even when the SOAP call itself returned a result.
                return this.DeserializedPayload != null;
            }
        }

        public override String ErrorMessage
        {
            get
            {
                // A payload parse error is reported ahead of any message from the base class.
                if (_payloadParsingException != null)
                    return String.Format(Resources.EXCEPTION_PARSING_PAYLOAD_0, _payloadParsingException.FormatExceptionMessage());

                return base.ErrorMessage;
            }
        }

        public AsyncServiceName ServiceName
        {
            get
            {
                AsyncServiceName result = AsyncServiceName.None;

                // If there is no result or the subject is empty, the name stays None.
                if (this.Result != null && !String.IsNullOrEmpty(this.Result.subject))
                    result = this.Result.subject.AsyncServiceNameFromString();

                return result;
            }
        }

        public Byte[] RawPayload
        {
            get
            {
                if (this.Result != null)
                    return this.Result.payload;

                return null;
            }
        }

        public Object DeserializedPayload
        {
            get { return _deserializedPayload; }
        }

        public String GetRawPayloadText()
        {
            if (this.Result == null) return null;

            Byte[] mc = this.Result.payload;
            if (mc == null) return null;

            // Uses UTF-8 when no encoding can be detected from the payload bytes.
            Encoding enc = VALVIVEX.Tools.Helpers.TextHelper.DetectEncoding(mc);
            if (enc == null)
                enc = Encoding.UTF8;
            return enc.GetString(mc);
        }
    }

    internal class ziskejAvizoSoapResponse : SoapIncomingMessage<aviso>
    {
        public ziskejAvizoSoapResponse() : base() { }
        public ziskejAvizoSoapResponse(byte[] rawData) : base(rawData) { }
    }

    /// <summary>
    /// Response to a submission, exposing the server-assigned message id and reporting a refusal as
    /// a failure.
    /// </summary>
    internal class odesliZpravuSoapResponse : SoapIncomingMessage<sendMessageResultType>, IPortalVzpSubmissionSoapResponse
    {
        public odesliZpravuSoapResponse() : base() { }
        public odesliZpravuSoapResponse(byte[] rawData) : base(rawData) { }

        public override bool Success
        {
            get
            {
                // A refused value marks the submission as failed even when the call itself
                // succeeded.
                return base.Success && !this.Result.refused.HasValue;
            }
        }

        public override String ErrorMessage
        {
            get
            {
                // The refused value is put into the message and takes precedence over the base
                // error text.
                if (this.Result != null && this.Result.refused.HasValue)
                    return String.Format(ECommunication.Properties.Resources.SERVER_REFUSED_SUBMISSION_0, this.Result.refused.Value);

                return base.ErrorMessage;
            }
        }

        public String MessageID
        {
            get
            {
                if (this.Result != null) return this.Result.messageId;
                return null;
            }
        }

        public SoapSubmissionResponseType SoapResponseType
        {
            get { return SoapSubmissionResponseType.odesliZpravu; }
        }
    }

    internal class potvrzeniPrijetiZpravySoapRequest : SoapOutgoingMessage<messageIdType>
    {
        /// <summary>
        /// The parameterless form passes a null url and sets no message id, leaving both for the
        /// caller to supply.
        /// </summary>
        public potvrzeniPrijetiZpravySoapRequest() :base("http://www.gem.com/b2b/potvrzeniPrijetiZpravy/process", null) {}
        public potvrzeniPrijetiZpravySoapRequest(String url, String messageId)
            : base("http://www.gem.com/b2b/potvrzeniPrijetiZpravy/process", url)
        {
            this.ParameterObject.messageId = messageId;
        }
    }

    internal class ziskejZpravuSoapRequest : SoapOutgoingMessage<messageIdType>
    {
        public ziskejZpravuSoapRequest() : base("http://www.gem.com/b2b/ziskejZpravu/process", null) {}
        public ziskejZpravuSoapRequest(String url, String messageId)
            : base("http://www.gem.com/b2b/ziskejZpravu/process", url)
        {
            this.ParameterObject.messageId = messageId;
        }
    }

    internal class ziskejAvizoSoapRequest : SoapOutgoingMessage<getAvisoType>
    {
        public ziskejAvizoSoapRequest() : base("http://www.gem.com/b2b/ziskejAvizo/process", null) { }
        /// <summary>
        /// Message notifications take no arguments beyond the url, so the parameter object is left
        /// as the base creates it.
        /// </summary>
        public ziskejAvizoSoapRequest(String url)
            : base("http://www.gem.com/b2b/ziskejAvizo/process", url)
        {
        }
    }

    internal class odesliZpravuSoapRequest : SoapOutgoingMessage<b2bMessageType>
    {
        public odesliZpravuSoapRequest() : base("http://www.gem.com/b2b/odesliZpravu/process", null) { }
        public odesliZpravuSoapRequest(String url, String subject, String from, Byte[] payload)
            : base("http://www.gem.com/b2b/odesliZpravu/process", url)
        {
            // Subject, sender and payload are all required before the message is filled in.
            if (String.IsNullOrEmpty(subject)) throw new ArgumentNullException("subject");
            if (String.IsNullOrEmpty(from)) throw new ArgumentNullException("from");
            if (payload == null) throw new ArgumentNullException("payload");

            this.ParameterObject.subject = subject;
            this.ParameterObject.from = from;
            // The recipient is not a parameter; every submission is addressed to "VZP".
            this.ParameterObject.to = "VZP";
            this.ParameterObject.payload = payload;
        }
    }

}
