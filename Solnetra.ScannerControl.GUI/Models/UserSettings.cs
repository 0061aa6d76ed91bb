/*
 * Stores the user's scanner, export format and quality and a scan-UI flag as JSON in a file in the
 * app's working directory; loading returns defaults when that file is missing.
 */
using System.IO;

using Solnetra.ScannerControl.GUI.Utils;
using Newtonsoft.Json;

namespace Solnetra.ScannerControl.GUI.Models
{
    public class UserSettings
    {
        private const string SettingsFileName = "userSettings.json";
        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        private static readonly string SettingsFilePath = Path.Combine(App.WorkingDirectory, SettingsFileName);

        public string SelectedScannerName { get; set; }
        public ExportFormat SelectedExportFormat { get; set; }
        public int SelectedExportQuality { get; set; } = 100;
        public bool ScanUiDisabled { get; set; }

        public static void Save(UserSettings settings)
        {
            var serialized = JsonConvert.SerializeObject(settings);
            File.WriteAllText(SettingsFilePath, serialized);
        }

        public static UserSettings Load()
        {
            if (!File.Exists(SettingsFilePath))
                return new UserSettings();

            try
            {
                var serialized = File.ReadAllText(SettingsFilePath);
                return JsonConvert.DeserializeObject<UserSettings>(serialized);
            }
            catch
            {
                // A read or parse failure overwrites the file with defaults, then a default
                // instance is returned.
                Save(new UserSettings());
            }

            return new UserSettings();
        }
    }
}
