/*
 * Stores named text files in a fixed folder under the user's roaming application data. The folder
 * and an empty file are created on first access, so Load never meets a missing file.
 */
using System;
using System.IO;

namespace DesktopModule.Utils
{
    internal class Data
    {
        internal static void Save(string dataFile, string content)
        {
            // Save replaces the whole file content instead of appending.
            File.WriteAllText(GetDataPath(dataFile), content);
        }

        internal static string Load(string dataFile)
        {
            return File.ReadAllText(GetDataPath(dataFile));
        }

        private static string GetDataPath(string dataFile)
        {
            string dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\halkitec\Data\";
            string dataPath = dataFolder + dataFile;
            if (!Directory.Exists(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
            }

            if (!File.Exists(dataPath))
            {
                File.WriteAllText(dataPath, string.Empty);
            }
            return dataPath;
        }
    }
}
