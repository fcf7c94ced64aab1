/*
 * Declares the delegate type for handlers that receive one log message string.
 */
namespace TELVEVIO.Protocol.CIP
{
    public delegate void DelegateLogMessage(string text);
}
