// Stand-in for cgmserverlib's AisSubscribers (the AIS databases registered on the server), which cannot be had here.
// The list comes from appSetting AisSubscribers: entries "dbid|aistype|aisurl" separated by ';'.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace cgmserverlib
{
	public class AisSubscribers : IDatabaseAisInfo
	{
		public Guid Dbid { get; private set; }
		public string AisType { get; private set; }
		public string AisUrl { get; private set; }

		public static AisSubscribers[] GetAisList(valvivex.lib.IValvivexServerConfig2 config)
		{
			List<AisSubscribers> list = new List<AisSubscribers>();
			string setting = ConfigurationManager.AppSettings["AisSubscribers"] ?? "";
			foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = entry.Trim().Split('|');
				if (parts.Length == 3)
					list.Add(new AisSubscribers { Dbid = Guid.Parse(parts[0]), AisType = parts[1], AisUrl = parts[2] });
			}
			return list.ToArray();
		}

		public override string ToString()
		{
			return string.Format("{0}|{1}|{2}", Dbid, AisType, AisUrl);
		}
	}
}
