namespace NORSAREX.Enums
{
    /// <summary>Connection plug-in fitted on the transmitter; 0 (none) is not a member.</summary>
    public enum ConnectionPluginTxType
    {
        Tdx = 1,
        TxSsi,
        LA_9Z_EX_Set_Start_Fixed_Tx,
        LA_9Z_EX_Set_Start_PassThrough_Tx,
        LA_9Z_EX_Start_EDM_Bypass_GPIO_Tx
    }
}
