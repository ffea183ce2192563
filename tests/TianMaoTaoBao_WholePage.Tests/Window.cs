/*
 * Test helpers for the order window. A local MmsServer is started once. Each test then resets the
 * database, log and config files and writes the shops the server should answer with. It then opens
 * the form and pumps messages until the grid is bound. Shop and Order build the JSON the server
 * reads, and Listed, Stored and Log read back what the window produced.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TianMaoTaoBao_WholePage.common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TianMaoTaoBao_WholePage.Tests
{
    /// <summary>
    /// 测试的准备：本机上的后台替身、干净的数据库、打开窗口并等它下载完
    /// </summary>
    static class Window
    {
        /// <summary>
        /// JSON file holding the server's shop list, which Reset rewrites for each test.
        /// </summary>
        static readonly string DataFile = Path.Combine(Path.GetTempPath(), "mms-test-data.json");

        static Window()
        {
            // Makes relative paths such as Dp.sqlite and Schema/Dp_Info.sql, used throughout these
            // helpers and tests, resolve against the test output folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string[] serve = { "http://127.0.0.1:18765/", DataFile };
            // Written before the server starts so its data file already holds a valid, empty shop
            // list.
            File.WriteAllText(DataFile, "{\"shops\":[]}");
            new Thread(() => MmsServer.Program.Main(serve)) { IsBackground = true }.Start();
            // Blocks until a TCP connection to port 18765 succeeds, so no test opens the window
            // before the server listens; Until fails the test after three minutes.
            Until(() => { try { new TcpClient("127.0.0.1", 18765).Close(); return true; } catch (SocketException) { return false; } });
        }

        /// <summary>
        /// 删掉数据库、日志和配置文件，让替身按给定店铺应答
        /// </summary>
        public static void Reset(params JObject[] shops)
        {
            foreach (string file in new[] { "Dp.sqlite", "Order.sqlite", "ErrorRecordLog.txt", "MarinConfig.ini" })
            {
                File.Delete(file);
            }
            // Wraps the given shops as a "shops" array; calling Reset with no arguments gives an
            // empty list.
            File.WriteAllText(DataFile, new JObject(new JProperty("shops", new JArray(shops))).ToString());
            // Recreating the schemas after the deletes gives each test empty Dp_Info and
            // Order_Info tables.
            SQLiteHelper.CUDData(File.ReadAllText("Schema/Dp_Info.sql"), "Dp.sqlite");
            SQLiteHelper.CUDData(File.ReadAllText("Schema/Order_Info.sql"), "Order.sqlite");
        }

        public static JObject Shop(long mallId, string cookie, params JObject[] orders)
        {
            return new JObject(new JProperty("mallId", mallId), new JProperty("cookie", cookie), new JProperty("orders", new JArray(orders)));
        }

        /// <summary>
        /// 替身数据里的一个订单，fields 覆盖默认字段
        /// </summary>
        public static JObject Order(string orderSn, object fields = null)
        {
            JObject order = JObject.FromObject(new
            {
                order_sn = orderSn, goods_id = 1, goods_name = "商品", spec = "默认", goods_number = 1, goods_price = 100, thumb_url = "",
                status = 2, receive_name = "收件人", buyer_mobile = "13800000000", province_name = "省", city_name = "市", district_name = "区",
                shipping_address = "路 1 号", out_goods_sn = "G1", out_sku_sn = "S1", pay_time = Stamp(DateTime.Now.AddDays(-1)), promise_shipping_time = 0,
                pay_status = 2, shipping_status = 0, shipping_name = "", tracking_number = "", pre_sale_time = 0
            });
            // Merge overwrites matching defaults. For example, Order("A", new { status = 1 })
            // keeps every other field but sets status to 1, and null fields leave the defaults
            // unchanged.
            order.Merge(JObject.FromObject(fields ?? new object()));
            return order;
        }

        /// <summary>
        /// 窗口所用的时间戳
        /// </summary>
        public static int Stamp(DateTime time)
        {
            return ChildForm2.GetTimeStamp(time);
        }

        public static void AddShop(string name, long shopId, string cookie)
        {
            // The shop name also fills LoginCode, the login state is stored as the string '1', and
            // the id is stored as text.
            SQLiteHelper.CUDData("insert into Dp_Info (ShopName, ShopId, Cookie, LoginCode, ShopLoginState) values (@name, @id, @cookie, @name, '1')", "Dp.sqlite",
                new SQLiteParameter("@name", name), new SQLiteParameter("@id", shopId.ToString()), new SQLiteParameter("@cookie", cookie));
        }

        /// <summary>
        /// 像父窗口那样打开订单窗口（可先选中一个状态按钮），等后台下载结束、订单表显示出来
        /// </summary>
        public static ChildForm2 Open(string dpName, string radioButton = "radioButton1")
        {
            ChildForm2 form = new ChildForm2();
            form.DpName = dpName;
            // Checked before Show so the chosen status is already selected when the form loads.
            Find<RadioButton>(form, radioButton).Checked = true;
            form.Show();
            // A bound DataSource marks that the background download finished and the grid was
            // filled.
            Until(() => Grid(form).DataSource != null);
            return form;
        }

        public static void Until(Func<bool> done)
        {
            DateTime limit = DateTime.Now.AddMinutes(3);
            while (!done())
            {
                Assert.True(DateTime.Now < limit, "等待超时");
                // Pumps this thread's message queue so the form, created on the same thread, can
                // handle its events while the test waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested containers too; Single throws unless exactly one control has that
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static DataGridView Grid(Form form)
        {
            return Find<DataGridView>(form, "dgv_goods");
        }

        /// <summary>
        /// 表格里各行的订单号，按订单号排序
        /// </summary>
        public static string[] Listed(Form form)
        {
            // Sorted so assertions do not depend on the grid's row order.
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["OrderNo"].Value.ToString()).OrderBy(s => s).ToArray();
        }

        /// <summary>
        /// 订单表里的行，按订单号
        /// </summary>
        public static DataRow Stored(string orderNo)
        {
            // Returns null when no row has that order number.
            return SQLiteHelper.QueryData("select * from Order_Info where OrderNo = @no", "Order.sqlite", new SQLiteParameter("@no", orderNo)).Rows.Cast<DataRow>().SingleOrDefault();
        }

        public static string Log()
        {
            // A missing log file reads as an empty string.
            return File.Exists("ErrorRecordLog.txt") ? File.ReadAllText("ErrorRecordLog.txt") : "";
        }
    }
}
