/*
 * Reads the service's settings from appSettings and supplies a fallback when a key is absent.
 * Every property rereads its setting on each access, so nothing is cached.
 */
namespace Solnetra.Backup.Client.JavaWrapper.Service.Utils
{
    using System.Configuration;

    internal class Configuration
    {
        public static string ServiceName => ConfigurationManager.AppSettings["ServiceName"]
            ?? "SolnetraBackupJavaWrapperService";

        public static string ServiceDisplayName => ConfigurationManager.AppSettings["ServiceDisplayName"]
            ?? "Solnetra Backup Java Wrapper Client Service";

        public static int Period
        {
            get
            {
                int interval;
                // TryParse fails on a missing or non-numeric value. So "abc", or no key at all,
                // gives 60000 ms, while "300000" gives 300000.
                return !int.TryParse(ConfigurationManager.AppSettings["Period"], out interval) 
                    ? 60000 
                    : interval;
            }
        }

        public static string ExecutePath => ConfigurationManager.AppSettings["ExecutePath"]
            ?? "./StartClient.bat";

        public static string WorkingDirectory => ConfigurationManager.AppSettings["WorkingDirectory"]
            ?? ".";

        public static int ExecuteTimeOut
        {
            get
            {
                int timeOut;
                // Uses the same rule as Period: an unset or unparsable value falls back to
                // 604800000 ms.
                return !int.TryParse(ConfigurationManager.AppSettings["ExecuteTimeOut"], out timeOut)
                    ? 604800000
                    : timeOut;
            }
        }

        public static string GetKey(string key)
        {
            string value = ConfigurationManager.AppSettings[key];

            // A missing key yields string.Empty instead of null.
            return value == null
                ? string.Empty
                : value;
        }
    }
}
