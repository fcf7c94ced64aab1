/*
 * Holds a connection object and its network stream, both settable.
 */
namespace ZalveLia.OPC.DA
{
    internal interface IConnectionProvider
    {
        object Connection { get; set; }

        IIsaNetworkStream Stream { get; set; }
        
    }
}
