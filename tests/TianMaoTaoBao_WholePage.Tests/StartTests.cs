/*
 * Checks that opening the order window with no shop name, after both database files are deleted,
 * shows an empty grid with a zero-order count and creates both tables.
 */
using System.IO;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace TianMaoTaoBao_WholePage.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpeningWithNoShopsCreatesBothTablesAndShowsAnEmptyGrid()
        {
            Window.Reset();
            // Reset rebuilds both databases from the schema scripts, so deleting them here leaves
            // the window itself to create the tables checked at the end.
            File.Delete("Dp.sqlite");
            File.Delete("Order.sqlite");
            using (ChildForm2 form = Window.Open(""))
            {
                Assert.Empty(Window.Listed(form));
                Assert.Equal("共0条订单", Window.Find<Label>(form, "label20").Text);
            }
            Assert.Equal(1L, SQLiteHelper.QueryData("select count(*) from sqlite_master where name = 'Dp_Info'", "Dp.sqlite").Rows[0][0]);
            Assert.Equal(1L, SQLiteHelper.QueryData("select count(*) from sqlite_master where name = 'Order_Info'", "Order.sqlite").Rows[0][0]);
        }
    }
}
