/*
 * Lists the supported baud rates; each member's value is its rate, so BR_9600 is 9600.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    public enum BaudRate : uint
    { BR_1200 = 1200,
      BR_2400 = 2400,
      BR_4800 = 4800,
      BR_9600 = 9600,
      BR_19200 = 19200,
      BR_38400 = 38400 }
}
