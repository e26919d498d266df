/*
 * Holds an INI file as an ordered list of sections, each an ordered list of key/value pairs, so
 * saving writes them back in the order they were read or added. The constructor fills the list
 * once from the file. GetSetting and GetSettings read it, and AddSetting changes only the copy in
 * memory until SaveSettings writes it out. Sections and keys are found through GetSection, and
 * values are kept as written after trimming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.ViewModel
{
    /// <summary>
    /// Reads an INI file into memory by section and key; AddSetting changes the copy in memory and
    /// SaveSettings writes it back. Names of sections and keys are matched without regard to case.
    /// </summary>
    public class IniParser
    {
        private readonly string iniFilePath;
        /// <summary>
        /// A list rather than a dictionary keeps file order, and headers that repeat a name in any
        /// case land in one section.
        /// </summary>
        private readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

        public IniParser(string iniPath)
        {
            iniFilePath = iniPath;
            if (!File.Exists(iniPath))
                return;
            // Stays null until the first header, so key lines above any section are dropped.
            List<KeyValuePair<string, string>> current = null;
            foreach (string rawLine in File.ReadAllLines(iniPath))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = GetSection(line.Substring(1, line.Length - 2).Trim(), true);
                else if (current != null && line.Contains("="))
                {
                    // Splits at the first '=' only, so "Path=a=b" gives key "Path" and value
                    // "a=b". A key repeated within a section is kept twice, and GetSetting returns
                    // the first.
                    int index = line.IndexOf('=');
                    current.Add(new KeyValuePair<string, string>(line.Substring(0, index).Trim(), line.Substring(index + 1).Trim()));
                }
            }
        }

        private List<KeyValuePair<string, string>> GetSection(string sectionName, bool create)
        {
            // When no name matches, FirstOrDefault on the struct pair gives a default pair whose
            // Value is null, and the test below relies on that.
            var section = sections.FirstOrDefault(x => string.Equals(x.Key, sectionName, StringComparison.OrdinalIgnoreCase));
            if (section.Value == null && create)
            {
                section = new KeyValuePair<string, List<KeyValuePair<string, string>>>(sectionName, new List<KeyValuePair<string, string>>());
                sections.Add(section);
            }
            return section.Value;
        }

        /// <summary>
        /// The value of the key, or null when the section or the key is missing.
        /// </summary>
        public string GetSetting(string sectionName, string settingName)
        {
            var section = GetSection(sectionName, false);
            if (section == null)
                return null;
            return section.FirstOrDefault(x => string.Equals(x.Key, settingName, StringComparison.OrdinalIgnoreCase)).Value;
        }

        /// <summary>
        /// The keys and values of a section, in file order; empty when the section is missing.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSettings(string sectionName)
        {
            // Returns the list held in memory when the section exists, so changes made to it are
            // saved too.
            return GetSection(sectionName, false) ?? new List<KeyValuePair<string, string>>();
        }

        public void AddSetting(string sectionName, string settingName, string settingValue)
        {
            var section = GetSection(sectionName, true);
            // Removing every entry with the same name first leaves one entry, now at the end of
            // the section.
            section.RemoveAll(x => string.Equals(x.Key, settingName, StringComparison.OrdinalIgnoreCase));
            section.Add(new KeyValuePair<string, string>(settingName, settingValue));
        }

        public void SaveSettings()
        {
            SaveSettings(iniFilePath);
        }

        public void SaveSettings(string newFilePath)
        {
            // Only sections and pairs are written, so the blank and ';' lines the constructor
            // skipped are not kept. Each section is followed by an empty line.
            var lines = new List<string>();
            foreach (var section in sections)
            {
                lines.Add("[" + section.Key + "]");
                lines.AddRange(section.Value.Select(x => x.Key + "=" + x.Value));
                lines.Add(string.Empty);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(newFilePath));
            // Creates the folder if it is missing, so a new path can be saved to.
            Directory.CreateDirectory(folder);
            File.WriteAllLines(newFilePath, lines);
        }
    }
}
