/*
 * Captures a window into a 32-bit ARGB GDI+ bitmap, sized from the window's screen rectangle, by
 * asking the window to paint itself into the bitmap's device context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DllGoogleMapViewerMan.Util
{
    public class GMapScreenCapture
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll", EntryPoint = "PrintWindow")]
        private static extern bool PrintWindowApi(IntPtr hWnd, IntPtr hdcBlt, uint nFlags);

        // 화면 밖에 있는 창도 그 창 스스로 그리게 하여 이미지로 받는다.
        public Image PrintWindow(IntPtr hWnd)
        {
            RECT rect;
            if (!GetWindowRect(hWnd, out rect))
            {
                return null;
            }

            // GetWindowRect gives screen coordinates, so the size comes from the differences: Left
            // 100 and Right 900 give a width of 800. A rectangle with no area returns null and no
            // bitmap is created.
            int width = rect.Right - rect.Left;
            int height = rect.Bottom - rect.Top;
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The HDC from GetHdc has to be released before the Graphics is disposed and
                // before the bitmap is used. Flags 0 asks PrintWindow for the whole window.
                IntPtr hdc = graphics.GetHdc();
                PrintWindowApi(hWnd, hdc, 0);
                graphics.ReleaseHdc(hdc);
            }

            return bitmap;
        }
    }
}
