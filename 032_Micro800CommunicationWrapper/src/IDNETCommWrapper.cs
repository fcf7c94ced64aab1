using System;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Define a communication class used to communicate with DeviceNet module.
    /// </summary>
    public interface IDNETCommWrapper : ICommunicationWrapper, IDisposable
    {
        /// <summary>
        /// Message type Unconnected message or Connected message
        /// </summary>
        CommunicationMetadata.CommunicationMessageType MessageType { get; set; }

        /// <summary>
        /// Provide api to get DNET Module Mode
        /// </summary>
        bool DNETModuleMode { get; }

        /// <summary>
        /// Provide api to get DNET Module Band Rate
        /// </summary>
        int DNETModuleBandRate { get; }

        /// <summary>
        /// Provide api to get DNET Module Node Address
        /// </summary>
        int DNETModuleNodeAddress { get; }

        /// <summary>
        /// Provide api to get DNET Module Auto Scan Mode
        /// </summary>
        bool DNETModuleAutoScanMode { get; }

        /// <summary>
        /// Provide api to get DNET Module Active Table  value
        /// </summary>
        bool[] DNETModuleActiveTable { get; }

        /// <summary>
        /// Provide api to get DNET Module Status
        /// </summary>
        string DNETModuleStatus { get; }

        /// <summary>
        /// Get DNET Module Node Status for corresponding Node Address
        /// </summary>
        /// <param name="nodeAddress">Node Adress</param>
        /// <returns>DNET Module Node Status Description</returns>
        string GetDNETModuleNodeStatus(int nodeAddress);
    }
}
