/*
 * Holds one port's download difference as read-only text: the difference type, the project value
 * and the physical value. The port header is formatted from the port number through a localized
 * resource in the current culture.
 */
using LORLEVEX.OperationComponents.Properties;
using System;

namespace LORLEVEX.OperationComponents
{
    public class DownloadDifference : IDownloadDifference
    {
        public string DifferenceType { get; private set; }

        public string PhysicalDifference { get; private set; }

        public int Port { get; private set; }

        public string PortNumberHeader
        {
            get
            {
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Download_PortNumberHeader, Port);
            }
        }
        public string ProjectDifference { get; private set; }

        public DownloadDifference(int port, string differenceType, string projectDifference, string physicalDifference)
        {
            Port = port;
            DifferenceType = differenceType;
            ProjectDifference = projectDifference;
            PhysicalDifference = physicalDifference;
        }
    }
}
