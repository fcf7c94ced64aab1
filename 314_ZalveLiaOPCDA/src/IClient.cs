/*
 * Abstracts a TCP client: an asynchronous connect by IP address and port, access to the raw and
 * the wrapped streams, and closing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Permissions;

namespace ZalveLia.OPC.DA
{
    // TCP communication interface
    internal interface IClient
    {
        [HostProtection(SecurityAction.LinkDemand, ExternalThreading = true)]
        IAsyncResult BeginConnect(IPAddress address, int port, AsyncCallback requestCallback, object state);
        IIsaNetworkStream GetIsaNetworkStream();
        NetworkStream GetNetworkStream();
        void Close();
    }
}
