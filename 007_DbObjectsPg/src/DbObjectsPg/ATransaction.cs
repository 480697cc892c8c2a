/*
 * Wraps an Npgsql connection and, usually, a transaction opened on it, so that callers can commit
 * or roll back one unit of work and build commands already bound to it. The constructors either
 * open a connection through AConnection or take one from the caller, and then begin the
 * transaction. Commit or Rollback ends it, clears both handles, closes the connection when
 * CloseConnectionOnFinish is set and raises Finished. Dispose and the finalizer roll back a
 * transaction that is still open. A small lock-guarded key/value table lets callers attach data to
 * the transaction.
 */
using System;

using System.Data;
using System.Data.Common;

using Npgsql;
using NpgsqlTypes;

using Zalnerix.Collections;
using Zalnerix;
using DbObjects;

using System.Runtime.Remoting;

namespace DbObjectsPg
{
	public class ATransaction : MarshalByRefObject, IDbTransaction
	{
		private Hashtable<string, object> _data;
		private NpgsqlConnection _sqlConn;
		private NpgsqlTransaction _sqlTran;
		private TransactionState _state;
		/// <summary>
		/// When true, which is the default, Commit, Rollback and Dispose close the connection. Set
		/// it to false to keep a caller-supplied connection open after the transaction ends.
		/// </summary>
		bool closeConnectionOnFinish = true;
		/// <summary>
		/// Guards the lazy creation of _data and every read and write of it in GetData and SetData.
		/// </summary>
		object _lockObject = new object();

		public ATransaction(System.Data.IsolationLevel iso)
		{
			try
			{
				_sqlConn = AConnection.OpenSqlConnection();
				_sqlTran = _sqlConn.BeginTransaction(iso);
				_state = TransactionState.Opened;
			}
			catch (NpgsqlException e)
			{
				// The original exception is rethrown unless TryGetUserExceptionOnCreation supplies
				// a replacement.
				var userEx = TryGetUserExceptionOnCreation(e);
				if (userEx != null)
					throw userEx;
				throw;
			}
		}

		public ATransaction()
            : this(AConnection.OpenSqlConnection(), true)
        {
        }

		public ATransaction(NpgsqlConnection conn)
			: this(conn, true)
		{ }

		protected ATransaction(NpgsqlConnection conn, bool createTransaction)
		{
			if (conn == null)
				throw new ArgumentNullException("conn");

			try
			{
				_sqlConn = conn;
				if (createTransaction)
				{
                    // Transactions begun through this constructor use RepeatableRead, unlike the
                    // public constructor, which takes an explicit level.
                    _sqlTran = _sqlConn.BeginTransaction(IsolationLevel.RepeatableRead);
				}
                // State is Opened even when createTransaction is false and no transaction exists,
                // so Dispose relies on _sqlTran being null to skip the rollback.
                _state = TransactionState.Opened;
            }
			catch (NpgsqlException e)
			{
				var userEx = TryGetUserExceptionOnCreation(e);
				if (userEx != null)
					throw userEx;
				throw;
			}
		}

	    protected ATransaction(bool createTransaction) : this(AConnection.OpenSqlConnection(), createTransaction)
	    {
    
	    }

		~ATransaction()
		{
			Dispose(false);
		}

		/// <summary>
		/// Lets an ATransaction be assigned wherever an NpgsqlTransaction is expected, as
		/// CreateCommand does with cmd.Transaction = this. After Commit or Rollback it yields null.
		/// </summary>
		public static implicit operator NpgsqlTransaction(ATransaction t)
		{
			return t._sqlTran;
		}

		public event EventHandler Finished;

		public bool CloseConnectionOnFinish
		{
			get
			{
				return this.closeConnectionOnFinish;
			}
			set
			{
				this.closeConnectionOnFinish = value;
			}
		}

		public virtual NpgsqlConnection Connection
		{
			get
			{
				return this._sqlConn;
			}
			protected set
			{
				this._sqlConn = value;
			}
		}

		public virtual IsolationLevel IsolationLevel
		{
			get
			{
				return _sqlTran.IsolationLevel;
			}
		}

		public TransactionState State
		{
			get
			{
				return this._state;
			}
			protected set
			{
				this._state = value;
			}
		}

		virtual public void Commit()
		{
			// If the commit throws, the state stays Opened and _sqlTran stays set, so a later
			// Dispose rolls the transaction back.
			_sqlTran.Commit();
			_state = TransactionState.Commited;
			// Clearing the handle before Finished is raised means that a later Dispose finds
			// nothing to roll back.
			_sqlTran = null;
			if (CloseConnectionOnFinish)
				_sqlConn.Close();
			_sqlConn = null;

			OnFinished(EventArgs.Empty);
		}

		public NpgsqlCommand CreateCommand(string cmdText)
        {
            return AConnection.CreateSqlCommand(cmdText, this);
        }

		public NpgsqlCommand CreateCommand(string cmdText, int timeout)
        {
            return AConnection.CreateSqlCommand(cmdText, this, timeout);
        }

		public NpgsqlCommand CreateCommand(int timeout)
        {
			var cmd = AConnection.CreateSqlCommand(timeout);
			cmd.Connection = this.Connection;
			cmd.Transaction = this;
            return cmd;
        }
        
        public NpgsqlCommand CreateCommand()
        {
			var cmd = AConnection.CreateSqlCommand();
			cmd.Connection = this.Connection;
			cmd.Transaction = this;
            return cmd;
        }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public bool GetApplicationLock(string resourceName)
		{
			int res = GetApplicationLock(resourceName, LockMode.Transaction, 0);
			// A non-negative result means the lock was granted and -1 means it was not. Any other
			// code becomes an ApplicationLockException.
			if (res >= 0)
				return true;

			if (res == -1)
				return false;

			throw new ApplicationLockException(res);
		}

		public object GetData(string key)
		{
			lock (this._lockObject)
			{
				if (this._data != null)
				{
					return this._data[key];
				}

				return null;
			}
		}

		virtual public void Rollback()
		{
		    // An InvalidOperationException from the rollback is swallowed, so the cleanup below
		    // still runs and Finished is still raised.
		    try
		    {
                _sqlTran.Rollback();
		    }
		    catch (InvalidOperationException)
		    {
		    }
            
			_state = TransactionState.RolledBack;
			_sqlTran = null;
			if (CloseConnectionOnFinish)
				_sqlConn.Close();
			_sqlConn = null;

			OnFinished(EventArgs.Empty);
		}

		public void SetData(string key, object value)
		{
			lock (this._lockObject)
			{
				// The table is created on the first SetData, so GetData returns null until then.
				if (this._data == null)
				{
					this._data = new Hashtable<string, object>();
				}
				this._data[key] = value;
			}
		}

		protected static ATransaction CreateTransaction(NpgsqlConnection conn)
		{
			return new ATransaction(conn);
		}

		virtual protected void Dispose(bool disposing)
		{
			// Rollback clears _sqlTran and _sqlConn, so after it runs the steps below find nothing
			// left to dispose or close.
			if ((_sqlTran != null) && (this.State == TransactionState.Opened))
				this.Rollback();

			if (disposing && _sqlTran != null)
			{
				_sqlTran.Dispose();
			}
			_sqlTran = null;

			// Only an explicit Dispose touches the transaction and the connection; a finalizer
			// pass just drops the references.
			if (disposing && _sqlConn != null && CloseConnectionOnFinish)
			{
				_sqlConn.Close();
			}
			_sqlConn = null;
		}

		System.Data.IDbConnection IDbTransaction.Connection
		{
			get
			{
				return this.Connection;
			}
		}

		protected int GetApplicationLock(string resourceName, LockMode lockMode, int lockTimeout)
		{
			throw new NotImplementedException("Není implementováno pro postgresql");
		}

		protected virtual void OnFinished(EventArgs e)
		{
			if (Finished != null)
				Finished(this, e);
		}

	    private UserException TryGetUserExceptionOnCreation(NpgsqlException e)
	    {
		    return null;
	    }
	}
}
