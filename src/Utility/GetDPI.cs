/*
 * Reads screen metrics through GDI for the whole screen. Each property gets a screen device
 * context with GetDC(IntPtr.Zero), queries GetDeviceCaps and releases it again, so no handle is
 * kept between calls. The scale properties divide the desktop resolution by the resolution GDI
 * reports to this process. ignoreDPI marks the process DPI-aware through SetProcessDPIAware.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanriLor.Utility
{
    class GetDPI
    {
        /// <summary>
        /// These constants are GetDeviceCaps index values. Some getters pass the same values as
        /// literals.
        /// </summary>
        const int HORZRES = 8;
        const int VERTRES = 10;

        const int LOGPIXELSX = 88;
        const int LOGPIXELSY = 90;

        const int DESKTOPVERTRES = 117;
        const int DESKTOPHORZRES = 118;

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        [DllImport("user32.dll")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, long lpInitData);

        /// <summary>
        /// 当前屏幕分辨率
        /// </summary>
        public static Size WorkingArea
        {
            // Returns the width and height GDI reports to this process, which can differ from the
            // values in DESKTOP.
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                
                Size size = new Size();
                size.Width = GetDeviceCaps(hdc, HORZRES);
                size.Height = GetDeviceCaps(hdc, VERTRES);

                ReleaseDC(IntPtr.Zero, hdc);
                return size;
            }
        }

        public static int DpiX
        {
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                // The local name shadows the constant. The literal 88 is the same index.
                int LOGPIXELSX = GetDeviceCaps(hdc, 88);
                ReleaseDC(IntPtr.Zero, hdc);
                return LOGPIXELSX;
            }
        }

        public static int DpiY
        {
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                int LOGPIXELSY = GetDeviceCaps(hdc, 90);
                ReleaseDC(IntPtr.Zero, hdc);
                return LOGPIXELSY;
            }
        }

        /// <summary>
        /// 桌面分辨率
        /// </summary>
        public static Size DESKTOP
        {
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                Size size = new Size();
                // Width comes from index 118 and height from 117, the reverse of their numeric
                // order.
                size.Width = GetDeviceCaps(hdc, 118);
                size.Height = GetDeviceCaps(hdc, 117);
                ReleaseDC(IntPtr.Zero, hdc);

                return size;
            }
        }

        /// <summary>
        /// 横向缩放比例
        /// </summary>
        public static float ScaleX
        {
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                int desktopWidth = GetDeviceCaps(hdc, 118);
                int screenWidth = GetDeviceCaps(hdc, 8);

                // E.g. a desktop width of 1920 with a reported width of 1536 gives 1.25.
                float ScaleX = (float)GetDeviceCaps(hdc, DESKTOPHORZRES) / (float)GetDeviceCaps(hdc, HORZRES);
                  
                ReleaseDC(IntPtr.Zero, hdc);
                return ScaleX;
            }
        }

        /// <summary>
        /// 纵向缩放比例
        /// </summary>
        public static float ScaleY
        {
            get
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                // Same ratio as ScaleX, using the vertical indices.
                float ScaleY = (float)GetDeviceCaps(hdc, DESKTOPVERTRES) / (float)GetDeviceCaps(hdc, VERTRES);
                ReleaseDC(IntPtr.Zero, hdc);
                return ScaleY;
            }
        }

        [DllImport("user32.dll")]
        internal static extern bool SetProcessDPIAware();

        public static void ignoreDPI()
        {
           // Marks the process DPI-aware for the rest of its life.
           SetProcessDPIAware();
            IntPtr hdc = GetDC(IntPtr.Zero);
            ReleaseDC(IntPtr.Zero, hdc);
        }

    }
}
