/*
 * Carries one progress report: a text, a percentage, or both.
 */
using System;

namespace VALVIVEX.Tools.UI.Common
{
	/// <summary>
	/// Zprava o prubehu operace: text (prazdny = beze zmeny) a procenta, pokud jsou k dispozici.
	/// </summary>
	public class ProgressMessageEventArgs : EventArgs
	{
		/// <summary>
		/// Text only, with no percentage.
		/// </summary>
		public ProgressMessageEventArgs(string message)
			: this(message, false)
		{
		}

		public ProgressMessageEventArgs(string message, bool progressAvailable)
		{
			Message = message;
			ProgressAvailable = progressAvailable;
			// -1 marks a percentage as unknown, even when progressAvailable is true.
			ProgressPercent = -1;
		}

		public ProgressMessageEventArgs(string message, int progressPercent)
		{
			Message = message;
			ProgressAvailable = true;
			ProgressPercent = progressPercent;
		}

		/// <summary>
		/// Percentage only; the null message means the text stays as it was.
		/// </summary>
		public ProgressMessageEventArgs(int progressPercent)
			: this(null, progressPercent)
		{
		}

		public string Message { get; private set; }

		public bool ProgressAvailable { get; private set; }

		public int ProgressPercent { get; private set; }
	}
}
