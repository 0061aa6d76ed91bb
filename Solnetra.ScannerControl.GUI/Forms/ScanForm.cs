/*
 * Runs the scan window. It lists the scanners from TwainManager and scans pages asynchronously
 * into Pages. Each page also gets a scaled preview in the gallery under the same Guid key. Rotate
 * and delete act on the gallery's selection, and rotation also turns the matching full-size
 * images. Done exports the pages in the gallery's order to a temporary file and hands its bytes to
 * ScanController as base64. Scan errors also go to ScanController, so a REST client sees them as
 * the result. The chosen scanner, format, quality and UI flag are saved to UserSettings before
 * each scan and each export.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Solnetra.Logging.JsonFormatters;
using Solnetra.ScannerControl.GUI.Models;
using Solnetra.ScannerControl.GUI.RestService.ResponseModels;
using Solnetra.ScannerControl.Interface;
using Solnetra.ScannerControl.Interface.Enums;
using Solnetra.ScannerControl.Twain;
using Solnetra.ScannerControl.Twain.Exceptions;

namespace Solnetra.ScannerControl.GUI.Forms
{
  /// <summary>
  /// The scan window: scans from the chosen scanner into the gallery, where the user arranges the
  /// pages, and exports them as the result file.
  /// </summary>
  internal partial class ScanForm : Form
  {
    private readonly IScannerManager _scannerManager = new TwainManager();
    private readonly UserSettings _settings = UserSettings.Load();

    /// <summary>
    /// The full-size pages, by the key of their preview in the gallery.
    /// </summary>
    internal readonly Dictionary<Guid, Image> Pages = new Dictionary<Guid, Image>();

    public ScanForm()
    {
      InitializeComponent();

      var scanners = _scannerManager.GetScanners()
        .Select(s => new ScannerListItem { Name = s.Name, Manufacturer = s.Manufacturer })
        .ToArray();
      ScannerList.Items.AddRange(scanners);
      // If the saved scanner is no longer listed, the first one is chosen; with no scanners at
      // all, nothing is selected.
      ScannerList.SelectedItem = scanners.FirstOrDefault(s => s.Name == _settings.SelectedScannerName)
        ?? scanners.FirstOrDefault();

      ExportFormatList.Items.AddRange(Enum.GetValues(typeof(ExportFormat)).Cast<object>().ToArray());
      ExportFormatList.SelectedItem = _settings.SelectedExportFormat;
      // A NumericUpDown throws when its Value is set outside Minimum..Maximum, so the saved
      // quality is clamped into 1..100 first, e.g. a saved 0 becomes 1 and 150 becomes 100.
      QualityInput.Value = Math.Max(QualityInput.Minimum, Math.Min(QualityInput.Maximum, _settings.SelectedExportQuality));
      NoUiCheckBox.Checked = _settings.ScanUiDisabled;

      // Modeless, since a double-click arrives between the gallery's mouse-down and mouse-up and a
      // modal dialog there would leave its hold-to-drag timer running.
      Gallery.ImageDoubleClick = Gallery.ImageEnterKey = (sender, key) => new Form
      {
        Text = "Преглед на страница",
        Controls = { new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = Pages[key] } }
      }.Show(this);
    }

    private async void ScanButton_Click(object sender, EventArgs e)
    {
      var scanner = ScannerList.SelectedItem as ScannerListItem;
      if (scanner == null)
        return;

      SaveSettings();
      // Disabled while the scan is awaited so a second click cannot start another scan. The
      // finally block re-enables it even when the scan throws.
      ScanButton.Enabled = false;
      try
      {
        var result = await _scannerManager.ScanAsync(scanner.Name, NoUiCheckBox.Checked, (int)QualityInput.Value);
        // A failed scan carries its error instead of page data.
        if (result.Status == ScanResultStatus.Failure)
          ShowError(result.Error);
        else
          AddPages(result.Data);
      }
      catch (ScannerManagerException exception)
      {
        ShowError(exception);
      }
      finally
      {
        ScanButton.Enabled = true;
      }
    }

    private void AddPages(IEnumerable<Stream> data)
    {
      foreach (var stream in data)
      {
        var key = Guid.NewGuid();
        // Image.FromStream needs its stream open for as long as the image lives. Copying into a
        // new Bitmap lets the stream and the decoded image both be disposed at once.
        using (stream)
        using (var image = Image.FromStream(stream))
          Pages[key] = new Bitmap(image);

        var page = Pages[key];
        // Fits the page into the preview box and keeps its aspect ratio. Example: a 2480x3508 page
        // in a 150x200 box gives min(0.0605, 0.0570) = 0.0570, so the preview is 141x200.
        var scale = Math.Min((double)Gallery.DefaultGalleryImagePreviewWidth / page.Width,
          (double)Gallery.DefaultGalleryImagePreviewHeight / page.Height);
        // Max(1, ...) keeps a very thin page from giving a zero size, which Bitmap rejects.
        var preview = new Bitmap(page, Math.Max(1, (int)(page.Width * scale)), Math.Max(1, (int)(page.Height * scale)));
        Gallery.PushGalleryImages(new Dictionary<Guid, Image> { { key, preview } });
      }
    }

    private void ShowError(Exception error)
    {
      // The error becomes the stored result, so CompleteScan returns it even though the window
      // stays open.
      ScanController.SetResult(new ScanResultResponse
      {
        State = ScanResultState.ResultIsError,
        Error = new JsonExceptionFormatter().Format(error)
      });
      MessageBox.Show(this, error.Message, "Грешка при сканиране", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void RotateLeftButton_Click(object sender, EventArgs e)
    {
      // Rotate270 turns the image 90 degrees counterclockwise, matching the gallery's left turn.
      RotatePages(RotateFlipType.Rotate270FlipNone);
      Gallery.RotateLeft();
    }

    private void RotateRightButton_Click(object sender, EventArgs e)
    {
      RotatePages(RotateFlipType.Rotate90FlipNone);
      Gallery.RotateRight();
    }

    /// <summary>
    /// Turns the full-size pages of the selection as the gallery turns their previews, so the
    /// export matches what the gallery shows.
    /// </summary>
    private void RotatePages(RotateFlipType rotation)
    {
      foreach (var key in Gallery.GetSelectedImageKeys())
        Pages[key].RotateFlip(rotation);
    }

    private void DeleteButton_Click(object sender, EventArgs e)
    {
      // Only the gallery loses the previews. Done exports just the keys the gallery still orders,
      // so deleted pages drop out of the result.
      Gallery.DeleteImages();
    }

    private void DoneButton_Click(object sender, EventArgs e)
    {
      var pages = Gallery.GetOrderedImageKeys().Select(key => Pages[key]).ToList();
      // With an empty gallery nothing is exported and the window stays open.
      if (pages.Count == 0)
        return;

      SaveSettings();
      var format = (ExportFormat)ExportFormatList.SelectedItem;
      // The temporary file is deleted in finally even if the export fails. Close is reached only
      // when the result was set.
      var filePath = Path.GetTempFileName();
      try
      {
        ScanExport.Export(format, pages, filePath, (int)QualityInput.Value);
        ScanController.SetResult(new ScanResultResponse
        {
          State = ScanResultState.ResultIsFile,
          FileName = $"Scan_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.{format.ToString().ToLowerInvariant()}",
          Content = Convert.ToBase64String(File.ReadAllBytes(filePath))
        });
      }
      finally
      {
        File.Delete(filePath);
      }

      Close();
    }

    private void SaveSettings()
    {
      // With no scanner selected, a null name is saved.
      _settings.SelectedScannerName = (ScannerList.SelectedItem as ScannerListItem)?.Name;
      _settings.SelectedExportFormat = (ExportFormat)ExportFormatList.SelectedItem;
      _settings.SelectedExportQuality = (int)QualityInput.Value;
      _settings.ScanUiDisabled = NoUiCheckBox.Checked;
      UserSettings.Save(_settings);
    }
  }
}
