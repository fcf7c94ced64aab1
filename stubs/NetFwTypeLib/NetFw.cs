// Stand-in for the Windows Firewall COM interop (namespace NetFwPublicTypeLib: the firewall manager,
// its profiles, globally open ports, authorized programs, services and ICMP settings). The Windows
// Firewall is not rebuilt: this one holds a domain and a standard profile, the standard one
// current, and keeps them in an XML file (NETFW_STANDIN_FILE, else FirewallStandIn/firewall.xml
// under the common application data folder), written after every change. As with the COM server, a
// port or program that is not there makes Item throw FileNotFoundException. Only the members the
// firewall utility calls are here; the storage format is this stand-in's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NetFwPublicTypeLib
{
    public enum NET_FW_PROFILE_TYPE_ { NET_FW_PROFILE_DOMAIN = 0, NET_FW_PROFILE_STANDARD = 1, NET_FW_PROFILE_CURRENT = 2, NET_FW_PROFILE_TYPE_MAX = 3 }

    [Flags]
    public enum NET_FW_PROFILE_TYPE2_ { NET_FW_PROFILE2_DOMAIN = 1, NET_FW_PROFILE2_PRIVATE = 2, NET_FW_PROFILE2_PUBLIC = 4, NET_FW_PROFILE2_ALL = 0x7fffffff }

    public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6, NET_FW_IP_PROTOCOL_UDP = 17, NET_FW_IP_PROTOCOL_ANY = 256 }

    public enum NET_FW_SCOPE_ { NET_FW_SCOPE_ALL = 0, NET_FW_SCOPE_LOCAL_SUBNET = 1, NET_FW_SCOPE_CUSTOM = 2 }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        bool Enabled { get; set; }
    }

    public interface NetFwOpenPort : INetFwOpenPort { }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        bool Enabled { get; set; }
    }

    public interface NetFwAuthorizedApplication : INetFwAuthorizedApplication { }

    public interface INetFwOpenPorts : IEnumerable
    {
        int Count { get; }
        void Add(INetFwOpenPort port);
        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
        INetFwOpenPort Item(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    public interface INetFwAuthorizedApplications : IEnumerable
    {
        int Count { get; }
        void Add(INetFwAuthorizedApplication app);
        void Remove(string imageFileName);
        INetFwAuthorizedApplication Item(string imageFileName);
    }

    public interface INetFwService
    {
        string Name { get; }
        INetFwOpenPorts GloballyOpenPorts { get; }
    }

    public interface INetFwServices : IEnumerable
    {
        int Count { get; }
    }

    public interface INetFwIcmpSettings
    {
        bool AllowInboundEchoRequest { get; set; }
        bool AllowInboundMaskRequest { get; set; }
        bool AllowInboundRouterRequest { get; set; }
        bool AllowInboundTimestampRequest { get; set; }
        bool AllowOutboundDestinationUnreachable { get; set; }
        bool AllowOutboundPacketTooBig { get; set; }
        bool AllowOutboundParameterProblem { get; set; }
        bool AllowOutboundSourceQuench { get; set; }
        bool AllowOutboundTimeExceeded { get; set; }
        bool AllowRedirect { get; set; }
    }

    public interface INetFwProfile
    {
        NET_FW_PROFILE_TYPE_ Type { get; }
        bool FirewallEnabled { get; set; }
        bool ExceptionsNotAllowed { get; set; }
        INetFwIcmpSettings IcmpSettings { get; }
        INetFwOpenPorts GloballyOpenPorts { get; }
        INetFwServices Services { get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
        INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
        NET_FW_PROFILE_TYPE_ CurrentProfileType { get; }
    }

    public interface INetFwPolicy2
    {
        int CurrentProfileTypes { get; }
        void set_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileTypes, bool enabled);
    }

    public class NetFwOpenPortClass : NetFwOpenPort
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        public NET_FW_SCOPE_ Scope { get; set; }
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; FirewallStore.Save(); }
        }
        private bool enabled;
    }

    public class NetFwAuthorizedApplicationClass : NetFwAuthorizedApplication
    {
        public string Name { get; set; }
        public string ProcessImageFileName { get; set; }
        public NET_FW_SCOPE_ Scope { get; set; }
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; FirewallStore.Save(); }
        }
        private bool enabled;
    }

    public class NetFwMgrClass : INetFwMgr, INetFwPolicy
    {
        public NetFwMgrClass()
        {
            FirewallStore.Load();
        }

        public INetFwPolicy LocalPolicy { get { return this; } }

        public NET_FW_PROFILE_TYPE_ CurrentProfileType { get { return NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD; } }

        public INetFwProfile CurrentProfile { get { return this.GetProfileByType(this.CurrentProfileType); } }

        public INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType)
        {
            if (profileType == NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT)
            {
                profileType = this.CurrentProfileType;
            }
            return FirewallStore.Profiles[profileType];
        }
    }

    public class NetFwPolicy2Class : INetFwPolicy2
    {
        public NetFwPolicy2Class()
        {
            FirewallStore.Load();
        }

        public int CurrentProfileTypes { get { return (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE; } }

        public void set_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileTypes, bool enabled)
        {
            if ((profileTypes & NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN) != 0)
                FirewallStore.Profiles[NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN].FirewallEnabled = enabled;
            if ((profileTypes & NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE) != 0)
                FirewallStore.Profiles[NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD].FirewallEnabled = enabled;
        }
    }

    internal class OpenPorts : INetFwOpenPorts
    {
        internal readonly List<INetFwOpenPort> Ports = new List<INetFwOpenPort>();

        public int Count { get { return this.Ports.Count; } }

        public void Add(INetFwOpenPort port)
        {
            this.Ports.RemoveAll(p => p.Port == port.Port && p.Protocol == port.Protocol);
            this.Ports.Add(port);
            FirewallStore.Save();
        }

        public void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
        {
            this.Ports.RemoveAll(p => p.Port == portNumber && p.Protocol == ipProtocol);
            FirewallStore.Save();
        }

        public INetFwOpenPort Item(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
        {
            INetFwOpenPort port = this.Ports.FirstOrDefault(p => p.Port == portNumber && p.Protocol == ipProtocol);
            if (port == null)
                throw new FileNotFoundException(string.Format("Port {0} {1} is not open.", portNumber, ipProtocol));
            return port;
        }

        public IEnumerator GetEnumerator() { return this.Ports.ToList().GetEnumerator(); }
    }

    internal class AuthorizedApplications : INetFwAuthorizedApplications
    {
        internal readonly List<INetFwAuthorizedApplication> Apps = new List<INetFwAuthorizedApplication>();

        public int Count { get { return this.Apps.Count; } }

        public void Add(INetFwAuthorizedApplication app)
        {
            this.Apps.RemoveAll(a => string.Equals(a.ProcessImageFileName, app.ProcessImageFileName, StringComparison.OrdinalIgnoreCase));
            this.Apps.Add(app);
            FirewallStore.Save();
        }

        public void Remove(string imageFileName)
        {
            if (this.Apps.RemoveAll(a => string.Equals(a.ProcessImageFileName, imageFileName, StringComparison.OrdinalIgnoreCase)) == 0)
                throw new FileNotFoundException(imageFileName + " is not an authorized program.");
            FirewallStore.Save();
        }

        public INetFwAuthorizedApplication Item(string imageFileName)
        {
            INetFwAuthorizedApplication app = this.Apps.FirstOrDefault(a => string.Equals(a.ProcessImageFileName, imageFileName, StringComparison.OrdinalIgnoreCase));
            if (app == null)
                throw new FileNotFoundException(imageFileName + " is not an authorized program.");
            return app;
        }

        public IEnumerator GetEnumerator() { return this.Apps.ToList().GetEnumerator(); }
    }

    internal class Services : INetFwServices
    {
        public int Count { get { return 0; } }
        public IEnumerator GetEnumerator() { return new INetFwService[0].GetEnumerator(); }
    }

    internal class IcmpSettings : INetFwIcmpSettings
    {
        internal readonly Dictionary<string, bool> Values = new Dictionary<string, bool>();

        private bool Get(string name) { bool value; return this.Values.TryGetValue(name, out value) && value; }
        private void Set(string name, bool value) { this.Values[name] = value; FirewallStore.Save(); }

        public bool AllowInboundEchoRequest { get { return Get("InboundEchoRequest"); } set { Set("InboundEchoRequest", value); } }
        public bool AllowInboundMaskRequest { get { return Get("InboundMaskRequest"); } set { Set("InboundMaskRequest", value); } }
        public bool AllowInboundRouterRequest { get { return Get("InboundRouterRequest"); } set { Set("InboundRouterRequest", value); } }
        public bool AllowInboundTimestampRequest { get { return Get("InboundTimestampRequest"); } set { Set("InboundTimestampRequest", value); } }
        public bool AllowOutboundDestinationUnreachable { get { return Get("OutboundDestinationUnreachable"); } set { Set("OutboundDestinationUnreachable", value); } }
        public bool AllowOutboundPacketTooBig { get { return Get("OutboundPacketTooBig"); } set { Set("OutboundPacketTooBig", value); } }
        public bool AllowOutboundParameterProblem { get { return Get("OutboundParameterProblem"); } set { Set("OutboundParameterProblem", value); } }
        public bool AllowOutboundSourceQuench { get { return Get("OutboundSourceQuench"); } set { Set("OutboundSourceQuench", value); } }
        public bool AllowOutboundTimeExceeded { get { return Get("OutboundTimeExceeded"); } set { Set("OutboundTimeExceeded", value); } }
        public bool AllowRedirect { get { return Get("Redirect"); } set { Set("Redirect", value); } }
    }

    internal class Profile : INetFwProfile
    {
        private bool firewallEnabled = true;
        private bool exceptionsNotAllowed;

        public Profile(NET_FW_PROFILE_TYPE_ type) { this.Type = type; }

        public NET_FW_PROFILE_TYPE_ Type { get; private set; }
        public bool FirewallEnabled { get { return this.firewallEnabled; } set { this.firewallEnabled = value; FirewallStore.Save(); } }
        public bool ExceptionsNotAllowed { get { return this.exceptionsNotAllowed; } set { this.exceptionsNotAllowed = value; FirewallStore.Save(); } }
        public INetFwIcmpSettings IcmpSettings { get { return this.Icmp; } }
        public INetFwOpenPorts GloballyOpenPorts { get { return this.Ports; } }
        public INetFwServices Services { get { return new Services(); } }
        public INetFwAuthorizedApplications AuthorizedApplications { get { return this.Apps; } }

        internal readonly OpenPorts Ports = new OpenPorts();
        internal readonly AuthorizedApplications Apps = new AuthorizedApplications();
        internal readonly IcmpSettings Icmp = new IcmpSettings();
    }

    /// <summary>
    /// The firewall's settings, shared by every object of this stand-in in the process.
    /// </summary>
    public static class FirewallStore
    {
        private static readonly object sync = new object();
        private static bool loading;
        internal static Dictionary<NET_FW_PROFILE_TYPE_, Profile> Profiles;

        public static string FileName
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("NETFW_STANDIN_FILE");
                return string.IsNullOrEmpty(file)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FirewallStandIn", "firewall.xml")
                    : file;
            }
        }

        internal static void Load()
        {
            lock (sync)
            {
                if (Profiles != null)
                    return;
                loading = true;
                try
                {
                    Profiles = new Dictionary<NET_FW_PROFILE_TYPE_, Profile>
                    {
                        { NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN, new Profile(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN) },
                        { NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD, new Profile(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD) },
                    };
                    if (!File.Exists(FileName))
                        return;
                    foreach (XElement p in XDocument.Load(FileName).Root.Elements("Profile"))
                    {
                        Profile profile = Profiles[(NET_FW_PROFILE_TYPE_)Enum.Parse(typeof(NET_FW_PROFILE_TYPE_), (string)p.Attribute("type"))];
                        profile.FirewallEnabled = (bool)p.Attribute("enabled");
                        profile.ExceptionsNotAllowed = (bool)p.Attribute("exceptionsNotAllowed");
                        foreach (XElement e in p.Elements("Port"))
                            profile.Ports.Ports.Add(new NetFwOpenPortClass { Name = (string)e.Attribute("name"), Port = (int)e.Attribute("port"), Protocol = (NET_FW_IP_PROTOCOL_)Enum.Parse(typeof(NET_FW_IP_PROTOCOL_), (string)e.Attribute("protocol")), Scope = (NET_FW_SCOPE_)Enum.Parse(typeof(NET_FW_SCOPE_), (string)e.Attribute("scope")), Enabled = (bool)e.Attribute("enabled") });
                        foreach (XElement e in p.Elements("Program"))
                            profile.Apps.Apps.Add(new NetFwAuthorizedApplicationClass { Name = (string)e.Attribute("name"), ProcessImageFileName = (string)e.Attribute("path"), Scope = (NET_FW_SCOPE_)Enum.Parse(typeof(NET_FW_SCOPE_), (string)e.Attribute("scope")), Enabled = (bool)e.Attribute("enabled") });
                        foreach (XElement e in p.Elements("Icmp"))
                            profile.Icmp.Values[(string)e.Attribute("name")] = (bool)e.Attribute("allowed");
                    }
                }
                finally
                {
                    loading = false;
                }
            }
        }

        internal static void Save()
        {
            lock (sync)
            {
                if (loading || Profiles == null)
                    return;
                var root = new XElement("Firewall");
                foreach (Profile profile in Profiles.Values)
                {
                    root.Add(new XElement("Profile", new XAttribute("type", profile.Type), new XAttribute("enabled", profile.FirewallEnabled), new XAttribute("exceptionsNotAllowed", profile.ExceptionsNotAllowed),
                        profile.Ports.Ports.Select(p => new XElement("Port", new XAttribute("name", p.Name ?? string.Empty), new XAttribute("port", p.Port), new XAttribute("protocol", p.Protocol), new XAttribute("scope", p.Scope), new XAttribute("enabled", p.Enabled))),
                        profile.Apps.Apps.Select(a => new XElement("Program", new XAttribute("name", a.Name ?? string.Empty), new XAttribute("path", a.ProcessImageFileName ?? string.Empty), new XAttribute("scope", a.Scope), new XAttribute("enabled", a.Enabled))),
                        profile.Icmp.Values.Select(i => new XElement("Icmp", new XAttribute("name", i.Key), new XAttribute("allowed", i.Value)))));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                new XDocument(root).Save(FileName);
            }
        }
    }
}
