/*
 * Copies recent orders from a remote merchant service into a local SQLite Order_Info table, then
 * binds a filtered view of that table to the grid. BindPage drives the flow: it reads stored shops
 * from Dp_Info and posts one order-list request per shop with that shop's cookie. For each
 * collected order number it fetches details and notes, calls GetASN for an after-sales id, and
 * inserts or updates the row. GetTimeStamp turns picker dates and the current time into the
 * integer seconds that are sent in requests and compared with pay times. ResultOrderStatus returns
 * the code of the first checked radio button in its list, and that button's click handler passes
 * the same code to QueryOrderInfo with the bgtime and endtime fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using TianMaoTaoBao_WholePage.Model;
using Newtonsoft.Json;

namespace TianMaoTaoBao_WholePage
{
    public partial class ChildForm2 : Form
    {
        /// <summary>
        /// Pulls the first page of recent orders for each stored shop, fetches each order's
        /// details, notes and after-sales number, and inserts or updates Order_Info. It then
        /// shows the local rows that match the chosen status filter. Per-shop progress goes to
        /// the log through Invoke, so the log is written on the form's UI thread.
        /// </summary>
        void BindPage(int type, int shouhoutype)
        {
            CreateTables();
            // Index 3 of the time selector replaces whatever the pickers hold with a window that
            // ends now. On a run at 10:00 the start becomes the same clock time 30 days earlier.
            if (cb_Selectiontime.SelectedIndex == 3)
            {
                dateTimePicker1.Value = DateTime.Now.AddDays(-30);
                dateTimePicker2.Value = DateTime.Now;
            }
            // This block runs after the one above, so when radioButton14 is also checked its
            // 90-day start overwrites the 30-day start. Any other selector index leaves the
            // pickers as the user set them.
            if (cb_Selectiontime.SelectedIndex == 3 && radioButton14.Checked)
            {
                dateTimePicker1.Value = DateTime.Now.AddDays(-90);
                dateTimePicker2.Value = DateTime.Now;
            }
            DataTable dt = new DataTable();
            // An empty DpName or the value 全部 means every stored shop is read; any other value
            // limits the run to the one shop with that exact ShopName.
            if (DpName != "" && DpName != "全部")
            {
                dt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Dpshop_Db"));
            }
            else
            {
                dt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Dp_Info  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Dpshop_Db"));
            }
            // The stamps are parsed from the pickers' displayed Text, not their Value, so they
            // carry whatever the display format keeps. Both bound the list request and are passed
            // on to GetASN for each order.
            int timebegin = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
            int timeend = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text));
            // Collects numbers across all shops without removing duplicates. An order listed twice
            // is processed twice, and the second pass finds the row and updates it.
            List<string> OrderNoList = new List<string>();
            // With no stored shops nothing is fetched, and the grid is not rebound, because
            // BindGrid sits inside this block.
            if (dt.Rows.Count > 0)
            {
                // A 1-based counter shown in the log, always equal to i + 1.
                int num = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    num++;
                    AddTxtLog AddTxtLog = AddTxt;
                    this.Invoke(AddTxtLog, new object[]
                    {
                        "正在加载第"+num+"个店铺数据。。。。"
                    });
                    string url = "https://mms.pinduoduo.com/mars/shop/recentOrderList";//获取订单号列表
                    // Only page 1 with pageSize 20 is requested, so each shop contributes at most
                    // 20 order numbers per run. type and shouhoutype go in as orderType and
                    // afterSaleType, the two stamps bound the time window, and crawlerInfo is sent
                    // as a fixed literal.
                    string param = "{\"orderType\":" + type + ",\"afterSaleType\":" + shouhoutype + ",\"remarkStatus\":-1,\"groupStartTime\":" + timebegin + ",\"groupEndTime\":" + timeend + ",\"pageNumber\":1,\"pageSize\":20,\"source\":\"MMS\",\"crawlerInfo\":\"0anAfxndgyGoY9dWnFSQ75KYeXHSO2tquu-n3-AwsSOjFKSfuJUkpEUuOlUju_jlEC8RLEIi9lgNjDCXpXXpoX9LwcldDQTTzRKSGv2wNOkTwq2fvS-sjFuFRGknQnmB-zjZ5AsB-nwbBewaDx_KHVU0_K4K0SmO6dJiSPqFQspV8MdPp3VhiHqNr1-5GUcKDwhjq3Yd2SV0A9mbTtISYROaQe4LK6TJzJdfeDhADDFHe5bPwxZNdGDtjK4w_jYzxXJCpz1ApJc-UxPYt_BVpc2kFVHfeLXXpQHBaor2rqOJOcxs0qCYznz-bwJ2-BJrRCo6qRyHXZz6nRqaDGSJIcYtMfcX-fE2MsP8L4fCjuVgFDeMoy3k4rLIj7rh1GpTK_0ksdlu-GiFUxFBX-e663ipnGVwqlkNOvDA-VpRyhN9xeuk1o\"}";
                    string Referer_url = "https://mms.pinduoduo.com/orders/list";
                    // Each shop's stored Cookie column is what authenticates that shop's own list
                    // request.
                    string headCookie = dt.Rows[i]["Cookie"].ToString();
                    string result = HttpHelper.HttpPost(url, param, "", headCookie, Referer_url, "");
                    // BaseTools.wait(1) comes after each remote call in this method except the
                    // notes request. It also runs at the end of each shop and each order.
                    BaseTools.wait(1);
                    // A response that does not report success, or is empty or not JSON, marks
                    // the shop's login as invalid, with ShopLoginState set to 0.
                    OrderList_Model olist = null;
                    try
                    {
                        olist = JsonConvert.DeserializeObject<OrderList_Model>(result);//解析进来订单号
                    }
                    catch (JsonException)
                    {
                    }
                    if (olist != null && olist.success)
                    {
                        if (olist.result.pageItems.Length > 0)
                        {
                            // For type 1 with shouhoutype 5, an order is kept only when at least
                            // 172800 seconds (2 days) have passed since pay_time. With pay_time
                            // 1000000, a now-stamp of 1172800 keeps the order and 1172799 drops
                            // it.
                            if (type == 1 && shouhoutype == 5)
                            {
                                for (int k = 0; k < olist.result.pageItems.Length; k++)
                                {
                                    if (GetTimeStamp(DateTime.Now) >= Convert.ToInt32(olist.result.pageItems[k].pay_time) + 2 * 24 * 3600)
                                    {
                                        OrderNoList.Add(olist.result.pageItems[k].order_sn);
                                    }
                                }
                            }
                            else
                            {
                                // Every other type and shouhoutype pair keeps all returned order
                                // numbers.
                                for (int k = 0; k < olist.result.pageItems.Length; k++)
                                {
                                    OrderNoList.Add(olist.result.pageItems[k].order_sn);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The update is keyed on LoginCode. It writes to Dp.sqlite under the
                        // current directory, a path built here rather than read through
                        // Helper.GetValue like the queries above.
                        string SaveSql = "update Dp_Info set ShopLoginState='" + 0 + "' where LoginCode = '" + EscapeSql(dt.Rows[i]["LoginCode"]) + "' ";
                        string Databill = Directory.GetCurrentDirectory() + "\\Dp.sqlite";
                        TianMaoTaoBao_WholePage.common.SQLiteHelper.CUDData(SaveSql, Databill);
                    }
                    BaseTools.wait(1);
                }
                // These two values are shared across all orders in the loop below. SHname is reset
                // for each order from that order's stored row, while cookie4 keeps the last cookie
                // used.
                string cookie4 = "";
                string SHname = "";
                if (OrderNoList.Count > 0)
                {
                    for (int j = 0; j < OrderNoList.Count; j++)
                    {
                        string ONo = OrderNoList[j];//通过订单号查询订单详情
                        DataTable OrderInfo = new DataTable();//获取资料库订单信息
                        // Whether the order already has a local row decides the path. A known
                        // order is fetched once with its recorded shop's cookie, and an unknown
                        // one is tried with every stored shop's cookie.
                        OrderInfo = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info  where OrderNo='" + EscapeSql(ONo) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        if (OrderInfo.Rows.Count > 0)
                        {
                            SHname = OrderInfo.Rows[0]["ShopName"].ToString();
                        }
                        else
                        {
                            SHname = "";
                        }
                        DataTable dt1 = new DataTable();
                        if (SHname != "")
                        {
                            // If no Dp_Info row has the recorded ShopName, no request is made and
                            // the order is skipped for this run.
                            dt1 = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Dp_Info where ShopName='" + EscapeSql(SHname) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Dpshop_Db"));
                            if (dt1.Rows.Count > 0)
                            {
                                cookie4 = dt1.Rows[0]["Cookie"].ToString();
                                string OrderDealt_url = "https://mms.pinduoduo.com/mars/shop/orderDetail";
                                string OrderDealt_param = "{\"orderSn\":\"" + ONo + "\",\"source\":\"MMS\"}";
                                string Orderurl = "";
                                string OrderDealt_result = HttpHelper.HttpPost(OrderDealt_url, OrderDealt_param, "", cookie4, Orderurl, "");
                                BaseTools.wait(1);
                                // A null result means the shop's cookie returned no detail for
                                // this order, and nothing is written.
                                OrderDealt_model OrderDealt_model = JsonConvert.DeserializeObject<OrderDealt_model>(OrderDealt_result);
                                if (OrderDealt_model.result != null)
                                {
                                    OrderModel Ordermodel = new OrderModel();
                                    Ordermodel.OrderNo = OrderDealt_model.result.order_sn;
                                    Ordermodel.GoodsName = OrderDealt_model.result.goods_name;
                                    Ordermodel.GoodsID = OrderDealt_model.result.goods_id.ToString();
                                    Ordermodel.ShopName = SHname;
                                    Ordermodel.Spec1 = OrderDealt_model.result.spec;
                                    Ordermodel.Number = OrderDealt_model.result.goods_number.ToString();
                                    // goods_price is divided by 100 and then multiplied by the
                                    // quantity to give the stored total. For goods_price 1990 and
                                    // goods_number 3, the item price is 19.9 and Price becomes
                                    // 59.7.
                                    decimal price = Convert.ToDecimal(OrderDealt_model.result.goods_price);
                                    int num1 = OrderDealt_model.result.goods_number;
                                    Ordermodel.Price = ((price / 100) * num1).ToString();
                                    Ordermodel.ReceiverPeople = OrderDealt_model.result.receive_name;
                                    Ordermodel.ReceiverPhone = OrderDealt_model.result.buyer_mobile;
                                    Ordermodel.Thumb_url = OrderDealt_model.result.thumb_url;
                                    // Province, city and district are joined with single spaces,
                                    // and only the street part has its spaces stripped. For
                                    // example, a street of "A Road 5" ends as "ARoad5".
                                    Ordermodel.ReceiverAddress = OrderDealt_model.result.province_name + " " + OrderDealt_model.result.city_name + " " + OrderDealt_model.result.district_name + " " + OrderDealt_model.result.shipping_address.Replace(" ", "");
                                    Ordermodel.ChengTuanTime = OrderDealt_model.result.pay_time.ToString();//成团时间
                                    // The purchasing fields start empty here. PurchasingState is
                                    // then replaced below whenever the order already has a stored
                                    // row.
                                    Ordermodel.BuyOrderNo = "";//采购订单号
                                    Ordermodel.PurchasingState = "";//采购状态
                                    Ordermodel.Shipping_name = OrderDealt_model.result.shipping_name;//物流公司
                                    Ordermodel.Tracking_number = OrderDealt_model.result.tracking_number;//物流单号
                                    Ordermodel.PurchasingAccount = "";//采购账号
                                    Ordermodel.PurchasingPrice = "";//采购金额
                                    Ordermodel.PurchasingTime = "";//采购时间
                                    Ordermodel.AfterSaleState = OrderDealt_model.result.after_sales_status;//售后状态
                                    string orderremak_url = "https://mms.pinduoduo.com/mars/shop/getNoteList";
                                    string orderremak_param = "{\"orderSn\":\"" + OrderDealt_model.result.order_sn + "\"}";
                                    string Referer_url = "https://mms.pinduoduo.com/orders/list";
                                    string Remakeresult = HttpHelper.HttpPost(orderremak_url, orderremak_param, "", cookie4, Referer_url, "");
                                    Remake_Model Remake = JsonConvert.DeserializeObject<Remake_Model>(Remakeresult);

                                    string note = "";
                                    // Notes are joined with semicolons, skipping entries that are
                                    // exactly "--", and the last semicolon is removed. Notes "a",
                                    // "--", "b" give "a;b". If every note is "--", or the list is
                                    // empty, PddRemake stays "".
                                    if (Remake.result != null && Remake.result.Length > 0)
                                    {
                                        for (int k = 0; k < Remake.result.Length; k++)
                                        {
                                            if (Remake.result[k].note != "--")
                                            {
                                                note += Remake.result[k].note + ";";
                                            }
                                        }
                                        if (note != "")
                                        {
                                            note = note.Remove(note.LastIndexOf(';'), 1);
                                        }
                                    }
                                    Ordermodel.PddRemake = note;//订单备注
                                    Ordermodel.LocalRemake = "";//店铺备注
                                    Ordermodel.Mallid = OrderDealt_model.result.mall_id.ToString();
                                    // GetASN returns "" when no matching after-sales record is
                                    // found or the call fails. In that case the order is stored
                                    // with an empty AfterSaleNumber.
                                    Ordermodel.AfterSaleNumber = GetASN(OrderDealt_model.result.order_sn, cookie4, timebegin, timeend, OrderDealt_model.result.mall_id); 
                                    Ordermodel.Yuliu5 = OrderDealt_model.result.pre_sale_time.ToString();
                                    // Only a paid order (pay_status 2) gets a state. Shipping
                                    // status 1 gives "2". Shipping status 0 gives "1" while under
                                    // 172800 seconds have passed since pay_time, and "4" once that
                                    // limit is reached. For pay_time T, a now-stamp of T+100000
                                    // gives "1" and T+172800 gives "4". Any other combination
                                    // assigns no OrderState here.
                                    if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 1)
                                    {
                                        Ordermodel.OrderState = "2";//订单状态已发货
                                    }
                                    else if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) < Convert.ToInt32(OrderDealt_model.result.pay_time) + 2 * 24 * 3600)
                                    {
                                        Ordermodel.OrderState = "1";//订单状态待发货
                                    }
                                    else if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) >= Convert.ToInt32(OrderDealt_model.result.pay_time) + 2 * 24 * 3600)
                                    {
                                        Ordermodel.OrderState = "4";//订单状态已超时
                                    }
                                    DataTable Purdt = new DataTable();
                                    Purdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(OrderDealt_model.result.order_sn) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                    // PurchasingState becomes "1" only when both BuyOrderNo and
                                    // PurchasingAccount are non-empty in the stored row. With just
                                    // one of them filled it is "0".
                                    if (Purdt.Rows.Count > 0)//判断库存订单的采购账号或采购订单号那个不为空
                                    {
                                        if (Purdt.Rows[0]["BuyOrderNo"].ToString() != "" && Purdt.Rows[0]["PurchasingAccount"].ToString() != "")
                                        {
                                            Ordermodel.PurchasingState = "1";//采购状态
                                        }
                                        else
                                        {
                                            Ordermodel.PurchasingState = "0";//采购状态
                                        }
                                    }
                                    Ordermodel.GoodsNo = OrderDealt_model.result.out_sku_sn;

                                    DataTable dtNumber = new DataTable();
                                    // This repeats the lookup to choose between insert and update.
                                    // This branch runs only when ONo already had a row, so when
                                    // order_sn equals ONo it ends in Up_Order_Info.
                                    dtNumber = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(OrderDealt_model.result.order_sn) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                    if (dtNumber.Rows.Count == 0)
                                    {
                                        int k = TianMaoTaoBao_WholePage.common.Helper.Ins_Order_Info(Ordermodel);
                                    }
                                    else
                                    {
                                        int k = TianMaoTaoBao_WholePage.common.Helper.Up_Order_Info(Ordermodel);
                                    }

                                }
                            }
                        }
                        else
                        {
                            // An order with no local row is tried against every stored shop. The
                            // loop does not stop at the first shop that returns data, so each
                            // later shop that also returns a result updates the same row, and the
                            // last such shop's name is the one kept.
                            dt1 = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Dp_Info  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Dpshop_Db"));
                            if (dt1.Rows.Count > 0)
                            {
                                for (int k = 0; k < dt1.Rows.Count; k++)
                                {
                                    cookie4 = dt1.Rows[k]["Cookie"].ToString();
                                    string OrderDealt_url = "https://mms.pinduoduo.com/mars/shop/orderDetail";
                                    string OrderDealt_param = "{\"orderSn\":\"" + ONo + "\",\"source\":\"MMS\"}";
                                    string Orderurl = "";
                                    string OrderDealt_result = HttpHelper.HttpPost(OrderDealt_url, OrderDealt_param, "", cookie4, Orderurl, "");
                                    BaseTools.wait(1);
                                    OrderDealt_model OrderDealt_model = JsonConvert.DeserializeObject<OrderDealt_model>(OrderDealt_result);
                                    if (OrderDealt_model.result != null)
                                    {
                                        OrderModel Ordermodel = new OrderModel();
                                        Ordermodel.OrderNo = OrderDealt_model.result.order_sn;
                                        Ordermodel.GoodsName = OrderDealt_model.result.goods_name;
                                        Ordermodel.GoodsID = OrderDealt_model.result.goods_id.ToString();
                                        // SHname was cleared above for this branch, so ShopName
                                        // comes from the shop whose cookie produced the result.
                                        if (SHname == "")
                                        {
                                            Ordermodel.ShopName = dt1.Rows[k]["ShopName"].ToString();
                                        }
                                        else
                                        {
                                            Ordermodel.ShopName = SHname;
                                        }
                                        Ordermodel.Spec1 = OrderDealt_model.result.spec;
                                        Ordermodel.Number = OrderDealt_model.result.goods_number.ToString();
                                        decimal price = Convert.ToDecimal(OrderDealt_model.result.goods_price);
                                        int num1 = OrderDealt_model.result.goods_number;
                                        Ordermodel.Price = ((price / 100) * num1).ToString();
                                        Ordermodel.ReceiverPeople = OrderDealt_model.result.receive_name;
                                        Ordermodel.ReceiverPhone = OrderDealt_model.result.buyer_mobile;
                                        Ordermodel.Thumb_url = OrderDealt_model.result.thumb_url;
                                        Ordermodel.ReceiverAddress = OrderDealt_model.result.province_name + " " + OrderDealt_model.result.city_name + " " + OrderDealt_model.result.district_name + " " + OrderDealt_model.result.shipping_address.Replace(" ", "");
                                        Ordermodel.ChengTuanTime = OrderDealt_model.result.pay_time.ToString();//成团时间
                                        Ordermodel.BuyOrderNo = ""; //采购订单号
                                        // The first shop to return data inserts the order with
                                        // PurchasingState "0". A later shop in the same loop finds
                                        // that row and recomputes the state from it below.
                                        Ordermodel.PurchasingState = "0"; //采购状态
                                        Ordermodel.Shipping_name = OrderDealt_model.result.shipping_name;//物流公司
                                        Ordermodel.Tracking_number = OrderDealt_model.result.tracking_number;//物流单号
                                        Ordermodel.PurchasingAccount = "";//采购账号
                                        Ordermodel.PurchasingPrice = ""; //采购金额
                                        Ordermodel.PurchasingTime = ""; //采购时间
                                        Ordermodel.AfterSaleState = OrderDealt_model.result.after_sales_status;//售后状态
                                        Ordermodel.Yuliu5 = OrderDealt_model.result.pre_sale_time.ToString(); //预售时间
                                        string orderremak_url = "https://mms.pinduoduo.com/mars/shop/getNoteList";
                                        string orderremak_param = "{\"orderSn\":\"" + OrderDealt_model.result.order_sn + "\"}";
                                        string Referer_url = "https://mms.pinduoduo.com/orders/list";
                                        string Remakeresult = HttpHelper.HttpPost(orderremak_url, orderremak_param, "", cookie4, Referer_url, "");
                                        Remake_Model Remake = JsonConvert.DeserializeObject<Remake_Model>(Remakeresult);
                                        string note = "";
                                        if (Remake.result != null && Remake.result.Length > 0)
                                        {
                                            for (int l = 0; l < Remake.result.Length; l++)
                                            {
                                                if (Remake.result[l].note != "--")
                                                {
                                                    note += Remake.result[l].note + ";";
                                                }
                                            }
                                            if (note != "")
                                            {
                                                note = note.Remove(note.LastIndexOf(';'), 1);
                                            }
                                        }
                                        Ordermodel.PddRemake = note;//订单备注
                                        Ordermodel.LocalRemake = "";//店铺备注
                                        // The after-sales lookup uses the same cookie that
                                        // returned the detail, together with that order's mall_id.
                                        Ordermodel.AfterSaleNumber = GetASN(OrderDealt_model.result.order_sn, cookie4, timebegin, timeend, OrderDealt_model.result.mall_id);
                                        Ordermodel.Mallid = OrderDealt_model.result.mall_id.ToString();

                                        if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 1)
                                        {
                                            Ordermodel.OrderState = "2";//订单状态已发货
                                        }
                                        else if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) < Convert.ToInt32(OrderDealt_model.result.pay_time) + 2 * 24 * 3600)
                                        {
                                            Ordermodel.OrderState = "1";//订单状态待发货
                                        }
                                        else if (OrderDealt_model.result.pay_status == 2 && OrderDealt_model.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) >= Convert.ToInt32(OrderDealt_model.result.pay_time) + 2 * 24 * 3600)
                                        {
                                            Ordermodel.OrderState = "4";//订单状态已超时
                                        }
                                        DataTable Purdt = new DataTable();
                                        Purdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(OrderDealt_model.result.order_sn) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                        if (Purdt.Rows.Count > 0)//判断库存订单的采购账号或采购订单号那个不为空
                                        {
                                            if (Purdt.Rows[0]["BuyOrderNo"].ToString() != "" && Purdt.Rows[0]["PurchasingAccount"].ToString() != "")
                                            {
                                                Ordermodel.PurchasingState = "1";//采购状态
                                            }
                                            else
                                            {
                                                Ordermodel.PurchasingState = "0";//采购状态
                                            }
                                        }
                                        Ordermodel.GoodsNo = OrderDealt_model.result.out_sku_sn;
                                        DataTable dtNumber = new DataTable();
                                        dtNumber = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(OrderDealt_model.result.order_sn) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                        // The first successful shop for a new order inserts it,
                                        // and any later successful shop in this loop updates it.
                                        if (dtNumber.Rows.Count == 0)
                                        {
                                            int m = TianMaoTaoBao_WholePage.common.Helper.Ins_Order_Info(Ordermodel);
                                        }
                                        else
                                        {
                                            int m = TianMaoTaoBao_WholePage.common.Helper.Up_Order_Info(Ordermodel);
                                        }
                                    }
                                }
                            }
                        }
                        // Paces the loop after each order, whichever path it took.
                        BaseTools.wait(1);
                    }
                }
                #region 查询线程
                // The rows shown are chosen from the local Order_Info table by the type and
                // shouhoutype pair and the radio buttons. None of these queries filter by the sync
                // time window, so older stored rows also appear.
                DataTable orderdt = new DataTable();
                // radioButton5 shows pending or overdue orders (states 1 and 4) without a remote
                // note, and radioButton6 those with one. radioButton4 shows every row whose
                // GoodsID appears more than once among state 1 and 4 rows, whatever that row's own
                // state. Otherwise all state 1 and 4 rows are shown.
                if (type == 1 && shouhoutype == 1)
                {
                    if (radioButton5.Checked == true)
                    {
                        if (DpName != "" && DpName != "全部")
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in( '1','4') and  PddRemake='' and ShopName='" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                        else
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in( '1','4') and  PddRemake='' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                    }
                    else if (radioButton6.Checked == true)
                    {
                        if (DpName != "" && DpName != "全部")
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in( '1','4') and  PddRemake!='' and ShopName='" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                        else
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in( '1','4') and PddRemake!='' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                    }
                    else if (radioButton4.Checked == true)
                    {
                        if (DpName != "" && DpName != "全部")
                        {
                            // The duplicate count in the subquery spans every shop, and only the
                            // outer rows are limited to the chosen shop.
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where GoodsID in (select GoodsID from Order_Info where OrderState in( '1','4')  group by GoodsID having count(GoodsID) > 1)  and ShopName='" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                        else
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where GoodsID in (select GoodsID from Order_Info where OrderState in( '1','4')  group by GoodsID having count(GoodsID) > 1) ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                    }
                    else
                    {
                        if (DpName != "" && DpName != "全部")
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in(1,4) and ShopName='" + EscapeSql(DpName) + "'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                        }
                        else
                        {
                            orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState in(1,4)    ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                            // The radioButton2 and radioButton3 narrowing below applies only when
                            // all shops are shown. With one shop chosen, the unfiltered state 1
                            // and 4 rows are used.
                            if (radioButton2.Checked == true)
                            {
                                string neworderno = "";
                                for (int k = 0; k < orderdt.Rows.Count; k++)
                                {
                                    // Yuliu5 holds the pre-sale time as epoch seconds in text,
                                    // converted through Convert.ToDouble before turning it into a
                                    // local date.
                                    double tt = Convert.ToDouble(orderdt.Rows[k]["Yuliu5"]);
                                    // The stamp is formatted to text and parsed back, so this
                                    // depends on Convert.ToDateTime accepting that text in the
                                    // current culture.
                                    DateTime bg = Convert.ToDateTime(TianMaoTaoBao_WholePage.common.Helper.ShiJianChuoZhuanHuan(tt));
                                    DateTime ed = DateTime.Now;
                                    // The difference is pre-sale time minus now, so future times
                                    // are positive. TimeSpan.Hours truncates toward zero, so a
                                    // time 30 minutes past has Hours 0 and is kept, while one 1
                                    // hour 10 minutes past has Hours -1 and is dropped.
                                    TimeSpan veas = bg - ed;
                                    // TimeSpan.Hours is only the hour component, so the day part is
                                    // tested too. A pre-sale time 2 hours ahead is kept, while one
                                    // 1 day 2 hours ahead or 20 hours ahead is not.
                                    if (veas.Hours < 3 && veas.Hours > -1 && veas.Days == 0)
                                    {
                                        neworderno += "'" + EscapeSql(orderdt.Rows[k]["OrderNo"]) + "',";
                                    }
                                }
                                // When nothing qualifies, this query matches only rows with an
                                // empty OrderNo. The grid still receives a table with Order_Info's
                                // columns.
                                if (neworderno == "")
                                {
                                    orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo ='' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                }
                                else
                                {
                                    // The trailing comma is dropped before the IN list is used.
                                    // For example, "'A','B'," becomes "'A','B'".
                                    neworderno = neworderno.Remove(neworderno.LastIndexOf(','), 1);
                                    orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + neworderno + ") ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                }
                            }
                            // Days counts whole days only, so only pre-sale times at least a full
                            // day past are kept. One 23 hours ago gives Days 0 and is not kept;
                            // one 25 hours ago gives Days -1 and is kept.
                            if (radioButton3.Checked == true)
                            {
                                string neworderno = "";
                                for (int k = 0; k < orderdt.Rows.Count; k++)
                                {
                                    double tt = Convert.ToDouble(orderdt.Rows[k]["Yuliu5"]);
                                    DateTime bg = Convert.ToDateTime(TianMaoTaoBao_WholePage.common.Helper.ShiJianChuoZhuanHuan(tt));
                                    DateTime ed = DateTime.Now;
                                    if ((bg - ed).Days < 0)
                                    {
                                        neworderno += "'" + EscapeSql(orderdt.Rows[k]["OrderNo"]) + "',";
                                    }
                                }
                                if (neworderno == "")
                                {
                                    orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo ='' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                }
                                else
                                {
                                    neworderno = neworderno.Remove(neworderno.LastIndexOf(','), 1);
                                    orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderNo in (" + neworderno + ") ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                                }
                            }
                        }
                    }

                }
                else if (type == 1 && shouhoutype == 2)
                {
                    // After-sales filters compare against the status text stored from
                    // after_sales_status, so only exact text matches are returned.
                    if (DpName != "" && DpName != "全部")
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='待商家处理' and ShopName='" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='待商家处理' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                }
                else if (type == 0 && shouhoutype == 4)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='退款成功' and ShopName='" + EscapeSql(DpName) + "' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='退款成功' ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                }
                else if (type == 1 && shouhoutype == 5)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info  where OrderState = '4' and ShopName='" + EscapeSql(DpName) + "'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info  where OrderState = '4'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                }
                else if (type == 0 && shouhoutype == 0)
                {
                    // For this pair DpName is not applied: both queries read every shop's rows.
                    // radioButton15 shows any row whose after-sales text differs from 无售后.
                    if (radioButton15.Checked == true)//查询有售后订单
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState!='无售后'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                    else//查询所有订单
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info   ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                }
                else
                {
                    // Any pair not matched above shows shipped orders, state "2".
                    if (DpName != "" && DpName != "全部")
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState = '2' and ShopName='" + EscapeSql(DpName) + "'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        orderdt = TianMaoTaoBao_WholePage.common.SQLiteHelper.QueryData("select * from Order_Info where OrderState = '2'  ", TianMaoTaoBao_WholePage.common.Helper.GetValue("Order_Db"));
                    }
                }
                #endregion
                BindGrid(orderdt, TianMaoTaoBao_WholePage.common.Helper.GetValue("Dpshop_Db"), -1);
            }

        }

        /// <summary>
        /// Doubles single quotes so a value stays inside the quoted SQL literal. For example,
        /// O'Neil becomes O''Neil. Convert.ToString turns null and DBNull.Value into "", and no
        /// other characters are changed.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 获取售后单号
        /// </summary>
        /// <param name="order_sn">订单号</param>
        /// <param name="cookie">店铺Cookie</param>
        /// <param name="begin">时间戳</param>
        /// <param name="endtime">时间戳</param>
        /// <param name="mallId">店铺ID</param>
        /// <returns></returns>
        private string GetASN(string order_sn, string cookie, int begin, int endtime, int mallId)
        {
            // Starts empty and is only replaced on a successful response with at least one record,
            // so every failure path returns "".
            string Aftersales_sn = "";
            try
            {
                string Aftersales_url = "https://mms.pinduoduo.com/mercury/afterSales/list";
                // Asks for the first 10 after-sales records of this order within begin to endtime,
                // in the listed status codes, ordered by recreated_at with orderAsc 0. The order
                // number filter means the first list entry is taken as the order's after-sales id.
                string Aftersales_param = "{\"mallId\":" + mallId + ",\"beginTime\":" + begin + ",\"endTime\":" + endtime + ",\"pageSize\":10,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false,\"statusList\":[\"1\",\"11\",\"14\"],\"orderSn\":\"" + order_sn + "\"}";
                string Aftersales_result = HttpHelper.HttpPost(Aftersales_url, Aftersales_param, "", cookie, "", "");
                Reture_model rmodel = JsonConvert.DeserializeObject<Reture_model>(Aftersales_result);
                if (rmodel.success)
                {
                    if (rmodel.result.afterSalesList.Length > 0)
                    {
                        Aftersales_sn = rmodel.result.afterSalesList[0].id.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null or unparseable response, is appended to
                // ErrorRecordLog.txt with its message and stack trace. The caller then gets ""
                // instead of an exception.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n" + "---------------------------------" + "\r\n" + ex.StackTrace + "\r\n" + "---------------------------------" + "\r\n", 1);
            }
            return Aftersales_sn;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int GetTimeStamp(System.DateTime dt)
        {
            // Seconds are counted from 1970-01-01 08:00 as a plain wall-clock value, whatever the
            // machine's time zone. For example, 1970-01-01 09:00 gives 3600. Convert.ToInt32
            // rounds fractional seconds to the nearest even value and throws OverflowException for
            // results outside the Int32 range.
            System.DateTime dtStart = new System.DateTime(1970, 1, 1, 8, 0, 0);
            int lTime = Convert.ToInt32((dt - dtStart).TotalSeconds);
            return lTime;
        }

        /// <summary>
        /// UNIX时间戳转换
        /// </summary>
        /// <param name="jsTimeStamp">秒值</param>
        /// <returns></returns>
        public static string ShiJianChuoZhuanHuan(double jsTimeStamp)
        {
            // TimeZone.ToLocalTime treats the unspecified 1970-01-01 as UTC and shifts it by the
            // machine's offset before adding the seconds. On a UTC+8 machine, 3600 gives
            // 1970/01/01 09:00:00. The slash in the format is replaced by the current culture's
            // date separator.
            System.DateTime startTime = new DateTime(1970, 1, 1);
            return TimeZone.CurrentTimeZone.ToLocalTime(startTime).AddSeconds(jsTimeStamp).ToString("yyyy/MM/dd HH:mm:ss");
        }

        private void dgv_goods_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Any content click in a row toggles that row's column 0 checkbox, not the clicked
                // cell. A header click (RowIndex -1) or a non-checkbox column 0 throws and is
                // logged below, leaving the grid unchanged.
                DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgv_goods.Rows[e.RowIndex].Cells[0];
                // Convert.ToBoolean treats a null cell value as false, so an unset checkbox
                // becomes checked on the first click.
                bool flag = Convert.ToBoolean(chk.Value);
                if (!flag)
                {
                    chk.Value = true;
                }
                else
                {
                    chk.Value = false;
                }
            }
            catch (Exception ex)
            {
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n" + "---------------------------------" + "\r\n" + ex.StackTrace + "\r\n" + "---------------------------------" + "\r\n", 1);
            }

        }

        private int ResultOrderStatus()
        {
            // 2 is both the result for radioButton1 to radioButton6 and the default when none of
            // the listed buttons is checked. The checks run in order, so the first checked button
            // wins. radioButton7 and radioButton12 both give -1, and radioButton13 is not listed.
            int k = 2;
            if (radioButton1.Checked || radioButton2.Checked || radioButton3.Checked || radioButton4.Checked || radioButton5.Checked || radioButton6.Checked)
            {
                k = 2;
            }
            else if (radioButton7.Checked)
            {
                k = -1;
            }
            else if (radioButton8.Checked)
            {
                k = -11;
            }
            else if (radioButton10.Checked)
            {
                k = -10;
            }
            else if (radioButton11.Checked)
            {
                k = -6;
            }
            else if (radioButton12.Checked)
            {
                k = -1;
            }
            else if (radioButton14.Checked)
            {
                k = 6;
            }
            else if (radioButton15.Checked)
            {
                k = -9;
            }
            else if (radioButton17.Checked)
            {
                k = 3;
            }
            else if (radioButton18.Checked)
            {
                k = 0;
            }
            else if (radioButton20.Checked)
            {
                k = 9;
            }
            else if (radioButton24.Checked)
            {
                k = 24;
            }
            else if (radioButton25.Checked)
            {
                k = 7;
            }
            else if (radioButton26.Checked)
            {
                k = 11;
            }
            return k;
        }

        /// <summary>
        /// Each handler below passes its button's status code with the bgtime and endtime fields,
        /// not the picker values. The codes match those in ResultOrderStatus.
        /// </summary>
        private void radioButton1_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton2_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton3_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton4_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton5_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton6_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(2, bgtime, endtime);
        }

        private void radioButton7_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-1, bgtime, endtime);
        }

        private void radioButton8_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-11, bgtime, endtime);
        }

        private void radioButton10_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-10, bgtime, endtime);
        }

        private void radioButton11_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-6, bgtime, endtime);
        }

        private void radioButton12_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-1, bgtime, endtime);
        }

        /// <summary>
        /// radioButton13 calls AfterBindPage(1) instead of QueryOrderInfo.
        /// </summary>
        private void radioButton13_Click(object sender, EventArgs e)
        {
            AfterBindPage(1);
        }

        private void radioButton14_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(6, bgtime, endtime);
        }

        private void radioButton15_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(-9, bgtime, endtime);
        }

        private void radioButton17_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(3, bgtime, endtime);
        }

        private void radioButton18_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(0, bgtime, endtime);
        }

       
        private void radioButton20_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(9, bgtime, endtime);
        }

        private void radioButton24_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(24, bgtime, endtime);
        }

        private void radioButton25_Click(object sender, EventArgs e)
        {
            QueryOrderInfo(7, bgtime, endtime);
        }

        private void radioButton26_Click(object sender, EventArgs e)
        {
            // radioButton26 passes 11, the same code ResultOrderStatus returns for it.
            QueryOrderInfo(11, bgtime, endtime);
        }



    }
}
