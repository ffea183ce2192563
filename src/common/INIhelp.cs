/*
 * Looks up a key in a key=value text file, reading the whole file again on every call.
 */
using System.IO;

namespace TianMaoTaoBao_WholePage.common
{
    public class INIhelp
    {
        /// <summary>
        /// 读取配置文件里 key= 的值；文件或键不存在时返回空字符串
        /// </summary>
        public static string GetValue(string key, string iniPath)
        {
            if (File.Exists(iniPath))
            {
                foreach (string line in File.ReadAllLines(iniPath))
                {
                    // Splitting at the first '=' keeps values that contain '=' whole; lines
                    // without one, such as section headers, are skipped, and the first matching
                    // key wins.
                    string[] kv = line.Split(new[] { '=' }, 2);
                    if (kv.Length == 2 && kv[0].Trim() == key)
                    {
                        return kv[1].Trim();
                    }
                }
            }
            return "";
        }
    }
}
