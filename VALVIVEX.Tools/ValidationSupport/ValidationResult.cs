/*
 * Collects validation errors and warnings in two separate lists, in the order they are added, and
 * writes them out as XML. The COM stream save encodes that XML as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using VALVIVEX.Tools.Helpers;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace VALVIVEX.Tools.ValidationSupport
{
	/// <summary>
	/// Chyby a varovani kontroly; jako XML &lt;ValidationResult&gt; s prvky Error a Warning.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class ValidationResult : IValidationResult
	{
		/// <summary>
		/// Null entries are refused by AddError and AddWarning, so ToXml can read each entry
		/// without a null check.
		/// </summary>
		private readonly List<IValidationResultInfo> _errors = new List<IValidationResultInfo>();
		private readonly List<IValidationResultInfo> _warnings = new List<IValidationResultInfo>();

		public int ErrorCount { get { return _errors.Count; } }

		public int WarningCount { get { return _warnings.Count; } }

		public IValidationResultInfo GetError(int index)
		{
			return _errors[index];
		}

		public IValidationResultInfo GetWarning(int index)
		{
			return _warnings[index];
		}

		public void AddError(IValidationResultInfo error)
		{
			if (error == null)
				throw new ArgumentNullException("error");
			_errors.Add(error);
		}

		public void AddWarning(IValidationResultInfo warning)
		{
			if (warning == null)
				throw new ArgumentNullException("warning");
			_warnings.Add(warning);
		}

		/// <summary>
		/// Errors come first, then warnings; XElement.ToString gives indented XML with no XML
		/// declaration.
		/// </summary>
		public string ToXml()
		{
			var root = new XElement("ValidationResult");
			foreach (IValidationResultInfo e in _errors)
				root.Add(ToElement("Error", e));
			foreach (IValidationResultInfo w in _warnings)
				root.Add(ToElement("Warning", w));
			return root.ToString();
		}

		private static XElement ToElement(string name, IValidationResultInfo info)
		{
			// A null PropertyName, Code or Message becomes an empty string, so every element
			// always has both attributes.
			return new XElement(name, new XAttribute("PropertyName", info.PropertyName ?? string.Empty),
				new XAttribute("Code", info.Code ?? string.Empty), info.Message ?? string.Empty);
		}

		public void SaveToComStream(IStream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			// Encoding.UTF8.GetBytes writes no byte-order mark, so the stream holds only the XML
			// bytes.
			byte[] bytes = Encoding.UTF8.GetBytes(ToXml());
			using (var ds = new DataStreamFromComStream(stream))
				ds.Write(bytes, 0, bytes.Length);
		}
	}
}
