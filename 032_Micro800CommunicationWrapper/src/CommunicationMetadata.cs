using System.Collections.Generic;
using System.Linq;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Define some common Communication status and metadata 
    /// </summary>
    public class CommunicationMetadata
    {
        /// <summary>
        /// Communication message type used in UCMM communicaion
        /// </summary>
        public enum CommunicationMessageType
        {
            /// <summary>
            /// Unconnected message type
            /// </summary>
            UnconnectedMessage = 0,
            /// <summary>
            /// Connected message type
            /// </summary>
            ConnectedMessage = 1
        }

        /// <summary>
        /// Micro800 scanner mode
        /// </summary>
        public enum ScannerMode
        {
            /// <summary>
            /// Scanner is idle
            /// </summary>
            Idle = 0,
            /// <summary>
            /// Scanner is running
            /// </summary>
            Run = 1
        }

        /// <summary>
        /// Format the module baud rate value from a byte value to acutual baud rate. 
        /// </summary>
        /// <remarks>
        /// The module BaudRate is only between 0-2, need to mapping to acutual baud rate value 
        /// </remarks>
        public static Dictionary<byte, int> BaudRateMappingTable = new Dictionary<byte, int>
        {
            {0, 125}, {1, 250}, {2, 500}
        };       
    }
}
