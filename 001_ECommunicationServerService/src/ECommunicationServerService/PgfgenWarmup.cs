/*
 * Warms up a local PDF generator over HTTP. One second after StartWarmupTimer, and then once a
 * minute for at most 60 ticks, it posts a minimal XSL-FO document until one request gets a
 * response. Success is recorded by the asynchronous response callback, and from then on the Where
 * filter lets no more ticks through. Dispose ends the subscription and stops further ticks.
 */
using System;
using System.Diagnostics;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Linq;
using System.IO;
using System.Net;
using System.Xml;

namespace ECommunicationServerService
{
	/// <summary>
	/// Implementace warmup sekvence pro ICE.PDFGen
	/// </summary>
	internal class PgfgenWarmup : IDisposable
	{
		private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(PgfgenWarmup).Name.ToLowerInvariant(), "Protokoluje " + typeof(PgfgenWarmup).Name, "1");

		/// <summary>
		/// Disposing this subscription stops the timer pipeline.
		/// </summary>
		private System.IDisposable warmupSubjectSubscription;
		/// <summary>
		/// Set from the web response callback and read by the Where filter on the observer thread;
		/// once true, the remaining ticks send no request.
		/// </summary>
		private bool warmupSuccessful;

		#region IDisposable

		public void Dispose()
		{
			if (warmupSubjectSubscription != null)
			{
				warmupSubjectSubscription.Dispose();
				warmupSubjectSubscription = null;
			}
		}

		#endregion IDisposable


		/// <summary>
		/// Periodically posts a sample document to the PDF generator until it answers successfully.
		/// </summary>
		public void StartWarmupTimer()
		{
		    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+StartWarmupTimer|{DateTime.Now:o}");

		    // The first tick comes after one second and then one each minute; Take(60) caps the
		    // pipeline at ticks 0 to 59, about an hour.
		    warmupSubjectSubscription = Observable.Timer(TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1))
                .ObserveOn(new NewThreadScheduler(start => new System.Threading.Thread(start) { IsBackground = true })) // Rx v1: NewThread threads were background
		        .Take(60)
		        .Where(dummy => !warmupSuccessful)
		        .Do(tick =>
		        {
		            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|warmup retry|{DateTime.Now:o}|{tick}");

		            var baseUri = new Uri("http://127.0.0.1:12382/pdfgen/ebprintdirect/");
		            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|starting async coldStart rq|{DateTime.Now:o}|{baseUri}");
		            var req = (HttpWebRequest) WebRequest.Create(baseUri);
		            // With no proxy, the loopback request goes directly to the local endpoint.
		            req.Proxy = null;
		            req.Method = "POST";
		            req.ContentType = @"text/xml; charset=utf-8";
		            // Writing the body and reading the response are both asynchronous, so the Do
		            // step returns as soon as the request is started.
		            req.BeginGetRequestStream(getRequestStreamAsyncResult =>
		            {
		                try
		                {
		                    var stream = req.EndGetRequestStream(getRequestStreamAsyncResult);
		                    using (stream)
		                    {
		                        GenerateFopRequest(stream);
		                    }

		                    req.BeginGetResponse(getResponseAsyncResult =>
		                    {
		                        Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq async|{DateTime.Now:o}");
		                        try
		                        {
		                            // EndGetResponse throws for an error status, so reaching the
		                            // next lines means the generator answered with a non-error
		                            // status.
		                            var ws = req.EndGetResponse(getResponseAsyncResult);
		                            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq success|{DateTime.Now:o}");
		                            ws.Close();

		                            warmupSuccessful = true;
		                        }
		                        catch (Exception ex)
		                        {
		                            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart rq FAILED|{DateTime.Now:o}");
		                            Trace.WriteLine(ex.ToString());
		                            // The request is aborted after a failure; the next tick builds
		                            // a new one.
		                            req.Abort();
		                        }
		                    }, null);
		                }
		                catch (Exception ex)
		                {
		                    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|coldStart (writing stream) rq FAILED|{DateTime.Now:o}");
		                    Trace.WriteLine(ex.ToString());
		                }
		            }, null);
		        })
		        .Catch(Observable.Return(-1L))
		        .Subscribe(
		            tick => { Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+warmupSubjectSubscription.Subscribe|{DateTime.Now:o}|{tick}"); },
		            ex => { Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+warmupSubjectSubscription.ex|{DateTime.Now:o}|{ex}"); });

		    Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-StartWarmupTimer|{DateTime.Now:o}");
		}

        /// <summary>
        /// Writes an XSL-FO document with one page master and one block of text. CloseOutput is
        /// false, so the request stream stays open until the caller's using block closes it.
        /// </summary>
        static private void GenerateFopRequest(Stream tw)
        {
            Stream sw = tw;

            XmlWriterSettings xws = new XmlWriterSettings();
            xws.CloseOutput = false;
            xws.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(sw, xws))
            {
                // Every element uses the XSL-FO namespace, and the writer declares it on the root
                // element.
                writer.WriteStartElement("root", "http://www.w3.org/1999/XSL/Format");
                {
                    writer.WriteAttributeString("font-family", "Calibri");
                    writer.WriteAttributeString("font-size", "10");

                    writer.WriteStartElement("layout-master-set", "http://www.w3.org/1999/XSL/Format");

                    writer.WriteStartElement("simple-page-master", "http://www.w3.org/1999/XSL/Format");
                    writer.WriteAttributeString("master-name", "my-page");
                    writer.WriteStartElement("region-body", "http://www.w3.org/1999/XSL/Format");
                    writer.WriteAttributeString("region-name", "xsl-region-body");
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteStartElement("page-sequence", "http://www.w3.org/1999/XSL/Format");
                    writer.WriteAttributeString("master-reference", "my-page");

                    writer.WriteStartElement("flow", "http://www.w3.org/1999/XSL/Format");
                    writer.WriteAttributeString("flow-name", "xsl-region-body");

                    writer.WriteStartElement("block", "http://www.w3.org/1999/XSL/Format");
                    writer.WriteString("Hello world!");
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }

                // Closes the root element.
                writer.WriteEndElement();
            }
        }
	}
}
