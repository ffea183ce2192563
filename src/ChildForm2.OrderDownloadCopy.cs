/*
 * Downloads orders for the stored shops from a remote merchant service and mirrors them into a
 * local order database. GetOrderInfo reads shop rows (name and cookie) from the shop database and
 * pages through the order list for the date range in the two pickers. For every order it makes two
 * more requests, one for the buyer phone and one for notes, then inserts or updates a row keyed by
 * order number. GetAfterOrderInfo walks the same shop rows and writes after-sales state and id
 * onto orders by order number. Both methods filter shops by DpName and write any exception to an
 * error log file instead of throwing.
 */
using TianMaoTaoBao_WholePage.common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.Model;
using System.IO;
using Newtonsoft.Json;
using System.Net;

namespace TianMaoTaoBao_WholePage
{
    public partial class ChildForm2 : Form
    {
        /// <summary>
        /// orderType and afterSaleType are written unchanged into every list request body, so which
        /// orders come back is decided by the remote service. Progress is reported once per shop
        /// through AddTxt.
        /// </summary>
        private void GetOrderInfo(int orderType, int afterSaleType)
        {
            try
            {
                // CreateTables runs before any database read or write in this method.
                CreateTables();
                DataTable DpTable = new DataTable();
                // An empty DpName or 全部 selects every row of Dp_Info. Any other value selects the
                // shop with exactly that name, with single quotes doubled so the name stays inside
                // the SQL string literal.
                if (DpName != "" && DpName != "全部")
                {
                    DpTable = SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + ("" + DpName).Replace("'", "''") + "' ", Helper.GetValue("Dpshop_Db"));
                }
                else
                {
                    DpTable = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                }
                // With no matching shop nothing is requested and the method returns normally.
                if (DpTable.Rows.Count > 0)
                {
                    // ShopNumber always equals i + 1 and is used only in the progress message.
                    int ShopNumber = 0;
                    for (int i = 0; i < DpTable.Rows.Count; i++)
                    {
                        ShopNumber++;
                        AddTxtLog addLog = new AddTxtLog(AddTxt);
                        // Control.Invoke runs AddTxt on the thread that owns the form's handle and
                        // waits for it to finish before the shop is processed.
                        this.Invoke(addLog, new object[] { "正在加载第" + ShopNumber + "个店铺数据" });
                        // The stored Cookie of a shop is sent with every list, detail and note
                        // request for that shop.
                        string reqcookies = DpTable.Rows[i]["Cookie"].ToString();
                        // Both ends are parsed from the picker text, which the designer formats as
                        // yyyy-MM-dd HH:mm:ss, and are converted again for each shop.
                        int bstime = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
                        int edtime = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text));
                        // Reset for each shop, so the first request of every shop asks for page 1.
                        int PageNumber = 0;

                        // This loop ends on an empty page, an expired-session reply or any other
                        // reply without success. Each one moves on to the next shop.
                        while (true)
                        {
                            // The page number is raised before the request.
                            PageNumber++;
                            string hurl5 = "https://mms.pinduoduo.com/mars/shop/recentOrderList";
                            // pageSize is fixed at 50, so paging only stops on a page with no
                            // items, not on a short page. For example, 120 orders take pages 1, 2
                            // and 3, and page 4 comes back empty.
                            string post5 = "{\"orderType\":" + orderType + ",\"afterSaleType\":" + afterSaleType
                                + ",\"remarkStatus\":-1,\"groupStartTime\":" + bstime + ",\"groupEndTime\":" + edtime + ",\"pageNumber\":" + PageNumber
                                + ",\"pageSize\":50,\"source\":\"MMS\",\"crawlerInfo\":\"CRAWLER_INFO_PLACEHOLDER\"}";
                            string ref5 = "https://mms.pinduoduo.com/orders/list";
                            string cookies = reqcookies;
                            string resrult = HttpHelper.HttpPost(hurl5, post5, "", cookies, ref5, "");

                            BaseTools.wait(1);
                            // The reply is parsed before the three checks below, each of which
                            // ends paging for this shop.
                            OrderList_Model r3 = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderList_Model>(resrult);

                            if (resrult.Contains("会话已过期"))
                            {
                                break;
                            }

                            if (r3.success == false)
                            {
                                break;
                            }

                            if (r3.result.pageItems.Length == 0)
                            {
                                break;
                            }
                            for (int l = 0; l < r3.result.pageItems.Length; l++)
                            {
                                OrderModel Model1 = new OrderModel();
                                Model1.OrderNo = r3.result.pageItems[l].order_sn;
                                Model1.GoodsID = r3.result.pageItems[l].goods_id.ToString();
                                Model1.GoodsName = r3.result.pageItems[l].goods_name;
                                Model1.ShopName = DpTable.Rows[i]["ShopName"].ToString();
                                Model1.Mallid = r3.result.pageItems[l].mall_id.ToString();
                                Model1.Spec1 = r3.result.pageItems[l].spec;
                                Model1.Number = r3.result.pageItems[l].goods_number.ToString();
                                // goods_price is divided by 100 and multiplied by the quantity.
                                // For example, a price of 1990 and a quantity of 2 give 19.9 × 2 =
                                // 39.8, stored as "39.8".
                                decimal Pricea = Convert.ToDecimal(r3.result.pageItems[l].goods_price);
                                int goodsNumbera = r3.result.pageItems[l].goods_number;
                                Model1.Price = ((Pricea / 100) * goodsNumbera).ToString();
                                Model1.Thumb_url = r3.result.pageItems[l].thumb_url;
                                Model1.OrderState = r3.result.pageItems[l].status.ToString();
                                // A missing after-sales status is stored as "0" and a missing
                                // after-sales id as an empty string, so neither column receives a
                                // null.
                                if (r3.result.pageItems[l].after_sales_status == null)
                                {
                                    Model1.AfterSaleState = "0";
                                }
                                else
                                {
                                    Model1.AfterSaleState = r3.result.pageItems[l].after_sales_status.ToString();
                                }
                                if (r3.result.pageItems[l].after_sales_id == null)
                                {
                                    Model1.AfterSaleNumber = "";
                                }
                                else
                                {
                                    Model1.AfterSaleNumber = r3.result.pageItems[l].after_sales_id.ToString();
                                }
                                Model1.ReceiverPeople = r3.result.pageItems[l].receive_name;

                                string hurl = "https://mms.pinduoduo.com/mars/shop/orderDetail";
                                // One detail request and one note request are made for each order,
                                // so a full page of 50 orders costs 100 requests on top of the
                                // list request.
                                string post = "{\"orderSn\":\"" + r3.result.pageItems[l].order_sn + "\",\"source\":\"MMS\"}";
                                string cookies5 = reqcookies;
                                string resrult8 = HttpHelper.HttpPost(hurl, post, "", cookies5, "", "");

                                BaseTools.wait(1);
                                OrderDealt_model r = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderDealt_model>(resrult8);
                                // When the detail reply has no result, the phone is stored as
                                // "******" instead of being left empty.
                                if (r.result != null)
                                {
                                    Model1.ReceiverPhone = r.result.buyer_mobile;
                                }
                                else
                                {
                                    Model1.ReceiverPhone = "******";
                                }

                                // Province, city, district and street address are joined with
                                // single spaces, in that order.
                                Model1.ReceiverAddress = r3.result.pageItems[l].province_name + " " + r3.result.pageItems[l].city_name + " " + r3.result.pageItems[l].district_name + " " + r3.result.pageItems[l].shipping_address;
                                Model1.GoodsNo = r3.result.pageItems[l].out_goods_sn;
                                Model1.ChengTuanTime = r3.result.pageItems[l].pay_time.ToString();
                                Model1.FaHuoTime = r3.result.pageItems[l].promise_shipping_time.ToString();

                                string Remkuri = "https://mms.pinduoduo.com/mars/shop/getNoteList";
                                string Remkpost = "{\"orderSn\":\"" + r3.result.pageItems[l].order_sn + "\"}";
                                string Remkref = "https://mms.pinduoduo.com/orders/list";
                                string Remkresrult = HttpHelper.HttpPost(Remkuri, Remkpost, "", cookies5, Remkref, "");
                                Remake_Model Remk = Newtonsoft.Json.JsonConvert.DeserializeObject<Remake_Model>(Remkresrult);
                                string result = "";

                                // Notes equal to "--" are skipped and the rest are joined with
                                // semicolons. For example, "a", "--", "b" builds "a;b;", and
                                // removing the last semicolon leaves "a;b". If every note is "--",
                                // result stays empty and nothing is removed.
                                if (Remk.result != null && Remk.result.Length != 0)
                                {
                                    for (int m = 0; m < Remk.result.Length; m++)
                                    {
                                        if (Remk.result[m].note != "--")
                                        {
                                            result = result + Remk.result[m].note + ";";
                                        }
                                    }
                                    if (result != "")
                                    {
                                        result = result.Remove(result.LastIndexOf(";"), 1);///去掉最后一个分号
                                    }
                                }
                                Model1.PddRemake = result;



                                // The local purchasing, shipping and Yuliu fields are always set
                                // to empty strings, and PurchasingState to "0", before insert or
                                // update.
                                Model1.LocalRemake = "";
                                Model1.BuyOrderNo = "";
                                Model1.PurchasingAccount = "";
                                Model1.PurchasingPrice = "";
                                Model1.PurchasingState = "0";
                                Model1.PurchasingTime = "";
                                Model1.Shipping_name = "";
                                Model1.Tracking_number = "";
                                Model1.Yuliu1 = "";
                                Model1.Yuliu2 = "";
                                Model1.Yuliu3 = "";
                                Model1.Yuliu4 = "";
                                Model1.Yuliu5 = "";
                                DataTable dt = new DataTable();
                                // The order number, with quotes doubled, is looked up in
                                // Order_Info. No row means the model is inserted; one or more rows
                                // means it is updated. The returned count is not checked.
                                dt = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + ("" + r3.result.pageItems[l].order_sn).Replace("'", "''") + "' ", Helper.GetValue("Order_Db"));
                                if (dt.Rows.Count == 0)
                                {
                                    int t = Helper.Ins_Order_Info(Model1);
                                }
                                else
                                {
                                    int t = Helper.Up_Order_Info(Model1);
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Message and stack trace, separated by dashed lines, go to ErrorRecordLog.txt in
                // the current directory. Because the try wraps the whole method, one failure ends
                // every remaining page and shop.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n" + "---------------------------------" + "\r\n" + ex.StackTrace + "\r\n" + "---------------------------------" + "\r\n", 1);

                return;
            }
        }
        /// <summary>
        /// For each stored shop, fetches after-sales records in the picker range and passes their
        /// state and id to Up_Order_AfterSale, matched by order number.
        /// </summary>
        private void GetAfterOrderInfo()
        {
            // Any exception stops processing of all remaining shops and is logged the same way as
            // in GetOrderInfo.
            try
            {
                DataTable DpTable = new DataTable();
                // Shops are chosen by DpName exactly as in GetOrderInfo.
                if (DpName != "" && DpName != "全部")
                {
                    DpTable = SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + ("" + DpName).Replace("'", "''") + "' ", Helper.GetValue("Dpshop_Db"));
                }
                else
                {
                    DpTable = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                }
                if (DpTable.Rows.Count > 0)
                {
                    for (int i = 0; i < DpTable.Rows.Count; i++)
                    {
                        // ShopId goes into the JSON body as the mallId value without quotes.
                        string mallid = DpTable.Rows[i]["ShopId"].ToString();
                        string reqcookies = DpTable.Rows[i]["Cookie"].ToString();
                        // These assign the members bgtime and endtime, not locals, so their values
                        // stay on the form after the call.
                        bgtime = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
                        endtime = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text));
                        string hurl = "https://mms.pinduoduo.com/mercury/afterSales/list";
                        // offset is fixed at 0 with pageSize 50, and no further page is requested,
                        // so each shop contributes at most the 50 records of the first reply per
                        // call.
                        string post = "{\"mallId\":" + mallid + ",\"beginTime\":" + bgtime + ",\"endTime\":" + endtime + ",\"pageSize\":50,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false}";
                        string cookies = reqcookies;
                        string resrult = HttpHelper.HttpPost(hurl, post, "", cookies, "", "");

                        after_model r = JsonConvert.DeserializeObject<after_model>(resrult);
                        // A reply without a result skips the shop silently, with no log entry.
                        if (r.result != null)
                        {
                            if (r.result.afterSalesList.Length != 0)
                            {
                                for (int l = 0; l < r.result.afterSalesList.Length; l++)
                                {

                                    // Only OrderNo, AfterSaleState, AfterSaleNumber and Yuliu5 are
                                    // set; the other model fields keep their defaults when passed
                                    // to Up_Order_AfterSale.
                                    OrderModel Model1 = new OrderModel();
                                    Model1.OrderNo = r.result.afterSalesList[l].orderSn;
                                    Model1.AfterSaleState = r.result.afterSalesList[l].afterSalesStatus.ToString();
                                    Model1.AfterSaleNumber = r.result.afterSalesList[l].id.ToString();
                                    Model1.Yuliu5 = "";

                                    // The returned count is discarded, so an after-sales record
                                    // whose order number has no local row goes unreported.
                                    int t = Helper.Up_Order_AfterSale(Model1);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log format and file as the order download.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n" + "---------------------------------" + "\r\n" + ex.StackTrace + "\r\n" + "---------------------------------" + "\r\n", 1);

                return;
            }
        }
    }
}
