namespace LORLEVEX.Comm.EtherNetIP
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// Class for ip address comparer
    /// </summary>
    class IPAddressComparer : IComparer<IPAddress>
    {
        /// <summary>
        /// The compare method
        /// </summary>
        /// <param name="ipaddressX">An ipaddress</param>
        /// <param name="ipaddressY">An ipaddress</param>
        /// <returns>The integer result</returns>
        public int Compare(IPAddress ipaddressX, IPAddress ipaddressY)
        {
            // The result
            int result = 0;

            // Loop through each byte in both arrays
            for (int i = 0; i < ipaddressX.GetAddressBytes().Length; i++)
            {
                // Length of getbytes[Y]
                if (ipaddressY.GetAddressBytes().Length > i)
                {
                    // Compare array of getbytes[i] using comparer.default
                    result = Comparer.Default.Compare(ipaddressX.GetAddressBytes()[i],
                        ipaddressY.GetAddressBytes()[i]);

                    // If result != 0
                    if (result != 0)
                    {
                        // Return Result
                        return result;
                    }
                }
                else
                {
                    // Return -1
                    return -1;
                }
            }

            // Return result
            return 0;
        }
    }
}
