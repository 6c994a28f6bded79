using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace StartComp.Controls
{
    /// <summary>
    /// Class creating a transparent overlay using an opacity and brush color.
    /// </summary>
    public class TransparentPanel : Panel
    {
        #region Variables
        /// <summary>
        /// The opacity of the transparency.
        /// </summary>
        private int opacity;
        /// <summary>
        /// The brush used to create the transparency.
        /// </summary>
        private Color brushColor;
        /// <summary>
        /// The control underneath the transparency.
        /// </summary>
        private Control backgroundControl;

        /// <summary>
        /// The background of the child control.
        /// </summary>
        private Bitmap backgroundBitmap;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of a TransparentPanel class.
        /// </summary>
        /// <param name="opacity">The opacity of the transparency.</param>
        /// <param name="brushColor">The brush used to create the transparency.</param>
        /// <param name="backgroundControl">The control underneath the transparency.</param>
        public TransparentPanel(int opacity, Color brushColor, Control backgroundControl)
        {
            // Percent is scaled to an alpha byte, for example 50 gives 50*255/100 = 127. A
            // Transparent brush forces alpha 0 whatever the percent.
            if (opacity < 0 || opacity > 100)
                throw new ArgumentOutOfRangeException("opacity", "Opacity has to be in range from 0 to 100.");
            // opacity range: from 0 (transparent) to 255 (opaque)
            this.opacity = brushColor == Color.Transparent ? 0 : opacity * 255 / 100;
            this.brushColor = brushColor;
            this.backgroundControl = backgroundControl;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Reset the background bitmap if it exists if method was called manually.
        /// </summary>
        /// <param name="disposing">Bool indicating if method was called manually or from inside.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && backgroundBitmap != null)
            {
                backgroundBitmap.Dispose();
                backgroundBitmap = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrides the OnPaint method of Panel.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //
            // Get the background image of the background
            // control, done once on the first paint.
            //
            if (backgroundBitmap == null)
            {
                // The snapshot is taken once and cached, so later changes to the background
                // control are not shown until this panel is recreated.
                using (Bitmap source = new Bitmap(backgroundControl.Width, backgroundControl.Height))
                {
                    // set new Theme
                    NativeMethods.SetWindowTheme(backgroundControl.Handle, "explorer", null);
                    // get image of backgroud control, drawn at the bitmap's origin
                    backgroundControl.DrawToBitmap(source, new Rectangle(Point.Empty, backgroundControl.Size));
                    // keep a copy of the whole image; the panel lies exactly over the control
                    backgroundBitmap = source.Clone(new Rectangle(
                        0, 0, source.Width, source.Height), source.PixelFormat);
                }
            }
            //
            // Draw the background image
            //
            e.Graphics.DrawImage(backgroundBitmap, new Point(0, 0));

            // Start drawing
            using (SolidBrush drawBrush = new SolidBrush(Color.FromArgb(opacity, brushColor)))
                e.Graphics.FillRectangle(drawBrush, 0, 0, Width, Height);
        }

        /// <summary>
        /// Left empty so the default background fill does not erase the snapshot and cause flicker;
        /// OnPaint covers the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // overwrite to suppress paintbackground
        }
        #endregion
    }
}
