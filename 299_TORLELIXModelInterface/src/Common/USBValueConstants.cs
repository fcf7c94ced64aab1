/*
 * Byte-backed enums for USB port values: state, enabled status, suspension, bus speed and slave or
 * host mode, each with an explicit number.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class USBValueConstants
    {
        public enum eUSBState : byte
        {
            Initializing = 0,   
            Fault = 1,       
            Initialized = 2,    
            Configured = 3,     
            Ready = 4          
        }

        public enum eUSBStatus : byte
        {
            /// <summary>
            /// Enabled is 0, so a default or zeroed eUSBStatus reads as Enabled.
            /// </summary>
            Enabled = 0x00,
            Disabled = 0x01
        }

        public enum eUSBSuspended : byte
        {
            NotSuspended = 0,
            Suspended = 1
        }

        public enum eUSBBusSpeed : byte
        {
            Low = 0x00,
            Full = 0x01,
            High = 0x02
        }

        public enum eUSBMode : byte
        {
            Slave = 0x00,
            Host = 0x01
        }
    }
}
