/*
 * Exercises the shared data-access helpers against the database that DatabaseFixture builds:
 * lookup by id, raw SQL, transactional batches, table queries with top, column, order and filter
 * arguments, serial codes built in SQL or by stored procedures, and the category service's save,
 * read and delete cycle. The fixture database is shared by every test in the class, and parallel
 * runs are disabled. Each test therefore uses its own tables, prefixes or keys, so that counts and
 * sequence numbers depend only on rows it wrote itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IxteNix;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>ComBase, SQLData, CategoryService and ActiveRecord through the stand-in.</summary>
    public class BaseJobTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Get accepts the key either as the int ID or as its string form, and both must resolve to
        /// the row just created.
        /// </summary>
        [Fact]
        public void GetFindsARowByIntOrStringId()
        {
            var shop = new CeErpShop { ShopName = "小店" };
            shop.Create();
            Assert.Equal("小店", CeErpShop.Get(shop.ID).ShopName);
            Assert.Equal("小店", CeErpShop.Get(shop.ID.ToString()).ShopName);
        }

        [Fact]
        public void RawSqlRunsOnTheActiveRecordConnection()
        {
            // The batch holds two statements, so the expected 2 is the combined affected-row count
            // of both inserts.
            Assert.Equal(2, ComBase<CeErpMethod>.ExecuteNonQuery("insert into CE_ErpMethod(con) values('a'); insert into CE_ErpMethod(con) values('b')"));
            Assert.Equal(2, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con in ('a','b')"));
            DataSet ds = ComBase<CeErpMethod>.ExecuteDataset("select con from CE_ErpMethod where con in ('a','b') order by con");
            // The rows are ordered by con, so index 1 holds 'b'.
            Assert.Equal("b", ds.Tables[0].Rows[1]["con"]);
            // MultiQuery is expected to return one DataTable per statement, and the second table's
            // single row carries the count under the alias n.
            DataSet two = ComBase<CeErpMethod>.MultiQuery("select * from CE_ErpMethod; select count(0) as n from CE_ErpMethod where con in ('a','b')");
            Assert.Equal(2, two.Tables.Count);
            Assert.Equal(2, two.Tables[1].Rows[0]["n"]);
        }

        [Fact]
        public void TransExecuteNonQueryLeavesNothingWhenTheBatchFailsPartWay()
        {
            // 'kept' is committed by its own call before the failing batch, so it must survive
            // that batch's rollback.
            ComBase<CeErpMethod>.TransExecuteNonQuery("insert into CE_ErpMethod(con) values('kept')");
            // The second statement targets a table that does not exist, so an exception must reach
            // the caller. The 'lost' insert that ran before it must be undone with the rest of the
            // transaction.
            Assert.ThrowsAny<Exception>(() => ComBase<CeErpMethod>.TransExecuteNonQuery(
                "insert into CE_ErpMethod(con) values('lost'); insert into NoSuchTable(x) values(1)"));
            Assert.Equal(1, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con='kept'"));
            Assert.Equal(0, ComBase<CeErpMethod>.ExecuteScalar("select count(0) from CE_ErpMethod where con='lost'"));
        }

        [Fact]
        public void SimpleQueryAndQueryReadTheTableWithTopFilterOrderAndWhere()
        {
            // The three rows are inserted out of alphabetical order, so any effect of the ordering
            // arguments shows in the results.
            foreach (string n in new[] { "c", "a", "b" })
                new CeErpMailInfo { name = n, code = "p" + n }.Create();
            DataTable all = ComBase<CeErpMailInfo>.SimpleQuery();
            Assert.Equal(3, all.Rows.Count);
            // The arguments are top count, column list, order and where clause. With name desc,
            // the first of the two rows is 'c', and only the name column comes back.
            DataTable top = ComBase<CeErpMailInfo>.SimpleQuery(2, "name", "name desc", "code<>'pz'");
            Assert.Equal(2, top.Rows.Count);
            Assert.Single(top.Columns);
            Assert.Equal("c", top.Rows[0]["name"]);
            Assert.Single(ComBase<CeErpMailInfo>.SimpleQuery("name='a'").Rows);
            // Query takes the same arguments. Excluding 'a' and ordering by name asc leaves 'b'
            // first, and its code is 'pb'.
            DataTable viewed = ComBase<CeErpMailInfo>.Query(1, "code", "name asc", "name<>'a'");
            Assert.Equal("pb", viewed.Rows[0]["code"]);
            Assert.Equal(2, ComBase<CeErpMailInfo>.Query("name<>'a'").Rows.Count);
        }

        [Fact]
        public void SerialCodesGiveTheNextAfterTheLargestStored()
        {
            // CreateCode puts the current yyMM between the prefix and a four-digit counter, so the
            // expected value is built from the clock.
            string month = DateTime.Now.ToString("yyMM");
            // With no stored tids, all three generators start at 1. CreateCode pads to four
            // digits, CreateNoPrevCode to five, and AutoCode to the width passed, here 3.
            Assert.Equal("BL" + month + "0001", ComBase<CeErpBill>.CreateCode("tid", "CE_ErpBill", "BL"));
            Assert.Equal("NP00001", ComBase<CeErpBill>.CreateNoPrevCode("tid", "CE_ErpBill", "NP"));
            Assert.Equal("AC001", ComBase<CeErpBill>.AutoCode("tid", "CE_ErpBill", "AC", 3));
            // The stored codes jump ahead of the current sequence, which shows that each generator
            // continues from the largest stored value. For example, NP00012 becomes NP00013, and
            // AC009 becomes AC010 within width 3.
            foreach (string tid in new[] { "BL" + month + "0007", "NP00012", "AC009" })
                new CeErpBill { tid = tid }.Create();
            Assert.Equal("BL" + month + "0008", ComBase<CeErpBill>.CreateCode("tid", "CE_ErpBill", "BL"));
            Assert.Equal("NP00013", ComBase<CeErpBill>.CreateNoPrevCode("tid", "CE_ErpBill", "NP"));
            Assert.Equal("AC010", ComBase<CeErpBill>.AutoCode("tid", "CE_ErpBill", "AC", 3));
        }

        [Fact]
        public void StoredProcedureCodesCountOn()
        {
            // These codes come from stored procedures whose counters persist between calls. The
            // result is the date part, then the letter, then a counter padded to the requested
            // width (4, then 2), so repeating a call gives the next number.
            Assert.Equal("24G0001", ComBase<CeErpBill>.GetGenCode("G", "24", 4));
            Assert.Equal("24G0002", ComBase<CeErpBill>.GetGenCode("G", "24", 4));
            Assert.Equal("24G01", ComBase<CeErpBill>.GetGenCode2("G", "24", 2));
            Assert.Equal("24G02", ComBase<CeErpBill>.GetGenCode2("G", "24", 2));
            // GetHid takes no width and pads to four digits. Its date part can be longer, as with
            // 2412.
            Assert.Equal("2412H0001", ComBase<CeErpBill>.GetHid("H", "2412"));
            Assert.Equal("2412H0002", ComBase<CeErpBill>.GetHid("H", "2412"));
        }

        [Fact]
        public void GetHidCountsOnOnlyWithYes()
        {
            // Builds the parameter set that gf_GetHid expects. The fifth parameter is the output
            // that receives the code, which is read back as peek[4].
            SqlParameter[] Pars(string update) => new[]
            {
                new SqlParameter("@compid", SqlDbType.NVarChar, 10) { Value = "01" },
                new SqlParameter("@ls_hid", SqlDbType.NVarChar, 10) { Value = "Q" },
                new SqlParameter("@indate", SqlDbType.NVarChar, 10) { Value = "X" },
                new SqlParameter("@inupd", SqlDbType.NVarChar, 10) { Value = update },
                new SqlParameter("@ls_rhid", SqlDbType.VarChar, 20) { Direction = ParameterDirection.Output },
            };
            // Called directly with @inupd 'no', the procedure returns XQ0001 without advancing the
            // counter. The following GetHid call therefore still gets XQ0001, and the second peek
            // shows that this call did advance the counter.
            SqlParameter[] peek = Pars("no");
            ComBase<CeErpBill>.ExecuteNonQueryStore("gf_GetHid", peek);
            Assert.Equal("XQ0001", peek[4].Value);
            Assert.Equal("XQ0001", ComBase<CeErpBill>.GetHid("Q", "X"));
            // A fresh array is built because the first array's output value is already set. The
            // dataset variant must fill the output parameter the same way.
            peek = Pars("no");
            ComBase<CeErpBill>.ExecuteDataSetStore("gf_GetHid", peek);
            Assert.Equal("XQ0002", peek[4].Value);
            Assert.Equal("XQ0002", ComBase<CeErpBill>.GetHid("Q", "X"));
        }

        [Fact]
        public void CategoryServiceSavesRenamesReadsAndDeletes()
        {
            // An id of 0 inserts a new row, while a non-zero id renames the row with that id.
            CategoryService.SaveCategory("CE_ErpProfession", "印刷", 0);
            DataTable rows = CategoryService.GetCategory("CE_ErpProfession", "name='印刷'");
            int id = Convert.ToInt32(rows.Rows[0]["ID"]);
            // The new name contains a single quote, which must reach the table intact because the
            // read-back compares it exactly.
            CategoryService.SaveCategory("CE_ErpProfession", "包装's", id);
            Assert.Equal("包装's", CategoryService.GetCategory("CE_ErpProfession", "id=" + id).Rows[0]["name"]);
            CategoryService.DelCategory("CE_ErpProfession", id);
            // After the delete, filtering by that id returns no rows.
            Assert.Equal(0, CategoryService.GetCategory("CE_ErpProfession", "id=" + id).Rows.Count);
        }
    }
}
