// Stands in for the Windows kernel32 profile call GetPrivateProfileString, which Mono lacks: reads one
// key of one section of an ini-format file in managed code. A missing file, section or key gives the
// default; the value is cut to the buffer size less the terminator, and its length is returned.
using System;
using System.IO;
using System.Text;

namespace Kernel32StandIn
{
    public static class Kernel32
    {
        public static uint GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returned, uint size, string fileName)
        {
            string value = Read(section, key, fileName) ?? defaultValue ?? string.Empty;
            if (size > 0 && value.Length > size - 1)
            {
                value = value.Substring(0, (int)size - 1);
            }
            returned.Clear();
            returned.Append(value);
            return (uint)value.Length;
        }

        static string Read(string section, string key, string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return null;
        }
    }
}
