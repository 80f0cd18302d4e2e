/*
 * Points the native library search at a per-architecture, per-folder directory under the app base,
 * and turns native ANSI string pointers into managed strings.
 */
using System;
using System.Runtime.InteropServices;

namespace DesktopModule.Utils
{
    class DLL
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);

        public static bool SetPathDLL(string folder)
        {
            // In a 64-bit process with folder "Foo", this gives the base directory plus
            // "DLL/x64/Foo".
            return SetDllDirectory(AppDomain.CurrentDomain.BaseDirectory + "DLL/" + Environment.ProjectArchitecture() + "/" + folder);
        }

        public static string Response(IntPtr ptr)
        {
            return Marshal.PtrToStringAnsi(ptr);
        }
    }

}
