/*
 * Turns a server failure result into a readable message when the result asks for it. The
 * constructor converts the result to XML and builds a Message element from the SOAP fault's code,
 * description and recommendation, or from faultstring and detail when no description exists. It
 * appends the HTTP status and swaps the new element in for /Result/Failure/Message. ToIResult
 * returns the rewritten result, the input unchanged when nothing could be built, or null when the
 * result did not need filling.
 */
using System;
using System.Collections;
using System.Xml;

namespace valvivex.eRecept
{
	/// <summary>
	/// Třída převezme Anotaci failu kterou vrací Server a rozparsuje ji  na zpravu
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	internal class XmlMessageFailure
	{
		private readonly IResult res;
		public XmlMessageFailure(IResult inputResult)
		{
			TraceHelper.WriteLine(this, "+", "ctor");
			if (inputResult.NeedFillFailMessage)
			{
				TraceHelper.WriteLine(this, "", "ctor", "doplnit popis chyb");
				// Zkusme to tady ošetřit a v případě případného neúspěchu vrátit původní zprávu
				XmlDocument inputDoc = SuklToolbox.ResponseToXmlDocument(inputResult);
				var messageNode = inputDoc.SelectSingleNode("/Result/Failure/Message");
				// A document without this element ends in an exception, not in the input being
				// returned.
				if (messageNode == null) throw new NullReferenceException("Při zpracování chyby od Sukl nebyl nalezen element /Result/Failure/Message.");

				ArrayList messages = new ArrayList();
				// Stays 0 when the Exception element, its HttpStatusCode attribute or a parseable
				// number is missing, so the message then ends with "Http status 0".
				int PosSendHtppStatus = 0;
				var Exception = inputDoc.SelectSingleNode("/Result/Failure/Exception");
				if (Exception?.Attributes["HttpStatusCode"] != null)
					int.TryParse(Exception.Attributes["HttpStatusCode"].InnerText, out PosSendHtppStatus);

				// Created from inputDoc so that it can replace a node of that same document.
				XmlElement element = inputDoc.CreateElement("Message");
				string elementPath = "/Result/Failure/Detail/WebResponse/XML/Fault/detail/Chyba";
				var Kod = inputDoc.SelectSingleNode(elementPath + "/Kod");
				var Popis = inputDoc.SelectSingleNode(elementPath + "/Popis");
				var doporuceni = inputDoc.SelectSingleNode(elementPath + "/Doporuceni");


				if (Popis != null && !string.IsNullOrWhiteSpace(Popis.InnerText)) // normalni (correct) sukl error - chyba ze strany SUKL
				{
					XmlElement line;
					line = inputDoc.CreateElement("Line");
					// Example: Kod "E1" and Popis "chyba" give the line "E1 - chyba"; without Kod
					// the line is " - chyba".
					line.AppendChild(inputDoc.CreateTextNode(string.Format("{0} - {1}", Kod != null ? Kod.InnerText : "", Popis.InnerText)));
					element.AppendChild(line);

					if (doporuceni != null && !string.IsNullOrWhiteSpace(doporuceni.InnerText))
					{
						line = inputDoc.CreateElement("Line");
						line.AppendChild(inputDoc.CreateTextNode(doporuceni.InnerText.Trim()));
						element.AppendChild(line);
					}

				}
				else  // incorect connection ssl xeption / nebo chyba v necem jinem
				{
					var faultstring = inputDoc.SelectSingleNode("/Result/Failure/Detail/WebResponse/XML/Fault/faultstring");
					if (faultstring != null && !string.IsNullOrWhiteSpace(faultstring.InnerText))
					{
						XmlElement line;
						line = inputDoc.CreateElement("Line");
						line.AppendChild(inputDoc.CreateTextNode(faultstring.InnerText.Trim()));
						element.AppendChild(line);
					}
					var detail = inputDoc.SelectSingleNode("/Result/Failure/Detail/WebResponse/XML/Fault/detail");
					if (detail != null && !string.IsNullOrWhiteSpace(detail.InnerText))
					{
						XmlElement line;
						line = inputDoc.CreateElement("Line");
						line.AppendChild(inputDoc.CreateTextNode(detail.InnerText.Trim()));
						element.AppendChild(line);
					}
				}

				// tady se poznamená http status
				if (element.HasChildNodes)
				{
					XmlElement line;
					line = inputDoc.CreateElement("Line");
					line.AppendChild(inputDoc.CreateTextNode(string.Format("Http status {0}", PosSendHtppStatus)));
					element.AppendChild(line);
					messages.Add(element);
				}

				// messages holds at most one element here. The first element replaces the old
				// Message node, and any later ones would be inserted after it under the same
				// parent.
				if (messages.Count > 0)
				{
					TraceHelper.WriteLine(this, "", "ctor", "vymenim popis chyby");
					messageNode.RemoveAll();
					bool first = true;
					XmlNode lastElement = null;
					foreach (XmlElement item in messages)
					{
						if (first)
						{
							messageNode.ParentNode.ReplaceChild(item, messageNode);
							messageNode = item.ParentNode;
							lastElement = item;
							first = false;
						}
						else
						{
							messageNode.InsertAfter(item, lastElement);
							lastElement = item;
						}
					}
					res = new XmlWebFailureFilled(State.CreatingSuklMessage, inputDoc);
				}
				else
				{
					// Falls back to the unchanged input result when no line could be built.
					res = inputResult;
				}
			}
			TraceHelper.WriteLine(this, "-", "ctor");
		}
        public IResult ToIResult()
		{
			TraceHelper.WriteLine(this, "+", "ToIResult");
			return res;
		}
	}
}
