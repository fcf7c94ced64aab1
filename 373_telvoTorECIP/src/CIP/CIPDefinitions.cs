using System;
using System.Text;
using telvoTor.Utility;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Net;

namespace telvoTor.ECIP.CIP
{
    public static class CIPDefinitions
    {
        #region "Path Helpers"

        /// <summary>
        /// Reads the text as port,link pairs and appends one padded port segment for each complete
        /// pair. A trailing element with no partner is ignored. Null or empty text gives null,
        /// while a lone "," gives an empty EPath for the local port. For example, "1,0" yields the
        /// two bytes 01 00.
        /// </summary>
        public static EPath GetPortEPath(string remainingPath)
        {
            if (remainingPath == null) return null;
            if (remainingPath.Length == 0) return null;

            //remainingPath has a leading , cut it off
            if (remainingPath.Substring(0, 1) == ",")
            {
                if (remainingPath.Length > 1)
                {
                    remainingPath = remainingPath.Substring(1, remainingPath.Length - 1);
                }
                else
                {
                    //To get the local port
                    remainingPath = "";
                }
            }

            EPath reply = new EPath();
            reply.PackingType = EPath.EPathPackingType.Padded;

            string[] pairs = remainingPath.Split(',');

            for (int i = 0; i < pairs.GetUpperBound(0) + 1; i++)
            {
                //assume each pair is a port/linkaddress pair
                if (i % 2 > 0)
                {
                    // An empty port element counts as port 0, and non-numeric text makes
                    // Convert.ToUInt32 throw.
                    string pStr = pairs[i - 1].Trim();
                    uint port = 0;
                    if (pStr.Length > 0) port = Convert.ToUInt32(pStr);

                    string lStr = pairs[i].Trim();
                    // A link with a dot after its first character is stored as the ASCII bytes of
                    // the text itself, not as four parsed octets, through the byte[] overload of
                    // AppendPortSegment.
                    if (lStr.IndexOf(".") > 0)
                    {
                        byte[] ipAddress = Encoding.ASCII.GetBytes(lStr);
                        reply.AppendPortSegment(port, ipAddress);
                    }
                    else
                    {
                            byte linkAddress = 0;
                            // Any other link must fit in a byte for Convert.ToByte, and an empty
                            // link becomes 0.
                            if (lStr.Length > 0) linkAddress = Convert.ToByte(lStr);
                            reply.AppendPortSegment(port, linkAddress);
                    }
                }
            }

            return reply;
        }
        /// <summary>
        /// Casts the number to VendorID and returns the member's Description attribute, or the
        /// member name when it has none. A number with no named member produces a name that matches
        /// no field, so the attribute lookup fails and the catch returns an empty string.
        /// </summary>
        public static string GetVendorName(ushort vendorID)
        {
            try
            {
                VendorID vId = (VendorID)vendorID;

                FieldInfo fi = vId.GetType().GetField(vId.ToString());

                DescriptionAttribute[] attr = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attr != null) && (attr.Length > 0))
                    return attr[0].Description;
                else
                    return vId.ToString();
            }
            catch //if name is not in the list
            {
                return "";
            }
        }

        public static string RemainingPathFromPath(string path)
        {
            //strip the port value out of the path
            int iPos = path.IndexOf(',');

            if (iPos < 0) //no remaining string
            {
                return "";
            }

            if (path.Length < iPos + 2) return "";
            return path.Substring(iPos + 1, path.Length - (iPos + 1));
        }
       
        /// <summary>
        /// Returns the text before the first comma, or the whole path when it has none.
        /// </summary>
        public static string IPAddressStringFromPath(string path)
        {
            //strip the port value out of the path
            int iPos = path.IndexOf(',');

            if (iPos < 0) //no remaining string
            {
                return path;
            }

            return path.Substring(0, iPos);
        }
        /// <summary>
        /// Any part count other than four gives an all-zero four-byte array. Otherwise each part is
        /// converted with StringHelper.ToByte.
        /// </summary>
        public static byte[] IPAddressArrayFromPath(string path)
        {
            string addresspath = IPAddressStringFromPath(path);
            string[] parts = addresspath.Split('.');

            if (parts.GetUpperBound(0) != 3)
            {
                return new byte[4];
            }

            int ui;
            var ipaddr = new byte[4];

            for (ui = 0; ui < 4; ui++)
            {
                ipaddr[ui] = StringHelper.ToByte(parts[ui], 0);
            }
            return ipaddr;
        }

        /// <summary>
        /// Unlike RemainingPathFromPath, a path with no comma is not emptied here: IndexOf returns
        /// -1, so Substring(0) passes the whole path to GetPortEPath.
        /// </summary>
        public static EPath RemainingEPathFromPath(string path)
        {
            //strip the port value out of the path
            int iPos = path.IndexOf(',');
            string remainingPath = path.Substring(iPos + 1);

            return GetPortEPath(remainingPath);
        }

        /// <summary>
        /// Decodes port segments from the start of the path until DecodePortSegment returns false,
        /// which happens at the end of the data or at the first non-port segment, and joins them as
        /// "port,link" text. A four-byte link is printed in dotted form, and a link of any other
        /// length prints only its first byte. For example, 01 00 02 05 becomes "1,0,2,5".
        /// </summary>
        public static string PathStringFromEPath(EPath ePath)
        {
            //try to decode the epath then
            //write it to the reply string
            bool hasMoreSegments = true;
            int byteOffset = 0;
            uint portIdentifier = 0;
            byte[] linkAddress = new byte[1];
            string replyStr = "";

            while (hasMoreSegments)
            {
                hasMoreSegments = ePath.DecodePortSegment(ref byteOffset, ref portIdentifier, ref linkAddress);

                if (hasMoreSegments)
                {
                    if (replyStr.Length > 0)
                        replyStr += ",";

                    replyStr += portIdentifier + ",";

                    if (linkAddress.Length == 4) //ip address
                    {
                        replyStr += linkAddress[0] + "." + linkAddress[1] + "." + linkAddress[2] + "." + linkAddress[3];
                    }
                    else
                    {
                        replyStr += linkAddress[0];
                    }
                }
            }
            return replyStr;
        }

        public static bool CheckValidIPAddress(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress)) return false;
            // The four-part count is checked first because IPAddress.TryParse also accepts shorter
            // forms such as "10.1". IPv6 text has no dots and fails this count.
            int totalParts = ipAddress.Split(new char[] { '.' }).Length;
            if (totalParts != 4) return false;

            IPAddress ip;
            return IPAddress.TryParse(ipAddress, out ip);
        }
        /// <summary>
        /// Convenience overload that discards the failure message.
        /// </summary>
        public static bool CheckValidEtherNetIPPath(string path)
        {
            string reason = "";
            return CheckValidEtherNetIPPath(path, ref reason);
        }
        /// <summary>
        /// The path must begin with an IP address and have an odd number of comma-separated
        /// elements, meaning the IP followed by whole port/link pairs. Each failed check writes a
        /// message into reason and returns false.
        /// </summary>
        public static bool CheckValidEtherNetIPPath(string path, ref string reason)
        {
            //First segment should be an IP Address
            //Second and subsequent pairs are port and either an IP or datalink address
            if (path == null) return false;

            string[] paths = path.Split(',');

            if (!CheckValidIPAddress(paths[0]))
            {
                reason = "First segment is not a valid IP address";
                return false;
            }

            if (paths.Length % 2 == 0)
            {
                reason = "Invalid number of segments";
                return false;
            }

            // The loop starts at index 0, so the leading address is checked a second time. Parts
            // with no dot must pass StringHelper.IsValidByte, which holds port numbers to the same
            // test as link addresses even though GetPortEPath accepts larger ports. Parts with a
            // dot must be full four-part addresses.
            for (int i = 0; i < paths.Length; i++)
            {
                string pathPart = paths[i];
                int iPos = pathPart.IndexOf('.');
                if (iPos < 0)
                {
                    if (!StringHelper.IsValidByte(pathPart))
                    {
                        reason = "Invalid segment " + i + " '" + pathPart + "'";
                        return false;
                    }
                }
                else
                {
                    if (!CheckValidIPAddress(pathPart))
                    {
                        reason = "Invalid IP address in segment " + i + " '" + pathPart + "'";
                        return false;
                    }
                }
            }


            // Reached only when every segment is valid, so no message remains.
            reason = "";
            return true;
        }

        #endregion
    }
}
