/*
 * Small data holders for the device views: NamedData pairs a label with any value, and
 * DevInfoTreeNode copies a device-details tree into a tree of text nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;

using LORLEVEX.DefaultPresentationBuilders;

using SELDALOR.DeviceManager;

namespace SELDALOR.DeviceManager
{
    public class NamedData
    {
        public string Name { get; set; }
        public object Data { get; set; }

    }

    public class DevInfoTreeNode
    {
        public string Text { get; private set; }
        public List<DevInfoTreeNode> Children { get; private set; }

        /// <summary>
        /// Copies recursively, one node per info node; a node whose info has no child list keeps
        /// Children null rather than an empty list.
        /// </summary>
        public DevInfoTreeNode(LORLEVEX.Model.StdDrive.DeviceInfo.DeviceDetailsInfo info)
        {
            Text = info.Text;
            if(info.Children.IsNotNull())
            {
                Children = new List<DevInfoTreeNode>(info.Children.Select(i => new DevInfoTreeNode(i)));
            }
        }

    }
}
