/*
 * Same shape as the portal ZP settings collection, but holding VZP settings. Entries are reached
 * by position through GetItem and RemoveAt, or by insurer code through the string indexer.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace ECommunication.VZP
{
	[Guid("5CCB2EE7-D8B4-4738-B571-DD3B0E0F0278")]
	[ComVisible(true)]
	public interface IPortalVzpSpecificSettingsCollection
	{
		int Count { get; }
		void Add(IPortalVzpSpecificSettings item);
		IEnumerator GetEnumerator();
		void Remove(IPortalVzpSpecificSettings value);
		void RemoveAt(int index);
		void Clear();
		IPortalVzpSpecificSettings GetItem(int index);
		IPortalVzpSpecificSettings this[string hicCode] { get; }
	}
}
