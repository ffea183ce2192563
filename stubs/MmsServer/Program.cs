// 商家后台的替身（stand-in）：真正的后台在这里连不上。本程序用 HttpListener 在本机回环地址上
// 应答订单窗口调用的四个接口（订单列表、订单详情、备注、售后列表），每次请求都重新读取数据文件，
// 按数据和请求算出应答；不保存状态，不写任何文件。
// 用法：mono MmsServer.exe http://127.0.0.1:8765/ sample.json
// 数据文件：{"shops":[{"mallId":…,"cookie":…,"orders":[{订单字段…,"notes":[…],
//            "afterSales":{"id":…,"status":…,"created":…,"speedRefund":true}}]}]}
// 订单的 "notes" 为 null 时，备注接口对这个订单应答失败、不带 result。
// 时间字段（pay_time、promise_shipping_time、created）绝对值小于 1000000000 时表示相对当前时刻的秒数（负数为之前）。
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MmsServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("商家后台替身已在 " + args[0] + " 监听，数据文件 " + args[1]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    JObject data = JObject.Parse(File.ReadAllText(args[1]));
                    answer = Answer(context.Request.Url.AbsolutePath, context.Request.Headers["Cookie"], JObject.Parse(body), data).ToString(Formatting.None);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    answer = ex.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json;charset=UTF-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static JObject Answer(string path, string cookie, JObject request, JObject data)
        {
            JObject shop = data["shops"].Children<JObject>().FirstOrDefault(s => (string)s["cookie"] == cookie);
            if (shop == null)
            {
                return Reply(false, "会话已过期", null);
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            JObject[] orders = shop["orders"].Children<JObject>().Select(o => Order(o, (long)shop["mallId"], now)).ToArray();
            JObject order = orders.FirstOrDefault(o => (string)o["order_sn"] == (string)request["orderSn"]);
            switch (path)
            {
                case "/mars/shop/recentOrderList":
                    // orderType、afterSaleType 为 0 表示不筛选，窗口只发这两个值
                    int pageSize = (int)request["pageSize"];
                    JObject[] items = orders.Where(o => (long)o["pay_time"] >= (long)request["groupStartTime"] && (long)o["pay_time"] <= (long)request["groupEndTime"])
                        .OrderByDescending(o => (long)o["pay_time"]).Skip(((int)request["pageNumber"] - 1) * pageSize).Take(pageSize).ToArray();
                    return Reply(true, null, new JObject(new JProperty("pageItems", new JArray(items.Select(Item)))));
                case "/mars/shop/orderDetail":
                    return order == null ? Reply(false, "订单不存在", null) : Reply(true, null, Item(order));
                case "/mars/shop/getNoteList":
                    JToken notes = order == null ? new JArray() : order["notes"] ?? new JArray();
                    if (notes.Type == JTokenType.Null)
                    {
                        return Reply(false, "备注查询失败", null);
                    }
                    return Reply(true, null, new JArray(notes.Select(n => new JObject(new JProperty("note", n)))));
                case "/mercury/afterSales/list":
                    if ((long)request["mallId"] != (long)shop["mallId"])
                    {
                        return Reply(false, "无权查看该店铺", null);
                    }
                    string[] statusList = request["statusList"]?.Select(s => (string)s).ToArray();
                    JObject[] cases = orders.Where(o => o["afterSales"] != null).Select(o => (JObject)o["afterSales"])
                        .Where(c => (long)c["created"] >= (long)request["beginTime"] && (long)c["created"] <= (long)request["endTime"])
                        .Where(c => statusList == null || statusList.Contains((string)c["status"]))
                        .Where(c => request["orderSn"] == null || (string)c["orderSn"] == (string)request["orderSn"])
                        .Where(c => !(bool)request["speedRefundFlag"] || (bool?)c["speedRefund"] == true)
                        .OrderByDescending(c => (long)c["created"]).ToArray();
                    JArray list = new JArray(cases.Skip((int)request["offset"]).Take((int)request["pageSize"])
                        .Select(c => new JObject(new JProperty("id", c["id"]), new JProperty("orderSn", c["orderSn"]), new JProperty("afterSalesStatus", c["status"]))));
                    return Reply(true, null, new JObject(new JProperty("total", cases.Length), new JProperty("afterSalesList", list)));
            }
            return Reply(false, "接口不存在", null);
        }

        /// <summary>
        /// 数据文件里的订单：补上店铺号、售后状态与售后单号，相对时间换成绝对时间
        /// </summary>
        static JObject Order(JObject source, long mallId, long now)
        {
            JObject order = (JObject)source.DeepClone();
            JObject afterSales = order["afterSales"] as JObject;
            foreach (JObject times in new[] { order, afterSales })
            {
                foreach (JProperty time in times?.Properties().Where(p => p.Name == "pay_time" || p.Name == "promise_shipping_time" || p.Name == "created").ToArray() ?? new JProperty[0])
                {
                    time.Value = Math.Abs((long)time.Value) < 1000000000 ? now + (long)time.Value : (long)time.Value;
                }
            }
            if (afterSales != null)
            {
                afterSales["orderSn"] = order["order_sn"];
            }
            order["mall_id"] = mallId;
            order["after_sales_status"] = afterSales?["status"];
            order["after_sales_id"] = afterSales?["id"];
            return order;
        }

        /// <summary>
        /// 应答里的订单：去掉只给替身用的备注和售后
        /// </summary>
        static JObject Item(JObject order)
        {
            JObject item = (JObject)order.DeepClone();
            item.Remove("notes");
            item.Remove("afterSales");
            return item;
        }

        static JObject Reply(bool success, string errorMsg, JToken result)
        {
            JObject reply = new JObject(new JProperty("success", success), new JProperty("result", result));
            if (!success)
            {
                reply["errorMsg"] = errorMsg;
            }
            return reply;
        }
    }
}
