using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using System.Xml;
using valvivex.eneschopenka.etransaction;
using valvivex.eneschopenka.etransaction.gui;
using valvivex.eneschopenka.etransaction.Wrapper;
using valvivex.etransaction.MEDEVIO;
using valvivex.etransaction.support;
using valvivex.etransaction.Tools;
using valvivex.lib;
using valvivex.lib.Token;
using Newtonsoft.Json.Linq;

namespace valvivex.etransaction
{
	///
	/// Nabízí rozhraní mezi COM volaným ze skriptu a jádrem modulu
	/// 
	[ComVisible(true)]
	[Guid("dbaf9780-1e9d-4079-b080-a53f68f607cd")]
	[ClassInterface(ClassInterfaceType.None)] // nutná konfigurace, aby bylo možné exponovat jen interface methody
	public class ComStarter : ITokenClient, IComStarter
	{
		/// <summary>
		/// SAP id účtu, předává se do jádra modulu
		/// </summary>
		public string CorporateAccountSapId
		{
			get
			{
				return this.core.CorporateAccountSapId;
			}
			set
			{
				this.core.CorporateAccountSapId = value;
			}
		}

		/// <summary>
		/// Rozšířené informace G2, předávají se do jádra modulu
		/// </summary>
		public string G2ExtendedInfo
		{
			get
			{
				return core.G2ExtendedInfo;
			}
			set
			{
				core.G2ExtendedInfo = value;
			}
		}

		///
		/// Přiřadí pacientovi identifikátor v integraci
		///
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="pac">XML dokument s kódem pac</param>
		/// <param name="patientId">interní id pacienta</param>
		/// <param name="output">output object (IStream)</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string AssignPatient(int hwnd, string integracion, string prac, string zam, string pac, string patientId, IStream output)
		{
			// Trace names say AssignPatientAsync although the method is synchronous; searches in
			// logs must use that name.
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+AssignPatientAsync|{DateTime.Now:o}");
			string json;
			try
			{
				// No CheckResult here, unlike DeleteErecept or DetailCase; the wrap is converted
				// as returned.
				var wrap = this.integrationService.AssignPatient(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: pac, id: patientId);
				json = Helper.JsonToMsxml(wrap.ToString(), "AssignPatient", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "AssignPatientAsync", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-AssignPatientAsync|{DateTime.Now:o}|{json}");
			return json;
		}

		/// <summary>
		/// Metoda slouží k přenastavení pracoviště, aniž by se integrace musela startovat znovu
		/// </summary>
		/// <param name="prac">prac</param>
		/// <returns>prázdný řetězec</returns>
		public string ChangePrac(string prac)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+ChangePrac|{DateTime.Now:o}|{prac}");
			string json = String.Empty;
			// Only the core's prac changes; the cached service and any running local server keep
			// working with the same core.
			this.core.Prac = prac;
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-ChangePrac|{DateTime.Now:o}|{prac}");
			return json;
		}

		/// <summary>
		/// Potvrdí zpracování příkazu lokálního serveru
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="id">id příkazu</param>
		/// <returns>prázdný řetězec, nebo error, když server neběží</returns>
		[ComVisible(true)]
		public string CommitCommand(int hwnd, string id)
		{
			// "error" is kept when no local server is running; an empty string means the commit
			// was passed on.
			string json = "error";
			try
			{
				if (medevioHttpServer != null)
				{
					medevioHttpServer.CommitCommand(id);
					json = "";
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "CommitCommand", new StackTrace(true), null, null);
				throw;
			}
			return json;
		}

		///
		/// Smaže eRecept
		///
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="pac">XML dokument s kódem pac</param>
		/// <param name="ereceptId">identifikator erecept</param>
		/// <param name="output">výstupní obálka (nativní typ ole)</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string DeleteErecept(int hwnd, string integracion, string prac, string zam, string pac, string ereceptId, IStream output)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+DeleteErecept|{DateTime.Now:o}");
			string json;
			try
			{
				var wrap = this.integrationService.DeleteErecept(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: pac, ereceptId: ereceptId);
				// CheckResult runs before conversion, so a failed operation never reaches output.
				// AssignPatient and the Get methods skip this check and convert whatever comes
				// back.
				wrap.CheckResult(hwnd);
				json = Helper.JsonToMsxml(wrap.ToString(), "DeleteErecept", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "DeleteErecept", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-DeleteErecept|{DateTime.Now:o}|{json}");
			return json;
		}

		///
		/// Vrátí detail případu
		///
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="caseId">id případu</param>
		/// <param name="output">výstupní obálka (nativní typ ole)</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string DetailCase(int hwnd, string integracion, string prac, string zam, string caseId, IStream output)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+DetailCase|{DateTime.Now:o}");
			string json;
			try
			{
				var wrap = this.integrationService.DetailCase(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, caseId: caseId);
				wrap.CheckResult(hwnd);
				json = Helper.JsonToMsxml(wrap.ToString(), "DetailCase", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "DetailCase", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-DetailCase|{DateTime.Now:o}|{json}");
			return json;
		}

		/// <summary>
		/// Ukončí lokální server, pokud běží
		/// </summary>
		[ComVisible(true)]
		public void Dispose()
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+Dispose|{DateTime.Now:s}");

			// The reference is cleared after Dispose, so a later IntegraceInit can start a new
			// server and the command methods report "error" meanwhile.
			if (medevioHttpServer != null)
			{
				medevioHttpServer.Dispose();
				medevioHttpServer = null;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-Dispose|{DateTime.Now:s}");
		}

		/// <summary>
		/// Stáhne soubor
		/// </summary>
		/// <param name="url">URL souboru</param>
		/// <param name="file">Cílový adresář nebo název souboru. Nebo prázdné, v tom případě se použije dočasný soubor</param>
		/// <returns>název souboru, kam byl uložen</returns>
		public string DownloadFile(string url, string file)
		{
			Trace.WriteLine(string.Format("[{0}]|{1}|+DownloadFile", ssIntf.DisplayName, DateTime.Now.ToString("o")));

			string ret = "";
			try
			{
				string tempFile;
				// Empty or whitespace file gives a random .pdf in the temp folder; an existing
				// directory gives a random .tmp inside it; anything else is used as the exact
				// target path and overwritten.
				if (string.IsNullOrWhiteSpace(file))
				{
					tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").ToLowerInvariant() + ".pdf");
				}
				else
				{
					if (Directory.Exists(file))
					{
						tempFile = Path.Combine(file, Guid.NewGuid().ToString("N").ToLowerInvariant() + ".tmp");
					}
					else
					{
						tempFile = file;
					}
				}
				using (var downloader = new WebClient())
				{
					downloader.DownloadFile(url, tempFile);
					// Reads the server's suggested name from Content-Disposition, only in the
					// quoted form attachment; filename="..."; a missing header is treated as an
					// empty string so the match just fails.
					var m = Regex.Match(downloader.ResponseHeaders["Content-Disposition"] ?? string.Empty, "attachment; filename=\\\"(?<FN>.*)\\\"");
					// GetFileName drops any directory part of the suggested name, so the copy
					// stays inside the target directory.
					string realFilename = m.Success ? Path.GetFileName(m.Groups["FN"].Value) : string.Empty;
					// The suggested name is used only when file is a directory and the name is not
					// made only of spaces and dots; otherwise the .tmp or .pdf path is returned as
					// is.
					if (Directory.Exists(file) && m.Success && realFilename.Trim(' ', '.').Length > 0)
					{
						ret = Path.Combine(file, realFilename);
						// Copy with overwrite, then delete, so an existing file of the same name
						// is replaced and the temp file does not stay behind.
						File.Copy(tempFile, ret, true);
						File.Delete(tempFile);
					}
					else
					{
						ret = tempFile;
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("[{0}]|{1}|-DownloadFile.EX|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex.ToString()));
				ValvivexContainer.FailException(ex, "DownloadFile", new StackTrace(true), null, null);
				throw;
			}
			// The closing trace says ViewDocument although this is DownloadFile.
			Trace.WriteLine(string.Format("[{0}]|{1}|-ViewDocument", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			return ret;
		}

		/// <summary>
		/// Metoda, která slouží k zahájení procesu onboardingu pacienta.
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="pac">XML dokument s kódem pac</param>
		/// <param name="output">output object (IStream)</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>stav převodu výsledku do output</returns>
		[ComVisible(true)]
		public string EnrollPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output = null, string json = null)
		{
			// Unlike the plain query methods, the dialog methods catch and report the exception
			// without rethrowing, so the caller gets an empty string instead of a COM error.
			string result = "";
			try
			{
				// An empty or null json means no integrator request; the parsed object is passed
				// as null.
				JObject request = null;
				if (!string.IsNullOrEmpty(json))
				{
					request = JObject.Parse(json);
				}
				// The model is disposed after the modal dialog closes and after its Doc has been
				// read.
				using (var srv = new EnrollPatientWindowModel(this.integrationService, hwnd, integracion, prac, zam, pac, request, this.core?.AisType))
				{
					var window = new EnrollPatientWindow { DataContext = srv };
					// Needed so a WPF window opened from a Win32/COM host receives keyboard input
					// correctly.
					ElementHost.EnableModelessKeyboardInterop(window);
					window.ShowDialog();
					// Doc is null when the dialog produced nothing; the null is passed on to
					// JsonToMsxml. The root name "enrollpatient" is shared by
					// EnrollUserAndWorkspace and InviteUser too.
					result = Helper.JsonToMsxml(srv.Doc?.ToString(), "enrollpatient", output).ToString();
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "EnrollPatient", new StackTrace(true), null, null);
			}
			return result;
		}

		/// <summary>
		/// Zaregistruje uživatele a pracoviště
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="output">output object (IStream)</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>stav převodu výsledku do output</returns>
		[ComVisible(true)]
		public string EnrollUserAndWorkspace(int hwnd, string integracion, string prac, string zam, IStream output = null, string json = null)
		{
			string result = "";
			try
			{
				JObject request = null;
				if (!string.IsNullOrEmpty(json))
				{
					request = JObject.Parse(json);
				}
				using (var srv = new EnrollUserAndWorkspaceWindowModel(this.integrationService, hwnd, integracion, prac, zam, request, this.core?.AisType))
				{
					var window = new EnrollUserAndWorkspaceWindow { DataContext = srv };
					ElementHost.EnableModelessKeyboardInterop(window);
					window.ShowDialog();
					// Uses the same "enrollpatient" root name as EnrollPatient, so callers read
					// both results the same way.
					result = Helper.JsonToMsxml(srv.Doc?.ToString(), "enrollpatient", output).ToString();
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "EnrollUserAndWorkspace", new StackTrace(true), null, null);
			}
			return result;
		}

		/// <summary>
		/// Ukončí případ
		/// </summary>
		/// <param name="hwnd">hwnd</param>
		/// <param name="integracion">integracion</param>
		/// <param name="prac">prac</param>
		/// <param name="zam">zam</param>
		/// <param name="caseId">caseId</param>
		/// <param name="output">output</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string FinishCase(int hwnd, string integracion, string prac, string zam, string caseId, IStream output)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+FinishCase|{DateTime.Now:o}");
			string json;
			try
			{
				var wrap = this.integrationService.FinishCase(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, caseId: caseId);
				wrap.CheckResult(hwnd);
				json = Helper.JsonToMsxml(wrap.ToString(), "FinishCase", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "FinishCase", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-FinishCase|{DateTime.Now:o}|{json}");
			return json;
		}

		/// <summary>
		/// Vrací observable příkazů lokálního serveru
		/// </summary>
		/// <returns>obálka observable, nebo null, když server neběží</returns>
		[ComVisible(true)]
		public object GetCommandObs()
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetCommandObs|{DateTime.Now:o}");
			object ret;
			try
			{
				if (medevioHttpServer != null)
				{
					ret = new ComObservableStringWrap(medevioHttpServer.GetCommandObs(), "GetCommandObs");
				}
				else
				{
					ret = null;
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetCommandObs", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetCommandObs|{DateTime.Now:o}");
			return ret;
		}

		/// <summary>
		/// Vrací příkazy lokálního serveru do výstupního XML
		/// </summary>
		/// <param name="integracion">integracion</param>
		/// <param name="prac">prac</param>
		/// <param name="zam">zam</param>
		/// <param name="pac">pac</param>
		/// <param name="output">output</param>
		/// <returns>prázdný řetězec při úspěchu, jinak chyba</returns>
		[ComVisible(true)]
		public string GetCommands(string integracion, string prac, string zam, string pac, IStream output)
		{
			// Stays "error" when no server runs; when output is null the commands are still
			// fetched but the result remains "error".
			string result = "error";
			try
			{
				if (medevioHttpServer != null)
				{
					// The XML document is serialised to bytes and handed to the COM output
					// object's late-bound "load", because output is only known as an IStream here.
					XmlDocument x = medevioHttpServer.GetCommands();
					if (output != null)
					{
						Type outputType;
						using(MemoryStream ms = new MemoryStream())
						{
							x.Save(ms);
							byte[] data = ms.ToArray();
							// "load" returns a boolean; false becomes "error_load_xml", true
							// becomes an empty string.
							result = Convert.ToBoolean(output.GetType().InvokeMember(
								"load"
								, BindingFlags.InvokeMethod
								, null
								, output
								, new object[] { data})) ? "" : "error_load_xml";
						}
						outputType = output.GetType();
						if (ssDumpIntf.Enabled)
						{
							try
							{
								// Writes a debug copy only when the dump switch is on; a failed
								// save is just traced and never fails the call.
								outputType.InvokeMember("save"
									, BindingFlags.InvokeMethod
									, null
									, output
									, new object[] { @"C:\a\meddi\getcommand.xml" });
							}
							catch (Exception __ex)
							{
								Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|msxml.save.exception|{__ex.ToString()}");
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetCommands", new StackTrace(true), null, null);
				throw;
			}
			return result;
		}

		/// <summary>
		/// Načte údaje o lékaři
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="output">výstupní XML</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string GetDoctor(int hwnd, string integracion, string prac, string zam, IStream output, string json = null)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetDoctor|{DateTime.Now:o}");
			string xml;
			try
			{
				JObject jObject = null;
				// Whitespace-only json counts as no request here, while GetPatient only skips null
				// or empty.
				if (!string.IsNullOrWhiteSpace(json))
				{
					jObject = JObject.Parse(json);
				}
				var wrap = this.integrationService.GetDoctor(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, userJson: jObject);
				xml = Helper.JsonToMsxml(wrap.ToString(), "getdoctor", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetDoctor", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetDoctor|{DateTime.Now:o}|{xml}");
			return xml;
		}

		/// <summary>
		/// Asynchronně načte údaje o lékaři
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>obálka observable s výsledkem</returns>
		public object GetDoctorAsync(int hwnd, string integracion, string prac, string zam, string json = null)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetDoctorAsync|{DateTime.Now:o}");
			ComObservableStringWrap retval;
			try
			{
				JObject jObject = null;
				if (!string.IsNullOrWhiteSpace(json))
				{
					jObject = JObject.Parse(json);
				}
				// ObserveOn the dispatcher of the calling thread, so results arrive back on the
				// COM caller's thread; the call must be made from a thread that runs a dispatcher
				// loop, otherwise nothing is delivered.
				retval = new ComObservableStringWrap(
					this.integrationService.GetDoctorAsync(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, userJson: jObject)
						.ObserveOn(Dispatcher.CurrentDispatcher),
					"GetDoctorObserver");
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetDoctorAsync", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetDoctorAsync|{DateTime.Now:o}");
			return retval;
		}

		/// <summary>
		/// Načte údaje o pacientovi
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="pac">pac</param>
		/// <param name="output">výstupní XML</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string GetPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output, string json = null)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatient|{DateTime.Now:o}");
			string xml;
			try
			{
				JObject jObject = null;
				// IsNullOrEmpty, so a json of spaces reaches JObject.Parse and fails there.
				if (!string.IsNullOrEmpty(json))
				{
					jObject = JObject.Parse(json);
				}
				var wrap = this.integrationService.GetPatient(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: pac, patientJson: jObject);
				xml = Helper.JsonToMsxml(wrap.ToString(), "getpatient", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatient", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatient|{DateTime.Now:o}|{xml}");
			return xml;
		}

		/// <summary>
		/// Asynchronně načte údaje o pacientovi
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="pac">pac</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>obálka observable s výsledkem</returns>
		public object GetPatientAsync(int hwnd, string integracion, string prac, string zam, string pac, string json = null)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatientAsync|{DateTime.Now:o}");
			ComObservableStringWrap retval;
			try
			{
				JObject jObject = null;
				if (!string.IsNullOrEmpty(json))
				{
					jObject = JObject.Parse(json);
				}
				retval = new ComObservableStringWrap(
					this.integrationService.GetPatientAsync(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: pac, patientJson: jObject)
						.ObserveOn(Dispatcher.CurrentDispatcher),
					"GetPatientObserver");
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatientAsync", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatientAsync|{DateTime.Now:o}");
			return retval;
		}

		/// <summary>
		/// Načte mapování pacientů
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="output">výstupní XML</param>
		/// <param name="pacsText">pacienti oddělení znakem |</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string GetPatientMap(int hwnd, string integracion, string prac, string zam, IStream output, string pacsText)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatientMap|{DateTime.Now:o}");
			string xml;
			try
			{
				// A null text gives an empty array; an empty string gives one empty entry, because
				// Split keeps it.
				string[] pacs;
				if (pacsText != null)
				{
					// Split by '|' with empty entries kept, so "A||B" gives three entries, the
					// middle one empty.
					pacs = pacsText.Split('|');
				}
				else
				{
					pacs = new string[0];
				}
				var wrap = this.integrationService.GetPatientMap(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pacs: pacs);
				xml = Helper.JsonToMsxml(wrap.ToString(), "getpatientmap", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatientMap", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatientMap|{DateTime.Now:o}|{xml}");
			return xml;
		}

		/// <summary>
		/// Asynchronně načte mapování pacientů
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zam</param>
		/// <param name="pacsText">pacienti oddělení znakem |</param>
		/// <returns>obálka observable s výsledkem</returns>
		public object GetPatientMapAsync(int hwnd, string integracion, string prac, string zam, string pacsText)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatientMapAsync|{DateTime.Now:o}");
			ComObservableStringWrap retval;
			try
			{
				// Same splitting as GetPatientMap: null gives none, "" gives one empty entry.
				string[] pacs;
				if (pacsText != null)
				{
					pacs = pacsText.Split('|');
				}
				else
				{
					pacs = new string[0];
				}
				retval = new ComObservableStringWrap(
					this.integrationService.GetPatientMapAsync(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pacs: pacs)
						.ObserveOn(Dispatcher.CurrentDispatcher),
					"GetPatientMapObserver");
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatientMapAsync", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatientMapAsync|{DateTime.Now:o}");
			return retval;
		}

		/// <summary>
		/// Načte zpětné mapování pacientů
		/// </summary>
		/// <param name="hwnd">hwnd</param>
		/// <param name="integracion">integracion</param>
		/// <param name="prac">prac</param>
		/// <param name="zam">zam</param>
		/// <param name="output">output</param>
		/// <param name="patientIdsText">id pacientů oddělená znakem |</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string GetPatientRmap(int hwnd, string integracion, string prac, string zam, IStream output, string patientIdsText)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatientRmap|{DateTime.Now:o}");
			string xml;
			try
			{
				// Null gives an empty array, otherwise '|' splitting that keeps empty entries, as
				// for patients.
				string[] patientIds;
				if (patientIdsText != null)
				{
					patientIds = patientIdsText.Split('|');
				}
				else
				{
					patientIds = new string[0];
				}
				var wrap = this.integrationService.GetPatientRmap(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, patientIds: patientIds);
				xml = Helper.JsonToMsxml(wrap.ToString(), "getpatientrmap", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatientRmap", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatientRmap|{DateTime.Now:o}|{xml}");
			return xml;
		}

		/// <summary>
		/// Asynchronně načte zpětné mapování pacientů
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">uživatel</param>
		/// <param name="patientIdsText">id pacientů oddělená znakem |</param>
		/// <returns>obálka observable s výsledkem</returns>
		public object GetPatientRmapAsync(int hwnd, string integracion, string prac, string zam, string patientIdsText)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+GetPatientRmapAsync|{DateTime.Now:o}");
			ComObservableStringWrap retval;
			try
			{
				string[] patientIds;
				if (patientIdsText != null)
				{
					patientIds = patientIdsText.Split('|');
				}
				else
				{
					patientIds = new string[0];
				}
				retval = new ComObservableStringWrap(
					this.integrationService.GetPatientRmapAsync(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, patientIds: patientIds)
						.ObserveOn(Dispatcher.CurrentDispatcher),
					"GetPatientRmapObserver");
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "GetPatientRmapAsync", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-GetPatientRmapAsync|{DateTime.Now:o}");
			return retval;
		}

		/// <summary>
		/// Inicializace z XML předaného jako řetězec
		/// </summary>
		/// <param name="initialize">inicializační XML</param>
		public void Init(string initialize)
		{
			Trace.WriteLine(string.Format("[{0}]|{1}|+Initialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initialize));
			try
			{
				// XmlResolver is null so external entities and DTDs in the init XML are not
				// resolved.
				var doc = new XmlDocument {XmlResolver = null};
				doc.LoadXml(initialize);
				this.core.Initialize(doc.DocumentElement);
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "Initialize", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLine(string.Format("[{0}]|{1}|-Initialize", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		///
		/// Inicializace z XML elementu
		///
		/// <param name="initializeDoc">inicializační XML element</param>
		[ComVisible(false)]
		public void Initialize(XmlElement initializeDoc)
		{
			Trace.WriteLine(string.Format("[{0}]|{1}|+Initialize|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), initializeDoc != null ? initializeDoc.OuterXml : string.Empty));
			this.core.Initialize(initializeDoc);
			Trace.WriteLine(string.Format("[{0}]|{1}|-Initialize", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		/// <summary>
		/// Spustí lokální server, je-li nastaven nebo jde-li o integraci medevio
		/// </summary>
		/// <param name="integrationSystem">název integrace</param>
		/// <returns>prázdný řetězec</returns>
		[ComVisible(true)]
		public string IntegraceInit(string integrationSystem)
		{
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+IntegraceInit|{integrationSystem}");
			// Always returns an empty string; whether a server is running is only visible through
			// the command methods returning "error".
			string xml = "";
			string medeviolocalserver = System.Configuration.ConfigurationManager.AppSettings["medeviolocalserver"];
			// Only when no server runs yet: for a setting present and not "1", or for "medevio".
			if (medevioHttpServer == null && (!string.IsNullOrEmpty(medeviolocalserver) && !"1".Equals(medeviolocalserver) || "medevio".Equals(integrationSystem, StringComparison.OrdinalIgnoreCase)))
			{
				// The server shares this instance's core and cached service, so commands it relays
				// see the same login, prac and cache.
				medevioHttpServer = new MedevioHttpServer(core, integrationService);
			}
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-IntegraceInit|{integrationSystem}");
			return xml;
		}

		/// <summary>
		/// Pozve uživatele
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec zvoucí uživatele</param>
		/// <param name="izam">OPTIONAL zaměstnanec, ke kterému je uživatel zván</param>
		/// <param name="output">výstupní obálka (nativní typ ole)</param>
		/// <returns>stav převodu výsledku do output</returns>
		[ComVisible(true)]
		public string InviteUser(int hwnd, string integracion, string prac, string zam, string izam, IStream output = null)
		{
			string result = "";
			try
			{
				using (var srv = new InviteUserWindowModel(this.integrationService, hwnd, integracion, prac, zam, izam, this.core?.AisType))
				{
					var window = new InviteUserWindow { DataContext = srv };
					ElementHost.EnableModelessKeyboardInterop(window);
					window.ShowDialog();
					// Again the "enrollpatient" root name, although the dialog invites a user.
					result = Helper.JsonToMsxml(srv.Doc?.ToString(), "enrollpatient", output).ToString();
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "InviteUser", new StackTrace(true), null, null);
			}
			return result;
		}

		/// <summary>
		/// Přihlášení do integrace
		/// </summary>
		/// <param name="userId">id uživatele</param>
		[ComVisible(true)]
		public void Login(string userId)
		{
			Trace.WriteLine(string.Format("[{0}]|{1}|+Login|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), userId));
			this.core.Login(userId);
			Trace.WriteLine(string.Format("[{0}]|{1}|-Login", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		/// <summary>
		/// Otevre modal s Kalendarem
		/// </summary>
		/// <param name="hwnd">hwnd</param>
		/// <param name="integracion">integracion</param>
		/// <param name="prac">prac</param>
		/// <param name="zam">zam</param>
		/// <param name="PAC">pac</param>
		/// <param name="datetime">datetime</param>
		/// <param name="calenId">calenId</param>
		/// <param name="AppoinId">appoinId</param>
		/// <param name="activity">activity</param>
		/// <returns>prázdný řetězec</returns>
		[ComVisible(true)]
		public string OpenKalendar(int hwnd, string integracion, string prac, string zam, string PAC, string datetime, string calenId, string AppoinId, string activity)
		{
			// Any error, including a failed result check, is reported and swallowed; the method
			// always returns an empty string.
			try
			{
				this.integrationService.OpenKalendar(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: PAC, datetime: datetime, calenId: calenId, appoinId: AppoinId, activity: activity).CheckResult(hwnd);
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "OpenKalendar", new StackTrace(true), null, null);
			}
			return "";
		}

		/// <summary>
		/// Vrátí poslední výsledek příkazu lokálního serveru do výstupního XML
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="output">výstupní XML</param>
		/// <returns>prázdný řetězec při úspěchu, jinak chyba</returns>
		[ComVisible(true)]
		public string PeekCommandLastResult(int hwnd, IStream output)
		{
			// Same contract as GetCommands: "error" without a server, and also when there is no
			// last result or no output.
			string result = "error";
			try
			{
				if (medevioHttpServer != null)
				{
					// May be null when no command has produced a result yet; output is then left
					// untouched.
					var xml = medevioHttpServer.PeekCommandLastResult();
					if (xml != null && output != null)
					{
						Type outputType;
						using (MemoryStream ms = new MemoryStream())
						{
							xml.Save(ms);
							byte[] data = ms.ToArray();
							result = Convert.ToBoolean(output.GetType().InvokeMember(
								"load"
								, BindingFlags.InvokeMethod
								, null
								, output
								, new object[] { data})) ? "" : "error_load_xml";
						}
						outputType = output.GetType();
						if (ssDumpIntf.Enabled)
						{
							try
							{
								outputType.InvokeMember("save"
									, BindingFlags.InvokeMethod
									, null
									, output
									, new object[] { @"C:\a\meddi\peekcommandlastresult.xml" });
							}
							catch (Exception __ex)
							{
								Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|msxml.save.exception|{__ex.ToString()}");
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "PeekCommandLastResult", new StackTrace(true), null, null);
				throw;
			}
			return result;
		}

		///
		/// Vyzvedne výsledek asynchronní operace a předá ho skrze výstupní parametr
		///
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="key">klíč výsledku</param>
		/// <param name="output">výstupní XML</param>
		/// <returns>stav převodu výsledku do output, nebo {} když výsledek není</returns>
		[ComVisible(true)]
		public string PopAsyncResult(int hwnd, string key, IStream output)
		{
			// Returns "{}" when no result is stored under the key, so callers can poll without an
			// exception.
			string json;
			try
			{
				// Pop means the result is removed here, so a second call with the same key gets
				// "{}".
				var retWrap = this.integrationService.PopAsyncResult(key);
				if (retWrap != null)
				{
					var result = Helper.JsonToMsxml(retWrap.ToString(), "integration", output);
					json = result.ToString();
					// output must not be null here, since GetType is called on it whenever a
					// result exists.
					var outputType = output.GetType();
					if (ssDumpIntf.Enabled)
					{
						try
						{
							outputType.InvokeMember("save"
								, BindingFlags.InvokeMethod
								, null
								, output
								, new object[] { @"C:\a\meddi\popresult.xml" });
						}
						catch (Exception __ex)
						{
							Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|msxml.save.exception|{__ex.ToString()}");
						}
					}
				}
				else
				{
					json = "{}";
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "PopResult", new StackTrace(true), null, null);
				throw;
			}
			return json;
		}

		/// <summary>
		/// Výběr příloh případu
		/// </summary>
		/// <param name="hwnd">hwnd</param>
		/// <param name="integracion">integracion</param>
		/// <param name="prac">prac</param>
		/// <param name="zam">zam</param>
		/// <param name="caseId">caseId</param>
		/// <param name="output">output</param>
		/// <returns>stav převodu výsledku do output, nebo prázdný řetězec při zrušení</returns>
		public string SelectAttachments(int hwnd, string integracion, string prac, string zam, string caseId, IStream output)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+SelectAttachments|{DateTime.Now:o}");
			string json;
			try
			{
				// Loads the case first; CheckResult stops here before any window opens if the case
				// could not be read.
				var caseWrap = this.integrationService.DetailCase(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, caseId: caseId);
				caseWrap.CheckResult(hwnd);
				var wnd = new SelectAttachmentsWindowModel(caseWrap);
				var window = new SelectAttachmentsWindow { DataContext = wnd};
				ElementHost.EnableModelessKeyboardInterop(window);
				// ShowDialog returns a nullable bool; a cancel or a null result gives an empty
				// string and leaves output untouched.
				if (window.ShowDialog() ?? false)
				{
					json = Helper.JsonToMsxml(wnd.BuildResultDoc().ToString(), "SelectAttachments", output).ToString();
				}
				else
				{
					json = "";
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "SelectAttachments", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-SelectAttachments|{DateTime.Now:o}|{json}");
			return json;
		}

		/// <summary>
		/// Dummy
		/// </summary>
		/// <param name="alcatrazService">alcatrazService</param>
		[ComVisible(true)]
		public void SetAlcatrazService(object alcatrazService)
		{
			// Accepts the object and only traces it; nothing is stored.
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+SetAlcatrazService|{alcatrazService}");
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-SetAlcatrazService");
		}

		/// <summary>
		/// Předá službu tokenů do jádra modulu
		/// </summary>
		/// <param name="tokenService">tokenService</param>
		[ComVisible(true)]
		public void SetTokenService(object tokenService)
		{
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|+SetTokenService|{tokenService}");
			// Anything that is not an ITokenService is silently ignored, and the core keeps its
			// previous token service.
			if (tokenService is ITokenService)
			{
				this.core.SetTokenService((ITokenService)tokenService);
			}
			Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|-SetTokenService");
		}

		/// <summary>
		/// Zobrazí rozdíly údajů pacienta k synchronizaci
		/// </summary>
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zaměstnanec (doktor)</param>
		/// <param name="pac">XML dokument s kódem pac</param>
		/// <param name="output">output object (IStream)</param>
		/// <param name="json">request od integrátorů</param>
		/// <returns>stav převodu výsledku do output</returns>
		[ComVisible(true)]
		public string SyncDiffPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output = null, string json = null)
		{
			// Stays empty if the dialog or conversion throws, because the error is reported but
			// not rethrown.
			string result = "";
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+SyncDiffPatient|{DateTime.Now:o}");
			try
			{
				JObject request = null;
				if (!string.IsNullOrEmpty(json))
				{
					request = JObject.Parse(json);
				}
				// The cast throws InvalidCastException if the cached service does not implement
				// this interface; the catch below only reports it and the result stays empty.
				var srv = new SyncDiffPatientWindowModel((SyncDiffPatientWindowModel.ISyncDiffIntegrationService)this.integrationService, hwnd, integracion, prac, zam, pac, request, this.core?.AisType);
				var window = new SyncDiffPatientWindow { DataContext = srv };
				ElementHost.EnableModelessKeyboardInterop(window);
				// Blocks until the user closes the window; srv.Doc is read only after that.
				window.ShowDialog();
				Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|SyncDiffPatient|{DateTime.Now:o}|{srv.Doc}");
				result = Helper.JsonToMsxml(srv.Doc?.ToString(), "syncdiffpatient", output).ToString();
				// Unlike the other dump points, this one also checks output for null.
				if (output != null && ssDumpIntf.Enabled)
				{
					try
					{
						output.GetType().InvokeMember("save"
							, BindingFlags.InvokeMethod
							, null
							, output
							, new object[] { @"C:\a\meddi\syncdiffpatient.xml" });
					}
					catch (Exception __ex)
					{
						Trace.WriteLine($"[{ssIntf.DisplayName}]|{DateTime.Now:o}|msxml.save.exception|{__ex.ToString()}");
					}
				}
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "SyncDiffPatient", new StackTrace(true), null, null);
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-SyncDiffPatient|{DateTime.Now:o}|{result}");
			return result;
		}

		///
		/// Nahraje soubor do integrace
		/// 
		/// <param name="hwnd">Nativní handle okna</param>
		/// <param name="integracion">přiřazená integrace</param>
		/// <param name="prac">pracoviště</param>
		/// <param name="zam">zamestnanec</param>
		/// <param name="pac">pacient</param>
		/// <param name="uploadFilePath">celá cesta ke souboru uploadu</param>
		/// <param name="output">output obálka</param>
		/// <returns>stav převodu výsledku do output</returns>
		public string UploadFile(int hwnd, string integracion, string prac, string zam, string pac, string uploadFilePath, IStream output)
		{
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+UploadFile|{DateTime.Now:o}");
			string json;
			try
			{
				// The whole file is read into memory and sent as Base64, about 4/3 of its size,
				// e.g. 3 MB becomes 4 MB of text.
				byte[] bytes = File.ReadAllBytes(uploadFilePath);
				// The file name is sent in lower case; the path is dropped.
				var filename = Path.GetFileName(uploadFilePath).ToLowerInvariant();
				var base64binary = Convert.ToBase64String(bytes);
				var wrap = this.integrationService.UploadFile(hwnd: hwnd, integracion: integracion, prac: prac, zam: zam, pac: pac, fileName : filename, uploadFileContent: base64binary);
				wrap.CheckResult(hwnd);
				json = Helper.JsonToMsxml(wrap.ToString(), "UploadFile", output).ToString();
			}
			catch (Exception ex)
			{
				ValvivexContainer.FailException(ex, "UploadFile", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-UploadFile|{DateTime.Now:o}|{json}");
			return json;
		}

		///
		/// Zobrazí předaný dokument.
		/// 
		/// <param name="file">cesta k souboru</param>
		[ComVisible(true)]
		public void ViewDocument(string file)
		{
			Trace.WriteLine(string.Format("[{0}]|{1}|+ViewDocument", ssIntf.DisplayName, DateTime.Now.ToString("o")));
			try
			{
				using (var form = new DocumentViewer(file))
				{
					// Modal; Close runs after the user closes the viewer, and the using block then
					// disposes the form.
					form.ShowDialog();
					form.Close();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("[{0}]|{1}|-ViewDocument.EX|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), ex.ToString()));
				ValvivexContainer.FailException(ex, "ViewDocument", new StackTrace(true), null, null);
				throw;
			}
			Trace.WriteLine(string.Format("[{0}]|{1}|-ViewDocument", ssIntf.DisplayName, DateTime.Now.ToString("o")));
		}

		/// <summary>
		/// Static, so one local server is shared by every ComStarter instance in the process;
		/// Dispose on any instance stops it for all of them.
		/// </summary>
		private static MedevioHttpServer medevioHttpServer;
		/// <summary>
		/// Off by default ("0"); when on, several methods also save the output XML to fixed files
		/// for inspection.
		/// </summary>
		private static BooleanSwitch ssDumpIntf = new BooleanSwitch($"etransaction{typeof(ComStarter).Name.ToLowerInvariant()}dump", $"Protokoluje rozhrani {typeof(ComStarter).ToString()}", "0");
		/// <summary>
		/// On by default ("1"); guards the +Method/-Method trace lines written around most calls.
		/// </summary>
		private static BooleanSwitch ssIntf = new BooleanSwitch($"etransaction{typeof(ComStarter).Name.ToLowerInvariant()}", $"Protokoluje rozhrani {typeof(ComStarter).ToString()}", "1");

		private ModulCore core;

		private IntegrationServiceCached integrationService;

		/// <summary>
		/// Creates the core, then a non-cached service on it, then wraps that in the cached
		/// service; every COM method goes through the cached wrapper, so the order matters because
		/// the service needs the core and the wrapper needs the service.
		/// </summary>
		public ComStarter()
		{
			ValvivexContainer container = new ValvivexContainer();
			this.core = new ModulCore(Assembly.GetExecutingAssembly().GetName().Version.ToString());
			var integrationService = new IntegrationService(container, this.core);
			this.integrationService = new IntegrationServiceCached(integrationService);
		}
	}
}
