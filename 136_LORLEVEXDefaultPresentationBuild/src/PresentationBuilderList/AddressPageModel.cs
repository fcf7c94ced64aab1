/*
 * Supplies the address page of a drive node: a port list with one AddressPortModel for each node
 * port whose router is present and supported, and a CanWrite flag. CanWrite is read from the node
 * at construction and read again each time the node raises CanWriteRefreshed, which also raises
 * the property change. Ports are loaded once, in the constructor.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.ObjectModel;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
    public class AddressPageModel : NotifyPropertyChanged, IAddressPageModel, IPortCollection, IRepositoryItem
    {
        private IStdDriveNode m_node;

        public ObservableCollection<IPort> PortCollection
        {
            get { return m_ports; }
        }

        public bool CanWrite { get; private set; }
        /// <summary>
        /// Plain auto-property setters: changing these raises no PropertyChanged.
        /// </summary>
        public bool ShowCopyAddressWarning { get; set; }
        public bool IsModuleIPEnabled { get; set; }

        private readonly ObservableCollection<IPort> m_ports = new ObservableCollection<IPort>();

        public AddressPageModel(IStdDriveNode node)
        {
            m_node = node;
            m_node.CanWriteRefreshed += Node_CanWriteRefreshed;
            // Set before any subscriber exists, so no change notification is raised here.
            CanWrite = m_node.CanWrite(null, null).IsSuccess();

            ShowCopyAddressWarning = false;
            IsModuleIPEnabled = true;

            LoadAddressPorts();
        }

        private void LoadAddressPorts()
        {
            m_ports.Clear();
            IStdDriveRouterClass routerClass;
            // A null or empty port map leaves the list empty.
            if (!m_node.Ports.IsNullOrEmpty())
            {
                foreach (var module in m_node.Ports.Select(x => x.Value))
                {
                    // Ports without a router, or with an unsupported one, are skipped.
                    if (module.TryGetRouter(out routerClass))
                    {
                        if (routerClass.IsSupported)
                        {
                            m_ports.Add(new AddressPortModel(routerClass));
                        }                       
                    }
                }
            }
        }

        private void Node_CanWriteRefreshed(object sender, EventArgs e)
        {
            if (m_node.CanWrite(null, null).IsSuccess())
            {
                CanWrite = true;
            }
            else
            {
                CanWrite = false;
            }

            RaisePropertyChanged(nameof(CanWrite));
        }
    }
}
