/*
 * Image helpers for the map: load a bitmap fully into memory from a URI, and make a grayscale copy
 * of an image that keeps its alpha.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DllGoogleMapViewerMan.Util
{
    public static class GMapImageUtil
    {
        // 파일을 잠그지 않도록 읽은 즉시 메모리에 올린다.
        public static BitmapImage CreateBitmapFromUri(Uri uri)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad decodes the whole image at EndInit, and IgnoreImageCache stops WPF from
            // returning an earlier decoded copy of the same URI. Freeze makes the result read-only
            // and usable from other threads.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            bitmapImage.UriSource = uri;
            bitmapImage.EndInit();
            bitmapImage.Freeze();

            return bitmapImage;
        }

        // 투명도는 그대로 두고 색만 회색으로 바꾼다. 원본이 없으면 null.
        public static BitmapSource MakeGrayImage(BitmapSource source)
        {
            if (source == null)
            {
                return null;
            }

            // Converting to Bgra32 fixes the layout at 4 bytes per pixel in B, G, R, A order, so
            // the stride is exactly width * 4 and the loop can step by 4.
            FormatConvertedBitmap bgraBitmap = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
            int width = bgraBitmap.PixelWidth;
            int height = bgraBitmap.PixelHeight;
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            bgraBitmap.CopyPixels(pixels, stride, 0);

            for (int i = 0; i < pixels.Length; i += 4)
            {
                // The weights on blue, green and red sum to 1, so the value stays within 0 to 255,
                // and alpha at i + 3 is left as it is. A pure red pixel (B 0, G 0, R 255) gives
                // 76.245, which truncates to 76.
                byte gray = (byte)(pixels[i] * 0.114 + pixels[i + 1] * 0.587 + pixels[i + 2] * 0.299);
                pixels[i] = gray;
                pixels[i + 1] = gray;
                pixels[i + 2] = gray;
            }

            BitmapSource grayBitmap = BitmapSource.Create(width, height, source.DpiX, source.DpiY, PixelFormats.Bgra32, null, pixels, stride);
            grayBitmap.Freeze();

            return grayBitmap;
        }
    }
}
