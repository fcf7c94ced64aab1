namespace ZalveLia.OPC.DA
{
	// various constants to control the behaviour of the commThread
	// it also controls how much information is available to the DSA to refresh the opc items
	public enum ThreadCommandStatus
	{
        /// <summary>
        /// KILLED is zero, so a status that was never set reads as KILLED.
        /// </summary>
        KILLED = 0,
        RUNNING = 1,
        IDLE = 2,
	}
}
