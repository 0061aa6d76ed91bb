/*
 * Writes the ordered full-size pages into one file. PDF gives one page per image, TIFF one
 * directory per image, and every other format one tall JPEG with the pages stacked. In all three
 * cases the quality is used as the JPEG quality.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Solnetra.ScannerControl.Twain.Helpers;

namespace Solnetra.ScannerControl.GUI
{
  /// <summary>
  /// Writes the scanned pages, in the order given, into one file of the chosen format.
  /// </summary>
  internal static class ScanExport
  {
    public static void Export(ExportFormat format, IList<Image> pages, string filePath, int quality)
    {
      switch (format)
      {
        case ExportFormat.PDF:
          ExportPdf(pages, filePath, quality);
          break;
        case ExportFormat.TIFF:
          ExportTiff(pages, filePath, quality);
          break;
        // Any format other than PDF and TIFF ends up here.
        default:
          ExportJpeg(pages, filePath, quality);
          break;
      }
    }

    /// <summary>
    /// One PDF page per scanned page, sized to it, holding the page as a JPEG.
    /// </summary>
    private static void ExportPdf(IList<Image> pages, string filePath, int quality)
    {
      // One temporary file is reused for every page. Each page overwrites it after the previous
      // page's bytes have been read into memory.
      var jpegPath = Path.GetTempFileName();
      try
      {
        using (var document = new PdfDocument())
        {
          foreach (var page in pages)
          {
            ImageExport.ExportJpeg(page, jpegPath, quality);
            using (var image = XImage.FromStream(new MemoryStream(File.ReadAllBytes(jpegPath))))
            {
              var pdfPage = document.AddPage();
              // The page size follows the image's size in points, so it depends on its resolution.
              // Example: 2480 pixels at 300 dpi give 2480 / 300 * 72 = 595 points.
              pdfPage.Width = XUnit.FromPoint(image.PointWidth);
              pdfPage.Height = XUnit.FromPoint(image.PointHeight);
              using (var graphics = XGraphics.FromPdfPage(pdfPage))
                graphics.DrawImage(image, 0, 0, image.PointWidth, image.PointHeight);
            }
          }

          document.Save(filePath);
        }
      }
      finally
      {
        File.Delete(jpegPath);
      }
    }

    /// <summary>
    /// One TIFF directory per page, JPEG-compressed at the quality (libgdiplus cannot write
    /// multi-page TIFF).
    /// </summary>
    private static void ExportTiff(IList<Image> pages, string filePath, int quality)
    {
      using (var tiff = Tiff.Open(filePath, "w"))
      {
        foreach (var page in pages)
        {
          // LockBits with Format24bppRgb on this copy yields three bytes per pixel whatever the
          // source format was, matching SAMPLESPERPIXEL 3.
          using (var bitmap = new Bitmap(page))
          {
            tiff.SetField(TiffTag.IMAGEWIDTH, bitmap.Width);
            tiff.SetField(TiffTag.IMAGELENGTH, bitmap.Height);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
            tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
            tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
            tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            // The whole page is written as a single strip.
            tiff.SetField(TiffTag.ROWSPERSTRIP, bitmap.Height);
            tiff.SetField(TiffTag.COMPRESSION, Compression.JPEG);
            tiff.SetField(TiffTag.JPEGQUALITY, quality);

            var data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            // Stride can be padded past Width * 3, e.g. width 1001 gives 3003 bytes of pixels but
            // a stride of 3004. So each row is copied from Scan0 + y * Stride, and only the pixel
            // bytes are taken.
            var row = new byte[bitmap.Width * 3];
            for (var y = 0; y < bitmap.Height; y++)
            {
              Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
              // GDI+ keeps the bytes as blue, green, red.
              for (var x = 0; x < row.Length; x += 3)
              {
                var blue = row[x];
                row[x] = row[x + 2];
                row[x + 2] = blue;
              }

              tiff.WriteScanline(row, y);
            }

            bitmap.UnlockBits(data);
            // Ends this page's directory, so the next page's SetField calls start a new one.
            tiff.WriteDirectory();
          }
        }
      }
    }

    /// <summary>
    /// The pages joined top to bottom into one image.
    /// </summary>
    private static void ExportJpeg(IList<Image> pages, string filePath, int quality)
    {
      // The canvas is as wide as the widest page and as tall as all pages together. Example: pages
      // of 1000x1400 and 800x1200 give 1000x2600, with white to the right of the narrower one. Max
      // throws on an empty list; Done never passes one.
      using (var joined = new Bitmap(pages.Max(p => p.Width), pages.Sum(p => p.Height)))
      {
        using (var graphics = Graphics.FromImage(joined))
        {
          graphics.Clear(Color.White);
          var top = 0;
          foreach (var page in pages)
          {
            graphics.DrawImage(page, 0, top, page.Width, page.Height);
            top += page.Height;
          }
        }

        ImageExport.ExportJpeg(joined, filePath, quality);
      }
    }
  }
}
