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
            // The first marker, 10 by 11 at (10,30), lies in the top left corner, whatever the margins.
            Assert.InRange(DarkPixelsInCorner(form => Dialogs.Click(form, "BinaryCode", "Create", "9081726")), 80, 130);
        }

        [Fact]
        public void PrintBeforeCreateOrOpenPrintsAnEmptyPage()
        {
            Assert.Equal(0, DarkPixelsInCorner(form => { }));
        }

        /// <summary>Prints from a new window once setup has run there, and counts the dark pixels in the top left 60 by 80 of the page.</summary>
        static int DarkPixelsInCorner(Action<Form1> setup)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(folder);
            var before = Directory.GetFiles(folder, "*.pdf").ToDictionary(f => f, File.GetLastWriteTimeUtc);
            using (var form = new Form1())
            {
                form.Show();
                setup(form);
                Assert.Empty(Dialogs.Click(form, "File", "Print"));
            }
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The printer writes the job a little later, perhaps over an old file of the same name: wait
            // until pdftoppm reads a PDF that is new or written anew since then whole.
            // Mono draws the page at 100 pixels an inch, so at 100 dpi the image stands as drawn.
            bool read = false;
            for (int i = 0; i < 120 && !read; i++)
            {
                Thread.Sleep(500);
                DateTime written;
                string pdf = Directory.GetFiles(folder, "*.pdf").FirstOrDefault(f => !before.TryGetValue(f, out written) || written != File.GetLastWriteTimeUtc(f));
                if (pdf != null)
                {
                    Process pdftoppm = Process.Start("pdftoppm", "-r 100 -png -singlefile \"" + pdf + "\" \"" + png + "\"");
                    pdftoppm.WaitForExit();
                    read = pdftoppm.ExitCode == 0;
                }
            }
            Assert.True(read, "no PDF came from the printer");
            int black;
            using (var page = new Bitmap(png + ".png"))
            {
                black = (from x in Enumerable.Range(0, 60) from y in Enumerable.Range(0, 80)
                         where page.GetPixel(x, y).GetBrightness() < 0.5 select x).Count();
            }
            File.Delete(png + ".png");
            return black;
        }
    }
}
