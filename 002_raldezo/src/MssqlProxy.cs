/*
 * Implements the SOAP proxy interface by running a stored procedure on a SQL Server connection
 * handed in by the caller. The call arguments go in as named parameters, and the response is read
 * back from an output parameter. The connection is used as given: it is neither opened nor
 * disposed here.
 */
#region " Using "

using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

#endregion

namespace raldezo
{
    public class MssqlProxy : IHttpProxy
    {
        private SqlConnection con;

        public MssqlProxy(object connectionObject)
        {
            // A direct cast, so any object that is not a SqlConnection fails here with
            // InvalidCastException rather than at first use.
            con = (SqlConnection)connectionObject;
        }

        #region IHttpProxy Members

        public Products Product
        {
            get { return Products.DENTIST; }
        }

        public string ProductName
        {
            get { return "DENIST+"; }
        }

        public string ServerName
        {
            // Returns the full connection string, not only a server name.
            get { return con.ConnectionString; }
        }

        public void WebInvokeSoap(
            string dir,
            int timeout,
            out string outStream,
            string inStream,
            string soapAction,
            string username,
            string password)
        {
            // When the switch is on, logs the input body and user name but not the password.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+MssqlProxy.WebInvokeSoap|{1}|{2}|{3}|{4}|{5}|{6}", ssIntf.DisplayName, DateTime.Now.ToString("s"), dir, timeout, inStream, soapAction, username));

            // Set first so the out parameter has a value on every return path.
            outStream = null;
            using (SqlCommand cmd = con.CreateCommand())
            {
                cmd.Parameters.AddWithValue("dir", dir);
                cmd.Parameters.AddWithValue("timeout", timeout);
                // NText output parameter with no explicit size; the procedure fills it with the
                // response.
                cmd.Parameters.Add("outStream", SqlDbType.NText).Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("inStream", inStream);
                cmd.Parameters.AddWithValue("soapAction", soapAction);
                cmd.Parameters.AddWithValue("username", username);
                cmd.Parameters.AddWithValue("password", password);

                cmd.CommandType = CommandType.StoredProcedure;
                // The connection has to be open already, since nothing here opens it.
                cmd.ExecuteNonQuery();
                // A database NULL comes back as DBNull, which the as-cast turns into null.
                outStream = cmd.Parameters["outStream"].Value as string;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-MssqlProxy.WebInvokeSoap|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

        }

        #endregion

        /// <summary>
        /// Enabled by default ("1") unless configuration overrides the switch named after the
        /// lowercase class name.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(
                                                      typeof(MssqlProxy).Name.ToLowerInvariant(),
                                                      "Protokoluje rozhranni " + typeof(MssqlProxy),
                                                      "1");
    }
}
