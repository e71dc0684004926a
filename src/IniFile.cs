/*
 * Reads one value from an INI file by scanning it line by line: a bracketed line sets the current
 * section, and the first key=value line in the wanted section whose key matches gives the trimmed
 * text after its first equals sign. The static client ini path can be reassigned, and the tests
 * point it into temporary folders.
 */
using System;
using System.IO;

namespace G2RuntimeSetup
{
    public class IniFile
    {
        // thin client ini file of the current user
        public static string g2zclientIniFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Valnotia\g2zclient.ini";

        // thin client section and server address key
        public const string g2zClientSection = "Gestionale2 Valnotia Client";
        public const string g2zTcIP = "Thinclient_IP";

        public string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        // value of key in section, "" when not found
        public string IniReadValue(string section, string key)
        {
            string currentSection = "";
            if (!File.Exists(path))
                return "";
            // The file is read again on each call; section and key match ordinal ignoring case, so
            // "thinclient_ip" finds Thinclient_IP.
            foreach (string line in File.ReadAllLines(path))
            {
                string entry = line.Trim();
                // Only the first '=' splits a line, so "Path = a=b" in the wanted section gives
                // "a=b", while lines without '=' outside brackets are skipped.
                if (entry.StartsWith("[") && entry.EndsWith("]"))
                    currentSection = entry.Substring(1, entry.Length - 2).Trim();
                else if (entry.Contains("=") && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(entry.Substring(0, entry.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return entry.Substring(entry.IndexOf('=') + 1).Trim();
            }
            return "";
        }
    }
}
