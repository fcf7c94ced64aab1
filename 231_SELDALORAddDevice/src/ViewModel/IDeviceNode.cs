/*
 * Declares what a node in a device tree exposes: child nodes, a catalog entry, display text,
 * images, tags, supported versions, and selection, expansion and match flags. It holds no logic of
 * its own.
 */
using SELDALOR.CatalogService;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace SELDALOR.AddDevice.ViewModel
{
    public interface IDeviceNode
    {
        /// <summary>
        /// Children are typed as the concrete DeviceNode, not this interface, so every child node
        /// must be that class.
        /// </summary>
        ObservableCollection<DeviceNode> Children { get; set; }
        IDeviceCatalogItem2 CatalogItem { get; }
        int Index { get; set; }
        string AdditionalDescription { get; }
        string Description { get; }
        string ConnectionPath { get; set; }
        Image DeviceImage { get; }
        string[] DeviceTags { get; set; }
        List<System.Version> SupportedVersions { get; }
        System.Version SelectedProjectVersion { get; set; }
        string Name { get; }
        string DisplayName { get; }
        Image CatalogImage { get; }
        object SelectedItem { get; }
        bool IsItemSelected { get; set; }
        bool IsExpanded { get; set; }
        bool IsMatch { get; set; }
        bool IsLeafItemSelected { get; set; }
        bool IsLeaf { get; }
        bool IsSupportVersioning { get; }
    }
}
