using System.ComponentModel;

namespace ECommunication.UI
{
	/// <summary>
	/// Jedno varovani v <see cref="Warnings"/>: pruh s textem, jeho typ (skupina varovani) a
	/// parametr napovedy.
	/// </summary>
	internal class WarningViewer : WarningBarCtr
	{
		public string WarningType { get; private set; }

		public string HelpParam { get; private set; }

		public void SetWarning(string warningType, string warningText, string warningHelpParam)
		{
			WarningType = warningType;
			HelpParam = warningHelpParam;
			Text = warningText;
		}
	}
}
