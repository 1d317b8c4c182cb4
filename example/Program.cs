using System;
using System.Collections.Generic;
using System.Data;
using Castle.ActiveRecord;
using IxteNix;
using SQLData;

namespace IxteNix.Example
{
    /// <summary>
    /// The caller's part: start the library on a database given by its connection string, then run a
    /// few jobs and print what comes back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- \"<SQL Server connection string>\"");
                return 2;
            }
            ActiveRecordStarter.Initialize(typeof(SUser).Assembly, new Dictionary<string, string>
            {
                ["connection.provider"] = "NHibernate.Connection.DriverConnectionProvider",
                ["connection.driver_class"] = "NHibernate.Driver.SqlClientDriver",
                ["dialect"] = "NHibernate.Dialect.MsSql2008Dialect",
                ["connection.connection_string"] = args[0],
                ["hbm2ddl.keywords"] = "none",
            });
            DbHelper.ConnectionString = args[0];

            // A menu module, its four operation children, and an organisation's grants read back.
            var module = new CeErpModular { Name = "订单管理", Tag = "order", Url = "/order", Sort = 1 };
            module.Create();
            CeErpModular.BuilderOperate(module.ID.ToString());
            foreach (DataRow row in DicSysBase.GetTable("CE_ErpModular", "ParentID=" + module.ID).Rows)
                Console.WriteLine("operation: " + row["Name"] + " " + row["Tag"]);
            CeErpPermission.SaveOrgPermission("1", module.ID.ToString());
            foreach (DataRow row in CeErpModular.GetOrgModular("1").Rows)
                Console.WriteLine("organisation 1 may use: " + row["Name"] + " " + row["Url"]);

            // A user registers, then logs in by mobile and password.
            SUser.UserSave(new SUser { NickName = "小明", Mobile = "13800000000", Email = "xm@example.com", PassWord = "secret" }, "127.0.0.1", "ticket-1");
            SUser user = SUser.UserLogin("13800000000", "secret", "127.0.0.1", "ticket-2");
            Console.WriteLine("logged in: " + (user == null ? "no" : user.NickName + " (id " + user.ID + ")"));

            // An order cell stored and found by its ctid.
            new CeErpTradeCell { ctid = "C1_10001", tid = "10001", seller_memo = "加急" }.Save();
            CeErpTradeCell cell = CeErpTradeCell.GetByCtid("C1_10001");
            Console.WriteLine("order cell: " + cell.ctid + " tid " + cell.tid + " memo " + cell.seller_memo + " id " + cell.ID);
            return 0;
        }
    }
}
