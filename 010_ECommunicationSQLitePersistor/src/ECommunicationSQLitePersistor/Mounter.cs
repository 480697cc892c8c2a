/*
 * Attaches the named database to the SQL client on construction and detaches it on Dispose, so a
 * using block bounds the attachment.
 */
using System;

namespace ECommunicationSQLitePersistor {
	public class Mounter : IDisposable {
		string database;
		MSQL.ISqlClient provider;
		public Mounter( MSQL.ISqlClient provider, string database, string serverAddress) {
			this.provider = provider;
			this.database = database;
			this.provider.Attach(this.database,serverAddress);
		}
		public void Dispose() {
			provider.Detach(database);
		}
	}
	
}
