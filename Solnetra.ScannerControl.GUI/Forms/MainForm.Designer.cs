namespace Solnetra.ScannerControl.GUI.Forms
{
  partial class MainForm
  {
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.SuspendLayout();
      // 
      // TrayIcon
      // 
      this.TrayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      this.TrayIcon.BalloonTipText = "Очаква сканиране...";
      this.TrayIcon.BalloonTipTitle = "Режим на готовност";
      this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
      this.TrayIcon.Text = "Solnetra Scanner Control";
      this.TrayIcon.Visible = true;
      // 
      // StartForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(516, 450);
      this.Enabled = false;
      this.Name = "StartForm";
      this.ShowIcon = false;
      this.Text = "StartForm";
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.NotifyIcon TrayIcon;
  }
}
