/*
 * Covers the order-side entities. Each test creates rows with Create, then calls the static
 * finders, status setters and delete helpers, and checks that a matching key returns the row and a
 * missing one returns null. Cell stores a CeErpTradeCell with only its keys set. The closing
 * theory hands an entity type, a static delete method name and the property it deletes by to
 * DelCases.Check.
 */
using System;
using System.Data;
using IxteNix;
using NHibernate.Criterion;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part D: orders.</summary>
    public class OrderTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Unset keys default to empty strings, so a cell has no parent or order number unless one
        /// is given.
        /// </summary>
        private static CeErpTradeCell Cell(string ctid, string tid = "", string ptid = "", string orderSn = "")
        {
            var c = new CeErpTradeCell { ctid = ctid, tid = tid, ptid = ptid, OrderSn = orderSn };
            c.Create();
            return c;
        }

        [Fact]
        public void TradeAndCellFindersAndTheCellsTrade()
        {
            new CeErpTrade { tid = "T1", buyer_nick = "买家", payment = 9.5 }.Create();
            Cell("C1_555", "T1", "", "SN1");
            // This cell points at tid T404, for which no trade exists, so its Trade is null.
            Cell("777", "T404");
            Assert.Equal(9.5, CeErpTrade.Get("T1").payment);
            Assert.Null(CeErpTrade.Get("T2"));
            Assert.Equal("T1", CeErpTrade.GetByName("买家").tid);
            Assert.Null(CeErpTrade.GetByName("无"));

            // GetByTid returns the cell whose tid matches, and its Trade loads the matching
            // CeErpTrade row.
            CeErpTradeCell cell = CeErpTradeCell.GetByTid("T1");
            Assert.Equal("C1_555", cell.ctid);
            Assert.Equal("买家", cell.Trade.buyer_nick);
            Assert.Null(CeErpTradeCell.GetByTid("none"));
            Assert.Null(CeErpTradeCell.GetByCtid("777").Trade);
            // GetByCtid needs the whole ctid: C1 alone finds nothing.
            Assert.Null(CeErpTradeCell.GetByCtid("C1"));
            // GetByCtid_M matches the part after the prefix as well as the full ctid. So 555 and
            // C1_555 both find C1_555, plain 777 is found, and 888 matches no cell.
            Assert.Equal("C1_555", CeErpTradeCell.GetByCtid_M("555").ctid);
            Assert.Equal("C1_555", CeErpTradeCell.GetByCtid_M("C1_555").ctid);
            Assert.Equal("777", CeErpTradeCell.GetByCtid_M("777").ctid);
            Assert.Null(CeErpTradeCell.GetByCtid_M("888"));
            Assert.Equal("C1_555", CeErpTradeCell.GetByCode("SN1").ctid);
            Assert.Null(CeErpTradeCell.GetByCode("SN2"));
            Assert.True(cell.ID > 0);
            // Get with a missing key such as -1 returns null instead of throwing.
            Assert.Equal("C1_555", CeErpTradeCell.Get(cell.ID).ctid);
            Assert.Null(CeErpTradeCell.Get(-1));
        }

        [Fact]
        public void UpdateRelationOrderAddsABuChaJiaRowPerLinkedCell()
        {
            Cell("R1", ptid: "900");
            Cell("R2", ptid: "900");
            // Both cells carry ptid 900, the number in C1_900, so two S_BuChaJia rows are written
            // with that ctid.
            CeErpTradeCell.UpdateRelationOrder("C1_900");
            Assert.Equal(2, ComBase<CeErpTradeCell>.ExecuteScalar("select count(0) from S_BuChaJia where ctid='C1_900'"));
            // S_900, an empty string and 901 add nothing: the table still holds exactly two rows.
            CeErpTradeCell.UpdateRelationOrder("S_900");
            CeErpTradeCell.UpdateRelationOrder("");
            CeErpTradeCell.UpdateRelationOrder("901");
            Assert.Equal(2, ComBase<CeErpTradeCell>.ExecuteScalar("select count(0) from S_BuChaJia"));
            // Null input throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => CeErpTradeCell.UpdateRelationOrder(null));
        }

        [Fact]
        public void CreateInfoStoresTheExtraRows()
        {
            // createInfo stores the given order type and sets orderFrom to 10.
            CeErpTradeCellExtend.createInfo("E1", 20);
            CeErpTradeCellExtend ext = CeErpTradeCellExtend.getByTid("E1");
            Assert.Equal(20, ext.orderType);
            Assert.Equal(10, ext.orderFrom);
            Assert.Null(CeErpTradeCellExtend.getByTid("E2"));
            CeErpSukuraData.createInfo("S1", 3);
            Assert.Equal(3, CeErpSukuraData.FindFirst(Expression.Eq("tid", "S1")).type);
        }

        [Fact]
        public void TradeLogsAreAddedAndCountedByState()
        {
            // This creates two logs for L1, with states 4 and 5; only the second carries text.
            CeErpTradeLog.AddLog("L1", 4, 7);
            CeErpTradeLog.AddLog("L1", 5, 7, "改价");
            // GetByTidAndStatus returns a count: 1 for state 5 and 0 for a state never logged.
            Assert.Equal(1, CeErpTradeLog.GetByTidAndStatus("L1", 5));
            Assert.Equal(0, CeErpTradeLog.GetByTidAndStatus("L1", 6));
            Assert.Equal("改价", CeErpTradeLog.FindFirst(Expression.Eq("OrderState", 5)).Con);
        }

        [Fact]
        public void SpuAndSendOrderInfoSyncFlags()
        {
            var spu = new CeErpTradeSpu { spuId = "SPU1", tid = "T9" };
            spu.Create();
            Assert.Equal("T9", CeErpTradeSpu.GetBySpuId("SPU1").tid);
            Assert.Null(CeErpTradeSpu.GetBySpuId("SPU2"));
            // Both setters take the id as a string. The message keeps its apostrophe, so the text
            // round-trips as written.
            CeErpTradeSpu.updateAsync(spu.ID.ToString());
            CeErpTradeSpu.updateError(spu.ID.ToString(), "失败'了");
            DataRow row = ComBase<CeErpTradeSpu>.SimpleQuery("ID=" + spu.ID).Rows[0];
            Assert.Equal(true, row["isSync"]);
            Assert.Equal("失败'了", row["message"]);

            // An empty ctid stores nothing. A second createObject for D1 reuses its row and resets
            // isSync, so FindAll holds a single row.
            CeErpDataSendOrderInfo.createObject("");
            CeErpDataSendOrderInfo.createObject("D1");
            Assert.False(CeErpDataSendOrderInfo.GetByCtid("D1").isSync);
            // updateAsync marks the row synced, stores the JSON and sets updateTime.
            CeErpDataSendOrderInfo.updateAsync("D1", "{\"a\":1}");
            CeErpDataSendOrderInfo info = CeErpDataSendOrderInfo.GetByCtid("D1");
            Assert.True(info.isSync);
            Assert.Equal("{\"a\":1}", info.dataJson);
            Assert.NotNull(info.updateTime);
            CeErpDataSendOrderInfo.createObject("D1");
            Assert.False(CeErpDataSendOrderInfo.GetByCtid("D1").isSync);
            Assert.Single(CeErpDataSendOrderInfo.FindAll());
            CeErpDataSendOrderInfo.updateError("D1", "超时", "{}");
            Assert.Equal("超时", CeErpDataSendOrderInfo.GetByCtid("D1").errorBack);
            Assert.Null(CeErpDataSendOrderInfo.GetByCtid("D2"));
        }

        [Fact]
        public void ResponsibleStatesTimesAndFinders()
        {
            var a = new CeErpTradeResponsible { tid = "RT", UserId = 3, IsSup = 1, IsFlow = 0 };
            a.Create();
            var b = new CeErpTradeResponsible { tid = "RT", UserId = 4 };
            b.Create();
            // GetByUserId matches on tid, user and both flags. Row a has IsSup 1, so the query
            // with IsSup 0 returns null.
            Assert.Equal(a.ID, CeErpTradeResponsible.GetByUserId("RT", 3, 1, 0).ID);
            Assert.Null(CeErpTradeResponsible.GetByUserId("RT", 3, 0, 0));
            Assert.Equal("RT", CeErpTradeResponsible.GetByCtid("RT").tid);
            Assert.Null(CeErpTradeResponsible.GetByCtid("none"));
            Assert.Equal(4, CeErpTradeResponsible.GetById(b.ID.ToString()).UserId);
            Assert.Null(CeErpTradeResponsible.GetById("-1"));

            // Del sets VerifyState to -1 without a VerifyTime. DelByTid then sets state 2 and a
            // time on b but leaves a at -1.
            CeErpTradeResponsible.Del(a.ID);
            CeErpTradeResponsible.DelByTid("RT", 2);
            Assert.Equal(-1, CeErpTradeResponsible.GetById(a.ID.ToString()).VerifyState);
            Assert.Equal(2, CeErpTradeResponsible.GetById(b.ID.ToString()).VerifyState);
            Assert.NotNull(CeErpTradeResponsible.GetById(b.ID.ToString()).VerifyTime);
            Assert.Null(CeErpTradeResponsible.GetById(a.ID.ToString()).VerifyTime);
            // DelById also leaves the row already at -1 alone, so a stays -1 and b becomes 6.
            CeErpTradeResponsible.DelById(a.ID, 5);
            CeErpTradeResponsible.DelById(b.ID, 6);
            Assert.Equal(-1, CeErpTradeResponsible.GetById(a.ID.ToString()).VerifyState);
            Assert.Equal(6, CeErpTradeResponsible.GetById(b.ID.ToString()).VerifyState);
            // NumByTid and dateByTid reach a even at state -1, setting BackNum 3 and a VerifyTime.
            CeErpTradeResponsible.NumByTid(3, "RT");
            Assert.Equal(3, CeErpTradeResponsible.GetById(a.ID.ToString()).BackNum);
            CeErpTradeResponsible.dateByTid("RT");
            Assert.NotNull(CeErpTradeResponsible.GetById(a.ID.ToString()).VerifyTime);
        }

        [Fact]
        public void OrderFindersFindTheirRowOrNull()
        {
            // Each entity gets one row keyed FT or by its named key, so every finder below is
            // checked against it and against a missing key.
            new CeErpTradeOrder { oid = "O1", tid = "FT" }.Create();
            new CeErpTradeRefund { refund_id = "RF1", tid = "FT" }.Create();
            new CeErpTradeSample { ctid = "FT" }.Create();
            new CeErpTradeAfterSaleExtend { tid = "FT" }.Create();
            new CeErpOrderFormData { tid = "FT" }.Create();
            var stay = new CeErpStayGoods { t_id = "FT" };
            stay.Create();
            new CeWithdraw { tid = "FT", status = 2 }.Create();
            new CeErpReturnCash { tid = "FT" }.Create();
            new CeErpPersuade { ctid = "FT" }.Create();
            new CeErpSpecialRefund { refoid = "FT" }.Create();
            new CeErpExpressInfo { tid = "FT" }.Create();
            new CeErpBill { tid = "FT" }.Create();
            new CeErpCustomer { buyer_nick = "客", seller_nick = "店", buyer_id = "B1" }.Create();
            new CeErpSampleCustomer { buyer_nick = "样" }.Create();
            var bill = new CeErpZhangDan { tid = "FT" };
            bill.Create();

            Assert.Equal("FT", CeErpTradeOrder.GetByOid("O1").tid);
            Assert.Null(CeErpTradeOrder.GetByOid("O2"));
            Assert.Equal("FT", CeErpTradeRefund.Get("RF1").tid);
            Assert.Null(CeErpTradeRefund.Get("RF2"));
            Assert.Equal("RF1", CeErpTradeRefund.GetByTid("FT").refund_id);
            Assert.Equal("RF1", CeErpTradeRefund.GetByTidAndReId("FT", "RF1").refund_id);
            Assert.Null(CeErpTradeRefund.GetByTidAndReId("FT", "RF2"));
            Assert.NotNull(CeErpTradeSample.GetBytid("FT"));
            Assert.NotNull(CeErpTradeAfterSaleExtend.getByTid("FT"));
            Assert.Null(CeErpTradeAfterSaleExtend.getByTid("XX"));
            Assert.NotNull(CeErpOrderFormData.GetByTid("FT"));
            // stay_id is assigned on Create, and GetStayId finds the row by it.
            Assert.Equal(stay.stay_id, CeErpStayGoods.GetByTid("FT").stay_id);
            Assert.Equal("FT", CeErpStayGoods.GetStayId(stay.stay_id).t_id);
            Assert.Null(CeErpStayGoods.GetStayId(-1));
            Assert.NotNull(CeWithdraw.GetByTid("FT"));
            Assert.NotNull(CeWithdraw.GetByTidAndStatus("FT", 2));
            Assert.Null(CeWithdraw.GetByTidAndStatus("FT", 3));
            Assert.NotNull(CeErpReturnCash.GetByTid("FT"));
            Assert.NotNull(CeErpPersuade.GetByCtid("FT"));
            Assert.NotNull(CeErpSpecialRefund.GetByTid("FT"));
            Assert.NotNull(CeErpExpressInfo.GetByCtid("FT"));
            Assert.NotNull(CeErpBill.GetByTid("FT"));
            Assert.Null(CeErpBill.GetByTid("XX"));
            // Customers are found by nick, by nick with shop, or by buyer id with shop; a
            // different shop gives null.
            Assert.Equal("B1", CeErpCustomer.GetByNick("客").buyer_id);
            Assert.NotNull(CeErpCustomer.GetByNickAndShop("客", "店"));
            Assert.Null(CeErpCustomer.GetByNickAndShop("客", "别店"));
            Assert.NotNull(CeErpCustomer.GetByIdAndShop("B1", "店"));
            Assert.NotNull(CeErpSampleCustomer.GetByNick("样"));
            Assert.Null(CeErpSampleCustomer.GetByNick("无"));
            Assert.Equal("FT", CeErpZhangDan.GetById(bill.ID).tid);
            Assert.Equal(bill.ID, CeErpZhangDan.GetBytid("FT").ID);
            Assert.Null(CeErpZhangDan.GetById(-1));
        }

        [Fact]
        public void CloneCopiesTheFields()
        {
            var trade = new CeErpTrade { tid = "CL", payment = 3 };
            // Clone returns a new object with the field values, ID included.
            var copy = (CeErpTrade)trade.Clone();
            Assert.NotSame(trade, copy);
            Assert.Equal(3, copy.payment);
            var cell = new CeErpTradeCell { ctid = "CC", ptid = "P" };
            Assert.Equal("P", ((CeErpTradeCell)cell.Clone()).ptid);
            var bill = new CeErpZhangDan { ID = 4, tid = "Z" };
            var billCopy = (CeErpZhangDan)bill.Clone();
            Assert.Equal(4, billCopy.ID);
            Assert.Equal("Z", billCopy.tid);
        }

        [Fact]
        public void WithdrawDelDeletesTheTidAsWritten()
        {
            // The two tids differ only by a leading zero. Del removes the exact text 0880003 and
            // leaves 880003, so tids are compared as text, not as numbers.
            new CeWithdraw { tid = "0880003" }.Create();
            new CeWithdraw { tid = "880003" }.Create();
            CeWithdraw.Del("0880003");
            Assert.Null(CeWithdraw.GetByTid("0880003"));
            Assert.NotNull(CeWithdraw.GetByTid("880003"));
        }

        /// <summary>
        /// Each row gives the entity type, its static delete method, the property that method
        /// deletes by, and a flag passed on as ignoresText.
        /// </summary>
        [Theory]
        [InlineData(typeof(CeErpTrade), "Del", "tid", false)]
        [InlineData(typeof(CeErpTradeCell), "Del", "ID", true)]
        [InlineData(typeof(CeErpTradeCell), "DelByCtid", "ctid", false)]
        [InlineData(typeof(CeErpTradeOrder), "Del", "oid", false)]
        [InlineData(typeof(CeErpTradeRefund), "Del", "tid", false)]
        [InlineData(typeof(CeErpTradeLog), "Del", "ID", false)]
        [InlineData(typeof(CeErpTradeSample), "Del", "ID", false)]
        [InlineData(typeof(CeErpOrderFormData), "DelByTid", "tid", false)]
        [InlineData(typeof(CeErpOrderFormData), "Del", "ID", true)]
        [InlineData(typeof(CeErpSukuraData), "Del", "ID", true)]
        [InlineData(typeof(CeErpStayGoods), "Del", "stay_id", false)]
        [InlineData(typeof(CeWithdraw), "Del", "tid", true)]
        [InlineData(typeof(CeErpReturnCash), "Del", "ID", false)]
        [InlineData(typeof(CeErpPersuade), "Del", "ID", false)]
        [InlineData(typeof(CeErpExpressInfo), "Del", "ID", true)]
        [InlineData(typeof(CeErpBill), "DelByTid", "tid", false)]
        [InlineData(typeof(CeErpBill), "Del", "ID", false)]
        [InlineData(typeof(CeErpCustomer), "Del", "ID", false)]
        [InlineData(typeof(CeErpZhangDan), "Del", "ID", true)]
        [InlineData(typeof(CeErpPlaceRegister), "Del", "ID", false)]
        [InlineData(typeof(CeErpProcessList), "Del", "ID", false)]
        [InlineData(typeof(CeErpTmcLog), "Del", "ID", false)]
        public void DelRemovesItsRowAndOnlyIt(Type type, string method, string byProperty, bool ignoresText)
        {
            DelCases.Check(type, method, byProperty, ignoresText);
        }
    }
}
