using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solnetra.ScannerControl.GUI.Utils;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
    public class GalleryPanelImageCollection
    {
        #region Variables
        /// <summary>
        /// Called with the new count whenever the count changes; the owner uses a shrink to clear
        /// its selection.
        /// </summary>
        public readonly EventHandler<int> _collectionChanged;/**< Image collection changed event handler. */
        private readonly DraggableGalleryPanel _ownerPanel;/**< The owner panel. */
        #endregion //Variables
        #region Properties
        public int PreviewWidth { get; }/**< Get the preview image width for all images. */
        public int PreviewHeight { get; }/**< Get the preview image height for all images. */
        public List<GalleryPanelImage> GalleryImages { get; private set; } = new List<GalleryPanelImage>();/**< Get the gallery panel image collection. */
        #endregion //Properties
        #region Constructors
        public GalleryPanelImageCollection(DraggableGalleryPanel ownerPanel, int previewWidth, int previewHeight, EventHandler<int> collectionChangedHandler = null)
        {
            this._ownerPanel = ownerPanel;//Set the owner panel
            this._collectionChanged = collectionChangedHandler;//Set the image collection changed event handler
            this.PreviewWidth = previewWidth;//Set the preview image width
            this.PreviewHeight = previewHeight;//Set the preview image height
        }
        #endregion //Constructors
        #region Functions
        /// <summary>
        /// Push new images to the gallery panel image collection. Raises change events on child image collection if count has changed.
        /// </summary>
        /// <param name="images">Dictionary of gui guid to new images.</param>
        public void PushGalleryImages(IDictionary<Guid, Image> images)
        {
            int oldCount = this.GalleryImages.Count;//Get the previous count
            foreach (var imageKeyValuePair in images)
            {
                // New images take order numbers after the existing ones, keeping 0..Count-1
                // contiguous.
                this.GalleryImages.Add(new GalleryPanelImage(this._ownerPanel, this.GalleryImages.Count, imageKeyValuePair.Key, imageKeyValuePair.Value));//Add the new gallery panel image
            }
            int newCount = this.GalleryImages.Count;//Get the new count
            // An empty dictionary raises no event.
            if (oldCount != newCount)//If the count is different raise the changed event
                this._collectionChanged?.Invoke(this, newCount);//Raise the collection changed event
        }

        /// <summary>
        /// Re-orders the gallery panel images.
        /// </summary>
        /// <param name="currentOrderNum">The current order number.</param>
        /// <param name="newOrderNum">The new order number.</param>
        public void ReorderGalleryImages(int currentOrderNum, int newOrderNum)
        {
            if (newOrderNum == currentOrderNum)
                return;
            var galleryImage = this.GalleryImages[currentOrderNum];//Get the old gallery image
            this.GalleryImages.RemoveAt(currentOrderNum);//Remove the old gallery image
            // After RemoveAt, Insert at newOrderNum places the image at that final position in
            // either direction. Example: moving 1 to 3 in [A,B,C,D] gives [A,C,D,B].
            this.GalleryImages.Insert(newOrderNum, galleryImage);//Insert gallery image to new index
            for (int i = 0; i < this.GalleryImages.Count; i++)
            {
                // Renumbers every image so OrderNumber always equals the list index.
                this.GalleryImages[i].OrderNumber = i;//Set new image order number
                if (currentOrderNum < newOrderNum)
                {
                    // Refreshes the images the move shifted: those before the new slot when moving
                    // toward the end, those after it when moving toward the start.
                    if (i >= currentOrderNum && i < newOrderNum)
                        this.GalleryImages[i].PictureBox.Refresh();//Refresh the range images
                }
                else if (i > newOrderNum && i <= currentOrderNum)
                    this.GalleryImages[i].PictureBox.Refresh();//Refresh the range images
            }
            // Keeps the dragged image's slot blank at its new position while the floating preview
            // is shown.
            this.GalleryImages[newOrderNum].HidePreview();//Hide preview of gallery panel image
        }

        /// <summary>
        /// Returns the gallery panel image index number of the image the mouse is hovering over.
        /// </summary>
        /// <param name="mouseLocation">The mouse location.</param>
        /// <returns>
        /// The gallery panel image index number of the image the mouse is hovering over OR null if gallery panel image at mouse location doesn't exist.
        /// </returns>
        public int? GetGalleryImageOrderNum(Vector2 mouseLocation)
        {
            int? returnValue = null;
            // No break: if bounds overlap, the last matching image wins.
            foreach (var galleryPanelImage in this.GalleryImages)
            {
                if (this._ownerPanel.IsInsideAbsoluteControlBounds(mouseLocation, galleryPanelImage.PictureBox))
                {
                    returnValue = galleryPanelImage.OrderNumber;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the list of previews contained in this collection.
        /// </summary>
        public List<PictureBox> GetPreviews()
        {
            return GalleryImages.Select(di => di.PictureBox).ToList();
        }

        public Rectangle GetPreviewBounds(int galleryImageOrderNum)
        {
            return GalleryImages[galleryImageOrderNum].PictureBox.Bounds;
        }

        /// <summary>
        /// Deletes the Image preview and thumbnail from the collection.
        /// </summary>
        /// <param name="galleryImageOrderNum">The order num in the collection array of the gallery image to delete.</param>
        /// <param name="deletingMultiple">True if there are other images to delete preventing full collection change event.</param>
        /// <exception cref="System.IndexOutOfRangeException">The specified galleryImage index number is out of range.</exception>
        public Guid DeleteGalleryImage(int galleryImageOrderNum, bool deletingMultiple = false)
        {
            // Throws IndexOutOfRangeException instead of ArgumentOutOfRangeException from the
            // list.
            if (galleryImageOrderNum >= this.GalleryImages.Count || galleryImageOrderNum < 0)
                throw new IndexOutOfRangeException("The specified galleryImage index number is out of range.");
            var key = this.GalleryImages[galleryImageOrderNum].Key;//Get the removed image's guid
            this.GalleryImages.RemoveAt(galleryImageOrderNum);
            // Renumbering after each removal shifts later numbers down, so callers deleting
            // several must go highest first.
            for (int i = 0; i < this.GalleryImages.Count; i++)
            {
                this.GalleryImages[i].OrderNumber = i;
            }
            // Batch deletes suppress this so the owner gets one count change event at the end.
            if (!deletingMultiple)
                this._collectionChanged?.Invoke(this, this.GalleryImages.Count);
            return key;//Return the removed gallery image guid
        }

        /// <summary>
        /// Deletes the Images from the collection.
        /// </summary>
        /// <param name="galleryImageOrderNums">The list of order nums in the collection array of the gallery images to delete.</param>
        public IEnumerable<DeletedImageInfo> DeleteGalleryImages(List<int> galleryImageOrderNums)
        {
            try
            {
                // Returns null, not an empty sequence, for an empty list or any number not
                // present; nothing is deleted then.
                if (!galleryImageOrderNums.Any() ||
                    !galleryImageOrderNums.All(n => this.GalleryImages.Exists(d => d.OrderNumber == n)))
                    return null;
                var deleted = new List<DeletedImageInfo>();
                // When every image is selected the list is replaced at once; this assumes the
                // numbers are distinct, since a duplicate count matching would wrongly clear all.
                if (galleryImageOrderNums.Count == this.GalleryImages.Count)
                {
                    deleted = this.GalleryImages
                        .Select(gi => new DeletedImageInfo {Index = gi.OrderNumber, Key = gi.Key}).ToList();
                    this.GalleryImages = new List<GalleryPanelImage>();
                }
                else
                {
                    // Descending order keeps lower numbers valid while higher ones are removed and
                    // renumbered.
                    var sorted = galleryImageOrderNums.OrderByDescending(i => i);
                    foreach (var galleryImageOrderNum in sorted)
                    {
                        deleted.Add(new DeletedImageInfo
                        {
                            Index = galleryImageOrderNum,
                            Key = this.DeleteGalleryImage(galleryImageOrderNum, true)
                        });
                    }
                }
                this._collectionChanged?.Invoke(this, this.GalleryImages.Count);
                return deleted;
            }
            catch
            {
                // Still reports the count on failure, since some images may already be removed.
                this._collectionChanged?.Invoke(this, this.GalleryImages.Count);
                throw;
            }
        }

        public void RotateGalleryImagesLeft(IEnumerable<int> galleryImageOrderNums)
        {
            foreach (var galleryImageOrderNum in galleryImageOrderNums)
            {
                this.GalleryImages[galleryImageOrderNum].RotateLeft();
            }
        }

        public void RotateGalleryImagesRight(IEnumerable<int> galleryImageOrderNums)
        {
            foreach (var galleryImageOrderNum in galleryImageOrderNums)
            {
                this.GalleryImages[galleryImageOrderNum].RotateRight();
            }
        }
        #endregion //Functions
    }
}
