/*
 * Sends one synchronous POST and returns the whole reply body as UTF-8 text, optionally sending
 * every call to the host in the Mms_Host setting.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TianMaoTaoBao_WholePage.common
{
    public class HttpHelper
    {
        /// <summary>
        /// POST JSON，带 Cookie 和 Referer，返回应答文本。设置了 Mms_Host 时，用它替换地址的协议和主机
        /// </summary>
        public static string HttpPost(string url, string postData, string contentType, string cookie, string referer, string userAgent)
        {
            string host = Helper.GetValue("Mms_Host");
            if (!string.IsNullOrEmpty(host))
            {
                // The trailing slash is trimmed because PathAndQuery starts with one, so a setting
                // with or without it gives a single slash before the path; the query string is
                // kept.
                url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType == "" ? "application/json;charset=UTF-8" : contentType;
            request.Headers.Add("Cookie", cookie);
            request.Referer = referer;
            if (userAgent != "")
            {
                request.UserAgent = userAgent;
            }
            byte[] body = Encoding.UTF8.GetBytes(postData);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // A non-success status makes GetResponse throw WebException, so callers get an
            // exception rather than an error body.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
