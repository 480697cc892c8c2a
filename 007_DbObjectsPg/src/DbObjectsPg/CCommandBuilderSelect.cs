/*
 * Turns a table name, an optional alias, joins, a field list and a Filter tree into a
 * parameterized SELECT command. Build takes the SELECT and FROM part from GenerateText and then
 * renders the filter through GetWhereClause. GetWhereClause walks the tree recursively, adds each
 * right-hand value as a command parameter under a process-wide unique name, and fills an
 * operator-specific format string. The ORDER BY clause from the order list comes last. Date
 * operators are widened to whole-day bounds, and LIKE operands are escaped before they become
 * parameters.
 */
using System;
using System.Threading;
using System.Data.Common;

using Npgsql;
using NpgsqlTypes;

using Zalnerix.Data;
using Type = System.Type;

namespace DbObjectsPg
{
	public static class CCommandBuilderSelect
	{
		/// <summary>
		/// Shared by every command built in the process. It is incremented atomically, so
		/// concurrent builders never hand out the same parameter name.
		/// </summary>
		private static int nextParNum;

		public static NpgsqlCommand Build(String serverTableName, String serverTableNameAlias, string[] joins, string[] fields,
			string[] modifiers,
			Filter filter)
		{
			return Build(serverTableName, serverTableNameAlias, joins, fields, modifiers, filter, null);
		}

		public static NpgsqlCommand Build(String serverTableName, String serverTableNameAlias, string[] joins, string[] fields,
			string[] modifiers,
			Filter filter, OrderDescriptorList order)
		{
			NpgsqlCommand retval = AConnection.CreateSqlCommand();
			string t = GenerateText(serverTableName, serverTableNameAlias, joins, fields, modifiers);

			// Parameters created while rendering the filter are added straight to retval, which
			// keeps the WHERE text and the parameter list in step.
			if (filter != null)
			{
				t += "\r\n" +
					"WHERE " + GetWhereClause(filter, retval);
			}

			if (order != null && order.Count > 0)
				t += "\r\n" +
					"ORDER BY " + order.GetOrderByClause();

			retval.CommandText = t;

			return retval;
		}

		public static string GenerateText(string serverTableName, string serverTableNameAlias, string[] joins, string[] fields,
			string[] modifiers)
		{
			if (String.IsNullOrEmpty(serverTableName))
				throw new ArgumentNullException("serverTableName");

			// For modifiers {"DISTINCT"}, fields {"a","b"}, table "t" and alias "x" the result is
			// "SELECT DISTINCT a, b", a line break, and then "FROM t AS x". Each join follows on
			// its own line.
			string t = "SELECT";

			if (modifiers != null && modifiers.Length != 0)
				t += " " + String.Join(" ", modifiers);

			if (fields != null && fields.Length != 0)
				t += " " + String.Join(", ", fields);
			else
				t +=
					" *";

			t += "\r\n" +
				"FROM " + serverTableName;

			if (!String.IsNullOrEmpty(serverTableNameAlias))
				t += " AS " + serverTableNameAlias;

			if (joins != null && joins.Length != 0)
				t += "\r\n" +
					String.Join("\r\n", joins);

			return t;
		}

		public static String GetWhereClause(Filter f, NpgsqlCommand c)
		{
			// None yields an always-false condition and All an always-true one, so callers need no
			// special case for either.
			if (f == Filter.None)
				return "1 = 2";

			if (f == Filter.All)
				return "1 = 1";

			Filter.CheckFilter(f.Operator, f.LOperand, f.ROperand, f.ROperand2);

			object l = f.LOperand;
			object r = f.ROperand;
			object r2 = f.ROperand2;

			//nastavim lavu stranu
			if (l is Filter)
			{
				Filter childFilter = (Filter) l;
				l = GetWhereClause(childFilter, c);
				//skontrolujem operator z hladiska zatvorkovania
				if (childFilter.Operator != null && f.Operator.OperatorType.HasPrecedenceOver(childFilter.Operator.OperatorType))
				{
					l = "(" +
						l + ")";
				}
			}
			else
			{
				// The left operand is a column name. Quotes, brackets and parentheses are
				// stripped; dots are kept, so "a.b" stays "a.b".
				l = (l as string).Replace("'", null);
				l = (l as string).Replace("\"", null);
				l = (l as string).Replace("[", null);
				l = (l as string).Replace("]", null);
				l = (l as string).Replace("(", null);
				l = (l as string).Replace(")", null);
				l = (l as string).Replace("[]", null);
				l = l as string;
			}

			//nastavim pravu stranu
			if (r is Filter)
			{
				Filter childFilter = (Filter) r;
				r = GetWhereClause(childFilter, c);
				//skontrolujem operator z hladiska zatvorkovania
				if (childFilter.Operator != null && f.Operator.OperatorType.HasPrecedenceOver(childFilter.Operator.OperatorType))
				{
					r = "(" +
						r + ")";
				}
			}
			else
			{
				// Date operators compare against midnights. For datum_je_rovne, a value at 14:30
				// puts that day's midnight in r and the next midnight in r2, giving "col >= r AND
				// col < r2", which matches the whole day.
				if (f.Operator == Operator.datum_je_rovne)
				{
					r = ((DateTime) r).Date;
					// r2 is computed from the already truncated r, so it is exactly one day later,
					// at midnight.
					r2 = ((DateTime) r).AddDays(1);
				}
				else if (f.Operator == Operator.datum_je_rozne)
				{
					r = ((DateTime) r).Date;
					r2 = ((DateTime) r).AddDays(1);
				}
				else if (f.Operator == Operator.datum_je_mensie)
				{
					r = ((DateTime) r).Date;
				}
				else if (f.Operator == Operator.datum_je_mensie_rovne)
				{
					// Less-or-equal moves r to the next midnight and is paired with "<", so the
					// whole given day is included. datum_je_vacsie below does the same with ">=",
					// so the given day is excluded.
					r = ((DateTime) r).Date;
					r = ((DateTime) r).AddDays(1);
				}
				else if (f.Operator == Operator.datum_je_vacsie)
				{
					r = ((DateTime) r).Date;
					r = ((DateTime) r).AddDays(1);
				}
				else if (f.Operator == Operator.datum_je_vacsie_rovne)
				{
					r = ((DateTime) r).Date;
				}
				else if (f.Operator == Operator.datum_je_medzi)
				{
					// Both ends become midnights and the upper one moves one day on, so the end
					// date counts in full.
					r = ((DateTime) r).Date;
					r2 = ((DateTime) r2).Date;
					r2 = ((DateTime) r2).AddDays(1);
				}
				else if (f.Operator == Operator.datum_nieje_medzi)
				{
					r = ((DateTime) r).Date;
					r2 = ((DateTime) r2).Date;
					r2 = ((DateTime) r2).AddDays(1);
				}

				// A null right operand adds no parameter; the is-null and is-not-null formats do
				// not use {1}.
				if (r != null)
				{
					// For obsahuje, "a_b" becomes "%a\_b%". zacina only appends the trailing %.
					if (f.Operator == Operator.obsahuje || f.Operator == Operator.neobsahuje)
					{
						r = "%" + EscapeForLikeOperator(r.ToString()) + "%";
					}
					else if (f.Operator == Operator.zacina)
					{
						r = EscapeForLikeOperator(r.ToString()) + "%";
					}

					var name = GetNextParName();

					//hack - enumy z nejakeho dovodu Npgsql.AddWithValue zabali do array - tak ich explicitne pretypujem
					if (r is Enum)
						r = (int) r;

					c.Parameters.AddWithValue(name, r);
					r = name;
				}
			}

			// r2 is set only by the date-range operators above or by the filter itself, and it
			// gets its own parameter.
			if (r2 != null)
			{
				var name = GetNextParName();
				c.Parameters.AddWithValue(name, r2);
				r2 = name;
			}

			//podla operatora vybratom format a vratim celu podmienku
			return String.Format(GetFormatString(f.Operator), l, r, r2);
		}

		private static string EscapeForLikeOperator(string operand)
		{
			// Backslashes are doubled first, so the backslashes added later for % and _ are not
			// doubled again. For example, "50%" becomes "50\%", using the backslash escape that
			// PostgreSQL LIKE applies by default.
			operand = operand.Replace("\\", "\\\\");
			operand = operand.Replace("%", "\\%");
			operand = operand.Replace("_", "\\_");
			return operand;
		}

		private static string GetFormatString(Operator oper)
		{
			switch (oper.OperatorType)
			{
				case OperatorTypes.rovne:
					return "{0} = {1}";
				case OperatorTypes.nie_je_rovne:
					return "{0} <> {1}";
				case OperatorTypes.mensie:
					return "{0} < {1}";
				case OperatorTypes.mensie_rovne:
					return "{0} <= {1}";
				case OperatorTypes.vacsie:
					return "{0} > {1}";
				case OperatorTypes.vacsie_rovne:
					return "{0} >= {1}";
				case OperatorTypes.medzi:
					return "{0} between {1} and {2}";
				case OperatorTypes.nemedzi:
					return "{0} not between {1} and {2}";
				case OperatorTypes.je_definovane:
					return "{0} is not null";
				case OperatorTypes.nie_je_definovane:
					return "{0} is null";
				case OperatorTypes.like:
					return "{0} LIKE {1}";
				case OperatorTypes.not_like:
					return "{0} NOT LIKE {1}";
				case OperatorTypes.obsahuje:
					return "{0} LIKE {1}";
				case OperatorTypes.neobsahuje:
					return "{0} NOT LIKE {1}";
				case OperatorTypes.zacina:
					return "{0} LIKE {1}";
				case OperatorTypes.datum_je_rovne:
					// These date formats depend on the whole-day bounds set in GetWhereClause. {0}
					// appears twice because the column is compared with both bounds.
					return "{0} >= {1} AND {0} < {2}";
				case OperatorTypes.datum_je_rozne:
					return "{0} < {1} OR {0} >= {2}";
				case OperatorTypes.datum_je_mensie:
					return "{0} < {1}";
				case OperatorTypes.datum_je_mensie_rovne:
					return "{0} < {1}";
				case OperatorTypes.datum_je_vacsie:
					return "{0} >= {1}";
				case OperatorTypes.datum_je_vacsie_rovne:
					return "{0} >= {1}";
				case OperatorTypes.datum_je_medzi:
					return "{0} >= {1} AND {0} < {2}";
				case OperatorTypes.datum_nieje_medzi:
					return "{0} < {1} OR {0} >= {2}";
				case OperatorTypes.and:
					return "{0} AND {1}";
				case OperatorTypes.or:
					return "{0} OR {1}";
				case OperatorTypes.not:
					return "NOT {0}";
			}

			return null;
		}

		private static string GetNextParName()
		{
			var nextParNum = Interlocked.Increment(ref CCommandBuilderSelect.nextParNum);
			// The uint cast keeps names positive after the counter wraps, so int.MinValue becomes
			// "@Par2147483648".
			return "@Par" + (uint)nextParNum;
		}

		/// <summary>
		/// Returns true when thisOp binds more tightly than op, which means an op child under a
		/// thisOp parent needs parentheses. NOT outranks AND, OR and the date operators whose
		/// formats contain AND or OR. AND outranks OR and the date operators whose formats use OR.
		/// Every other pair returns false and gets no parentheses.
		/// </summary>
		private static bool HasPrecedenceOver(this OperatorTypes thisOp, OperatorTypes op)
		{
			switch (thisOp)
			{
				case OperatorTypes.not:
					switch (op)
					{
						case OperatorTypes.and:
						case OperatorTypes.or:
						case OperatorTypes.datum_je_rovne:
						case OperatorTypes.datum_je_rozne:
						case OperatorTypes.datum_je_medzi:
						case OperatorTypes.datum_nieje_medzi:
							return true;
					}
					return false;
				case OperatorTypes.and:
					switch (op)
					{
						case OperatorTypes.or:
						case OperatorTypes.datum_je_rozne:
						case OperatorTypes.datum_nieje_medzi:
							return true;
					}
					break;
			}
			return false;
		}
	}
}
