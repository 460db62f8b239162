using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlternativeToBarcodes
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// This is the image shown, printed and read. Create and Open replace it, and opening also
        /// swaps in the straightened copy.
        /// </summary>
        private System.Drawing.Bitmap m_Bitmap;
        public Form1()
        {
            InitializeComponent();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fDlg = new OpenFileDialog();

            fDlg.InitialDirectory = @"c:\";
            fDlg.Filter = "Jpeg files (*.jpg)|*.jpg";
            fDlg.FilterIndex = 2;
            fDlg.RestoreDirectory = true;


            if (DialogResult.OK == fDlg.ShowDialog())
            {
                //lets draw the image on the form
                Bitmap bmpPrevious = m_Bitmap;
                m_Bitmap = (Bitmap)Image.FromFile(
                    fDlg.FileName, false);
                // Every later step reads three bytes a pixel, so a grey scan is copied at 24 bits first.
                if (m_Bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                {
                    Bitmap bmpGrey = m_Bitmap;
                    m_Bitmap = new Bitmap(bmpGrey.Width, bmpGrey.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    m_Bitmap.SetResolution(bmpGrey.HorizontalResolution, bmpGrey.VerticalResolution);
                    using (Graphics g = Graphics.FromImage(m_Bitmap))
                    {
                        g.DrawImage(bmpGrey, 0, 0, bmpGrey.Width, bmpGrey.Height);
                    }
                    bmpGrey.Dispose();
                }
                //let go of the image shown before, and of the file it came from
                if (bmpPrevious != null)
                    bmpPrevious.Dispose();
                this.AutoScroll = true;
                this.AutoScrollMinSize = new Size(m_Bitmap.Width, m_Bitmap.Height);
                this.Invalidate();
                // Must run before the marker search, because every later count looks for bytes
                // that are exactly 0.
                ConvertToBlackAndWhite(m_Bitmap);
                int intBoxSize = 30;
                //Find our starting point
                Point PointStart = FindStartingPoint1(m_Bitmap, intBoxSize);
                //if its empty then error out
                if (PointStart.IsEmpty)
                {
                    MessageBox.Show("Scan is unreadable");
                    return;
                }

                //Now find our second starting point
                Point PointStart2 = FindStartingPoint2(m_Bitmap, PointStart, 2158, intBoxSize);
                //if its empty then error out
                if (PointStart2.IsEmpty)
                {
                    MessageBox.Show("Scan is unreadable");
                    return;
                }

                //If the bitmap is scanned in at a "tilted" angle, lets 
                //Level out the image before further processing
                Bitmap bmpScan = m_Bitmap;
                m_Bitmap = StraightenImage(m_Bitmap, PointStart, PointStart2, intBoxSize);
                //a straightened copy takes the place of the scan, which is let go with its file
                if (m_Bitmap != bmpScan)
                    bmpScan.Dispose();

                //Everything appears to be valid
                //lets start grabbing data
                string[] Answers = ReadBlocks(PointStart);

                //Finally convert the answers back into a barcode number
                string strAnswer = ConvertAnswersToDecimal(Answers);

                MessageBox.Show(strAnswer);

            }
        }

        /// <summary>
        /// Accepts the located point when its 30 by 30 square holds at least 150 black bytes
        /// (BoxSize * 5), retries once 25 pixels left, and otherwise returns an empty point.
        /// A point that was not located comes back empty at once.
        /// </summary>
        private Point FindStartingPoint1(Bitmap b, int BoxSize)
        {
            Point tmpStartingPoint = LocateStartingPoint(b);
            //nothing found, so there is nothing to count around
            if (tmpStartingPoint.IsEmpty)
            {
                return tmpStartingPoint;
            }
            int intCount = CountBlackPixelsInRectangle(b, tmpStartingPoint, BoxSize, BoxSize);
            //if its less then lets look in another row.
            if (intCount < (BoxSize * 5))
            {
                tmpStartingPoint.X = tmpStartingPoint.X - 25;
                intCount = CountBlackPixelsInRectangle(b, tmpStartingPoint, BoxSize, BoxSize);
                if (intCount < (BoxSize * 5))
                {
                    tmpStartingPoint = new Point();
                }
            }
            return tmpStartingPoint;
        }

        /// <summary>
        /// Checks one square only, with the same 150 byte threshold and no retry.
        /// </summary>
        private Point FindStartingPoint2(Bitmap b, Point tmpStartingPoint, int intDistanceToSecondPoint, int BoxSize)
        {
            Point StartingPoint2 = new Point(tmpStartingPoint.X + intDistanceToSecondPoint, tmpStartingPoint.Y);
            int intCount = CountBlackPixelsInRectangle(b, StartingPoint2, BoxSize, BoxSize);
            //if its less then lets look in another row.
            if (intCount < (BoxSize * 5))
            {
                StartingPoint2 = new Point();
            }
            return StartingPoint2;

        }
        /// <summary>
        /// The expected count is BoxSize * 85 = 2550 for a box of 30. Rotation happens only when
        /// the count at the second marker is below 2550 - 60 = 2490. For a count of 2000 the
        /// difference is 550 and the angle is 550 / 2550, about 0.22.
        /// </summary>
        private Bitmap StraightenImage(Bitmap b, Point FirstStartingPoint, Point SecondStartingPoint, int BoxSize)
        {
            //We know the distance between the first and second starting points
            int intTotalLengthToAtLeveledImage = (BoxSize * 85);

            //Now find the difference between this and the sime image
            //we count the black dot just after the second starting point
            int intTotalLengthToSecondPointOnThisImage = CountBlackPixelsInRectangle(b, SecondStartingPoint, BoxSize, BoxSize);

            //if the difference is greater then BoxSize * 2 we need to straighten the image
            //also if its greater then 0

            if (intTotalLengthToSecondPointOnThisImage < (intTotalLengthToAtLeveledImage - (BoxSize * 2)))
            {
                //Lets figure the difference
                int intStraightenDifference = intTotalLengthToAtLeveledImage - intTotalLengthToSecondPointOnThisImage;

                //take the inch offset, divide but the total length = degrees to rotate
                //because we are only measuring a little bit of the length of this image
                //you can give a little predictable skew error

                //if the second starting point is lower then the first, then we counter rotate
                //we can calculate that by seeing if the second starting point + 10 is greater then the blacks
                //before it...if it is well then rotate backwards

                Point PointPreviousTen = new Point(SecondStartingPoint.X, SecondStartingPoint.Y + 10);
                int intTotalBlacksPreviousTen = CountBlackPixelsInRectangle(b, PointPreviousTen, BoxSize, BoxSize);

                // RotateTransform reads this value as degrees.
                float fltDegrees;
                // The square 10 pixels lower decides the sign: fewer blacks there than at the
                // marker gives a positive angle, otherwise negative.
                int PrevTen = intTotalLengthToSecondPointOnThisImage - intTotalBlacksPreviousTen;
                if (PrevTen > 0)
                {
                    //means we are mostly staid
                    fltDegrees = (float)intStraightenDifference / intTotalLengthToAtLeveledImage;
                }
                else
                {
                    //we are going down
                    fltDegrees = ((float)intStraightenDifference / intTotalLengthToAtLeveledImage) * -1;
                }

                b = RotateImage(b, fltDegrees);

            }
            return b;


        }

        /// <summary>
        /// Rotates about the top-left corner onto a canvas of the same size and resolution, so
        /// parts turned past the edges are cut off.
        /// </summary>
        private static Bitmap RotateImage(Bitmap bmp, float angle)
        {
            Bitmap rotatedImage = new Bitmap(bmp.Width, bmp.Height, bmp.PixelFormat);
            rotatedImage.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);

            using (Graphics gfx = Graphics.FromImage(rotatedImage))
            {
                // A new bitmap starts with zeroed bytes, which count as black; filling white keeps
                // the uncovered corners from being read as marks.
                gfx.FillRectangle(System.Drawing.Brushes.White, 0, 0, bmp.Width, bmp.Height);

                gfx.RotateTransform(angle);
                gfx.DrawImage(bmp, 0, 0);
            }

            return rotatedImage;
        }

        /// <summary>
        /// Reads 28 cells along one row, because intCurrentRow never changes, so all seven groups
        /// of four sit side by side. Cells start 159 right and 62 below the first marker and are 31
        /// apart, with one extra pixel after every four, so groups begin 125 apart.
        /// </summary>
        private string[] ReadBlocks(Point parmStartingPoint)
        {
            string[] strAnswers = new string[28];
            int intNumBlacks;
            int intCurrAnswer = 0;
            Point CurrBlockStart;

            //Lets set our starting left position
            int intHorzStart = parmStartingPoint.X + 159;
            //lets set our current row
            int intCurrentRow = parmStartingPoint.Y + 62;
            int intTempHorz = intHorzStart;
            //our problem blocks may be 30 or 31 pixels wide
            //so lets read 30 wide block
            for (int ycnt = 0; ycnt <= 6; ycnt++)
            {
                for (int xcnt = 0; xcnt <= 3; xcnt++)
                {
                    CurrBlockStart = new Point(intTempHorz, intCurrentRow);
                    //Using a rectangle width 30 x height 30 
                    //count the number of black pixels
                    DrawAColorRectangle(m_Bitmap, CurrBlockStart, 30, 30, Color.RoyalBlue);
                    intNumBlacks = CountBlackPixelsInRectangle(m_Bitmap, CurrBlockStart, 30, 30);


                    //if its greater then 2000 black pixels, its a one
                    //else its a zero
                    strAnswers[intCurrAnswer] = intNumBlacks > 2000 ? "1" : "0";
                    intCurrAnswer += 1;
                    //add width of box to current horizontal position
                    intTempHorz = intTempHorz + 31;

                }
                intTempHorz = intTempHorz + 1;
            }
            return strAnswers;

        }



        /// <summary>
        /// Only 0000 to 1001 have a digit; any other pattern returns an empty string, so that digit
        /// vanishes and the result is shorter than seven.
        /// </summary>
        private string ConvertBinaryToDecimal(string Answer)
        {
            string strReturn = "";
            switch (Answer)
            {
                case "0000":
                    strReturn = "0";
                    break;
                case "0001":
                    strReturn = "1";
                    break;
                case "0010":
                    strReturn = "2";
                    break;
                case "0011":
                    strReturn = "3";
                    break;
                case "0100":
                    strReturn = "4";
                    break;
                case "0101":
                    strReturn = "5";
                    break;
                case "0110":
                    strReturn = "6";
                    break;
                case "0111":
                    strReturn = "7";
                    break;
                case "1000":
                    strReturn = "8";
                    break;
                case "1001":
                    strReturn = "9";
                    break;
            }
            return strReturn;

        }

        /// <summary>
        /// Groups start at 0, 4, ..., 24, covering all 28 answers. The first of each four is the
        /// high bit, so 0,1,0,1 gives 5.
        /// </summary>
        private string ConvertAnswersToDecimal(string[] Answers)
        {
            string strReturn = "";
            string strTemp = "";
            for (int i = 0; i <= 24; i += 4)
            {
                strTemp = Answers[i] + Answers[i + 1] + Answers[i + 2] + Answers[i + 3];
                strReturn += ConvertBinaryToDecimal(strTemp);
            }
            return strReturn;

        }

        /// <summary>
        /// Prints whatever m_Bitmap holds at the time, drawn at the page origin, or an empty page
        /// before anything is created or opened.
        /// </summary>
        private void printToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            System.Drawing.Printing.PrintDocument docPrint;
            docPrint = new System.Drawing.Printing.PrintDocument();

            docPrint.PrintPage +=
             new System.Drawing.Printing.PrintPageEventHandler(Doc_PrintPage);

            System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog();
            dlg.Document = docPrint;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                docPrint.Print();
            }
        }
        void Doc_PrintPage(System.Object sender,
            System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (m_Bitmap != null)
                e.Graphics.DrawImage(m_Bitmap, 0, 0);
        }

        /// <summary>
        /// Draws on an 800 by 600 canvas, with markers at (10,30) and (700,30), then 28 squares at
        /// y 50 from x 60 to x 330 in steps of 10. Markers are drawn before input, so a rejected
        /// number still leaves them on the image.
        /// </summary>
        private void createToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //set up a new image, letting go of the one before
            if (m_Bitmap != null)
                m_Bitmap.Dispose();
            m_Bitmap = new Bitmap(800, 600);

            //now lets draw our two start boxes
            Point StartPoint = new Point(10, 30);
            DrawARectangle(m_Bitmap, StartPoint, true);
            StartPoint = new Point(700, 30);
            DrawARectangle(m_Bitmap, StartPoint, true);

            //Set up our input box
            string strTempValue = "5234567";
            //set up our input
            string strNumber = Microsoft.VisualBasic.Interaction.InputBox("Enter a seven digit number", "Enter Number", strTempValue, 100, 100);

            //convert number into a sequence of bits
            string strBits = ConvertToBinaryNumber(strNumber);
            // Fewer than seven digits, or a non-digit among the first seven, yields under 28 bits.
            if (strBits.Length < 28)
            {
                MessageBox.Show("Enter a seven digit number");
                return;
            }

            //set our horiztonal start point
            int intHorzStart = 50;
            //now go through our string of data and create our bit map
            for (int intDataCounter = 0; intDataCounter <= 27; intDataCounter++)
            {
                //add our width of the box + 1 for ou white space
                intHorzStart = intHorzStart + 10;
                StartPoint = new Point(intHorzStart, 50);
                //if its a one, then fill
                //else its a zero, and do not fill
                DrawARectangle(m_Bitmap, StartPoint, strBits.Substring(intDataCounter, 1) == "1" ? true : false);
            }

            //add our number after it
            StartPoint = new Point(50, 100);
            // The whole input is printed, even beyond the seven digits encoded.
            DrawText(m_Bitmap, StartPoint, String.Format("Number: {0}", strNumber));
        }

        /// <summary>
        /// Encodes only the first seven characters, four bits each, and characters other than 0 to
        /// 9 add nothing. "5234567" gives 0101 0010 0011 0100 0101 0110 0111.
        /// </summary>
        private string ConvertToBinaryNumber(string strNumber)
        {
            string strReturn = "";
            for (int i = 0; i <= 6 && i < strNumber.Length; i++)
            {
                strReturn += GetBinaryNumber(strNumber.Substring(i, 1));
            }
            return strReturn;


        }

        /// <summary>
        /// Must stay the exact inverse of ConvertBinaryToDecimal, high bit first.
        /// </summary>
        private string GetBinaryNumber(string strDigit)
        {
            string strReturn = "";
            switch (strDigit)
            {
                case "0":
                    strReturn = "0000";
                    break;
                case "1":
                    strReturn = "0001";
                    break;
                case "2":
                    strReturn = "0010";
                    break;
                case "3":
                    strReturn = "0011";
                    break;
                case "4":
                    strReturn = "0100";
                    break;
                case "5":
                    strReturn = "0101";
                    break;
                case "6":
                    strReturn = "0110";
                    break;
                case "7":
                    strReturn = "0111";
                    break;
                case "8":
                    strReturn = "1000";
                    break;
                case "9":
                    strReturn = "1001";
                    break;
            }
            return strReturn;


        }




        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Drawing at AutoScrollPosition, which is negative once scrolled, makes the image move
            // with the scroll bars.
            if (m_Bitmap != null)
                g.DrawImage(m_Bitmap, new Rectangle(
                    AutoScrollPosition.X,
                    AutoScrollPosition.Y,
                    m_Bitmap.Width, m_Bitmap.Height));
        }

        /// <summary>
        /// Returns the first zero byte past byte 80 of a row and past row 80 whose byte six further
        /// on, two pixels right, is also zero. x counts bytes, so x / 3 is the pixel column.
        /// Returns (0,0) when nothing matches, which callers treat as not found.
        /// </summary>
        private unsafe Point LocateStartingPoint(Bitmap b)
        {
            //since we control the image the starting point
            //is at least 100 pixels into the image, we can not start
            //at zero because there is alot of black here
            //add twenty to x and y for more wiggle room

            Point StartingPoint = new Point(0, 0);
            bool blnFound = false;

            System.Drawing.Imaging.BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, b.PixelFormat);
            int intStride = bmData.Stride;
            System.IntPtr scan0 = bmData.Scan0;

            int intColor = 0;

            byte* p = (byte*)(void*)scan0;

            // Stride is padded up to a multiple of four bytes, and this skips that padding at each
            // row end. For width 101, 303 bytes are used, stride is 304 and one byte is skipped.
            int intOffSets = intStride - b.Width * 3;
            int intLength = b.Width * 3;

            for (int y = 0; y < b.Height; ++y)
            {
                for (int x = 0; x < intLength; ++x)
                {
                    if ((p[intColor] == 0 & (x > 80 & y > 80) & (x < b.Width + 10 & y < b.Height + 10)))
                    {
                        // Peeks two pixels ahead; the pointer is moved back on a miss so the row
                        // walk stays aligned.
                        p += 6;
                        if (p[intColor] == 0)
                        {
                            StartingPoint = new Point(x / 3, y);
                            blnFound = true;
                            break;
                        }
                        else
                        {
                            p = p - 6;

                        }
                    }
                    p += 1;

                }
                if (blnFound)
                {
                    break;
                }

                p += intOffSets;

            }
            b.UnlockBits(bmData);
            return StartingPoint;

        }

        /// <summary>
        /// Locks the bitmap as 24-bit RGB whatever its stored format and thresholds each channel
        /// byte on its own: below 200 becomes 0, the rest 255. Always returns true.
        /// </summary>
        public static unsafe bool ConvertToBlackAndWhite(Bitmap b)
        {

            System.Drawing.Imaging.BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            int intStride = bmData.Stride;
            System.IntPtr scan0 = bmData.Scan0;
            int intOffSets = intStride - b.Width * 3;
            int intColor = 0;
            int intLength = b.Width * 3;

            byte* p = (byte*)(void*)scan0;
            for (int y = 0; y < b.Height; ++y)
            {
                for (int x = 0; x < intLength; ++x)
                {
                    p[intColor] = (byte)(p[intColor] < 200 ? 0 : 255);
                    p += 1;

                }

                p += intOffSets;

            }
            b.UnlockBits(bmData);
            return true;

        }

        /// <summary>
        /// Filled squares are 10 wide and 11 high, and the outline of 10 by 10 covers 11 pixels
        /// each way.
        /// </summary>
        private void DrawARectangle(Bitmap b, Point StartingPoint, bool fill)
        {
            Graphics g;
            g = Graphics.FromImage(b);
            if (fill == true)
            {
                SolidBrush myBrush = new SolidBrush(Color.Black);
                g.FillRectangle(myBrush, StartingPoint.X, StartingPoint.Y, 10, 11);
                myBrush.Dispose();
            }
            else
            {
                Pen myPen = new Pen(Color.Black, 1);
                g.DrawRectangle(myPen, StartingPoint.X, StartingPoint.Y, 10, 10);
                myPen.Dispose();
            }
            g.Dispose();
            this.Invalidate();
        }

        private void DrawAColorRectangle(Bitmap b, Point StartingPoint, int intXWidth, int intYHeight, Color RectangleColor)
        {
            Pen myPen = new Pen(RectangleColor, 1);
            Graphics g = Graphics.FromImage(b);
            g.DrawRectangle(myPen, StartingPoint.X, StartingPoint.Y, intXWidth, intYHeight);
            g.Dispose();
            myPen.Dispose();
            this.Invalidate();
        }
        private void DrawText(Bitmap b, Point StartingPoint, string strText)
        {
            Font drawFont = new Font("Times New Roman", 20);
            Graphics g = Graphics.FromImage(b);
            g.DrawString(strText, drawFont, Brushes.Black, StartingPoint.X, StartingPoint.Y);
            g.Dispose();

            drawFont.Dispose();
            this.Invalidate();
        }

        /// <summary>
        /// Counts zero bytes, not pixels, stepping three bytes per pixel, so a fully black 30 by 30
        /// square gives 2700. A rectangle that reaches past the bitmap's edges, which LockBits
        /// rejects, counts as 0.
        /// </summary>
        private unsafe int CountBlackPixelsInRectangle(Bitmap b, Point StartingPoint, int intXWidth, int intYHeight)
        {
            //counts how many black pixels are in Starting Point to StartingPoint + intXWidth to StartingPoint + intYHeight
            int intReturn = 0;
            int intLength = intXWidth * 3;
            //a square that is not all on the scan holds none of the code
            if (!new Rectangle(0, 0, b.Width, b.Height).Contains(new Rectangle(StartingPoint.X, StartingPoint.Y, intXWidth, intYHeight)))
            {
                return 0;
            }
            System.Drawing.Imaging.BitmapData bmData = b.LockBits(new Rectangle(StartingPoint.X, StartingPoint.Y, intXWidth, intYHeight), System.Drawing.Imaging.ImageLockMode.ReadOnly, b.PixelFormat);
            int intStride = bmData.Stride;
            System.IntPtr scan0 = bmData.Scan0;
            int intOffSets = intStride - intXWidth * 3;
            int intColor = 0;

            byte* p = (byte*)(void*)scan0;
            for (int y = 0; y < intYHeight; ++y)
            {
                for (int x = 0; x < intLength; ++x)
                {
                    if (p[intColor] == 0)
                    {
                        intReturn += 1;
                    }
                    p += 1;

                }

                p += intOffSets;

            }
            b.UnlockBits(bmData);
            return intReturn;


        }
    }
}
