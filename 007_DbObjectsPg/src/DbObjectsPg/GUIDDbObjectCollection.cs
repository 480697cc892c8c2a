/*
 * Adds GUID-keyed refresh and delete to the database object collection, mirroring its ID-based
 * IDbView members. A row is found by comparing GUIDs, and a GUID that is a Guid after Load marks
 * an existing record. Found items are reloaded or deleted in place and kept out of the deletion
 * queue; missing ones are loaded fresh, then appended or deleted only if the record exists.
 */
using System;

namespace DbObjectsPg
{
    /// <summary>
    /// Slúži na reprezentovanie kolekcie objektov pre RTG komponenty.
    /// </summary>
    [Serializable]
    public class GUIDDbObjectCollection<T> : DbObjectCollection<T>, IGUIDDbView where T : GUIDDbObjectObj, new()
    {
        #region Methods
        void IGUIDDbView.RefreshRow(Guid guid, ATransaction t)
        {
            int i = -1;
            for (int j = 0; j < Count; j++)
                if (guid.Equals(this[j].GUID))
                {
                    i = j;
                    break;
                }

            if (i >= 0)
            {
                var item = this[i];
                item.Load(t, guid);
                // The record no longer exists, so the item leaves the list without being queued
                // for deletion.
                if (!(item.GUID is Guid))
                {
                    RemoveAt(i);
                    listDeleted.Remove(item);
                }
            }
            else
            {
                var item = new T();
                item.Load(t, guid);
                if (item.GUID is Guid)
                    Add(item);
            }
        }
        void IGUIDDbView.Delete(Guid guid, ATransaction t)
        {
            int i = -1;
            for (int j = 0; j < Count; j++)
                if (guid.Equals(this[j].GUID))
                {
                    i = j;
                    break;
                }

            if (i >= 0)
            {
                var item = this[i];
                item.Delete(t);
                RemoveAt(i);
                // The item was already deleted above, so it is kept out of the queue that Save
                // would delete again.
                listDeleted.Remove(item);
            }
            else
            {
                var item = new T();
                item.Load(t, guid);
                if (item.GUID is Guid)
                    item.Delete(t);
            }
        }
        #endregion
    }
}
