/*
 * Reads the settings file into the shared Parms dictionary, building its folder path from the two
 * GlobalStatic paths.
 */
using System.Collections.Generic;
using System.IO;

namespace GlobalParams
{
    public static class ConfigInfo
    {
        public static bool IsSave;
        public static Dictionary<string, string> Parms = new Dictionary<string, string>();

        // Loads key=value lines from settings.ini in the program's own folder under AppData; other lines are passed over.
        public static void InitalParm()
        {
            string dir = Path.Combine(GlobalStatic.AppData, Path.GetFileNameWithoutExtension(GlobalStatic.AppStartFile));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "settings.ini");
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                int i = line.IndexOf('=');
                // Splits at the first '=': ' a = b=c' gives key 'a' and value 'b=c'. A leading '='
                // also skips the line, and a repeated key keeps its last value.
                if (i > 0)
                    Parms[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
    }
}
