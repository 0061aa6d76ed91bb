/*
 * Runs a configured command on a fixed timer as a Windows service. OnStart creates a thread-pool
 * timer that calls Execute, which lets only one run proceed at a time and passes the command to
 * RunExternalProcess. RunExternalProcess starts the command through cmd.exe, waits for it, and
 * kills it on timeout or failure. Errors from a run are logged and do not stop the timer. OnStop
 * disposes the timer and waits for a callback in progress.
 */
namespace Solnetra.Backup.Client.JavaWrapper.Service {
    using System;
    using System.Diagnostics;
    using System.ServiceProcess;
    using System.Threading;

    using Solnetra.Backup.Client.JavaWrapper.Service.Utils;
    using Solnetra.Backup.Common;

    public partial class JavaWrapperService : ServiceBase {
        /// <summary>
        /// Timer
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Timer lock object
        /// </summary>
        private readonly object _timerLock = new object();

        /// <summary>
        /// Held while the script runs
        /// </summary>
        private static readonly object _executeLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaWrapperService"/> class.
        /// </summary>
        public JavaWrapperService() {
            this.InitializeComponent();
            // Set after InitializeComponent so that the configured name replaces the literal the
            // designer code assigns. The installer reads the same setting, so both use the same
            // name.
            this.ServiceName = Configuration.ServiceName;
        }

        protected override void OnStart(string[] args) {
            // A due time of 0 fires the first run immediately. Later runs follow every Period
            // milliseconds on thread-pool threads, which is why Execute guards itself with a lock.
            this._timer = new Timer(Execute, null, 0, Configuration.Period);
        }

        protected override void OnStop() {
            lock (this._timerLock) {
                if (this._timer == null) {
                    return;
                }

                var handle = new EventWaitHandle(false, EventResetMode.ManualReset);
                // Dispose(WaitHandle) returns false when the timer was already disposed. Otherwise
                // it signals the handle once any running Execute callback has finished.
                if (!this._timer.Dispose(handle)) {
                    return;
                }

                // Waits at most 60000 ms, one minute, for a run in progress. After the wait the
                // timer is cleared whether or not that run finished.
                handle.WaitOne(60000);
                this._timer = null;
            }
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        public static void Execute(object state) {
            // A tick that comes while the script still runs is skipped, so the script never runs
            // beside itself.
            if (!Monitor.TryEnter(_executeLock)) {
                return;
            }

            try {
                var path = Configuration.ExecutePath;
                // With cmd /c, ExecutePath can name a batch file. A relative path such as the
                // default ./StartClient.bat is resolved against the WorkingDirectory given to the
                // process.
                RunExternalProcess("cmd.exe", "/c " + path);
            }
            catch (Exception ex) {
                LoggingHelper.Fatal("Failed to tun command!", ex);
            }
            finally {
                Monitor.Exit(_executeLock);
            }
        }

        private static void RunExternalProcess(string path, string arguments) {
            var externalProcess = Process.Start(
                new ProcessStartInfo {
                                         FileName = path,
                                         Arguments = arguments,
                                         UseShellExecute =
                                             false,
                                         CreateNoWindow =
                                             true,
                                         WindowStyle =
                                             ProcessWindowStyle
                                                 .Hidden,
                                         WorkingDirectory =
                                             Configuration
                                                 .WorkingDirectory
                                     });

            try {
                // Reports the bitness of this service's own process.
                LoggingHelper.Info($"Running {(Environment.Is64BitProcess ? "x64" : "x86")} bit version of tool...");
                if (externalProcess == null) {
                    throw new Exception($"Could not start process with argumets: {arguments}!");
                }

                // ExecuteTimeOut defaults to 604800000 ms, seven days. A timeout and a non-zero
                // exit code both become exceptions, handled by the catch below.
                if (!externalProcess.WaitForExit(Configuration.ExecuteTimeOut)) {
                    throw new Exception("Could not finish process in time!");
                }

                var exitCode = externalProcess.ExitCode;
                if (exitCode == 0) {
                    return;
                }

                throw new Exception($"Could not finish  process successfuly! Exit code: {exitCode}, Error: None");
            }
            catch (Exception) {
                if (externalProcess == null) {
                    throw;
                }

                // Kills the process only if its id still maps to a running process. GetProcessById
                // throws ArgumentException when it does not; that exception is swallowed, so the
                // original exception is rethrown to Execute, which logs it.
                try {
                    // This check is used to determine if a process with given Id is running.
                    Process.GetProcessById(externalProcess.Id);

                    externalProcess.Kill();
                }
                catch (ArgumentException) {
                    // process is not running               
                }

                throw;
            }
            finally {
                externalProcess?.Dispose();
            }
        }
    }
}
