// Stand-in for cgmserverlib's G2ConnectorFactory (the connector to an AIS's G2 integration interface), which cannot be
// had here. The AIS's data is a folder of JSON files: appSetting G2DataDir, file <dbid:N>.json holding for object
// "SmsObj" an array of scheduled SMS {"DATUM": "yyyy-MM-dd...", "ZAM": user id, ...}. Invoke("SmsObj", {DATod, DATdo,
// ZAM}) answers with the items whose DATUM falls between DATod and DATdo (inclusive, by day) and whose ZAM is the one
// asked for, as {"SmsObj": [...]}.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace cgmserverlib
{
	public class G2ConnectorFactory
	{
		public G2Connector CreateG2Interface(IDatabaseAisInfo ais)
		{
			return new G2Connector(ais);
		}
	}

	public class G2Connector : IDisposable
	{
		private readonly IDatabaseAisInfo ais;

		internal G2Connector(IDatabaseAisInfo ais)
		{
			this.ais = ais;
		}

		public string AisType
		{
			get { return ais.AisType; }
		}

		public JObject Invoke(string objectName, JObject args)
		{
			string file = Path.Combine(ConfigurationManager.AppSettings["G2DataDir"] ?? "", ais.Dbid.ToString("N") + ".json");
			JArray items = File.Exists(file) ? JObject.Parse(File.ReadAllText(file))[objectName] as JArray : null;
			if (items == null)
				throw new InvalidOperationException("No " + objectName + " for " + ais.Dbid);
			DateTime od = DateTime.Parse((string)args["DATod"], CultureInfo.InvariantCulture).Date;
			DateTime dO = DateTime.Parse((string)args["DATdo"], CultureInfo.InvariantCulture).Date;
			string zam = (string)args["ZAM"];
			var found = items.OfType<JObject>().Where(i =>
			{
				DateTime d = DateTime.Parse((string)i["DATUM"], CultureInfo.InvariantCulture).Date;
				return d >= od && d <= dO && (zam == null || (string)i["ZAM"] == zam);
			});
			return new JObject(new JProperty(objectName, new JArray(found)));
		}

		public void Dispose()
		{
		}
	}
}
