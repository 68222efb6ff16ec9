using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace RHHelpers
{
    public static class Drawing
    {
        /// <summary>
        /// Puts a new 32-bit ARGB bitmap holding the pixels, one uint a pixel row by row, into
        /// bitmap; the caller disposes the old one.
        /// </summary>
        public static void GetBitmap(ref Bitmap bitmap, uint[] argb, int width, int height)
        {
            bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            int[] pixels = new int[width * height];
            Buffer.BlockCopy(argb, 0, pixels, 0, pixels.Length * 4);
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(pixels, y * width, bits.Scan0 + y * bits.Stride, width);
            }
            bitmap.UnlockBits(bits);
        }
    }
}
