/*
 * Downloads configuration to the ports of a DPI node, either one module half at a time or through
 * each port's combined CIP download. The public entry points first check an optional port list
 * against the node's Ports. The caller's task token is then split into weighted sub-tokens so that
 * progress is shared across ports. Ports are processed in the given order, with a cancellation
 * check before each one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;

namespace LORLEVEX.Model.DPI.Node
{
    class DpiDownloadNode : IDpiDownloadNode
    {
        IDpiNode m_owner;
        public DpiDownloadNode(IDpiNode owner)
        {
            m_owner = owner;
        }

        public IDpiNode Manager { [DebuggerStepThrough] get { return m_owner; } }

        public void SynchronousWrite(TaskToken token, DpiDownloadOptions options)
        {
            PerformDownload(token, options, m_owner.Ports.Keys);
        }

        public void SynchronousWrite(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> ports)
        {
            // Every port is checked before any download starts, so one unknown port number throws
            // ArgumentOutOfRangeException and nothing is written.
            foreach (byte i in ports)
            {
                if (!m_owner.Ports.ContainsKey(i))
                {
                    throw new ArgumentOutOfRangeException("ports", "Ports contains a port that is not in this Node");
                }
            }

            PerformDownload(token, options, ports);
        }

        public void SynchronousCipWrite(TaskToken token, DpiDownloadOptions options)
        {
            PerformCipDownload(token, options, m_owner.Ports.Keys);
        }

        public void SynchronousCipWrite(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> ports)
        {
            foreach (byte i in ports)
            {
                if (!m_owner.Ports.ContainsKey(i))
                {
                    throw new ArgumentOutOfRangeException("ports", "Ports contains a port that is not in this Node");
                }
            }

            PerformCipDownload(token, options, ports);
        }

        private void PerformDownload(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> initialPorts)
        {
            List<uint> tokenWorkerLoad = new List<uint>();
            // The ports are copied into a list so that the weighting loop and the download loop
            // walk the same sequence.
            List<byte> ports = new List<byte>(initialPorts);
            foreach (byte i in ports)
            {
                // Port 0 gets one sub-token weighted 100, and any other port gets 20, plus a
                // second 20 when the port is dual. For example, ports {0, dual 1, 2} give [100,
                // 20, 20, 20], which the download loop consumes in order through count.
                if (i == 0)
                {
                    tokenWorkerLoad.Add(100);
                }
                else
                {
                    tokenWorkerLoad.Add(20);
                    if (this.Manager.Ports[i].IsDual)
                    {
                        tokenWorkerLoad.Add(20);
                    }
                }
            }
            IList<TaskToken> tokens = token.Split(tokenWorkerLoad);

            int count = 0;
            foreach (byte i in ports)
            {
                // Cancellation is checked only between ports, so a port that has already started
                // is not interrupted here.
                token.ThrowIfEnding();

                IDpiPort port = m_owner.Ports[i];

                // The default order is Real then Virtual, and the catalog's VirtualSideFirst flag
                // swaps it. If the default module has no device info, the ?. chain yields null,
                // the comparison with true is false, and the default order stays.
                IDpiModule[] modules = new IDpiModule[] { port.Real, port.Virtual };
                if (((IModuleNode)port.DefaultModule).Data.GetValueOrDefault<IDpiDeviceInfoClass>()?.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.VirtualSideFirst) == true)
                {
                    modules = new IDpiModule[] { port.Virtual, port.Real };
                }

                // A null half is skipped without using a sub-token, so count advances only for
                // halves that are actually handled.
                if (modules[0].IsNotNull())
                {
                    DownloadHalfPort(tokens[count], modules[0], options);
                    count++;
                }
                if (modules[1].IsNotNull())
                {
                    DownloadHalfPort(tokens[count], modules[1], options);
                    count++;
                }
            }
        }

        private static void DownloadHalfPort(TaskToken token, IDpiModule module, DpiDownloadOptions options)
        {
            IDpiDeviceInfoClass deviceInfo;
            // A half that has no device info or reports boot mode is skipped. It still reports
            // progress 1 on its sub-token, with an empty message.
            if (!((IModuleNode)module).Data.TryGetValue(out deviceInfo) ||
                DpiInterpreter.IsInBootMode(deviceInfo.SupportBits.Data.Value))
            {
                token.Progress.Report(1, string.Empty);
                return;
            }
            // The Piecemeal download option is forwarded as a plain bool.
            deviceInfo.DownloadPort.Write(token, options.HasFlag(DpiDownloadOptions.Piecemeal));
            token.Progress.Report(1);
        }

        private void PerformCipDownload(TaskToken token, DpiDownloadOptions options, IEnumerable<byte> initialPorts)
        {
            List<uint> tokenWorkerLoad = new List<uint>();
            List<byte> ports = new List<byte>(initialPorts);
            foreach (byte i in ports)
            {
                // Here each port gets exactly one sub-token, because one call handles the whole
                // port: 100 for port 0, 40 for a dual port, and 20 otherwise. For example, ports
                // {0, dual 1, 2} give [100, 40, 20].
                if (i == 0)
                {
                    tokenWorkerLoad.Add(100);
                }
                else if (this.Manager.Ports[i].IsDual)
                {
                    tokenWorkerLoad.Add(2 * 20);
                }
                else
                {
                    tokenWorkerLoad.Add(20);
                }
            }
            IList<TaskToken> tokens = token.Split(tokenWorkerLoad);

            int count = 0;
            foreach (byte i in ports)
            {
                token.ThrowIfEnding();

                IDpiPort port = m_owner.Ports[i];
                // The download goes through the default module's device info, and the full options
                // are passed to the dual-port CIP call.
                port.DefaultModule.DeviceInfo.DownloadPort.CipDownloadDualPort(tokens[count], options);
                count++;
            }
        }
    }
}
