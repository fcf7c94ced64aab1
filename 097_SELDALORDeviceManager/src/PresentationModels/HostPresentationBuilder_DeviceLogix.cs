using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.DefaultPresentationBuilders;

namespace SELDALOR.DeviceManager.PresentationModels
{
    /// <summary>
    /// Files containing HostPresentationBuilder_DeviceLogix and HostPresentationModel_DeviceLogix.
    /// These are responsible for the data model for the Device Logix page.
    /// </summary>
    public class HostPresentationBuilder_DeviceLogix : IRepositoryItemBuilder
    {
        /// <summary>
        /// Creates the Device Logix data model.
        /// </summary>
        /// <param name="source">Source, should be a PresentationModelNodeWrapper.</param>
        /// <returns>HostPresentationModel_DeviceLogix.</returns>
        public IRepositoryItem Create(object source)
        {
            // Dirty hacks.
            PresentationModelNodeWrapper nodeWrapper = source as PresentationModelNodeWrapper;
            // Assumes a non-null PresentationModelNodeWrapper whose node is an IDpiNode; otherwise
            // this throws a NullReferenceException.
            IDpiNode dpiNode = nodeWrapper.Node as IDpiNode;
            // Iterates through every port, returns the first whose default module supports DLX.
            foreach (KeyValuePair<byte, LORLEVEX.Model.DPI.IDpiPort> port in dpiNode.Ports)
            {
                // Takes the first port in Ports order whose default module supports DeviceLogix;
                // returns null when none does.
                if (port.Value.DefaultModule.DeviceLogix.IsSupported)
                {
                    HostPresentationModel_DeviceLogix hlxModel = new HostPresentationModel_DeviceLogix(port.Value, nodeWrapper.LoadNode);
                    return hlxModel;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets item type for the DeviceLogix data model.
        /// </summary>
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IDeviceLogix);
            }
        }
    }

    /// <summary>
    /// HostPresentationModel_DeviceLogix, model for Device Logix page.
    /// </summary>
    public class HostPresentationModel_DeviceLogix : DpiPresentationModel_DeviceLogix, IDeviceLogix
    {
        #region member vars
        
        /// <summary>
        /// Node with DLX data to pull/push with.
        /// </summary>
        private ILoadNode m_loadNode;

        #endregion member vars

        #region constructors

        /// <summary>
        /// Constructor for DeviceLogix presentation model.
        /// </summary>
        /// <param name="port">Port containing the right downloadable DLX files to list.</param>
        /// <param name="loadNode">Load node.</param>
        public HostPresentationModel_DeviceLogix(LORLEVEX.Model.DPI.IDpiPort port, ILoadNode loadNode)
            : base(port)
        {
            m_loadNode = loadNode;
            // Listens to its own changes so that the HLP metadata can refresh when the editor
            // state changes.
            PropertyChanged += HostPresentationModel_DeviceLogix_PropertyChanged;
        }

        #endregion constructors

        #region DeviceLogix host IDeviceLogix properties

        #region PropertyChanged event handler

        /// <summary>
        /// PropertyChanged event handler for this.
        /// Handles raising the properties to update the HLP metadata display.
        /// </summary>
        /// <param name="sender">Events object sender. Should be a DPIPresentationModel_DeviceLogix.</param>
        /// <param name="e">Event args, nonspecific to which event was actually called.</param> 
        private void HostPresentationModel_DeviceLogix_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //// Determine which property was actually changed.
            if (e.PropertyName.Equals("HasEditorBeenOpened"))
            {
                // Opening the editor changes the result of IsHlpDataKnown, so all three metadata
                // getters are raised again.
                RaisePropertyChanged("Author");
                RaisePropertyChanged("Description");
                RaisePropertyChanged("Revision");
            }
        }

        #endregion PropertyChanged

        #region Author

        /// <summary>
        /// Gets a string containing the Author of the HLP file currently downloaded to the device.
        /// </summary>
        public override string Author
        {
            get
            {
                // Shows a placeholder instead of base data while the metadata can't be shown.
                if(IsHlpDataKnown())
                {
                    return "??";
                }
                return base.Author;
            }
        }

        #endregion DLX_Author

        #region DLX_Description

        /// <summary>
        /// Gets a string containing the Description of the HLP file currently downloaded to the device.
        /// </summary>
        public override string Description
        {
            get
            {
                if (IsHlpDataKnown())
                {
                    return "??";
                }
                return base.Description;
            }
        }

        #endregion DLX_Description

        #region DLX_Revision

        /// <summary>
        /// Gets a string containing the Revision # of the HLP file currently downloaded to the device.
        /// </summary>
        public override string Revision
        {
            get
            {
                if (IsHlpDataKnown())
                {
                    return "??";
                }
                return base.Revision;
            }
        }
        #endregion DLX_Revision

        /// <summary>
        /// Gets a value indicating whether or not we can update HLP metadata.
        /// </summary>
        public override bool CanWriteHlpData
        {
            get
            {
                // Writes are blocked under the same condition that hides the metadata.
                if(IsHlpDataKnown())
                {
                    return false;
                }
                return base.CanWriteHlpData;
            }
        }

        /// <summary>
        /// Returns true when the HLP metadata can't be shown: the device is temporary,
        /// online, and the editor has never been opened.
        /// </summary>
        private bool IsHlpDataKnown()
        {
            // All three must hold; opening the editor once lifts the block even for a temporary
            // online device.
            return m_loadNode.IsTemporaryDevice
                && base.IsOnline
                && !base.HasEditorBeenOpened;
        }
        #endregion DeviceLogix host IDeviceLogix properties
    }
}
