using System;
using System.Drawing;

namespace DorsaVia.OnlineMaps
{
    public interface ITileBitmap : IDisposable
    {
        /// <summary>
        /// Copies sourceRect of the tile into destRect on graphics.
        /// </summary>
        void Draw(Graphics graphics, Rectangle destRect, Rectangle sourceRect);
        int Width { get; }
        int Height { get; }
    }
}
