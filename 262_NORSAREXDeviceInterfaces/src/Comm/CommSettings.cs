/*
 * UseSimulator is never assigned here, so it stays false.
 */
namespace NORSAREX.Device.Interfaces.Comm
{
	public static class CommSettings
	{
		public static readonly bool UseSimulator;

		static CommSettings() {
		}
	}
}
