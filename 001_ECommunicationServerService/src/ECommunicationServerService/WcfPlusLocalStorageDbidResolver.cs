/*
 * Resolves the database id for the current call. It first reads a string from the thread's named
 * data slot, and only when that gives no parseable GUID does it ask the WcfDbidResolver held for
 * this resolver's lifetime.
 */
using ECommunicationServerNpgsqlPersistor;
using System;
using System.Threading;

namespace ECommunicationServerService
{
	/// <summary>
	/// DBID se extrahuje v tomto poradi:
	/// 1. Thread.Slot "AisDbId"
	/// 2. WCF HTTP Header "X-VALVIVEX-AISDBID"
	/// </summary>
	public class WcfPlusLocalStorageDbidResolver : IDbidResolver
	{
		private WcfDbidResolver inner;
		public WcfPlusLocalStorageDbidResolver()
		{
			inner = new WcfDbidResolver();
		}

		public Guid extractDBID()
		{
			var g = ExtractDBIDfromThreadLocalStorage();
			if (g == Guid.Empty)
			{
				g = ExtractDBIDfromWcf();
			}
			return g;
		}

		private static Guid ExtractDBIDfromThreadLocalStorage()
		{
			var g = Guid.Empty;

			var slot = Thread.GetNamedDataSlot("AisDbId");
			// A missing slot value casts to null, which TryParse rejects, so Guid.Empty is what
			// triggers the fallback.
			if (!Guid.TryParse(Thread.GetData(slot) as string, out g))
			{
				g = Guid.Empty;
			}
			return g;
		}

		private Guid ExtractDBIDfromWcf()
		{
			return inner.extractDBID();
		}
	}
}
