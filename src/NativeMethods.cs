using System;
using System.Runtime.InteropServices;

namespace AudioClipper
{
    /// <summary>
    /// Win32 calls. Elsewhere App.config maps kernel32.dll to the stand-in built from stubs/kernel32.c.
    /// </summary>
    static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern IntPtr LoadLibrary(string lpFileName);
    }
}
