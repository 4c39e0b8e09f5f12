/*
 * Prints a single image on one page, scaled to keep its aspect ratio and centred in the page
 * margins. Assigning the image first picks the page orientation. OnPrintPage then asks
 * GetBestFitRectangle for the target box on each page and draws the image. After that it draws two
 * black outlines, one round the image and one round the margins.
 */
namespace FirmwareUpgrade {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Printing;

    /// <summary>
    /// ImageDocument is a kind of print document. It just draws a 
    /// image (as its name) onto the printer.
    /// </summary>
    internal class imageDocument : DocementBase {
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;

        // client code specify this property.
        /// <summary>
        /// the image of which client wants to know
        /// </summary>
        public System.Drawing.Image Image{
            get{
                return _Image;
            }
            // Orientation follows the image: an image wider than high gives landscape, and a
            // square or taller one gives portrait. Null leaves the current setting as it is, so
            // set this before printing starts.
            set{
                _Image = value;
                if( _Image != null){
                    if( _Image.Size.Width > _Image.Size.Height) 
                        this.DefaultPageSettings.Landscape = true;
                    else
                        this.DefaultPageSettings.Landscape = false;
                }
            }
        }
        private System.Drawing.Image _Image;

        // class constructor.
        public imageDocument(){
        }
        public imageDocument(System.Drawing.Image image){
            this.Image = image;
        }

        /// <summary>
        /// Major print entry. This is the function which print page by page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e){
            // Printing with no image raises InvalidOperationException, so set Image first, either
            // through the property or the second constructor.
            if( Image == null){
                throw new System.InvalidOperationException();
            }
            e.Graphics.DrawImage( Image, GetBestFitRectangle(e.MarginBounds, Image.Size));

            // displays that the image has stayed inside the margin
            e.Graphics.DrawRectangle( System.Drawing.Pens.Black, GetBestFitRectangle(e.MarginBounds, Image.Size));
            e.Graphics.DrawRectangle( System.Drawing.Pens.Black, e.MarginBounds);
        }

        /// <summary>
        /// This is a helper function. It calculates the rectangle the image to occupy.
        /// </summary>
        /// <param name="toContain"></param>
        /// <param name="objectSize"></param>
        /// <returns></returns>
        protected Rectangle GetBestFitRectangle(Rectangle toContain, Size objectSize){
            // The shapes of the container and the image decide which side is fitted. A box that is
            // relatively wider than the image fills its full height and derives the width; otherwise
            // the box fills its full width and derives the height. Either way, fi keeps the image's
            // height-to-width ratio, and the result stays inside the box. Example: margins at
            // (100,100) sized 900x600 and a 400x300 image give fi 0.75, a width of 600/0.75 = 800 and
            // a centre X of 550, so the result is (150,100,800,600).
            bool wider2wider = false;
            if( (float)toContain.Width / toContain.Height > (float)objectSize.Width / objectSize.Height) wider2wider = true;
            
            // fi is the objectSize.height/objectSize.width 
            float fi = (float)objectSize.Height/(float)objectSize.Width;

            int CenX = toContain.Left + toContain.Width/2;
            int CenY = toContain.Top + toContain.Height/2;

            int newlf, newrt;
            int newTop, newBot;
            
            if( wider2wider){ // contain is wider than high
                // fit the image into the height of the container
                newTop = toContain.Top; newBot = toContain.Bottom;
                int newHori = (int)(toContain.Height / fi);
                newlf = CenX - newHori / 2;
                newrt = newlf + newHori;
            }else{ // needs to fit vertically
                // adjust vertical for contain
                newlf = toContain.Left; newrt = toContain.Right;
                int newvert = (int) (toContain.Width * fi);
                newTop = CenY - newvert / 2;
                newBot = newTop + newvert;
            }
            // The rectangle is built from its edges, so its size equals the derived span and it
            // stays centred on the container's midpoint along the derived axis.
            return new Rectangle( newlf, newTop, newrt-newlf, newBot-newTop);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

        }
    }
}
