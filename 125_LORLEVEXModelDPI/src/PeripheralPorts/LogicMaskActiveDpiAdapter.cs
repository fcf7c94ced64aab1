/*
 * Supplies the logic-mask request to MaskActiveDpiAdapter. The base class uses it for reading, and
 * for writing after switching it to a high-priority set.
 */
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class LogicMaskActiveDpiAdapter : MaskActiveDpiAdapter
    {
        #region Constructors
        public LogicMaskActiveDpiAdapter(IDpiMaskActiveValue owner, IConnection connection)
            : base(owner, connection)
        {
        }
        #endregion

        #region Overrides
        protected override DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
        {
            return MessageReadLogicMaskActive(portNumber, virtualPort);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Class 0x02, instance 0, attribute 0x10. It is public and static so callers can build the
        /// request without an adapter.
        /// </summary>
        public static DpiMessage MessageReadLogicMaskActive(byte portNumber, bool virtualPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x02,
                InstanceNumber = 0,
                AttributeNumber = 0x10,
                Priority = MessagePriority.Normal
            };
        }
        #endregion
    }
}
