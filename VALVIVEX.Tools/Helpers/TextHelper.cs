using System;
using System.Text;

namespace VALVIVEX.Tools.Helpers
{
	/// <summary>
	/// Pomocne textove funkce.
	/// </summary>
	public static class TextHelper
	{
		/// <summary>
		/// Kodovani podle BOM nebo XML deklarace (encoding="..."); null, kdyz z obsahu nevyplyva.
		/// </summary>
		public static Encoding DetectEncoding(this byte[] content)
		{
			if (content == null || content.Length < 2)
				return null;
			if (content.Length >= 3 && content[0] == 0xEF && content[1] == 0xBB && content[2] == 0xBF)
				return Encoding.UTF8;
			if (content[0] == 0xFF && content[1] == 0xFE)
				return Encoding.Unicode;
			if (content[0] == 0xFE && content[1] == 0xFF)
				return Encoding.BigEndianUnicode;

			string head = Encoding.ASCII.GetString(content, 0, Math.Min(content.Length, 200));
			if (!head.StartsWith("<?xml", StringComparison.Ordinal))
				return null;
			int end = head.IndexOf("?>", StringComparison.Ordinal);
			int pos = head.IndexOf("encoding", StringComparison.Ordinal);
			if (pos < 0 || (end >= 0 && pos > end))
				return Encoding.UTF8;
			int q = head.IndexOfAny(new[] { '"', '\'' }, pos);
			int q2 = q < 0 ? -1 : head.IndexOf(head[q], q + 1);
			if (q2 < 0)
				return null;
			try
			{
				return Encoding.GetEncoding(head.Substring(q + 1, q2 - q - 1));
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Druh obsahu textu podle jeho zacatku: "text/html", "text/xml" nebo "text/plain"; null pro prazdny text.
		/// </summary>
		public static string DetectContentType(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			string head = text.TrimStart();
			if (head.StartsWith("<html", StringComparison.OrdinalIgnoreCase) || head.StartsWith("<!DOCTYPE html", StringComparison.OrdinalIgnoreCase))
				return "text/html";
			return head.StartsWith("<") ? "text/xml" : "text/plain";
		}

		/// <summary>
		/// Zpravy vyjimky a jejich vnitrnich vyjimek, kazda na svem radku.
		/// </summary>
		public static string FormatExceptionMessage(this Exception exception)
		{
			var sb = new StringBuilder();
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (sb.Length > 0)
					sb.AppendLine();
				sb.Append(e.Message);
			}
			return sb.ToString();
		}
	}
}
