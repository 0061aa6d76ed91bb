namespace Solnetra.Backup.Client.JavaWrapper.Service {
    using System.ComponentModel;
    using System.ServiceProcess;

    partial class JavaWrapperService {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new Container();
            this.ServiceName = "Solnetra.Backup.JavaWrapperService";
        }

        #endregion
    }
}
