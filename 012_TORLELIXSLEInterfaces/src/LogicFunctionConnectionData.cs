using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the traget function block's information.
    /// </summary>
    public class LogicFunctionConnectionData
    {
        #region member variables

        /// <summary>
        /// Always holds exactly InputCount entries, each pre-filled by the constructor, so a getter
        /// inside the range never returns null unless a caller stored null through
        /// SetPinConnectInformation.
        /// </summary>
        private PinConnectionInformation[] pinConnectionInfomrations_;

        #endregion
        /// <summary>
        /// Get or set the target function block instance ID.
        /// </summary>
        public byte InstanceID
        {
            // Fixed at construction; the pin array is sized once from InputCount and never
            // resized, so InstanceID and InputCount cannot drift apart from the array.
            get;
            private set;
        }

        /// <summary>
        /// Get or set the uniqueId.
        /// </summary>
        public byte UniqueID { get; set; }

        /// <summary>
        /// Get or set the function block input count;
        /// </summary>
        public byte InputCount
        {
            get;
            private set;
        }

        #region constructor

        /// <summary>
        /// Define class LogicFunctionConnectionData. ;
        /// </summary>
        /// <param name="instanceId"> The function block instance ID;</param>
        /// <param name="inputCount"> The function block counted;</param>
        public LogicFunctionConnectionData(byte instanceId, byte inputCount)
            : this(instanceId, 0, inputCount)
        {

        }

        /// <summary>
        /// Define class LogicFunctionConnectionData.
        /// </summary>
        /// <param name="instanceId"> The function block instance ID;</param>
        /// <param name="uniqueId"> The unique id of specified function block;</param>
        /// <param name="inputCount"> The function block counted;</param>
        public LogicFunctionConnectionData(byte instanceId, byte uniqueId, byte inputCount)
        {
            // The two-argument constructor lands here with UniqueID 0.
            InstanceID = instanceId;
            UniqueID = uniqueId;
            InputCount = inputCount;

            // An input count of 0 gives an empty array, and every later get or set then throws
            // because no index passes the range check.
            pinConnectionInfomrations_ = new PinConnectionInformation[inputCount];
            SetDefaultPinConnectInformation();
        }

        /// <summary>
        /// Set default pin connect informations.
        /// </summary>
        private void SetDefaultPinConnectInformation()
        {
            for (int index = 0; index < pinConnectionInfomrations_.Length; index++)
            {
                // Each unconnected pin is marked with source NoSource and instance 0xFE
                // (NonConnectionFlag), not 0, because 0 is a valid instance number.
                pinConnectionInfomrations_[index]
                    = new PinConnectionInformation(ConnectedFunctionType.NoSource,
                        ConstDefines.NonConnectionFlag, false);
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Get the pin connect information.
        /// </summary>
        /// <param name="index">The pin index.</param>
        /// <returns> The pin connect information.</returns>
        public PinConnectionInformation GetPinConnectInformation(int index)
        {
            // The range check throws rather than returning false, so the null return below is
            // never reached.
            if (PreCheckIndexRange(index, InputCount)) return pinConnectionInfomrations_[index];
            return null;
        }

        /// <summary>
        /// Set new pin connect information.
        /// </summary>
        /// <param name="pinConnectionInformation">the new pin connect information.</param>
        /// <param name="index">The index to specify which input index.</param>
        public void SetPinConnectInformation(PinConnectionInformation pinConnectionInformation,
                                            int index)
        {
            // An out-of-range index throws instead of being silently ignored.
            if (PreCheckIndexRange(index, InputCount))
                pinConnectionInfomrations_[index] = pinConnectionInformation;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Pre check whether the index value is beyond the buffer size.
        /// </summary>
        /// <param name="index">the index to check.</param>
        /// <param name="bufferSize">the size of buffer</param>
        /// <returns> Exception if check failed or return true; </returns>
        protected bool PreCheckIndexRange(int index, int bufferSize)
        {
            // Both bounds are checked because index is an int and may be negative; for example,
            // index 3 with a count of 3 is out of range.
            if (index < 0 || index >= bufferSize)
            {
                string messageInfo = string.Format("The specified index {0} is out of " +
                                                   "the range (count is {1}).", index, bufferSize);
                // Throws a plain Exception rather than ArgumentOutOfRangeException, so callers
                // must catch Exception to handle it.
                throw new Exception(messageInfo);
            }

            return true;
        }

        #endregion
    }
}
