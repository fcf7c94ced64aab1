using System;
namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the specified function block's terminal information, the FW2 type 
    /// can use this object.
    /// </summary>
    public class FunctionBlockTerminalInformation
    {
        #region member variables

        /// <summary>
        /// Sized once to TerminalsCount; each entry is pre-filled so reads within range do not
        /// return null.
        /// </summary>
        private IOInformation[] ioInformations_;

        #endregion

        /// <summary>
        /// Get or set the function block instance id.
        /// </summary>
        public byte FunctionBlockInstanceID
        {
            get;
            private set;
        }

        /// <summary>
        /// Get or set the terminal counter of the specified function block.
        /// </summary>
        public byte TerminalsCount
        {
            get;
            private set;
        }

        #region constructors
        /// <summary>
        /// Define class FunctionBlockTerminalInformation. 
        /// </summary>
        /// <param name="instanceID">The function block instance id.</param>
        /// <param name="terminalCount">The specified function block's terminal count.</param>
        public FunctionBlockTerminalInformation(byte instanceID, byte terminalCount)
        {
            FunctionBlockInstanceID = instanceID;
            TerminalsCount = terminalCount;
            // A terminal count of 0 makes every Get or Set call throw.
            ioInformations_ = new IOInformation[terminalCount];

            SetDefaultIOInformation();
        }

        private void SetDefaultIOInformation()
        {
            for (int index = 0; index < ioInformations_.Length; index++)
            {
                // By default every terminal is Embedded with number 0xFE (NonConnectionFlag),
                // meaning not connected.
                ioInformations_[index] = new IOInformation(IOSource.Embedded,
                                                           ConstDefines.NonConnectionFlag);
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Get the terminal IO information.
        /// </summary>
        /// <param name="index"> The terminal pin's index.</param>
        /// <returns> IO IOInformation.</returns>
        public IOInformation GetIOInformation(int index)
        {
            // Out of range throws; the null return is never reached.
            if (PreCheckIndexRange(index, TerminalsCount))
                return ioInformations_[index];
            return null;
        }

        /// <summary>
        /// Set new IO information.
        /// </summary>
        /// <param name="outputPinInformation">The new ouptut pin information.</param>
        /// <param name="index">The output pin's index.</param>
        public void SetIOInformation(IOInformation outputPinInformation, int index)
        {
            if (PreCheckIndexRange(index, TerminalsCount))
                ioInformations_[index] = outputPinInformation;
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
            // Same rule as in LogicFunctionConnectionData: the index must be between 0 and
            // bufferSize - 1, otherwise a plain Exception is thrown.
            if (index < 0 || index >= bufferSize)
            {
                string messageInfo = string.Format("The specified index {0} is out of " +
                                                   "the range (count is {1}).", index, bufferSize);
                throw new Exception(messageInfo);
            }

            return true;
        }

        #endregion
    }
}
