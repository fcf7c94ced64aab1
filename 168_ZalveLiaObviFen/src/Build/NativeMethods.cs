/*
 * Wraps the Windows kernel32 INI profile calls so build code can write and read single keys in a
 * settings file.
 */
namespace ZalveLia.ObviFen.Build
{
    using System.Runtime.InteropServices;
    using System.Text;

    public static class NativeMethods
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static void IniWriteValue(string file, string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, file);
        }

        public static string IniReadValue(string file, string Section, string Key)
        {
            // Reads into a 255-character buffer; a missing key yields the empty default, and
            // longer values come back cut to fit.
            StringBuilder temp = new StringBuilder(0xff);
            GetPrivateProfileString(Section, Key, "", temp, 0xff, file);
            return temp.ToString();
        }
    }
}
