/*
 * Callback type that receives an IP address as a string.
 */
namespace ZalveLia.OPC.DA
{
    internal delegate void ConnectToIpEventHandler(string theIpAddress);
}
