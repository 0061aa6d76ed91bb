namespace Solnetra.ScannerControl.GUI.Forms
{
  partial class ScanForm
  {
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        components?.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ToolPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.ScannerLabel = new System.Windows.Forms.Label();
      this.ScannerList = new System.Windows.Forms.ComboBox();
      this.ScanButton = new System.Windows.Forms.Button();
      this.FormatLabel = new System.Windows.Forms.Label();
      this.ExportFormatList = new System.Windows.Forms.ComboBox();
      this.QualityLabel = new System.Windows.Forms.Label();
      this.QualityInput = new System.Windows.Forms.NumericUpDown();
      this.NoUiCheckBox = new System.Windows.Forms.CheckBox();
      this.RotateLeftButton = new System.Windows.Forms.Button();
      this.RotateRightButton = new System.Windows.Forms.Button();
      this.DeleteButton = new System.Windows.Forms.Button();
      this.DoneButton = new System.Windows.Forms.Button();
      this.Gallery = new Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel.DraggableGalleryPanel(this);
      ((System.ComponentModel.ISupportInitialize)(this.QualityInput)).BeginInit();
      this.ToolPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // ToolPanel
      // 
      this.ToolPanel.AutoSize = true;
      this.ToolPanel.Controls.Add(this.ScannerLabel);
      this.ToolPanel.Controls.Add(this.ScannerList);
      this.ToolPanel.Controls.Add(this.ScanButton);
      this.ToolPanel.Controls.Add(this.FormatLabel);
      this.ToolPanel.Controls.Add(this.ExportFormatList);
      this.ToolPanel.Controls.Add(this.QualityLabel);
      this.ToolPanel.Controls.Add(this.QualityInput);
      this.ToolPanel.Controls.Add(this.NoUiCheckBox);
      this.ToolPanel.Controls.Add(this.RotateLeftButton);
      this.ToolPanel.Controls.Add(this.RotateRightButton);
      this.ToolPanel.Controls.Add(this.DeleteButton);
      this.ToolPanel.Controls.Add(this.DoneButton);
      this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.ToolPanel.Name = "ToolPanel";
      // 
      // ScannerLabel
      // 
      this.ScannerLabel.AutoSize = true;
      this.ScannerLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
      this.ScannerLabel.Name = "ScannerLabel";
      this.ScannerLabel.Text = "Скенер:";
      // 
      // ScannerList
      // 
      this.ScannerList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ScannerList.Name = "ScannerList";
      this.ScannerList.Size = new System.Drawing.Size(180, 21);
      // 
      // ScanButton
      // 
      this.ScanButton.AutoSize = true;
      this.ScanButton.Name = "ScanButton";
      this.ScanButton.Text = "Сканирай";
      this.ScanButton.Click += new System.EventHandler(this.ScanButton_Click);
      // 
      // FormatLabel
      // 
      this.FormatLabel.AutoSize = true;
      this.FormatLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
      this.FormatLabel.Name = "FormatLabel";
      this.FormatLabel.Text = "Формат:";
      // 
      // ExportFormatList
      // 
      this.ExportFormatList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ExportFormatList.Name = "ExportFormatList";
      this.ExportFormatList.Size = new System.Drawing.Size(70, 21);
      // 
      // QualityLabel
      // 
      this.QualityLabel.AutoSize = true;
      this.QualityLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
      this.QualityLabel.Name = "QualityLabel";
      this.QualityLabel.Text = "Качество:";
      // 
      // QualityInput
      // 
      this.QualityInput.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.QualityInput.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
      this.QualityInput.Name = "QualityInput";
      this.QualityInput.Size = new System.Drawing.Size(50, 20);
      this.QualityInput.Value = new decimal(new int[] { 100, 0, 0, 0 });
      // 
      // NoUiCheckBox
      // 
      this.NoUiCheckBox.AutoSize = true;
      this.NoUiCheckBox.Name = "NoUiCheckBox";
      this.NoUiCheckBox.Text = "Без интерфейс";
      // 
      // RotateLeftButton
      // 
      this.RotateLeftButton.AutoSize = true;
      this.RotateLeftButton.Name = "RotateLeftButton";
      this.RotateLeftButton.Text = "Завърти наляво";
      this.RotateLeftButton.Click += new System.EventHandler(this.RotateLeftButton_Click);
      // 
      // RotateRightButton
      // 
      this.RotateRightButton.AutoSize = true;
      this.RotateRightButton.Name = "RotateRightButton";
      this.RotateRightButton.Text = "Завърти надясно";
      this.RotateRightButton.Click += new System.EventHandler(this.RotateRightButton_Click);
      // 
      // DeleteButton
      // 
      this.DeleteButton.AutoSize = true;
      this.DeleteButton.Name = "DeleteButton";
      this.DeleteButton.Text = "Изтрий";
      this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
      // 
      // DoneButton
      // 
      this.DoneButton.AutoSize = true;
      this.DoneButton.Name = "DoneButton";
      this.DoneButton.Text = "Готово";
      this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
      // 
      // Gallery
      // 
      this.Gallery.AutoScroll = true;
      this.Gallery.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Gallery.Name = "Gallery";
      // 
      // ScanForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(900, 600);
      this.Controls.Add(this.Gallery);
      this.Controls.Add(this.ToolPanel);
      this.KeyPreview = true;
      this.Name = "ScanForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Сканиране на документи";
      ((System.ComponentModel.ISupportInitialize)(this.QualityInput)).EndInit();
      this.ToolPanel.ResumeLayout(false);
      this.ToolPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.FlowLayoutPanel ToolPanel;
    private System.Windows.Forms.Label ScannerLabel;
    internal System.Windows.Forms.ComboBox ScannerList;
    internal System.Windows.Forms.Button ScanButton;
    private System.Windows.Forms.Label FormatLabel;
    internal System.Windows.Forms.ComboBox ExportFormatList;
    private System.Windows.Forms.Label QualityLabel;
    internal System.Windows.Forms.NumericUpDown QualityInput;
    internal System.Windows.Forms.CheckBox NoUiCheckBox;
    internal System.Windows.Forms.Button RotateLeftButton;
    internal System.Windows.Forms.Button RotateRightButton;
    internal System.Windows.Forms.Button DeleteButton;
    internal System.Windows.Forms.Button DoneButton;
    internal Solnetra.ScannerControl.GUI.Controls.DraggableGalleryPanel.DraggableGalleryPanel Gallery;
  }
}
