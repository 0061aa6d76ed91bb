using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solnetra.ScannerControl.GUI.Utils;
using VisualEffects;
using VisualEffects.Easing;

namespace Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel
{
    /// <summary>
    /// Thumbnail panel whose selection is kept as a list of order numbers, so the list must be
    /// cleared or rebuilt whenever those numbers shift. Child control index is expected to equal
    /// each image's OrderNumber; ReloadPreviews restores that after every reorder.
    /// </summary>
    public class DraggableGalleryPanel : FlowLayoutPanel
    {
        #region Consts
        /// <summary>
        /// Milliseconds a left press must be held before a drag starts; a shorter press acts as a
        /// plain click.
        /// </summary>
        private const int GalleryImageHoldDownToDragDuration = 125;/**< The gallery image press time when binded to ScaleGrabEffect function. */
        /// <summary>
        /// Milliseconds during which mouse moves are ignored so the grab animation can finish
        /// before the preview follows the cursor.
        /// </summary>
        private const int GrabAnimationDuration = 50;/**< The duration of the ScaleGrabEffect. */
        private const int ScrollTickRate = 20;/**< The rate of the scrollTimer_Tick event. */
        /// <summary>
        /// Pixels scrolled per scroll timer tick while the cursor is past the top or bottom edge;
        /// at 20 ms ticks this is about 1000 pixels per second.
        /// </summary>
        private const int DragScrollStep = 20;/**< The scroll step of the StartDragging function. */
        #endregion //Consts
        #region Variables
        private readonly GalleryPanelImageCollection _imageCollection;/**< The image gallery panel collection. */

        private bool _draggingGalleryImage;/**< Indicates if the gallery image is being dragged. */
        private bool _grabAnimationRunning;/**< Indicates of the ScaleGrabEffect is running. */
        private bool _selectingMultipleGalleryImages;/**< Indicates if user is selecting multiple gallery images. */
        /// <summary>
        /// True scrolls toward the top: the tick subtracts the step when this is set.
        /// </summary>
        private bool _scrollDown;/**< Indicates if the panel is scrolling down or not. */

        private GalleryPanelImage _draggableGalleryImage;/**< The gallery panel image being dragged. */
        private PictureBox _draggablePreviewControl;/**< The preview for the galleryPanelImage dragging. */

        /// <summary>
        /// Null except between a press on a single selection and the first drag move after the grab
        /// animation; that first move uses the offset from this point.
        /// </summary>
        private Vector2 _mouseLocationOnGrabAnimationStart;/**< The mouse location when the ScaleGrabEffect started. */
        /// <summary>
        /// Screen position from the previous drag move; reset to a new vector when dragging ends.
        /// </summary>
        private Vector2 _lastMouseLocation = new Vector2();/**< The last mouse location when the mouse was released. */

        private readonly Timer _galleryImageHoldTimer = new Timer();/**< The timer which tracks how long the user is holding the scan preview. */
        private readonly Timer _grabAnimationDurationTimer = new Timer();/**< The timer that tracks how long the ScaleGrabEffect has been running. */
        private readonly Timer _scrollTimer = new Timer();/**< The timer for the scrolling in the StartDragging function. */

        private GalleryPanelImage _lastHoveredGalleryImage;/**< The last gallery panel image that was hovered over. */
        /// <summary>
        /// Holds order numbers, not indices into Controls or keys, so any reorder or delete makes
        /// stale entries point at other images.
        /// </summary>
        private List<int> _selectedGalleryImageNums = new List<int>();/**< The currently selected gallery panel images. */
        /// <summary>
        /// Order number the dragged image currently occupies; updated after each reorder so
        /// StopDragging looks up the right image.
        /// </summary>
        private int _currentOrderNum;/**< The current image order number. */
        /// <summary>
        /// Used only to detect a shrinking collection, which clears the selection.
        /// </summary>
        private int _prevGalleryImageCount;/**< The previous gallery panel image collection count. */
        #endregion //Variables
        #region Properties
        public ImageNumberSettings OrderNumberSettings { get; }/**< The image number settings class instance. */
        public ImageBorderSettings ImageBorderSettings { get; }/**< The image border settings class instance. */
        public Form OwnerForm { get; }/**< The form, in which the panel resides in. */
        public EventHandler<int> ImageCollectionCountChange { get; set; }/**< The image collection count change event. */
        public EventHandler ImageDraggingStarted { get; set; }/**< The start dragging event. */
        public EventHandler ImageDraggingStopped { get; set; }/**< The stop dragging event. */
        public EventHandler<int> ImageSelectionCountUpdate { get; set; }/**< The image selection count update event. */
        public EventHandler<Guid> ImageDoubleClick { get; set; }/**< The image double click event. */
        public EventHandler<PanelImageDeleteArgs> ImageDelete { get; set; }/**< The image delete event. */
        public EventHandler<Guid> ImageEnterKey { get; set; }/**< The image enter key event. */
        public int SelectedImagesNum => _selectedGalleryImageNums.Count;/**< Get the number of selected images. */
        public int ImagesCount => _imageCollection.GalleryImages.Count;/**< Get the number of images. */

        public int DefaultGalleryImagePreviewWidth { get; } = 200;/**< The default GalleryPanelImage preview width. */
        public int DefaultGalleryImagePreviewHeight { get; } = 300;/**< The default GalleryPanelImage preview height. */
        #endregion //Properties
        #region Constructors
        public DraggableGalleryPanel(
            Form ownerForm,
            EventHandler<PanelImageDeleteArgs> imageDeleteEventHandler = null,
            int imagePreviewWidth = 200,
            int imagePreviewHeight = 300
        )
        {
            this.ImageDelete = imageDeleteEventHandler;//Set the image delete event handler
            this.OrderNumberSettings = new ImageNumberSettings(this.OrderNumberSettingChanged);//Create an image number settings class instance
            this.ImageBorderSettings = new ImageBorderSettings(this.ImageBorderSettingChanged);//Create an image border settings class instance
            this._galleryImageHoldTimer.Interval = GalleryImageHoldDownToDragDuration;//Set the hold down to drag interval
            this._galleryImageHoldTimer.Tick += this.GalleryImageHoldTimer_Tick;//Add hold timer ticking event handler
            this._grabAnimationDurationTimer.Interval = GrabAnimationDuration;//Set the grab animation duration interval
            this._grabAnimationDurationTimer.Tick += this.GrabAnimationDuration_Tick;//Add grab animation timer tick event handler
            this._scrollTimer.Interval = ScrollTickRate;//Set the scroll interval
            this._scrollTimer.Tick += this.ScrollTimer_Tick;//Add scroll timer tick event handler
            // Wheel, key down and key up are taken from the owner form, so they arrive whether or
            // not the panel has focus; only Delete checks Focused.
            ownerForm.MouseWheel += this.Form_MouseWheel;//Add owner form mouse wheel event handler
            ownerForm.KeyDown += this.Form_KeyDown;//Add owner form key down event handler
            ownerForm.KeyUp += this.Form_KeyUp;//Add owner form key up event handler
            this.OwnerForm = ownerForm;//Set the owner form
            // Created after OwnerForm is set, since images built by the collection take this panel
            // as owner.
            this._imageCollection = new GalleryPanelImageCollection(//Create an image gallery panel collection instance
                ownerPanel: this,
                previewWidth: imagePreviewWidth,
                previewHeight: imagePreviewHeight,
                collectionChangedHandler: this.GalleryImageCollection_Change//Add image gallery panel collection change event handler
            );
            this.Paint += this.PanelPaint;//Add panel paint event handler
            this.Click += (sender, e) =>// Panel click event handler
            {
                // A fresh list, not Clear, because the same list may have been handed out through
                // PanelImageDeleteArgs.
                this._selectedGalleryImageNums = new List<int>();//Reset the selected image numbers
                this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
                this.Invalidate();//Refresh the panel
                this.Focus();//Focus the panel
            };
            // Losing focus mid drag would otherwise leave the preview control floating on the
            // form.
            this.LostFocus += (sender, args) =>// Panel lost focus event handler
            {
                this.StopDragging();//Stop dragging
            };
            this.DoubleBuffered = true;//Enable double buffered
        }
        #endregion //Constructors
        #region Functions
        #region PublicFunctions

        #region ImageSettings

        /// <summary>
        /// Order number settings changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OrderNumberSettingChanged(object sender, EventArgs e)
        {
            // With hover-only drawing the hover path repaints, so a full invalidate is needed only
            // for always-drawn numbers.
            if (this.OrderNumberSettings.Enabled && !this.OrderNumberSettings.DrawOnlyOnHover)
                this.Invalidate();//Refresh the panel
        }

        /// <summary>
        /// Image border settings changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void ImageBorderSettingChanged(object sender, EventArgs e)
        {
            if (this.ImageBorderSettings.Enabled && !this.ImageBorderSettings.DrawOnlyOnHover)
                this.Invalidate();//Refresh the panel
        }

        #endregion //ImageSettings

        /// <summary>
        /// Rotates the selected gallery panel image left.
        /// </summary>
        public void RotateLeft()
        {
            // Order numbers in the selection index GalleryImages directly; a stale number throws
            // or rotates another image.
            this._imageCollection.RotateGalleryImagesLeft(this._selectedGalleryImageNums);//Left rotate the selected images
        }

        /// <summary>
        /// Rotates the selected gallery panel image right.
        /// </summary>
        public void RotateRight()
        {
            this._imageCollection.RotateGalleryImagesRight(this._selectedGalleryImageNums);//Right rotate the selected images
        }
        
        /// <summary>
        /// Selects all the gallery panel images.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                // Equal to 0..Count-1, since the collection renumbers order numbers contiguously
                // after every change.
                this._selectedGalleryImageNums =
                    this._imageCollection.GalleryImages
                        .Select(d => d.OrderNumber)
                        .ToList();//Select all the gallery panel image ordinal numbers
                this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
                this.Invalidate();//Refresh the panel
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Deletes the selected gallery panel images.
        /// </summary>
        /// <returns>
        /// Deleted image list.
        /// </returns>
        public IEnumerable<Guid> DeleteImages()
        {
            try
            {
                // Returns null rather than an empty sequence when nothing is selected; callers
                // must check.
                if (this._selectedGalleryImageNums == null || this._selectedGalleryImageNums.Count == 0)
                    return null;//Skip this function if no images are selected
                var deleted =
                    this._imageCollection.DeleteGalleryImages(this._selectedGalleryImageNums)
                        .ToList();//Get the deleted images
                this.SuspendLayout();//Suspend the layout
                // Removed highest index first so earlier removals do not shift the indices still
                // to remove. Example: removing 1 then 3 would remove the former 4; removing 3 then
                // 1 is correct.
                foreach (var d in
                    deleted
                        .OrderByDescending(x => x.Index))
                {
                    this.Controls.RemoveAt(d.Index);//Remove the Winforms control at a index
                }
                this.ResumeLayout();//Resume the layout
                this._selectedGalleryImageNums = new List<int>();//Reset selected images
                this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
                this.Invalidate();//Refresh the panel
                // Deferred projection over the materialized list, so later enumeration stays
                // consistent.
                return deleted.Select(deletedImage => deletedImage.Key);//Return the deleted image keys
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Gets the ordered image keys.
        /// </summary>
        /// <returns>
        /// The ordered image keys.
        /// </returns>
        public IEnumerable<Guid> GetOrderedImageKeys()
        {
            return this._imageCollection.GalleryImages.OrderBy(gi => gi.OrderNumber).Select(gi => gi.Key);//Get all the images
        }

        /// <summary>
        /// Gets the selected image keys.
        /// </summary>
        /// <returns>
        /// The selected image keys.
        /// </returns>
        public IEnumerable<Guid> GetSelectedImageKeys()
        {
            // Throws if a selected number is no longer in range.
            return this._selectedGalleryImageNums.Select(num => this._imageCollection.GalleryImages[num].Key);//Get all selected images
        }
        #endregion //PublicFunctions
        #region GeneralFunctions
        /// <summary>
        /// Panels paint event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void PanelPaint(object sender, PaintEventArgs e)
        {
            try
            {
                if (this.SelectedImagesNum == 0)
                    return;//Skip this function if no images are selected
                foreach (int selectedGalleryImageOrderNum in this._selectedGalleryImageNums)
                {
                    this.DrawSelectedGalleryImageHighlight(e, selectedGalleryImageOrderNum);//Draw the selected image highlight
                }
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Forms key down event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl held turns on additive selection until the Control key is released.
                if (!this._selectingMultipleGalleryImages && e.Control)
                    this._selectingMultipleGalleryImages = true;//Set selecting multiple gallery images to true
                var keycode = e.KeyCode;
                // Decimal covers the numeric keypad Del key.
                if (keycode == Keys.Delete || keycode == Keys.Decimal)
                {
                    if (this.Focused)
                    {
                        var eventArgs = new PanelImageDeleteArgs
                        {
                            SelectedImageIndices = this._selectedGalleryImageNums
                        };
                        // Handlers see the live selection list and can cancel; they may also
                        // change the selection, so the count is checked again afterwards.
                        this.ImageDelete?.Invoke(this, eventArgs);//Raise image delete event
                        if (eventArgs.Cancel)
                            return;//Skip this function if true
                        if (this.SelectedImagesNum == 0)
                            return;//Skip this function if no images are selected
                        this.DeleteImages();//Delete the selected images
                    }
                }
                if (keycode == Keys.Enter || keycode == Keys.Return)
                {
                    // Enter opens a page only when exactly one is selected; with several nothing
                    // happens.
                    if (this.SelectedImagesNum == 1)
                        this.ImageEnterKey?.Invoke(this, this.GetSelectedImageKeys().First());//Raise key enter event
                }
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Form key up event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void Form_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.ControlKey)
                    this._selectingMultipleGalleryImages = false;//Set selecting multiple gallery images to false
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Draws the selected Gallery Panel highlight.
        /// </summary>
        /// <param name="e">The event args.</param>
        /// <param name="galleryImageNum">The image number.</param>
        private void DrawSelectedGalleryImageHighlight(PaintEventArgs e, int galleryImageNum)
        {
            var rect =
                this._imageCollection
                    .GetPreviewBounds(galleryImageNum);//Get the bounds of the gallery image preview
            // The border is drawn 4 pixels outside the preview on every side. Example: a 200x300
            // preview at (10,10) gets a 208x308 rectangle at (6,6).
            var locationOffset = 4;//Border padding
            var rectLocation = new Vector2(rect.Location);//Store the original rect location
            rect.Location = (rectLocation - new Vector2(locationOffset, locationOffset)).Point;//Offset the image location with locationOffset
            rect.Width += locationOffset * 2;//Offset the image width with 2 * locationOffset
            rect.Height += locationOffset * 2;//Offset the image height width 2 * locationOffset 
            ControlPaint.DrawBorder(e.Graphics, rect, Color.Blue, 3, ButtonBorderStyle.Outset,
                Color.Blue, 3, ButtonBorderStyle.Outset,
                Color.Blue, 3, ButtonBorderStyle.Inset,
                Color.Blue, 3, ButtonBorderStyle.Inset);//Draw the rect border
        }

        /// <summary>
        /// Handles the galleryImageHoldTimer Tick event of this instance.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void GalleryImageHoldTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so one long press starts only one drag, even if StartDragging throws.
            this._galleryImageHoldTimer.Stop();//Stop the gallery image hold timer
            try
            {
                this.StartDragging();//Start dragging
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Handles the scrollTimer Tick event of this instance.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            // AutoScrollPosition is set as a positive offset while VerticalScroll.Value reads it
            // back, so the sum here is the new position. Example: Value 100, scrolling down, gives
            // 120.
            var y = this.VerticalScroll.Value;//Current vertical scroll
            if (this._scrollDown)
                y -= DragScrollStep;
            else
                y += DragScrollStep;
            var min = this.VerticalScroll.Minimum;//Scroll minimum
            var max = this.VerticalScroll.Maximum;//Scroll maximum
            if (y < min)
                y = min;//Set y to the minimum amount
            else if (y > max)
                y = max;//Set y to the maximum amount
            this.AutoScrollPosition = new Point(0, y);//Set the scroll position to new y
        }

        /// <summary>
        /// Handles the grabAnimationDurationTimer Tick event of this instance.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void GrabAnimationDuration_Tick(object sender, EventArgs e)
        {
            this._grabAnimationDurationTimer.Stop();//Stop the timer
            this._grabAnimationRunning = false;//Set grab animation running to false
        }

        /// <summary>
        /// Images gallery collection changed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="collectionCount">The gallery panel collection count.</param>
        private void GalleryImageCollection_Change(object sender, int collectionCount)
        {
            this.ImageCollectionCountChange?.Invoke(sender, collectionCount);//Raise the image collection count changed event
            // A shrink means order numbers have shifted, so the old selection no longer names the
            // same images; growth appends at the end and keeps it valid.
            if (this._prevGalleryImageCount > collectionCount)
                this._selectedGalleryImageNums = new List<int>();//Remove all selected images
            this._prevGalleryImageCount = collectionCount;
        }

        /// <summary>
        /// Handles the form mouse scroll event of the panel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void Form_MouseWheel(object sender, MouseEventArgs e)
        {
            var y = this.VerticalScroll.Value;//Current vertical scroll
            // A wheel notch up gives a positive Delta, typically 120, so subtracting moves the
            // view up by that many pixels.
            y -= e.Delta;
            var min = this.VerticalScroll.Minimum;//Scroll minimum
            var max = this.VerticalScroll.Maximum;//Scroll maximum
            if (y < min)
                y = min;//Set y to the minimum amount
            else if (y > max)
                y = max;//Set y to the maximum amount
            this.AutoScrollPosition = new Point(0, y);//Set the scroll position to new y
        }

        /// <summary>
        /// Starts dragging the selected gallery panel image.
        /// </summary>
        private void StartDragging()
        {
            // Only a single selection can be dragged; two or more selections do nothing here.
            switch (this.SelectedImagesNum)// Switch between selected images number
            {
                case 0:// If no images are selected
                    return;//Skip this function
                case 1:// If one image has been selected
                    this.ImageDraggingStarted?.Invoke(this, EventArgs.Empty);//Raise the image dragging started event
                    // Assumes the child control index equals the order number, as ReloadPreviews
                    // keeps it.
                    var imageControl = this.Controls[this._draggableGalleryImage.OrderNumber];//Get the control image
                    this._currentOrderNum = this._draggableGalleryImage.OrderNumber;//Set current image order number
                    var imagePictureBox = imageControl as PictureBox;//Get the winforms picturebox control
                    if (imagePictureBox != null)
                    {
                        // Blanks the original thumbnail so only the floating copy is visible while
                        // it moves.
                        imagePictureBox.Image = null;//Empty the winforms control
                        imagePictureBox.Refresh();//Refresh the winforms control
                    }
                    // Hosted on the owner form, not the panel, so the preview can move outside the
                    // panel's clip area.
                    this.OwnerForm.Controls.Add(this._draggablePreviewControl);//Add preview to owner form
                    this._draggablePreviewControl.BringToFront();//Bring the draggable preview to front
                    this._draggingGalleryImage = true;//Set dragging gallery image to true
                    // Runs for GrabAnimationDuration; mouse moves are ignored until the grab timer
                    // clears the running flag.
                    this._draggablePreviewControl.Animate(new ScaleGrabEffect(this._draggablePreviewControl.Bounds), //Animate the draggable preview with ScaleGrab function
                        EasingFunctions.CircEaseIn,//Use a circular ease-in easing function
                        90,
                        GrabAnimationDuration,
                        0,
                        false,
                        1);
                    this._grabAnimationRunning = true;//Set grab animation running to true
                    this._grabAnimationDurationTimer.Start();//Start the grab animation running timer
                    break;
            }
        }

        /// <summary>
        /// Stops dragging the selected gallery image.
        /// </summary>
        private void StopDragging()
        {
            if (!this._draggingGalleryImage)
                return;
            this.ImageDraggingStopped?.Invoke(this, EventArgs.Empty);//Raise the image dragging stopped event
            // Uses _currentOrderNum because the dragged image may have been moved during the drag.
            var draggedImage = this._imageCollection.GalleryImages[this._currentOrderNum];//Get the dragged image by the current order num
            draggedImage.RefreshAndShowPreview();//Refresh the picturebox
            // Re-selecting keeps the highlight on the image at its new position.
            this.SelectGalleryImage(draggedImage);//Select the dragged image
            this._draggingGalleryImage = false;//Set dragging gallery image to false
            this.OwnerForm.Controls.Remove(this._draggablePreviewControl);//Remove the preview from form
            this._lastMouseLocation = new Vector2();//Clear last mouse location
            this._scrollTimer.Stop();//Stop the _scrollTimer
        }

        /// <summary>
        /// Checks if the clicked image is a selected image.
        /// </summary>
        /// <param name="galleryImageOrderNum">The clicked image order number.</param>
        /// <returns></returns>
        private bool SelectedGalleryImageClicked(int galleryImageOrderNum)
        {
            foreach (var selectedGalleryImageNum in this._selectedGalleryImageNums)
            {
                if (selectedGalleryImageNum == galleryImageOrderNum)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the gallery panel image.
        /// </summary>
        /// <param name="galleryImage">The gallery panel image.</param>
        private void SelectGalleryImage(GalleryPanelImage galleryImage)
        {
            if (!this._selectingMultipleGalleryImages)
            {
                // Without Ctrl, clicking an already selected image narrows the selection to it;
                // otherwise the selection is emptied before the image is added below.
                if (this._selectedGalleryImageNums.Contains(galleryImage.OrderNumber))
                    this._selectedGalleryImageNums = new List<int> {galleryImage.OrderNumber};
                else
                    this._selectedGalleryImageNums.Clear();
            }
            if (!this._selectedGalleryImageNums.Contains(galleryImage.OrderNumber))
                this._selectedGalleryImageNums.Add(galleryImage.OrderNumber);//Add the new gallery panel image to the selected images
            this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
            this.Invalidate();//Refresh the panel
        }

        /// <summary>
        /// De-selects the gallery panel image.
        /// </summary>
        /// <param name="galleryImage">The gallery panel image.</param>
        private void DeselectGalleryImage(GalleryPanelImage galleryImage)
        {
            // The press that selected an image does not also deselect it on release.
            if (galleryImage.JustSelected)
                return;
            this._selectedGalleryImageNums.Remove(galleryImage.OrderNumber);//Remove the gallery panel image from the selected images
            this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
            this.Invalidate();//Refresh the panel
        }

        /// <summary>
        /// Revert to the default state.
        /// </summary>
        private void RevertPanelState()
        {
            // Called from every catch block; it clears all drag and selection state and raises
            // both stopped and count events even when no drag was active.
            this._selectedGalleryImageNums = new List<int>();//Reset selected image numbers
            this._selectingMultipleGalleryImages = false;//Set _selectingMultipleGalleryImages to false
            this._galleryImageHoldTimer.Stop();//Stop the _galleryImageHoldTimer
            this._grabAnimationDurationTimer.Stop();//Stop the _grabAnimationDurationTimer
            this._grabAnimationRunning = false;//Set _grabAnimationRunning to false
            this._draggingGalleryImage = false;//Set dragging gallery image to false
            if (this.OwnerForm.Controls.Contains(this._draggablePreviewControl))
                this.OwnerForm.Controls.Remove(this._draggablePreviewControl);//Remove the draggable preview from the form
            this._scrollTimer.Stop();//Stop the _scrollTimer
            this._lastMouseLocation = new Vector2();//Clear last mouse location
            this.ImageDraggingStopped?.Invoke(this, EventArgs.Empty);//Raise the image dragging stopped event
            this.ImageSelectionCountUpdate?.Invoke(this, this.SelectedImagesNum);//Raise the image selection count changed event
            this.Invalidate();//Refresh the panel
        }

        /// <summary>
        /// Resets the draggable the gallery panel image.
        /// </summary>
        /// <param name="draggableGalleryImage">The draggable gallery panel image.</param>
        private void RefreshDraggablePreview(GalleryPanelImage draggableGalleryImage)
        {
            if (this._draggablePreviewControl != null && this.OwnerForm.Controls.Contains(this._draggablePreviewControl))
                this.OwnerForm.Controls.Remove(this._draggablePreviewControl);//Remove the draggable preview control from the owner form
            this._draggablePreviewControl?.Dispose();//Dispose the previous draggable preview control
            this._draggableGalleryImage = draggableGalleryImage;//Set the draggable image to new dragga image
            // Screen position is converted to form client coordinates because the preview is a
            // child of the owner form.
            var draggableGalleryImageLocation = new Vector2(this.PointToScreen(draggableGalleryImage.PictureBox.Location));//Calculate the draggable gallery image location
            this._draggablePreviewControl = new PictureBox//Create a new picture box
            {
                Bounds = draggableGalleryImage.PictureBox.Bounds,//Set the bounds of the draggable preview control
                Location = this.OwnerForm.PointToClient(draggableGalleryImageLocation.Point),//Set the location of the draggable preview image to the gallery image location
                Image = draggableGalleryImage.PictureBox.Image,//Set the image of the draggable gallery preview control
                SizeMode = PictureBoxSizeMode.Zoom//Set the size mode of the draggable preview control
            };
        }

        /// <summary>
        /// Reloads the gallery panel image previews.
        /// </summary>
        private void ReloadPreviews()
        {
            this.SuspendLayout();//Suspend the gallery panel layout
            foreach (var galleryImage in this._imageCollection.GalleryImages)
            {
                var previewPictureBox = galleryImage.PictureBox;//Get the image preview
                // Sets the display order to match the collection; must follow every reorder, push
                // or delete.
                this.Controls.SetChildIndex(previewPictureBox, galleryImage.OrderNumber);//Set child image preview index
            }
            this.ResumeLayout();//Resume the gallery panel layout
            this.Invalidate();//Refresh the panel
        }

        #endregion //GeneralFunctions
        #region GalleryPanelImageFunctions
        /// <summary>
        /// Push new images to the panel.
        /// </summary>
        /// <param name="images">The images.</param>
        public void PushGalleryImages(IDictionary<Guid, Image> images)
        {
            this._imageCollection.PushGalleryImages(images);//Push gallery images to the collection
            this.ReloadPreviews();//Reload the image previews
        }

        /// <summary>
        /// Function to determine if the mouse is within the control bounds.
        /// </summary>
        /// <param name="location">The xy location on the screen.</param>
        /// <param name="control">The WinForms control object to evaluate.</param>
        /// <returns>True if inside, otherwise False</returns>
        public bool IsInsideAbsoluteControlBounds(Vector2 location, Control control)
        {
            // Parent must be set; a control not yet placed throws here. Bounds are exclusive on
            // all edges, so a point on the border counts as outside.
            var absoluteLocation = control.Parent.RectangleToScreen(control.Bounds);//Get the absolute screen bounds
            return location.X > absoluteLocation.Left && location.Y > absoluteLocation.Top &&
                   location.X < absoluteLocation.Right && location.Y < absoluteLocation.Bottom;//Evaluate if the mouse is within the control bounds
        }

        /// <summary>
        /// Winforms images mouse move event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void GrabMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!this._draggingGalleryImage)
                    return;//Skip this function, if not dragging
                var pictureBox = sender as PictureBox;//Get the render preview control
                if (pictureBox == null)
                    return;//Skip this function if render preview control doesn't exist
                Vector2 newMouseLocation = null;//Create a new mouse location vector
                var currentLocation = new Vector2(this.PointToScreen(pictureBox.Location));//Store current picturebox location
                var mouseLocation = new Vector2(pictureBox.PointToScreen(e.Location));//Store current mouse screen position
                // Moves during the grab animation are dropped, so the first move afterwards
                // catches up using the press location.
                if (!this._grabAnimationRunning)
                {
                    if (this._mouseLocationOnGrabAnimationStart != null)
                    {
                        newMouseLocation = mouseLocation - this._mouseLocationOnGrabAnimationStart;
                        this._mouseLocationOnGrabAnimationStart = null;
                    }
                    // Mouse events come from the picture box that captured the press, but the last
                    // hovered box can differ; the offset between the two boxes keeps
                    // _lastMouseLocation in the same frame.
                    if (this._lastHoveredGalleryImage != null &&
                        pictureBox != this._lastHoveredGalleryImage.PictureBox)
                    {
                        var sourcePictureBoxLocation =
                            new Vector2(this.PointToScreen(this._lastHoveredGalleryImage.PictureBox.Location));//Get the source handle location
                        var offset = sourcePictureBoxLocation - currentLocation;//Get location offset
                        this._lastMouseLocation += offset;//Set new mouse location
                    }
                    // Looks up the page under the previous mouse position, one move behind.
                    var orderNum = this._imageCollection.GetGalleryImageOrderNum(this._lastMouseLocation);//Get the gallery panel image that the mouse is hovering over
                    if (orderNum.HasValue && this._currentOrderNum != orderNum.Value)
                    {
                        this._imageCollection.ReorderGalleryImages(this._currentOrderNum, orderNum.Value);//Re-order the gallery panel images
                        this.ReloadPreviews();//Reload the gallery panel image previews
                        this._currentOrderNum = orderNum.Value;//Set new current order number
                    }
                    // Movement since the last event, or since the press on the first move.
                    // Example: press at (100,100), first move at (130,90) gives (30,-10).
                    var zeroedMouseLocation = (newMouseLocation ?? (mouseLocation - this._lastMouseLocation));//Create the zeroed mouse location vector
                    var previewLocationInWindow = new Vector2(this.OwnerForm.PointToScreen(this._draggablePreviewControl.Location));//Get the draggable gallery image preview screen location
                    var previewRealLocation = previewLocationInWindow + zeroedMouseLocation;//Get the preview modified real location
                    Point invalidationPoint1 = new Point(), invalidationPoint2 = new Point();// Create invalidation points
                    // The four branches build the rectangle covering both the old and new preview
                    // positions, so only the area it left and entered is repainted.
                    if (zeroedMouseLocation.X < 0 && zeroedMouseLocation.Y >= 0)// X < origin | Y >= origin
                    {
                        invalidationPoint1 = new Point(previewRealLocation.X, previewLocationInWindow.Y);
                        invalidationPoint2 = new Point(previewLocationInWindow.X + this._draggablePreviewControl.Width, previewRealLocation.Y + this._draggablePreviewControl.Height);
                    }
                    else if (zeroedMouseLocation.X >= 0 && zeroedMouseLocation.Y >= 0)// X >= origin | Y >= origin
                    {
                        invalidationPoint1 = new Point(previewLocationInWindow.X, previewLocationInWindow.Y);
                        invalidationPoint2 = new Point(previewRealLocation.X + this._draggablePreviewControl.Width, previewRealLocation.Y + this._draggablePreviewControl.Height);
                    }
                    else if (zeroedMouseLocation.X < 0 && zeroedMouseLocation.Y < 0)// X < origin | Y < origin
                    {
                        invalidationPoint1 = new Point(previewRealLocation.X, previewRealLocation.Y);
                        invalidationPoint2 = new Point(previewLocationInWindow.X + this._draggablePreviewControl.Width, previewLocationInWindow.Y + this._draggablePreviewControl.Height);
                    }
                    else if (zeroedMouseLocation.X >= 0 && zeroedMouseLocation.Y < 0)// X >= origin | Y < origin
                    {
                        invalidationPoint1 = new Point(previewLocationInWindow.X, previewRealLocation.Y);
                        invalidationPoint2 = new Point(previewRealLocation.X + this._draggablePreviewControl.Width, previewLocationInWindow.Y + this._draggablePreviewControl.Height);
                    }
                    var invalidationSize = new Size(invalidationPoint2.X - invalidationPoint1.X, invalidationPoint2.Y - invalidationPoint1.Y);//Get the invalidation size
                    var invalidationRectangle = new Rectangle(invalidationPoint1, invalidationSize);//Get the invalidation rectangle
                    this._draggablePreviewControl.Location = this.OwnerForm.PointToClient(previewRealLocation.Point);//Update the draggable preview control location
                    this.OwnerForm.Invalidate(this.OwnerForm.RectangleToClient(invalidationRectangle));//Refresh the desired area
                    var point = this.PointToClient(mouseLocation.Point);//Convert the screen mouse location to client mouse location
                    // Beyond the bottom edge scrolls down, which this panel encodes as _scrollDown
                    // false; beyond the top scrolls up.
                    if (point.Y >= this.Height)
                    {
                        this._scrollDown = false;
                        this._scrollTimer.Start();
                    }
                    else if (point.Y <= 0)
                    {
                        this._scrollDown = true;
                        this._scrollTimer.Start();
                    }
                    else
                        this._scrollTimer.Stop();
                    this._lastMouseLocation = mouseLocation;//Update the last mouse location
                }
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Picture mouse down event handler.
        /// </summary>
        public void Picture_MouseDown(GalleryPanelImage galleryPanelImage, object sender, MouseEventArgs e)
        {
            // Any non-left press ends a drag and skips selection.
            if (e.Button != MouseButtons.Left)
            {
                this.StopDragging();//Stop dragging
                return;
            }
            try
            {
                if (this.SelectedImagesNum == 0)
                {
                    this.SelectGalleryImage(galleryPanelImage);//Select the gallery panel image
                    this.Focus();//Focus the panel
                    galleryPanelImage.JustSelected = true;//Set JustSelected to true
                }
                else if (this.SelectedGalleryImageClicked(galleryPanelImage.OrderNumber))
                {
                    // Clicking one of several selected images without Ctrl narrows the selection
                    // to it; with Ctrl or a single selection it is left as is.
                    if (!this._selectingMultipleGalleryImages && this.SelectedImagesNum != 1)
                    {
                        this.SelectGalleryImage(galleryPanelImage);//Select the gallery panel image
                        this.Focus();//Focus the panel
                        galleryPanelImage.JustSelected = true;//Set JustSelected to true
                    }
                }
                else
                {
                    this.SelectGalleryImage(galleryPanelImage);//Select the gallery panel image
                    this.Focus();//Focus the panel
                    galleryPanelImage.JustSelected = true;//Set JustSelected to true
                }
                this.RefreshDraggablePreview(galleryPanelImage);//Refresh the draggable preview image with the current gallery panel image
                // The hold timer starts only for a single selection, so multi-selections never
                // drag.
                if (this.SelectedImagesNum == 1)
                {
                    this._mouseLocationOnGrabAnimationStart = new Vector2(((Control)sender).PointToScreen(e.Location));//Get the mouse location
                    this._galleryImageHoldTimer.Start();//Start the gallery image hold timer
                }
                galleryPanelImage.PictureBox.Refresh();//Refresh the picture box
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Picture mouse up event handler.
        /// </summary>
        public void Picture_MouseUp(GalleryPanelImage galleryPanelImage, object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                this._galleryImageHoldTimer.Stop();//Stop the gallery image hold timer
                this.StopDragging();//Stop dragging
                // Ctrl-click on an already selected image deselects it on release, unless this
                // press just selected it.
                if (this.SelectedImagesNum != 0
                    && this.SelectedGalleryImageClicked(galleryPanelImage.OrderNumber)
                    && !galleryPanelImage.JustSelected
                    && this._selectingMultipleGalleryImages)
                {
                    this.DeselectGalleryImage(galleryPanelImage);//De-select the gallery panel image
                    this.Focus();//Focus the gallery panel
                }
                galleryPanelImage.JustSelected = false;//Set the justSelected to false
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Picture mouse move event handler.
        /// </summary>
        public void Picture_MouseMove(GalleryPanelImage galleryPanelImage, object sender, MouseEventArgs e)
        {
            // Moves with no button are ignored; a button other than left cancels any hold or drag.
            if (e.Button == MouseButtons.None)
            {
                return;
            }
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.GrabMouseMove(sender, e);
                    // Recorded after GrabMouseMove so the next move can compare against the box
                    // used by this one.
                    this._lastHoveredGalleryImage = galleryPanelImage;
                    return;
                }
                this._galleryImageHoldTimer.Stop();
                this.StopDragging();
            }
            catch
            {
                this.RevertPanelState();//Revert the panel state
                throw;
            }
        }

        /// <summary>
        /// Picture mouse double click event handler.
        /// </summary>
        public void Picture_MouseDoubleClick(GalleryPanelImage galleryPanelImage, object sender, MouseEventArgs e)
        {
            // Prevents the following mouse up from treating the double click as a deselect.
            galleryPanelImage.JustSelected = true;
            this.ImageDoubleClick?.Invoke(this, galleryPanelImage.Key);
        }
        #endregion //GalleryPanelImageFunctions
        #endregion //Functions
    }
}
