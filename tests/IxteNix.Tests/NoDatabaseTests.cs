/*
 * Checks helpers that answer without a database: the ProductCategory text lookup, the blank and
 * local cases of SiteInfo.isPassIp, and how ComBase maps an entity's table to the name it reads
 * from.
 */
using System.Collections.Generic;
using Castle.ActiveRecord;
using IxteNix;
using IxteNix.Enum;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Jobs that answer before any database call.</summary>
    public class NoDatabaseTests
    {
        [Fact]
        public void ProductCategoryGivesTheTextOfAKnownValueAndRejectsAnUnknownOne()
        {
            Assert.Equal("定制类", ProductCategory.getText(ProductCategory.dingZhi));
            // An unknown value throws KeyNotFoundException rather than returning empty text.
            Assert.Throws<KeyNotFoundException>(() => ProductCategory.getText(99));
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("  ", false)]
        [InlineData("192.168.3.4", true)]
        [InlineData("127.0.0.1", true)]
        [InlineData("0:0:0:0:0:0:0:1", true)]
        public void IsPassIpAnswersLocalAndEmptyAddressesWithoutALookup(string ip, bool passes)
        {
            // Blank input fails; loopback and 192.168 addresses pass.
            Assert.Equal(passes, SiteInfo.isPassIp(ip));
        }

        [Fact]
        public void GetViewNameTurnsXAndSTablesIntoViewsAndKeepsCeTables()
        {
            Assert.Equal("view_User", ComBase<XUser>.GetViewName());
            Assert.Equal("view_User", ComBase<SUser>.GetViewName());
            // CE tables keep their name, and GoodsStock shows that an inner s_ does not trigger
            // the view name.
            Assert.Equal("CE_ErpTrade", ComBase<CeErpTrade>.GetViewName());
            Assert.Equal("CE_Goods_Stock", ComBase<GoodsStock>.GetViewName());
        }

        /// <summary>A caller's own entity whose table has "s_" inside its name.</summary>
        [ActiveRecord("CE_Goods_Stock")]
        private class GoodsStock : ComBase<GoodsStock> { }
    }
}
