/*
 * Checks what opening ChildForm2 downloads from the shop data given to Window.Reset and
 * Window.AddShop, what the window lists and counts, and which Order_Info columns it stores.
 * Assertions on stored rows run after the form is disposed.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using TianMaoTaoBao_WholePage.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TianMaoTaoBao_WholePage.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void OpeningDownloadsEveryShopsOrdersAndListsThem()
        {
            // 最新的 A-3 先下载，它的备注接口应答失败
            JObject noNotes = Window.Order("A-3", new { pay_time = Window.Stamp(DateTime.Now.AddHours(-1)) });
            noNotes["notes"] = JValue.CreateNull();
            Window.Reset(Window.Shop(100, "c100", noNotes,
                Window.Order("A-1", new { goods_price = 1990, goods_number = 3, buyer_mobile = "13912345678", notes = new[] { "--", "送到门口", "易碎" } }),
                Window.Order("A-2", new { afterSales = new { id = 7001, status = 2, created = Window.Stamp(DateTime.Now.AddDays(-1)), speedRefund = false } })));
            // This shop's cookie matches none of the shops given to Reset, while the next one
            // shares mall 100 and cookie c100 with the data.
            Window.AddShop("过期店铺", 200, "expired");
            Window.AddShop("好店铺", 100, "c100");

            using (ChildForm2 form = Window.Open(""))
            {
                Assert.Equal(new[] { "A-1", "A-3" }, Window.Listed(form));
                // The label counts all three downloaded orders even though A-2, the one with an
                // after-sales case, is not listed.
                Assert.Equal("共3条订单", Window.Find<Label>(form, "label20").Text);
            }
            Assert.Equal("", Window.Stored("A-3")["PddRemake"]);
            DataRow first = Window.Stored("A-1");
            // Price 59.7 is goods_price 1990 times goods_number 3 divided by 100; the "--" note is
            // expected to be dropped and the rest joined with ';'.
            Assert.Equal(new object[] { "好店铺", "59.7", "13912345678", "送到门口;易碎", "0", "" },
                new[] { "ShopName", "Price", "ReceiverPhone", "PddRemake", "AfterSaleState", "AfterSaleNumber" }.Select(c => first[c]));
            Assert.Equal(new object[] { "2", "7001" }, new[] { "AfterSaleState", "AfterSaleNumber" }.Select(c => Window.Stored("A-2")[c]));
        }

        [Fact]
        public void DownloadReadsEveryPageUpdatesStoredOrdersAndKeepsToTheNamedShop()
        {
            Window.Reset(Window.Shop(100, "c100", Window.Order("A-1")),
                Window.Shop(300, "c300", Enumerable.Range(1, 51).Select(i => Window.Order("B-" + i.ToString("D2"), new { pay_time = Window.Stamp(DateTime.Now.AddMinutes(-60 - i)) })).ToArray()));
            Window.AddShop("店铺A", 100, "c100");
            Window.AddShop("店铺B", 300, "c300");
            Helper.Ins_Order_Info(new OrderModel { OrderNo = "B-01", ShopName = "店铺B", Price = "999", ChengTuanTime = "0" });

            using (ChildForm2 form = Window.Open("店铺B"))
            {
                Assert.Equal("共51条订单", Window.Find<Label>(form, "label20").Text);
            }
            // 51 rows shows B-01 was updated in place rather than inserted twice, with its Price
            // of 999 replaced.
            Assert.Equal(51L, SQLiteHelper.QueryData("select count(*) from Order_Info where ShopName = '店铺B'", "Order.sqlite").Rows[0][0]);
            Assert.Null(Window.Stored("A-1"));
            Assert.Equal("1", Window.Stored("B-01")["Price"]);
        }
    }
}
