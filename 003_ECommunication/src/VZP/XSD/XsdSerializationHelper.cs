/*
 * Turns a response payload into a typed object. The subject string is mapped to an
 * AsyncServiceName, and that name picks the XSD-generated class that the payload bytes are read
 * into with XmlSerializer. A name of None gives null, and any name without a case throws.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ECommunication.VZP.XSD
{
    internal static class XsdSerializationHelper
    {
        public static object DeserializePayload(string subject, byte[] payload)
        {
            switch (AsyncServiceNameConverter.AsyncServiceNameFromString(subject))
            {
                case AsyncServiceName.None:
                    // None yields null rather than an exception, so a caller can receive null from
                    // this method.
                    return null;
                case AsyncServiceName.PrevzetiSouboruDavekZPB2B:
                    return DeserializeObject<PrevzetiSouboruDavekZdravPeceB2B.prevzetiSouboruDavekZdravPeceB2BOdpoved>(payload);
                case AsyncServiceName.FakturaZaObdobiB2B:
                    return DeserializeObject<FakturaZaObdobiB2B.FakturaZaObdobiB2BOdpovedTyp>(payload);
                case AsyncServiceName.FakturaZaDavkyB2B:
                    return DeserializeObject<FakturaZaDavkyB2B.FakturaZaDavkyB2BOdpovedTyp>(payload);
                case AsyncServiceName.nastaveniB2BUctu:
                    return DeserializeObject<B2BUpdateResponse.nastaveniB2BUctuOdpoved>(payload);
                case AsyncServiceName.nastaveniB2BUctu2:
                    return DeserializeObject<B2BUpdate2.nastaveniB2BUctu2Odpoved>(payload);
                case AsyncServiceName.PredaniZpravyTlacB2B:
                    return DeserializeObject<PredaniZpravyTlacB2B.PredaniZpravyTlacB2BOdpoved>(payload);
                case AsyncServiceName.PredaniZpravyINFB2B:
                    return DeserializeObject<PredaniZpravyINFB2B.PredaniZpravyINFB2BOdpoved>(payload);
                case AsyncServiceName.ValidacniProtokolDavekZdravPeceB2B:
                    return DeserializeObject<ValidacniProtokolDavekZdravPeceB2B.ValidacniProtokolDavekZdravPeceB2BOdpovedTyp>(payload);
                case AsyncServiceName.ProtokolDavekUzaverekZdravPeceB2B:
                    return DeserializeObject<ProtokolDavekUzaverekZdravPeceB2B.ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp>(payload);
                case AsyncServiceName.PredaniZpravyCSCB2B:
                    return DeserializeObject<PredaniZpravyCSCB2B.PredaniZpravyCSCB2B>(payload);
                default:
                    // Any name the converter returns that has no case here ends in
                    // NotImplementedException, with the original subject text formatted into the
                    // resource message.
                    throw new NotImplementedException(string.Format(Properties.Resources.INVALID_OR_UNSUPPORTED_RESPONSE_FORMAT_0, subject));
            }
        }

        /// <summary>
        /// Reads the whole buffer as one XML document of type T, building a new serializer on every
        /// call. Malformed XML, or a root element that does not match T, makes Deserialize throw.
        /// </summary>
        private static object DeserializeObject<T>(byte[] buffer)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            T serializedObject;
            // The stream only wraps the given array, and a null payload makes the MemoryStream
            // constructor throw ArgumentNullException.
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                serializedObject = (T)serializer.Deserialize(stream);
            }
            return serializedObject;
        }
    }
}
