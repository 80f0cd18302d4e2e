/*
 * Reports the bitness of the running process, from pointer size, and of the operating system. DLL
 * uses the process answer to choose a library folder, because a 32-bit process on 64-bit Windows
 * can only load x86 libraries.
 */
using System;

namespace DesktopModule.Utils
{
    class Environment
    {
        public static string ProjectArchitecture()
        {
            if (ProjectIs64Bit())
                return "x64";
            else 
                return "x86";
        }

        public static bool ProjectIs64Bit()
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 bytes in a 32-bit one.
            return IntPtr.Size == 8;
        }

        public static bool ProjectIs32Bit()
        {
            return IntPtr.Size == 4;
        }

        public static string OperationalSystemArchitecture()
        {
            if (System.Environment.Is64BitOperatingSystem)
                return "x64";
            else 
                return "x86";
        }

        public static bool OperationalSystemArchitectureIs64Bit()
        {
            return System.Environment.Is64BitOperatingSystem;
        }

        public static bool OperationalSystemArchitectureIs32Bit()
        {
            return !System.Environment.Is64BitOperatingSystem;
        }
        
    }
}
