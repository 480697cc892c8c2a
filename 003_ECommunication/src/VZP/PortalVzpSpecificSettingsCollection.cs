/*
 * Holds per-insurer portal settings, keeping at most one entry per exact HIC code as enforced by
 * Add. Lookups by code go through Find, and the public indexer trims its argument and rejects a
 * null or blank code first. The explicit interface members cast to the concrete settings type and
 * delegate to the public ones. IsEmpty and ClearEmptyNodes let the owner detect and drop settings
 * entries that carry nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using ECommunication.Properties;
using System.Xml.Serialization;
namespace ECommunication.VZP
{
    public class PortalVzpSpecificSettingsCollection : IPortalVzpSpecificSettingsCollection, IEnumerable
    {
        private List<PortalVzpSpecificSettings> _innerList = new List<PortalVzpSpecificSettings>();

        /// <summary>
        /// The internal constructor means only this assembly can create instances.
        /// </summary>
        internal PortalVzpSpecificSettingsCollection() { }

        internal bool IsEmpty
        {
            // TrueForAll returns true for an empty list, so a collection with no entries also
            // counts as empty.
            get { return _innerList.TrueForAll(X => X.IsEmpty); }
        }

        internal void ClearEmptyNodes()
        {
            // remove empty nodes
            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (this.GetItem(i).IsEmpty)
                    this.RemoveAt(i);
            }
        }

        #region IEnumerable Members

        public int Count
        {
            get { return _innerList.Count; }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }
        
        #endregion

        public PortalVzpSpecificSettings this[string hicCode]
        {
            get
            {
                // The trimmed code is what Find compares, by exact equality, so a stored code with
                // surrounding spaces would not be matched; an empty code, documented on Find as
                // the universal setting, cannot be reached through this indexer.
                if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
                    throw new ArgumentNullException("hicCode");
                return Find(hicCode);
            }
        }

        IPortalVzpSpecificSettings IPortalVzpSpecificSettingsCollection.this[string hicCode]
        {
            get { return this[hicCode]; }
        }

        public PortalVzpSpecificSettings GetItem(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            else
                return _innerList[index]; // it might be dangerous to return reference, not a copy
        }

        IPortalVzpSpecificSettings IPortalVzpSpecificSettingsCollection.GetItem(int index)
        {
            return GetItem(index);
        }

        public void Add(PortalVzpSpecificSettings item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Uniqueness is checked by exact HicCode equality only.
            if (this.Find(item.HicCode) != null)
                throw new ArgumentException(string.Format("An item with HIC = '{0}' is already in the collection", item.HicCode), "item");

            _innerList.Add(item);
        }

        void IPortalVzpSpecificSettingsCollection.Add(IPortalVzpSpecificSettings item)
        {
            // The cast throws if the caller passes a different implementation of the interface.
            this.Add((PortalVzpSpecificSettings)item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public void Remove(PortalVzpSpecificSettings value)
        {
            // Removing an item that is not present leaves the list unchanged and raises no error.
            _innerList.Remove(value);
        }

        void IPortalVzpSpecificSettingsCollection.Remove(IPortalVzpSpecificSettings value)
        {
            this.Remove((PortalVzpSpecificSettings)value);
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            _innerList.RemoveAt(index);
        }

        /// <summary>
        /// Returns the item with the first ocurrence of specified HIC (Empty HIC for universal setting)
        /// Returns null if the item is not present.
        /// </summary>
        /// <param name="hicCode"> 6 capital letters (attention no validity chek made), e.g. VZP-CR, CPPLIN, ... </param>
        /// <returns></returns>
        internal PortalVzpSpecificSettings Find(string hicCode)
        {
            // Returns the first match or null; as Add prevents duplicates, there is at most one
            // match.
            return _innerList.Find(X => X.HicCode == hicCode);
        }
    }
}
