using SELDALOR.UI.Framework;
using System.Collections.Generic;
using System.Drawing;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The controller overview and toolbar values: catalog, family, description, the overlay
    /// regions of the controller picture and what stands in each, and the toolbar's help actions.
    /// </summary>
    public partial class ControllerPresenter
    {
        /// <summary>Reads the values that the overview and the toolbar show.</summary>
        private sealed class ViewValues : PresenterBase
        {
            internal ControllerPresenter Owner;

            protected override object GetRawValue(PropDescriptor propDesc)
            {
                return Owner.GetViewRawValue(propDesc);
            }

            protected override object GetRawValue(IndexedPropDescriptor propDesc, int index)
            {
                return Owner.GetViewRawValue(propDesc, index);
            }
        }

        private ViewValues viewValues;

        private ViewValues Views
        {
            get
            {
                if (viewValues == null)
                {
                    viewValues = new ViewValues { Owner = this };
                }
                return viewValues;
            }
        }

        private PropDescriptor<string> catalogIDProp, productFamilyProp, userDescriptionProp;
        private PropDescriptor<bool> isOnlineProp, isAxisMonitorButtonVisibleProp, isCommunicationSupportedProp;
        private IndexedPropDescriptor<OverlayRegion> overlayRegionProp;
        private IndexedPropDescriptor<Image> overlayImageProp;
        private ActionDescriptor showUserManualsAction, showHelpAction;

        private T ViewProp<T>(ref T field, T created) where T : PropDescriptor
        {
            if (field == null)
            {
                field = created;
                // The views ask this presenter for them, through GetValue below.
                field.Presenter = Views;
            }
            return field;
        }

        public PropDescriptor<string> CatalogIDProp { get { return ViewProp(ref catalogIDProp, new PropDescriptor<string>(this) { ID = "CatalogID", Text = "Catalog Number", IsReadOnly = true }); } }
        public PropDescriptor<string> ProductFamilyProp { get { return ViewProp(ref productFamilyProp, new PropDescriptor<string>(this) { ID = "ProductFamily", IsReadOnly = true }); } }
        public PropDescriptor<string> UserDescriptionProp { get { return ViewProp(ref userDescriptionProp, new PropDescriptor<string>(this) { ID = "UserDescription", Text = "Description" }); } }
        public PropDescriptor<bool> IsOnlineProp { get { return ViewProp(ref isOnlineProp, new PropDescriptor<bool>(this) { ID = "IsOnline", IsReadOnly = true }); } }
        public PropDescriptor<bool> IsAxisMonitorButtonVisibleProp { get { return ViewProp(ref isAxisMonitorButtonVisibleProp, new PropDescriptor<bool>(this) { ID = "IsAxisMonitorButtonVisible", IsReadOnly = true }); } }
        public PropDescriptor<bool> IsCommunicationSupportedProp { get { return ViewProp(ref isCommunicationSupportedProp, new PropDescriptor<bool>(this) { ID = "IsCommunicationSupported", IsReadOnly = true }); } }

        /// <summary>The overlay regions of the controller picture; MaxIndex follows the picture.</summary>
        public IndexedPropDescriptor<OverlayRegion> OverlayRegionProp
        {
            get
            {
                return ViewProp(ref overlayRegionProp, new IndexedPropDescriptor<OverlayRegion>(this) { ID = "OverlayRegion", GetMaxIndex = () => Overlays.Count - 1 });
            }
        }

        /// <summary>The picture shown in each overlay region (the module in a slot); null for none.</summary>
        public IndexedPropDescriptor<Image> OverlayImageProp
        {
            get
            {
                return ViewProp(ref overlayImageProp, new IndexedPropDescriptor<Image>(this) { ID = "OverlayImage", GetMaxIndex = () => Overlays.Count - 1 });
            }
        }

        /// <summary>Opens the controller's user manual.</summary>
        public ActionDescriptor ShowUserManualsAction
        {
            get { return showUserManualsAction ?? (showUserManualsAction = new ActionDescriptor(this, "User Manuals")); }
        }

        /// <summary>Shows the help topic of the device-details editor.</summary>
        public ActionDescriptor ShowHelpAction
        {
            get { return showHelpAction ?? (showHelpAction = new ActionDescriptor(this, "Help")); }
        }

        public new IdentifiedValue GetValue(PropDescriptor propDesc)
        {
            return propDesc != null && propDesc.Presenter == Views ? Views.GetValue(propDesc) : base.GetValue(propDesc);
        }

        public new T GetValue<T>(PropDescriptor propDesc, T defaultValue)
        {
            return propDesc != null && propDesc.Presenter == Views ? Views.GetValue(propDesc, defaultValue) : base.GetValue(propDesc, defaultValue);
        }

        private static IList<OverlayRegion> Overlays
        {
            get
            {
                IDeviceInfo device = PresenterData.Device;
                ControllerImage image = device == null || device.Controller == null ? null : ControllerImage.Get(device.Controller.CatalogID);
                return image == null || image.OverlayRegions == null ? new List<OverlayRegion>() : image.OverlayRegions;
            }
        }

        private object GetViewRawValue(PropDescriptor propDesc)
        {
            IDeviceInfo device = PresenterData.Device;
            if (propDesc == isOnlineProp)
            {
                return ConnectionPresenter.Instance.IsOnlineProp.GetCurrValue();
            }
            if (device == null || device.Controller == null)
            {
                return null;
            }
            if (propDesc == catalogIDProp)
            {
                return device.Controller.CatalogID;
            }
            if (propDesc == productFamilyProp)
            {
                return device.Controller.ProductFamilyName;
            }
            if (propDesc == userDescriptionProp)
            {
                return device.UserDefinedConfigName;
            }
            if (propDesc == isAxisMonitorButtonVisibleProp)
            {
                return SuperTDB.Instance.NumPTO > 0;
            }
            if (propDesc == isCommunicationSupportedProp)
            {
                return SuperTDB.Instance.NumEmEth > 0;
            }
            return null;
        }

        private object GetViewRawValue(IndexedPropDescriptor propDesc, int index)
        {
            IList<OverlayRegion> overlays = Overlays;
            if (index < 0 || index >= overlays.Count)
            {
                return null;
            }
            OverlayRegion region = overlays[index];
            if (propDesc == overlayRegionProp)
            {
                return region;
            }
            if (propDesc == overlayImageProp)
            {
                if (region.Category == "plugin")
                {
                    return UPConfigPresenter.Instance.PluginImageProp.GetCurrValue(region.Index);
                }
                if (region.Category == "expansionIO")
                {
                    return ExpansionIOPresenter.Instance.ExpansionIOImageProp.GetCurrValue(region.Index);
                }
            }
            return null;
        }

        protected override IdentifiedValue ExecuteAction(ActionDescriptor action)
        {
            IDeviceInfo device = PresenterData.Device;
            if (action == showUserManualsAction && device != null && device.Controller != null)
            {
                device.OpenManualFile(device.Controller.ProductFamilyName);
            }
            return null;
        }
    }
}
