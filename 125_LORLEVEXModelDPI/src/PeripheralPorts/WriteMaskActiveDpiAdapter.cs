/*
 * Supplies the write-mask request to MaskActiveDpiAdapter, which uses it both to read and to write
 * the mask.
 */
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class WriteMaskActiveDpiAdapter : MaskActiveDpiAdapter
    {
        public WriteMaskActiveDpiAdapter(IDpiMaskActiveValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
        {
            return MessageReadWriteMaskActive(portNumber, virtualPort);
        }

        /// <summary>
        /// Class 0x02, instance 0, attribute 0x0F, addressed by the given port number and virtual
        /// flag.
        /// </summary>
        public static DpiMessage MessageReadWriteMaskActive(byte portNumber, bool virtualPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x02,
                InstanceNumber = 0,
                AttributeNumber = 0x0F,
                Priority = MessagePriority.Normal
            };
        }
    }
}
