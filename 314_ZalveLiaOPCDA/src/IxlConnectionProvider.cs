/*
 * Carries a connection object and its IIsaNetworkStream as settable properties for
 * IConnectionProvider.
 */
namespace ZalveLia.OPC.DA
{
    using System.Net.Sockets;

    internal class IxlConnectionProvider: IConnectionProvider
    {
        #region Public Properties

        public object Connection { get; set; }

        public IIsaNetworkStream Stream { get; set; }

        #endregion
    }
}
