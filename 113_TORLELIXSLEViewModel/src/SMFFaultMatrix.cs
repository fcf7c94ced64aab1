/*
 * Maps function block type ids to ordered lists of title/detail fault messages, where position i
 * in a list belongs to bit i of a fault code. The static constructor fills the table once, before
 * any lookup. GetSMFFaultMessageList then reads the low bits of a fault code and returns a fresh
 * copy of each matching message, with a caller prefix on the detail and a line break before every
 * title except the first of the caller's whole run. Several type ids share one list instance. An
 * id with no entry is logged and raised as an exception.
 */
namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.Logger;
    using global::TORLELIX.SLE.Globalization;
    using global::TORLELIX.SLE.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using System.Text;

    public static class SMFFaultMatrix
    {
        #region Inner fields

        /// <summary>
        /// Only bits 0 to 3 of a fault code are examined, so list entries past index 3 would never
        /// be reported; type 65 uses all four.
        /// </summary>
        public static readonly byte SMFFaultBitsMaxCount = 4;

        /// <summary>
        /// Created on first use by the Logger property; only the unknown-type path in
        /// GetSMFFaultMessageList writes to it.
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// Key is the function block type id; value index equals the fault bit number. Some keys
        /// share the same list object (2 and 5, 33 to 42 with 49 to 58, 80 and 81), so changing one
        /// list would change all of its keys; the lookup method only reads them.
        /// </summary>
        private static Dictionary<byte, List<FaultMessage>> smfFaultsMatrix_ = new Dictionary<byte, List<FaultMessage>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once before the first member access, so the table is complete before any lookup;
        /// Dictionary.Add throws on a repeated key, so each type id may be registered only once.
        /// </summary>
        static SMFFaultMatrix()
        {
            InitializeSMFFaultsMatrix();
        }

        #endregion

        #region Properties

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // GetCurrentMethod here is the property getter, whose declaring type is
                    // SMFFaultMatrix, so the logger is named after this class.
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        private static Dictionary<byte, List<FaultMessage>> SmfFaultsMatrix
        {
            get { return smfFaultsMatrix_; }
        }

        #endregion

        #region SMF Faults Matirx

        /// <summary>
        /// The order of Add calls inside each block fixes which bit each message answers to;
        /// reordering them changes the meaning of every fault code for that type.
        /// </summary>
        private static void InitializeSMFFaultsMatrix()
        {
            List<FaultMessage> list = new List<FaultMessage>();
            // FaultMessage is a struct, so each list.Add stores a copy; overwriting Title and
            // Detail afterwards does not alter entries already added.
            FaultMessage faultMessage;

            // SMF Type 1
            faultMessage.Title = SafetyLogicEditorVMRes.SMF1ChannelFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF1ChannelFaultBit0FaultMsg;
            list.Add(faultMessage);
            // Type 1 has a single entry, so only bit 0 can produce a message; higher bits are
            // skipped by the Count check in the lookup.
            SmfFaultsMatrix.Add(1, list);

            // SMF Type 2, 5
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit1FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit2FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit2FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(2, list);
            // Types 2 and 5 point at the same list instance and report identical messages.
            SmfFaultsMatrix.Add(5, list);

            // SMF Type 4
            list = new List<FaultMessage>();
            // Type 4 reuses the two-channel bit 0 message but supplies its own messages for bits 1
            // and 2.
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.TwoHandFaultBit2FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.TwoHandFaultBit2FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.TwoHandFaultBit3FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.TwoHandFaultBit3FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(4, list);

            // SMF Type 3
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMF3ChannelsFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF3ChannelsFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMF3ChannelsFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF3ChannelsFaultBit1FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(3, list);

            // SMF Type 6
            list = new List<FaultMessage>();
            // Type 6 differs from type 2 only at bit 0; bits 1 and 2 reuse the two-channel
            // messages.
            faultMessage.Title = SafetyLogicEditorVMRes.SMFResetFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFResetFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit1FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit2FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChannelsFaultBit2FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(6, list);

            // SMF Type 17
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMFResetFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFResetFaultBit0FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(17, list);

            // SMF Type 18
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMF1ChanOverrideFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF1ChanOverrideFaultBit0FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(18, list);

            // SMF Type 19
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMF2ChansOverrideFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMF2ChansOverrideFaultBit0FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(19, list);

            // SMF Type 21
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMFRestartFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFRestartFaultBit0FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(21, list);

            // SMF Type 23
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMFModeSelectionFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFModeSelectionFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFModeSelectionFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFModeSelectionFaultBit1FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(23, list);

            // SMF Type 33-42 Mute Outputs, SMF Type 49-58 Mute Sense
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteFaultBit1FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteFaultBit2FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteFaultBit2FaultMsg;
            list.Add(faultMessage);
            // Byte counter from 33 to 42 inclusive registers ten ids; the bound is far below 255,
            // so the counter cannot wrap.
            for (byte smfMuteType = 33; smfMuteType <= 42; smfMuteType++)
            {
                SmfFaultsMatrix.Add(smfMuteType, list);
            }

            // Registers ids 49 to 58, ten more, on the very same mute list instance.
            for (byte smfMuteType = 49; smfMuteType <= 58; smfMuteType++)
            {
                SmfFaultsMatrix.Add(smfMuteType, list);
            }

            // SMF Type 65
            list = new List<FaultMessage>();
            // Type 65 has four entries, filling every bit the lookup examines; bit 1 reuses the
            // general mute message.
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit0FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteFaultBit1FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteFaultBit1FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit2FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit2FaultMsg;
            list.Add(faultMessage);
            faultMessage.Title = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit3FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.SMFMuteLTypeFaultBit3FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(65, list);

            // SMF Type 80, 81
            list = new List<FaultMessage>();
            faultMessage.Title = SafetyLogicEditorVMRes.LockControlFaultBit0FaultTitle;
            faultMessage.Detail = SafetyLogicEditorVMRes.LockControlFaultBit0FaultMsg;
            list.Add(faultMessage);
            SmfFaultsMatrix.Add(80, list);
            // Types 80 and 81 share one single-entry list, so only bit 0 is ever reported for
            // them.
            SmfFaultsMatrix.Add(81, list);
        }

        /// <summary>
        /// Gets the SMF fault title list.
        /// </summary>
        /// <param name="fbTypeId">The function block typeId.</param>
        /// <param name="faultCode">The fault code.</param>
        /// <returns>The SMF fault messages.</returns>
        public static List<FaultMessage> GetSMFFaultMessageList(byte fbTypeId, byte faultCode, string msgPrefix, int msgCount)
        {
            // Builds a new list on every call, so callers may modify the result without touching
            // the table. Example: type 2, faultCode 0x05, msgCount 0, prefix "P": bit 0 gives
            // title0 with no break, bit 1 is clear, bit 2 gives newline plus title2; both details
            // get "P" in front.
            List<FaultMessage> faultMessageList = new List<FaultMessage>();
            // An unknown type id is not treated as "no faults"; it goes to the throwing branch
            // below.
            if (SmfFaultsMatrix.ContainsKey(fbTypeId))
            {
                List<FaultMessage> faultMessage = SmfFaultsMatrix[fbTypeId];

                // The mask visits 0x01, 0x02, 0x04, 0x08 in turn, matching list indices 0 to 3.
                byte faultBitMask = 0x01;
                for (int index = 0; index < SMFFaultBitsMaxCount; index++)
                {
                    // Bits above bit 3 of faultCode are never tested.
                    bool isFaultMatched = (faultCode & faultBitMask) != 0 ? true : false;
                    // A set bit with no message at that index is skipped silently; for type 1,
                    // faultCode 0x03 yields one message.
                    if (isFaultMatched && faultMessage.Count > index)
                    {
                        FaultMessage faultMsg;
                        StringBuilder faultTitle = new StringBuilder();
                        // msgCount is the number of messages the caller already produced, so a
                        // break is added whenever this title is not the first overall; joined
                        // titles then read one per line.
                        if (faultMessageList.Count > 0 || msgCount > 0)
                        {
                            faultTitle.AppendLine();
                            faultTitle.Append(faultMessage[index].Title);
                        }
                        else
                        {
                            faultTitle.Append(faultMessage[index].Title);
                        }

                        faultMsg.Title = faultTitle.ToString();
                        // The prefix goes on the detail only; a null prefix concatenates as an
                        // empty string.
                        faultMsg.Detail = msgPrefix + faultMessage[index].Detail;
                        faultMessageList.Add(faultMsg);
                    }

                    // Shifted after each index, whether or not the bit matched, so the mask stays
                    // aligned with index.
                    faultBitMask <<= 1;
                }
            }
            else
            {
                // Logged at debug level and thrown as a plain Exception; callers must pass only
                // type ids registered above.
                string errmsg = string.Format("There isn't SMF fault title defined for type '{0}'", fbTypeId);
                Logger.Debug(errmsg);
                throw new Exception(errmsg);
            }

            // Empty when no examined bit is set, for example faultCode 0.
            return faultMessageList;
        }

        /// <summary>
        /// The FaultMessage
        /// </summary>
        public struct FaultMessage
        {
            /// <summary>
            /// The Title
            /// </summary>
            public string Title;

            /// <summary>
            /// The Detail
            /// </summary>
            public string Detail;
        }
        #endregion
    }
}
