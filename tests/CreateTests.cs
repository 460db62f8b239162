/*
 * Drives Form1 through its menus with Dialogs.Click, answering the input dialog, then checks
 * pixels of the window's bitmap from Dialogs.Image. A valid seven-digit number draws markers at
 * both ends and 28 squares, four per digit, while other input gives only a message box.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlternativeToBarcodes.Tests
{
    public class CreateTests
    {
        [Fact]
        public void StartShowsTheWindowWithItsMenus()
        {
            using (var form = new Form1())
            {
                form.Show();
                Assert.Equal("Barcode Alternative", form.Text);
                var menus = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                    .Select(m => m.Text + ":" + string.Join(",", m.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
                Assert.Equal(new[] { "File:Open,Print", "BinaryCode:Create" }, menus);
            }
        }

        /// <summary>
        /// True only for fully opaque pure black, so grey or anti-aliased pixels fail.
        /// </summary>
        static bool Black(Bitmap b, int x, int y)
        {
            Color c = b.GetPixel(x, y);
            return c.A == 255 && c.R == 0 && c.G == 0 && c.B == 0;
        }

        [Fact]
        public void CreateDrawsMarkersAndFourBitsADigit()
        {
            using (var form = new Form1())
            {
                form.Show();
                Assert.Empty(Dialogs.Click(form, "BinaryCode", "Create", "9081726"));
                Bitmap b = Dialogs.Image(form);
                Assert.True(Black(b, 15, 35) && Black(b, 705, 35), "markers");
                // Digits of 9081726 as four bits each, high bit first, e.g. 9 is 1001.
                string bits = "1001" + "0000" + "1000" + "0001" + "0111" + "0010" + "0110";
                for (int i = 0; i < 28; i++)
                {
                    // Squares sit 10 pixels apart from x 60; each outline is black, and its centre
                    // at x+5 is black only for a 1 bit.
                    int x = 60 + 10 * i;
                    Assert.True(Black(b, x, 55), "square " + i);
                    Assert.Equal(bits[i] == '1', Black(b, x + 5, 55));
                }
            }
        }

        [Theory]
        [InlineData("90817a6")]
        [InlineData("908172")]
        public void CreateRejectsWhatIsNotSevenDigits(string input)
        {
            using (var form = new Form1())
            {
                form.Show();
                Assert.Equal(new[] { "Enter a seven digit number" }, Dialogs.Click(form, "BinaryCode", "Create", input));
                Bitmap b = Dialogs.Image(form);
                // No square outline appears anywhere along the row.
                Assert.DoesNotContain(Enumerable.Range(0, 28), i => Black(b, 60 + 10 * i, 55));
            }
        }
    }
}
