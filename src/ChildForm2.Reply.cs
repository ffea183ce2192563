/*
 * Plain data classes that a JSON reader fills from the merchant backend's replies: the recent
 * order list, one order's detail, an order's notes and the after-sales lists. Each outer *_Model
 * or *_model class holds a result object or array whose classes nest below it, so a caller reads
 * result and walks down from there. The classes hold no logic, and a field the reply lacks keeps
 * its C# default (null, 0 or false).
 */
namespace TianMaoTaoBao_WholePage
{
    /// <summary>
    /// 商家后台各接口的应答，字段名与接口返回的 JSON 一致
    /// </summary>
    public partial class ChildForm2
    {
        public delegate void AddTxtLog(string value);

        /// <summary>
        /// 订单列表 recentOrderList
        /// </summary>
        public class OrderList_Model
        {
            /// <summary>
            /// Only this reply and Reture_model carry a success flag; OrderDealt_model and
            /// Remake_Model have none, so for those a caller can only check result for null.
            /// </summary>
            public bool success { get; set; }
            public OrderList_Result result { get; set; }
        }

        public class OrderList_Result
        {
            public OrderList_Item[] pageItems { get; set; }
        }

        public class OrderList_Item
        {
            public string order_sn { get; set; }
            public long goods_id { get; set; }
            public string goods_name { get; set; }
            public long mall_id { get; set; }
            public string spec { get; set; }
            public int goods_number { get; set; }
            public long goods_price { get; set; }
            public string thumb_url { get; set; }
            public int status { get; set; }
            /// <summary>
            /// Nullable here, unlike after_Item.afterSalesStatus and the string after_sales_status
            /// of OrderDealt_Result, so an order without after-sales can arrive as null rather than
            /// 0.
            /// </summary>
            public int? after_sales_status { get; set; }
            public long? after_sales_id { get; set; }
            public string receive_name { get; set; }
            public string province_name { get; set; }
            public string city_name { get; set; }
            public string district_name { get; set; }
            public string shipping_address { get; set; }
            public string out_goods_sn { get; set; }
            public long pay_time { get; set; }
            public long promise_shipping_time { get; set; }
        }

        /// <summary>
        /// 订单详情 orderDetail
        /// </summary>
        public class OrderDealt_model
        {
            public OrderDealt_Result result { get; set; }
        }

        public class OrderDealt_Result
        {
            public string order_sn { get; set; }
            public string goods_name { get; set; }
            public long goods_id { get; set; }
            public string spec { get; set; }
            public int goods_number { get; set; }
            public long goods_price { get; set; }
            public string receive_name { get; set; }
            public string buyer_mobile { get; set; }
            public string thumb_url { get; set; }
            public string province_name { get; set; }
            public string city_name { get; set; }
            public string district_name { get; set; }
            public string shipping_address { get; set; }
            public long pay_time { get; set; }
            public string shipping_name { get; set; }
            public string tracking_number { get; set; }
            public string after_sales_status { get; set; }
            public long pre_sale_time { get; set; }
            /// <summary>
            /// Typed int here but long in OrderList_Item, so a mall id above int.MaxValue fits the
            /// list reply but not this one.
            /// </summary>
            public int mall_id { get; set; }
            public int pay_status { get; set; }
            public int shipping_status { get; set; }
            public string out_sku_sn { get; set; }
        }

        /// <summary>
        /// 订单备注 getNoteList
        /// </summary>
        public class Remake_Model
        {
            /// <summary>
            /// An empty array means the order has no notes, while a reply without result leaves
            /// this property null.
            /// </summary>
            public Remake_Item[] result { get; set; }
        }

        public class Remake_Item
        {
            public string note { get; set; }
        }

        /// <summary>
        /// 售后列表 afterSales/list
        /// </summary>
        public class after_model
        {
            public after_Result result { get; set; }
        }

        public class after_Result
        {
            public after_Item[] afterSalesList { get; set; }
        }

        public class after_Item
        {
            public long id { get; set; }
            public string orderSn { get; set; }
            public int afterSalesStatus { get; set; }
        }

        /// <summary>
        /// 查售后单号时的售后列表应答
        /// </summary>
        public class Reture_model
        {
            public bool success { get; set; }
            /// <summary>
            /// Shares after_Result with after_model, so both after-sales queries read
            /// afterSalesList the same way; only this reply also reads success.
            /// </summary>
            public after_Result result { get; set; }
        }
    }
}
