/*
 * A COM-visible interface that extends ITokenClient and declares the etransaction operations
 * callable through COM. Most operations take a window handle as int, an integration code and prac
 * and zam strings, write their output to a COM IStream and return a string. Several lookups come
 * in pairs: one writes to a stream, and an Async variant without the stream returns object. Some
 * parameters have default values, so the caller may omit output or json.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.lib.Token;

namespace valvivex.etransaction
{
	/// <summary>
	/// COM rozhraní modulu "etransaction" (ComStarter má ClassInterfaceType.None, AIS ho volá jen přes rozhraní).
	/// </summary>
	[ComVisible(true)]
	public interface IComStarter : ITokenClient
	{
		string CorporateAccountSapId { get; set; }

		string G2ExtendedInfo { get; set; }

		/// <summary>
		/// One of many operations that take the same leading context arguments (hwnd, integracion,
		/// prac, zam), followed by operation-specific identifiers.
		/// </summary>
		string AssignPatient(int hwnd, string integracion, string prac, string zam, string pac, string patientId, IStream output);

		string ChangePrac(string prac);

		string CommitCommand(int hwnd, string id);

		string DeleteErecept(int hwnd, string integracion, string prac, string zam, string pac, string ereceptId, IStream output);

		string DetailCase(int hwnd, string integracion, string prac, string zam, string caseId, IStream output);

		/// <summary>
		/// Declared on the interface, so COM callers can release the object's resources through it.
		/// </summary>
		void Dispose();

		string DownloadFile(string url, string file);

		/// <summary>
		/// Here output and json are optional, so the call can be made without a stream.
		/// </summary>
		string EnrollPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output = null, string json = null);

		string EnrollUserAndWorkspace(int hwnd, string integracion, string prac, string zam, IStream output = null, string json = null);

		string FinishCase(int hwnd, string integracion, string prac, string zam, string caseId, IStream output);

		object GetCommandObs();

		string GetCommands(string integracion, string prac, string zam, string pac, IStream output);

		string GetDoctor(int hwnd, string integracion, string prac, string zam, IStream output, string json = null);

		/// <summary>
		/// The Async counterpart of GetDoctor takes no IStream and returns an object instead of a
		/// string.
		/// </summary>
		object GetDoctorAsync(int hwnd, string integracion, string prac, string zam, string json = null);

		string GetPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output, string json = null);

		object GetPatientAsync(int hwnd, string integracion, string prac, string zam, string pac, string json = null);

		string GetPatientMap(int hwnd, string integracion, string prac, string zam, IStream output, string pacsText);

		object GetPatientMapAsync(int hwnd, string integracion, string prac, string zam, string pacsText);

		string GetPatientRmap(int hwnd, string integracion, string prac, string zam, IStream output, string patientIdsText);

		object GetPatientRmapAsync(int hwnd, string integracion, string prac, string zam, string patientIdsText);

		void Init(string initialize);

		string IntegraceInit(string integrationSystem);

		string InviteUser(int hwnd, string integracion, string prac, string zam, string izam, IStream output = null);

		void Login(string userId);

		string OpenKalendar(int hwnd, string integracion, string prac, string zam, string PAC, string datetime, string calenId, string AppoinId, string activity);

		string PeekCommandLastResult(int hwnd, IStream output);

		/// <summary>
		/// Takes a key and writes to a stream; it is declared next to PeekCommandLastResult, which
		/// takes only a stream.
		/// </summary>
		string PopAsyncResult(int hwnd, string key, IStream output);

		string SelectAttachments(int hwnd, string integracion, string prac, string zam, string caseId, IStream output);

		void SetAlcatrazService(object alcatrazService);

		string SyncDiffPatient(int hwnd, string integracion, string prac, string zam, string pac, IStream output = null, string json = null);

		string UploadFile(int hwnd, string integracion, string prac, string zam, string pac, string uploadFilePath, IStream output);

		void ViewDocument(string file);
	}
}
