/*
 * Saves the WindowsPosition section of the user's settings. It reads the XML settings file if one
 * exists, replaces that section from ConfigurationMasterMemory.ConfigurationDict, and then
 * rewrites the whole file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CommonFrontEnd.Model;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// Where the user's application settings (window positions) are kept.
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// This resolves to Profile/BoltAppSettings.xml under the process's current directory, so
        /// its location follows the working directory.
        /// </summary>
        public static string AppSettingsXmlPath = Path.Combine(Environment.CurrentDirectory, "Profile", "BoltAppSettings.xml");
    }

    /// <summary>
    /// Writes a section of ConfigurationMasterMemory.ConfigurationDict back to the settings file
    /// ConfigurationMasterMemory.ReadConfigurations reads.
    /// </summary>
    public static class SaveConfiguration
    {
        public static void SaveUserConfiguration(string settingsFile, string section)
        {
            var serializer = new XmlSerializer(typeof(BoltAppSettings));
            BoltAppSettings settings = new BoltAppSettings();
            if (File.Exists(settingsFile))
            {
                using (var stream = File.OpenRead(settingsFile))
                    settings = (BoltAppSettings)serializer.Deserialize(stream);
            }
            object value;
            // Any other section name, or a section missing from the dictionary, leaves the
            // settings as they were read, but the file is still rewritten.
            if (section == "WindowsPosition" && ConfigurationMasterMemory.ConfigurationDict.TryGetValue(section, out value))
                settings.WindowsPosition = (BoltAppSettingsWindowsPosition)value;
            // File.Create truncates the existing file before the settings are serialized into it.
            using (var stream = File.Create(settingsFile))
                serializer.Serialize(stream, settings);
        }
    }
}
