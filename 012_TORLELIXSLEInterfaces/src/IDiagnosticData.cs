using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// This package is used to provide the interface of Diagnostic data
    /// </summary>
    public interface IDiagnosticData
    {
        /// <summary>
        /// Raised when the diagnostic content changes
        /// </summary>
        event EventHandler FileContentChanged;

        /// <summary>
        ///  Gets the EmbeddedTerminal status
        /// </summary>
        /// <param name="terminalNumberOnUI">terminalNumberOnUI</param>
        /// <returns>EmbeddedTerminal State</returns>
        bool GetEmbeddedTerminalState(byte terminalNumberOnUI);

        /// <summary>
        ///   Gets the PluginTerminal status.
        /// </summary>
        /// <param name="slotIndex">index of plugin slot, value range from 0 to 2</param>
        /// <param name="ioType">type of IOPin, including two value: Input and Output</param>
        /// <param name="terminalNumberOnUI">terminalNumberOnUI</param>
        /// <returns>PluginTerminal state</returns>
        bool GetPluginTerminalState(int slotIndex, IOPinType ioType, byte terminalNumberOnUI);

        /// <summary>
        /// GetFunctionBlock instance State
        /// </summary>
        /// <param name="lane">Lane is the category of function blcok</param>
        /// <param name="instanceId">instanceId is the instance number of a function block </param>
        /// <returns>function block instance state</returns>
        bool GetFunctionBlockInstanceState(SafetyFunctionLane lane, byte instanceId);

        /// <summary>
        /// Gets the SOFReadyToStart state.
        /// </summary>
        /// <param name="instanceId">The intanceId is assigned to SOF when creating it in SLE</param>
        /// <returns>instance state value</returns>
        bool GetSOFReadyToStartState(byte instanceId);

        /// <summary>
        /// Gets the Cross terminal state.
        /// </summary>
        /// <param name="terminalNumber">terminal number </param>
        /// <returns>terminal state value</returns>
        bool GetCrossTerminalState(byte terminalNumber);

        /// <summary>
        /// Gets the SMF fault code.
        /// </summary>
        /// <param name="instanceId">The intanceId is assigned to SMF when creating it in SLE</param>
        /// <returns>SMF fault codeno</returns>
        byte GetSMFFaultCode(byte instanceId);

        /// <summary>
        /// Gets the SOF retrigger fault status.
        /// </summary>
        /// <param name="instanceId">The intanceId is assigned to SOF when creating it in SLE</param>
        /// <returns>retrigger fault state</returns>
        bool GetSOFRetriggerFault(byte instanceId);

        /// <summary>
        /// Gets the Modbus address state 
        /// </summary>
        /// <param name="addressNumber">address number </param>
        /// <returns>Modbus address state</returns>
        bool GetModbusState(byte addressNumber);
    }
}
