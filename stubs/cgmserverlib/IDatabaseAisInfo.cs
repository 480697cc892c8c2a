// Stand-in for cgmserverlib's IDatabaseAisInfo (one AIS database that the server serves), which cannot be had here.
using System;

namespace cgmserverlib
{
	public interface IDatabaseAisInfo
	{
		Guid Dbid { get; }
		string AisType { get; }
		string AisUrl { get; }
	}
}
