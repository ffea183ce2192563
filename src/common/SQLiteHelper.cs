/*
 * Runs one SQL statement against the SQLite file at dbPath, opening a fresh connection for each
 * call and disposing it before returning.
 */
using System.Data;
using System.Data.SQLite;

namespace TianMaoTaoBao_WholePage.common
{
    /// <summary>
    /// 本地 SQLite 库的查询与增删改
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// 查询，返回结果表；新写的 SQL 用参数传值
        /// </summary>
        public static DataTable QueryData(string sql, string dbPath, params SQLiteParameter[] parameters)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                // With no parameters AddRange adds nothing, so plain SQL works too.
                cmd.Parameters.AddRange(parameters);
                // Fill opens the still-closed connection itself and closes it afterwards, so no
                // Open call is needed here.
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 增删改，返回受影响的行数
        /// </summary>
        public static int CUDData(string sql, string dbPath, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
