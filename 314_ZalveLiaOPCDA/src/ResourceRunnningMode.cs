/*
 * Byte-sized run modes of a resource, numbered 0 to 6.
 */
namespace ZalveLia.OPC.DA
{
    public enum ResourceRunnningMode : byte
    {
		KILLED     = 0, // DSA client logic values
		IDLE       = 1,
		RUNNING_CONTINUOUSLY = 2,
		RUNNING_ONE_CYCLE = 3,
		STOP_CYCLE_BREAK	= 4,
		STOP_STEP_BREAK	     = 5,
		STOP_ERROR = 6,
    }
}
