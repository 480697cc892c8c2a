/*
 * Writes the offline-mode reply: a VALVIVEX block with the protocol number, the optional state,
 * the offline flag and the HTTP status, followed by an echo of the input parameters. IsSuccessful
 * is always true and no fail message is requested.
 */
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.eNeschopenka
{
	[ComVisible(false)]
	public class CsszOfflineModeWriter: IResult, IInterubleResult
	{
		private readonly ParamsWriter Input;

		public CsszOfflineModeWriter(ParamsWriter input)
		{
            Input = input;
		}

		public void ToXml(string elementName, XmlWriter w, CsszResult result)
		{
			// A null result writes nothing at all, and that is what the two-argument ToXml always
			// passes.
			if (result != null)
			{
				w.WriteStartElement(elementName);

				w.WriteStartElement("VALVIVEX");

				w.WriteElementString("IdProtokolu", result.idProtokolu.ToString());
                // An empty state is left out of the output.
                if (result.stavProtokolu != "")
                {
                    w.WriteElementString("StavProtokolu", result.stavProtokolu);
                }
				w.WriteElementString("OfflineMod", Globals.CsszOffline ? "1" : "0");
                // In BIS mode the literal BIS replaces the numeric ČSSZ HTTP status.
                if (!Globals.BISmode)
                {
                    w.WriteElementString("HttpStatus", result.HttpStatusCssz.ToString());
                }
                else
                {
                    w.WriteElementString("HttpStatus", "BIS");
                }

				w.WriteEndElement();


				// The input parameters are echoed after the VALVIVEX block so the client can match
				// the result to its request.
				Input.ToXml("Input", w);

				w.WriteEndElement();
			}
		}

		public void ToXml(string elementName, XmlWriter w)
		{
			ToXml(elementName, w, null);
		}

		public bool IsSuccessful
		{
            get { return true; }
		}

		public bool NeedFillFailMessage
		{
            get { return false; }
		}
	}
}
