/*
 * Chooses from the command-line argument whether to do a one-off run, install, uninstall, or run
 * as a Windows service. Install and uninstall first check the installed services, then run this
 * assembly's installers through ManagedInstallerClass. They log failures rather than rethrow them,
 * so the process still exits normally.
 */
namespace Solnetra.Backup.Client.JavaWrapper.Service {
    using System;
    using System.Configuration.Install;
    using System.Linq;
    using System.Reflection;
    using System.ServiceProcess;

    using Solnetra.Backup.Client.JavaWrapper.Service.Utils;
    using Solnetra.Backup.Common;

    static class Program {
        private static void Main(string[] args) {
            // Arguments are concatenated before matching. No arguments give an empty string and
            // fall through to running as a service. Matching is exact and case-sensitive, so an
            // extra argument makes every switch case miss.
            switch (string.Concat(args)) {
                case "-noservice":
                    // Runs the command once, synchronously on this thread, with no timer, then
                    // exits.
                    JavaWrapperService.Execute(null);
                    break;
                case "-install":
                    InstallService();
                    break;
                case "-uninstall":
                    UninstallService();
                    break;
                default:
                    LoggingHelper.Info("Service starting with interval " + Configuration.Period);
                    InitializeService();
                    break;
            }
        }

        private static void InitializeService() {
            ServiceBase.Run(new ServiceBase[] { new JavaWrapperService() });
        }

        /// <summary>
        /// Compares with case-sensitive Equals against the configured name, which is the same name
        /// the installer registers.
        /// </summary>
        private static bool IsServiceInstalled => ServiceController.GetServices()
                                                      .Any(
                                                          service =>
                                                              service.ServiceName.Equals(
                                                                  Configuration.ServiceName));

        private static void InstallService() {
            LoggingHelper.Info("Installing service ...");

            if (IsServiceInstalled) {
                LoggingHelper.Info("Service already installed.");
                return;
            }

            try {
                // InstallHelper runs the installers in this assembly marked RunInstaller(true),
                // here JavaWrapperServiceInstaller. The "/u" argument in the uninstall call
                // reverses them.
                ManagedInstallerClass.InstallHelper(new[] { Assembly.GetExecutingAssembly().Location });
                LoggingHelper.Info("Service installed successfully.");
            }
            catch (Exception e) {
                LoggingHelper.Error("Error occured on service installation.", e);
            }
        }

        private static void UninstallService() {
            LoggingHelper.Info("Uninstalling service ...");

            if (!IsServiceInstalled) {
                LoggingHelper.Info("Service is not installed.");
                return;
            }

            try {
                ManagedInstallerClass.InstallHelper(new[] { "/u", Assembly.GetExecutingAssembly().Location });
                LoggingHelper.Info("Service uninstalled successfully.");
            }
            catch (Exception e) {
                LoggingHelper.Error("Error occured on service uninstallation.", e);
            }
        }
    }
}
