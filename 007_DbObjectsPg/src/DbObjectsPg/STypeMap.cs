/*
 * Translates between CLR types and Npgsql parameter types in both directions; the two maps are not
 * inverses, since several database types collapse to one CLR type and Db2App returns null for an
 * unlisted type instead of throwing.
 */
using System;
using Npgsql;
using NpgsqlTypes;

namespace DbObjectsPg
{
	public class STypeMap
	{
		public static NpgsqlDbType App2Db(Type t)
		{
			// Matches on the full type name, so only these exact types hit a case; a nullable type
			// such as int? falls to default.
			switch (t.ToString())
			{
				case "System.Int64":
					return NpgsqlDbType.Bigint;

				case "System.Byte[]":
					return NpgsqlDbType.Bytea;

				case "System.Boolean":
					return NpgsqlDbType.Bit;

				case "System.String":
					return NpgsqlDbType.Varchar;

				case "System.DateTime":
					return NpgsqlDbType.Timestamp;

				case "System.Decimal":
					return NpgsqlDbType.Money;

				case "System.Double":
					return NpgsqlDbType.Double;

				case "System.Int32":
					return NpgsqlDbType.Integer;

				case "System.Single":
					return NpgsqlDbType.Real;

				// Byte has no one-byte counterpart in this map, so it widens to Smallint.
				case "System.Int16":
				case "System.Byte":
					return NpgsqlDbType.Smallint;

				case "System.Guid":
					return NpgsqlDbType.Uuid;

				default:
					// Enums map through their underlying integral type: an int-backed enum
					// recurses as System.Int32 and yields Integer.
					if (typeof(Enum).IsAssignableFrom(t))
					{
						t = Enum.GetUnderlyingType(t);
						return App2Db(t);
					}
					else throw new ArgumentException(String.Format("Zadaný typ '{0}'není databází postgres implementován.", t.Name), "t");
			}
		}
		public static Type Db2App(NpgsqlDbType t)
		{
			switch (t)
			{
				case NpgsqlDbType.Array:
					return typeof(Array);

				case NpgsqlDbType.Bigint:
					return typeof(Int64);

				case NpgsqlDbType.Bytea:
					return typeof(Byte[]);

				case NpgsqlDbType.Double:
					return typeof(Double);

				case NpgsqlDbType.Integer:
					return typeof(Int32);

				case NpgsqlDbType.Money:
				case (NpgsqlDbType.Numeric):
					return typeof(Decimal);

				case NpgsqlDbType.Real:
					return typeof(Single);

				case NpgsqlDbType.Smallint:
					return typeof(Int16);

				case NpgsqlDbType.Text:
				case (NpgsqlDbType.Varchar):
					return typeof(String);

				case NpgsqlDbType.Date:
				case NpgsqlDbType.Time:
				case NpgsqlDbType.Timestamp:
				case NpgsqlDbType.TimestampTZ:
					return typeof(DateTime);

				case (NpgsqlDbType.Interval):
					return typeof(TimeSpan);

				case NpgsqlDbType.Inet:
					return typeof(System.Net.IPAddress);

				case (NpgsqlDbType.Boolean):
				case (NpgsqlDbType.Bit):
					return typeof(Boolean);
				case (NpgsqlDbType.Uuid): return typeof(Guid);
			}
			// Any unlisted database type, such as Char, yields null, so callers must check.
			return null;
		}
	}
}
