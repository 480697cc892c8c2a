using System;
using Npgsql;

namespace DbObjectsPg
{
	public class ZdravotnaPoistovnaView
	{
		/// <summary>
		/// True when at least one CZP row has the given Kod. It runs on the caller's connection and
		/// transaction, and count(*) comes back as bigint, hence the Int64 conversion.
		/// </summary>
		internal static bool Exists(string kod, ATransaction t)
		{
			NpgsqlCommand command = new NpgsqlCommand("SELECT count(*) from CZP where Kod = @Kod", t.Connection, (NpgsqlTransaction)t);
			command.Parameters.AddWithValue("@Kod", kod);
			return Convert.ToInt64(command.ExecuteScalar()) > 0;
	
		}
	}
}
