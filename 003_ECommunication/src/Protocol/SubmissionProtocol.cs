using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using ECommunication.BookOfSubmissions;

namespace ECommunication.Protocol
{
	/// <summary>
	/// Protokol zpracovani podani ulozeny u zaznamu knihy podani jako XML: zaznamy v poradi, jak
	/// pribyly (cas, akce, stav po akci, uzivatel, text).
	/// </summary>
	public class SubmissionProtocol
	{
		private readonly List<SubmissionProtocolRecord> _records = new List<SubmissionProtocolRecord>();

		public IList<SubmissionProtocolRecord> Records
		{
			get { return _records.AsReadOnly(); }
		}

		public void AddRecord(SubmissionAction action, SubmissionStateEnum state, string text)
		{
			_records.Add(new SubmissionProtocolRecord(DateTime.Now, action, state, ApplicationSettings.Instance.UserName, text));
		}

		/// <summary>
		/// Nahradi zaznamy zaznamy z XML; null nebo prazdny text znamena prazdny protokol.
		/// </summary>
		public void FromXml(string xml)
		{
			_records.Clear();
			if (string.IsNullOrWhiteSpace(xml))
				return;
			foreach (XElement e in XElement.Parse(xml).Elements("Record"))
				_records.Add(new SubmissionProtocolRecord(
					DateTime.Parse((string)e.Attribute("Time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
					(SubmissionAction)Enum.Parse(typeof(SubmissionAction), (string)e.Attribute("Action")),
					(SubmissionStateEnum)Enum.Parse(typeof(SubmissionStateEnum), (string)e.Attribute("State")),
					(string)e.Attribute("User"),
					(string)e.Attribute("Description")));
		}

		public string ToXml()
		{
			var root = new XElement("Protocol");
			foreach (SubmissionProtocolRecord r in _records)
			{
				var e = new XElement("Record",
					new XAttribute("Time", r.Time.ToString("o", CultureInfo.InvariantCulture)),
					new XAttribute("Action", r.Action),
					new XAttribute("State", r.State),
					new XAttribute("Description", r.Text ?? string.Empty));
				if (r.User != null)
					e.Add(new XAttribute("User", r.User));
				root.Add(e);
			}
			return root.ToString();
		}
	}
}
