// Stand-in for Microsoft SQL Server, which can't be had here: the console start,
// dotnet run --project stubs/SqlServer -- <port> <schema.sql>
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServerStandIn <port> [schema.sql]");
                return 2;
            }
            string schema = args.Length > 1 ? File.ReadAllText(args[1]) : null;
            // The data is lost when the process exits, unlike SQL Server, which keeps its
            // databases on disk.
            using (var server = new TdsServer(port, schema))
            {
                Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port + " (data in memory)");
                Console.WriteLine(server.ConnectionString);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
            return 0;
        }
    }
}
