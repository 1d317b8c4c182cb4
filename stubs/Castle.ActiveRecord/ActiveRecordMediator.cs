// Replaces Castle ActiveRecord (no registry serves it): hands out NHibernate sessions on the one
// database, joined to the TransactionScope that is open on this thread.
using System;
using NHibernate;

namespace Castle.ActiveRecord
{
    public static class ActiveRecordMediator
    {
        private static readonly SessionFactoryHolder holder = new SessionFactoryHolder();

        public static SessionFactoryHolder GetSessionFactoryHolder()
        {
            return holder;
        }
    }

    public class SessionFactoryHolder
    {
        /// <summary>A session for any type, mapped or not; inside a scope it shares the scope's connection and transaction.</summary>
        public ISession CreateSession(Type type)
        {
            TransactionScope scope = TransactionScope.Current;
            if (scope != null)
                return scope.Session.SessionWithOptions().Connection().OpenSession();
            if (ActiveRecordStarter.Factory == null)
                throw new InvalidOperationException("ActiveRecordStarter.Initialize has not been called");
            return ActiveRecordStarter.Factory.OpenSession();
        }
    }

    /// <summary>What runs inside the scope commits or rolls back as one.</summary>
    public class TransactionScope : IDisposable
    {
        [ThreadStatic] private static TransactionScope current;
        private readonly TransactionScope outer;
        private readonly ITransaction transaction;
        private bool commit, rollBack;

        internal static TransactionScope Current => current;
        internal ISession Session { get; }

        public TransactionScope()
        {
            Session = ActiveRecordStarter.Factory.OpenSession();
            outer = current;
            transaction = Session.BeginTransaction();
            current = this;
        }

        public void VoteCommit() { commit = true; }

        public void VoteRollBack() { rollBack = true; }

        public void Dispose()
        {
            current = outer;
            try
            {
                if (commit && !rollBack)
                {
                    Session.Flush();
                    transaction.Commit();
                }
                else
                    transaction.Rollback();
            }
            finally
            {
                Session.Dispose();
            }
        }
    }
}
