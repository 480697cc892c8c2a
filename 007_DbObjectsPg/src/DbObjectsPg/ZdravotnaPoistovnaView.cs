using System;
using Npgsql;

namespace DbObjectsPg
{
	public class ZdravotnaPoistovnaView
	{
		/// <summary>
		/// True when at least one TZZ row has the given ICZ. It runs on the caller's connection and
		/// transaction, and count(*) comes back as bigint, hence the Int64 conversion.
		/// </summary>
		internal static bool Exists(string icz, ATransaction t)
		{
			NpgsqlCommand command = new NpgsqlCommand("SELECT count(*) from TZZ where ICZ = @ICZ", t.Connection, (NpgsqlTransaction)t);
			command.Parameters.AddWithValue("@ICZ", icz);
			return Convert.ToInt64(command.ExecuteScalar()) > 0;
	
		}
	}
}
