using System;
using System.Collections.Generic;
using System.Linq;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Make function block's Parameters 1-6(FW1) and add parameters related to terminal
    ///  and Parameters 1-6(FW2) into try safe parameters.
    /// </summary>
    public class SMFParams : SixParamsType
    {
        #region member variables

        /// <summary>
        /// Define the terminal not used value.
        /// </summary>
        protected readonly byte TerminalNotUsed;
        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SMFParams()
        { }

        /// <summary>
        /// Copy constructor. 
        /// </summary>
        /// <param name="sfParams">the SMF params.</param>
        protected SMFParams(SMFParams sfParams) : base(sfParams) { }
        #endregion

        #region public methods
        /// <summary>
        /// Set terminal inputs for function block specified.
        /// </summary>
        /// <param name="terminalInputs">The terminal inputs array.</param>
        public virtual void SetInputTerminals(byte?[] terminalInputs)
        {
            // Byte 0 is the type, so at most five terminal bytes fit. A null array throws here,
            // unlike in the StatusIn override.
            if (terminalInputs.Count() > ParamsCount - 1)
                throw new ArgumentException("The count of terminal inputs is too larger.");

            for (int index = 0; index < terminalInputs.Count(); index++)
            {
                // Null entries become TerminalNotUsed, which is never assigned and so stays 0.
                // Input i lands in buffer byte i + 1, that is Param4, Param3 and so on down to
                // Param0.
                Parameters[index + 1] = terminalInputs[index] ?? TerminalNotUsed;
            }
        }

        /// <summary>
        /// Clear terminal inputs for funcion block specified.
        /// </summary>
        /// <param name="inputCount">The input count.</param>
        public virtual void ClearInputTerminals(int inputCount)
        {
            // Only the first inputCount terminal bytes are reset; the type byte is left untouched.
            if (inputCount > ParamsCount - 1)
                throw new ArgumentException("The count of terminal inputs is too larger.");

            for (int index = 0; index < inputCount; index++)
            {
                Parameters[index + 1] = TerminalNotUsed;
            }
        }

        /// <summary>
        /// Create shallow copy object.
        /// </summary>
        /// <returns> The cloned object. </returns>
        public override SafetyParams Clone()
        {
            return new SMFParams(this);
        }

        /// <summary>
        /// Override ToString method.
        /// </summary>
        /// <returns> the information of self object. </returns>
        public override string ToString()
        {
            // Prints the named parameters rather than the raw buffer order.
            return string.Format(
                "Type:{0}, Parameter0:{1}, Parameter1:{2}, Parameter2:{3}, Parameter3:{4}, Parameter4:{5}",
                Type, Param0, Param1, Param2, Param3, Param4);
        }
        #endregion
    }

    /// <summary>
    /// Define SMF params for SMF/SOF faults/ Status present in or SOF reset required.
    /// Besides the six properties in base class, it add extra informations in order to linked 
    /// with status in signal(more characteristics of status in signal refers to.docx).
    /// </summary>
    public class StatusInSMFParams : SMFParams
    {
        /// <summary>
        /// Define SMF input terminal offset;
        /// </summary>
        public static readonly byte SmfInputTerminalOffset = 0;

        /// <summary>
        /// Define SOF input terminal offset;
        /// </summary>
        public static readonly byte SofInputTerminalOffset = 24;

        #region constructors
        /// <summary>
        /// Define class StatusInSMFParams.
        /// </summary>
        public StatusInSMFParams()
        { }

        /// <summary>
        /// Copy constructor. 
        /// </summary>
        /// <param name="sfParams">the SMF params object.</param>
        protected StatusInSMFParams(StatusInSMFParams sfParams) : base(sfParams) { }
        #endregion

        #region public methods
        /// <summary>
        /// Create shallow copy object.
        /// </summary>
        /// <returns> The cloned object. </returns>
        public override SafetyParams Clone()
        {
            return new StatusInSMFParams(this);
        }

        /// <summary>
        /// Set terminal inputs.
        /// </summary>
        /// <param name="terminalInputs">The nullable array.</param>
        public override void SetInputTerminals(byte?[] terminalInputs)
        {
            // A null array leaves the parameters unchanged rather than clearing them.
            if (terminalInputs == null) return;

            List<byte> smfInputs = new List<byte>();
            List<byte> sofInputs = new List<byte>();

            foreach (byte? terminal in terminalInputs)
            {
                if (terminal != null)
                {
                    // Terminals 0-23 are SMF numbers and 24 and above are SOF numbers shifted by
                    // 24; for example, 26 becomes SOF 2.
                    if (terminal >= SmfInputTerminalOffset &&
                        terminal < SofInputTerminalOffset)
                    {
                        smfInputs.Add(terminal.Value);
                        continue;
                    }

                    if (terminal >= SofInputTerminalOffset)
                    {
                        sofInputs.Add((byte)(terminal.Value - SofInputTerminalOffset));
                        continue;
                    }
                }
            }

            // The parameters are written as bitmasks, replacing the one-terminal-per-byte layout
            // used by the base class.
            byte param0, param1, param2, param3, param4;
            FWMatrixHelper.ConvertInputsListToStatusInParams(
                smfInputs, sofInputs, out param0, out param1, out param2, out param3, out param4);

            // Assigned through the named properties, so the reversed byte layout of SixParamsType
            // applies.
            Param0 = param0;
            Param1 = param1;
            Param2 = param2;
            Param3 = param3;
            Param4 = param4;
        }

        /// <summary>
        /// Clear terminal inputs.
        /// Inherited from base
        /// </summary>
        /// <param name="inputCount">The input count.</param>
        public override void ClearInputTerminals(int inputCount)
        {
            // inputCount is ignored; all five parameter bytes are always reset, but the type byte
            // is kept.
            Param0 = TerminalNotUsed;
            Param1 = TerminalNotUsed;
            Param2 = TerminalNotUsed;
            Param3 = TerminalNotUsed;
            Param4 = TerminalNotUsed;
        }
        #endregion
    }
}
