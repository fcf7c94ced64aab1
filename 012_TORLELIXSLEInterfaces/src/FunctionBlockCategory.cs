using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Function Block Safety device sub categories
    /// </summary>
    public enum FunctionBlockCategory
    {
        /// <summary>
        /// Emergency stop category
        /// </summary>
        EStop = 0x01,
        /// <summary>
        /// Emergency switch Category
        /// </summary>
        ESwitch = 0x02,
        /// <summary>
        /// Feedback monitoring category for interlock
        /// </summary>
        Feedback = 0x03,
        /// <summary>
        /// GuardSwitch Category
        /// </summary>
        GSwitch = 0x04,
        /// <summary>
        /// Light Curtain Category
        /// </summary>
        LightCurtain = 0x05,
        /// <summary>
        /// Muting Category
        /// </summary>
        Muting = 0x06,
        /// <summary>
        /// Reset Category
        /// </summary>
        Reset = 0x07,
        /// <summary>
        /// Restart Category
        /// </summary>
        Restart = 0x08,
        /// <summary>
        /// Safety mats category
        /// </summary>
        SafetyMats = 0x09,
        /// <summary>
        /// Single Wire Safety category
        /// </summary>
        SingleWire = 0x0A,
        /// <summary>
        /// Two hand category
        /// </summary>
        TwoHand = 0x0B,
        /// <summary>
        /// Alternative
        /// </summary>
        Alternative = 0x0C,
        /// <summary>
        /// Logic LLA
        /// </summary>
        LLA = 0x0D,
        /// <summary>
        /// Logic LLB
        /// </summary>
        LLB = 0x0E,
        /// <summary>
        /// Logic SOF
        /// </summary>
        SOF = 0x0F,
        /// <summary>
        /// Sensaguard Category
        /// </summary>
        SensaGuard = 0x10,
        /// <summary>
        /// Standard Signal Category
        /// </summary>
        StandardSignal = 0x11,
        /// <summary>
        /// Output loop safety
        /// </summary>
        OutputLoop = 0x12,
        /// <summary>
        /// Mode Selection
        /// </summary>
        ModeSelection = 0x13,
        /// <summary>
        ///  Status In
        /// </summary>
        StatusIn = 0x14,
        /// <summary>
        /// Lock Control
        /// </summary>
        LockControl = 0x15,
    }
}
