// Stand-in for ESBasic.Helpers.ImageHelper: the one helper the screen recorder calls (Screencap rounds each
// captured frame to a size the video encoder accepts).
using System.Drawing;

namespace ESBasic.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// Returns a new bitmap whose width and height are rounded down to a multiple of number, holding the
        /// top-left part of the source (1366x768 with 8 gives 1360x768). The source is left untouched.
        /// </summary>
        public static Bitmap RoundSizeByNumber(Bitmap bitmap, int number)
        {
            int width = (bitmap.Width / number) * number;
            int height = (bitmap.Height / number) * number;
            Bitmap result = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(bitmap, new Rectangle(0, 0, width, height), new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
            }
            return result;
        }
    }
}
