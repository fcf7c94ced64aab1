using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
namespace TorvaZa.FactoryTalk.FTACommon
{
    ///
    /// This class encapsulates a FLEXnet "SERVER..." path element.
    /// The SERVER... path element tells the FLEXnet library to check server 
    /// identified by host/port for feature name/version not found in licenses 
    /// in the PATH.
    /// Derived from FLEXnet Lic_Path syntax.
    /// 
    public class PathElementServer : PathElement
    {
        /// <summary>
        /// Ports outside 1025..64000 are rejected both by ValidateServerName and by PathList when
        /// it recognizes port@host segments.
        /// </summary>
        internal const int MinFLEXPort = 1025;
        internal const int MaxFLEXPort = 64000;

        #region public PathElementServer()
        public PathElementServer() : base() { }
        #endregion

        #region public PathElementServer(string text, bool selected)
        ///
        /// A constructor.
        /// 
        /// Server path element text.
        /// Flag whether the path element is selected.
        ///  
        public PathElementServer(string text, bool selected)
            : base(text, selected)
        {
        }
        #endregion

        #region public override string GetRawServerName()
        ///
        /// Returns the server name with the port number removed.
        /// 
        /// The Text string with the port number stripped off.
        /// 
        public override string GetRawServerName()
        {
            // A null or invalid Text yields an empty string, so callers never see a partly parsed
            // name.
            if (text != null && ValidateServerName(text) == ValidationError.None)
            {
                string[] parts = text.Split('@');

                // For "27000@host" this returns "host"; a name without '@' is returned as it
                // stands.
                if (parts.Length > 1)
                    return parts[1];

                return parts[0];
            }

            return "";
        }
        #endregion

        #region public override bool IsLocalServer()
        ///
        /// Returns true if the server Text corresponds to local host.
        /// 
        /// true if the server Text corresponds to local host
        /// 
        public override bool IsLocalServer()
        {
            // In the port@host form only the host is compared, so "27000@localhost" is local.
            string host = text.Trim();
            host = host.Substring(host.LastIndexOf('@') + 1).Trim();
            if (host.Equals("127.0.0.1"))
                return true;

            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                return true;

            if (host.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return true;

            // This performs a DNS lookup on every call, and lookup failures propagate to the
            // caller.
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (host.Equals(ip.ToString()))
                    return true;
            }
            return false;
        }
        #endregion

        #region public static ValidationError ValidateServerName(string serverName)
        ///
        /// Validates a serverName string for content and max length.
        /// A server name may contain all alphabetical chars, numbers, '-', and '.'.
        /// 127.0.0.1 is the loopback address.
        /// 
        /// The path element string
        /// computer name or address
        /// 
        public static ValidationError ValidateServerName(string serverName)
        {
            if (serverName == null) return ValidationError.Null;
            serverName = serverName.Trim();
            // Whitespace alone counts as too short, because the name is trimmed before the length
            // check.
            if (serverName.Length < 1) return ValidationError.OverallPathTooShort;

            // a leading '@' is stripped before the name is checked
            if (serverName[0] == '@')
                serverName = serverName.Substring(1);

            if (serverName.Length < 1) return ValidationError.OverallPathTooShort;

            // More than one '@' is reported as illegal characters rather than as a port error.
            string[] protSplit = serverName.Split('@');
            if (protSplit.Length > 2)
                return ValidationError.IllegalCharacters;

            if (protSplit.Length == 2)
            {
                try
                {
                    // Non-numeric ports and values that overflow an int both land in the catch and
                    // report IllegalPortNumber.
                    int port = int.Parse(protSplit[0]);
                    if (port < MinFLEXPort || port > MaxFLEXPort)
                        return ValidationError.IllegalPortNumber;
                }
                catch
                {
                    return ValidationError.IllegalPortNumber;
                }

                // disregard the port number, it's no longer valid (syntax could be valid for another path element type)
                serverName = protSplit[1];
            }

            if (serverName.Length < 1) return ValidationError.OverallPathTooShort;

            // The 255 limit applies to the host part only, after the port and a leading '@' are
            // removed.
            if (serverName.Length > 255) return ValidationError.OverallPathTooLong;

            // set to lower case.  DNS is case insensitive 
            serverName = serverName.ToLower();   //TFS 22068 changed to lower case for DNS specification

            // Make sure all charators are valid
            List<char> chars = new List<char>("abcdefghijklmnopqrstuvwxyz0123456789_-.".ToCharArray());
            // Lower-casing first lets one lower-case allowed list cover both cases; '_' is
            // accepted here even though the '-' and '.' rules are checked below.
            foreach (char c in serverName)
                if (!chars.Exists(ch => ch.Equals(c)))
                    return ValidationError.IllegalCharacters;

            // '-' may not be in the first or last character per DNS spec
            if (serverName[0] == '-' || serverName[serverName.Length - 1] == '-')
                return ValidationError.IllegalCharacters;

            // '.' may not be in the first or last character per DNS spec
            if (serverName[0] == '.' || serverName[serverName.Length - 1] == '.')
                return ValidationError.IllegalCharacters;

            // Make sure all path elements are it range (there may be '.' separators)
            string[] parts = serverName.Split('.');
            foreach (string subpart in parts)
            {   // max 63 per DNS spec
                // Empty labels such as "a..b" fail here, since leading and trailing dots were
                // rejected above.
                if (subpart.Length < 1) return ValidationError.PathElementTooShort;
                if (subpart.Length > 63) return ValidationError.PathElementTooLong;
            }

            return ValidationError.None;    // Passed all tests
        }
        #endregion

        #region public override ValidationError Validate(string serverName)
        ///
        /// Makes sure a server name meets FLEXnet restrictions.
        /// 
        /// The name string.
        /// Returns an error code if anything fails.
        /// 
        public override ValidationError Validate(string serverName)
        {
            return ValidateServerName(serverName);
        }
        #endregion

        #region public override PathElement Clone()
        ///
        /// Clones the element.
        /// 
        /// A clone of the element.
        /// 
        public override PathElement Clone()
        {
            // Text is assigned to the field directly, which bypasses any checks the Text setter
            // may apply.
            return new PathElementServer()
            {
                text = this.text,
                Selected = this.Selected
            };
        }
        #endregion

        #region public override string Clean(string path)
        ///
        /// This function cleans up a path element before returning it.
        /// 
        /// Path element to clean
        /// Cleaned path element
        /// 
        
        public override string Clean(string path)
        {
            if (path == null)
                return String.Empty;
            else
            {
                // Only leading '@' characters are stripped, so "27000@host" keeps its port for
                // comparison.
                path = path.Trim().TrimStart('@');
            }
            return path;
        }
        #endregion
    #region public override bool EquivalentDestination(string otherPath)
        ///
        /// Determines if two PathElements have the same text string.
        /// 
        /// PathElement to compare to
        /// True if the elements have the same text string
        /// 
        public override bool EquivalentDestination(string otherPath)
        {
            // The comparison ignores case; "@HOST" is equivalent to a Text of "host".
            return String.Compare(this.Text, Clean(otherPath), true) == 0;
        }
        #endregion

        #region public override bool EquivalentDestination(PathElement otherElement)
        ///
        /// Determines if two PathElements have equivalent text strings, including
        /// @host text strings.
        /// 
        /// PathElement to compare to
        /// True if the elements have the same text string
        /// 
        public override bool EquivalentDestination(PathElement otherElement)
        {
            PathElementServer serverPath = otherElement as PathElementServer;

            // A server never matches a non-server element, even when the text is the same.
            if (serverPath == null ) return false;

            return EquivalentDestination(serverPath.Text);
        }
        #endregion
}
}
