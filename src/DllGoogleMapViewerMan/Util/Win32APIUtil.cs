/*
 * Thin wrappers over Win32 calls: reading and writing window long values through the entry point
 * that matches the process's bitness, checking the system's internet connection state, and turning
 * a GDI+ image into a frozen WPF image.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DllGoogleMapViewerMan.Util
{
    public static class Win32APIUtil
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int description, int reservedValue);

        public static IntPtr GetWindowLong(IntPtr hWnd, int nIndex)
        {
            // An IntPtr.Size of 8 means a 64-bit process. The Ptr entry points are exported only
            // by 64-bit user32, so a 32-bit process calls GetWindowLong instead; SetWindowLong
            // makes the same choice.
            if (IntPtr.Size == 8)
            {
                return GetWindowLongPtr64(hWnd, nIndex);
            }
            return GetWindowLong32(hWnd, nIndex);
        }

        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            if (IntPtr.Size == 8)
            {
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
            }
            return SetWindowLong32(hWnd, nIndex, dwNewLong);
        }

        public static ImageSource GetImageStream(System.Drawing.Image image)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The image is re-encoded as BMP into memory. OnLoad makes the BitmapImage decode
                // the whole stream at EndInit, so the frozen result stays valid after the using
                // block disposes the stream.
                image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                memoryStream.Seek(0, SeekOrigin.Begin);

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memoryStream;
                bitmapImage.EndInit();
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }

        public static bool IsConnectedToInternet()
        {
            int description;
            // Only the true/false result is returned; the connection flags written to description
            // are dropped.
            return InternetGetConnectedState(out description, 0);
        }
    }
}
