/*
 * Registers the service with Windows when the install tooling runs this assembly. It takes the
 * name and display name from app settings, so they match what the running service uses.
 */
namespace Solnetra.Backup.Client.JavaWrapper.Service {
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    using Solnetra.Backup.Client.JavaWrapper.Service.Utils;

    [RunInstaller(true)]
    public partial class JavaWrapperServiceInstaller : Installer {
        public JavaWrapperServiceInstaller() {
            this.InitializeComponent();

            this.serviceInstallerHelper.ServiceName = Configuration.ServiceName;
            this.serviceInstallerHelper.DisplayName = Configuration.ServiceDisplayName;
        }
    }
}
