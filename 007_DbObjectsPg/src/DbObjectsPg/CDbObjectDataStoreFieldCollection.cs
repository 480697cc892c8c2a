/*
 * Holds an ordered list of data-store fields and a case-insensitive map from name to position, so
 * a field can be read by index or by name. Add appends a field and records its position. The map
 * and the list must stay in step, because name lookups return the list entry at the stored index.
 * Copy builds an independent collection with copied fields and a copied map. Both stores are
 * created lazily on first use.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
#endregion

namespace DbObjectsPg {
	[Serializable()]
	public sealed class CDbObjectDataStoreFieldCollection : IEnumerable<CDbObjectDataStoreField> {

		#region Fields

		/// <summary>
		/// Name-to-position map whose values are indices into _innerList.
		/// </summary>
		private Dictionary<string, int> _fieldIndices;
		private List<CDbObjectDataStoreField> _innerList;

		#endregion

		#region Properties

		private Dictionary<string, int> FieldIndices {
			get {
				if (this._fieldIndices == null) {
					// Case-insensitive, so "Id" and "ID" count as the same field name.
					this._fieldIndices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
				}
				return this._fieldIndices;
			}
		}

		/// <summary>
		/// Returns number of columns inside
		/// </summary>
		public int Count {
			get { return InnerList.Count; }
		}

		private List<CDbObjectDataStoreField> InnerList {
			get {
				if (this._innerList == null) {
					this._innerList = new List<CDbObjectDataStoreField>();
				}
				return this._innerList;
			}
		}

		public CDbObjectDataStoreField this[int index] {
			get {
				if (index < 0 || index >= Count) {
					throw new ArgumentOutOfRangeException("index");
				}
				return InnerList[index];
			}
		}

		public CDbObjectDataStoreField this[string name] {
			get {
				int nIndex = this.GetFieldOrder(name);
				// An unknown name yields null instead of throwing.
				return nIndex < 0 ? null : InnerList[nIndex];
			}
		}
		#endregion

		/// <summary>
		/// The *main* AddField. It actually adds the field
		/// </summary>
		public CDbObjectDataStoreField Add(string name, Type type) {
			// Duplicates are rejected before the list is touched, so a failed add leaves both
			// stores unchanged.
			if (FieldIndices.ContainsKey(name)) {
				throw new ArgumentException(String.Format("The field with name '{0}' already exists", name));
			}

			CDbObjectDataStoreField fld = new CDbObjectDataStoreField(name, type);
			InnerList.Add(fld);
			// After the append the new field sits at Count - 1; for example, the third field added
			// is stored at index 2.
			FieldIndices.Add(name, Count - 1);
			return fld;
		}

		#region Interface Implementations
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return InnerList.GetEnumerator();
		}

		IEnumerator<CDbObjectDataStoreField> IEnumerable<CDbObjectDataStoreField>.GetEnumerator() {
			return InnerList.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Each field is copied through its own Copy, and the map is rebuilt with the same
		/// comparer. A map that was never used stays null in the copy and is created lazily there.
		/// </summary>
		internal CDbObjectDataStoreFieldCollection Copy() {
			CDbObjectDataStoreFieldCollection copy = new CDbObjectDataStoreFieldCollection();
			List<CDbObjectDataStoreField> copyList = copy.InnerList;
			List<CDbObjectDataStoreField> innerList = this.InnerList;
			int fieldCount = innerList.Count;
			for (int i = 0; i < fieldCount; i++) {
				copyList.Add(innerList[i].Copy());
			}

			if (this._fieldIndices != null) {
				copy._fieldIndices = new Dictionary<string, int>(this._fieldIndices, StringComparer.OrdinalIgnoreCase);
			}
			return copy;
		}

		internal int GetFieldOrder(string fieldName) {
			int nIndex;
			// Returns -1 for unknown names; a null name makes the dictionary throw.
			if (this.FieldIndices.TryGetValue(fieldName, out nIndex)) {
				return nIndex;
			}
			return -1;
		}
	}
}
