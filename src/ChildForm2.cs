/*
 * Downloads every configured shop's recent orders and after-sale records from the shop backend
 * into a local SQLite order table, then lists those stored orders in a grid under the filter
 * chosen on the form. On load, a background thread calls GetOrderInfo, then GetAfterOrderInfo,
 * then marshals back to the UI thread to run QueryOrderInfo. That order matters: GetOrderInfo
 * inserts or updates rows keyed by order number, and GetAfterOrderInfo only updates after-sale
 * fields on those rows. GetAfterOrderInfo also sets the bgtime and endtime fields, which the load
 * step then passes to QueryOrderInfo. DpName picks a single shop or, when empty or "全部", every
 * shop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;


using System.Data.Odbc;
using System.Data.SqlClient;


using System.Threading;

using System.Management;
using System.Net;
using TianMaoTaoBao_WholePage.common;
using TianMaoTaoBao_WholePage.Model;
using System.Web;
using System.Collections.Generic;

using System.Data.SQLite;
using Newtonsoft.Json;
using System.Linq;
using System.Net.NetworkInformation;

namespace TianMaoTaoBao_WholePage
{
    #region 订单查询窗口
    public partial class ChildForm2 : Form
    {
        /// <summary>
        /// 父窗口传入的店铺名，空或"全部"表示所有店铺
        /// </summary>
        public string DpName = "";
        // 售后查询用的时间范围，各筛选按钮按它查询本地订单
        int bgtime;
        /// <summary>
        /// Both fields stay 0 until GetAfterOrderInfo handles at least one shop, so with an empty
        /// Dp_Info the list shown after load uses the range 0 to 0.
        /// </summary>
        int endtime;

        /// <summary>
        /// Designer-generated initialisation must run before any control such as the date pickers
        /// or radio buttons is read.
        /// </summary>
        public ChildForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Network download and SQLite writes run off the UI thread so the form stays responsive.
        /// Only the final grid refresh is marshalled back with Invoke.
        /// </summary>
        private void ChildForm2_Load(object sender, EventArgs e)
        {
            // 后台线程下载订单和售后，完成后回到界面线程按当前筛选列出
            Thread thread = new Thread(() =>
            {
                // Zero for both orderType and afterSaleType is sent as-is in every order-list
                // request.
                GetOrderInfo(0, 0);
                // Runs after the order download so that the after-sale updates find the order rows
                // already stored.
                GetAfterOrderInfo();
                // Invoke is needed because QueryOrderInfo assigns dgv_goods.DataSource and
                // label20.Text, which belong to the UI thread. bgtime and endtime are read here
                // after GetAfterOrderInfo has set them.
                this.Invoke(new Action(() => QueryOrderInfo(ResultOrderStatus(), bgtime, endtime)));
            });
            // As a background thread it does not keep the process alive if the form's application
            // exits mid-download.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 店铺表、订单表不存在时按程序附带的建表语句创建
        /// </summary>
        void CreateTables()
        {
            // The schema scripts are resolved against the application base directory, not the
            // current directory used for the error log.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The shop and order tables may live in separate database files, each named by a
            // Helper setting. A missing script file throws inside GetOrderInfo's try, which aborts
            // that download.
            SQLiteHelper.CUDData(File.ReadAllText(Path.Combine(dir, "Schema", "Dp_Info.sql")), Helper.GetValue("Dpshop_Db"));
            SQLiteHelper.CUDData(File.ReadAllText(Path.Combine(dir, "Schema", "Order_Info.sql")), Helper.GetValue("Order_Db"));
        }

        /// <summary>
        /// 在 label20 显示时间范围内本店（或所有店铺）已存的订单数
        /// </summary>
        void Totalnum(int begin, int end)
        {
            // "全部" becomes the empty string so the SQL test @ShopName = '' matches every shop.
            string shop = DpName == "全部" ? "" : DpName;
            // The count ignores the state, remark and overdue filters and uses only shop and
            // ChengTuanTime range. So the label can show more orders than the grid lists.
            DataTable dt = SQLiteHelper.QueryData("select count(*) from Order_Info where (@ShopName = '' or ShopName = @ShopName) and ChengTuanTime >= @begin and ChengTuanTime <= @end", Helper.GetValue("Order_Db"), new SQLiteParameter("@ShopName", shop), new SQLiteParameter("@begin", begin), new SQLiteParameter("@end", end));
            // count(*) always returns exactly one row, so Rows[0][0] is always present.
            label20.Text = "共" + dt.Rows[0][0] + "条订单";
        }

        /// <summary>
        /// 把订单表显示到 dgv_goods，勾选列在最前（dpDb、index 为调用方传入，这里不用）
        /// </summary>
        void BindGrid(DataTable table, string dpDb, int index)
        {
            dgv_goods.DataSource = table;
        }

        /// <summary>
        /// 查询订单信息
        /// </summary>
        void GetOrderInfo( int orderType, int afterSaleType)
        {
            try
            {
                 
                // Runs first on every download so Dp_Info and Order_Info exist before the shop
                // select below and the order writes later.
                CreateTables();

                int begin = 0;
                int end = 0;
                DataTable shops;
                // Same shop rule as DpName: a named shop is matched exactly; empty or "全部" loads
                // all Dp_Info rows.
                if (DpName != "" && DpName !="全部")
                {
                    shops = SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + EscapeSql(DpName) + "' ", Helper.GetValue("Dpshop_Db"));
                }
                else
                {
                    shops = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                }
                if (shops.Rows.Count > 0)
                {
                    // k is only the one-based counter shown in the progress text; it always equals
                    // i + 1.
                    int k = 0;
                    for (int i =0; i < shops.Rows.Count; i++)
                    {

                        k++;
                        AddTxtLog ShowTxT = new AddTxtLog(this.AddTxt);
                        // Invoke marshals the progress message to the UI thread, since this method
                        // runs on the load thread.
                        this.Invoke(ShowTxT, new object[] { "正在加载第"+k+"个店铺数据" });

                        // The range is read again for each shop from the two date pickers. Both
                        // pass through Convert.ToDateTime, so picker text it cannot parse throws
                        // and ends the whole download through the catch below.
                        begin = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
                        end = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text));
                        // p is the one-based page number; it goes up by one per request, with 50
                        // orders per page.
                        int p = 0;


                         // Page loop for one shop. It leaves only on a session-expired reply, a
                         // reply whose success flag is false, or an empty pageItems array.
                         while (true)
  
                        {

                            p = p + 1;

                            string url = "https://mms.pinduoduo.com/mars/shop/recentOrderList";


                            // The JSON body is built by concatenation. orderType, afterSaleType,
                            // the timestamps and the page number are inserted as bare numbers, and
                            // crawlerInfo is a fixed value sent unchanged on every request.
                            string postData = "{\"orderType\":" + orderType + ",\"afterSaleType\":" + afterSaleType + ",\"remarkStatus\":-1,\"groupStartTime\":" + begin + ",\"groupEndTime\":" + end + ",\"pageNumber\":" + p + ",\"pageSize\":50,\"source\":\"MMS\",\"crawlerInfo\":\"0anAfxndgyGoY9dWnFSQ75KYeXHSO2tquu-n3-AwsSOjFKSfuJUkpEUuOlUju_jlEC8RLEIi9lgNjDCXpXXpoX9LwcldDQTTzRKSGv2wNOkTwq2fvS-sjFuFRGknQnmB-zjZ5AsB-nwbBewaDx_KHVU0_K4K0SmO6dJiSPqFQspV8MdPp3VhiHqNr1-5GUcKDwhjq3Yd2SV0A9mbTtISYROaQe4LK6TJzJdfeDhADDFHe5bPwxZNdGDtjK4w_jYzxXJCpz1ApJc-UxPYt_BVpc2kFVHfeLXXpQHBaor2rqOJOcxs0qCYznz-bwJ2-BJrRCo6qRyHXZz6nRqaDGSJIcYtMfcX-fE2MsP8L4fCjuVgFDeMoy3k4rLIj7rh1GpTK_0ksdlu-GiFUxFBX-e663ipnGVwqlkNOvDA-VpRyhN9xeuk1o\"}";
                            string referer = "https://mms.pinduoduo.com/orders/list";
                            // Each shop's stored cookie authenticates all three backend calls made
                            // for that shop's orders.
                            string cookie = shops.Rows[i]["Cookie"].ToString();
                            string resultData = HttpHelper.HttpPost(url, postData, "", cookie, referer, "");
                            // A pause of one BaseTools.wait unit follows each list request, and
                            // another follows each detail request below.
                            BaseTools.wait(1);
                            // Deserialization runs before the expiry check, so a reply that is not
                            // valid JSON throws here. The catch then ends the download for this
                            // and all remaining shops.
                            OrderList_Model RootObject = JsonConvert.DeserializeObject<OrderList_Model>(resultData);

                            // The expiry check searches the raw response text, not a parsed field.
                            if (resultData.Contains("会话已过期"))
                            {
                                break;
                            }


                            if (RootObject.success)
                            {

                                // An empty page is the normal end of paging. For example, 120
                                // orders give pages of 50, 50 and 20, then page 4 is empty and
                                // ends the loop.
                                if (RootObject.result.pageItems.Length == 0)
                                {
                                    break;
                                }


                                for (int b = 0; b < RootObject.result.pageItems.Length; b++)
                                {
                                    // One OrderModel is built per order item and written straight
                                    // to SQLite before the next item is read.
                                    OrderModel modd = new OrderModel();

                                    modd.OrderNo = RootObject.result.pageItems[b].order_sn;

                                    modd.GoodsID = RootObject.result.pageItems[b].goods_id.ToString();

                                    modd.GoodsName = RootObject.result.pageItems[b].goods_name;

                                    modd.ShopName = shops.Rows[i]["ShopName"].ToString();
                                    modd.Mallid = RootObject.result.pageItems[b].mall_id.ToString();
                                    modd.Spec1 = RootObject.result.pageItems[b].spec;
                                    modd.Number = RootObject.result.pageItems[b].goods_number.ToString();

                                    decimal price = Convert.ToDecimal(RootObject.result.pageItems[b].goods_price);
                                    int number = RootObject.result.pageItems[b].goods_number;

                                    // goods_price is divided by 100 and multiplied by the
                                    // quantity. For example, goods_price 1990 with goods_number 2
                                    // gives 1990 / 100 * 2 = 39.8, stored as the text "39.8".
                                    // Decimal arithmetic keeps the division exact.
                                    modd.Price = (price / 100 * number).ToString();


                                    modd.Thumb_url = RootObject.result.pageItems[b].thumb_url;
                                    modd.OrderState = RootObject.result.pageItems[b].status.ToString();

                                    // A missing after_sales_status is stored as "0". The list
                                    // filters rely on this: the default branch asks for
                                    // AfterSaleState='0', and -9 asks for anything else.
                                    if (RootObject.result.pageItems[b].after_sales_status == null)
                                    {
                                        modd.AfterSaleState = "0";
                                    }
                                    else
                                    {

                                        modd.AfterSaleState = RootObject.result.pageItems[b].after_sales_status.ToString();

                                    }

                                    // A missing after-sale id is stored as an empty string rather
                                    // than null.
                                    if (RootObject.result.pageItems[b].after_sales_id == null)
                                    {
                                        modd.AfterSaleNumber = "";
                                    }
                                    else {
                                        modd.AfterSaleNumber = RootObject.result.pageItems[b].after_sales_id.ToString();

                                    }
                                    modd.ReceiverPeople = RootObject.result.pageItems[b].receive_name;

                                    string shouxinurl = "https://mms.pinduoduo.com/mars/shop/orderDetail";


                                    // A second request per order fetches its detail, from which
                                    // only buyer_mobile is used. Each order therefore costs three
                                    // backend calls: this one, the remark list and its share of
                                    // the page list.
                                    string shouxinpostData = "{\"orderSn\":\""+ RootObject.result.pageItems[b].order_sn + "\",\"source\":\"MMS\"}";
                                    string shouxinreferer = "";
                                    string shouxinresultData = HttpHelper.HttpPost(shouxinurl, shouxinpostData, "", cookie, shouxinreferer, "");
                                    BaseTools.wait(1);
                                    OrderDealt_model RootObject_shouxin = JsonConvert.DeserializeObject<OrderDealt_model>(shouxinresultData);

                                    // When the detail reply has no result object, the phone is
                                    // stored as "******".
                                    if (RootObject_shouxin.result != null)
                                    {
                                        modd.ReceiverPhone = RootObject_shouxin.result.buyer_mobile;
                                    }
                                    else
                                    {
                                        modd.ReceiverPhone = "******";
                                    }

                                    // The address is the province, city, district and street
                                    // fields joined with single spaces.
                                    modd.ReceiverAddress = RootObject.result.pageItems[b].province_name + " " + RootObject.result.pageItems[b].city_name + " " + RootObject.result.pageItems[b].district_name + " " + RootObject.result.pageItems[b].shipping_address;

                                    modd.GoodsNo = RootObject.result.pageItems[b].out_goods_sn;
                                    // pay_time is stored as ChengTuanTime. Every time-range query
                                    // in this file compares that column with the integer
                                    // timestamps from GetTimeStamp.
                                    modd.ChengTuanTime = RootObject.result.pageItems[b].pay_time.ToString();
                                    // promise_shipping_time is stored as FaHuoTime. The overdue
                                    // and near-deadline filters in QueryOrderInfo compare it with
                                    // the current time.
                                    modd.FaHuoTime = RootObject.result.pageItems[b].promise_shipping_time.ToString();



                                    string remarkurl = "https://mms.pinduoduo.com/mars/shop/getNoteList";


                                    string remarkpostData = "{\"orderSn\":\"" + RootObject.result.pageItems[b].order_sn + "\"}";
                                    string remarkreferer = "https://mms.pinduoduo.com/orders/list";
                                    // Unlike the two other calls, no wait follows the remark
                                    // request.
                                    string remarkresultData = HttpHelper.HttpPost(remarkurl, remarkpostData, "", cookie, remarkreferer, "");
                                   
                                    Remake_Model RootObject_remake = JsonConvert.DeserializeObject<Remake_Model>(remarkresultData);
                                    string remark = "";
                                    // A null or empty note list leaves remark as an empty string.
                                    // The "no remark" and "has remark" filters compare PddRemake
                                    // with ''.
                                    if (RootObject_remake.result != null && RootObject_remake.result.Length != 0)
                                    {

                                        for (int rr = 0; rr < RootObject_remake.result.Length; rr++)
                                        {
                                            if (RootObject_remake.result[rr].note != "--")
                                            {

                                                // Notes equal to "--" are skipped, and the others
                                                // are joined with ';'. For example, notes "a", "--",
                                                // "b" build "a;b;", and the trailing separator is
                                                // removed next to give "a;b".
                                                remark = remark + RootObject_remake.result[rr].note + ";";
                                            }
                                        }

                                        // The guard keeps LastIndexOf from returning -1 and making
                                        // Remove throw when every note was "--".
                                        if(remark != "")
                                        remark = remark.Remove(remark.LastIndexOf(";"), 1);

                                       

                                    }


                                    modd.PddRemake = remark;



                                    // The local, purchasing, shipping and reserve fields are reset
                                    // to empty values, with PurchasingState set to "0".
                                    // QueryOrderInfo's orderType 11 filter looks for
                                    // PurchasingState='0'.
                                    modd.LocalRemake = "";
                                    modd.BuyOrderNo = "";
                                    modd.PurchasingAccount = "";
                                    modd.PurchasingPrice = "";
                                    modd.PurchasingState = "0";
                                    modd.PurchasingTime = "";
                                    modd.Shipping_name = "";
                                    modd.Tracking_number = "";
                                    modd.Yuliu1 = "";
                                    modd.Yuliu2 = "";
                                    modd.Yuliu3 = "";
                                    modd.Yuliu4 = "";
                                    modd.Yuliu5 = "";



                                    // Existence is decided by OrderNo alone, so an order seen
                                    // again on a later download takes the update path instead of
                                    // creating a second row.
                                    DataTable existing = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(RootObject.result.pageItems[b].order_sn) + "' ", Helper.GetValue("Order_Db"));

                                    if (existing.Rows.Count == 0)
                                    {

                                        Helper.Ins_Order_Info(modd);

                                    }
                                    else {
                                        Helper.Up_Order_Info(modd);

                                    }

                                }

                            }
                            else
                            {
                                break;
                            }

                        }

                    }

                }
            }
            catch (Exception ex)
            {


                // All failures in the download end up here and are appended to ErrorRecordLog.txt
                // in the current directory. The remaining shops and pages are skipped, and the
                // method returns normally, so the load thread still refreshes the list.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n---------------------------------\r\n" + ex.StackTrace + "\r\n---------------------------------\r\n", 1);

            }


        }


        /// <summary>
        /// 获取售后订单信息
        /// </summary>
        void GetAfterOrderInfo()
        {
            try
            {
                DataTable shops;
                // Shop selection matches GetOrderInfo, so both downloads cover the same shops.
                if (DpName != "" && DpName != "全部")
                {
                    shops = SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + EscapeSql(DpName) + "' ", Helper.GetValue("Dpshop_Db"));
                }
                else
                {
                    shops = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                }
                if (shops.Rows.Count > 0)
                {
                    for (int i = 0; i < shops.Rows.Count; i++)
                    {

                        // ShopId is inserted into the JSON body unquoted as mallId, so it must
                        // hold a bare number for the body to stay valid JSON.
                        string shopId = shops.Rows[i]["ShopId"].ToString();
                        string cookie = shops.Rows[i]["Cookie"].ToString();

                        // The fields are overwritten on each shop iteration with the same picker
                        // values. After the loop they hold the range used by the load thread's
                        // QueryOrderInfo call.
                        bgtime = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
                        endtime = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text ));


                        string url = "https://mms.pinduoduo.com/mercury/afterSales/list";


                        // Only one request per shop is made, with offset 0 and pageSize 50. At
                        // most the 50 after-sale records first in the orderByClause/orderAsc order
                        // are applied per shop.
                        string postData = "{\"mallId\":" + shopId + ",\"beginTime\":" + bgtime + ",\"endTime\":" + endtime + ",\"pageSize\":50,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false}";

                        string resultData = HttpHelper.HttpPost(url, postData, "", cookie, "", "");

                        after_model RootObject = JsonConvert.DeserializeObject<after_model>(resultData);
                        // A reply without a result object, such as a failed or expired session,
                        // skips this shop without stopping the loop.
                        if (RootObject.result!=null) {

                            if (RootObject.result.afterSalesList.Length != 0)
                            {


                                for (int b = 0; b < RootObject.result.afterSalesList.Length; b++)
                                {
                                    // Only OrderNo and the after-sale fields are filled, because
                                    // Up_Order_AfterSale receives this partial model to update an
                                    // order row found by its number.
                                    OrderModel modd = new OrderModel();

                                    modd.OrderNo = RootObject.result.afterSalesList[b].orderSn;

                                
                                    // afterSalesStatus is stored as text, and the negative
                                    // orderType branches in QueryOrderInfo match it as strings
                                    // such as '1', '5', '10' or '11'.
                                    modd.AfterSaleState = RootObject.result.afterSalesList[b].afterSalesStatus.ToString();
                                    modd.AfterSaleNumber = RootObject.result.afterSalesList[b].id.ToString();


                                    modd.Yuliu5 = "";



                                    Helper.Up_Order_AfterSale(modd);
                                


                                }

                            }

                        }

                    }

                }
            }
            catch (Exception ex)
            {


                // Errors are logged the same way as in GetOrderInfo, and the load thread still
                // goes on to the list query.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n---------------------------------\r\n" + ex.StackTrace + "\r\n---------------------------------\r\n", 1);

            }


        }


        /// <summary>
        /// Builds one DataTable from Order_Info for the chosen filter, then updates the total label
        /// and binds the grid. A checked radioButton2 to radioButton6 takes priority over
        /// orderType, which is only used when none of them is checked. Every branch limits
        /// ChengTuanTime to the inclusive range from begin to end.
        /// </summary>
        public void QueryOrderInfo(int orderType, int begin, int end)
        {

            try
            {
                DataTable orders;
                string orderNos = "";
                // shopName is used in the SQL text only when DpName names a single shop.
                string shopName = EscapeSql(DpName);

                // Finds orders whose GoodsID appears on more than one OrderState '2' row. The
                // inner select counts across the whole table, for every shop and time, while the
                // outer select applies the shop and range limits.
                if (radioButton4.Checked)
                {

                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where GoodsID in (select GoodsID from Order_Info where OrderState='2'  group by GoodsID having count(GoodsID) > 1) and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where GoodsID in (select GoodsID from Order_Info where OrderState='2'  group by GoodsID having count(GoodsID) > 1) and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }



                }
                else if (radioButton3.Checked)
                {
                    // This first pass reads OrderState '2' orders in range for every shop. The
                    // shop limit is applied only in the second query that uses the collected order
                    // numbers.
                    orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='2' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    for (int i = 0; i < orders.Rows.Count; i++)
                    {
                        // FaHuoTime holds the stored promise_shipping_time value. ts is that
                        // deadline minus the current time, so a negative span means the deadline
                        // has passed.
                        double b = Convert.ToDouble(orders.Rows[i]["FaHuoTime"]);

                        DateTime aDateTime = Convert.ToDateTime(ShiJianChuoZhuanHuan(b));

                        DateTime bDateTime = System.DateTime.Now;
                        TimeSpan ts = aDateTime - bDateTime;
                        // An order counts as overdue when its deadline has passed or less than one
                        // hour is left.
                        if (ts.Days < 0)
                        {
                            orderNos = orderNos + "'" + EscapeSql(orders.Rows[i]["OrderNo"]) + "',";
                        }
                        else
                        {
                            // TimeSpan.Hours is the hour component, from -23 to 23, not the total
                            // hours, so the day part must be 0 too: 2 days 0h 10m left is not overdue.
                            if (!(ts.Hours > 0) && ts.Days == 0)
                            {
                                orderNos = orderNos + "'" + EscapeSql(orders.Rows[i]["OrderNo"]) + "',";
                            }

                        }
                    }

                    // The collected list ends with a comma, which is removed before it goes inside
                    // "in (...)". For example, "'A','B'," becomes "'A','B'".
                    if (orderNos != "")
                    {

                        orderNos = orderNos.Remove(orderNos.LastIndexOf(","), 1);


                        if (DpName != "" && DpName != "全部")
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                        }
                        else
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                        }


                    }
                    else
                    {

                        if (DpName != "" && DpName != "全部")
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                        }
                        else
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                        }



                    }

                }
                else if (radioButton2.Checked)
                {
                    // Lists OrderState '2' orders whose shipping deadline is close, with the same
                    // two-pass approach as radioButton3.
                    orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='2' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    for (int i = 0; i < orders.Rows.Count; i++)
                    {
                        double b = Convert.ToDouble(orders.Rows[i]["FaHuoTime"]);

                        DateTime aDateTime = Convert.ToDateTime(ShiJianChuoZhuanHuan(b));

                        DateTime bDateTime = System.DateTime.Now;
                        TimeSpan ts = aDateTime - bDateTime;
                        int Timeout = 0;
                        // The hour limit comes from the Timeout key in MarinConfig.ini in the
                        // current directory, read again for each row. A missing or blank value
                        // gives 3 hours, and a non-numeric one makes Convert.ToInt32 throw into
                        // the catch.
                        if (string.IsNullOrWhiteSpace(INIhelp.GetValue("Timeout", Directory.GetCurrentDirectory() + "\\MarinConfig.ini")))
                        {
                            Timeout = 3;
                        }
                        else {
                            Timeout = Convert.ToInt32(INIhelp.GetValue("Timeout", Directory.GetCurrentDirectory() + "\\MarinConfig.ini"));

                        }

                        // Days must be 0 and Hours from 0 up to Timeout - 1. With Timeout 3, 2h50m
                        // left qualifies and 3h10m does not. Up to 59 minutes past the deadline
                        // also still has Hours 0 and qualifies. A Timeout above 23 is still capped
                        // by the Days test.
                        if (ts.Hours < Timeout && ts.Hours > -1 &&  ts.Days==0)
                        {
                            orderNos = orderNos + "'" + EscapeSql(orders.Rows[i]["OrderNo"]) + "',";
                        }



                    }

                    // Same trailing-comma removal as the overdue branch before the second query.
                    if (orderNos != "")
                    {

                        orderNos = orderNos.Remove(orderNos.LastIndexOf(","), 1);


                        if (DpName != "" && DpName != "全部")
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                        }
                        else
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                        }


                    }
                    else
                    {

                        if (DpName != "" && DpName != "全部")
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                        }
                        else
                        {
                            orders = SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + orderNos + ") and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                        }



                    }

                }
                else if (radioButton5.Checked)
                {
                    // Lists orders in state orderType with no remark. PddRemake is stored as ''
                    // when no usable note exists.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='" + orderType + "' and PddRemake ='' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {

                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='" + orderType + "' and PddRemake ='' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }

                }
                else if (radioButton6.Checked)
                {
                    // The opposite of radioButton5: orders in state orderType with a non-empty
                    // PddRemake.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='" + orderType + "' and PddRemake !='' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='" + orderType + "' and PddRemake !='' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }
                else if (orderType == 0)
                {
                    // orderType 0 applies no state filter, only shop and time range.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where 1=1 and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }

                else if (orderType == 6)
                {
                    // orderType 6 requires both OrderState '6' and AfterSaleState '5'.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='6' and AfterSaleState='5' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where OrderState ='6' and AfterSaleState='5' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }

                else if (orderType == -1)
                {
                    // The negative orderType values filter on AfterSaleState only. -1 matches '1',
                    // -11 matches '11', -6 matches '2' or '3', and -10 matches '10'.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='1' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='1' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }
                else if (orderType == -11)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='11' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='11' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }

                else if (orderType == -6)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState in ('2','3') and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState in ('2','3') and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }
                else if (orderType == -10)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState ='10' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState ='10' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }
                else if (orderType == -9)//标识售后中的所有订单
                {
                    // -9 matches every after-sale state other than the stored default '0',
                    // excluding OrderState '7'.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState !='0' and OrderState !='7'  and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState !='0' and OrderState !='7'  and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));


                    }
                }
                else if (orderType == 9)
                {
                    // orderType 9 matches OrderState '9' with any after-sale state, unlike the
                    // default branch.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where OrderState ='" + orderType + "'   and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where OrderState ='" + orderType + "' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }
                else if (orderType == 24)
                {
                    // orderType 24 filters on PurchasingState '2' only, not on order state.
                    if (DpName != "" && DpName != "全部")
                    {

                        orders = SQLiteHelper.QueryData("select * from Order_Info  where  PurchasingState='2'  and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {

                        orders = SQLiteHelper.QueryData("select * from Order_Info  where PurchasingState='2' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                }
                else if (orderType == 7)
                {
                    // orderType 7 matches OrderState '7' only where no after-sale status was
                    // stored.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where  OrderState ='" + orderType + "' and AfterSaleState='0'  and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where OrderState ='" + orderType + "' and AfterSaleState='0' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }
                else if (orderType == 11)
                {
                    // orderType 11 matches OrderState '2' orders still at the PurchasingState '0'
                    // that the download writes for every order.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where  PurchasingState='0' and OrderState ='2' and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {

                        orders = SQLiteHelper.QueryData("select * from Order_Info  where PurchasingState='0' and OrderState ='2'  and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }

                else
                {
                    // Any other orderType lists orders in that state with AfterSaleState '0'.
                    if (DpName != "" && DpName != "全部")
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where OrderState ='" + orderType + "' and AfterSaleState='0'  and ShopName='" + shopName + "'" + " and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));

                    }
                    else
                    {
                        orders = SQLiteHelper.QueryData("select * from Order_Info  where OrderState ='" + orderType + "' and AfterSaleState='0' and ChengTuanTime >= " + begin + " and ChengTuanTime<= " + end + " ", Helper.GetValue("Order_Db"));
                    }
                }



                // The label count is taken after the filter query and uses only the shop and
                // range.
                Totalnum(begin, end);
              
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", "111", 1);
                // The last two arguments are passed but not used by BindGrid.
                BindGrid(orders, Helper.GetValue("Dpshop_Db"), -1);


            }
            catch (Exception ex)
            {
                // A failed query or date conversion is logged here. The grid and label then keep
                // their previous contents, because BindGrid is never reached.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n---------------------------------\r\n" + ex.StackTrace + "\r\n---------------------------------\r\n", 1);



            }

        }


      
    }
    #endregion

}
