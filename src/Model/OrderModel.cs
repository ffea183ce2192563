/*
 * Holds one order row as text: every column, numbers and timestamps included, is a string. Helper
 * builds its SQL column and parameter names from these property names by reflection, so renaming
 * or adding a property changes the column it maps to. A null property is skipped by Up_Order_Info
 * but written as an empty string by Ins_Order_Info and Up_Order_AfterSale.
 */
namespace TianMaoTaoBao_WholePage.Model
{
    /// <summary>
    /// 订单，一个属性对应 Order_Info 的一列
    /// </summary>
    public class OrderModel
    {
        public string OrderNo { get; set; }
        public string GoodsID { get; set; }
        public string GoodsName { get; set; }
        public string GoodsNo { get; set; }
        public string ShopName { get; set; }
        public string Mallid { get; set; }
        public string Spec1 { get; set; }
        public string Number { get; set; }
        public string Price { get; set; }
        public string Thumb_url { get; set; }
        public string OrderState { get; set; }
        public string AfterSaleState { get; set; }
        public string AfterSaleNumber { get; set; }
        public string ReceiverPeople { get; set; }
        public string ReceiverPhone { get; set; }
        public string ReceiverAddress { get; set; }
        /// <summary>
        /// Tests store Window.Stamp values, or "0", here as text.
        /// </summary>
        public string ChengTuanTime { get; set; }
        public string FaHuoTime { get; set; }
        public string PddRemake { get; set; }
        public string LocalRemake { get; set; }
        public string BuyOrderNo { get; set; }
        public string PurchasingAccount { get; set; }
        public string PurchasingPrice { get; set; }
        public string PurchasingState { get; set; }
        public string PurchasingTime { get; set; }
        public string Shipping_name { get; set; }
        public string Tracking_number { get; set; }
        public string Yuliu1 { get; set; }
        public string Yuliu2 { get; set; }
        public string Yuliu3 { get; set; }
        public string Yuliu4 { get; set; }
        public string Yuliu5 { get; set; }
    }
}
