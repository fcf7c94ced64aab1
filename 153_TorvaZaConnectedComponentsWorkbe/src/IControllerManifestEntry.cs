/*
 * Read-only view of one controller record, exposing ID, catalog number and firmware revision
 * without setters; ObjectManifest.Controllers and ObjectStore.GetController return controllers
 * through it.
 */
using System;
using System.Xml.Serialization;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public interface IControllerManifestEntry
    {
        /// <summary>
        /// Gets the controller ID for the controller
        /// </summary>
        string ControllerID { get; }
       
        /// <summary>
        /// Gets the controller's catalog name
        /// </summary>
        string CatalogNumber { get; }
      
        /// <summary>
        /// Gets the controller's firmware revision
        /// </summary>
        Version FirmwareRevision { get; }
    }
}
