/*
 * Base for persisted objects that carry a GUID alongside the integer ID, built on
 * CDbObjectAutoPersist. Loading by GUID first queries the ID within the caller's transaction and
 * then hands it to the base Load. Save and EnsureRecord set a new GUID when none exists, writing
 * it straight into the store so no change events fire and an unmodified object stays unmodified.
 * The column-name helpers find the GUID property by reflection and prefix the table name when
 * trimTable is false.
 */
using System;
using System.Reflection;
using System.ComponentModel;


using Zalnerix.Data;
using DbObjects;
using Npgsql;

namespace DbObjectsPg
{
	[Serializable]
	public abstract class GUIDDbObjectObj : CDbObjectAutoPersist, IGUIDDbObject
	{
		#region Konstrukce

		public GUIDDbObjectObj() { }

		#endregion

		#region Properties

        [PropertyType(typeof(Guid))]
        [GridBrowsable(GridBrowsable.OnDemand)]
		public object GUID
		{
			get { return this["GUID"]; }
		}

		#endregion

		#region Load

		public void Load(ATransaction t, Guid guid)
		{
            NpgsqlCommand c = AConnection.CreateSqlCommand();
			c.CommandText = "SELECT ID FROM " + GetDbTableName()
				+ string.Format(" WHERE {0} = @GUID;", GetGUIDDbColumnName(true));

			c.Parameters.AddWithValue("@GUID", guid);

			c.Connection = t.Connection;
			c.Transaction = (NpgsqlTransaction)t;

			// When no row matches, or the scalar is not an int, the base loads ID -1.
			object objResult = c.ExecuteScalar();

			if (objResult is int)
			{
				base.Load(t, (int) objResult);
			}
			else
			{
				base.Load(t, -1);
			}
		}

		#endregion

		#region Save

		public override void Save(ATransaction t)
		{
			// A new GUID is set only for an object whose ID is not yet an Int32 and which has no
			// GUID.
			if (!(ID is Int32) && !(GUID is Guid))
			{
				SetGUIDWithoutFireEvents(System.Guid.NewGuid());
			}

			base.Save(t);
		}

		#endregion

		#region Helpers

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal string Test_GetGUIDDbColumnName(bool trimTable)
		{
			return GetGUIDDbColumnName(trimTable);
		}

		protected override void EnsureRecord()
		{
			if (!(GUID is Guid))
			{
				SetGUIDWithoutFireEvents(System.Guid.NewGuid());
			}
		}

		protected override string GetDbColumnName(PropertyInfo pi, bool trimTable)
		{
			string rv = base.GetDbColumnName(pi, trimTable);

			// Only the GUID column is qualified with the table name, e.g. "Table.GUID", when
			// trimTable is false.
			if (!trimTable && rv == "GUID")
			{
				rv = string.Format("{0}.{1}", GetDbTableName(), rv);
			}

			return rv;
		}

		protected virtual string GetGUIDDbColumnName(bool trimTable)
		{
			// Looks up the GUID property on the runtime type so a subclass mapping can rename its
			// column; when it is not found the plain name "GUID" is used.
			PropertyInfo pi = Array.Find<PropertyInfo>(
				this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
				delegate(PropertyInfo X) { return X.Name == "GUID"; }
			);

			if (pi != null)
			{
				return GetDbColumnName(pi, trimTable);
			}

			return "GUID";
		}

		protected virtual void SetGUID(object guid)
		{
			this["GUID"] = guid;
		}

		protected virtual void SetGUIDWithoutFireEvents(object guid)
		{
			// Remembers whether the store already had changes, so writing the GUID into a clean
			// store is accepted at once and does not mark the object as changed.
			bool dirty = store.Dirty;
			store["GUID"] = guid;
			if (!dirty)
				store.AcceptChanges();
		}

		#endregion
	}
}
