using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace dalbeNia.wpf.Common
{
    public class BitmapImageHelper
    {
        /// <summary>
        /// Converts a WinForms Bitmap to a WPF BitmapImage.
        /// </summary>
        /// <param name="bmp">The source WinForms Bitmap object.</param>
        /// <returns>A WPF BitmapImage, or null on failure.</returns>
        public static BitmapImage? BitmapToBitmapImage(Bitmap bmp)
        {
            // A null bitmap gives null, and exceptions from Save or decoding are not caught here.
            if (bmp == null)
            {
                return null;
            }

            // Create a stream to hold the image data
            using (var memory = new MemoryStream())
            {
                // Save the Bitmap to the stream in a compatible format, e.g., PNG
                bmp.Save(memory, ImageFormat.Png);

                // Rewind the stream for reading
                memory.Position = 0;

                // Create and configure the BitmapImage
                //https://stackoverflow.com/questions/13418709/does-bitmapimage-freeze-affect-the-drawing-of-rendertargetbitmap
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // Because of OnLoad, the stream is read fully during EndInit, while the using
                // block still keeps it open.
                bitmapImage.StreamSource = memory;
                // Use OnLoad option so the stream can be closed after the image is loaded
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                // All decoding happens here, so the returned image no longer depends on the
                // disposed stream.
                bitmapImage.EndInit();

                // Freeze the BitmapImage to make it cross-thread accessible
                // This is important for use in the UI thread
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }
    }
}
