/*
 * COM-visible collection contract for per-insurer portal settings. Entries are reached by position
 * through GetItem and RemoveAt, or by insurer code through the string indexer.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace ECommunication.PortalZP
{
	[Guid("695A5BB0-00C8-44d9-AE3F-ADD5DF297AF3")]
	[ComVisible(true)]
	public interface IPortalZpSpecificSettingsCollection
	{
		int Count { get; }
		void Add(IPortalZpSpecificSettings item);
		IEnumerator GetEnumerator();
		void Remove(IPortalZpSpecificSettings value);
		void RemoveAt(int index);
		void Clear();
		IPortalZpSpecificSettings GetItem(int index);
		IPortalZpSpecificSettings this[string hicCode] { get; }
	}
}
