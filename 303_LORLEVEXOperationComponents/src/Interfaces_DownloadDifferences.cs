/*
 * Lists per-port download differences, each with physical and project text; Port is an int here,
 * unlike the byte IPortDifference.Port.
 */
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents
{
    public interface IDownloadDifferences : IDeviceConfiguration
    {
        List<IDownloadDifference> GetDownloadDifferences();
    }

    public interface IDownloadDifference
    {
        int Port { get; }
        string PortNumberHeader { get; }
        string PhysicalDifference { get; }
        string ProjectDifference { get; }
        string DifferenceType { get; }
    }
}
