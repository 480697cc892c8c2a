/*
 * Exposes the prescription module to COM clients and to .NET callers through one class. Most
 * operations come in pairs: an IStream overload for COM and a Stream overload for .NET, both
 * handing a SuklApi operation id or an EreceptXslId transform id to the shared
 * InternalSuklFunction, which in turn wraps the ModulCore created in the constructor. Certificate
 * selection resolves a repository from ValvivexContainer, shows a selection dialog and writes the
 * chosen certificate as XML into the caller's stream. The SSL methods wrap SuklCertManager and
 * return the numeric SuklCertResult as a string. Most failures are reported through
 * ValvivexContainer.FailException and the trace, then swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using valvivex.lib;
using valvivex.lib.Certificates;
using NETMSXML2;
using Newtonsoft.Json;
using static valvivex.eRecept.Extensions;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.Pkcs;
using System.Windows.Forms;


namespace valvivex.eRecept {
    /// <summary>
    /// AutoDual exposes both the IDispatch and the vtable interface to COM, so the public method
    /// order and signatures form the COM contract. The fixed Guid keeps the registered class id
    /// stable.
    /// </summary>
    [ComVisible(true)]
    [Guid("EB4B18D3-4E75-420b-8989-6F256973A21A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class EReceptSender : IDisposable{

        /// <summary>
        /// Static and shared by every instance, so assigning it from one caller changes it for all
        /// of them.
        /// </summary>
        public static StringComparison ignoreCase  = StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// Výjimka (prefix exception) vracená při nečekaných chybách, které se neřeší.
        /// </summary>
        public const string OSETRENA = "Výjimka v modulu eRecept.";

        /// <summary>
        /// Created once in the constructor from the assembly version; inner and the certificate
        /// repository factory both receive this same instance.
        /// </summary>
        public ModulCore core { get; private set; }
        /// <summary>
        /// Every SUKL call and XSL transform in this class goes through this object; it holds the
        /// same core as the core property.
        /// </summary>
        public InternalSuklFunction inner { get; private set; }
        /// <summary>
        /// Both sub-objects get this sender, so they reach core and inner through it rather than
        /// owning their own copies.
        /// </summary>
        public EOckovaniCom Ocko { get; private set; }
        public EPoukazCom Poukaz { get; private set; }
        /// <summary>
        /// Static, so it applies to every instance. When true, the SSL methods catch exceptions,
        /// show a UserException in a message box and return FAIL. When false, the filtered catch
        /// blocks do not match and the exception reaches the caller. It is also passed to
        /// SuklCertManager.GetNewSSLCertificate.
        /// </summary>
        public static bool AutoShowExceptions { get; set; } = true;

		/// <summary>
		/// Construction order matters: core must exist before inner wraps it, and both must exist
		/// before the sub-objects that read them through this.
		/// </summary>
		public EReceptSender()
        {
            core = new ModulCore(GetVersion() );
            inner = new InternalSuklFunction(core);
            Ocko = new EOckovaniCom(this);
            Poukaz = new EPoukazCom(this);
		}

		/// <summary>
		/// Only drops the references and releases nothing itself. After this call, any member that
		/// uses core or inner fails with a null reference.
		/// </summary>
		public void Dispose()
        {
            Poukaz = null;
            Ocko = null;
            inner = null;
            core = null;
            TraceHelper.WriteLine(this, "-", "EReceptSender.Dispose()");
        }


		#region Common - COM i .NET

		/// <summary>
		/// Forwards the user id to core. An exception is reported and traced but not rethrown, so a
		/// COM caller cannot tell that the login failed.
		/// </summary>
		[ComVisible(true)]
        public void Login(string userId)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", nameof(Login), userId);
                core.Login(userId);
                TraceHelper.WriteLine(this, "-", nameof(Login));
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", nameof(Login), e);
            }
        }

        /// <summary>
        /// Writes an entry trace line and an exit trace line with the argument's ToString. The
        /// argument is not stored anywhere in this class.
        /// </summary>
        [ComVisible(true)]
        public void SetAlcatrazService(object alcatrazService)
        {
            Trace.WriteLine($"[{DateTime.Now.ToString("o")}]+{nameof(SetAlcatrazService)}|{alcatrazService}");
            Trace.WriteLine($"[{DateTime.Now.ToString("o")}]-{nameof(SetAlcatrazService)}");
        }

        /// <summary>
        /// Hidden from COM; like SetAlcatrazService, it only traces its argument.
        /// </summary>
        [ComVisible(false)]
        public void SetTokenService(object tokenService)
        {
            Trace.WriteLine($"[{DateTime.Now.ToString("o")}]+{nameof(SetTokenService)}|{tokenService}");
            Trace.WriteLine($"[{DateTime.Now.ToString("o")}]-{nameof(SetTokenService)}");
        }

        /// <summary>
        /// .NET-only path for handing the configuration element to core. A null element is traced
        /// as an empty string and then still passed to core. Failures are swallowed after being
        /// reported.
        /// </summary>
        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", $"{nameof(Initialize)},ComVisible(false)", initializeDoc != null ? initializeDoc.OuterXml : String.Empty);
                core.Initialize(initializeDoc);
                TraceHelper.WriteLine(this, "-", $"{nameof(Initialize)},ComVisible(false)");
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", $"{nameof(Initialize)},ComVisible(false)", e);
            }
        }

        #region AppPing

        [ComVisible(true)]
        public void AppPing(IStream userXml, IStream returnXml)
        {
            // The explicit (IStream)null cast picks the IStream overload of ZavolejSuklFunkcion; a
            // bare null would be ambiguous between the IStream and Stream overloads. Ping sends no
            // request document, only user data.
            inner.ZavolejSuklFunkcion(SuklApi.AppPingCU, (IStream)null, userXml, returnXml);
        }

        [ComVisible(false)]
        public void AppPing(Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.AppPingCU, (Stream)null, userXml, returnXml);
        }

        [ComVisible(true)]
        public void AppPingZEP(IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCU, (IStream)null, userXml, returnXml);
        }

        [ComVisible(false)]
        public void AppPingZEP(Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.AppPingZEPCU, (Stream)null, userXml, returnXml);
        }


        #endregion

        [ComVisible(true)]
        public void ZalozitPredpis(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZalozitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void ZalozitPredpis(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZalozitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(true)]
        public void NacistPredpis(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.NacistPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void NacistPredpis(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.NacistPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(true)]
        public void ZrusitPredpis(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZrusitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void ZrusitPredpis(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZrusitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(true)]
        public void ZmenitPredpis(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZmenitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void ZmenitPredpis(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.ZmenitPredpisCU, xmlTam, userXml, returnXml);
        }

        [ComVisible(true)]
        public void NactiLekovyZaznam(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            TraceHelper.WriteLine(this, "+", nameof(NactiLekovyZaznam));
            inner.ZavolejSuklFunkcion(SuklApi.NactiLekovyZaznamCU, xmlTam, userXml, returnXml);
            TraceHelper.WriteLine(this, "-", nameof(NactiLekovyZaznam));
        }
        
        /// <summary>
        /// Runs the normal medication-record call into a temporary in-memory result, saves that
        /// result to a file in the temp folder, and returns only the file path as XML. This keeps a
        /// large record out of the COM return stream.
        /// </summary>
        [ComVisible(true)]
        public void NactiLekovyZaznamToDisk(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            TraceHelper.WriteLine(this, "+", nameof(NactiLekovyZaznamToDisk));
            // FromString(null) supplies an empty stream for NactiLekovyZaznam to fill. The later
            // save step needs this object to answer a late-bound "save" call.
            IStream tempCallResult = StreamConventor.FromString(null);
            TraceHelper.WriteLine(this, "!", $"call {nameof(NactiLekovyZaznam)}");
            NactiLekovyZaznam(xmlTam, userXml, tempCallResult);

            TraceHelper.WriteLine(this, "!", $"{nameof(IStream)}.Save()");
			// Fixed file name, so each call overwrites the previous LekovyZaznam.xml in the
			// current user's temp folder.
			string filePath = Path.Combine(Path.GetTempPath(), "LekovyZaznam.xml");
			Type domDocType60 = typeof(NETMSXML2.DOMDocument60Class);
			// Late-bound IDispatch call of the MSXML save method on the temporary result, using
			// the DOMDocument60 class type only to drive InvokeMember. It throws if the object has
			// no such method.
			domDocType60.InvokeMember("save", BindingFlags.InvokeMethod, null, tempCallResult, new object[] { filePath });

			TraceHelper.WriteLine(this, "!", $"{nameof(StreamConventor)}.{nameof(StreamConventor.StringToIStream)}");
			// The caller receives for example
			// <result><path>C:\Users\x\AppData\Local\Temp\LekovyZaznam.xml</path></result>. The
			// path is inserted as plain text.
			StreamConventor.StringToIStream(returnXml, @"<result><path>" + filePath + "</path></result>");
					
			TraceHelper.WriteLine(this, "-", nameof(NactiLekovyZaznamToDisk));
		}

        [ComVisible(true)]
        public void NactiLekovyZaznamNoWait(IStream xmlTam, IStream userXml, IStream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.NactiLekovyZaznamCUnoWait, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void NactiLekovyZaznamNoWait(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.NactiLekovyZaznamCUnoWait, xmlTam, userXml, returnXml);
        }

        [ComVisible(false)]
        public void NactiLekovyZaznam(Stream xmlTam, Stream userXml, Stream returnXml)
        {
            inner.ZavolejSuklFunkcion(SuklApi.NactiLekovyZaznamCU, xmlTam, userXml, returnXml);
        }

        /// <summary>
        /// COM wrapper around the Stream overload. It adapts both IStreams and runs the transform.
        /// When the output target is an MSXML DOMDocument, the written bytes are then loaded into
        /// that document, because writing to the adapter does not populate the DOM by itself.
        /// </summary>
        [ComVisible(true)]
        public bool LekovyZaznamNaXslt(IStream xmlLekovyZaznamIn, IStream xmlLekovyZaznamOut)
        {
            bool l_result = false;
            bool testTheResult = false;
            Stream myStreamOut = null;
            try
            {
                myStreamOut = StreamAdaptor.CreateFromIStream(xmlLekovyZaznamOut);
                l_result = LekovyZaznamNaXslt(StreamAdaptor.CreateFromIStream(xmlLekovyZaznamIn), myStreamOut);
                myStreamOut.Flush();
                // An MSXML DOM target gets the written bytes loaded into it.
                if (xmlLekovyZaznamOut is DOMDocument)
                {
                    var docOut = (DOMDocument)xmlLekovyZaznamOut;
                    // Assumes CreateFromIStream hands back a MemoryStream when the target is a
                    // DOMDocument; otherwise this cast throws and the call ends up in the catch
                    // block.
                    byte[] arrOut = ((MemoryStream)myStreamOut).ToArray();
                    if (!docOut.load(arrOut))
                        throw new COMException("Nepodařilo se načíst návratové XML, " + nameof(LekovyZaznamNaXslt) + ".");
                }
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", $"{nameof(LekovyZaznamNaXslt)},ComVisible(true)", e);
                // Unlike most methods here, this one rethrows, wrapped with the OSETRENA message,
                // so COM callers see a failed HRESULT.
                throw new Exception(OSETRENA, e);
            }
            finally
            {
                myStreamOut?.Dispose();
            }
            return l_result;
        }

        /// <summary>
        /// Builds LekovyZaznamTransform from the input stream and writes the result to the output
        /// stream; the bool comes from Save. Errors are reported, traced and rethrown wrapped with
        /// OSETRENA.
        /// </summary>
        [ComVisible(false)]
        public bool LekovyZaznamNaXslt(Stream xmlLekovyZaznamIn, Stream xmlLekovyZaznamOut)
        {
            try
            {
                var transform = new LekovyZaznamTransform(xmlLekovyZaznamIn);
                return transform.Save(xmlLekovyZaznamOut);
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", $"{nameof(LekovyZaznamNaXslt)},ComVisible(false)", e);
                throw new Exception(OSETRENA, e);
            }
        }

        [ComVisible(true)]
        public void PredpisDoHtmlIstream(IStream xmlTam, IStream htmlZpet)
        {
            // The null XsltArgumentList means the stylesheet runs without parameters. The Bytes
            // and Stream variants below use the same transform id and differ only in how the HTML
            // is returned.
            inner.ZavolejXsl(EreceptXslId.PredpisDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        [ComVisible(true)]
        public byte[] PredpisDoHtmlBytes(IStream xmlTam)
        {
            return inner.ZavolejXsl(EreceptXslId.PredpisDoHtml, xmlTam, (XsltArgumentList)null);
        }

        [ComVisible(false)]
        public void PredpisDoHtmlStream(Stream xmlTam, Stream htmlZpet)
        {
            inner.ZavolejXsl(EreceptXslId.PredpisDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        /// <summary>
        /// Each of the three SeznamLatekDoHtml variants passes the trimmed code as the stylesheet
        /// parameter OmezitNaKod in the empty namespace. A null kod throws at Trim before any
        /// transform starts, and this method has no catch.
        /// </summary>
        [ComVisible(true)]
        public void SeznamLatekDoHtmlIstream(IStream xmlTam, string kod, IStream htmlZpet)
        {
            XsltArgumentList args = new XsltArgumentList();
            args.AddParam("OmezitNaKod", "", kod.Trim());
            inner.ZavolejXsl(EreceptXslId.SeznamLatekDoHtml, xmlTam, htmlZpet, args);
        }

        [ComVisible(true)]
        public byte[] SeznamLatekDoHtmlBytes(IStream xmlTam, string kod)
        {
            XsltArgumentList args = new XsltArgumentList();
            args.AddParam("OmezitNaKod", "", kod.Trim());
            return inner.ZavolejXsl(EreceptXslId.SeznamLatekDoHtml, xmlTam, args);
        }

        [ComVisible(false)]
        public void SeznamLatekDoHtmlStream(Stream xmlTam, string kod, Stream htmlZpet)
        {
            XsltArgumentList args = new XsltArgumentList();
            args.AddParam("OmezitNaKod", "", kod.Trim());
            inner.ZavolejXsl(EreceptXslId.SeznamLatekDoHtml, xmlTam, htmlZpet, args);
        }

        [ComVisible(true)]
        public void ZaznamyPacientaDoHtmlIstream(IStream xmlTam, IStream htmlZpet)
        {
            inner.ZavolejXsl(EreceptXslId.ZaznamyPacientaDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        [ComVisible(true)]
        public byte[] ZaznamyPacientaDoHtmlBytes(IStream xmlTam)
        {
            return inner.ZavolejXsl(EreceptXslId.ZaznamyPacientaDoHtml, xmlTam, (XsltArgumentList)null);
        }

        [ComVisible(false)]
        public void ZaznamyPacientaDoHtmlStream(Stream xmlTam, Stream htmlZpet)
        {
            inner.ZavolejXsl(EreceptXslId.ZaznamyPacientaDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        [ComVisible(true)]
        public void OvereniPreskripceDoHtmlIstream(IStream xmlTam, IStream htmlZpet)
        {
            inner.ZavolejXsl(EreceptXslId.OvereniPreskripceDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        [ComVisible(true)]
        public byte[] OvereniPreskripceDoHtmlBytes(IStream xmlTam)
        {
            return inner.ZavolejXsl(EreceptXslId.OvereniPreskripceDoHtml, xmlTam, (XsltArgumentList)null);
        }

        [ComVisible(false)]
        public void OvereniPreskripceDoHtmlStream(Stream xmlTam, Stream htmlZpet)
        {
            inner.ZavolejXsl(EreceptXslId.OvereniPreskripceDoHtml, xmlTam, htmlZpet, (XsltArgumentList)null);
        }

        /// <summary>
        /// dlgOwner is a window handle passed as int, used as the dialog's owner. The repository
        /// comes from ICertificateRepositoryFactory and is built with this instance's core. An
        /// exception is reported and swallowed, so pReturnXml can be left unwritten.
        /// </summary>
        [ComVisible(true)]
        public void SelectCertificateFromServerStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", nameof(SelectCertificateFromServerStore), dlgOwner.ToString());                
                var cc = new ValvivexContainer().Resolve<ICertificateRepositoryFactory>();
				var myCertificateRepository = cc.Create(dlgOwner, this.core);
                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, myCertificateRepository, caption);
                TraceHelper.WriteLine(this, "-", nameof(SelectCertificateFromServerStore), dlgOwner.ToString());                
			}
			catch (Exception e)
			{
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", nameof(SelectCertificateFromServerStore), e);				
			}
		}
        
		[ComVisible(true)]
        public void SelectPersonalCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            try
            {
                TraceHelper.WriteLine(this, "+", nameof(SelectPersonalCertificateFromLocalStore), dlgOwner.ToString());
                var cc = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>();
                // Same flow as the server-store variant, but reads a local repository selected by
                // the name "SuklPersonalQulifiedCertificate" through
                // ICertificateRepositoryFactory2.
                var myCertificateRepository = cc.CreateLocalCertificateRepository(dlgOwner, "SuklPersonalQulifiedCertificate");
                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, myCertificateRepository, caption);
                TraceHelper.WriteLine(this, "-", nameof(SelectPersonalCertificateFromLocalStore), dlgOwner.ToString());
			}
			catch (Exception e)
			{
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", nameof(SelectPersonalCertificateFromLocalStore), e);				
			}
		}

		[ComVisible(true)]
		public void SelectSuklCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null)
		{
			try
			{
				TraceHelper.WriteLine(this, "+", nameof(SelectSuklCertificateFromLocalStore), dlgOwner.ToString());
				var cc = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>();
				// Local repository named "IsinCertificates"; everything after this is shared
				// through SelectCertificateFromRepository.
				var myCertificateRepository = cc.CreateLocalCertificateRepository(dlgOwner, "IsinCertificates");
				SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, myCertificateRepository, caption);
				TraceHelper.WriteLine(this, "-", nameof(SelectSuklCertificateFromLocalStore), dlgOwner.ToString());
			}
			catch (Exception e)
			{
				ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
				TraceHelper.WriteLine(this, "x", nameof(SelectSuklCertificateFromLocalStore), e);
			}
		}

		/// <summary>
		/// Shared body of the three Select methods. It builds a selector from the optional options
		/// XML, shows the dialog over the given repository, and serialises the chosen certificate's
		/// properties into pReturnXml. Exceptions are not caught here; the public callers catch
		/// them.
		/// </summary>
		private void SelectCertificateFromRepository(int dlgOwner, 
			IStream pMessageXml, 
			IStream pReturnXml, 
			ICertificateRepository certificateRepository, 
			string caption)
		{
			var cc = new ValvivexContainer();
			Stream returnStream = null;
			bool returnStreamIsDOM = false;
			bool isHardwareDevice = false;
			try
			{
				// The DOM check is made on the raw IStream before wrapping, because only the
				// original object can be cast to DOMDocument later.
				returnStreamIsDOM = StreamAdaptor.IsDOMDocument(pReturnXml);
				returnStream = StreamAdaptor.CreateFromIStream(pReturnXml);
				TraceHelper.WriteLine(this, "+", nameof(SelectCertificateFromServerStore), dlgOwner.ToString());

				var mSelector = cc.Resolve<IValvivexCertificateUI2>();
				ICertificateSelector myCertificateSelector = null;
				// A null stream, or one whose text is empty, falls through to the default selector
				// below. LoadCertificateSelector returning null has the same effect.
				if (pMessageXml != null)
				{					
					string optionsMessageXml = StreamConventor.toString(pMessageXml);
					if (optionsMessageXml.IsNotNullOrEmpty())
                    {
                        myCertificateSelector = mSelector.LoadCertificateSelector(optionsMessageXml);						
					}
				}
				if (myCertificateSelector == null)
				{
					myCertificateSelector = mSelector.CreateCertificateSelector();
				}
				// The dialog blocks until the user chooses or cancels. A cancel gives a null
				// result, which produces an empty root element.
				var myResult = mSelector.SelectCertificateFromRepository(new IntPtr(dlgOwner), null, myCertificateSelector, certificateRepository, caption);
				// The hardware-device flag is only available through ICertificateDescriptor2; for
				// other descriptors it stays false.
				if (myResult is ICertificateDescriptor2 myResult2)
				{					
					isHardwareDevice = CertificateWrapper.IsHardwareDevice(myResult2);
				}

				// UTF8Encoding(false) writes no byte-order mark, which keeps the bytes loadable by
				// MSXML further down. The using block disposes the writer, closing the root
				// element and pushing all output into returnStream before the Flush below.
				using (var Writer = XmlWriter.Create(returnStream, new System.Xml.XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				{
					Writer.WriteStartElement("SelectCertificateFromServerStoreResult");
					// On cancel the output is just <SelectCertificateFromServerStoreResult />.
					if (myResult != null)
					{
						Writer.WriteStartElement("SelectedCertificate");
						Writer.WriteElementString("EnhancedKeyUsage", myResult.EnhancedKeyUsage);
						Writer.WriteElementString("FriendlyName", myResult.FriendlyName);
						// XmlConvert writes lowercase "true"/"false", while bool.ToString on the
						// next line writes "True"/"False", so readers of this XML must accept both
						// casings.
						Writer.WriteElementString("HasPrivateKey", XmlConvert.ToString(myResult.HasPrivateKey));
						Writer.WriteElementString("HardwareDevice", isHardwareDevice.ToString());
						Writer.WriteElementString("Issuer", myResult.Issuer);
						Writer.WriteElementString("KeyUsage", myResult.KeyUsage);
						// The "o" round-trip format keeps the offset or Kind, for example
						// 2030-01-31T23:59:59.0000000+01:00.
						Writer.WriteElementString("NotAfter", myResult.NotAfter.ToString("o"));
						Writer.WriteElementString("NotBefore", myResult.NotBefore.ToString("o"));
						Writer.WriteElementString("SerialNumber", myResult.SerialNumber);
						Writer.WriteElementString("Subject", myResult.Subject);
						Writer.WriteElementString("Thumbprint", myResult.Thumbprint);
						Writer.WriteEndElement();
					}
					Writer.WriteEndElement();
				}
				returnStream.Flush();

				if (returnStreamIsDOM)
				{
					var docResult = (DOMDocument)pReturnXml;
					// Relies on the adapter being a MemoryStream for DOM targets; the load copies
					// the bytes into the caller's DOMDocument.
					byte[] resultBytes = ((MemoryStream)returnStream).ToArray();
					if (!docResult.load(resultBytes))
						throw new COMException("Nepodařilo se načíst návratové XML, " + nameof(InternalSuklFunction.ZavolejSuklFunkcion) + ".");
				}
			}
			finally
			{
				returnStream?.Dispose();
			}
			TraceHelper.WriteLine(this, "-", nameof(SelectCertificateFromServerStore));
		}

        /// <summary>
        /// Passes straight through to the static CertStore.ExternalStore, so the list is shared by
        /// all instances rather than held per sender.
        /// </summary>
        public List<X509Certificate2> ExternalStore
        {
            get => CertStore.ExternalStore;
            set => CertStore.ExternalStore = value;
        }

        /// <summary>
        /// Returns the integer value of SuklCertResult as a string. canBeNew is "-1" for true and
        /// "0" for false. validTo is "yyyy-MM-ddTHH:mm:ss", or empty when the manager left it at
        /// DateTime.MinValue. Both ref values are reset before the call, so a failure returns "0"
        /// and "".
        /// </summary>
        [ComVisible(true)]
        public string VerifySSLCertificateValidity(string sslCertificateHash, string serverID, ref string canBeNew, ref string validTo)
        {
            TraceHelper.WriteLine(this, "+", nameof(VerifySSLCertificateValidity));
            canBeNew = "0";
            validTo = "";
            SuklCertResult result;
            try
            {
                bool mCanBeNew = false;
                DateTime mValidTo = DateTime.MinValue;
                SuklCertManager cm = new SuklCertManager();
                // The final false selects the non-test check; VerifySSLCertificateValidityTest
                // passes true.
                result = cm.VerifySSLCertificateValidity(sslCertificateHash, serverID, ref mCanBeNew, ref mValidTo, false);
                validTo = mValidTo == DateTime.MinValue ? "" : mValidTo.ToString("yyyy-MM-ddTHH:mm:ss");
                canBeNew = mCanBeNew ? "-1" : "0";
                
            }
            catch (Exception e) when (AutoShowExceptions)
            {
                // This catch only matches while AutoShowExceptions is true. A UserException is
                // shown to the user; any other exception goes to FailException. Either way the
                // result becomes FAIL.
                if (e is VALVIVEX.Tools.Exceptions.UserException)
                {
                    MessageBox.Show(e.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                }
                TraceHelper.WriteLine(this, "x", nameof(VerifySSLCertificateValidity), e);
                result = SuklCertResult.FAIL;
            }
            TraceHelper.WriteLine(this, "-", nameof(VerifySSLCertificateValidity));
            return ((int)result).ToString();
        }

        /// <summary>
        /// Identical to VerifySSLCertificateValidity except that it passes true as the manager's
        /// last argument.
        /// </summary>
        [ComVisible(true)]
        public string VerifySSLCertificateValidityTest(string sslCertificateHash, string serverID, ref string canBeNew, ref string validTo)
        {
            TraceHelper.WriteLine(this, "+", nameof(VerifySSLCertificateValidityTest));
            SuklCertResult result = SuklCertResult.OK;
            canBeNew = "0";
            validTo = "";
            try
            {
                bool mCanBeNew = false;
                DateTime mValidTo = DateTime.MinValue;
                SuklCertManager cm = new SuklCertManager();
                result = cm.VerifySSLCertificateValidity(sslCertificateHash, serverID, ref mCanBeNew, ref mValidTo, true);
                validTo = mValidTo == DateTime.MinValue ? "" : mValidTo.ToString("yyyy-MM-ddTHH:mm:ss");
                canBeNew = mCanBeNew ? "-1" : "0";
            }
            catch (Exception e) when (AutoShowExceptions)
            {
                if (e is VALVIVEX.Tools.Exceptions.UserException)
                {
                    MessageBox.Show(e.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                }
                TraceHelper.WriteLine(this, "x", nameof(VerifySSLCertificateValidityTest), e);
                result = SuklCertResult.FAIL;
            }
            TraceHelper.WriteLine(this, "-", nameof(VerifySSLCertificateValidityTest));
            return ((int)result).ToString();
        }

        /// <summary>
        /// Moves the stored validity date of the identified certificate to newValidTo. Every
        /// exception is caught here regardless of AutoShowExceptions.
        /// </summary>
        [ComVisible(true)]
        public string ShiftSSLCertificateValidityTest(string sslCertificateHash, string serverID, string newValidTo)
        {
            TraceHelper.WriteLine(this, "+", nameof(ShiftSSLCertificateValidityTest));
            SuklCertResult result = SuklCertResult.OK;
            try
            {
                DateTime dateValidTo;
                // The parse uses the current culture and its success flag is not checked. An
                // unparsable string leaves dateValidTo at DateTime.MinValue, which is then passed
                // on.
                DateTime.TryParse(newValidTo, out dateValidTo);
                SuklCertManager cm = new SuklCertManager();
                result = cm.SSLCertificateValidityShift(sslCertificateHash, serverID, dateValidTo);
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", nameof(ShiftSSLCertificateValidityTest), e);
                result = SuklCertResult.FAIL;
            }
            TraceHelper.WriteLine(this, "-", nameof(ShiftSSLCertificateValidityTest));
            return ((int)result).ToString();
        }

        /// <summary>
        /// The manager fills the new hash and the path of the new certificate file through the ref
        /// parameters. AutoShowExceptions is forwarded so the manager can decide whether to show
        /// its own messages.
        /// </summary>
        [ComVisible(true)]
        public string GetNewSSLCertificate(string sslCertificateHash, string newCertPassword, string serverID, ref string newSSLCertificateHash, ref string newSSLCertificateFilePath)
        {
            TraceHelper.WriteLine(this, "+", nameof(GetNewSSLCertificate));
            SuklCertResult result = SuklCertResult.OK;
            try
            {
                SuklCertManager cm = new SuklCertManager();
                result = cm.GetNewSSLCertificate(sslCertificateHash, newCertPassword, serverID, AutoShowExceptions, ref newSSLCertificateHash, ref newSSLCertificateFilePath);
            }
            catch (Exception e) when (AutoShowExceptions)
            {
                if (e is VALVIVEX.Tools.Exceptions.UserException)
                {
                    MessageBox.Show(e.Message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                }
                TraceHelper.WriteLine(this, "x", nameof(GetNewSSLCertificate), e);
                result = SuklCertResult.FAIL;
            }
            TraceHelper.WriteLine(this, "-", nameof(GetNewSSLCertificate));
            return ((int)result).ToString();
        }


        /// <summary>
        /// Same request as GetNewSSLCertificate, but the caller receives the certificate file's
        /// bytes in a stream instead of a path. This catch has no filter, so every exception
        /// becomes FAIL.
        /// </summary>
        [ComVisible(true)]
        public string GetNewSSLCertificateStream(string sslCertificateHash, string newCertPassword, string serverID, ref string newSSLCertificateHash, IStream pReturnNewSSLCertificateFileContent)
        {
            TraceHelper.WriteLine(this, "+", nameof(GetNewSSLCertificate));
            SuklCertResult result = SuklCertResult.OK;
            try
            {
                // A null target stream returns FAIL immediately, before any certificate is
                // requested.
                if (pReturnNewSSLCertificateFileContent == null)
                {
                    result = SuklCertResult.FAIL;
					TraceHelper.WriteLine(this, "-", nameof(GetNewSSLCertificate), $"{"pSSLCertificateFileContent is null"}|{result}");
					return ((int)result).ToString();
                }
                string newSSLCertificateFilePath = "";
                SuklCertManager cm = new SuklCertManager();
                result = cm.GetNewSSLCertificate(sslCertificateHash, newCertPassword, serverID, AutoShowExceptions, ref newSSLCertificateHash, ref newSSLCertificateFilePath);
                // When the manager returns no path, the stream is left untouched and the manager's
                // result code is returned unchanged.
                if (newSSLCertificateFilePath.IsNotNullOrEmpty())
                {
                    using (Stream destination = StreamAdaptor.CreateFromIStream(pReturnNewSSLCertificateFileContent))
                    {
                        byte[] fileContent = File.ReadAllBytes(newSSLCertificateFilePath);
                        // Writes from the start of the stream. The second seek rewinds it so the
                        // caller reads the file content from the start.
                        destination.Seek(0, SeekOrigin.Begin);
                        destination.Write(fileContent, 0, fileContent.Length);
                        destination.Flush();
                        destination.Seek(0, SeekOrigin.Begin);
                    }
                }
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", nameof(GetNewSSLCertificate), e);
                result = SuklCertResult.FAIL;
            }
            TraceHelper.WriteLine(this, "-", nameof(GetNewSSLCertificate));
            return ((int)result).ToString();
        }

        /// <summary>
        /// Imports a certificate file into the store and returns the resulting hash through the ref
        /// parameter. A missing file returns FAIL without calling the manager.
        /// </summary>
        [ComVisible(true)]
        public string SaveSSLCertToStore(string sslCertificateFilePath, string certPassword, ref string sslCertificateHash)
        {
            TraceHelper.WriteLine(this, "+", nameof(SaveSSLCertToStore));
            SuklCertResult result = SuklCertResult.OK;
            try
            {
                if (!File.Exists(sslCertificateFilePath))
                {
                    result = SuklCertResult.FAIL;
					TraceHelper.WriteLine(this, "-", nameof(SaveSSLCertToStore), $"{"sslCertificateFilePath not exist"}|{result}");
					return ((int)result).ToString();
                }
                SuklCertManager cm = new SuklCertManager();
                sslCertificateHash = cm.SaveCertToStore(sslCertificateFilePath, certPassword);
                // An empty or null hash means the import failed.
                if (sslCertificateHash.IsNullOrEmpty())
                {
                    result = SuklCertResult.FAIL;
                }

                // SaveCertToStore returns this literal instead of a hash to signal a wrong
                // password. The hash is cleared and FAILPASSWORD is returned instead of FAIL.
                if (sslCertificateHash == "??????")
                {
                    sslCertificateHash = "";
                    result = SuklCertResult.FAILPASSWORD;
                }
            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", nameof(SaveSSLCertToStore), e);
                result = SuklCertResult.FAIL;
            }
			TraceHelper.WriteLine(this, "-", nameof(SaveSSLCertToStore));
			return ((int)result).ToString();
        }

        /// <summary>
        /// Stream form of SaveSSLCertToStore: it copies the supplied bytes to a temporary .pfx file
        /// so the file-based SaveCertToStore can import them.
        /// </summary>
        [ComVisible(true)]
        public string SaveSSLCertToStoreStream(IStream pSSLCertificateFileContent, string certPassword, ref string sslCertificateHash)
        {
            TraceHelper.WriteLine(this, "+", nameof(SaveSSLCertToStore));
			SuklCertResult result = SuklCertResult.OK;
			try
            {
                if (pSSLCertificateFileContent == null)
                {
                    result = SuklCertResult.FAIL;
					TraceHelper.WriteLine(this, "-", nameof(SaveSSLCertToStore), $"{"pSSLCertificateFileContent is null"}|{result}");
					return ((int)result).ToString();
                }

                // A new GUID per call keeps concurrent imports from sharing a file. The folder
                // comes from the Temp environment variable, not from Path.GetTempPath.
                string fileName = System.Environment.GetEnvironmentVariable("Temp") + "\\" + Guid.NewGuid().ToString() + ".pfx";

                using (Stream Source = StreamAdaptor.CreateFromIStream(pSSLCertificateFileContent))
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Create))
                    {
                        Source.CopyTo(fs);
                    }
                }

                SuklCertManager cm = new SuklCertManager();
                // The result handling matches SaveSSLCertToStore, including the mapping of the
                // wrong-password marker to FAILPASSWORD.
                sslCertificateHash = cm.SaveCertToStore(fileName, certPassword);
                if (sslCertificateHash.IsNullOrEmpty())
                {
                    result = SuklCertResult.FAIL;
                }
                if (sslCertificateHash == "??????")
                {
                    sslCertificateHash = "";
                    result = SuklCertResult.FAILPASSWORD;
                }
                // Removes the temporary .pfx once the import has returned.
                File.Delete(fileName);


            }
            catch (Exception e)
            {
                ValvivexContainer.FailException(e, "App_DispatcherUnhandledException", new StackTrace(true), null, null);
                TraceHelper.WriteLine(this, "x", nameof(SaveSSLCertToStore), e);
                result = SuklCertResult.FAIL;
            }
			TraceHelper.WriteLine(this, "-", nameof(SaveSSLCertToStore));
			return ((int)result).ToString();            
		}

        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

		#endregion
	}
}
