/*
 * Interval and reload values stored as public static non-readonly longs, so any code can change
 * them at run time; their units are not stated.
 */
namespace NORSAREX.Device.Interfaces.Comm
{
	public static class ScannerConst
	{
		public static long TimerIntervalQuantum = 166L;

		public static long FastInternal = 300L;

		public static long HighDemandInterval = 100L;

		public static long LowInternal = 1000L;

		public static long ResponseTimeReloadAfterConnected = 9000L;

		public static long ResponseTimeReloadAfterConfirmed = 1500L;

		public static long ResponseTimeReloadAfterTaught = 5000L;
	}
}
