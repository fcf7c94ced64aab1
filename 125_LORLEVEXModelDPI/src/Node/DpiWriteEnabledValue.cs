/*
 * Tracks whether the node may be written, based on the write mask in the peripheral-ports data of
 * the node's primary module. Two subscriptions keep the value current. One follows the node's port
 * arrangement: it drops the cached peripheral-ports class and re-evaluates. The other follows the
 * write mask itself. GetWriteEnableForWriteMask turns each mask into a DpiWriteEnable. SetData
 * then asks the node to refresh its can-write state whenever CanWrite flips, and the node's
 * TestCanWrite event reads the stored result. SyncRoot guards all of this state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.Node
{
    class DpiWriteEnabledValue : BasicChangingData<DpiWriteEnable, IDpiNode>, IDpiWriteEnabledValue
    {
        internal const string PathName = "WriteEnabled";

        /// <summary>
        /// m_portSync follows the node's PortManagement. m_maskSync follows WriteMaskActive on the
        /// cached class and is replaced whenever that cache is rebuilt.
        /// </summary>
        private SingleSync m_portSync;
        private SingleSync m_maskSync;
        private IDpiPeripheralPortsClass m_periphPorts;

        public IDpiPeripheralPortsClass PeriphPort
        {
            get
            {
                lock (this.SyncRoot)
                {
                    if (m_periphPorts.IsNull())
                    {
                        // While there is no primary module, or it lacks the class, this returns
                        // null and creates no mask subscription, so the next access tries again.
                        if (this.Manager.PrimaryModule.IsNull() ||
                            !this.Manager.PrimaryModule.Data.TryGetValue(out m_periphPorts))
                        {
                            return null;
                        }

                        // The previous subscription is closed first so that only one mask
                        // subscription stays alive.
                        if (m_maskSync.IsNotNull())
                        {
                            m_maskSync.Close();
                        }

                        // TryGetValue has already filled m_periphPorts, so this re-entrant call
                        // returns it directly; a C# lock is re-entrant on the same thread.
                        IDpiPeripheralPortsClass temp = this.PeriphPort;
                        if (temp.IsNotNull())
                        {
                            m_maskSync = SingleSync.Create<PortMaskFlags>(temp.WriteMaskActive, SyncMaskUpdate);
                        }
                    }

                    return m_periphPorts;
                }
            }
        }

        public DpiWriteEnabledValue(IDpiNode owner) :
            base(owner, PathName)
        {
            // Reading the property resolves the cache and starts the mask subscription before the
            // port subscription exists. The returned value itself is not used.
            var temp = this.PeriphPort;
            m_portSync = SingleSync.Create<FullPortArrangement>(owner.PortManagement, SyncPortUpdate);
            owner.TestCanWrite += Owner_TestCanWrite;
        }

        private void SyncPortUpdate(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            lock (this.SyncRoot)
            {
                // Clearing the cache forces PeriphPort to look the class up again for the new port
                // arrangement.
                m_periphPorts = null;
                if (m_maskSync.IsNotNull())
                {
                    m_maskSync.Close();
                }

                IDpiPeripheralPortsClass temp = this.PeriphPort;
                if (temp.IsNotNull())
                {
                    // The value is re-evaluated at once with the current mask instead of waiting
                    // for the next mask change.
                    SyncMaskUpdate(temp.WriteMaskActive.Data, updater);
                }
            }
        }

        public override IReadable ReadSource
        {
            // Reads go to the write mask's source, and the setter ignores any assigned value.
            get { return this.PeriphPort?.WriteMaskActive.ReadSource; }
            set { }
        }

        private void Owner_TestCanWrite(object sender, TestCanWriteEventArgs e)
        {
            DpiWriteEnable temp = this.Data.Value;
            // Only a blocked state contributes: its WriteResult is combined into the event's
            // CanWrite with |=.
            if (!temp.CanWrite)
            {
                e.CanWrite |= temp.WriteResult;
            }
        }

        private void SyncMaskUpdate(Datum<PortMaskFlags> data, UpdatedDataSet updater)
        {
            lock (this.SyncRoot)
            {
                if (updater.HasBeenUpdatedLess(this, this.PeriphPort.WriteMaskActive))
                {
                    this.SetData(GetWriteEnableForWriteMask(data), updater);
                }
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            lock (this.SyncRoot)
            {
                // CanWrite is compared before base.SetData replaces the stored datum, so
                // RefreshCanWrite runs only when the flag actually flips.
                bool anythingChange = this.Data.Value.CanWrite != ((Datum<DpiWriteEnable>)data).Value.CanWrite;
                bool result = base.SetData(data, updater);

                if (anythingChange)
                {
                    this.Manager.RefreshCanWrite();
                }

                return result;
            }
        }

        public override Datum<DpiWriteEnable> GetData(DpiWriteEnable value, DateTime utcTimeStamp)
        {
            return new Datum<DpiWriteEnable>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get { return Resources.WriteEnabledDescription; }
        }

        public override Datum<DpiWriteEnable> Default
        {
            // The default is a success result stamped DateTime.MinValue, so the node counts as
            // writable until a mask says otherwise.
            get { return this.GetData(new DpiWriteEnable(Result.GetSuccessResult()), DateTime.MinValue); }
        }

        private Datum<DpiWriteEnable> GetWriteEnableForWriteMask(Datum<PortMaskFlags> syncToData)
        {
            IDpiPeripheralPortsClass periphPort = this.PeriphPort;

            // When offline or with no connected module, the node is treated as writable, stamped
            // with the mask update's time.
            if (this.Manager.Connection.IsOffline() || this.Manager.ConnectedModule.IsNull())
            {
                return this.GetData(new DpiWriteEnable(Result.GetSuccessResult()), syncToData.UtcTimeStamp);
            }

            if (periphPort.IsNull() || !periphPort.WriteMaskActive.IsSupported)
            {
                // Without a supported mask, the previous decision is kept and only its timestamp
                // is moved.
                return this.Data.ChangeTime(syncToData.UtcTimeStamp);
            }

            bool inBootMode;
            IDpiPort connectedFullPort = this.Manager.GetPort(this.Manager.ConnectedModule, out inBootMode);
            int connectedPortIndex = connectedFullPort.Number;
            // Port 0 is tested against bit 15. For example, port 2 tests 1 << 2 = 0x0004, while
            // port 0 tests 0x8000.
            if (connectedPortIndex == 0)
            {
                connectedPortIndex = 15;
            }
            
            PortMaskFlags portMask = syncToData.Value;
            if (portMask.HasFlag((PortMaskFlags)(1 << connectedPortIndex)))
            {
                return this.GetData(new DpiWriteEnable(Result.GetSuccessResult()), syncToData.UtcTimeStamp);
            }

            StringBuilder maskedPorts = new StringBuilder();
            List<string> messages = new List<string>();
            // Lists every set bit position from 0 to 15 as a number. For example, mask 0x000A
            // gives "1, 3, " in a culture whose list separator is ",".
            for (int i = 0; i < 16; i++)
            {
                if (((ushort)portMask & (1 << i)) != 0)
                {
                    maskedPorts.Append(i.ToString(CultureInfo.CurrentCulture));
                    maskedPorts.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                    maskedPorts.Append(" ");
                }
            }

            if (maskedPorts.Length > 0)
            {
                // Removes the trailing separator and space, so "1, 3, " becomes "1, 3".
                maskedPorts.Length -= CultureInfo.CurrentCulture.TextInfo.ListSeparator.Length + 1;
                messages.Add(string.Format(CultureInfo.CurrentCulture, Resources.WriteMaskBlock_Solution1, maskedPorts.ToString()));
            }

            // The second suggestion is always added, so the message list is never empty.
            messages.Add(Resources.WriteMaskBlock_Solution2);

            // The blocking message is formatted with connectedPortIndex, so port 0 appears in it
            // as 15.
            return this.GetData(new DpiWriteEnable(new Result(
                 "connected port can't be masked",
                 DescriptionHelper.ErrorWritingHeader(this),
                 string.Format(CultureInfo.CurrentCulture, Resources.WriteMaskBlock_Message, connectedPortIndex),
                 null,
                 messages)), syncToData.UtcTimeStamp);
        }
    }
}
