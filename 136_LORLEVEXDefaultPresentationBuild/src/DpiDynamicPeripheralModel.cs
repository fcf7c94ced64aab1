/*
 * Exposes the dynamic peripherals of a DPI node as a repository item. The constructor reads the
 * peripheral class from the node's primary module, wraps each item in a DpiDynamicPeripheral bound
 * to the host connection, and subscribes to port-management updates. When an update reports an id
 * change on original port 0, the list is disposed and rebuilt, and ModelChanged fires.
 * UpdateToSourceObject writes back the port arrangement without the ports whose online database is
 * missing. It then writes the port selection parameters for those same peripherals, passing one
 * UpdatedDataSet to both steps.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    ///     Dpi dynamic peripheral model
    /// </summary>
    public class DpiDynamicPeripheralModel : IDynamicPeripherals, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        /// <summary>
        ///     Creates a new model.
        /// </summary>
        /// <param name="nodeWithHostConnection"></param>
        public DpiDynamicPeripheralModel(NodeWithHostConnection nodeWithHostConnection)
        {
            m_connection = nodeWithHostConnection.Connection;

            // If the primary module has no dynamic-peripheral data, construction stops here.
            // m_node, the list and the updater stay null, and IsSupported returns false, so the
            // builder discards this model.
            if (!nodeWithHostConnection.Node.PrimaryModule.Data.TryGetValue(out m_dynamicPeripheralClass))
            {
                return;
            }

            m_node = (IDpiNode) nodeWithHostConnection.Node;

            m_dynamicPeripherals = new List<IDynamicPeripheral>();

            foreach (IDpiDynamicPeripheralItem item in m_dynamicPeripheralClass.Items)
            {
                m_dynamicPeripherals.Add(new DpiDynamicPeripheral(item, nodeWithHostConnection.Connection));
            }

            // Subscribes to the node's port management with an infinite timeout; PortsChanged
            // receives each update.
            m_portsUpdater = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);
            
            m_portsUpdater.CallbackData = CallbackData.AllReturned;
        }

        /// <summary>
        ///     Gets if dynamic peripherals are supported.
        /// </summary>
        public bool IsSupported
        {
            get { return m_dynamicPeripheralClass.IsNotNull() && m_dynamicPeripheralClass.IsSupported; }
        }

        /// <summary>
        ///     Gets the dynamic peripherals.
        /// </summary>
        public List<IDynamicPeripheral> DynamicPeripherals
        {
            get { return m_dynamicPeripherals; }
        }

        public IEnumerable<IValidationRule> Rules
        {
            get { return new List<IValidationRule>(); }
        }

        public void RetrieveFromSourceObject()
        {
        }

        public void UpdateToSourceObject()
        {
            // Read once, and used both to build the filtered copy and as the argument for the
            // parameter step.
            var interesting = m_dynamicPeripheralClass.Node.PortManagement.Data.Value;

            var missingDbPorts = LORLEVEX.Utilities.CollectionExtensions.ToHashSet(DynamicPeripherals.Where(a => a.IsOnlineDatabaseMissing).Select(a => a.PortNumber));

            // Example: with ports 1, 2 and 3, where the peripheral on port 2 is missing its online
            // database, the new arrangement keeps ports 1 and 3. The primary and connected ports
            // are copied unchanged.
            var ports = interesting.Ports.Where(a => !missingDbPorts.Contains(a.Key)).ToDictionary(a => a.Key, a => a.Value);
            FullPortArrangement newData = new FullPortArrangement(ports, m_dynamicPeripheralClass.Node.PortManagement.Data.Value.PrimaryPort, m_dynamicPeripheralClass.Node.PortManagement.Data.Value.ConnectedPort);


            // The port arrangement and the parameter writes go into this same data set, which is
            // disposed when the block ends.
            using (UpdatedDataSet dataSet = new UpdatedDataSet(m_node))
            {
                m_node.PortManagement.SetData(newData, DateTime.UtcNow, dataSet);

                SetDynamicPeripheralSettings(interesting, dataSet);
            }
        }

        /// <summary>
        /// Handles only the peripherals whose online database is missing. For each one, the primary
        /// selection's value is converted through its parameter's GetInternalValue and stored on
        /// that parameter; the secondary selection is written the same way when it is supported.
        /// </summary>
        private void SetDynamicPeripheralSettings(FullPortArrangement currentArrangement, UpdatedDataSet dataSet)
        {
            foreach (var item in DynamicPeripherals.Where(a => a.IsOnlineDatabaseMissing))
            {
                var pd = m_dynamicPeripheralClass.Node.PrimaryModule.Parameters;

                var primarySelection = item.PrimaryPortSelection;
                pd.Items[primarySelection.Parameter].InternalValue.SetData(pd.Items[primarySelection.Parameter].GetInternalValue(primarySelection.Value), DateTime.UtcNow, dataSet);

                if (item.IsSecondaryPortSupported)
                {
                    var secondarySelection = item.SecondaryPortSelection;
                    pd.Items[secondarySelection.Parameter].InternalValue.SetData(pd.Items[secondarySelection.Parameter].GetInternalValue(secondarySelection.Value), DateTime.UtcNow, dataSet);
                }
            }
        }

        #region INotifyPropertyChanged
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }
        #endregion

        private IDpiDynamicPeripheralClass m_dynamicPeripheralClass;
        private IDpiNode m_node;
        private List<IDynamicPeripheral> m_dynamicPeripherals;
        private LORLEVEX.Utilities.Message.IConnection m_connection;
        private SingleUpdater m_portsUpdater;

        private void PortsChanged(Datum<FullPortArrangement> arg1, UpdateInfo arg2)
        {
            // The list is rebuilt only when a change has an id change with original port 0; every
            // other port update is ignored.
            if (arg1.Value.Changes.Any(x => x.HasIdChange && (x.OriginalPort == 0)))
            {
                // Old peripherals are disposed where they implement IDisposable, before the list
                // is replaced.
                foreach (var dp in m_dynamicPeripherals)
                {
                    (dp as IDisposable)?.Dispose();
                }

                m_dynamicPeripherals = new List<IDynamicPeripheral>();

                // Re-read from the primary module's DynamicPeripheral property, not through the
                // constructor's TryGetValue.
                m_dynamicPeripheralClass = m_node.PrimaryModule.DynamicPeripheral;
             
                foreach (IDpiDynamicPeripheralItem item in m_dynamicPeripheralClass.Items)
                {
                    m_dynamicPeripherals.Add(new DpiDynamicPeripheral(item, m_connection));
                }

                // Raised after the new list is in place, so handlers that read DynamicPeripherals
                // see the rebuilt list.
                m_modelChangedEventArgs.Invoke(this, EventArgs.Empty);
            }

        }
    }
}
