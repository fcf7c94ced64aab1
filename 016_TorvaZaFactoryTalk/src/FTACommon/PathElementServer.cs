/*
 * Represents a server entry in the search path, written as host or as port@host. Clean trims
 * whitespace and any leading '@', so "@host" and "host" are stored the same way.
 * ValidateServerName checks the optional port against the allowed range and the host against
 * host-name syntax. GetRawServerName and IsLocalServer take the host part after the '@'.
 * Equivalence is a case-insensitive comparison of the cleaned text.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class PathElementServer : PathElement
    {
        /// <summary>
        /// Ports from 1025 to 64000, inclusive, are accepted. PathList uses the same limits to
        /// recognise port@host entries.
        /// </summary>
        internal const int MinFLEXPort = 1025;
        internal const int MaxFLEXPort = 64000;

        public PathElementServer()
        {
        }

        public PathElementServer(string text, bool selected) 
            : base() 
        {
            // The Text setter runs Clean as well. Cleaning twice gives the same value, because
            // trimming and stripping '@' are repeatable.
            this.Text = this.Clean(text);
            this.Selected = selected;
        }

        public override string GetRawServerName()
        {
            // Only a valid name is split. "27000@srv" gives "srv", "srv" gives "srv", and an
            // invalid name gives "".
            if (text != null && PathElementServer.ValidateServerName(text) == ValidationError.None)
            {
                string[] splits = text.Split('@');
                if (splits.Length > 1)
                {
                    return splits[1];
                }
                else
                {
                    return splits[0];
                }
            }
            return "";
        }

        public override bool IsLocalServer()
        {
            // In the port@host form only the host is compared.
            string host = text.Trim();
            host = host.Substring(host.LastIndexOf('@') + 1).Trim();
            if (host.Equals(IPAddress.Loopback.ToString())) // 127.0.0.1
            {
                return true;
            }
            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (host.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // As a last resort, the host is compared with every address that DNS returns for this
            // machine's own name.
            IPAddress[] localIps = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            foreach (IPAddress ip in localIps)
            {
                if (host.Equals(ip.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public static ValidationError ValidateServerName(string serverName)
        {
            if (serverName == null)
            {
                return ValidationError.Null;
            }
            serverName = serverName.Trim();
            if (serverName.Length < 1)
            {
                return ValidationError.OverallPathTooShort;
            }
            if (serverName[0] == '@')
            {
                serverName = serverName.Substring(1);
            }
            if (serverName.Length < 1)
            {
                return ValidationError.OverallPathTooShort;
            }
            string[] portSplits = serverName.Split('@');
            // After the optional leading '@', a second '@' is illegal.
            if (portSplits.Length > 2)
            {
                return ValidationError.IllegalCharacters;
            }
            if (portSplits.Length == 2)
            {
                int port;
                try
                {
                    // int.Parse accepts a sign, so "-5@h" parses and then fails the range check.
                    // Text such as "abc@h" throws and is reported as IllegalPortNumber.
                    port = int.Parse(portSplits[0]);
                }
                catch
                {
                    return ValidationError.IllegalPortNumber;
                }
                if (port < MinFLEXPort || port > MaxFLEXPort)
                {
                    return ValidationError.IllegalPortNumber;
                }
                serverName = portSplits[1];
            }
            if (serverName.Length < 1)
            {
                return ValidationError.OverallPathTooShort;
            }
            if (serverName.Length > 255)
            {
                return ValidationError.OverallPathTooLong;
            }
            // Lower-casing means the allowed set needs only lower-case letters. The set also
            // allows digits, underscore, hyphen and dot.
            serverName = serverName.ToLower();
            List<char> legalCharacters = new List<char>(
                "abcdefghijklmnopqrstuvwxyz0123456789_-.".ToCharArray());
            foreach (char c in serverName)
            {
                if (!legalCharacters.Exists(c.Equals))
                {
                    return ValidationError.IllegalCharacters;
                }
            }
            // A host may not start or end with a hyphen or a dot.
            if (serverName[0] == '-' || serverName[serverName.Length - 1] == '-')
            {
                return ValidationError.IllegalCharacters;
            }
            if (serverName[0] == '.' || serverName[serverName.Length - 1] == '.')
            {
                return ValidationError.IllegalCharacters;
            }
            string[] pathElements = serverName.Split('.');
            foreach (string pathElement in pathElements)
            {
                // Each dot-separated label must be 1 to 63 characters long, so "a..b" gives
                // PathElementTooShort.
                if (pathElement.Length < 1)
                {
                    return ValidationError.PathElementTooShort;
                }
                if (pathElement.Length > 63)
                {
                    return ValidationError.PathElementTooLong;
                }
            }
            return ValidationError.None;
        }

        public override ValidationError Validate(string serverName)
        {
            return PathElementServer.ValidateServerName(serverName);
        }

        public override PathElement Clone()
        {
            // The field is copied directly, so Clean does not run again.
            return new PathElementServer() { text = this.text, Selected = this.Selected };
        }

        public override string Clean(string path)
        {
            // A null value is stored as an empty string.
            if (path == null)
            {
                return string.Empty;
            }
            return path.Trim().TrimStart(new char[] { '@' });
        }

        public override bool EquivalentDestination(String otherPath)
        {
            // Only the other side needs cleaning, because Text is already clean. "@SRV" matches
            // "srv", but "27000@srv" does not match "srv".
            return (String.Compare(this.Text, this.Clean(otherPath), true) == 0);
        }

        public override bool EquivalentDestination(PathElement otherElement)
        {
            PathElementServer otherServer = otherElement as PathElementServer;
            if (otherServer == null)
            {
                return false;
            }
            return EquivalentDestination(otherServer.Text);
        }
    }

}
