/*
 * COM-visible collection of portal entries. Items are reached by int position through GetItem and
 * RemoveAt, or by HIC code through the string indexer. GetEnumerator returns the non-generic
 * IEnumerator, so enumerated items arrive typed as object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace ECommunication.PVZP
{
    [ComVisible(true)]
    [Guid("C7695385-9D75-44D3-AA04-BF56BC6C7C00")]
    public interface IPortalPvzpSpecificSettingsCollection
    {
        int Count { get; }

        void Add(IPortalPvzpSpecificSettings item);

        IEnumerator GetEnumerator();

        void Remove(IPortalPvzpSpecificSettings value);

        void RemoveAt(int index);

        void Clear();

        IPortalPvzpSpecificSettings GetItem(int index);

        IPortalPvzpSpecificSettings this[string hicCode] { get; }
    }
}
