using System;
using System.Drawing;

namespace DorsaVia.OnlineMaps
{
    /// <summary>
    /// A map tile held as a Bitmap.
    /// </summary>
    public class TileBitmap : ITileBitmap
    {
        Bitmap myBitmap;

        /// <summary>
        /// Takes ownership: Dispose disposes the bitmap, so the caller must not dispose it or keep
        /// drawing with it.
        /// </summary>
        public TileBitmap(Bitmap bitmap)
        {
            myBitmap = bitmap;
        }

        public void Draw(Graphics graphics, Rectangle destRect, Rectangle sourceRect)
        {
            // sourceRect picks the part of the bitmap that is scaled into destRect.
            graphics.DrawImage(myBitmap, destRect, sourceRect, GraphicsUnit.Pixel);
        }

        public int Width { get { return myBitmap.Width; } }
        public int Height { get { return myBitmap.Height; } }

        public void Dispose()
        {
            myBitmap.Dispose();
        }
    }
}
