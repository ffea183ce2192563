/*
 * Maps OrderModel to rows of Order_Info in the SQLite file named by the Order_Db app setting, plus
 * small config and text-file helpers. Each write method builds its SQL from property names, lets
 * OrderParameters turn the same properties into @Name parameters, and hands both to
 * SQLiteHelper.CUDData, returning the rows affected.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using System.Reflection;
using TianMaoTaoBao_WholePage.Model;

namespace TianMaoTaoBao_WholePage.common
{
    public class Helper
    {
        /// <summary>
        /// 读取 App.config 的 appSettings
        /// </summary>
        public static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 新增订单：每个属性一列，没有填的字段存空字符串
        /// </summary>
        public static int Ins_Order_Info(OrderModel model)
        {
            PropertyInfo[] props = typeof(OrderModel).GetProperties();
            // Columns and parameters come from the same props array, so they stay aligned in
            // whatever order GetProperties returns.
            string sql = "insert into Order_Info (" + string.Join(",", props.Select(p => p.Name)) + ") values (" + string.Join(",", props.Select(p => "@" + p.Name)) + ")";
            return SQLiteHelper.CUDData(sql, GetValue("Order_Db"), OrderParameters(model, props));
        }

        /// <summary>
        /// 按订单号更新订单中填了的列，没有填（null）的列保留原值
        /// </summary>
        public static int Up_Order_Info(OrderModel model)
        {
            // OrderNo has to be non-null, because the where clause reads @OrderNo from this
            // filtered list; a property set to "" is still written.
            PropertyInfo[] props = typeof(OrderModel).GetProperties().Where(p => p.GetValue(model) != null).ToArray();
            string sql = "update Order_Info set " + string.Join(",", props.Select(p => p.Name + "=@" + p.Name)) + " where OrderNo=@OrderNo";
            return SQLiteHelper.CUDData(sql, GetValue("Order_Db"), OrderParameters(model, props));
        }

        /// <summary>
        /// 按订单号只更新售后状态、售后单号和预留5
        /// </summary>
        public static int Up_Order_AfterSale(OrderModel model)
        {
            string sql = "update Order_Info set AfterSaleState=@AfterSaleState,AfterSaleNumber=@AfterSaleNumber,Yuliu5=@Yuliu5 where OrderNo=@OrderNo";
            // Parameters are built for every property, so a null AfterSaleNumber or Yuliu5
            // overwrites the stored value with "".
            return SQLiteHelper.CUDData(sql, GetValue("Order_Db"), OrderParameters(model, typeof(OrderModel).GetProperties()));
        }

        static SQLiteParameter[] OrderParameters(OrderModel model, PropertyInfo[] props)
        {
            return props.Select(p => new SQLiteParameter("@" + p.Name, p.GetValue(model) ?? "")).ToArray();
        }

        /// <summary>
        /// 写文本，mode 为 1 时追加
        /// </summary>
        public static void Write_txt(string path, string text, int mode)
        {
            // The second argument is append: mode 1 appends, and any other value replaces the
            // file.
            using (StreamWriter sw = new StreamWriter(path, mode == 1))
            {
                sw.Write(text);
            }
        }
    }
}
