using System;
using System.Data;
using System.Data.SqlClient;
using IxteNix;
using NHibernate.Criterion;
using SQLData;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>ComBase, SQLData, CategoryService and ActiveRecord through the stand-in.</summary>
    public class BaseJobTests : IClassFixture<DatabaseFixture>
    {
        [Fact]
        public void ActiveRecordCreatesFindsUpdatesAndQueries()
        {
            var shop = new CeErpShop { ShopName = "小店" };
            shop.Create();
            Assert.True(shop.ID > 0);
            shop.AppSecret = "k1";
            shop.Update();
            Assert.Equal("k1", CeErpShop.FindFirst(Expression.Eq("ShopName", "小店")).AppSecret);
            Assert.Single(CeErpShop.FindAll(Expression.Eq("AppSecret", "k1")));
            Assert.True(CeErpShop.Exists("ShopName=?", "小店"));
            Assert.False(CeErpShop.Exists("ShopName=?", "nobody"));
            Assert.Null(CeErpShop.FindFirst(Expression.Eq("ShopName", "nobody")));
            Assert.Equal(shop.ID, CeErpShop.Get(shop.ID).ID);
        }

        [Fact]
        public void RawSqlRunsOnTheActiveRecordConnection()
        {
            Assert.Equal(2, ComBase<CeErpMethod>.ExecuteNonQuery("insert into CE_ErpMethod(con) values('a'); insert into CE_ErpMethod(con) values('b')"));
            Assert.Equal(2, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con in ('a','b')"));
            DataSet ds = ComBase<CeErpMethod>.ExecuteDataset("select con from CE_ErpMethod where con in ('a','b') order by con");
            Assert.Equal("b", ds.Tables[0].Rows[1]["con"]);
            DataSet two = ComBase<CeErpMethod>.MultiQuery("select * from CE_ErpMethod; select count(0) as n from CE_ErpMethod where con in ('a','b')");
            Assert.Equal(2, two.Tables.Count);
            Assert.Equal(2, two.Tables[1].Rows[0]["n"]);
        }

        [Fact]
        public void TransExecuteNonQueryLeavesNothingWhenTheBatchFailsPartWay()
        {
            ComBase<CeErpMethod>.TransExecuteNonQuery("insert into CE_ErpMethod(con) values('kept')");
            Assert.ThrowsAny<Exception>(() => ComBase<CeErpMethod>.TransExecuteNonQuery(
                "insert into CE_ErpMethod(con) values('lost'); insert into NoSuchTable(x) values(1)"));
            Assert.Equal(1, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con='kept'"));
            Assert.Equal(0, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con='lost'"));
        }

        [Fact]
        public void DbConnRunsSqlAndStoredProceduresWithOutputParameters()
        {
            IDataAccess db = DbHelper.DbConn;
            Assert.Equal(1, db.ExecuteNonQuery("insert into CE_ErpProfession(name) values('设计')"));
            Assert.Equal("设计", db.ExecuteScalar("select name from CE_ErpProfession"));
            Assert.Equal(1, db.ExecuteDataset("select * from CE_ErpProfession").Tables[0].Rows.Count);
            var pars = new[]
            {
                new SqlParameter("@tag", SqlDbType.VarChar, 20) { Value = "T" },
                new SqlParameter("@prefix", SqlDbType.VarChar, 20) { Value = "P" },
                new SqlParameter("@codelen", SqlDbType.Int) { Value = 3 },
                new SqlParameter("@otag", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output },
            };
            db.ExecuteScalar(CommandType.StoredProcedure, "sp_getgencode", pars);
            Assert.Equal("PT001", pars[3].Value);
            object count = db.ExecuteScalar(CommandType.Text, "select count(0) from CE_ErpProfession where name=@n", new SqlParameter("@n", "设计"));
            Assert.Equal(1, count);
        }

        [Fact]
        public void SimpleQueryAndQueryReadTheTableWithTopFilterOrderAndWhere()
        {
            foreach (string n in new[] { "c", "a", "b" })
                new CeErpMailInfo { name = n, code = "p" + n }.Create();
            DataTable all = ComBase<CeErpMailInfo>.SimpleQuery();
            Assert.Equal(3, all.Rows.Count);
            DataTable top = ComBase<CeErpMailInfo>.SimpleQuery(2, "name", "name desc", "code<>'pz'");
            Assert.Equal(2, top.Rows.Count);
            Assert.Single(top.Columns);
            Assert.Equal("c", top.Rows[0]["name"]);
            Assert.Single(ComBase<CeErpMailInfo>.SimpleQuery("name='a'").Rows);
            DataTable viewed = ComBase<CeErpMailInfo>.Query(1, "code", "name asc", "name<>'a'");
            Assert.Equal("pb", viewed.Rows[0]["code"]);
            Assert.Equal(2, ComBase<CeErpMailInfo>.Query("name<>'a'").Rows.Count);
        }

        [Fact]
        public void SerialCodesGiveTheNextAfterTheLargestStored()
        {
            string month = DateTime.Now.ToString("yyMM");
            Assert.Equal("BL" + month + "0001", ComBase<CeErpBill>.CreateCode("tid", "CE_ErpBill", "BL"));
            Assert.Equal("NP00001", ComBase<CeErpBill>.CreateNoPrevCode("tid", "CE_ErpBill", "NP"));
            Assert.Equal("AC001", ComBase<CeErpBill>.AutoCode("tid", "CE_ErpBill", "AC", 3));
            foreach (string tid in new[] { "BL" + month + "0007", "NP00012", "AC009" })
                new CeErpBill { tid = tid }.Create();
            Assert.Equal("BL" + month + "0008", ComBase<CeErpBill>.CreateCode("tid", "CE_ErpBill", "BL"));
            Assert.Equal("NP00013", ComBase<CeErpBill>.CreateNoPrevCode("tid", "CE_ErpBill", "NP"));
            Assert.Equal("AC010", ComBase<CeErpBill>.AutoCode("tid", "CE_ErpBill", "AC", 3));
        }

        [Fact]
        public void StoredProcedureCodesCountOn()
        {
            Assert.Equal("24G0001", ComBase<CeErpBill>.GetGenCode("G", "24", 4));
            Assert.Equal("24G0002", ComBase<CeErpBill>.GetGenCode("G", "24", 4));
            Assert.Equal("24G01", ComBase<CeErpBill>.GetGenCode2("G", "24", 2));
            Assert.Equal("24G02", ComBase<CeErpBill>.GetGenCode2("G", "24", 2));
            Assert.Equal("2412H0001", ComBase<CeErpBill>.GetHid("H", "2412"));
            Assert.Equal("2412H0002", ComBase<CeErpBill>.GetHid("H", "2412"));
        }

        [Fact]
        public void GetHidCountsOnOnlyWithYes()
        {
            SqlParameter[] Pars(string update) => new[]
            {
                new SqlParameter("@compid", SqlDbType.NVarChar, 10) { Value = "01" },
                new SqlParameter("@ls_hid", SqlDbType.NVarChar, 10) { Value = "Q" },
                new SqlParameter("@indate", SqlDbType.NVarChar, 10) { Value = "X" },
                new SqlParameter("@inupd", SqlDbType.NVarChar, 10) { Value = update },
                new SqlParameter("@ls_rhid", SqlDbType.VarChar, 20) { Direction = ParameterDirection.Output },
            };
            SqlParameter[] peek = Pars("no");
            ComBase<CeErpBill>.ExecuteNonQueryStore("gf_GetHid", peek);
            Assert.Equal("XQ0001", peek[4].Value);
            Assert.Equal("XQ0001", ComBase<CeErpBill>.GetHid("Q", "X"));
            peek = Pars("no");
            ComBase<CeErpBill>.ExecuteDataSetStore("gf_GetHid", peek);
            Assert.Equal("XQ0002", peek[4].Value);
            Assert.Equal("XQ0002", ComBase<CeErpBill>.GetHid("Q", "X"));
        }

        [Fact]
        public void CategoryServiceSavesRenamesReadsAndDeletes()
        {
            CategoryService.SaveCategory("CE_ErpProfession", "印刷", 0);
            DataTable rows = CategoryService.GetCategory("CE_ErpProfession", "name='印刷'");
            int id = Convert.ToInt32(rows.Rows[0]["ID"]);
            CategoryService.SaveCategory("CE_ErpProfession", "包装's", id);
            Assert.Equal("包装's", CategoryService.GetCategory("CE_ErpProfession", "id=" + id).Rows[0]["name"]);
            CategoryService.DelCategory("CE_ErpProfession", id);
            Assert.Equal(0, CategoryService.GetCategory("CE_ErpProfession", "id=" + id).Rows.Count);
        }
    }
}
