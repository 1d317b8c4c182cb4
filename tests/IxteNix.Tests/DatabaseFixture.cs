using System;
using System.Collections.Generic;
using System.IO;
using Castle.ActiveRecord;
using SQLData;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxteNix.Tests
{
    /// <summary>
    /// The caller's part, per test class: the SQL Server stand-in on a free port with a fresh database
    /// from src/schema.sql, ActiveRecord started on it and DbHelper's connection string set.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        private readonly TdsServer server;

        public DatabaseFixture()
        {
            server = new TdsServer(0, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            ConnectionString = server.ConnectionString;
            ActiveRecordStarter.Initialize(typeof(SUser).Assembly, new Dictionary<string, string>
            {
                ["connection.provider"] = "NHibernate.Connection.DriverConnectionProvider",
                ["connection.driver_class"] = "NHibernate.Driver.SqlClientDriver",
                ["dialect"] = "NHibernate.Dialect.MsSql2008Dialect",
                ["connection.connection_string"] = ConnectionString,
                ["hbm2ddl.keywords"] = "none",
            });
            DbHelper.ConnectionString = ConnectionString;
        }

        public string ConnectionString { get; }

        public void Dispose() => server.Dispose();
    }
}
