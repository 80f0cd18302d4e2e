/*
 * Reads and writes string values under the current user's registry hive. ExecuteRegistry registers
 * this program as a browser native messaging host by pointing the host's key at the manifest JSON
 * beside the executable.
 */
using Microsoft.Win32;
using System;

namespace DesktopModule.Utils
{
    class Registry
    {
        public static string GetRegistry(string name, string path)
        {
            RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);
            if (registryKey != null)
            {
                // The "as string" cast returns null both for a missing value and for a value of a
                // non-string kind.
                string result = registryKey.GetValue(name) as string;
                registryKey.Close();
                return result;
            }
            else
                return null;
        }
        public static void SetRegistry(string name, string value, string path)
        {
            // CreateSubKey opens the key if it exists and creates any missing part of the path
            // otherwise.
            RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
            registryKey?.SetValue(name, value, RegistryValueKind.String);
            registryKey?.Close();
        }

        public static void ExecuteRegistry()
        {
            // This SubKey is for Google Chrome
            string subkey = @"Software\Google\Chrome\NativeMessagingHosts\" + "com.norrora.desktop.module";
            // An empty name writes the key's default value, which is where the browser reads the
            // manifest path.
            Registry.SetRegistry(value: AppDomain.CurrentDomain.BaseDirectory + "com.norrora.desktop.module.json", name: string.Empty, path: subkey);
        }
    }
}
