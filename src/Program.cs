/*
 * Entry point that builds one ChildForm2, sets its DpName before the message loop starts, and runs
 * it until that form closes; arguments after the first are ignored.
 */
using System;
using System.Windows.Forms;

namespace TianMaoTaoBao_WholePage
{
    static class Program
    {
        /// <summary>
        /// 打开订单查询窗口；第一个参数为店铺名（父窗口传入的 DpName），不传则为所有店铺
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ChildForm2 form = new ChildForm2();
            form.DpName = args.Length > 0 ? args[0] : "";
            Application.Run(form);
        }
    }
}
