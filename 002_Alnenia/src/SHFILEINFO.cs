using System;
using System.Runtime.InteropServices;

namespace Alnenia
{
    /// <summary>
    /// The Win32 SHFILEINFO layout that SHGetFileInfo fills. The DllImport has no CharSet, so the
    /// ANSI entry point is called and the strings are ANSI.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
