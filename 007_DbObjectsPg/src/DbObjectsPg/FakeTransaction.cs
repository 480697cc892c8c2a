/*
 * Commit and Rollback send nothing to the database: they only set State, close the connection if
 * CloseConnectionOnFinish asks for it, drop the connection and raise Finished, so listeners such
 * as a collection's commit handler still run. GetRealTransaction must be called before either of
 * them, since both set Connection to null.
 */
using System;
using System.Data;

using DbObjects;

using Npgsql;

namespace DbObjectsPg
{
    /// <summary>
    /// Slúži na posielanie transakcie ako parametra funkcie, keď nechceme, aby sa ukončila po vyvolaní tejto funkcie.
    /// </summary>
    public class FakeTransaction : ATransaction
    {
        #region Constructors
        public FakeTransaction()
            : base(false)
        {
        }
        public FakeTransaction(NpgsqlConnection conn)
            : base(conn, false)
        {
        }
        #endregion

        #region Properties
        public override IsolationLevel IsolationLevel
        {
            get
            {
                return IsolationLevel.Unspecified;
            }
        }
        #endregion

        #region Methods
        public override void Commit()
        {
            State = TransactionState.Committed;
            if (CloseConnectionOnFinish)
                Connection.Close();
            Connection = null;
            OnFinished(EventArgs.Empty);
        }
        public ATransaction GetRealTransaction()
        {
            ATransaction t = CreateTransaction(Connection);
            // Finishing the returned transaction leaves the shared connection open.
            t.CloseConnectionOnFinish = false;
            return t;
        }
        public override void Rollback()
        {
            State = TransactionState.RolledOut;
            if (CloseConnectionOnFinish && (Connection != null))
                Connection.Close();
            Connection = null;
            OnFinished(EventArgs.Empty);
        }
        #endregion
    }
}
