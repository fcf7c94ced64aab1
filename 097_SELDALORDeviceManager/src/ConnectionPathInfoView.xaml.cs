/*
 * Shows a device's network address and, in a popup, a text description of the communication path
 * to it, rebuilt from the device's connection whenever its saved connection changes. The
 * constructor builds an IDeviceConnection from the node, fills in the address, the path text and
 * the clear-path button visibility, then subscribes PathChanged to the node's SavedConnection so
 * the same values are refreshed later. GetPath chooses between two builders depending on whether
 * the connection reports duplicate comm types; both return a newline-separated string made from
 * resource formats. The control hides itself when the address is empty, and ClearPathCommand
 * removes the previous connection and hides it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents.StdDrive;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using LORLEVEX.Model.StdDrive.Router;
using System.Text;
using System.Globalization;
using System.Threading;
using LORLEVEX.Model.Core.UseComm;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for ConnectionPathInfoView.xaml
    /// </summary>
    public partial class ConnectionPathInfoView
    {
        /// <summary>
        /// Cached path text. The popup copies it only when it opens, so an open popup keeps the
        /// text it had when it was opened.
        /// </summary>
        private string m_path;
        /// <summary>
        /// Created only when a device connection could be built, so PathChanged never runs with a
        /// null m_deviceConnection.
        /// </summary>
        private SingleUpdater m_pathUpdater;
        private IDeviceConnection m_deviceConnection;
        /// <summary>
        /// Modules already written into the path are collected here. The list is cleared at the
        /// start of each path build.
        /// </summary>
        private List<CommModuleInfo> m_removedModules;

        public ConnectionPathInfoView(INode deviceNode)
        {
            InitializeComponent();
            m_removedModules = new List<CommModuleInfo>();
            SetImageIcon();
            // When this returns null, the address, path and updater steps are all skipped,
            // PathText stays null, and the check below hides the control if AddressText is empty.
            m_deviceConnection = DeviceConnection.BuildDeviceConnection(deviceNode);

            if (m_deviceConnection != null)
            {
                AddressText.Text = m_deviceConnection.GetNetworkAddress();
                m_path = GetPath();
                ClearPathControl.Visibility = ShowClearPath();
                // The fields are filled before subscribing; PathChanged repeats the same updates
                // for every later change to the saved connection.
                m_pathUpdater = SingleUpdater.Create<ConnectionInfo>(deviceNode.SavedConnection, Timeout.InfiniteTimeSpan, PathChanged);
            }
            if (AddressText.Text.IsNullOrEmpty())
            {
                Visibility = Visibility.Hidden;
            }
        }

        private void PathChanged(Datum<ConnectionInfo> data, UpdateInfo info)
        {
            AddressText.Text  = m_deviceConnection.GetNetworkAddress();
            m_path = GetPath();
            ClearPathControl.Visibility = ShowClearPath();
            // Unlike the constructor, this can make the control visible again, for example after
            // ClearPathCommand has hidden it.
            Visibility = AddressText.Text.IsNullOrEmpty() ? Visibility.Hidden : Visibility.Visible;
        }

        public string PathText
        {
            get { return m_path; }
        }

        private void SetImageIcon()
        {
            InfoImage.Source = DeviceManager.Resources.StatusInformation_16x.GetImageSource();
        }

        private string GetPath()
        {
            string path = string.Empty;

            List<CommModuleInfo> allCommModules = m_deviceConnection.GetCommModulesInfoList();
            if (m_deviceConnection.DuplicateCommTypes)
            {
                path = GetPathWithDuplicates(allCommModules);
            }
            else
            {
                path = GetPathWithNoDuplicates(allCommModules);
            }
            return path;
        }

        private string GetPathWithNoDuplicates(List<CommModuleInfo> modules)
        {
            StringBuilder strBuilder = new StringBuilder();
            // The header line comes first with no leading newline; each module line after it
            // starts with \n, and modules flagged IsConnectedModule are skipped.
            strBuilder.Append(string.Format(CultureInfo.CurrentCulture, DeviceManager.Resources.DirectToModulePath, m_deviceConnection.DirectToModulePath));

            foreach (CommModuleInfo CommModuleInfoItem in modules)
            {
                if (!CommModuleInfoItem.IsConnectedModule)
                {
                    strBuilder.Append("\n");
                    strBuilder.Append(NonDuplicateCommType(CommModuleInfoItem));
                }
            }
            return strBuilder.ToString();
        }

        private string GetPathWithDuplicates(List<CommModuleInfo> modules)
        {
            StringBuilder strBuilder = new StringBuilder();
            // Cleared on each build because PathChanged calls this again; entries gathered here
            // are removed from the passed-in list further down.
            m_removedModules.Clear();
            CommModuleInfo connectedModule = GetDuplicateConnectedModule(modules);
            m_removedModules.Add(connectedModule);

            // With no connected module no header is written, so the result then begins with \n.
            if (connectedModule != null)
            {
                strBuilder.Append(string.Format(CultureInfo.CurrentCulture, DeviceManager.Resources.DirectToModulePathWithComm, connectedModule.FamilyText, m_deviceConnection.DirectToModulePath));
            }
            
            if (m_deviceConnection.NumOfIP > 1)
            {
                strBuilder.Append(GetDuplicateCommModules(modules, NetworkType.EthernetIP));
            }

            if (m_deviceConnection.NumOfCNet > 1)
            {
                strBuilder.Append(GetDuplicateCommModules(modules, NetworkType.ControlNet));
            }

            if (m_deviceConnection.NumOfDNet > 1)
            {
                strBuilder.Append(GetDuplicateCommModules(modules, NetworkType.DeviceNet));
            }

            // Example: A (connected), B and C on EtherNet/IP and D on DeviceNet, with NumOfIP 3
            // and the other counts at most 1. The header names A, B and C get duplicate-format
            // lines, m_removedModules holds A, B and C, and only D is left for the plain format
            // below.
            foreach (var commModuleInfoItem in m_removedModules)
            {
                if (modules.Contains(commModuleInfoItem))
                {
                    modules.Remove(commModuleInfoItem);
                }         
            }
            
            if (modules.Count > 0)
            {
                foreach (CommModuleInfo CommModuleInfoItem in modules)
                {
                    strBuilder.Append("\n");
                    strBuilder.Append(NonDuplicateCommType(CommModuleInfoItem));
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// The three branches run the same search, so the result is the first module with
        /// IsConnectedModule whenever any of the three counts exceeds 1, and null otherwise.
        /// </summary>
        private CommModuleInfo GetDuplicateConnectedModule(List<CommModuleInfo> modules)
        {
            if (m_deviceConnection.NumOfIP > 1)
            {
                foreach (var commModuleInfoItem in modules)
                {
                    if (commModuleInfoItem.IsConnectedModule)
                    {
                        return commModuleInfoItem;
                    }
                }
            }
           
            if (m_deviceConnection.NumOfCNet > 1)
            {
                foreach (var commModuleInfoItem in modules)
                {
                    if (commModuleInfoItem.IsConnectedModule)
                    {
                        return commModuleInfoItem;
                    }
                }
            }

            if (m_deviceConnection.NumOfDNet > 1)
            {
                foreach (var commModuleInfoItem in modules)
                {
                    if (commModuleInfoItem.IsConnectedModule)
                    {
                        return commModuleInfoItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Records each listed module in m_removedModules so that GetPathWithDuplicates does not
        /// write it a second time in the plain format.
        /// </summary>
        private string GetDuplicateCommModules(List<CommModuleInfo> modules, NetworkType networkType)
        {
            StringBuilder strBuilder = new StringBuilder();
                foreach (var commModuleInfoItem in modules)
                {
                    if (!commModuleInfoItem.IsConnectedModule && commModuleInfoItem.NetworkType == networkType)
                    {
                        strBuilder.Append("\n");
                        strBuilder.Append(DuplicateCommType(commModuleInfoItem));
                        m_removedModules.Add(commModuleInfoItem);
                    }
                }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Duplicate lines show FamilyText where NonDuplicateCommType shows NetworkType; both
        /// include the module address.
        /// </summary>
        private string DuplicateCommType(CommModuleInfo moduleInfoItem)
        {
            return string.Format(CultureInfo.CurrentCulture, 
                                 DeviceManager.Resources.LocalCommModuleWithDuplicates,
                                 moduleInfoItem.FamilyText,
                                 moduleInfoItem.Address);
        }

        private string NonDuplicateCommType(CommModuleInfo moduleInfoItem)
        {
            return string.Format(CultureInfo.CurrentCulture, 
                                 DeviceManager.Resources.LocalCommModule,
                                 moduleInfoItem.NetworkType, 
                                 moduleInfoItem.Address);
        }

        private Visibility ShowClearPath()
        {
            if (m_deviceConnection.CanRemoveConnection)
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        private void ClearPathCommand(object sender, EventArgs e)
        {
            // The path text is not rebuilt here; a later SavedConnection update through
            // PathChanged can show the control again.
            m_deviceConnection.RemovePreviousConnection();
            ConnectionPathPopup.IsOpen = false;
            Visibility = Visibility.Hidden;
        }

        private void OpenConnectionPaths(object sender, RoutedEventArgs e)
        {
            // Toggles the popup; the text is refreshed from PathText only when it opens.
            if (ConnectionPathPopup.IsOpen)
            {
                ConnectionPathPopup.IsOpen = false;
            }
            else
            {
                PopupText.Text = PathText;
                ConnectionPathPopup.IsOpen = true;
            }
        }

        private void ClosePopupX_Click(object sender, RoutedEventArgs e)
        {
            ConnectionPathPopup.IsOpen = false;
        }

        public static UserControl BuildConnectionPathInfoDisplay(INode deviceNode)
        {
            return new ConnectionPathInfoView(deviceNode);
        }
    }
}
