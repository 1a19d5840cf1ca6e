/*
 * Builds a WPF cursor from a GDI+ bitmap with a chosen hotspot by going through Win32 icon
 * handles. The bitmap becomes a temporary icon, its mask and color bitmaps are read back, and a
 * new cursor is created from them with the hotspot set.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32.SafeHandles;

namespace DllGoogleMapViewerMan.Util
{
    public static class CursorHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct IconInfo
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);

        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref IconInfo icon);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        // 비트맵으로 (hotX, hotY)를 핫스팟으로 하는 WPF 커서를 만든다.
        public static Cursor CreateCursorWithBitmap(System.Drawing.Bitmap bitmap, int hotX, int hotY)
        {
            IntPtr hIcon = bitmap.GetHicon();
            IconInfo iconInfo = new IconInfo();
            // GetIconInfo hands back its own copies of the mask and color bitmaps, so the
            // temporary icon can be destroyed right away.
            GetIconInfo(hIcon, ref iconInfo);
            DestroyIcon(hIcon);

            iconInfo.xHotspot = hotX;
            iconInfo.yHotspot = hotY;
            // fIcon false makes CreateIconIndirect build a cursor, the only kind that uses
            // xHotspot and yHotspot; the hotspot is in pixels from the bitmap's top-left corner.
            iconInfo.fIcon = false;

            IntPtr hCursor = CreateIconIndirect(ref iconInfo);
            // CreateIconIndirect copies the bitmaps into the new cursor, so the copies GetIconInfo
            // returned are deleted here.
            DeleteObject(iconInfo.hbmMask);
            DeleteObject(iconInfo.hbmColor);

            SafeFileHandle cursorHandle = new SafeFileHandle(hCursor, true);
            return CursorInteropHelper.Create(cursorHandle);
        }
    }
}
