// Stand-in for the ControlFlash tool's firmware kit script: a kit file of "Key = Value" lines
// naming the devices it fits (IdentityN = vendor, type, code) and the revision it brings
// (NewRevision, "major.minor"), with its dialog revision, catalog revision and description.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CONTROLFLASHLib;

namespace ControlFlashStandIn
{
    public class NvsScript : INVSScript5
    {
        private readonly Dictionary<string, string> values_ = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public NvsScript(string file)
        {
            ScriptFilePathName = file;
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    values_[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            string[] revision = NewRevision.Split('.');
            Major = byte.Parse(revision[0], CultureInfo.InvariantCulture);
            Minor = revision.Length > 1 ? byte.Parse(revision[1], CultureInfo.InvariantCulture) : (byte)0;
        }

        internal byte Major { get; private set; }
        internal byte Minor { get; private set; }

        public string ScriptFilePathName { get; private set; }
        public string ScriptFilePath { get { return Path.GetDirectoryName(ScriptFilePathName); } }
        public string ScriptFileName { get { return Path.GetFileName(ScriptFilePathName); } }
        public string Description { get { return Value("Description"); } }
        public string NewRevision { get { return Value("NewRevision"); } }
        public string DialogNewRevision { get { return values_.ContainsKey("DialogNewRevision") ? Value("DialogNewRevision") : NewRevision; } }
        public string CatalogRevision { get { return Value("CatalogRevision"); } }

        /// <summary>
        /// True when one of the kit's identities is the device's vendor, type and code.
        /// </summary>
        internal bool Fits(short vendor, short type, short code)
        {
            return values_.Where(v => v.Key.StartsWith("Identity", StringComparison.OrdinalIgnoreCase) && !v.Key.StartsWith("IdentityMask", StringComparison.OrdinalIgnoreCase))
                .Select(v => v.Value.Split(',').Take(3).Select(ParseNumber).ToArray())
                .Any(id => id.Length == 3 && id[0] == (ushort)vendor && id[1] == (ushort)type && id[2] == (ushort)code);
        }

        private string Value(string key)
        {
            string value;
            return values_.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static int ParseNumber(string text)
        {
            text = text.Trim();
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public DeviceValidateConstants Validate(object IElectronicKey) { throw new NotSupportedException(); }
        public string DriverShortName { get { throw new NotSupportedException(); } }
        public int ConnectionType { get { throw new NotSupportedException(); } }
        public object Identities { get { throw new NotSupportedException(); } }
        public object Updates { get { throw new NotSupportedException(); } }
        public int TotalDataFileSize { get { throw new NotSupportedException(); } }
        public int DisableSubminor { get { throw new NotSupportedException(); } }
        public int ShowRelativeDevices { get { throw new NotSupportedException(); } }
        public object RelativeDevices { get { throw new NotSupportedException(); } }
        public string AboutInfo { get { throw new NotSupportedException(); } }
    }
}
