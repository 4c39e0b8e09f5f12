/*
 * Tests printing of a picture. RecordingDocument derives from imageDocument and records the margin
 * bounds passed to OnPrintPage. The test compares them with the rectangle from GetBestFitRectangle
 * and samples the preview page's pixels. A second test drives the main window's print button
 * through the page setup and preview dialogs.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Keeps the margins that the print run hands to imageDocument's OnPrintPage.
        /// </summary>
        class RecordingDocument : imageDocument
        {
            /// <summary>
            /// Stays empty until Print runs a page through OnPrintPage.
            /// </summary>
            public Rectangle MarginBounds;

            public RecordingDocument(Image image) : base(image)
            {
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                MarginBounds = e.MarginBounds;
                base.OnPrintPage(e);
            }
        }

        [Theory]
        [InlineData(400, 300)]    // relatively higher than the landscape margins: fills their height
        [InlineData(1200, 300)]   // relatively wider (as the settings page): fills their width
        public void PreviewPageHoldsThePictureFittedInsideTheMargins(int width, int height)
        {
            Bitmap picture = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(picture))
                g.Clear(Color.Red);
            RecordingDocument document = new RecordingDocument(picture);
            // PreviewPrintController renders pages to images rather than a printer, so the test
            // needs no printer.
            PreviewPrintController controller = new PreviewPrintController();
            document.PrintController = controller;

            document.Print();

            PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
            Assert.Single(pages);
            // imageDocument is expected to set landscape pages by default.
            Assert.True(document.DefaultPageSettings.Landscape);
            Rectangle margins = document.MarginBounds;
            Rectangle fit = (Rectangle)document.Call("GetBestFitRectangle", margins, picture.Size);
            Assert.True(margins.Contains(fit));
            // The fit keeps the picture's shape, so it fills the margins' height or their width
            // and stays inside both.
            Assert.True(fit.Height == margins.Height || fit.Width == margins.Width);

            // The page picture in pixels; the margins are in hundredths of an inch. Mono's preview
            // draws a landscape page on a portrait sheet: look at its left part.
            Bitmap image = new Bitmap(pages[0].Image);
            PaperSize paper = document.DefaultPageSettings.PaperSize;
            // Converts hundredths of an inch to page pixels using the longer side of each, which
            // ignores the orientation mismatch; a long paper side of 1100 drawn as 550 pixels
            // gives 0.5.
            float scale = (float)Math.Max(image.Width, image.Height) / Math.Max(paper.Width, paper.Height);
            Func<int, int, int> pixel = (x, y) => image.GetPixel((int)(x * scale), (int)(y * scale)).ToArgb();
            Assert.Equal(Color.Red.ToArgb(), pixel(fit.Left + 20, fit.Top + fit.Height / 2));
            Assert.Equal(Color.Red.ToArgb(), pixel(fit.Left + 5, fit.Bottom - 5));
            // Halfway between the page edge and the margin corner, the page must be white.
            Assert.Equal(Color.White.ToArgb(), pixel(margins.Left / 2, margins.Top / 2));
            // A black pixel is expected on the left margin line itself.
            Assert.Equal(Color.Black.ToArgb(), pixel(margins.Left, margins.Top + margins.Height / 2));
            // Samples the free band the fit leaves: above the picture if it sits below the top
            // margin, otherwise to its left.
            Assert.Equal(Color.White.ToArgb(), fit.Top > margins.Top ? pixel(fit.Left + 20, fit.Top - 5) : pixel(fit.Left - 5, fit.Top + 20));
        }

        [Fact]
        public void PrintButtonOpensPageSetupThenThePreview()
        {
            Ui.Run(work =>
            {
                MainFrm frm = Ui.Start();
                // Closes the preview and accepts every other dialog, which here is the page setup.
                using (Modals modals = new Modals(form =>
                {
                    if (form is PrintPreviewDialog)
                        form.Close();
                    else
                        ((Button)form.AcceptButton).PerformClick();
                }))
                {
                    frm.Press("printButton");
                    // Two dialogs were shown: page setup, then the preview.
                    Assert.Equal(2, modals.Texts.Count);
                }
                // Cancelled page setup: no preview.
                using (Modals modals = new Modals(form => ((Button)form.CancelButton).PerformClick()))
                {
                    frm.Press("printButton");
                    Assert.Single(modals.Texts);
                }
            });
        }
    }
}
