/*
 * Writes the configuration of a DSI node's ports to the device one port after another, through
 * either each port's download adapter or its CIP download. The caller's task token is split into
 * one share per port, weighted so the main port takes most of the progress. A port whose module
 * data holds no IDsiDeviceInfoClass is skipped, and its share is marked complete.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    class DsiDownloadNode : IDsiDownloadNode
    {
        private DsiNode m_owner;

        public DsiDownloadNode(DsiNode owner)
        {
            m_owner = owner;
        }

        public IDsiNode Manager
        {
            get { return m_owner; }
        }

        public void SynchronousWrite(TaskToken token)
        {
            PerformDownload(token, m_owner.Ports.Keys);
        }

        /// <summary>
        /// Every requested port is checked before anything is written, so an unknown port aborts
        /// the whole call before any download starts.
        /// </summary>
        public void SynchronousWrite(TaskToken token, IEnumerable<byte> ports)
        {
            //Validation
            foreach (var p in ports)
            {
                if (!m_owner.Ports.ContainsKey(p))
                {
                    throw new ArgumentOutOfRangeException("ports", "Ports contains a port that is not in this Node");
                }
            }

            PerformDownload(token, ports);
        }

        public void SynchronousCipWrite(TaskToken token)
        {
            PerformCipDownload(token, m_owner.Ports.Keys);
        }

        public void SynchronousCipWrite(TaskToken token, IEnumerable<byte> ports)
        {
            //Validation
            foreach (var p in ports)
            {
                if (!m_owner.Ports.ContainsKey(p))
                {
                    throw new ArgumentOutOfRangeException("ports", "Ports contains a port that is not in this Node");
                }
            }

            PerformCipDownload(token, ports);
        }

        /// <summary>
        /// On a multi-drive node port 5 weighs 20 and every other port 100; otherwise port 0 weighs
        /// 100 and the rest 20. Example: ports 0, 1 and 2 on a single drive give 100, 20 and 20, so
        /// port 0 takes 100/140, about 71 percent, of the bar.
        /// </summary>
        private void PerformDownload(TaskToken token, IEnumerable<byte> ports)
        {
            var progress = new List<uint>();
            var modules = Manager.Ports;

            var progressSteps = new List<uint>();
            bool isMultidrive = m_owner.IsMultiDrive;
            foreach (var p in ports)
            {
                if (isMultidrive)
                {
                    progressSteps.Add(p == (byte)5u ? 20u : 100u);
                }
                else
                {
                    progressSteps.Add(p == (byte)0u ? 100u : 20u);
                }
            }

            var portSplit = token.Split(progressSteps);
            // The enumerator advances once per port, so its current sub-token matches the port in
            // the second loop. ports is enumerated twice and must yield the same sequence both
            // times.
            var splitEn = portSplit.GetEnumerator();
            foreach (var p in ports)
            {
                splitEn.MoveNext();
                // Checked on the parent token before each port, so cancellation takes effect
                // between ports, not inside one.
                token.ThrowIfEnding();
                var mod = modules[p];
                if (!mod.Data.TryGetValue<IDsiDeviceInfoClass>(out var device))
                {
                    splitEn.Current.Progress.Report(1.0, string.Empty);
                    continue;
                }

                device.DownloadPort.Write(splitEn.Current);
                splitEn.Current.Progress.Report(1.0);
            }
        }
        
        /// <summary>
        /// Uses the single-drive weights whatever the node type, and picks sub-tokens by position.
        /// The ports are first copied into a list so that both loops see the same sequence.
        /// </summary>
        private void PerformCipDownload(TaskToken token, IEnumerable<byte> initialPorts)
        {
            var progress = new List<uint>();
            var ports = new List<byte>(initialPorts);

            foreach (var p in ports)
            {
                progress.Add(p == (byte)0u ? 100u : 20u);
            }
            var portSplit = token.Split(progress);
            int portIndex = -1;
            
            IModule mod;
            IDsiDeviceInfoClass device;
            var logger = ((DataManager)m_owner).Connection;
            foreach (var p in ports)
            {
                portIndex++;
                // Checked on the port's own sub-token before that port is touched.
                portSplit[portIndex].ThrowIfEnding();
                mod = Manager.Ports[p];
                if (!mod.Data.TryGetValue<IDsiDeviceInfoClass>(out device))
                {
                    portSplit[portIndex].Progress.Report(1.0d);
                    continue;
                }

                device.DownloadPort.CipDownload(portSplit[portIndex]);
            }
        }
    }
}
