using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace AlternativeToBarcodes.Tests
{
    /// <summary>Needs the printer stand-in, stubs/pdf-printer.sh, which writes each job into ~/PDF.</summary>
    public class PrintTests
    {
        [Fact]
        public void PrintPutsTheCodeOnThePage()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(folder);
            DateTime started = DateTime.UtcNow.AddSeconds(-1);
            using (var form = new Form1())
            {
                form.Show();
                Dialogs.Click(form, "BinaryCode", "Create", "9081726");
                Assert.Empty(Dialogs.Click(form, "File", "Print"));
            }
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The printer writes the job a little later, perhaps over an old file of the same name: wait
            // until pdftoppm reads a PDF written since then whole.
            // Mono draws the page at 100 pixels an inch, so at 100 dpi the image stands as drawn.
            bool read = false;
            for (int i = 0; i < 120 && !read; i++)
            {
                Thread.Sleep(500);
                string pdf = Directory.GetFiles(folder, "*.pdf").FirstOrDefault(f => File.GetLastWriteTimeUtc(f) >= started);
                if (pdf != null)
                {
                    Process pdftoppm = Process.Start("pdftoppm", "-r 100 -png -singlefile \"" + pdf + "\" \"" + png + "\"");
                    pdftoppm.WaitForExit();
                    read = pdftoppm.ExitCode == 0;
                }
            }
            Assert.True(read, "no PDF came from the printer");
            using (var page = new Bitmap(png + ".png"))
            {
                // The first marker, 10 by 11 at (10,30), lies in the top left corner, whatever the margins.
                int black = (from x in Enumerable.Range(0, 60) from y in Enumerable.Range(0, 80)
                             where page.GetPixel(x, y).GetBrightness() < 0.5 select x).Count();
                Assert.InRange(black, 80, 130);
            }
            File.Delete(png + ".png");
        }
    }
}
