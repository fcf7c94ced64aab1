using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Safety Logic Editor Board info. lives in ".gsr"
    /// </summary>
    public interface ISafetyConfigExtraData : ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Board info version expose the individual entities
        /// </summary>
        byte[] Version { get; }

        /// <summary>
        /// Major version
        /// </summary>
        byte MajorVersion { get; }

        /// <summary>
        /// Minor Version
        /// </summary>
        byte MinorVersion { get; }

        /// <summary>
        /// Configure SMF Extra Params
        /// </summary>
        /// <param name="smfExtraParams">SMF Extra params</param>
        /// <param name="index">index</param>
        void SetSmfExtraParams(SMFExtraParams smfExtraParams, int index);

        /// <summary>
        /// Get SMFExtra params
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>SMF Extra params</returns>
        SMFExtraParams GetSmfExtraParams(int index);

        /// <summary>
        /// Stores the LLA connection data e.g. value , OSSD etc
        /// </summary>
        /// <param name="fbConnectionData">fb Connection Data</param>
        void SetLLAConnectionData(LogicFunctionConnectionData fbConnectionData);

        /// <summary>
        /// Stores the LLB connection data e.g. value , OSSD etc
        /// </summary>
        /// <param name="fbConnectionData">fb Connection Data</param>
        void SetLLBConnectionData(LogicFunctionConnectionData fbConnectionData);

        /// <summary>
        /// Sets the LLA PassThrough Connection data.
        /// </summary>
        /// <param name="llaRowNo">The LLA row no.</param>
        /// <param name="passThroughConnectionData"></param>
        void SetLLAPassThroughConnectionData(int llaRowNo, PassThroughConnectionData passThroughConnectionData);

        /// <summary>
        /// set the SOF Output Information like Negated,Retriggerable, Latchable
        /// </summary>
        /// <param name="sofOutputInformation">sof Output Information of SOF instance</param>
        void SetSOFOutputInformation(FunctionBlockTerminalInformation sofOutputInformation);

        /// <summary>
        /// set the Feedback Input Information like Negated
        /// OSSD/Ungagged
        /// </summary>
        /// <param name="feedbackInputInformation">Feedback Input Information of Feedback instance</param>
        void SetFeedBackInputInformation(FunctionBlockTerminalInformation feedbackInputInformation);

        /// <summary>
        /// set the SOF Output Information like Negated,Retriggerable, Latchable, Ignore delay
        /// </summary>
        /// <param name="statusInInputInformation">The status in input information.</param>
        void SetStatusInInputInformation(FunctionBlockTerminalInformation statusInInputInformation);

        /// <summary>
        /// set the SMF Output Information like Negated,Ungagged, OSSD
        /// </summary>
        /// <param name="smfOutputInformation">SMF Output information</param>
        void SetMultiOutputsSMFInformation(SMFOutputInformation smfOutputInformation);

        /// <summary>
        /// Get the Connection Data for the LLA Logic symbol connections
        /// </summary>
        /// <param name="index">LLA instanceid</param>
        /// <returns>LLA connectionData</returns>
        LogicFunctionConnectionData GetLLAConnectionData(int index);

        /// <summary>
        /// Get the Connection Data for the LLB Logic symbol connections
        /// </summary>
        /// <param name="index">LLB instanceid</param>
        /// <returns>LLB connectionData</returns>
        LogicFunctionConnectionData GetLLBConnectionData(int index);

        /// <summary>
        /// Gets the LLA PassThrough Connection data.
        /// </summary>
        /// <param name="llaRowNo">The LK row no.</param>
        /// <returns>Connection data for the LLA Passthrough</returns>
        PassThroughConnectionData GetLLAPassThroughConnectionData(int llaRowNo);

        /// <summary>
        /// get the SOF Output Information like Negated,Retriggerable, Latchable, Ignore delay
        /// </summary>
        /// <param name="index">SOF instance</param>
        /// <returns>SOF Output Information</returns>
        FunctionBlockTerminalInformation GetSOFOutputInformation(int index);

        /// <summary>
        /// get the Feedback Input Information like Negated, OSSD/Ungagged
        /// </summary>
        /// <param name="index">Feedback instance</param>
        /// <returns>Feedback Input Information</returns>
        FunctionBlockTerminalInformation GetFeedBackInputInformation(int index);

        /// <summary>
        /// Gets the Status in input information.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>SOF Output Information</returns>
        FunctionBlockTerminalInformation GetStatusInInputInformation(int index);

        /// <summary>
        /// get the SMF Output Information like Negated, OSSD/Ungagged
        /// </summary>
        /// <param name="instance">SMF instance</param>
        /// <returns>SMF Output Information</returns>
        SMFOutputInformation GetMultiOutputsSMFInformation(int instance);

        /// <summary>
        /// Gets the LLA pass through row count.
        /// </summary>
        /// <value>The LLA pass through row count.</value>
        int LLAPassThroughRowCount { get; }

        /// <summary>
        /// Gets the LLB targets count.
        /// </summary>
        /// <value>The LLB targets count.</value>
        int LLBTargetsCount { get; }
    }
}
