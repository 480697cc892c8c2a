using System;
using System.Collections;
using System.Collections.Generic;

namespace ECommunication
{
    /// <summary>
    /// Kolekce specifickych nastaveni pro jednotliva HIC.
    /// </summary>
    public class SpecificSettingsCollection : ISpecificSettingsCollection, IEnumerable
    {
        /// <summary>
        /// HicCode values must be unique within the collection. Lookups use exact, case sensitive
        /// string equality.
        /// </summary>
        List<SpecificSettings> _innerList = new List<SpecificSettings>();

        internal SpecificSettingsCollection()
        { }

        /// <summary>
        /// Gets boolean value indicating if all items of the collection are empty.
        /// </summary>
        internal bool IsEmpty { get { return _innerList.TrueForAll(X=>X.IsEmpty); } }

        /// <summary>
        /// Clears all empty items.
        /// </summary>
        internal void ClearEmptyNodes()
        {
            // Iterates backwards so that removing an item does not shift the indexes still to be
            // visited.
            for (int i = Count-1; i >= 0; i--) {
                if (this[i].IsEmpty) RemoveAt(i);
            }
        }
        
        #region IEnumerable methods

        public int Count
        {
            get { return _innerList.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        public SpecificSettings this[string hicCode]
        {get{
            // The key is trimmed before the lookup. Blank keys throw, and a key that is not found
            // returns null rather than throwing.
            if(hicCode==null || (hicCode=hicCode.Trim())==string.Empty)
                throw new ArgumentNullException("hicCode");
            return Find(hicCode);
        }}

        ISpecificSettings ISpecificSettingsCollection.this[string hicCode]
        {
            get { return this[hicCode]; }
        }
        
        public SpecificSettings this[int index]
        {
            get { 
                if(index<0 || index>=Count)
                    throw new ArgumentOutOfRangeException("index");
                return _innerList[index]; 
            }
        }

        public void Add(SpecificSettings item)
        {
            if(item==null)
                throw new ArgumentNullException("item");
            // A duplicate HicCode is rejected with an ArgumentException. The added item's HicCode
            // is not trimmed, unlike the indexer key, so a code with surrounding spaces cannot be
            // found through the indexer.
            if(Find(item.HicCode)!=null)
                throw new ArgumentException(string.Format(
                    "An item with HIC = '{0}' is already in the collection", item.HicCode), "item");

            _innerList.Add(item);
        }

        void ISpecificSettingsCollection.Add(ISpecificSettings item)
        {
            // Only SpecificSettings instances are accepted; any other ISpecificSettings
            // implementation makes this cast throw InvalidCastException.
            Add((SpecificSettings)item);
        }
        
        public void Clear()
        {
            _innerList.Clear();
        }

        public void Remove(SpecificSettings value)
        {
            // Removes the item by reference or Equals; an item that is not present is silently
            // ignored.
            _innerList.Remove(value);
        }

        void ISpecificSettingsCollection.Remove(ISpecificSettings value)
        {
            Remove((SpecificSettings)value);
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            _innerList.RemoveAt(index);
        }

        #endregion IEnumerable methods

        /// <summary>
        /// Finds an object with the specified HIC code.
        /// </summary>
        /// <returns>Reference to the specified object or null if not found.</returns>
        internal SpecificSettings Find(string hicCode)
        {
            return _innerList.Find(X=>X.HicCode==hicCode);
        }
    }
}
