/*
 * Checks whether a host at a given IP address answers ICMP echo requests, trying up to a given
 * number of times. Send parses the address once and then calls PrivateSend for each attempt. Every
 * attempt reuses the one Ping instance this object holds, and each failed attempt is logged with
 * the caller tag.
 */
namespace EvvoLor.IsaComThread
{
    using System.Net;
    using System.Net.NetworkInformation;
    using log4net;

    /// <summary>
    ///  Summary description for PingExtender.
    /// </summary>
    internal class PingExtender
    {
        private readonly string _callerNameInfo;
        private readonly ILog _log;
        private readonly Ping _ping = new Ping();

        public PingExtender(ILog log, string callerNameInfo)
        {
            _log = log;
            _callerNameInfo = callerNameInfo;
        }

        public bool Send(string address, int timeout, int retries)
        {
            // A retry count of zero sends no ping at all and reports the host as reachable.
            if (retries == 0)
            {
                return true;
            }

            // IPAddress.Parse throws FormatException for a string that is not an IP address,
            // before any ping is sent.
            IPAddress iAddress = IPAddress.Parse(address);
            // Stops at the first reply. If the first two replies fail and the third succeeds with
            // retries 3, three pings go out and true is returned. A negative count sends nothing
            // and returns false.
            for (int ii = 0; ii < retries; ii++)
            {
                if (PrivateSend(iAddress, timeout))
                {
                    return true;
                }
            }
            return false;
        }

        private bool PrivateSend(IPAddress address, int timeout)
        {
            var result = _ping.Send(address, timeout);
            if (result != null)
            {
                if (result.Status != IPStatus.Success)
                {
                    // The logger is optional, so every log call is guarded.
                    if (_log != null)
                    {
                        _log.Info(string.Format("{0}:  IP:{1}, Did not respond to PING", _callerNameInfo, address));
                    }
                    return false;
                }
            }
            else
            {
                if (_log != null)
                {
                    _log.Info(string.Format("{0}:  IP:{1}, Could not send a PING", _callerNameInfo, address));
                }
                return false;
            }

            return true;
        }
    }
}
