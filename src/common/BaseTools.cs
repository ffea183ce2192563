/*
 * Pauses the calling thread, converting seconds to the milliseconds Thread.Sleep takes.
 */
using System.Threading;

namespace TianMaoTaoBao_WholePage.common
{
    public class BaseTools
    {
        /// <summary>
        /// 等待若干秒，请求之间的间隔
        /// </summary>
        public static void wait(int seconds)
        {
            Thread.Sleep(seconds * 1000);
        }
    }
}
