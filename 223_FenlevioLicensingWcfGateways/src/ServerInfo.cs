/*
 * Holds a version string, an XmlKey string and a timestamp, with no serialization logic.
 */
using System;

namespace Fenlevio.LicensingWcf.Gateways
{
    public class ServerInfo
    {
        public string Version { get; set; }
        public string XmlKey { get; set; }
        public DateTime DateTime { get; set; }
    }
}
