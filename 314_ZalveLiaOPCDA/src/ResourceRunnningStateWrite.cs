/*
 * Signed-byte commands that change a resource's run state; 7 has no member.
 */
namespace ZalveLia.OPC.DA
{
    public enum ResourceRunnningStateWrite : sbyte
    {
        CONTINUE_TO_NEXT_CYCLE = 1,// monitoring mouese controlled
        STEP = 2,
        STEP_INTO = 3,
        STEP_AND_CONTINUE = 4,
        SKIP_TO_NEXT_CYCLE = 5,
        STOP = 6,
        START = 8,

    }
}
