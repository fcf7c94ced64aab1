namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using NORSAREX.Device.Interfaces.Comm;

    #endregion

    /// <summary>
    /// The command classes.
    /// </summary>
    /// <seealso cref="ICIPServiceCommand" />
    public class CIPServiceCommand : ICIPServiceCommand
    {
        #region Properties

        /// <summary>
        /// Gets the service name.
        /// </summary>
        /// <value>
        /// The service name.
        /// </value>
        public string ServiceName { get; private set; }

        /// <summary>
        /// Gets the service code defined in CIP service.
        /// </summary>
        /// <value>
        /// The ServiceCode.
        /// </value>
        public byte ServiceCode { get; private set; }

        /// <summary>
        /// Gets the class code for object to access.
        /// </summary>
        /// <value>
        /// The class code.
        /// </value>
        public ushort ClassCode { get; private set; }

        /// <summary>
        /// Gets the instance id for objet to access.
        /// </summary>
        /// <value>
        /// The instance id.
        /// </value>
        public ushort InstanceId { get; private set; }

        /// <summary>
        /// Gets the attribute id for object to access.
        /// </summary>
        /// <value>
        /// The attribute id.
        /// </value>
        public ushort AttributeId { get; private set; }

        /// <summary>
        /// Gets the bytes to data.
        /// </summary>
        /// <value>
        /// The bytes to data.
        /// </value>
        public byte[] DataToSend { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the response is needed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the response is needed; otherwise, <c>false</c>.
        /// </value>
        public bool IsResponseNeeded{ get; private set; }


        /// <summary>
        /// Gets the response callback when the command responses one.
        /// </summary>
        /// <value>
        /// The response callback.
        /// </value>
        public ResponseCallback ResponseCallback { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPServiceCommand"/> class.
        /// </summary>
        /// <param name="serviceName">The service name.</param>
        /// <param name="serviceCode">The service code.</param>
        /// <param name="classCode">The class code.</param>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="dataToSend">The data to send.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="isResonseNeeded">
        ///  Indicate wheach a response is needed from server end.
        /// </param>
        public CIPServiceCommand(string serviceName, byte serviceCode, ushort classCode, ushort instanceId, ushort attributeId,
            byte[] dataToSend, ResponseCallback callback, bool isResonseNeeded = false)
        {
            ServiceName = serviceName;
            ServiceCode = serviceCode;
            ClassCode = classCode;
            InstanceId = instanceId;
            AttributeId = attributeId;
            // Null data becomes an empty array, so DataToSend is never null.
            if (dataToSend == null)
            {
                DataToSend = new byte[0];
            }
            else
            {
                DataToSend = dataToSend;
            }
            ResponseCallback = callback;
            IsResponseNeeded = isResonseNeeded;
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Hex formatting pads to at least two digits; wider codes print in full.
            return string.Format("CIP Service Command : SeviceName={0},ServiceCode=0x{1:X2},ClassCode=0x{2:X2},InstaceId=0x{3:X2},AttributeId=0x{4:X2}",
                ServiceName, ServiceCode, ClassCode, InstanceId, AttributeId);
        }

        #endregion
    }
}
