/*
 * Sends one request to the eRecept service over HTTP and turns the outcome into an IResult.
 * XmlTrans serialises the message and builds an HttpWebRequest with authorization, SOAPAction and
 * an optional client certificate. It sends a body for non-GET methods, waits for the reply or a
 * cancel, then loads an XML reply directly or converts a JSON reply through JsonTranslateXml. A
 * local state value follows the communication stage so each failure object records where it
 * happened, and the Synchronizer's abort queue and Terminated flag are checked between steps.
 * WebFailure keeps an error response's body and content type and later writes them as XML.
 */
using Logger = valvivex.logger.Logger;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net.Security;
using valvivex.logger;
using Properties = valvivex.eRecept.Properties;
using System.IO.Compression;
using valvivex.eRecept.Tools;
using valvivex.compatibility;

namespace valvivex.eRecept
{
	/// <summary>
	/// Při chybě nemůže necháme doplnit webResponse, jeho obsah stáhneme a sériově ukládáme.
	/// </summary>
	[ComVisible(false)]
	public class WebFailure : GeneralFailure
	{
		#region data
		/// <summary>
		/// Hodnota hlavičky webové odpovědi ContentType. 
		/// Podle ní bude parsována odpověď.
		/// </summary>
		protected string ContentType;

		/// <summary>
		/// Webová odpověď uložena jako pole uint8.
		/// </summary>
		protected byte[] Data;
		#endregion

		#region new
		/// <summary>
		/// Postaví chybu.
		/// </summary>
		/// <param name="state">Stav komunikace, ve kterém nastala chyba.</param>
		/// <param name="input">Odesílaná data.</param>
		/// <param name="e">Výjimka pro webový požadavek.</param>
		public WebFailure(State state,Params input,WebException e)
			: base(state,input,e)
		{
			// With no Response, ContentType and Data stay null, and ToXml then writes an empty
			// RawResponse.
			if(e.Response != null)
			{
				this.ContentType = e.Response.ContentType;

				using(var memoryStream = new MemoryStream())
				{
					using(var stream = e.Response.GetResponseStream())
					{
						// The body is copied into memory through a 4096-byte buffer, so the bytes
						// stay available to ToXml after the response stream is disposed.
						byte[] buffer = new byte[4096];
						stream.Copy(memoryStream,buffer);

						this.Data = memoryStream.ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Je třeba doplnit jeho text zprávy?
		/// </summary>
		public override bool NeedFillFailMessage { get { return true; }}
		#endregion

		#region				write xml at byte[] stream
		/// <summary>
		/// Zapíše as XML uprostřed.
		/// </summary>
		/// <param name="elementName">Název root tegu.</param>
		/// <param name="w">XML stream.</param>
		public override void ToXml(string elementName,XmlWriter w)
		{
			// Writes a Failure element with its type, State, the exception, Input and a Detail
			// holding WebResponse, all inside the elementName element.
			w.WriteStartElement(elementName);

			w.WriteStartElement("Failure");
			w.WriteAttributeString("type",GetType().FullName);
			w.WriteElementString("State",base.State.ToString());
			Exception.ExceptionToXml(w);
			input.ToXml("Input",w);

			w.WriteStartElement("Detail");

			#region				vstup a odezva 
			w.WriteStartElement("WebResponse");
			w.WriteAttributeString("ContentType",ContentType);
			// Only a content type starting with text/xml, compared case-insensitively, is parsed;
			// a null ContentType falls through to the raw branch. E.g. "text/xml; charset=utf-8"
			// takes the XML path, while "application/json" is stored as CDATA.
			if(ContentType?.StartsWith("text/xml",StringComparison.OrdinalIgnoreCase) ?? false)
			{
				w.WriteStartElement("XML");

				var xLoad = new XmlDocument() { XmlResolver = null };
				// Data is copied into its own stream and rewound to 0 so the reader parses from
				// the first byte.
				using(var m = new MemoryStream(Data.Length))
				{
					m.Write(Data,0,Data.Length);
					m.Position = 0;
					using(var mr = XmlReader.Create(m))
						xLoad.Load(mr);
				}
				var nsManager = new XmlNamespaceManager(xLoad.NameTable);
				nsManager.AddNamespace("soapenv","http://schemas.xmlsoap.org/soap/envelope/");
				// A SOAP reply contributes only the children of Body; any other document falls
				// back to the document node, whose children are its whole content.
				var xBody = xLoad.SelectSingleNode("/soapenv:Envelope/soapenv:Body",nsManager);
				if(xBody == null)
					xBody = xLoad.SelectSingleNode("/");

				// exportuje se i namespace který nechci, zde se namespace odstraní
				TraceHelper.WriteLine(null,"","XmlSender.ToXml","write response");
				// The chosen children are serialised into memory and reloaded as an XElement so
				// RemoveAllNamespaces can strip the names before the copy into w. The writer is
				// closed before rewinding so its buffered output reaches mm, and with default
				// settings closing it leaves mm open.
				using(var mm = new MemoryStream())
				{
					using(var mw = XmlWriter.Create(mm))
					{
						foreach( XmlNode node in xBody.ChildNodes )
							node.WriteTo(mw);
						mw.Close();
						mm.Position = 0;
					}
					var x = XElement.Load(mm,LoadOptions.None);
					XmlTool.RemoveAllNamespaces(x);
					x.WriteTo(w);
				}

				w.WriteEndElement();
			}
			else
			{
				// A missing or non-XML content type keeps the body as UTF-8 text in CDATA, so JSON
				// or HTML error bodies are stored unparsed.
				var encoding = new UTF8Encoding();
				w.WriteStartElement("RawResponse");
				if(Data != null) w.WriteCData(encoding.GetString(Data)); 
				w.WriteEndElement();
			}
			w.WriteEndElement();
			#endregion

			w.WriteEndElement();

			w.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Komunikace s eReceptem pomocí HTTP.
	/// </summary>
	[ComVisible(false)]
	public static class HttpSender
	{
		#region automatický příjem certifikátu
		/// <summary>
		/// Certifikát je akceptován, pokud projde standardním ověřením platformy.
		/// Používá se v konfiguraci pro test.
		/// </summary>
		static bool ValidateRemoteCertificate(object sender,X509Certificate cert,X509Chain chain,SslPolicyErrors error)
		{
			// The server certificate is accepted only when the platform reports no policy errors;
			// any chain or name error rejects it.
			return error == SslPolicyErrors.None;
		}
		#endregion

		#region eREcept database communication interface
		/// <summary>
		/// Transakce v aplikační vrstvě protokolu HTTP.
		/// </summary>
		/// <param name="sr">Synchronizační buňka.</param>
		/// <param name="tokenSource">Global cancel token.</param>
		/// <param name="input"></param>
		/// <returns></returns>
		public static IResult XmlTrans(Synchronizer sr,CancellationTokenSource tokenSource,Params input)
		{
			TraceHelper.WriteLine(null,"+","XmlTrans");
			// state advances Init, ResolvingHost, SendingData, WaitingForResponse, ParsingXml;
			// every failure is built with the stage reached at that moment.
			var state = State.Init;
			// Every return assigns ml.Result, so the outcome is handed to the method logger,
			// including null when the exchange is terminated.
			using(var ml = new MethodLogger<IResult>("UpdateMelvilixResponse",new object[] { input }))
			{
				try
				{
										#region aktivace transakce a vstupu
					// převod vstupu na pole uint8
					byte[] x_in; 
					using(var memoryStream = new MemoryStream())
					{
						// The message is serialised before any network work. A GET sends no body,
						// and x_in is then only passed to the request logger.
						input.SuklMessage.ToStream(memoryStream);
						x_in = memoryStream.ToArray();
					}
					state = State.ResolvingHost;
					#endregion
					
					
					String transakcniBlok=input.Url;
					// For GET the SOAP action becomes a path segment: Url U with SoapAction A
					// targets U/A.
					if (input.HttpMethod == "GET")
					{
						transakcniBlok = transakcniBlok + "/" + input.SoapAction;
						Console.WriteLine("GET: " + transakcniBlok);
					}

					// Without a client certificate, or for the two VIA server types, the
					// validation callback is added and TLS 1.1 and 1.2 are OR-ed into
					// ServicePointManager's process-wide protocol set.
					if (input.UseSslCertificate==false || input.ServerType == SuklServerType.OSTRE_VIA_CGMSERVER || input.ServerType == SuklServerType.TESTOVACI_VIA_CGMSERVER)
                    {
						ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
						ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
						ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
					}

					Console.WriteLine("EndPoint: " + transakcniBlok);

					#region identifikace a autentizace serveru
					// identifikuje se server a jeho identita se ověří standardně
					// http://stackoverflow.com/questions/518181/too-many-connections-in-system-net-httpwebrequest

					// prepare connection
					var rq = (HttpWebRequest)WebRequest.Create(transakcniBlok);
		
					TraceHelper.WriteLine(null,"",transakcniBlok);
					
					
					// Queuing rq.Abort lets the abort group cancel this request at any later
					// stage.
					sr.abortGroup.Enqueue(rq.Abort);
					byte[] authorization = new UTF8Encoding().GetBytes(input.Authorization);
					// With no token, Basic auth sends input.Authorization encoded as UTF-8 and
					// then Base64. With a token, Bearer is sent and the token is repeated in an
					// extra header. Console output masks both.
					if (input.SuklToken.IsNullOrEmpty())
                    {
						rq.Headers["Authorization"] = "Basic " + Convert.ToBase64String(authorization);
						Console.WriteLine("Basic ***");
					}
                    else
					{
						rq.Headers["Authorization"] = "Bearer " + input.SuklToken;
						rq.Headers.Add("X-VALVIVEX-TOKEN", input.SuklToken);
						Console.WriteLine("Bearer ***");
					}
					
					// SOAPAction is sent in double quotes, as SOAP 1.1 expects; action A is sent
					// as "A".
					rq.Headers["SOAPAction"] = "\"" + input.SoapAction + "\"";
					rq.Timeout = input.HttpTimeout;
					rq.Method = input.HttpMethod;
					rq.ContentType = input.ContentType;
					rq.Accept = input.AcceptType;
					rq.Proxy = Proxy.IsProxy(rq);
					// ContentLength is set only when a body will be written, matching the non-GET
					// write below.
					if (input.HttpMethod != "GET") { rq.ContentLength = x_in.Length; }

					#region SSL client certificate
					// A client certificate is attached only for HTTPS with UseSslCertificate. A
					// certificate missing from the store is fatal only for the three SSL_SPOJENI
					// server types; for the others the request proceeds without one.
					if (rq.RequestUri.Scheme == Uri.UriSchemeHttps && input.UseSslCertificate == true)
					{
						if (input.SslClientCertificate == null)
							throw new ApplicationException("Není vybrán certifikát pro navázání SSL spojení.");

						#region ssl klientský certifikát
						{
							TraceHelper.WriteLine(null,"","XmlTrans","ssl certificate from store");
							var certStore = new CertStore();
							var cert = certStore.GetCertificateFromStore(input.SslClientCertificate);
							if(cert != null)
							{
								rq.ClientCertificates.Add(cert);   
							}
							else if(input.ServerType == SuklServerType.OSTRE_ULOZISTE_SSL_SPOJENI || input.ServerType==SuklServerType.TESTOVACI_SSL_SPOJENI || input.ServerType == SuklServerType.OSTRE_ULOZISTE_SSL_SPOJENI2)
							{
								// The message identifies the certificate by hash when one is set,
								// and otherwise by issuer and serial number.
								var detail =
									input.SslClientCertificate.HashString.IsNullOrEmpty() ?
									" / " + input.SslClientCertificate.Issuer + " / " + input.SslClientCertificate.SerialNumber :
									", hash: " + input.SslClientCertificate.HashString;
								throw new ApplicationException("Nebyl nalezen SSL certifikát " + detail + ".");
							}
						}
						#endregion
					}
					#endregion
					#endregion

					#region vlastní komunikace
					// timeStart from the request logging is later handed to
					// Logger.HttpResponseBinary along with the response.
					var timeStart = Logger.HttpRequest(rq,x_in);

					// request bude odeslán na server
					if(sr.Terminated) return ml.Result = null;
				
					TraceHelper.WriteLine(null,"","XmlTrans","GetRequestStream");
					state = State.SendingData;
					if (input.HttpMethod != "GET")
					{

						using (var writeStream = rq.GetRequestStream())
						{
							if (sr.Terminated) return ml.Result = null;

							// načtení request do stream
							writeStream.Write(x_in, 0, x_in.Length);
						}
					}
					// Termination is checked before and after each blocking step and returns null
					// instead of a failure object.
					if (sr.Terminated) return ml.Result = null;

					// čeká se na reakci serveru
					state = State.WaitingForResponse;

					MemoryStream x_out = null;
					string contentType = null;
					try // tento následující blok může vyhodit výjimku WebException a musí se rozlišit od ostatních
					{
						TraceHelper.WriteLine(null,"","XmlTrans","GetResponse");

						// The response is awaited asynchronously, so either the cancellation token
						// or the reply ends the wait. If neither comes within rq.Timeout, the
						// request is aborted and EndGetResponse then throws a WebException, which
						// is handled below.
						var asr = rq.BeginGetResponse(null,null);
						if (WaitHandle.WaitAny(new[]{ tokenSource.Token.WaitHandle,asr.AsyncWaitHandle },rq.Timeout) == WaitHandle.WaitTimeout) rq.Abort();
						// A cancel raises OperationCanceledException, which the generic catch
						// below turns into a GeneralFailure in state WaitingForResponse.
						tokenSource.Token.ThrowIfCancellationRequested();

						// Queuing webResponse.Close lets an abort also cut off a download in
						// progress; the using block still closes it normally.
						using(var webResponse = rq.EndGetResponse(asr))
						{
							#region podchycení abortu
							// podchycení abortu requestu
							sr.abortGroup.Enqueue(webResponse.Close);
							#endregion

							contentType = webResponse.ContentType;
							// x_out_buff starts empty so an HttpFailure built after a failed
							// download still gets a non-null body array.
							var x_out_buff = new byte[0];
							try
							{
								#region stažení response
								TraceHelper.WriteLine(null,"","XmlTrans","GetResponseStream");
								
								if(sr.Terminated) return ml.Result = null;
								x_out = Logger.HttpResponseBinary(webResponse,true,timeStart);

								x_out_buff = x_out.ToArray();
								#endregion
							}
							catch(Exception e)
							{
								TraceHelper.WriteLine(null,"x","XmlTrans",e);
								// Errors while downloading, WebException included, become
								// HttpFailure carrying the content type and the bytes kept so far.
								return ml.Result = new HttpFailure(state,e,contentType,x_out_buff,input);
							}
						}
					}
					catch(WebException e)
					{
						// A WebException from the request itself, such as an HTTP error status,
						// becomes a WebFailure so the server's error body is kept.
						TraceHelper.WriteLine(null,"x","XmlTrans",e);
						return ml.Result = new WebFailure(state,input,e);
					}
					catch(Exception e)
					{
						TraceHelper.WriteLine(null,"x","XmlTrans",e);
						return ml.Result = new GeneralFailure(state,input,e);
					}

					#endregion

					#region prasing xml/json answer and build result

					// zpracování odpovědi
					state = State.ParsingXml;

					// Rewinding makes parsing start at the first byte, whatever position the
					// logger left behind.
					x_out.Seek(0,SeekOrigin.Begin); // napozicování na začátek response data

					// vytvoření instance Xml
					var y_out = new XmlDocument() { XmlResolver = null };

					TraceHelper.WriteLine(null,"-","Load xml");

					// The parser is chosen by substring of the content type: a type containing
					// "xml" loads directly, one containing "json" goes through JsonTranslateXml,
					// and any other throws FormatException, caught below as a GeneralFailure in
					// state ParsingXml.
					if (contentType.Contains("xml"))
						y_out.Load(x_out);
					else if (contentType.Contains("json"))
					{
						var strOdpoved = new StreamReader(x_out).ReadToEnd();
						// A top-level JSON array is wrapped as a property named JsonRootName so
						// the conversion has one root; e.g. [1,2] with root R becomes { "R" :
						// [1,2] }.
						if (strOdpoved.StartsWith("[") && strOdpoved.EndsWith("]"))
							strOdpoved = "{ \""+input.JsonRootName+"\" : "+ strOdpoved +" }";
						// ResultElementName names the root element, with SoapAction used when it
						// is null.
						y_out = JsonTranslateXml.ToXml(strOdpoved, input.ResultElementName??input.SoapAction);
					}
					else
						throw new FormatException("Server nevrátil odpověď v neočekávaném formátu "+contentType);
					var xmlDocument = y_out;
					TraceHelper.WriteLine(null,"-","XmlTrans");
					return ml.Result = new Result(input,xmlDocument);
					#endregion
				}
				catch(WebException e)
				{
					var web = e;
					// An exception whose text contains the quoted message, compared using
					// EReceptSender.ignoreCase, is rewrapped with a hint to check the internet
					// connection, and the original is kept as its inner exception.
					if(e.Message.IndexOf("VZDÁLENÝ NÁZEV NELZE ROZPOZNAT", EReceptSender.ignoreCase) >= 0)
					{
						web = new WebException("Zkontrolujte, prosím, své připojení na internet.",e);
					}
					TraceHelper.WriteLine(null,"x","XmlTrans",e);
					return ml.Result = new WebFailure(state,input,web);
				}
				catch(Exception e)
				{
					TraceHelper.WriteLine(null,"x","XmlTrans",e);
					return ml.Result = new GeneralFailure(state,input,e);
				}
			}
		}
		#endregion
	}
}
