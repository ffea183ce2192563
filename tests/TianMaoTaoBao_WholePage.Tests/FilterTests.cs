/*
 * Checks the radio-button filters of ChildForm2 on orders written straight to Order_Info through
 * Helper.Ins_Order_Info. Store fills the columns the filters read, with ChengTuanTime set daysAgo
 * days back; Click presses one button and returns the order numbers then listed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using TianMaoTaoBao_WholePage.Model;
using Xunit;

namespace TianMaoTaoBao_WholePage.Tests
{
    /// <summary>
    /// 店铺的 Cookie 替身不认，所以打开时什么也不下载，只定下时间范围；订单直接存进订单表
    /// </summary>
    public class FilterTests
    {
        static void Store(string orderNo, string goodsId, string remark = "", string afterSaleState = "0", string shop = "店铺A", int daysAgo = 1, string faHuoTime = "0")
        {
            Helper.Ins_Order_Info(new OrderModel
            {
                OrderNo = orderNo, GoodsID = goodsId, ShopName = shop, OrderState = "2", PddRemake = remark, AfterSaleState = afterSaleState, PurchasingState = "0",
                ChengTuanTime = Window.Stamp(DateTime.Now.AddDays(-daysAgo)).ToString(), FaHuoTime = faHuoTime
            });
        }

        static string[] Click(Form form, string radioButton)
        {
            Window.Find<RadioButton>(form, radioButton).PerformClick();
            return Window.Listed(form);
        }

        /// <summary>
        /// ShiJianChuoZhuanHuan 读回时正好是现在加 fromNow 的时间戳
        /// </summary>
        static string Deadline(TimeSpan fromNow)
        {
            // Subtracting the epoch taken in local time gives seconds counted in local time; for
            // fromNow of 150 minutes the result is 9000 seconds above the same count for now.
            return ((long)(DateTime.Now + fromNow - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds).ToString();
        }

        [Fact]
        public void StatusButtonsListTheStoredOrdersOfTheirFilter()
        {
            Window.Reset();
            Window.AddShop("店铺A", 100, "refused");
            Store("F-1", "1");
            Store("F-2", "2", remark: "加急");
            Store("F-3", "2");
            Store("F-4", "3", afterSaleState: "2");
            // F-5 was made 40 days ago, so it stays out of every list here, whatever its remark or
            // after-sales state.
            Store("F-5", "4", remark: "范围外", afterSaleState: "3", daysAgo: 40);

            using (ChildForm2 form = Window.Open("", "radioButton26"))
            {
                Assert.Equal(new[] { "F-1", "F-2", "F-3", "F-4" }, Window.Listed(form));
                // Against this data, the expected lists line up with: radioButton5 for orders
                // without a remark, radioButton6 for the one with a remark, radioButton4 for the
                // two sharing GoodsID 2, and radioButton11 for the one with AfterSaleState 2.
                Assert.Equal(new[] { "F-1", "F-3", "F-4" }, Click(form, "radioButton5"));
                Assert.Equal(new[] { "F-2" }, Click(form, "radioButton6"));
                Assert.Equal(new[] { "F-2", "F-3" }, Click(form, "radioButton4"));
                Assert.Equal(new[] { "F-4" }, Click(form, "radioButton11"));
            }
        }

        [Fact]
        public void ShippingDeadlineFiltersReadFaHuoTimeAndTheConfiguredTimeout()
        {
            Window.Reset();
            Window.AddShop("店铺A", 100, "refused");
            Store("D-1", "1", faHuoTime: Deadline(TimeSpan.FromMinutes(150)));
            Store("D-2", "2", faHuoTime: Deadline(TimeSpan.FromMinutes(270)));
            Store("D-3", "3", faHuoTime: Deadline(TimeSpan.FromDays(-2)));
            // Deadlines are 150 and 270 minutes ahead, two days back, and two days plus 10 minutes
            // ahead; 270 minutes is 4.5 hours.
            Store("D-4", "4", faHuoTime: Deadline(TimeSpan.FromMinutes(2 * 24 * 60 + 10)));

            using (ChildForm2 form = Window.Open(""))
            {
                Assert.Equal(new[] { "D-1" }, Click(form, "radioButton2"));
                Assert.Equal(new[] { "D-3" }, Click(form, "radioButton3"));
                // The file is written after the form opens, so this click is expected to read
                // Timeout afresh; with 5 set, D-2 joins D-1 while D-4 stays out.
                File.WriteAllText("MarinConfig.ini", "[Config]\r\nTimeout=5\r\n");
                Assert.Equal(new[] { "D-1", "D-2" }, Click(form, "radioButton2"));
            }
        }

        [Fact]
        public void ShopNamedOnOpeningLimitsTheListedOrders()
        {
            Window.Reset();
            Window.AddShop("店铺A", 100, "refused");
            Window.AddShop("店铺B", 200, "refused");
            Store("S-1", "1");
            Store("S-2", "2", shop: "店铺B");

            using (ChildForm2 form = Window.Open("店铺A"))
            {
                Assert.Equal(new[] { "S-1" }, Click(form, "radioButton5"));
                // The count follows the named shop too, leaving out S-2 of 店铺B.
                Assert.Equal("共1条订单", Window.Find<Label>(form, "label20").Text);
            }
        }

        [Fact]
        public void ClickingTheFirstCellTicksAndUnticksARowAndAHeaderClickIsOnlyLogged()
        {
            Window.Reset();
            Window.AddShop("店铺A", 100, "refused");
            Store("T-1", "1");

            using (ChildForm2 form = Window.Open(""))
            {
                DataGridView grid = Window.Grid(form);
                MethodInfo click = typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Row 0, column 0 is the tick box of the only listed row; a second click is
                // expected to clear it again.
                click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.Equal(true, grid.Rows[0].Cells[0].Value);
                click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                Assert.Equal(false, grid.Rows[0].Cells[0].Value);

                // Mono 的表格点表头时不发 CellContentClick，直接调用窗口的处理方法
                string log = Window.Log();
                typeof(ChildForm2).GetMethod("dgv_goods_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(0, -1) });
                Assert.Equal(false, grid.Rows[0].Cells[0].Value);
                // Assert.StartsWith takes the expected prefix first, so this checks that the
                // header click only appended to the log.
                Assert.StartsWith(log, Window.Log());
                Assert.Contains("---------------------------------", Window.Log().Substring(log.Length));
            }
        }
    }
}
