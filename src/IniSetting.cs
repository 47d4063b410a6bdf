using System;
using System.Collections.Generic;
using System.IO;

namespace VeldaNix
{
    /// <summary>
    /// The program's settings, read from setting.ini beside the program: lines of key=value, with
    /// [section] headers and ; comments passed over.
    /// </summary>
    public static class IniSetting
    {
        internal static string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setting.ini");

        public static string id;
        public static string largeAlias;
        public static bool enManual;

        /// <summary>
        /// False when the file or one of its keys is missing.
        /// </summary>
        public static bool ReadConfig()
        {
            if (!File.Exists(path))
                return false;

            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int equal = line.IndexOf('=');
                if (equal > 0 && !line.StartsWith(";"))
                    values[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
            }
            if (!values.ContainsKey("id") || !values.ContainsKey("largeAlias") || !values.ContainsKey("enManual"))
                return false;

            id = values["id"];
            largeAlias = values["largeAlias"];
            enManual = values["enManual"] == "1";
            return true;
        }
    }
}
