using System;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Represents a remote location on a remote server, such as @172.16.91.9
    /// </summary>
    public partial class PathElementServer : PathElement
    {
        /// <summary>
        /// Accepted range for the port in the "port@host" form, both ends included.
        /// </summary>
        internal const int MinFLEXPort = 1025;
        internal const int MaxFLEXPort = 64000;

        public PathElementServer() { }

        public PathElementServer(string text, bool selected) : base(text, selected)
        {
        }

        /// <summary>
        /// "27000@host" gives "host", and a plain "host" is returned as it is.
        /// </summary>
        public override string GetRawServerName()
        {
            if ((text == null) || (ValidationError.None != ValidateServerName(text)))
                return "";

            string[] tokens = text.Split('@');

            int len = tokens.Length;

            if (len > 1)
                return tokens[1];
            else
                return tokens[0];
        }

        /// <summary>
        ///  This method checks whether the IP address or name refers to the machine itself. 
        /// Localhost, 127.0.0.1, hostname and the IP address can all meen locally in different situations.
        /// </summary>
        /// <returns>True - if localhost, 127.0.0.1, hostname or IP address of the current machine is detected in the Text</returns>
        public override bool IsLocalServer()
        {
            // Checks in turn for loopback, "localhost", this machine's name, and then this
            // machine's addresses. The DNS calls can block or throw.
            string host = text.Trim();
            host = host.Substring(host.LastIndexOf('@') + 1).Trim();
            if (host.Equals("127.0.0.1"))
            {
                return (true);
            }
            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            {
                return (true);
            }
            if (host.Equals(System.Net.Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
            {
                return (true);
            }
            // check whether any local IP address can be accepted as local path
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            System.Net.IPAddress[] ipAddr = ipEntry.AddressList;

            foreach (System.Net.IPAddress ip in ipAddr)
            {
                if (host.Equals(ip.ToString()))
                {
                    return (true);
                }
            }
            return (false);
        }

        public override PathElement.ValidationError Validate(string serverName)
        {
            return ValidateServerName(serverName);
        }

        public override PathElement Clone()
        {
            return new PathElementServer { text = text, Selected = Selected };
        }

        public override string Clean(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }
            return path.Trim().TrimStart('@');
        }

        public override bool EquivalentDestination(string otherPath)
        {
            return 0 == string.Compare(Text, Clean(otherPath), true);
        }

        public override bool EquivalentDestination(PathElement otherElement)
        {
            var otherPathElementServer = otherElement as PathElementServer;
            if (null == otherPathElementServer)
            {
                return false;
            }

            return EquivalentDestination(otherPathElementServer.Text);
        }
    }
}
