/*
 * Wraps a single IDeviceNode as a cart entry and forwards its display and catalog properties,
 * returning null or false for each when no node was given. The one piece of its own state is the
 * selected project version. It is seeded from the node at construction, and afterwards only this
 * object changes it. Changes to it raise PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using SELDALOR.CatalogService;

namespace SELDALOR.AddDevice.ViewModel
{
    public class CartItemViewModel : INotifyPropertyChanged
    {
        private readonly IDeviceNode deviceNode;
        private Version selectedProjectVersion;

        /// <summary>
        /// A null node is accepted; every forwarded property then returns null or false, and
        /// SelectedProjectVersion stays null.
        /// </summary>
        public CartItemViewModel(IDeviceNode devNode)
        {
            deviceNode = devNode;
            if (deviceNode != null)
            {
                // The version is read only once here, so later changes on either side are not
                // propagated to the other.
                SelectedProjectVersion = deviceNode.SelectedProjectVersion;
            }
        }

        public Image DeviceImage
        {
            get { return deviceNode == null ? null : deviceNode.DeviceImage; }
        }

        public string ConnectionPath
        {
            get { return deviceNode == null ? null : deviceNode.ConnectionPath; }
        }

        public string Description
        {
            get { return deviceNode == null ? null : deviceNode.Description; }
        }

        public string AdditionalDescription
        {
            get { return deviceNode == null ? null : deviceNode.AdditionalDescription; }
        }

        public string DisplayName
        {
            get { return deviceNode == null ? null : deviceNode.DisplayName; }
        }

        public bool IsSupportVersioning
        {
            get { return deviceNode != null && deviceNode.IsSupportVersioning; }
        }

        public List<Version> SupportedVersions
        {
            get { return deviceNode == null ? null : deviceNode.SupportedVersions; }
        }

        public Version SelectedProjectVersion
        {
            get { return selectedProjectVersion; }
            set
            {
                // Version overloads ==, so assigning a different instance with equal numbers, for
                // example 1.2 over 1.2, raises no change notification.
                if (value == selectedProjectVersion)
                {
                    return;
                }

                selectedProjectVersion = value;
                OnPropertyChanged("SelectedProjectVersion");
            }
        }

        public string Name
        {
            get { return deviceNode == null ? null : deviceNode.Name; }
        }

        public IDeviceCatalogItem2 CatalogItem
        {
            get { return deviceNode == null ? null : deviceNode.CatalogItem; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
