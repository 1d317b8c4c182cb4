// Replaces Castle ActiveRecord (no registry serves it): the base classes of the entities, which hand
// each call to an NHibernate session (the scope's, inside a TransactionScope).
using System;
using System.Collections;
using NHibernate;
using NHibernate.Criterion;

namespace Castle.ActiveRecord
{
    /// <summary>A query that ExecuteQuery runs on a session.</summary>
    public interface IActiveRecordQuery
    {
        object Execute(ISession session);
    }

    public abstract class ActiveRecordBase
    {
        /// <summary>Opens a session (or joins the scope's), runs the work, flushes and closes.</summary>
        internal static TResult Run<TResult>(Type type, Func<ISession, TResult> work)
        {
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(type))
            {
                TResult result = work(session);
                session.Flush();
                return result;
            }
        }

        public static object ExecuteQuery(IActiveRecordQuery query)
        {
            return Run(typeof(object), query.Execute);
        }

        protected static void Update(object instance)
        {
            Run(instance.GetType(), s => { s.Update(instance); return 0; });
        }

        /// <summary>Inserts this object as a new row.</summary>
        public virtual void Create()
        {
            Run(GetType(), s => s.Save(this));
        }

        /// <summary>Writes this object over its stored row.</summary>
        public virtual void Update()
        {
            Update((object)this);
        }

        /// <summary>Inserts or updates, as the key tells.</summary>
        public virtual void Save()
        {
            Run(GetType(), s => { s.SaveOrUpdate(this); return 0; });
        }
    }

    public abstract class ActiveRecordBase<T> : ActiveRecordBase
    {
        /// <summary>The first row that matches, or null.</summary>
        public static T FindFirst(params ICriterion[] criteria)
        {
            return Run(typeof(T), s =>
            {
                ICriteria query = s.CreateCriteria(typeof(T)).SetMaxResults(1);
                foreach (ICriterion criterion in criteria) query.Add(criterion);
                IList rows = query.List();
                return rows.Count > 0 ? (T)rows[0] : default(T);
            });
        }

        public static T[] FindAll(params ICriterion[] criteria)
        {
            return Run(typeof(T), s =>
            {
                ICriteria query = s.CreateCriteria(typeof(T));
                foreach (ICriterion criterion in criteria) query.Add(criterion);
                IList rows = query.List();
                T[] result = new T[rows.Count];
                rows.CopyTo(result, 0);
                return result;
            });
        }

        /// <summary>Whether any row meets the HQL condition, with ? parameters in order.</summary>
        public static bool Exists(string filter, params object[] parameters)
        {
            return Run(typeof(T), s =>
            {
                IQuery query = s.CreateQuery("select count(*) from " + typeof(T).Name + " where " + filter);
                for (int i = 0; i < parameters.Length; i++) query.SetParameter(i, parameters[i]);
                return Convert.ToInt64(query.UniqueResult()) > 0;
            });
        }
    }
}

namespace Castle.ActiveRecord.Queries
{
    /// <summary>An HQL query with ? parameters whose result is an array of the query's type.</summary>
    public class SimpleQuery : IActiveRecordQuery
    {
        private readonly Type type;
        private readonly string hql;
        private readonly object[] parameters;

        public SimpleQuery(Type type, string hql, params object[] parameters)
        {
            this.type = type;
            this.hql = hql;
            this.parameters = parameters;
        }

        public object Execute(ISession session)
        {
            IQuery query = session.CreateQuery(hql);
            for (int i = 0; i < parameters.Length; i++) query.SetParameter(i, parameters[i]);
            IList rows = query.List();
            Array result = Array.CreateInstance(type, rows.Count);
            rows.CopyTo(result, 0);
            return result;
        }
    }
}
