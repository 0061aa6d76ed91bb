using System.Drawing;
using System.Drawing.Imaging;

namespace Solnetra.ScannerControl.Twain.Helpers
{
    public static class ImageExport
    {
        public static void ExportJpeg(Image image, string filePath, int quality)
        {
            var codec = GetEncoder(ImageFormat.Jpeg);
            var encParam = new EncoderParameters(1);
            var encParamValue = new EncoderParameter(Encoder.Quality, (long)quality);
            encParam.Param[0] = encParamValue;

            image.Save(filePath, codec, encParam);
        }

        /// <summary>
        /// The JPEG codec is found by matching the format GUID against the encoder list, and null
        /// comes back when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            var codecs = ImageCodecInfo.GetImageEncoders();
            foreach (var codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }

            return null;
        }
    }
}
