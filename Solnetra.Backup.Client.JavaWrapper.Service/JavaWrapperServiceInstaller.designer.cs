namespace Solnetra.Backup.Client.JavaWrapper.Service {
    partial class JavaWrapperServiceInstaller {
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstallerHelper = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstallerHelper
            // 
            this.serviceInstallerHelper.Description =
                "Service which wraps calls to Solnetra Backup Java Client and replaces Task Scheduler";
            this.serviceInstallerHelper.DisplayName = "Solnetra Backup Client Java Wrapper";
            this.serviceInstallerHelper.ServiceName = "SolnetraBackupClientJavaWrapper";
            this.serviceInstallerHelper.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // JavaWrapperServiceInstaller
            // 
            this.Installers.AddRange(
                new System.Configuration.Install.Installer[]
                    {
                        this.serviceProcessInstaller,
                        this.serviceInstallerHelper 
                    });
        }

        #region deprecated from designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller serviceInstallerHelper;

        #endregion
    }
}
