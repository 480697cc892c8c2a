using System;
using ECommunication.VZP.B2BWSS2.Soap;
using ECommunication.VZP.Soap;

namespace ECommunication.VZP
{
	/// <summary>
	/// Cteni ulozenych zprav schranky VZP (RawBytes zaznamu): zprava B2B verze 2 (prvek zprava)
	/// nebo cela odpoved SOAP ziskejZpravu verze 1.
	/// </summary>
	internal static class SerializationHelper
	{
		public static IPortalVzpMessageSoapResponse DeserializeMessageSoapResponse(byte[] rawBytes)
		{
			if (rawBytes == null)
				throw new ArgumentNullException("rawBytes");
			bool isZprava;
			try
			{
				isZprava = ZpravaTypWrapper.CanDeserializeMessage(rawBytes);
			}
			catch (System.Xml.XmlException)
			{
				isZprava = false;
			}
			if (isZprava)
				return new ZpravaTypWrapper(rawBytes);
			return new ziskejZpravuSoapResponse(rawBytes);
		}
	}
}
