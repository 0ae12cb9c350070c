/*
 * Converts a System.Drawing bitmap into a frozen WPF image by way of a PNG in memory.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace ELNOVAN.UI.Common.Helper
{
    public static class ImageHelper
    {
        /// <summary>
        /// Turns a resource bitmap into an image WPF can show. A null bitmap gives null.
        /// </summary>
        public static BitmapSource ConvertToBitmapSource(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, so the image stays usable after
                // the stream is disposed.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                // Freezing makes the image read-only, so threads other than the creating one can
                // use it.
                image.Freeze();
                return image;
            }
        }
    }
}
