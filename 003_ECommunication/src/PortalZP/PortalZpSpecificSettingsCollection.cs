using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Linq.Expressions;

namespace ECommunication.PortalZP
{
    /// <summary>
    /// PortalZP settings
    /// </summary>
    /// <remarks>
    /// For a given health insurance company a specialized element may be defined  
    /// </remarks>
    public class PortalZpSpecificSettingsCollection : IPortalZpSpecificSettingsCollection, IEnumerable
    {
        /// <summary>
        /// Insertion order is kept. Add is the only place where HicCode uniqueness is enforced.
        /// </summary>
        private List<PortalZpSpecificSettings> _innerList = new List<PortalZpSpecificSettings>();

        internal PortalZpSpecificSettingsCollection() { }

        internal bool IsEmpty
        {
            // TrueForAll returns true for an empty list, so a collection with no items also counts
            // as empty.
            get { return _innerList.TrueForAll((X) => X.IsEmpty); }
        }
        internal void ClearEmptyNodes()
        {
            // Walks backwards so that RemoveAt does not shift items that have not been checked
            // yet.
            for (int i = Count - 1; i >= 0; i--)
                if (GetItem(i).IsEmpty)
                    RemoveAt(i);
        }

        /// <summary>
        ///Die Anzahl aller Elemente der Auflistung. 
        /// </summary>
        public int Count
        {
            get { return _innerList.Count; }
        }

        /// <summary>
        /// Liefert das verwendete <see cref="IEnumerator"/>. 
        /// </summary>
        /// <returns>
        /// Ein <see cref="IEnumerator"/>, das die Auflistung an der gewünschten Position enthält. 
        /// </returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }


        /// <summary>
        /// Eigenschaft. Liefert das Element, das durch hicCode (Zulassungsnummer) identifiziert wird. 
        /// </summary>
        /// <value>Ein Objekt vom Typ PortalZpSpecificSettings, das das gesuchte Element enthält.</value>
        public PortalZpSpecificSettings this[string hicCode]
        {
            get
            {
                // Null, empty and whitespace-only codes are rejected. The trimmed value is the one
                // looked up, so " 123 " is searched as "123".
                if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty) throw new ArgumentNullException("hicCode");
                // Returns null when no item has this code, rather than throwing.
                return Find(hicCode);
            }
        }

        /// <summary>
        /// Eigenschaft. Liefert das Element, das durch hicCode (Zulassungsnummer) identifiziert wird. 
        /// </summary>
        /// <value>Ein Objekt vom Typ IPortalZpSpecificSettings, das das gesuchte Element enthält.</value>
        IPortalZpSpecificSettings IPortalZpSpecificSettingsCollection.this[string hicCode]
        {
            get { return this[hicCode]; }
        }

        /// <summary>
        /// Liefert das Element, das durch index identifiziert wird. 
        /// </summary>
        /// <param name="index">Der Index des zu suchenden Elements. </param>
        /// <returns> Ein Objekt vom Typ PortalZpSpecificSettings, das das gesuchte Element enthält.</returns>
        public PortalZpSpecificSettings GetItem(int index)
        {
            // Checked here so callers get ArgumentOutOfRangeException with the parameter name
            // "index".
            if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
            return _innerList[index];
        }

        /// <summary>
        /// Liefert das Element, das durch index identifiziert wird. 
        /// </summary>
        /// <param name="index">Der Index des zu suchenden Elements. </param>
        /// <returns> Ein Objekt vom Typ IPortalZpSpecificSettings, das das gesuchte Element enthält.</returns>
        IPortalZpSpecificSettings IPortalZpSpecificSettingsCollection.GetItem(int index)
        {
            return GetItem(index);
        }

        /// <summary>
        /// Fügt dieser Auflistung das angegebene Element hinzu. 
        /// </summary>
        /// <param name="item">Ein Objekt vom Typ PortalZpSpecificSettings, das dieser Auflistung hinzugefügt werden soll. </param>
        /// <exception cref="ArgumentNullException"><i>item</i> ist null. </exception>
        /// <exception cref="ArgumentException">Die Auflistung enthält bereits ein Objekt mit selbem hicCode. </exception>
        public void Add(PortalZpSpecificSettings item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // Uses the exact HicCode comparison of Find. A second item with the same code is
            // rejected and the list stays unchanged.
            if (Find(item.HicCode) != null) throw new ArgumentException(string.Format("An item with HIC = '{0}' is already in the collection", item.HicCode), "item");
            _innerList.Add(item);
        }

        /// <summary>
        /// Fügt dieser Auflistung das angegebene Element hinzu. 
        /// </summary>
        /// <param name="item">Ein Objekt vom Typ IPortalZpSpecificSettings, das dieser Auflistung hinzugefügt werden soll. </param>
        /// <exception cref="ArgumentNullException"><i>item</i> ist null. </exception>
        /// <exception cref="ArgumentException">Die Auflistung enthält bereits ein Objekt mit selbem hicCode. </exception>
        void IPortalZpSpecificSettingsCollection.Add(IPortalZpSpecificSettings item)
        {
            // The cast throws InvalidCastException for any other IPortalZpSpecificSettings
            // implementation.
            Add((PortalZpSpecificSettings)item);
        }

        /// <summary>
        /// Löscht alle Elemente aus der Auflistung. 
        /// </summary>
        public void Clear()
        {
            _innerList.Clear();
        }

        /// <summary>
        /// Löscht das angegebene Element aus der <see cref="PortalZpSpecificSettingsCollection "/>. 
        /// </summary>
        /// <param name="value">Das zu entfernende Element.</param>
        public void Remove(PortalZpSpecificSettings value)
        {
            // List.Remove drops only the first matching item. An item that is absent is ignored
            // without an exception.
            _innerList.Remove(value);
        }

        /// <summary>
        /// Löscht das angegebene Element aus der <see cref="PortalZpSpecificSettingsCollection "/>. 
        /// </summary>
        /// <param name="value">Das zu entfernende Element.</param>
        void IPortalZpSpecificSettingsCollection.Remove(IPortalZpSpecificSettings value)
        {
            Remove((PortalZpSpecificSettings)value);
        }

        /// <summary>
        /// Löscht das Element am angegebenen Index aus der <see cref="PortalZpSpecificSettingsCollection "/>. 
        /// </summary>
        /// <param name="index">Der nullbasierte Index des zu entfernenden Elements.</param>
        public void RemoveAt(int index)
        {
            // Same bounds rule as GetItem, so an invalid index never reaches the inner list.
            if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
            _innerList.RemoveAt(index);
        }

        internal PortalZpSpecificSettings Find(string hicCode)
        {
            // Ordinal, case-sensitive string equality with no trimming. Returns null when nothing
            // matches.
            return _innerList.Find((X) => X.HicCode == hicCode);
        }

        internal PortalZpSpecificSettings[] FindAll(Predicate<PortalZpSpecificSettings> match)
        {
            // Returns a new array, so changing the array does not change the collection.
            return _innerList.FindAll(match).ToArray();
        }
    }

}
