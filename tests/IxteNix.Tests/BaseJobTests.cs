using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxteNix;
using NHibernate.Criterion;
using SQLData;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>ComBase, SQLData and ActiveRecord through the stand-in.</summary>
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
        }
    }
}
