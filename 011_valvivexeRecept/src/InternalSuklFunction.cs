/*
 * Exposes the SÚKL function calls and the built-in XSL transforms through overloads that accept
 * strings, .NET streams or COM IStreams, and funnels each into one stream-based method per
 * operation. The string and IStream overloads of ZavolejSuklFunkcion convert their inputs and
 * delegate to the Stream overload. That overload parses the message and user XML, sends them
 * through a SuklTransaction using the shared ModulCore, and writes the result as an indented XML
 * document. The ZavolejXsl overloads likewise end in the Stream version, which loads a stylesheet
 * resource chosen by id and transforms the message into the output. The inner methods report each
 * failure and wrap it in an exception with a fixed message; the IStream and byte-array wrappers
 * recognise that message and rethrow the inner exception without reporting it a second time.
 */
namespace valvivex.eRecept
{
	using System.Xml;
	using System.Xml.Xsl;
	using valvivex.lib;
	using System;
	using System.IO;

	/// <summary>
	/// Třída implementusjící funkce dostupné v rozhraní 
	/// a je rozhraním k volání těchtu funkcí
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class InternalSuklFunction
	{

		/// <summary>
		/// Passed unchanged to the SuklTransaction.Send call made by the Stream overload of
		/// ZavolejSuklFunkcion.
		/// </summary>
		private readonly ModulCore core;
		public InternalSuklFunction(ModulCore core)
		{
			this.core = core;
		}

		/// <summary>
		/// Převede vstupní řetězce na streamy, zavolá funkci SÚKL a vrátí výsledek jako řetězec
		/// </summary>
		/// <param name="functionId"></param>
		/// <param name="pMessageXml"></param>
		/// <param name="pUserXml"></param>
		/// <param name="pReturnXml"></param>
		/// <exception cref="System.Exception">Výjimka v modulu eRecept.</exception>
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		internal void ZavolejSuklFunkcion(SuklApi functionId, string pMessageXml, string pUserXml, out string pReturnXml)
		{
			TraceHelper.WriteLine(this, "+", "ZavolejSuklFunkcion,ComVisible(true)," + functionId.ToString());

			// A missing or empty message is passed on as a null stream, which the stream overload
			// treats as no message.
			byte[] senddata = null;
			// Pokud je uživatelská zpráva s daty vložena jako parametr metody, využije se ta.
			if (pMessageXml.IsNotNullOrEmpty())
			{
				senddata = System.Text.Encoding.UTF8.GetBytes(pMessageXml);
			}

			// Unlike the message, the user XML is required: a null pUserXml makes GetBytes throw
			// before any stream is created.
			byte[] userdata = System.Text.Encoding.UTF8.GetBytes(pUserXml);
			// The response buffer is left out of the using blocks because it still has to be
			// rewound and read after the call returns.
			MemoryStream msrespodnedData = new MemoryStream();
			StreamReader streamrespodnedData;
			// C# accepts a null resource in a using statement, so an absent message needs no
			// separate branch.
			using (Stream msg = senddata == null ? null : new MemoryStream(senddata))
			{
				using (Stream  user = new MemoryStream(userdata))
				{
					this.ZavolejSuklFunkcion(functionId, msg, user, msrespodnedData);
				}
			}
	
			// The Stream overload leaves the position at the end of what it wrote. When Send
			// returns null, nothing is written and pReturnXml becomes an empty string.
			msrespodnedData.Seek(0L, SeekOrigin.Begin);
			streamrespodnedData = new StreamReader(msrespodnedData);
			pReturnXml = streamrespodnedData.ReadToEnd();


		}

		/// <summary>
		/// Core overload that the other two ZavolejSuklFunkcion overloads delegate to. Both input
		/// streams are rewound before reading, so callers may pass streams at any position.
		/// pMessageXml may be null, but pUserXml is read unconditionally.
		/// </summary>
		internal void ZavolejSuklFunkcion(SuklApi functionId, Stream pMessageXml, Stream pUserXml, Stream pReturnXml)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString());

				XmlDocument msg = null;
				if (pMessageXml != null)
				{
					pMessageXml.Seek(0L, SeekOrigin.Begin);
					// Clearing XmlResolver keeps loading the message from resolving external DTDs
					// or entities.
					msg = new XmlDocument() { XmlResolver = null };
					msg.Load(pMessageXml);

					TraceHelper.WriteXmlNoPassword(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString() + ",vstup message", msg);
				}
				else
					TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString(), "Vstupni xml data je null");

				pUserXml.Seek(0L, SeekOrigin.Begin);
				var user = new UserXml(pUserXml);
				TraceHelper.WriteXmlNoPassword(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString() + ",vstup user", user);

				var sr = new Synchronizer();
				TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString(), "BeginSend");

				SuklTransaction trans = new SuklTransaction();
				// Send receives the new Synchronizer and the shared core; a null result leaves
				// pReturnXml untouched.
				IResult res = trans.Send(sr, functionId, msg, user, this.core);

				if (res != null)
				{
					TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString(), "ReceiveResult zapise result");

					if (res != null)
					{
						// CloseOutput keeps its default here, so closing the writer does not close
						// pReturnXml, and callers can still seek and read it.
						var settings = new XmlWriterSettings
						{
							Indent = true,
							Encoding = new System.Text.UTF8Encoding(false),   // Don't emit the BOM - not allowed in XML stream
						};
						using (var writer = XmlWriter.Create(pReturnXml, settings))
						{
							writer.WriteStartDocument();
							// The result object serialises itself beneath a root element named
							// Result.
							res.ToXml("Result", writer);
							writer.WriteEndDocument();

							writer.Close();
							// Measured after Close, so the length includes everything the writer
							// flushed.
							TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString() + ".Result.Length", pReturnXml.Length.ToString());
							TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString() + ".Result.Data", pReturnXml);
						}
					}
					else
						TraceHelper.WriteLine(this, " ", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString(), "res je null");

				}

				TraceHelper.WriteLine(this, "-", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString());
			}
			catch (Exception e)
			{
				// The failure is reported and traced here, then wrapped with a fixed message that
				// the IStream and byte-array wrappers use to recognise an error that has already
				// been reported.
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", "ZavolejSuklFunkcion,ComVisible(false)," + functionId.ToString(), e);
				throw new Exception("Výjimka v modulu eRecept.", e);
			}
		}

		/// <summary>
		/// COM-facing overload: wraps each IStream in a .NET Stream and runs the Stream overload.
		/// When the target is a DOM document, it then loads the produced bytes back into that
		/// target. The message stream may be null.
		/// </summary>
		internal void ZavolejSuklFunkcion(SuklApi functionId, System.Runtime.InteropServices.ComTypes.IStream pMessageXml, System.Runtime.InteropServices.ComTypes.IStream pUserXml, System.Runtime.InteropServices.ComTypes.IStream pReturnXml)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", "ZavolejSuklFunkcion,ComVisible(true)," + functionId.ToString());
				Stream msgdata = null;
				Stream userdata = null;
				Stream outputData = null;
				try
				{
					if (pMessageXml != null)
						msgdata = StreamAdaptor.CreateFromIStream(pMessageXml);

					userdata = StreamAdaptor.CreateFromIStream(pUserXml);

					// Whether the target is a DOM document is checked before it is wrapped.
					bool HasDOMRespondesdData = StreamAdaptor.IsDOMDocument(pReturnXml);
					outputData = StreamAdaptor.CreateFromIStream(pReturnXml);


					TraceHelper.WriteLine(this, "!", "ZavolejSuklFunction.call");
					this.ZavolejSuklFunkcion(functionId, msgdata, userdata, outputData);
					// Flushed before the bytes are copied out or the wrapper is disposed.
					outputData.Flush();
					if (HasDOMRespondesdData)
					{
						TraceHelper.WriteLine(this, "!", "ZavojejSuklFunction.DataToIStream");
						// For a DOM target, the wrapper is treated as a MemoryStream. Its whole
						// content goes through ToIStream, which saves the bytes into the DOM
						// document when that is supported.
						var respondesdataByteARR = ((MemoryStream)outputData).ToArray();
						StreamConventor.ToIStream(pReturnXml, respondesdataByteARR);
					}
					TraceHelper.WriteLine(this, "-", "ZavolejSuklFunkcion,ComVisible(true)," + functionId.ToString());
				}
				finally
				{
					TraceHelper.WriteLine(this, "+", "ZavolejSuklFunction.Finaly");
					// Each wrapper is disposed even when the call fails. The null checks cover
					// failures that happen before all three wrappers exist.
					if (msgdata != null) msgdata.Dispose();
					if (userdata != null) userdata.Dispose();
					if (outputData != null) outputData.Dispose();
					TraceHelper.WriteLine(this, "-", "ZavolejSuklFunction.Finaly");
				}

			}
			catch (Exception e)
			{
				// An exception already reported by the Stream overload is unwrapped and rethrown.
				// Anything else, such as a failure inside the adaptors, is reported here and
				// rethrown as is.
				if (e.Message == "Výjimka v modulu eRecept.")
				{
					throw e.InnerException;
				}

				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", "ZavolejSuklFunkcion,ComVisible(true)," + functionId.ToString(), e);
				throw;
			}
		}

		/// <summary>
		/// Core XSL overload. The stylesheet comes from an embedded resource selected by
		/// functionId, and pHtml is rewound to its start afterwards so the caller can read it
		/// directly.
		/// </summary>
		internal void ZavolejXsl(EreceptXslId functionId, System.IO.Stream pMessageXml, System.IO.Stream pHtml, System.Xml.Xsl.XsltArgumentList pArgsList)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", "ZavolejXsl,ComVisible(false)," + functionId.ToString());

				XslCompiledTransform myXslTrans = new XslCompiledTransform();
				string source = null;
				// Each listed EreceptXslId maps to one resource string. An id not listed leaves
				// source null, which then fails when the StringReader is created and is wrapped
				// like any other error.
				switch (functionId)
				{
					case EreceptXslId.PredpisDoHtml: source = valvivex.eRecept.Resource.NactenyPredpisDoHtml; break;
					case EreceptXslId.SeznamLatekDoHtml: source = valvivex.eRecept.Resource.OmezeneLatkyDoHtml; break;
					case EreceptXslId.ZaznamyPacientaDoHtml: source = valvivex.eRecept.Resource.ZaznamyPacientaDoHtml; break;
					case EreceptXslId.OvereniPreskripceDoHtml: source = valvivex.eRecept.Resource.OvereniPreskripceDoHtml; break;
				}

				using (XmlReader r = XmlReader.Create(new StringReader(source)))
				{
					myXslTrans.Load(r);

				}

				TraceHelper.WriteLine(this, " ", "ZavolejXsl,ComVisible(false)," + functionId.ToString() + ",vstup xml", pMessageXml);
				using (XmlReader r = XmlReader.Create(pMessageXml))
				{
					using (XmlWriter w = XmlWriter.Create(pHtml))
					{
						// pArgsList supplies the XSLT parameters; XslCompiledTransform also
						// accepts null for it.
						myXslTrans.Transform(r, pArgsList, w);
						// The writer is closed before the rewind so that its buffered output has
						// reached pHtml.
						w.Close();
						pHtml.Seek(0L, SeekOrigin.Begin);
					}
				}
				TraceHelper.WriteLine(this, "-", "ZavolejXsl,ComVisible(false)," + functionId.ToString());
			}
			catch (Exception e)
			{
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", "ZavolejXsl,ComVisible(false)," + functionId.ToString(), e);
				throw new Exception("Výjimka v modulu eRecept.", e);
			}
		}


		/// <summary>
		/// Both IStreams are wrapped only for the duration of the transform. The using blocks
		/// release them after any DOM copy has been made.
		/// </summary>
		internal void ZavolejXsl(EreceptXslId functionId, System.Runtime.InteropServices.ComTypes.IStream pMessageXml, System.Runtime.InteropServices.ComTypes.IStream pHtml, System.Xml.Xsl.XsltArgumentList pArgsList)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", "ZavolejXsl,ComVisible(true),Istream," + functionId.ToString());

				bool htmlIsDOM = StreamAdaptor.IsDOMDocument(pHtml);
				using (Stream msgdata = StreamAdaptor.CreateFromIStream(pMessageXml))
				{
					using (Stream htmldata = StreamAdaptor.CreateFromIStream(pHtml))
					{
						this.ZavolejXsl(functionId, msgdata, htmldata, pArgsList);
						// A DOM target gets the bytes loaded into it, as in ZavolejSuklFunkcion.
						if (htmlIsDOM)
							StreamConventor.ToIStream(pHtml, ((MemoryStream)htmldata).ToArray());
					}
				}

				TraceHelper.WriteLine(this, "-", "ZavolejXsl,ComVisible(true),Istream," + functionId.ToString());

			}
			catch (Exception e)
			{
				// Same unwrapping as in the IStream overload of ZavolejSuklFunkcion.
				if (e.Message == "Výjimka v modulu eRecept.")
				{
					throw e.InnerException;
				}
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", "ZavolejXsl,ComVisible(true),Istream," + functionId.ToString(), e);
				throw;
			}
		}


		/// <summary>
		/// Returns the transformed HTML as a byte array instead of writing to a caller stream; the
		/// transform is written into a local MemoryStream.
		/// </summary>
		internal byte[] ZavolejXsl(EreceptXslId functionId, System.Runtime.InteropServices.ComTypes.IStream pMessageXml, System.Xml.Xsl.XsltArgumentList pArgsList)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", "ZavolejXsl,ComVisible(true),byte[]," + functionId.ToString());

				using (Stream msgdata = StreamAdaptor.CreateFromIStream(pMessageXml))
				{
					using (MemoryStream htmldata = new MemoryStream())
					{
						this.ZavolejXsl(functionId, msgdata, htmldata, pArgsList);
						htmldata.Seek(0L, SeekOrigin.Begin);
						using (var bin = new BinaryReader(htmldata))
						{
							TraceHelper.WriteLine(this, "-", "ZavolejXsl,ComVisible(true),byte[]," + functionId.ToString());
							// Reads Length bytes from the start, which is the whole transform
							// output.
							return bin.ReadBytes((int)htmldata.Length);
						}
					}
				}
			}
			catch (Exception e)
			{
				if (e.Message == "Výjimka v modulu eRecept.")
				{
					throw e.InnerException;
				}
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", "ZavolejXsl,ComVisible(true),byte[]," + functionId.ToString(), e);
				throw;
			}
		}
	}
}
