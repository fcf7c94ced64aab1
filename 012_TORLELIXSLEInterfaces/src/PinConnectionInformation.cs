namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the pin's connect information.
    /// </summary>
    public class PinConnectionInformation
    {
        #region member variables
        /// <summary>
        /// Define the default terminal index value.
        /// </summary>
        private const byte DefaultIndexValue = 0;
        #endregion

        #region constructors
        /// <summary>
        /// Define class PinConnectionInformation. 
        /// </summary>
        /// <param name="dataType"> The connect source can be SMF or LLA or LLB.</param>
        /// <param name="instanceID"> The connected source's instance id.</param>
        /// <param name="isInverted"> Determined whether the pin is inverted state or not.</param>
        public PinConnectionInformation(ConnectedFunctionType dataType,
                                        byte instanceID, bool isInverted)
            : this(dataType, instanceID, DefaultIndexValue, isInverted)
        {
        }

        /// <summary>
        /// Define class PinConnectionInformation. 
        /// </summary>
        /// <param name="dataType"> The connect source can be SMF or LLA or LLB.</param>
        /// <param name="instanceID"> The connected source's instance id.</param>
        /// <param name="index"> The pin corresponded terminal index.</param>
        /// <param name="isInverted"> Determined whether the pin is inverted state or not.</param>
        public PinConnectionInformation(ConnectedFunctionType dataType,
                                        byte instanceID, byte index, bool isInverted)
        {
            // Through the three-argument constructor, Index defaults to 0, which is
            // indistinguishable from an explicit terminal index 0.
            PinDataType = dataType;
            InstanceID = instanceID;
            Index = index;
            IsInverted = isInverted;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Get the connect source's type.
        /// </summary>
        public ConnectedFunctionType PinDataType
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the connect source's instance id.
        /// </summary>
        public byte InstanceID
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the pin's corresponded index.
        /// </summary>
        public byte Index
        {
            get;
            private set;
        }

        /// <summary>
        /// Get whether the pin is inverted or not.
        /// </summary>
        public bool IsInverted
        {
            get;
            private set;
        }
        #endregion
    }
}
