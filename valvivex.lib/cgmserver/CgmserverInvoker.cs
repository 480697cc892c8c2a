/*
 * Posts a JSON string to a server function and returns the response body as text. The URL is built
 * from the core's ServerName and ServerPort plus the given context and function. The X-VALVIVEX-*
 * headers carry AisType and AisUrl, and they also carry login data when the core implements
 * ILoginInfo. When an HTTP error has a response, the error is rethrown with that response copied
 * into memory, so a caller can read the error body after the original connection is disposed.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using valvivex.lib.service;

namespace valvivex.lib.cgmserver
{
	/// <summary>
	/// POST JSON na http(s)://ServerName:ServerPort{context}{function} (http jen na portu 8080) s hlavičkami
	/// X-VALVIVEX-* jako ostatní volání serveru. Při chybě HTTP 4xx/5xx vyhodí WebException, jejíž Response
	/// má tělo v paměti (lze je číst znovu od začátku).
	/// </summary>
	public class CgmserverInvoker : ICgmserverInvoker
	{
		/// <summary>
		/// Supplies server address, AIS type and URL; it may also implement ILoginInfo, which adds
		/// the user headers.
		/// </summary>
		private readonly ICgmserverInvokerCore2 core;

		public CgmserverInvoker(ICgmserverInvokerCore2 core)
		{
			this.core = core ?? throw new ArgumentNullException("core");
		}

		public string Invoke(int hwnd, string context, string function, string input)
		{
			string scheme = core.ServerPort == "8080" ? "http" : "https";
			string url = String.Format("{0}://{1}:{2}{3}{4}", scheme, core.ServerName, core.ServerPort, context, function);
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			// A missing, blank or "0" proxy setting clears the proxy; any other value keeps the
			// default proxy.
			string proxyType = ConfigurationManager.AppSettings["proxy"];
			if (String.IsNullOrWhiteSpace(proxyType) || "0".Equals(proxyType))
			{
				request.Proxy = null;
			}
			request.Method = "POST";
			request.ContentType = "application/json; charset=utf-8";
			WebHeaderCollection headers = request.Headers;
			ILoginInfo login = core as ILoginInfo;
			if (login != null)
			{
				AddSafe(headers, "X-VALVIVEX-USERID", login.AisUserId.ToString(CultureInfo.InvariantCulture));
				AddSafe(headers, "X-VALVIVEX-AUTHUSERID", login.AisAuthUserId);
				AddSafe(headers, "X-VALVIVEX-CLIENTID", login.ClientId);
				AddSafe(headers, "X-VALVIVEX-COMPNAME", login.CompName);
				AddSafe(headers, "X-VALVIVEX-G2EXTENDEDINFO", login.G2ExtendedInfo);
				AddSafe(headers, "X-VALVIVEX-CLIENTVER", login.ClientVer);
				// An empty Guid means no database id, so the header is left out.
				if (login.AisDbId != Guid.Empty)
				{
					AddSafe(headers, "X-VALVIVEX-AISDBID", login.AisDbId.ToString());
				}
			}
			AddSafe(headers, "X-VALVIVEX-AISTYPE", core.AisType);
			AddSafe(headers, "X-VALVIVEX-AISURL", core.AisUrl);

			// Null input posts an empty body with ContentLength 0.
			byte[] body = Encoding.UTF8.GetBytes(input ?? String.Empty);
			request.ContentLength = body.Length;
			using (Stream s = request.GetRequestStream())
			{
				s.Write(body, 0, body.Length);
			}
			// Only the response is inside the try; errors while connecting or writing the body
			// propagate unchanged.
			try
			{
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
			catch (WebException ex) when (ex.Response != null)
			{
				// Wraps the response in a buffer before the original is disposed, keeping message,
				// status and inner exception; WebExceptions without a response pass through as
				// thrown.
				throw new WebException(ex.Message, ex, ex.Status, new BufferedResponse(ex.Response));
			}
		}

		/// <summary>
		/// Skips null or empty values; otherwise the escaped form is added, e.g. "a b" becomes
		/// "a%20b".
		/// </summary>
		private static void AddSafe(WebHeaderCollection headers, string name, string value)
		{
			if (!String.IsNullOrEmpty(value))
			{
				// Hlavička nese jen ASCII; diakritika se kóduje.
				headers.Add(name, Uri.EscapeDataString(value) == value ? value : Uri.EscapeDataString(value));
			}
		}

		/// <summary>Odpověď serveru s tělem v paměti (MemoryStream, který jde přetočit).</summary>
		private class BufferedResponse : WebResponse
		{
			private readonly MemoryStream body = new MemoryStream();
			private readonly WebHeaderCollection headers;
			private readonly string contentType;
			private readonly Uri uri;
			private readonly HttpStatusCode status;

			/// <summary>
			/// Copies the whole body and the header, content-type and URI data, then disposes the
			/// inner response.
			/// </summary>
			public BufferedResponse(WebResponse inner)
			{
				using (inner)
				{
					using (Stream s = inner.GetResponseStream())
					{
						s.CopyTo(body);
					}
					headers = inner.Headers;
					contentType = inner.ContentType;
					uri = inner.ResponseUri;
					// A non-HTTP response has no status code, so 0 is stored.
					status = inner is HttpWebResponse h ? h.StatusCode : 0;
				}
				// Rewinds once so the first reader starts at the beginning; a later reader must
				// set Position back to 0 itself.
				body.Position = 0;
			}

			public HttpStatusCode StatusCode { get { return status; } }
			public override Stream GetResponseStream() { return body; }
			public override WebHeaderCollection Headers { get { return headers; } }
			/// <summary>
			/// Setters are ignored, so length and type always reflect the buffered copy.
			/// </summary>
			public override string ContentType { get { return contentType; } set { } }
			public override long ContentLength { get { return body.Length; } set { } }
			public override Uri ResponseUri { get { return uri; } }
		}
	}
}
