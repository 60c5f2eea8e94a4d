using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace Alnenia
{
    public static class FileIconLoader
    {
        #region P/Invoke bindings

        [DllImport("shell32.dll")]
        static extern IntPtr SHGetFileInfo( string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags );

        [DllImport("user32.dll")]
        static extern bool DestroyIcon( IntPtr hIcon );

        const uint SHGFI_ICON = 0x100;
        const uint SHGFI_LARGEICON = 0x0;     // 'Large icon
        const uint SHGFI_SMALLICON = 0x1;     // 'Small icon
        const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        #endregion P/Invoke bindings

        public static Icon GetFileIcon( string fileName, bool largeIcon )
        {
            // Only the extension is passed on, so the file does not have to exist and any file of
            // one type gets the same icon.
            string ext = Path.GetExtension( fileName );         // avoid actually looking at the type in the filesystem...
            // SHGFI_USEFILEATTRIBUTES makes the shell go by the name and FILE_ATTRIBUTE_NORMAL
            // alone, without reading the disk.
            fileName = "*" + ext;

            SHFILEINFO shinfo = new SHFILEINFO();
            // The return value is never checked; failure shows up as a zero hIcon in shinfo.
            IntPtr hSuccess;
            if ( largeIcon )
                hSuccess = SHGetFileInfo( fileName, FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint) Marshal.SizeOf( shinfo ), SHGFI_ICON | SHGFI_LARGEICON | SHGFI_USEFILEATTRIBUTES );
            else
                hSuccess = SHGetFileInfo( fileName, FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint) Marshal.SizeOf( shinfo ), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES );
            
            // On failure FromHandle throws and the caller gets null instead of an exception. The
            // Icon from FromHandle does not own the shell's handle, so a copy is returned and the
            // handle destroyed.
            try
            {
                Icon ikona = (Icon) Icon.FromHandle( shinfo.hIcon ).Clone();
                DestroyIcon( shinfo.hIcon );
                return ikona;
            }
            catch
            {
                return null;
            }
        }
    }
}
