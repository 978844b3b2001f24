/*
 * Loads an image from the FDC assembly's Images/MigraDoc resources and returns it as a PNG data
 * URI that MigraDoc can take as an image source. GetMigraDocImage builds the pack URI and loads
 * the bitmap, then hands it to BitmapToBase64 for encoding. If loading fails, the error is sent to
 * the messenger on the UI dispatcher, and the empty default string is returned instead of an
 * exception.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace BRALADOR.Common.Reporting
{
    public static class MigraDocProvider
    {
        /// <summary>
        /// Gets an image from Images/MigraDoc as a base64 encoded string, ready to add to a doc
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static string GetMigraDocImage(string imageName)
        {
            var encodedImgString = "";
            try
            {
                // The pack URI resolves against the FDC assembly's resources, so imageName must
                // include its extension and any subfolder.
                var providerImg = new Uri("pack://application:,,,/FDC;component/Images/MigraDoc/" + imageName, UriKind.Absolute);
                var bmp = new BitmapImage(providerImg);
                encodedImgString = BitmapToBase64(bmp);
            }
            catch (Exception e)
            {
                //log error
                var logMessage = new ViewModels.LoggingMessage(e);
                //Sends the message to log the event
                System.Windows.Application.Current.Dispatcher?.Invoke(() => BRALADOR.Common.Messaging.Messenger.Default.Send(logMessage));
            }
            return encodedImgString;
        }
        public static string BitmapToBase64(BitmapImage bi)
        {
            //https://stackoverflow.com/a/6085833/7948603
            byte[] byteArray;
            using (var ms = new MemoryStream())
            {
                var encoder = new PngBitmapEncoder();
                // The image is re-encoded as PNG whatever its source format, so the data URI
                // header below always matches the bytes.
                encoder.Frames.Add(BitmapFrame.Create(bi));
                encoder.Save(ms);
                byteArray = ms.ToArray();
            }
            return $"data:image/png;base64,{Convert.ToBase64String(byteArray)}";
        }
    }
}
