/*
 * Syncs after-sales orders from the Pinduoduo merchant backend into the local Order_Info table,
 * then rebinds the form's grid from that table. AfterBindPage reads the shops and their cookies
 * from Dp_Info and posts one after-sales list request per shop, collecting each entry as an
 * "orderSn|status|id" string. A second pass finds each order's shop through Order_Info and fetches
 * its detail and notes with that shop's cookie. It then builds an OrderModel and inserts or
 * updates the row. Afterwards it queries Order_Info by status and shop filter and hands the table
 * to BindGrid. EscapeSql doubles single quotes in values spliced into SQL, Replaceskuid trims a
 * marker substring from the SKU code, and AddTxt shows a value in label20.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using TianMaoTaoBao_WholePage.Model;

namespace TianMaoTaoBao_WholePage
{
    public partial class ChildForm2 : Form
    {
        /// <summary>
        /// type picks both the statusList sent in the list request and the AfterSaleState filter
        /// used for the final grid query: 1 and 5 have their own branches, and every other value
        /// falls to the general ones. Runs entirely inside one try, so any exception ends the sync
        /// and the grid is not rebound.
        /// </summary>
        private void AfterBindPage(int type)
        {


            try
            {
                // When the time combo is on index 3, both pickers are overwritten with a window
                // from 30 days ago to now before they are read. Any other index keeps the dates
                // the user set.
                if (cb_Selectiontime.SelectedIndex == 3)
                {
                    dateTimePicker1.Value = DateTime.Now.AddDays(-30);
                    dateTimePicker2.Value = DateTime.Now;
                }
                // The pickers' Text is parsed back to DateTime and converted with GetTimeStamp, so
                // start and end are ints that are spliced unquoted into every list request body.
                int start = GetTimeStamp(Convert.ToDateTime(dateTimePicker1.Text));
                int end = GetTimeStamp(Convert.ToDateTime(dateTimePicker2.Text));


                DataTable dt = new DataTable();

                // An empty DpName or the 全部 entry means no shop filter, so every Dp_Info row is
                // processed. Otherwise only rows whose ShopName matches are used.
                if (DpName != "" && DpName != "全部")
                {
                    dt = SQLiteHelper.QueryData("select * from Dp_Info where ShopName= '" + EscapeSql(DpName) + "' ", Helper.GetValue("Dpshop_Db"));
                }
                else
                {
                    dt = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                }

                // Each entry joins orderSn, afterSalesStatus and the after-sales id with '|'. The
                // second pass reads them back by Split('|') index 0, 1 and 2, so the order of the
                // three fields must not change.
                List<string> askdetailList = new List<string>();

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each shop row supplies its own cookie, and the list request is made with
                        // that cookie. A shop with an expired cookie simply contributes no
                        // entries.
                        string cookie = dt.Rows[i]["Cookie"].ToString();
                        string id = dt.Rows[i]["ShopId"].ToString();//店铺ID

                        string uri1 = "https://mms.pinduoduo.com/mercury/afterSales/list";
                        string aframe = "";
                        // Every body asks for offset 0 and pageSize 100, so a single request per
                        // shop asks for at most 100 entries in the date window. Only statusList
                        // and speedRefundFlag differ between the branches.
                        if (type == 1)
                        {
                            // Within type 1, radioButton13 is the only case that sends
                            // speedRefundFlag true. radioButton11 widens statusList to "1", "11"
                            // and "14", and neither checked sends just "1".
                            if (radioButton13.Checked)
                            {
                                aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":true,\"disputeRefundFlag\":false,\"statusList\":[\"1\"]}";
                            }
                            else if (radioButton11.Checked)
                            {
                                aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false,\"statusList\":[\"1\",\"11\",\"14\"]}";
                            }
                            else
                            {
                                aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false,\"statusList\":[\"1\"]}";
                            }
                        }
                        else if (type == 2)
                        {
                            aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false,\"statusList\":[\"2\",\"3\"]}";
                        }
                        else if (type == 5)
                        {
                            aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false,\"statusList\":[\"5\"]}";
                        }
                        else
                        {
                            // A type other than 1, 2 or 5 omits statusList entirely, so the
                            // request carries no status filter.
                            aframe = "{\"mallId\":" + id + ",\"beginTime\":" + start + ",\"endTime\":" + end + ",\"pageSize\":100,\"offset\":0,\"orderByClause\":\"recreated_at\",\"orderAsc\":0,\"speedRefundFlag\":false,\"disputeRefundFlag\":false}";
                        }

                        string body1 = common.HttpHelper.HttpPost(uri1, aframe, "", cookie, "", "");
                        // An error response without a result (for example, an expired cookie)
                        // adds nothing, and the loop goes on to the next shop.
                        ChildForm2.after_model jmodel = Newtonsoft.Json.JsonConvert.DeserializeObject<ChildForm2.after_model>(body1);
                        if (jmodel.result != null && jmodel.result.afterSalesList.Length != 0)
                        {
                            for (int j = 0; j < jmodel.result.afterSalesList.Length; j++)
                            {
                                // Example: orderSn "A1", status 1 and id 77 become "A1|1|77",
                                // which later gives orderSn "A1", AfterSaleState "1" and
                                // AfterSaleNumber "77".
                                askdetailList.Add(jmodel.result.afterSalesList[j].orderSn + "|" + jmodel.result.afterSalesList[j].afterSalesStatus + "|" + jmodel.result.afterSalesList[j].id);

                            }
                        }

                    }
                }
                // cookie2 and dpName live outside the loop, but dpName is reassigned on every
                // iteration, so a shop name from one order never carries over to the next.
                string cookie2 = "";
                string dpName = "";

                if (askdetailList.Count > 0)
                {
                    for (int i = 0; i < askdetailList.Count; i++)
                    {
                        string orderSn = askdetailList[i].Split('|')[0];

                        DataTable dtOrder = new DataTable();
                        // The order's shop is looked up from its locally stored row. A first-time
                        // order has no row, which leaves dpName empty and sends it to the
                        // every-shop branch below.
                        dtOrder = SQLiteHelper.QueryData("select * from Order_Info  where OrderNo='" + EscapeSql(orderSn) + "' ", Helper.GetValue("Order_Db"));
                        if (dtOrder.Rows.Count > 0)
                        {
                            dpName = dtOrder.Rows[0]["ShopName"].ToString();
                        }
                        else
                        {
                            dpName = "";
                        }

                        DataTable dtShop = new DataTable();
                        if (dpName != "")
                        {
                            // A dpName that is known but no longer in Dp_Info fails this check,
                            // and the order is skipped without any request.
                            dtShop = SQLiteHelper.QueryData("select * from Dp_Info where ShopName='" + EscapeSql(dpName) + "' ", Helper.GetValue("Dpshop_Db"));
                            if (dtShop.Rows.Count > 0)
                            {
                                cookie2 = dtShop.Rows[0]["Cookie"].ToString();
                                string uri = "https://mms.pinduoduo.com/mars/shop/orderDetail";
                                // orderSn is placed inside a quoted JSON string without escaping,
                                // so it must not contain a double quote.
                                string aframe2 = "{\"orderSn\":\"" + orderSn + "\",\"source\":\"MMS\"}";
                                string referer = "";
                                string body = common.HttpHelper.HttpPost(uri, aframe2, "", cookie2, referer, "");
                                ChildForm2.OrderDealt_model detail = Newtonsoft.Json.JsonConvert.DeserializeObject<ChildForm2.OrderDealt_model>(body);
                                if (detail.result != null)
                                {
                                    OrderModel model = new OrderModel();
                                    model.OrderNo = detail.result.order_sn;
                                    model.GoodsName = detail.result.goods_name;
                                    model.GoodsID = detail.result.goods_id.ToString();
                                    model.ShopName = dpName;
                                    model.Spec1 = detail.result.spec;
                                    model.Number = detail.result.goods_number.ToString();

                                    // goods_price is divided by 100 and multiplied by the
                                    // quantity. For example, price 1990 and number 2 give 19.9 * 2
                                    // = 39.8, stored as the string "39.8".
                                    decimal jn = Convert.ToDecimal(detail.result.goods_price);

                                    int numb = detail.result.goods_number;
                                    model.Price = ((jn / 100) * numb).ToString();

                                    model.ReceiverPeople = detail.result.receive_name;
                                    model.ReceiverPhone = detail.result.buyer_mobile;
                                    model.Thumb_url = detail.result.thumb_url;

                                    // Spaces are stripped only from shipping_address. Province,
                                    // city and district are joined with single spaces in front of
                                    // it.
                                    model.ReceiverAddress = detail.result.province_name + " " + detail.result.city_name + " " + detail.result.district_name + " " + detail.result.shipping_address.Replace(" ", "");
                                    // ChengTuanTime keeps pay_time as its raw string. The
                                    // OrderState test below converts the same field with
                                    // Convert.ToInt32.
                                    model.ChengTuanTime = detail.result.pay_time.ToString();

                                    // The purchasing fields start empty, and PurchasingState is
                                    // overwritten below only when a stored row exists.
                                    model.BuyOrderNo = "";
                                    model.PurchasingState = "";
                                    model.Shipping_name = detail.result.shipping_name;
                                    model.Tracking_number = detail.result.tracking_number;
                                    model.PurchasingAccount = "";
                                    model.PurchasingPrice = "";
                                    model.PurchasingTime = "";
                                    model.Yuliu5 = detail.result.pre_sale_time.ToString();
                                    // In this branch AfterSaleState comes from the list entry's
                                    // status, while the every-shop branch takes after_sales_status
                                    // from the detail response.
                                    model.AfterSaleState = askdetailList[i].Split('|')[1];

                                    //获取备注
                                    string uri4 = "https://mms.pinduoduo.com/mars/shop/getNoteList";
                                    // The note request uses the order_sn returned by the detail
                                    // call and the same shop cookie, with the order list page as
                                    // referer.
                                    string frame4 = "{\"orderSn\":\"" + detail.result.order_sn + "\"}";
                                    string referer2 = "https://mms.pinduoduo.com/orders/list";
                                    string body4 = common.HttpHelper.HttpPost(uri4, frame4, "", cookie2, referer2, "");
                                    ChildForm2.Remake_Model jmodel4 = Newtonsoft.Json.JsonConvert.DeserializeObject<ChildForm2.Remake_Model>(body4);
                                    string text1 = "";
                                    // Notes equal to "--" are skipped and the rest are joined with
                                    // ';', then the last ';' is removed. For example, notes "a",
                                    // "--" and "b" give "a;b;" and then "a;b". No notes, or only
                                    // "--", leave PddRemake empty.
                                    if (jmodel4.result != null && jmodel4.result.Length != 0)
                                    {
                                        for (int a = 0; a < jmodel4.result.Length; a++)
                                        {
                                            if (jmodel4.result[a].note != "--")
                                            {
                                                text1 = text1 + jmodel4.result[a].note + ";";
                                            }
                                        }
                                        if (text1 != "")
                                        {
                                            text1 = text1.Remove(text1.LastIndexOf(";"), 1);
                                        }

                                    }
                                    model.PddRemake = text1;
                                    model.LocalRemake = "";
                                    model.Mallid = detail.result.mall_id.ToString();
                                    // The after-sales id comes from field 2 of the list entry,
                                    // whereas the every-shop branch looks it up again with GetASN.
                                    model.AfterSaleNumber = askdetailList[i].Split('|')[2];

                                    // OrderState requires pay_status 2. shipping_status 1 gives
                                    // "2". shipping_status 0 gives "1" while now is before
                                    // pay_time + 172800 (60*60*24*2), and "4" from that point on;
                                    // for example, pay_time 1000000 gives "1" up to 1172799 and
                                    // "4" from 1172800. Other combinations leave OrderState
                                    // unassigned here.
                                    if (detail.result.pay_status == 2 && detail.result.shipping_status == 1)//1=已经发货
                                    {
                                        //已发货
                                        model.OrderState = "2";
                                    }
                                    else if (detail.result.pay_status == 2 && detail.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) < Convert.ToInt32(detail.result.pay_time) + 60 * 60 * 24 * 2)//没有发货
                                    {
                                        //待发货
                                        model.OrderState = "1";
                                    }
                                    else if (detail.result.pay_status == 2 && detail.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) >= Convert.ToInt32(detail.result.pay_time) + 60 * 60 * 24 * 2)//问题件
                                    {
                                        //问题订单
                                        model.OrderState = "4";
                                    }

                                    // For an order already stored, PurchasingState becomes "1"
                                    // only when both BuyOrderNo and PurchasingAccount are
                                    // non-empty, and "0" otherwise. A new order keeps "".
                                    DataTable stored = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(detail.result.order_sn) + "' ", Helper.GetValue("Order_Db"));
                                    if (stored.Rows.Count > 0)
                                    {
                                        if (stored.Rows[0]["BuyOrderNo"].ToString() != "" && stored.Rows[0]["PurchasingAccount"].ToString() != "")
                                        {
                                            model.PurchasingState = "1";
                                        }
                                        else
                                        {
                                            model.PurchasingState = "0";
                                        }
                                    }

                                    // In this branch the SKU code goes through Replaceskuid before
                                    // it is saved as GoodsNo. The every-shop branch stores
                                    // out_sku_sn unchanged.
                                    model.GoodsNo = Replaceskuid(detail.result.out_sku_sn);

                                    // Insert when no row with this OrderNo exists, otherwise
                                    // update. This keeps one row per order across repeated syncs.
                                    DataTable existing = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(detail.result.order_sn) + "' ", Helper.GetValue("Order_Db"));
                                    if (existing.Rows.Count == 0)
                                    {
                                        Helper.Ins_Order_Info(model);
                                    }
                                    else
                                    {
                                        Helper.Up_Order_Info(model);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The order's shop is unknown, so every shop's cookie is tried in
                            // turn. The order is saved under the name of the shop whose detail
                            // call returns a result.
                            dtShop = SQLiteHelper.QueryData("select * from Dp_Info  ", Helper.GetValue("Dpshop_Db"));
                            if (dtShop.Rows.Count > 0)
                            {
                                // The loop does not stop at the first shop that returns a detail.
                                // Every shop whose cookie yields a result saves the order, and
                                // after the first save any later one updates the same row with its
                                // own ShopName.
                                for (int k = 0; k < dtShop.Rows.Count; k++)
                                {
                                    cookie2 = dtShop.Rows[k]["Cookie"].ToString();
                                    string uri = "https://mms.pinduoduo.com/mars/shop/orderDetail";
                                    string aframe2 = "{\"orderSn\":\"" + orderSn + "\",\"source\":\"MMS\"}";
                                    string referer = "";
                                    string body = common.HttpHelper.HttpPost(uri, aframe2, "", cookie2, referer, "");
                                    ChildForm2.OrderDealt_model detail = Newtonsoft.Json.JsonConvert.DeserializeObject<ChildForm2.OrderDealt_model>(body);
                                    if (detail.result != null)
                                    {
                                        OrderModel model = new OrderModel();
                                        model.OrderNo = detail.result.order_sn;
                                        model.GoodsName = detail.result.goods_name;
                                        model.GoodsID = detail.result.goods_id.ToString();
                                        // ShopName comes from the Dp_Info row whose cookie
                                        // succeeded, because no stored order name exists for this
                                        // order.
                                        model.ShopName = dtShop.Rows[k]["ShopName"].ToString();
                                        model.Spec1 = detail.result.spec;
                                        model.Number = detail.result.goods_number.ToString();

                                        decimal jn = Convert.ToDecimal(detail.result.goods_price);

                                        int numb = detail.result.goods_number;
                                        model.Price = ((jn / 100) * numb).ToString();

                                        model.ReceiverPeople = detail.result.receive_name;
                                        model.ReceiverPhone = detail.result.buyer_mobile;
                                        model.Thumb_url = detail.result.thumb_url;

                                        model.ReceiverAddress = detail.result.province_name + " " + detail.result.city_name + " " + detail.result.district_name + " " + detail.result.shipping_address.Replace(" ", "");
                                        model.ChengTuanTime = detail.result.pay_time.ToString();

                                        model.BuyOrderNo = "";
                                        model.PurchasingState = "";
                                        model.Shipping_name = detail.result.shipping_name;
                                        model.Tracking_number = detail.result.tracking_number;
                                        model.PurchasingAccount = "";
                                        model.PurchasingPrice = "";
                                        model.PurchasingTime = "";
                                        model.AfterSaleState = detail.result.after_sales_status;
                                        model.Yuliu5 = detail.result.pre_sale_time.ToString();

                                        //获取备注
                                        string uri4 = "https://mms.pinduoduo.com/mars/shop/getNoteList";
                                        string frame4 = "{\"orderSn\":\"" + detail.result.order_sn + "\"}";
                                        string referer2 = "https://mms.pinduoduo.com/orders/list";
                                        string body4 = common.HttpHelper.HttpPost(uri4, frame4, "", cookie2, referer2, "");
                                        ChildForm2.Remake_Model jmodel4 = Newtonsoft.Json.JsonConvert.DeserializeObject<ChildForm2.Remake_Model>(body4);
                                        string text1 = "";
                                        if (jmodel4.result != null && jmodel4.result.Length != 0)
                                        {
                                            for (int a = 0; a < jmodel4.result.Length; a++)
                                            {
                                                if (jmodel4.result[a].note != "--")
                                                {
                                                    text1 = text1 + jmodel4.result[a].note + ";";
                                                }
                                            }
                                            if (text1 != "")
                                            {
                                                text1 = text1.Remove(text1.LastIndexOf(";"), 1);
                                            }

                                        }
                                        model.PddRemake = text1;
                                        model.LocalRemake = "";
                                        model.Mallid = detail.result.mall_id.ToString();
                                        // GetASN is given the order number, the current cookie,
                                        // the same time window and the returned mall_id, because
                                        // no list entry from this shop is tied to the order here.
                                        model.AfterSaleNumber = GetASN(detail.result.order_sn, cookie2, start, end, detail.result.mall_id);

                                        if (detail.result.pay_status == 2 && detail.result.shipping_status == 1)//1=已经发货
                                        {
                                            //已发货
                                            model.OrderState = "2";
                                        }
                                        else if (detail.result.pay_status == 2 && detail.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) < Convert.ToInt32(detail.result.pay_time) + 60 * 60 * 24 * 2)//没有发货
                                        {
                                            //待发货
                                            model.OrderState = "1";
                                        }
                                        else if (detail.result.pay_status == 2 && detail.result.shipping_status == 0 && GetTimeStamp(DateTime.Now) >= Convert.ToInt32(detail.result.pay_time) + 60 * 60 * 24 * 2)//问题件
                                        {
                                            //问题订单
                                            model.OrderState = "4";
                                        }

                                        DataTable stored = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(detail.result.order_sn) + "' ", Helper.GetValue("Order_Db"));
                                        if (stored.Rows.Count > 0)
                                        {
                                            if (stored.Rows[0]["BuyOrderNo"].ToString() != "" && stored.Rows[0]["PurchasingAccount"].ToString() != "")
                                            {
                                                model.PurchasingState = "1";
                                            }
                                            else
                                            {
                                                model.PurchasingState = "0";
                                            }
                                        }

                                        model.GoodsNo = detail.result.out_sku_sn;

                                        DataTable existing = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + EscapeSql(detail.result.order_sn) + "' ", Helper.GetValue("Order_Db"));
                                        if (existing.Rows.Count == 0)
                                        {
                                            Helper.Ins_Order_Info(model);
                                        }
                                        else
                                        {
                                            Helper.Up_Order_Info(model);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }



                // dt3 holds the locally stored after-sales orders matching the filter. Type 2
                // falls to the combined status set, as do type 0 and any other value. It is shown
                // in the grid.
                DataTable dt3 = new DataTable();

                // dt3 reads back from Order_Info rather than from the responses, so it also lists
                // stored orders that were not returned in this run.
                if (type == 1)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='1' and ShopName='" + EscapeSql(DpName) + "' ", Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState ='1' ", Helper.GetValue("Order_Db"));
                    }
                }
                else if (type == 5)
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState='5' and ShopName='" + EscapeSql(DpName) + "' ", Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState ='5' ", Helper.GetValue("Order_Db"));
                    }
                }
                else
                {
                    if (DpName != "" && DpName != "全部")
                    {
                        // The combined filter covers the status codes that the list requests above
                        // can ask for: 1, 11, 14, 2, 3 and 5.
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState in (1,11,14,2,3,5) and ShopName='" + EscapeSql(DpName) + "' ", Helper.GetValue("Order_Db"));
                    }
                    else
                    {
                        dt3 = SQLiteHelper.QueryData("select * from Order_Info where AfterSaleState in (1,11,14,2,3,5) ", Helper.GetValue("Order_Db"));
                    }
                }
                // The grid is rebound only when the whole sync finishes. Any exception jumps to
                // the catch below, and the grid keeps its previous contents.
                BindGrid(dt3, Helper.GetValue("Dpshop_Db"), -1);

            }
            catch (Exception ex)
            {
                // Errors are appended to ErrorRecordLog.txt in the current working directory as
                // the message, then the stack trace, each followed by a dashed separator. Nothing
                // is shown to the user.
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n---------------------------------\r\n" + ex.StackTrace + "\r\n---------------------------------\r\n", 1);

            }
        }

        /// <summary>
        /// Doubles every single quote so that the value can sit inside a quoted SQL literal; for
        /// example, a'b becomes a''b. Null gives an empty string, and non-strings go through
        /// ToString.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Removes a marker substring from a SKU code. The list is searched in order, and the first
        /// entry the code contains is the only one removed.
        /// </summary>
        private string Replaceskuid(string skuid)
        {
            // Order matters: a code containing both "tb" and "pdd" only loses "tb", because "tb"
            // is checked first.
            string[] lst = { "tb", "jd", "tm", "ali", "mgj", "mls", "2t", "jy5", "k3", "bao6", "xfj", "go2", "2mm", "soox", "mmg", "hznz", "jpi", "sun", "wbss", "vvic", "zhe8", "3e3e", "bag8", "taoy", "91jf", "sypf", "17zwd", "wsy", "571xz", "ppkoo", "eelly", "sjq", "qcc", "zjf", "kaola", "huoniuniu", "pdd", "wd" };
            string result = "";
            try
            {
                for (int i = 0; i < lst.Length; i++)
                {
                    if (skuid.Contains(lst[i]))
                    {
                        // Replace removes every occurrence of the matched entry, not only a
                        // leading one. For example, "tb12tb" becomes "12".
                        result = skuid.Replace(lst[i], "");
                        break;
                    }
                }
                // If removing the entry leaves nothing or only whitespace, such as a code equal to
                // "tb", the original code is returned. The same applies when nothing matched and
                // result is still "".
                if (string.IsNullOrWhiteSpace(result))
                {
                    result = skuid;
                }
            }
            catch (Exception ex)
            {
                Helper.Write_txt(Directory.GetCurrentDirectory() + "\\ErrorRecordLog.txt", ex.Message + "\r\n---------------------------------\r\n" + ex.StackTrace + "\r\n---------------------------------\r\n", 1);
            }
            // A null skuid throws at Contains, which the catch logs. The method then returns ""
            // rather than null.
            return result;
        }

        /// <summary>
        /// Puts the given value in label20 and restyles it. A new 20-point bold 宋体 Font is created
        /// on every call.
        /// </summary>
        private void AddTxt(string value)
        {
            label20.Text = value; //显示完成的数量
            label20.Font = new Font("宋体", 20, FontStyle.Bold);
        }

    }
}
