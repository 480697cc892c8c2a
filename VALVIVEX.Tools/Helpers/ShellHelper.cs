using System.Diagnostics;
using System.IO;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Otevreni souboru nebo adresy programem, ktery k nim system prirazuje.
	/// </summary>
	public static class ShellHelper
	{
		public static void OpenDocumentWithAssociatedProgram(string filePath)
		{
			Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
		}

		/// <summary>
		/// Obsah se nejdriv ulozi do docasneho souboru se jmenem dokumentu.
		/// </summary>
		public static void OpenDocumentWithAssociatedProgram(string fileName, string mimeType, byte[] content)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string filePath = Path.Combine(dir, Path.GetFileName(fileName));
			File.WriteAllBytes(filePath, content);
			OpenDocumentWithAssociatedProgram(filePath);
		}

		public static void OpenUrl(string url)
		{
			OpenDocumentWithAssociatedProgram(url);
		}
	}
}
