namespace NORSAREX.Enums
{
    /// <summary>Connection plug-in fitted on the receiver.</summary>
    public enum ConnectionPluginRxType
    {
        /// <summary>
        /// The 450L plug-ins first: the system information file keeps the Rx plug-in in the low
        /// four bits of the bottom plug-in type (15 marking an unknown one).
        /// </summary>
        LA_9Z_EX_Set_Start_Dynamic_Rx = 1,
        LA_9Z_EX_Start_EDM_Blanking_Rx,
        LA_9Z_EX_Start_EDM_Blanking_T3_Rx,
        LA_9Z_EX_Start_EDM_Bypass_GPIO_Rx,
        LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx,
        OnOff,
        Blanking,
        Muting,
        PDA,
        Rdx,
        RxSsi,
        RX84,
        RX85,
        RX94,
        RX95 = 16,
        CP_RX15_RX55,
        DSR4_V2Rx,
        EDMNotProtective,
        UniversalNotProtective
    }
}
