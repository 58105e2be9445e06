using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;

namespace SelneRia.POS.Core.Shared.Helpers.Database
{
    /// <summary>
    /// The connection a posting shares. Between StartPosting and StopDefer (or the end of the
    /// returned scope) every factory query runs on Connection, and with a transaction the writes
    /// are committed together, unless PostFail was called in between, which rolls them back.
    /// </summary>
    public sealed class ConnectionHelper
    {
        private static readonly ConnectionHelper instance = new ConnectionHelper();
        private TransactionScope scope;
        private bool failed;

        private ConnectionHelper()
        {
        }

        public static ConnectionHelper Instance
        {
            get { return instance; }
        }

        public SqlConnection Connection { get; private set; }

        public bool HasConnectionOpen
        {
            get { return this.Connection != null && this.Connection.State == ConnectionState.Open; }
        }

        public IDisposable StartPosting(bool useTransaction)
        {
            this.StopDefer();
            this.failed = false;
            if (useTransaction)
            {
                this.scope = new TransactionScope();
            }
            this.Connection = new SqlConnection(RHSettingsBase.ConnectionString);
            this.Connection.Open();
            return new PostingScope(this);
        }

        public void StopDefer()
        {
            // The scope ends while its connection is open (Mono's System.Transactions rolls back a
            // transaction that commits after its connection closed), and is let go even when ending it throws.
            var ending = this.scope;
            this.scope = null;
            try
            {
                if (ending != null)
                {
                    if (!this.failed)
                    {
                        ending.Complete();
                    }
                    ending.Dispose();
                }
            }
            finally
            {
                if (this.Connection != null)
                {
                    this.Connection.Dispose();
                    this.Connection = null;
                }
            }
        }

        public void PostFail(object reason)
        {
            this.failed = true;
        }

        private sealed class PostingScope : IDisposable
        {
            private readonly ConnectionHelper owner;

            public PostingScope(ConnectionHelper owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                this.owner.StopDefer();
            }
        }
    }
}
