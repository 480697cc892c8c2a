/*
 * Maps each enum member named in a column list to its position in that list. Enum.Parse throws on
 * a name T lacks, Add throws on a repeated name, and the indexer throws for a member not listed.
 */
using System;
using System.Collections.Generic;

namespace ECommunicationSQLitePersistor
{
	public class ColumnsMap<T>:IColumnsMap<T> {
		IDictionary<T, Int32> map;
		string[] columns;
		public ColumnsMap(String[] columns) {
			this.columns = columns;
			var map = new Dictionary<T, int>();

			for (int i = 0; i < columns.Length; i++) {
				map.Add((T)Enum.Parse(typeof(T), columns[i]), i);
			}
			this.map = map;
		}
		public Int32 this[T col] {
			get {
				return map[col];
			}
		}
		public String[] Columns {
			get {
				return columns;
			}
		}
	}
}
