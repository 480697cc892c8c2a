/*
 * Combines a numeric error code, a user-facing message and optionally a caught exception into one
 * exception type that writes itself to the Logger as soon as it is constructed. Each constructor
 * sets errorCode and errorMessage and then calls one of the two WriteToLog overloads, so merely
 * creating an instance leaves a log entry. When a code is given and the message is empty, the text
 * comes from CodeToDescription. The static ShowException and FailException log a caught exception
 * and, when Globals.ShowErrorRequested is set, report it to the user. Both then wrap it in a new
 * CsszException and throw it. The ToXml overloads export the code and message either as a
 * diagnostic fragment or in the Result/VALVIVEX reply shape.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using valvivex.eNeschopenka.UI.Forms;
using valvivex.lib;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    /// <summary>
    ///     Univerzální objekt pro vyvolání chyby
    ///     Zajistí zalogování, vypsání, reakce GUI, a chování díky "Globals"
    /// </summary>
    [ComVisible(false)]
    public class CsszException : Exception, IDisposable
    {
        /// <summary>
        ///     ErrorCode - číselný kód chyby:
        ///     0 = Není chyba, nebo chybový kód není určen
        /// </summary>
        public int errorCode { get; internal set; }

        /// <summary>
        ///     Zpráva pro uživatele / log / systémový Exception
        /// </summary>
        public string errorMessage { get; internal set; } = "";

        /// <summary>
        /// Caller method handed to Logger.Exception by both WriteToLog overloads; it stays null
        /// when a constructor is not given one.
        /// </summary>
        private MethodBase methodBase { get; set; }
        /// <summary>
        /// Holds the exception passed to the constructors that do not forward it to the base class;
        /// the two innerException constructors leave it null and rely on InnerException instead.
        /// </summary>
        private Exception inner { get; set; }

        // **********************************************************************
        // KONSTRUKTORY
        // **********************************************************************
        public CsszException(Exception exception)
        {
            // No code is known here, so the code stays 0 and the message empty, and the log entry
            // carries only the wrapped exception.
            errorCode = 0;
            errorMessage = "";

            inner = exception;

            WriteToLog(exception);
        }
        /// <summary>
        /// Logs a new exception with the text CsszException together with the caller, using code 0
        /// and an empty message.
        /// </summary>
        public CsszException(MethodBase methodBase)
        {
            errorCode = 0;
            errorMessage = "";
            this.methodBase = methodBase;

            WriteToLog();
        }
        public CsszException(Exception exception, int errorCode, MethodBase methodBase = null)
        {
            this.errorCode = errorCode;
            // useDefault is false, so a code missing from the table leaves errorMessage empty
            // instead of the generic unknown-code text; e.g. 10301 gives "Neinicializované použití
            // třídy." while 99 gives "".
            this.errorMessage = CodeToDescription(errorCode, false);
            this.methodBase = methodBase;
            this.inner = exception;

            // Passing the caught exception lets WriteToLog add type-specific details such as
            // response headers or a GeneralFailure state.
            WriteToLog(exception);
        }

        public CsszException(int errorCode, MethodBase methodBase = null)
        {
            this.errorCode = errorCode;
            this.errorMessage = CodeToDescription(errorCode, false);
            this.methodBase = methodBase;

            WriteToLog();
        }

        public CsszException(CsszErrors errorCode, MethodBase methodBase = null)
        {
            // The enum is cast to its int value, so this overload stores and logs exactly what the
            // int overload would for the same number.
            this.errorCode = (int) errorCode;
            this.errorMessage = CodeToDescription((int) errorCode, false);
            this.methodBase = methodBase;

            WriteToLog();
        }

        /// <summary>
        /// A non-empty message overrides the table text both in the base Message and in
        /// errorMessage. The same test is repeated in the body because the base constructor call
        /// runs before it.
        /// </summary>
        public CsszException(int errorCode, string message, MethodBase methodBase = null, Exception exception = null)
            : base(!string.IsNullOrEmpty(message) ? message : CodeToDescription(errorCode, false))
        {
            this.errorCode = errorCode;
            this.errorMessage = !string.IsNullOrEmpty(message) ? message : CodeToDescription(errorCode, false);
            this.methodBase = methodBase;
            // The exception is kept only in the private field and not passed to base, so
            // InnerException stays null for this overload, while WriteToLog still receives it.
            this.inner = exception;

            WriteToLog(exception);
        }


        public CsszException(CsszErrors errorCode, string message, MethodBase methodBase = null)
            : base(!string.IsNullOrEmpty(message) ? message : CodeToDescription((int) errorCode, false))
        {
            this.errorCode = (int) errorCode;
            // Same rule as the int overload: an empty or null message falls back to the table text
            // for the enum's numeric value.
            this.errorMessage = !string.IsNullOrEmpty(message) ? message : CodeToDescription((int) errorCode, false);
            this.methodBase = methodBase;

            WriteToLog();
        }

        public CsszException(int errorCode, string message, Exception innerException, MethodBase methodBase = null)
            : base(!string.IsNullOrEmpty(message) ? message : CodeToDescription(errorCode, false), innerException)
        {
            this.errorCode = errorCode;
            this.errorMessage = !string.IsNullOrEmpty(message) ? message : CodeToDescription(errorCode, false);
            this.methodBase = methodBase;

            // Logs through the parameterless WriteToLog, so the entry records a new exception with
            // the text CsszException, plus the code and message, rather than innerException
            // itself.
            WriteToLog();
        }
        public CsszException(CsszErrors errorCode, string message, Exception innerException,
            MethodBase methodBase = null)
            : base(!string.IsNullOrEmpty(message) ? message : CodeToDescription((int) errorCode, false), innerException)
        {
            // Enum twin of the constructor above: innerException reaches the base class and the
            // log entry carries only code and message.
            this.errorCode = (int) errorCode;
            this.errorMessage = !string.IsNullOrEmpty(message) ? message : CodeToDescription((int) errorCode, false);
            this.methodBase = methodBase;

            WriteToLog();
        }

        // **********************************************************************
        // LOG
        // **********************************************************************
        /// <summary>
        /// Zaloguje exception
        /// </summary>
        /// <param name="errorCode">standóní chybový kód</param>
        public void LogException(Exception ex, string detailMessage = null, StackTrace sourceStack = null,
            string[] trackLines = null, int errorCode = 0)
        {
            try
            {
                // Overwrites the code and message set by the constructor with the arguments, so an
                // omitted errorCode resets the code to 0.
                this.errorCode = errorCode;
                errorMessage = detailMessage != "" ? detailMessage : "";

                // Writes to this class's log first, then forwards the exception with its stack and
                // track lines to ValvivexContainer.
                WriteToLog(ex);

                ValvivexContainer.LogException(ex, detailMessage, sourceStack, trackLines);
            }
            catch (Exception eFind)
            {
                // A failure inside the try block is logged here and not rethrown, unlike
                // ShowException and FailException, which always end by throwing.
                Logger.Exception(eFind, MethodBase.GetCurrentMethod(), false,
                    new LoggerParams("message", errorMessage),
                    new LoggerParams("errorCode", this.errorCode.ToString()));
            }

        }


        private void WriteToLog()
        {
            // Logger.Exception gets a new Exception with the text CsszException, since this path
            // has no caught exception; the real data travel in the message and errorCode
            // parameters.
            Logger.Exception(new Exception("CsszException"), methodBase, false, new LoggerParams("message", errorMessage), new LoggerParams("errorCode", errorCode.ToString()));
        }

        private void WriteToLog(Exception e)
        {
            //-- chyba pri komunikaci
            if (e is WebException)
            {
                // For a WebException the response URI and content length are added only when a
                // response object exists; a request that got no response logs both as empty
                // strings.
                Logger.Exception(e, methodBase, false, new LoggerParams("message", errorMessage), new LoggerParams("errorCode", errorCode.ToString()), new LoggerParams("uri", ((WebException) e).Response != null ? ((WebException)e).Response.ResponseUri.ToString() : ""), new LoggerParams("contentLength", ((WebException)e).Response != null ? ((WebException)e).Response.ContentLength.ToString() : ""));
                if (((WebException) e).Response != null)
                {
                    // Each response header is then logged as its own parameter entry, after the
                    // main exception entry.
                    for (var i = 0; i < ((WebException) e).Response.Headers.Count; i++)
                    {
                        var key = ((WebException) e).Response.Headers.GetKey(i);

                        Logger.Params(new LoggerParams(key, ((WebException) e).Response.Headers.GetValues(key).ToString()));
                    }
                }
            }
            //-- selhani zpracovani na serveru
            else if (e is GeneralFailure)
            {
                // A GeneralFailure adds its State to the entry; every other exception type gets
                // only message and code.
                Logger.Exception(e, methodBase, false, new LoggerParams("message", errorMessage), new LoggerParams("errorCode", errorCode.ToString()), new LoggerParams("state", ((GeneralFailure)e).State.ToString()));
            }
            else
            {
                Logger.Exception(e, methodBase, false, new LoggerParams("message", errorMessage), new LoggerParams("errorCode", errorCode.ToString()));
            }

        }

        // **********************************************************************
        // SHOW
        // **********************************************************************
        /// <summary>
        /// Zobrazí i zaloguje exception
        /// </summary>
        public static void ShowException(Exception ex, CsszErrors errorCode = 0, string detailMessage = null,
            StackTrace sourceStack = null, string[] trackLines = null, object dlgOwner = null)
        {
            // Converts the enum and passes a null methodBase, so the log falls back to
            // ShowException's own MethodBase.
            ShowException(ex, (int) errorCode, detailMessage, sourceStack, trackLines, dlgOwner, null);
        }

        public static void ShowException(Exception ex, int errorCode = 0, string detailMessage = null,
            StackTrace sourceStack = null, string[] trackLines = null, object dlgOwner = null,
            MethodBase methodBase = null)
        {

            try
            {
                // With Globals.ShowErrorRequested false nothing is shown or logged in this block;
                // the exception is still wrapped and thrown below.
                if (Globals.ShowErrorRequested)
                {
                    // Only an empty string suppresses the dialog; a null detailMessage still
                    // passes this check.
                    if (detailMessage != "")
                    {
                        // The owner is used only when it is a boxed IntPtr window handle, which
                        // Control.FromHandle maps to a WinForms control; any other owner type
                        // gives an ownerless dialog.
                        if (dlgOwner != null && dlgOwner is IntPtr)
                        {
                            var ownerHandle = (IntPtr) dlgOwner;
                            InformationMessageBox.ShowModal(Control.FromHandle(ownerHandle),
                                detailMessage, "VALVIVEX eNeschopenka");
                        }
                        else
                        {
                            InformationMessageBox.ShowModal(null, detailMessage, "VALVIVEX eNeschopenka");
                        }
                    }

                    // loguju s volajícim informacemi
                    Logger.Exception(ex, methodBase ?? MethodBase.GetCurrentMethod(), false,
                        new LoggerParams("message", detailMessage), new LoggerParams("errorCode", errorCode.ToString()));
                }

                // Throwing is unconditional. The arguments (int, string, Exception) select the
                // innerException constructor, whose own logging adds another entry, and the catch
                // below logs once more, so one call can produce up to three entries.
                throw new CsszException(errorCode, detailMessage, ex);

            }
            catch (Exception e)
            {
                Logger.Exception(e, MethodBase.GetCurrentMethod(), false,
                    new LoggerParams("message", detailMessage),
                    new LoggerParams("errorCode", errorCode.ToString()));

                // A bare throw rethrows the caught exception with its stack trace intact, so
                // callers receive the CsszException built above.
                throw;
            }
        }
        

        /// <summary>
        /// Zobrazí a zaloguje chybu, je volán z vnějšího interface
        /// Aby z interface nebyly nikdy vyvolaný neošetřené výjimky
        /// </summary>
        public static CsszException FailException(Exception ex, CsszErrors errorCode = 0, string detailMessage = null,
            StackTrace sourceStack = null, string[] trackLines = null, object dlgOwner = null)
        {
            // Converts the enum and passes a null methodBase, so logging falls back to
            // FailException's own MethodBase.
            return FailException(ex, (int) errorCode, detailMessage, sourceStack, trackLines, dlgOwner, null);
        }

        public static CsszException FailException(Exception ex, int errorCode = 0, string detailMessage = null,
            StackTrace sourceStack = null, string[] trackLines = null, object dlgOwner = null, MethodBase methodBase = null)
        {

            try
            {
                // Logging happens first and regardless of ShowErrorRequested; the third argument
                // is true unless detailMessage is an empty string.
                Logger.Exception(ex, methodBase ?? MethodBase.GetCurrentMethod(), detailMessage != "", new LoggerParams("message", detailMessage), new LoggerParams("errorCode", errorCode.ToString()));

                if (Globals.ShowErrorRequested && detailMessage != "")
                {
                    // The user-facing report goes through ValvivexContainer.FailException with a
                    // fresh stack trace, and ex.Message is used when detailMessage is null.
                    ValvivexContainer.FailException(ex,
                        (detailMessage != null) ? detailMessage : ex.Message, new StackTrace(false), null);
                }

                // The wrapped exception is thrown rather than returned, so control never reaches a
                // return and callers must catch it.
                throw new CsszException(errorCode, detailMessage, ex);

            }
            catch (Exception e)
            {
                Logger.Exception(e, MethodBase.GetCurrentMethod(), false,
                    new LoggerParams("message", detailMessage),
                    new LoggerParams("errorCode", errorCode.ToString()));

                throw;
            }
        }
        // **********************************************************************
        // EXPORT
        // **********************************************************************
        public void ToXml(string elementName, XmlWriter w)
        {
            // Writes a diagnostic element with a type attribute. Its children are the code, the
            // message, the full ToString text and the stack trace, e.g. errorCode 10304 with its
            // table text.
            w.WriteStartElement(elementName);

            w.WriteAttributeString("type", "CsszException");

            w.WriteElementString("errorCode", errorCode.ToString());
            w.WriteElementString("errorMessage", errorMessage);
            w.WriteElementString("exception", ToString());
            w.WriteElementString("stackTrace", StackTrace.ToString());

            w.WriteEndElement();
        }
        public string ToXml(string elementName)
        {
            var stream = new System.IO.MemoryStream();
            var xmlSettings = new XmlWriterSettings();
            // Without a declaration and with Fragment conformance, the result can be embedded
            // inside another XML document.
            xmlSettings.OmitXmlDeclaration = true;
            xmlSettings.ConformanceLevel = ConformanceLevel.Fragment;
            // CloseOutput false keeps the MemoryStream open after the writer is disposed, so it
            // can be read back below.
            xmlSettings.CloseOutput = false;
            using (var w = XmlWriter.Create(stream, xmlSettings))
            {
                ToXml(elementName, w);
                w.Flush();
            }

            // Rewinds after writing; otherwise ReadToEnd would start at the end and return an
            // empty string.
            stream.Position = 0;
            var sr = new System.IO.StreamReader(stream);
            return sr.ReadToEnd();
        }

        public void ToXml(XmlWriter w)
        {
            // Produces the reply shape Result/VALVIVEX with IdProtokolu fixed at 0 and a
            // Cssz/Exception block nested inside VALVIVEX; the four WriteEndElement calls close
            // Exception, Cssz, VALVIVEX and Result in that order.
            w.WriteStartElement("Result");

            w.WriteStartElement("VALVIVEX");
            w.WriteElementString("IdProtokolu", "0");
            // Reports the current global offline flag as 1 or 0, independent of this exception.
            w.WriteElementString("OfflineMod", Globals.CsszOffline ? "1" : "0");
            w.WriteElementString("ErrorCode", errorCode.ToString());

            w.WriteStartElement("Cssz");
            w.WriteStartElement("Exception");

            w.WriteElementString("State", "Failure");
            // Message is the base Exception message. It holds the table or caller text only for
            // constructors that pass it to base; the others leave the framework's default text.
            w.WriteElementString("Message", Message);

            w.WriteEndElement();
            w.WriteEndElement();

            w.WriteEndElement();

            w.WriteEndElement();
        }
        // **********************************************************************
        // ERROR CODE - DESCIPTION
        // **********************************************************************
        /// <summary>
        /// Pokusí se vrátit text odpovídající číselnému chybovému kódu
        /// </summary>
        public static string CodeToDescription(int errorCode, bool useDefault = true)
        {
            // Starts empty so that an unknown code with useDefault false returns an empty string.
            var result = "";

            switch (errorCode)
            {
                // Codes are matched exactly; the cases are not ordered numerically, so a new code
                // needs a search of the whole switch to avoid a duplicate label.
                case 500:
                    result = "Aplikační chyba ČSSZ Serveru (Chyba 500).";
                    break;


                case 10300:
                    result = "Nespecifikovaná chyba";
                    break;

                case 10301:
                    result = "Neinicializované použití třídy.";
                    break;

                case 10302:
                    result = "Modul eNeschopenka není na VALVIVEX serveru nainstalován.";
                    break;
                case 10303:
                    result = "Není nastavena konfigurace VALVIVEX Serveru";
                    break;
                case 10304:
                    result = "Nespecifikovaná chyba při komunikaci s VALVIVEX Serverem.";
                    break;
                case 10305:
                    result = "VALVIVEX Server nevrátil odpověď v očekávaném tvaru.";
                    break;
                case 10306:
                    result = "Na VALVIVEX Serveru není aktuální verze modulu eNeschopenka.";
                    break;
                case 10320:
                    result = "Nový stav protokolu se nepodařilo uložit do knihy podání.";
                    break;
                case 10351:
                    result = "Chyba Http komunikace se serverem ČSSZ.";
                    break;
                case 10352:
                    result = "Chyba komunikace se serverem ČSSZ.";
                    break;
                case 11001:
                    result = "Chyba při vytváření obsahu požadavku pro server ČSSZ.";
                    break;
                case 11002:
                    result = "Neočekávaný identifikátor funkce.";
                    break;
                case 11003:
                    result = "Chybný nebo neexistující element v parametru userXml";
                    break;
                case 11004:
                    result = "Chyba při čtení XmlDocumentu.";
                    break;
                case 11005:
                    result = "Index řádku je mimo rozsah.";
                    break;
                case 11006:
                    result = "Chyba při inicializaci knihovny valvivex.eneschopenka.dll (initializeDoc).";
                    break;
                case 11007:
                    result = "Chyba při incializaci knihovny valvivex.eneschopenka.dll (přihlášený uživatel).";
                    break;
                case 11008:
                    result = "Uživatel ukončil předčasně komunikaci se serverem.";
                    break;
                case 11009:
                    result = "Nastala chyba při vypínání offline módu.";
                    break;
                case 11010:
                    result = "Tisk náhradního protokolu se nezdařil.";
                    break;
                case 10011:
                    result = "Nebyl nalezen podpisový certifikát uživatele.";
                    break;
                case 10012:
                    result = "Nebyl nalezen žádný záznam odpovídající požadavkům (Ičpe, Evidenční číslo, Pacient apod.)";
                    break;
                case 10013:
                    result = "Nepodařilo se načíst knihu podání.";
                    break;
                case 10014:
                    result = "Chyba ověření certifikátu.";
                    break;

                case 12001:
                    result = "Podání nebylo založeno do kniny protokolů.";
                    break;
                case 14001:
                    result = "Vzdálený název nelze rozpoznat";
                    break;
                case 14002:
                    result = "WebExceptionStatus ConnectFailure.";
                    break;
                case 14003:
                    result = "WebExceptionStatus ReceiveFailure.";
                    break;
                case 14004:
                    result = "WebExceptionStatus SendFailure.";
                    break;
                case 14005:
                    result = "WebExceptionStatus PipelineFailure.";
                    break;
                case 14006:
                    result = "WebExceptionStatus RequestCanceled.";
                    break;
                case 14007:
                    result = "WebExceptionStatus ProtocolError.";
                    break;
                case 14008:
                    result = "Spojení se serverem bylo ze strany serveru ukončeno.";
                    break;

                case 14009:
                    result = "WebExceptionStatus TrustFailure.";
                    break;
                case 14010:
                    result = "Nelze vytvořit zabezpečené spojení se serverem SSL/TSL.";
                    break;
                case 14011:
                    result = "WebExceptionStatus ServerProtocolViolation.";
                    break;

                case 14012:
                    result = "Chyba při odesílání požadavku KeepAlive.";
                    break;
                case 14013:
                    result = "WebExceptionStatus Pending.";
                    break;
                case 14014:
                    result = "Server neodpověděl v požadovaném času.";
                    break;
                case 14015:
                    result = "WebExceptionStatus ProxyNameResolutionFailure.";
                    break;
                case 14016:
                    result = "Neznámá chyba Http komunikace.";
                    break;
                case 14017:
                    result = "WebExceptionStatus MessageLengthLimitExceeded.";
                    break;
                case 14018:
                    result = "WebExceptionStatus CacheEntryNotFound.";
                    break;
                case 14019:
                    result = "WebExceptionStatus RequestProhibitedByCachePolicy.";
                    break;
                case 14020:
                    result = "WebExceptionStatus RequestProhibitedByProxy.";
                    break;
                case 10015:
                    result = "Argument nemůže být null.";
                    break;
                case 10016:
                    result = "Chyba při exportu nových podání pro odeslání bridgem.";
                    break;
                case 12002:
                    result = "Nebyl vybrán žádný soubor pro načtení.";
                    break;

                case 12003:
                    result = "Nebyl vybrán žádný soubor pro uložení.";
                    break;

                case 10017:
                    result = "Nepodařilo se načíst Json soubor.";
                    break;

                case 10018:
                    result = "Nepodařilo se uložit soubor.";
                    break;
                case 10019:
                    result = "Nepodařilo se sestavit odpověď ve formátu Xml pro ambulatní sw.";
                    break;
                case 10020:
                    result = "Nepodařilo se získat Ičpe.";
                    break;
                case 10021:
                    result = "Odpověd pro klienta je prázdná.";
                    break;
                case 10022:
                    result = "Nepodařilo se načíst obsah XML.";
                    break;
                case 10023:
                    result = "Chyba při práci se soubory.";
                    break;
                case 10353:
                    result = "Neplatné IČPE.";
                    break;
                case 10028:
                    result = "Uživatel přerušil vykonávanou činnost.";
                    break;
                case 14022:
                    result = "Hodnota je mimo zadanou mez.";
                    break;

                default:
                    // Unknown codes get the generic text only when useDefault is true; every
                    // constructor passes false.
                    if(useDefault)
                    {
                        result = "Neznamé číslo chyby.";
                    }
                    break;
            }

            return result;
        }
        // **********************************************************************
        // DISPOSE
        // **********************************************************************
        public void Dispose()
        {
            // Dispose only suppresses finalization, so a using block around the exception releases
            // nothing else.
            GC.SuppressFinalize(this);
        }
    }
}
