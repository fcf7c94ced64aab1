/*
 * Lists the communication and resource states as byte values 0 to 12 in declaration order, so each
 * state fits in one byte.
 */
namespace ZalveLia.OPC.DA
{
    public enum IsaCommunicationState : byte
    {
        IsaComState_INITIAL,
        IsaComState_NOT_CONNECTED,
        IsaComState_HALF_CONNECTED,
        IsaComState_CONNECTED,
        IsaComState_RES_RUNNING,
        IsaComState_RES_NOT_RUNNING,
        IsaComState_RES_STATE_MONITOR,
        IsaComState_RES_KILLED,
        IsaComState_RETRY_CONNECTION,
        IsaComState_TOGGLE_IP_FAST,
        IsaComState_TOGGLE_IP_SLOW,
        IsaComState_NO_TARGET_ALIVE,
        IsaComState_STOPPED,
    }
}
