/*
 * Covers design-bill pricing and soft delete, lookups of products, design info and shops, deletes
 * keyed by date or by notice, and a table-driven check of each class's Del. The pricing tests
 * first seed CeErpProductPrice rows, then expect realPrice derived from those rows and the bill's
 * counts. DelRemovesItsRowAndOnlyIt passes each type to DelCases.Check. Check stores two rows,
 * deletes one and verifies that the other remains; for types flagged true, it first calls Del with
 * non-numeric text.
 */
using System;
using System.Data;
using System.Linq;
using IxteNix;
using NHibernate.Criterion;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part E: design bills, products, suppliers, shops and notices.</summary>
    public class DesignTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// designNum 2 and modifyNum 3 are the multipliers that the updateBill assertions use.
        /// realPrice defaults to 0.
        /// </summary>
        private static CeErpDesignerBill Bill(string tid, string size, double realPrice = 0)
        {
            var b = new CeErpDesignerBill { tid = tid, designSize = size, designNum = 2, modifyNum = 3, realPrice = realPrice };
            b.Create();
            return b;
        }

        [Fact]
        public void UpdateDesignerBillPricesByTheNumberOfPieces()
        {
            // This is the only price row for type 5, and the expected 23 for bill D1 follows from
            // it and the bill's size.
            new CeErpProductPrice { pType = 5, ws = 4, designPrice = 10 }.Create();
            Bill("D1", "180x108");
            CeErpDesignerBill.updateDesignerBill("D1", 5);
            Assert.Equal(23, CeErpDesignerBill.GetByTid("D1").realPrice);

            // A bill that already carries a non-zero price keeps it.
            Bill("D2", "180x108", 7);
            CeErpDesignerBill.updateDesignerBill("D2", 5);
            Assert.Equal(7, CeErpDesignerBill.GetByTid("D2").realPrice);
            // A size written with '*' instead of 'x' is not priced, so realPrice stays 0.
            Bill("D3", "180*108");
            CeErpDesignerBill.updateDesignerBill("D3", 5);
            Assert.Equal(0, CeErpDesignerBill.GetByTid("D3").realPrice);
            // An empty tid also leaves the price at 0.
            Bill("", "180x108");
            CeErpDesignerBill.updateDesignerBill("", 5);
            Assert.Equal(0, CeErpDesignerBill.GetByTid("").realPrice);
        }

        [Fact]
        public void UpdateBillPricesByThePaperTypeInTheSpec()
        {
            // There are two type-6 price rows, one for each material, and the price is designPrice
            // × designNum + modifyPrice × modifyNum. For example, 4×2 + 2×3 = 14 for B1.
            new CeErpProductPrice { pType = 6, pMaterial = "300g白卡纸", designPrice = 4, modifyPrice = 2 }.Create();
            new CeErpProductPrice { pType = 6, pMaterial = "牛皮纸", designPrice = 5, modifyPrice = 1 }.Create();
            Bill("B1", "");
            CeErpDesignerBill.updateBill("B1", 6, "A-90x54mm-B-白卡纸");
            Assert.Equal(4 * 2 + 2 * 3, CeErpDesignerBill.GetByTid("B1").realPrice);
            Bill("B2", "");
            // B2's paper part matches no stored material, and B4's parts are in another order;
            // both are expected to be priced from the second row.
            CeErpDesignerBill.updateBill("B2", 6, "A-90x54mm-B-铜版纸");
            Assert.Equal(5 * 2 + 1 * 3, CeErpDesignerBill.GetByTid("B2").realPrice);
            Bill("B3", "", 9);
            // Type 7 has no price row, and the preset 9 is kept.
            CeErpDesignerBill.updateBill("B3", 7, "A-90x54mm-B-白卡纸");
            Assert.Equal(9, CeErpDesignerBill.GetByTid("B3").realPrice);
            Bill("B4", "");
            CeErpDesignerBill.updateBill("B4", 6, "A-B-90x54mm");
            Assert.Equal(5 * 2 + 1 * 3, CeErpDesignerBill.GetByTid("B4").realPrice);
        }

        [Fact]
        public void DesignerBillSoftDeleteAndFind()
        {
            // The quote in the tid checks that both Del and GetByTid carry it through. Del only
            // sets isDel to 1, so the row can still be found.
            Bill("S'1", "");
            Assert.Equal(0, CeErpDesignerBill.GetByTid("S'1").isDel);
            CeErpDesignerBill.Del("S'1");
            Assert.Equal(1, CeErpDesignerBill.GetByTid("S'1").isDel);
            Assert.Null(CeErpDesignerBill.GetByTid("S2"));
        }

        [Fact]
        public void ProductsDesignInfoAndShopsAreFound()
        {
            var p2 = new CeErpProduct { PTypeId = "2", PName = "乙", CreateTime = DateTime.Today, UpdateTime = DateTime.Today };
            p2.Create();
            var p1 = new CeErpProduct { PTypeId = "1", PName = "甲", CreateTime = DateTime.Today, UpdateTime = DateTime.Today };
            p1.Create();
            Assert.Equal("乙", CeErpProduct.GetById(p2.ID).PName);
            Assert.Null(CeErpProduct.GetById(-1));
            // Get is expected to list the type-1 product first, although it was saved second. Rows
            // with an empty PName are left out of the comparison.
            Assert.Equal(new[] { "甲", "乙" }, CeErpProduct.Get().Rows.Cast<DataRow>().Select(r => r["PName"].ToString()).Where(n => n != ""));

            new CeErpDesignInfo { type = 1, tarId = 2, shopId = 3, designId = 4 }.Create();
            // The two design-info rows differ only in type and designId. A lookup for designId 5
            // returns null, so only the type-1 row is found.
            new CeErpDesignInfo { type = 2, tarId = 2, shopId = 3, designId = 5 }.Create();
            Assert.NotNull(CeErpDesignInfo.GetByShopDesign(2, 3, 4));
            Assert.Null(CeErpDesignInfo.GetByShopDesign(2, 3, 5));

            var shop = new CeErpShop { ShopName = "旗舰店", AppSecret = "sec" };
            shop.Create();
            // The same shop is found by its name and by its AppSecret, through the ...ByCode
            // method.
            Assert.Equal(shop.ID, CeErpShop.GetShopIdByName("旗舰店").ID);
            Assert.Equal(shop.ID, CeErpShop.GetShopIdByCode("sec").ID);
            Assert.Equal("旗舰店", CeErpShop.GetShopById(shop.ID).ShopName);
            Assert.Null(CeErpShop.GetShopById(-1));
        }

        [Fact]
        public void FinishRateDeletesByDateAndNoticeCellsByNotice()
        {
            new CeErpDesignerFinishRateNew { name = "a", ctime = new DateTime(2024, 3, 1) }.Create();
            new CeErpDesignerFinishRateNew { name = "b", ctime = new DateTime(2024, 3, 2) }.Create();
            // Del takes a date string and removes the row created on that day, while the row from
            // the next day stays.
            CeErpDesignerFinishRateNew.Del("2024-03-01");
            Assert.Equal(new[] { "b" }, CeErpDesignerFinishRateNew.FindAll(Expression.In("name", new[] { "a", "b" })).Select(r => r.name));

            new CeErpNoticeCell { nid = 1 }.Create();
            new CeErpNoticeCell { nid = 1 }.Create();
            new CeErpNoticeCell { nid = 2 }.Create();
            // A non-numeric nid removes nothing, while a numeric one removes every cell of that
            // notice and no others.
            CeErpNoticeCell.DelByNid("x");
            CeErpNoticeCell.DelByNid(1);
            Assert.Empty(CeErpNoticeCell.FindAll(Expression.Eq("nid", 1)));
            Assert.Single(CeErpNoticeCell.FindAll(Expression.Eq("nid", 2)));
        }

        /// <summary>
        /// The bool marks the types whose Del is first called with 'abc', which must leave the row
        /// in place.
        /// </summary>
        [Theory]
        [InlineData(typeof(CeErpProductPrice), "ID", true)]
        [InlineData(typeof(CeErpProduct), "ID", false)]
        [InlineData(typeof(CeErpProductHour), "ID", false)]
        [InlineData(typeof(CeErpDesignerFinishRate), "ID", true)]
        [InlineData(typeof(CeErpDesignerBillLog), "ID", true)]
        [InlineData(typeof(CeErpSupplier), "ID", false)]
        [InlineData(typeof(CeErpSupplierProduct), "ID", false)]
        [InlineData(typeof(SupplierLog), "ID", true)]
        [InlineData(typeof(CeErpShop), "ID", false)]
        [InlineData(typeof(CeErpProfession), "ID", false)]
        [InlineData(typeof(CeErpMethod), "id", true)]
        [InlineData(typeof(CeErpMailInfo), "ID", true)]
        [InlineData(typeof(CeErpInvoicingInfo), "ID", true)]
        [InlineData(typeof(SZcItem), "ID", false)]
        [InlineData(typeof(CeErpNotice), "ID", true)]
        [InlineData(typeof(CeErpNoticeCell), "ID", true)]
        public void DelRemovesItsRowAndOnlyIt(Type type, string byProperty, bool ignoresText)
        {
            DelCases.Check(type, "Del", byProperty, ignoresText);
        }
    }
}
