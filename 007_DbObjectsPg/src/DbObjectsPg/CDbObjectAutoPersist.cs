using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using Npgsql;
using Zalnerix.Data;
using Zalnerix.Collections;
using DbObjects;

namespace DbObjectsPg
{
	/// <summary>
	/// Představuje abstraktní třídu pro inteligentní objekty, které mají plnou autoimplementaci načtení, uložení a smazání v databázi (úplněji než CDbObject).
	/// </summary>
	[Serializable()]	
	public abstract class CDbObjectAutoPersist : CDbObjectBase, INotifyPropertyChanged
	{
		#region Construction and destruction

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public CDbObjectAutoPersist()
		{
			// The table structure must exist before EnsureRecord, which works on the store this
			// call fills.
			CreateUnderlyingTable();
			EnsureRecord();
		}

		#endregion
		#region Public methods

		/// <summary>
		/// Smaže objekt v databázi.
		/// </summary>
		/// <param name="t">Transakce (nesmí být null, není tolerováno autocommit chování).</param>
		public override void Delete(ATransaction t)
		{
			base.Delete(t);
			// Only a record that was saved has a row to remove; an unsaved one is just reset.
			if (ID is int)
			{
				string tableName = GetDbTableName();

				NpgsqlCommand cmd = AConnection.CreateSqlCommand(string.Format("DELETE FROM {0} WHERE ID = @ID", tableName), t);
				cmd.Parameters.AddWithValue("@ID", (int)ID);
				cmd.ExecuteNonQuery();
			}
			Reset();
		}

		/// <summary>
		/// Pokud je zpřístupněn datový kontejner, tato metoda jej vyplní daty z vloženého objektu IDataRecord.
		/// </summary>
		/// <param name="record">
		/// Zdroj dat v podobě IDataRecord.
		/// </param>
		public virtual void Fill(IDataRecord record)
		{
			if (record == null)
			{
				throw new ArgumentNullException("record");
			}
			// Events are held back while every field is assigned, and the earlier suspension state
			// is restored even if an assignment throws, so nested calls keep their own setting.
			bool oldSuspended = propertyChangedEventSuspended;
			try
			{
				this.propertyChangedEventSuspended = true;
				this.Reset();
				for (int i = 0; i < record.FieldCount; i++)
				{
					string name = record.GetName(i);
					object fieldValue = record.GetValue(i);
					this[name] = fieldValue;
				}
				// Loaded values become the baseline, so a freshly filled object does not count as
				// changed.
				this.AcceptChanges();
			}
			finally
			{
				this.propertyChangedEventSuspended = oldSuspended;
			}
			// A null property name tells listeners that all properties may have changed, raised
			// once instead of once per field.
			OnPropertyChanged(new PropertyChangedEventArgs(null));
		}

		/// <summary>
		/// Generate a new SELECT command and fills in the command parameters based on the filter passed in.
		/// </summary>
		/// <param name="f">
		/// The filter with which to create the SELECT command.
		/// </param>
		/// <returns>
		/// New SqlCommand which can be used to retrieve data.
		/// </returns>
		public virtual NpgsqlCommand GenerateSelectCommand(Filter f)
		{
			//  command to retrieve data
			string[] fields = GetSelectableFields();
            string table = GetDbTableName();
			string[] joins = GetJoins();
			return CCommandBuilderSelect.Build(table, null, joins, fields, null, f);
		}

		/// <summary>
		/// Načte objekt z databáze.
		/// </summary>
		/// <param name="t">Transakce (nesmí být null, není tolerováno autocommit chování).</param>
		/// <param name="id">ID objektu k načtení.</param>
		public override void Load(ATransaction t, int id)
		{
            Filter selector = new Filter("[" + GetDbTableName() + "].[ID]", Operator.je_rovne, id);
			NpgsqlCommand selectCommand = GenerateSelectCommand(selector);
			selectCommand.Connection = t.Connection;
			selectCommand.Transaction = (NpgsqlTransaction)t;
            using (NpgsqlDataReader reader = selectCommand.ExecuteReader())
			{
				if (reader.Read())
				{
					Fill(reader);
				}
				else
				{
					// A missing row leaves the object reset rather than keeping values from an
					// earlier load.
					Reset();
				}
			}
		}

		/// <summary>
		/// Uloží objekt do databáze.
		/// </summary>
		/// <param name="t">Transakce (nesmí být null, není tolerováno autocommit chování).</param>
		public override void Save(ATransaction t)
		{
			base.Save(t);
			string table = GetDbTableName();
			// Only persistable properties are written; read-only, computed and joined-table
			// columns are left out of both INSERT and UPDATE.
			PropertyInfo[] properties = GetDbProperties(true);
			string sql;
            // A non-int ID marks a record never saved, which chooses INSERT; any int ID chooses
            // UPDATE of that row.
            if (!(ID is int))
			{
                sql = "INSERT INTO " + table + "(";
				foreach (PropertyInfo pi in properties)
				{
					sql += GetDbColumnName(pi, true) + ",";
				}
				sql = sql.TrimEnd(',');
				sql += ") VALUES(";
				foreach (PropertyInfo pi in properties)
				{
					sql += "@" + GetDbColumnName(pi, true) + "," ;
				}
				sql = sql.TrimEnd(',');
				// After the insert, @ID and @TS are filled from the new row so the object learns
				// its generated key and first timestamp without a second round trip.
				sql += ") RETURNING ID, TS;";
			}
			else
			{
				sql = "UPDATE " + table + " SET ";
				foreach (PropertyInfo pi in properties)
				{
					sql += GetDbColumnName(pi, true) + " = @" + GetDbColumnName(pi, true) + ",";
				}
				// TS = DEFAULT gives the row the next value of the schema's TS sequence, so every
				// write leaves the row a new TS.
				sql += "TS = DEFAULT";
				// Matching on TS as well as ID makes the update a no-op when another writer has
				// saved the row since it was loaded, which is how concurrent changes are detected.
				sql += " WHERE ID = @ID AND TS = @TS RETURNING ID, TS;";
			}
			NpgsqlCommand insertCommand = t.CreateCommand(sql);
            insertCommand.Parameters.Add("@ID", NpgsqlTypes.NpgsqlDbType.Integer);
			insertCommand.Parameters["@ID"].Direction = ParameterDirection.InputOutput;
			insertCommand.Parameters["@ID"].Value = ID;
            insertCommand.Parameters.Add("@TS", NpgsqlTypes.NpgsqlDbType.Bytea);
			insertCommand.Parameters["@TS"].Direction = ParameterDirection.InputOutput;
			insertCommand.Parameters["@TS"].Value = TS;
			foreach (PropertyInfo pi in properties)
			{
				NpgsqlParameter param = insertCommand.Parameters.Add("@" + GetDbColumnName(pi, true), STypeMap.App2Db(GetPropertyType(pi)));
				param.Value = pi.GetValue(this, null);

				//  workaround for empty string type-check error in OleDb
                if (param.Value == null || String.Empty.Equals(param.Value))
				{
					param.Value = DBNull.Value;
				}
			}
			int numRecords = insertCommand.ExecuteNonQuery();
			// Zero affected rows means the UPDATE's WHERE on both ID and TS matched nothing; the
			// cause is told apart by what TS the row holds afterwards.
			if (numRecords < 1)
			{
				// The row's current TS tells the causes apart: a value means the row still exists
				// and was changed by someone else; none means the row is gone.
				NpgsqlCommand tsCommand = t.CreateCommand("SELECT TS FROM " + table + " WHERE ID = @ID");
				tsCommand.Parameters.AddWithValue("@ID", (int)ID);
				if (tsCommand.ExecuteScalar() is byte[])
				{
					throw new UserDbConcurrencyException();
				}
				else
				{
					throw new UserDbRecordDeletedException();
				}
			}
			// ID and TS are only set after a successful statement, so a thrown concurrency or
			// deleted-record exception leaves the object's previous key and timestamp in place.
			SetID((int)insertCommand.Parameters["@ID"].Value);
			SetTS((byte[])insertCommand.Parameters["@TS"].Value);
		}

		#endregion
		#region Utilities

		private static Dictionary<Type, CDbObjectDataStore> TableStructures = new Dictionary<Type, CDbObjectDataStore>();

		/// <summary>
		/// Gets DbTableName from type attribute. Throws exception if argument is null or attribute not set.
		/// </summary>
		/// <param name="type">
		/// The type object from which to read the value of the DbTable attribute.
		/// </param>
		/// <returns>
		/// The content of the DbTable attribute.
		/// </returns>
		protected static string GetDbTableName(Type type)
		{
			DbTableAttribute att = (DbTableAttribute)TypeDescriptor.GetAttributes(type)[typeof(DbTableAttribute)];
			if (att != null)
			{
				// Every mapped table is looked up under the ecommunication schema.
				return "ecommunication." + att.TableName;
			}
			else
			{
				throw new Exception(string.Format("Type {0} has not DbTable attribute set!", type.Name));
			}
		}

		/// <summary>
		/// Custom attribute accessor.
		/// </summary>
		/// <typeparam name="T">The type of the attribute to retrieve.</typeparam>
		/// <param name="member">The property whose attribute we want to retrieve.</param>
		/// <param name="inherit">Specifies whether to search this member's inheritance chain to find the attribute.</param>
		/// <returns>Returns the custom attribute, or null if no custom attribute was specified.</returns>
		protected static T GetCustomAttribute<T>(MemberInfo member, bool inherit) where T: Attribute
		{
			object[] customAttributes = member.GetCustomAttributes(typeof(T), inherit);
			if (customAttributes.Length > 0)
			{
				// With several matching attributes only the first one returned is used.
				return (T)customAttributes[0];
			}
			return default(T);
		}

		/// <summary>
		/// Custom attributes accessor.
		/// </summary>
		/// <typeparam name="T">The type of the attributes to retrieve.</typeparam>
		/// <param name="member">The property whose attributes we want to retrieve.</param>
		/// <param name="inherit">Specifies whether to search this member's inheritance chain to find the attributes.</param>
		/// <returns>Returns the custom attributes, or an empty array if no custom attributes were specified.</returns>
		protected static T[] GetCustomAttributes<T>(MemberInfo member, bool inherit) where T: Attribute
		{
			return (T[])Attribute.GetCustomAttributes(member, typeof(T), inherit);
		}

		/// <summary>
		/// Helper to add single column.
		/// </summary>
		/// <param name="name">The name of the column to add.</param>
		/// <param name="type">Data type of the column.</param>
		/// <param name="defaultValue">
		/// The column default value, not used if null is passed.
		/// </param>
		protected void AddColumn(String name, Type type, Object defaultValue)
		{
			CDbObjectDataStoreField field = base.store.Fields.Add(name, type);
			if (defaultValue != null)
			{
				field.DefaultValue = defaultValue;
			}
		}

		/// <summary>
		/// Adds a column to the struct from the property of the object.
		/// </summary>
		/// <param name="pi">The property for which to add the column to the struct.</param>
		protected void AddColumnFromProperty(PropertyInfo pi)
		{
			string mappedColumnName = GetMappedColumnName(pi);
			if (mappedColumnName == null) return;	// skip transient properties
			// ID and TS are skipped here because AddColumnsFromProperties adds them first;
			// adding them again would duplicate fields.
			if (mappedColumnName == "ID" || mappedColumnName == "TS")
			{
				return;		//  ID and TS are added in AddColumnsFromProperties
			}
			Type type = GetPropertyType(pi);
			Object initialValue = GetPropertyDefaultValue(pi);
			AddColumn(mappedColumnName, type, initialValue);
		}

		///<summary>
		///Adds the table columns
		///</summary>
		protected virtual void AddColumnsFromProperties()
		{
			AddColumn("ID", typeof(int), null);
			AddColumn("TS", typeof(byte[]), null);
			foreach (PropertyInfo pi in GetDbProperties(false))
			{
				AddColumnFromProperty(pi);
			}
		}

		/// <summary>
		/// Sets the table structure to the underlying dictionary.
		/// </summary>
		protected virtual void CreateUnderlyingTable()
		{
			Type type = GetType();
			// The cache is shared by all instances across threads, so it is locked; each instance
			// gets a clone so changes to one store never reach the cached template or another
			// object.
			lock (TableStructures)
			{
				if (TableStructures.ContainsKey(type))
				{
					base.store = TableStructures[type].Clone();
				}
				else
				{
					// Columns are built from reflection only the first time a type is constructed;
					// later instances copy the cached structure.
					AddColumnsFromProperties();
					TableStructures[type] = base.store.Clone();
				}
			}
		}

		/// <summary>
		/// Gets db column expression from PropertyInfo.  Returns null if the PropertyInfo is not a DbExpressionColumn attribute.
		/// </summary>
		/// <param name="pi">The PropertyInfo whose db column name we want to determine.</param>
		/// <param name="includeAlias">Whether to include the column alias in the column expression.</param>
		/// <returns>The column expression or null if the PropertyInfo is not an expression column.</returns>
		protected string GetDbColumnExpression(PropertyInfo pi, bool includeAlias)
		{
			DbExpressionColumnAttribute column = GetCustomAttribute<DbExpressionColumnAttribute>(pi, true);
			if (column == null)
			{
				return null;
			}
			string mappedColumnName = column.ColumnName;
			if (mappedColumnName == null || mappedColumnName == "")
			{
				mappedColumnName = pi.Name;
			}
			if (includeAlias)
			{
				return string.Format("{0} AS {1}", column.Expression, mappedColumnName);
			}
			return column.Expression;
		}

		/// <summary>
		/// Gets the name of the column by its property.
		/// </summary>
		/// <param name="pi">The property of the data object.</param>
		/// <param name="trimTable">Whether to trim the table name.</param>
		/// <returns>The name of the column.</returns>
		protected virtual string GetDbColumnName(PropertyInfo pi, bool trimTable)
		{
			DbColumnAttribute column = GetCustomAttribute<DbColumnAttribute>(pi, true);
			if (column == null) column = DbColumnAttribute.Default;
			if (!column.IsDbColumn)
			{
				return null;
			}
			string mappedColumnName;
			if (column.ColumnName != null && column.ColumnName.Length > 0)
			{
				mappedColumnName = column.ColumnName;
			}
			else
			{
				mappedColumnName = pi.Name;
			}
			if (!trimTable)
			{
				// Untrimmed ID and TS are qualified with this type's table so they stay
				// unambiguous when joins bring in other tables with the same columns.
				if (mappedColumnName == "ID" || mappedColumnName == "TS")
				{
					return string.Format("{0}.{1}", GetDbTableName(), mappedColumnName);
				}
				else
				{
					return mappedColumnName;
				}
			}
			else
			{
				// With trimming, a qualified name such as "orders.[Total]" becomes "Total":
				// everything up to the last dot is dropped, then quotes and brackets are stripped.
				int index = mappedColumnName.LastIndexOf('.');
				if (index >= 0)
				{
					mappedColumnName = mappedColumnName.Substring(index + 1);
				}
				mappedColumnName = mappedColumnName.Trim(new char[] { '"', '[', ']' });
				return mappedColumnName;
			}
		}

		/// <summary>
		/// Gets the name of the table of the column by its property.
		/// </summary>
		/// <param name="pi">The property of the data object.</param>
		/// <returns>The name of the table.</returns>
		protected string GetDbColumnTableName(PropertyInfo pi)
		{
			DbColumnAttribute column = GetCustomAttribute<DbColumnAttribute>(pi, true);
			if (column == null) column = DbColumnAttribute.Default;
			if (!column.IsDbColumn)
			{
				return null;
			}
			string mappedColumnName;
			if (column.ColumnName != null && column.ColumnName.Length > 0)
			{
				mappedColumnName = column.ColumnName;
			}
			else
			{
				return GetDbTableName();
			}
			if (mappedColumnName == "ID" || mappedColumnName == "TS")
			{
				return GetDbTableName();
			}
			// The first pattern splits "schema.tbl.col" into the table part "schema.tbl"; the
			// second keeps only the last name of that, giving "tbl" with quotes or brackets
			// removed.
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^((?<table>[\s\S]*)\.)?\s*((" + "\"" + @"(\S.*?)" + "\"" + @")|(\[(\S.*?)\])|(\S+))\s*$");
			string result;
			System.Text.RegularExpressions.Match match = regex.Match(mappedColumnName);
			if (match.Success)
			{
				result = match.Result("${table}");
			}
			else
			{
				throw new Exception(string.Format("Invalid DB column name: {0}", mappedColumnName));
			}
			// A column name with no table prefix belongs to this type's own table.
			if (result == null || result == "")
			{
				return GetDbTableName();
			}
			regex = new System.Text.RegularExpressions.Regex(@"^([\s\S]*\.)?\s*((" + "\"" + @"(?<table>\S.*?)" + "\"" + @")|(\[(?<table>\S.*?)\])|(?<table>\S+))\s*$");
			match = regex.Match(result);
			if (match.Success)
			{
				result = match.Result("${table}");
			}
			else
			{
				throw new Exception(string.Format("Invalid DB column name: {0}", mappedColumnName));
			}
			return result;
		}

		/// <summary>
		/// Gets an array of reflected Persistence properties.
		/// </summary>
		/// <returns>
		/// An array containing the reflected datalayer properties.
		/// </returns>
		protected PropertyInfo[] GetDbProperties(bool persistableOnly)
		{
			ArrayList properties = new ArrayList();
			foreach (PropertyInfo pi in GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (GetDbColumnName(pi, true) != null)
				{
					if (!persistableOnly || !IsReadOnlyDbColumn(pi))
					{
						properties.Add(pi);
					}
				}
			}
			return (PropertyInfo[])properties.ToArray(typeof(PropertyInfo));
		}

		/// <summary>
		/// Gets db table name from type attribute. Throws exception if argument is null or attribute not set.
		/// </summary>
		/// <returns>
		/// The content of the DbTable attribute.
		/// </returns>
		protected virtual string GetDbTableName()
		{
			return GetDbTableName(GetType());
		}

		/// <summary>
		/// Gets join exprssions from Dbjoin attributes defined on the object.
		/// </summary>
		/// <returns>An array of join expression strings that can then be used by CCommandBuilderSelect build method.</returns>
		protected virtual string[] GetJoins()
		{
			// Read all join specifications.
			DbJoinAttribute[] djs = GetCustomAttributes<DbJoinAttribute>(GetType(), true);

			// If there are more than one join, sort them.
			if (djs.Length > 1)
			{
				// A stable sort by JoinOrder keeps attributes with equal order in the sequence
				// reflection returned them.
				PropertyComparer comparer = new PropertyComparer(TypeDescriptor.GetProperties(typeof(DbJoinAttribute))["JoinOrder"]);
				StableSort.Sort(djs, comparer);
			}

			List<string> result = new List<string>();
			for (int i = 0; i < djs.Length; i++)
			{
				DbJoinAttribute dj = djs[i];
				string join;
				switch (dj.JoinType)
				{
					case DbJoinType.Inner:
						join = "INNER JOIN";
						break;
					case DbJoinType.Left:
						join = "LEFT OUTER JOIN";
						break;
					case DbJoinType.Right:
						join = "RIGHT OUTER JOIN";
						break;
					case DbJoinType.FullOuter:
						join = "FULL OUTER JOIN";
						break;
					default:
						throw new Exception("No join type");
				}
				string joinTableName = dj.TableName;
				if (!joinTableName.StartsWith("[") || !joinTableName.EndsWith("]"))
				{
					joinTableName = "[" + joinTableName + "]";
				}
				if (dj.TableAlias == null)
				{
					join += string.Format(" {0} ON {1}", dj.TableName, dj.JoinCondition);
				}
				else
				{
					join += string.Format(" {0} AS [{1}] ON {2}", dj.TableName, dj.TableAlias, dj.JoinCondition);
				}
				result.Add(join);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Gets mapped column name from PropertyInfo.  Returns null if the property is transient.
		/// </summary>
		/// <param name="pi">The PropertyInfo whose db column name we want to determine.</param>
		/// <returns>The db column name or null if the PropertyInfo is not a db column.</returns>
		protected string GetMappedColumnName(PropertyInfo pi)
		{
			DbColumnAttribute column = GetCustomAttribute<DbColumnAttribute>(pi, true);
			if (column == null) column = DbColumnAttribute.Default;
			if (!column.IsDbColumn)
			{
				return null;
			}
			// Unlike GetDbColumnName, this ignores any ColumnName override and always returns the
			// property name, which is what the in-memory store is keyed by.
			return pi.Name;
		}

		/// <summary>
		/// Gets the value of the DefaultValueAttribute or null if none specified.
		/// </summary>
		/// <param name="pi">
		/// The PropertyInfo to gets the value of the DefaultValueAttribute.
		/// </param>
		/// <returns>
		/// The value of the DefaultValueAttribute or null.
		/// </returns>
		protected object GetPropertyDefaultValue(PropertyInfo pi)
		{
			DefaultValueAttribute attribute = GetCustomAttribute<DefaultValueAttribute>(pi, true);
			if (attribute != null)
			{
				return attribute.Value;
			}
			return null;
		}

		/// <summary>
		/// Gets the PropertyType of a PropertyInfo.  Takes into account DbColumn.PropertyType and Nullable&lt;&gt; System.Types.
		/// </summary>
		/// <param name="pi">The PropertyInfo to gets the PropertyType of.</param>
		/// <returns>The type of the PropertyInfo.</returns>
		protected Type GetPropertyType(PropertyInfo pi)
		{
			DbColumnAttribute column = GetCustomAttribute<DbColumnAttribute>(pi, true);
			// An explicit column type on DbColumn takes priority over PropertyTypeAttribute, which
			// in turn overrides the declared property type.
			if (column != null && column.ColumnType != null)
			{
				return column.ColumnType;
			}
			PropertyTypeAttribute column2 = GetCustomAttribute<PropertyTypeAttribute>(pi, true);
			if (column2 != null)
			{
				return column2.Type;
			}
			Type type = pi.PropertyType;
			// Nullable<T> maps to T, so an int? property gets an integer column type.
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
			{
				type = type.GetGenericArguments()[0];
			}
			// A property declared as object has no usable column type and falls back to the
			// default from PropertyTypeAttribute.
			if (typeof(object) == type)
			{
				return PropertyTypeAttribute.Default.Type;
			}
			return type;
		}

		/// <summary>
		/// Gets the fields for the SELECT clause.
		/// </summary>
		/// <returns>An array of fields for the SELECT clause.</returns>
		protected virtual string[] GetSelectableFields()
		{
			PropertyInfo[] pis = GetDbProperties(false);
			string table = GetDbTableName();
			ArrayList fields = new ArrayList(pis.Length);
			// ID and TS, qualified with this type's table, tell a loaded object its row and
			// version, which Save's UPDATE matches on.
			fields.Add(table + ".ID");
			fields.Add(table + ".TS");
			foreach (PropertyInfo pi in pis)
			{
				if (IsComputedColumn(pi))
				{
					fields.Add(GetDbColumnExpression(pi, true));
				}
				else
				{
					string columnName = GetDbColumnName(pi, true);
					// When the column name differs from the property name, the column is aliased
					// to the property name so Fill can map the result back by name.
					if (string.Compare(columnName, pi.Name) == 0)
					{
						fields.Add(GetDbColumnName(pi, false));
					}
					else
					{
						fields.Add(string.Format("{0} AS {1}", GetDbColumnName(pi, false), pi.Name));
					}
				}
			}
			return (string[])fields.ToArray(typeof(string));
		}

		/// <summary>
		/// Whether an object's property is a database expression column.  A readonly column.
		/// </summary>
		/// <param name="pi">The property to interrogate.</param>
		/// <returns>Whether the property is a database expression column i.e. readonly.</returns>
		protected bool IsComputedColumn(PropertyInfo pi)
		{
			DbExpressionColumnAttribute dbec = GetCustomAttribute<DbExpressionColumnAttribute>(pi, true);
			return (dbec != null);
		}

		/// <summary>
		/// Determines whether a db column should be a read only one.  A read only column cannot be inserted or updated to.
		/// </summary>
		/// <param name="pi">The PropertyInfo to test.</param>
		/// <returns>Whether the PropertyInfo is a read only column.</returns>
		protected bool IsReadOnlyDbColumn(PropertyInfo pi)
		{
			DbReadOnlyAttribute col = GetCustomAttribute<DbReadOnlyAttribute>(pi, true);
			// An explicit attribute wins over both the computed-column rule and the table check.
			if (col != null)
			{
				// READONLY attribute set
				return col.IsReadOnly;
			}
			if (IsComputedColumn(pi))
			{
				// computed column is always readonly
				return true;
			}
			string dbColumnTableName = GetDbColumnTableName(pi);
			string selectableTable = GetDbTableName();
			// A column from any other table, typically one reached through a join, is treated as
			// read-only so a save never writes into a joined table; the comparison ignores case.
			return (string.Compare(dbColumnTableName, selectableTable, true) != 0);
		}

		#endregion
	}
}
