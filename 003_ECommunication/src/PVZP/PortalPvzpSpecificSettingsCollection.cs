/*
 * Keeps the per-code portal entries in insertion order in a list and supports lookup by code,
 * access by index and removal. Add refuses null items and a second item with the same code, so
 * items added through it have distinct codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ECommunication.PVZP
{
  /// <summary>
  /// Description of a collection of PVZP specific portal settings.
  /// </summary>
  /// <remarks>This class is NOT THREAD-SAFE.</remarks>
  public class PortalPvzpSpecificSettingsCollection : IPortalPvzpSpecificSettingsCollection, IEnumerable
  {
    private List<PortalPvzpSpecificSettings> _innerList = new List<PortalPvzpSpecificSettings>();

    internal PortalPvzpSpecificSettingsCollection()
    {
    }

    internal bool IsEmpty
    {
      // True for an empty list, and also for a list whose entries all report IsEmpty.
      get { return _innerList.TrueForAll(X => X.IsEmpty); }
    }

    #region IPortalPvzpSpecificSettingsCollection Members

    public int Count
    {
      get { return _innerList.Count; }
    }

    /// <summary>
    /// Enumerates the underlying list directly; adding or removing items during a foreach throws
    /// InvalidOperationException.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      return _innerList.GetEnumerator();
    }

    /// <summary>
    /// The code is trimmed before the lookup; returns null when no entry matches.
    /// </summary>
    public PortalPvzpSpecificSettings this[string hicCode]
    {
      get
      {
        if (hicCode == null || (hicCode = hicCode.Trim()) == string.Empty)
        {
          throw new ArgumentNullException("hicCode");
        }
        return Find(hicCode);
      }
    }

    IPortalPvzpSpecificSettings IPortalPvzpSpecificSettingsCollection.this[string hicCode]
    {
      get { return this[hicCode]; }
    }

    public PortalPvzpSpecificSettings GetItem(int index)
    {
      if (index < 0 || index >= Count)
      {
        throw new ArgumentOutOfRangeException("index");
      }
      return _innerList[index];
    }

    IPortalPvzpSpecificSettings IPortalPvzpSpecificSettingsCollection.GetItem(int index)
    {
      return GetItem(index);
    }

    public void Add(PortalPvzpSpecificSettings item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }
      // Duplicate codes are rejected with an ArgumentException.
      if (Find(item.HicCode) != null)
      {
        throw new ArgumentException(string.Format("An item with HIC = '{0}' is already in the collection", item.HicCode), "item");
      }
      _innerList.Add(item);
    }

    void IPortalPvzpSpecificSettingsCollection.Add(IPortalPvzpSpecificSettings item)
    {
      // The cast comes first, so an item of another implementation throws InvalidCastException
      // before Add checks anything; a null item passes the cast and reaches the null check.
      Add((PortalPvzpSpecificSettings) item);
    }

    public void Clear()
    {
      _innerList.Clear();
    }

    public void Remove(PortalPvzpSpecificSettings value)
    {
      // Removes the first occurrence of the item; does nothing when the item is not in the list.
      _innerList.Remove(value);
    }

    void IPortalPvzpSpecificSettingsCollection.Remove(IPortalPvzpSpecificSettings value)
    {
      Remove((PortalPvzpSpecificSettings) value);
    }

    public void RemoveAt(int index)
    {
      if (index < 0 || index >= Count)
      {
        throw new ArgumentOutOfRangeException("index");
      }
      _innerList.RemoveAt(index);
    }

    #endregion IPortalPvzpSpecificSettingsCollection Members

    internal PortalPvzpSpecificSettings Find(string hicCode)
    {
      // Ordinal, case-sensitive comparison that returns the first matching entry, or null when
      // none matches.
      return _innerList.Find(X => X.HicCode == hicCode);
    }
  }
}
