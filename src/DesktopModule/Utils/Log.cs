/*
 * Appends timestamped INFO lines to one text file in a fixed folder on the C: drive, creating the
 * folder and the file as needed. Clear deletes the file, and the next Print recreates it.
 */
using System;
using System.IO;

namespace DesktopModule.Utils
{
    internal class Log
    {
        internal static void Print(string log)
        {
            StreamWriter writer = File.AppendText(GetFileName());
            // Time and date are written in the current culture's long-time and short-date formats.
            writer.WriteLine("I, [" + DateTime.Now.ToLongTimeString() + " : " + DateTime.Now.ToShortDateString() + "] INFO -- : " + log);
            writer.Close();
        }

        internal static void Clear()
        {
            File.Delete(GetFileName());
        }

        private static string GetFolder()
        {
            string folder = @"C:\log\norrora\";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        private static string GetFileName()
        {
            string logFile = GetFolder() + "log.norrora.desktop.module.txt";
            if (!File.Exists(logFile))
            {
                File.WriteAllText(logFile, string.Empty);
            }
            return logFile;
        }
    }
}
