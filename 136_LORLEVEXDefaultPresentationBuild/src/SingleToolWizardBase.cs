using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using WizardPort = LORLEVEX.DrivePresentationModels.WizardPort;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Base class for wizard tool.
    /// </summary>
    public class SingleToolWizardBase : NotifyPropertyChanged, ISingleTool
    {
        private IWizardBrowser m_wizardBrowser;
        private INode m_node;

        /// <summary>
        /// Command executed by the tool
        /// </summary>
        public ICommand Command { get; set; }

        /// <summary>
        /// Image for the tool
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Boolean determining whether the tool will be enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Tool Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tooltip specific to the tool
        /// </summary>
        public string CustomToolTip { get; set; }

        /// <summary>
        /// Search string to use when finding wizard through list
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// Wizard for single tool
        /// </summary>
        public IWizardInstance Wizard { get; set; }

        /// <summary>
        /// SingleToolWizardBase constructor
        /// </summary>
        /// <param name="node">node tool is based off of</param>
        public SingleToolWizardBase(INode node)
        {
            Command = new RelayCommand(ExecuteTool);
            // The browser is captured once here; ExecuteTool relies on it being non-null.
            m_wizardBrowser = WizardBrowseReference.GetWizardBrowser();
            m_node = node;
        }

        private void ExecuteTool(object obj)
        {
            UdcHostAppType hostType = DetermineHostAppType();

            // Only get the ICompatibleWizard if it has not been set
            if (Wizard == null)
            {
                List<ICompatibleWizard> wizardList = new List<ICompatibleWizard>();

                m_wizardBrowser.GetListOfWizards(m_node.PrimaryModule, (int)LORLEVEX.DrivePresentationModels.WizardType.Other, hostType, true, out wizardList);


                // First wizard whose class contains SearchString; a null SearchString makes
                // Contains throw ArgumentNullException. With no match, Wizard stays null and the
                // next run searches again.
                ICompatibleWizard selectedWizard = wizardList.Find(x => x.Class.Contains(SearchString));

                if (selectedWizard != null)
                {
                    IList<WizardPort> ports = UpdatePortsList(selectedWizard.PortsList);

                    Wizard = new WizardInstance(
                        selectedWizard.Description,
                        selectedWizard.DescriptionTip,
                        selectedWizard.WizardType,
                        selectedWizard.Assembly,
                        selectedWizard.Class,
                        selectedWizard.SupportedConnections,
                        ports,
                        selectedWizard.AccessMode);
                }
            }

            // If we have the wizard then launch the wizard.
            if (Wizard != null)
            {
                // The launch result code is discarded.
                m_wizardBrowser.LaunchWizard(null, m_node.PrimaryModule, hostType, Wizard, out int result);
            }
        }

        private IList<WizardPort> UpdatePortsList(List<byte> portsList)
        {
            IList<WizardPort> ports = new List<WizardPort>();
            // Only standard drive nodes expose ports, so any other node gets an empty port list.
            var stdDriveNode = m_node as LORLEVEX.Model.StdDrive.Node.IStdDriveNode;
            var isNull = RefEqualityExtensions.IsNull(stdDriveNode);
            if (isNull)
            {
                return new List<WizardPort>();
            }

            // Each byte is used directly as an index into Ports, so an index the node lacks
            // throws.
            foreach (byte portIndex in portsList)
            {
                // moduleData is read but never used.
                LORLEVEX.Model.StdDrive.IStdDriveModuleData moduleData = stdDriveNode.Ports[portIndex].DeviceInfo;
                string portDescription = stdDriveNode.Utility.GetDescription(stdDriveNode.Ports[portIndex]);
                ports.Add(new WizardPort(portDescription, portIndex));
            }

            return ports;
        }

        /// <summary>
        /// Determines tool host app type.
        /// </summary>
        public static UdcHostAppType DetermineHostAppType()
        {

            // Only the workbench host gets its own type; every other host is treated as a drive tool.
            if (UdcHost.HostId.BaseIdType == HostType.DrivesCCW)
            {
                return UdcHostAppType.CCW;
            }
            else
            {
                return UdcHostAppType.DriveTools;
            }

        }
    }
}
