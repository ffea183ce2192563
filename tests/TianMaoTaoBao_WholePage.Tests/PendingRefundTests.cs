/*
 * Checks radioButton13, which is expected to fetch speed-refund after-sales cases from every shop,
 * store their orders and list them. Case builds one after-sales entry with status 1, created
 * hoursAgo hours back; Columns reads the stored values after the form has closed.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace TianMaoTaoBao_WholePage.Tests
{
    public class PendingRefundTests
    {
        static object Case(long id, double hoursAgo, bool speedRefund)
        {
            return new { id, status = 1, created = Window.Stamp(DateTime.Now.AddHours(-hoursAgo)), speedRefund };
        }

        static string[] Click13(ChildForm2 form)
        {
            Window.Find<RadioButton>(form, "radioButton13").PerformClick();
            return Window.Listed(form);
        }

        static object[] Columns(string orderNo, params string[] columns)
        {
            return columns.Select(c => Window.Stored(orderNo)[c]).ToArray();
        }

        [Fact]
        public void PendingRefundButtonStoresTheSpeedRefundCasesAndShowsThem()
        {
            int longAgo = Window.Stamp(DateTime.Now.AddDays(-40));
            // R-3 is not a speed refund and R-4's case is 40 days old, so neither should reach
            // Order_Info; R-2 was paid 40 days ago yet is still expected to be stored through its
            // recent case.
            Window.Reset(Window.Shop(100, "c100",
                    Window.Order("R-1", new { out_sku_sn = "tbSKU-1", notes = new[] { "--", "尽快" }, afterSales = Case(9001, 2, true) }),
                    Window.Order("R-2", new { pay_time = longAgo, shipping_status = 1, buyer_mobile = "13700000002", notes = new[] { "退款" }, afterSales = Case(9002, 1, true) }),
                    Window.Order("R-3", new { pay_time = longAgo, afterSales = Case(9003, 1, false) }),
                    Window.Order("R-4", new { pay_time = longAgo, afterSales = Case(9004, 24 * 40, true) })),
                Window.Shop(200, "c200"));
            Window.AddShop("过期店铺", 300, "expired");
            Window.AddShop("店铺A", 100, "c100");
            Window.AddShop("店铺B", 200, "c200");

            using (ChildForm2 form = Window.Open(""))
            {
                Assert.Equal(new[] { "R-1", "R-2" }, Click13(form));
            }
            // GoodsNo SKU-1 is out_sku_sn tbSKU-1 with the leading tb removed, and the "--" note
            // is dropped as on download.
            Assert.Equal(new object[] { "店铺A", "SKU-1", "尽快", "1", "1", "9001" }, Columns("R-1", "ShopName", "GoodsNo", "PddRemake", "OrderState", "AfterSaleState", "AfterSaleNumber"));
            Assert.Equal(new object[] { "店铺A", "13700000002", "退款", "2", "1", "9002" }, Columns("R-2", "ShopName", "ReceiverPhone", "PddRemake", "OrderState", "AfterSaleState", "AfterSaleNumber"));
            Assert.Null(Window.Stored("R-3"));
            Assert.Null(Window.Stored("R-4"));
        }

        [Fact]
        public void PendingRefundSetsTheOrderAndPurchasingStatesAndKeepsABlankSkuCode()
        {
            Window.Reset(Window.Shop(100, "c100",
                Window.Order("P-1", new { pay_time = Window.Stamp(DateTime.Now.AddDays(-3)), afterSales = Case(9101, 1, true) }),
                Window.Order("P-2", new { pay_time = Window.Stamp(DateTime.Now.AddHours(-1)), afterSales = Case(9102, 1, true) }),
                Window.Order("P-3", new { shipping_status = 1, out_sku_sn = "tb", afterSales = Case(9103, 1, true) })));
            Window.AddShop("店铺A", 100, "c100");

            using (ChildForm2 form = Window.Open(""))
            {
                // The purchasing columns are written straight to the table before the click, since
                // the states asserted below depend on them.
                SQLiteHelper.CUDData("update Order_Info set BuyOrderNo = @no, PurchasingAccount = @account where OrderNo = 'P-1'", "Order.sqlite", new SQLiteParameter("@no", "B1"), new SQLiteParameter("@account", "采购号"));
                SQLiteHelper.CUDData("update Order_Info set BuyOrderNo = @no where OrderNo = 'P-2'", "Order.sqlite", new SQLiteParameter("@no", "B2"));
                Assert.Equal(new[] { "P-1", "P-2", "P-3" }, Click13(form));
                // 拉取售后没有清掉下载时存的发货时限
                Window.Find<RadioButton>(form, "radioButton3").PerformClick();
                Assert.Equal(new[] { "P-3" }, Window.Listed(form));
            }
            // P-1, paid three days ago with both BuyOrderNo and PurchasingAccount, is expected to
            // get OrderState 4 and PurchasingState 1; P-2, paid an hour ago with only BuyOrderNo,
            // gets 1 and 0; P-3, with shipping_status 1, gets OrderState 2.
            Assert.Equal(new object[] { "4", "1" }, Columns("P-1", "OrderState", "PurchasingState"));
            Assert.Equal(new object[] { "1", "0" }, Columns("P-2", "OrderState", "PurchasingState"));
            // An out_sku_sn of just tb is kept as tb rather than cut to an empty code.
            Assert.Equal(new object[] { "2", "tb" }, Columns("P-3", "OrderState", "GoodsNo"));
        }
    }
}
