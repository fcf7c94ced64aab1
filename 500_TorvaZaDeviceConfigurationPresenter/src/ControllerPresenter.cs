using SELDALOR.UI.Framework;
using System;
using System.Drawing;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The controller node of the device-details editor: its picture and the name the user gave it.
    /// </summary>
    public partial class ControllerPresenter : PresenterBase
    {
        public static ControllerPresenter Instance { get; } = new ControllerPresenter();

        public PropDescriptor<Image> ControllerImageProp { get; private set; }
        public PropDescriptor<string> UserDefinedNameProp { get; private set; }

        private ControllerPresenter()
        {
            ControllerImageProp = new PropDescriptor<Image>(this) { ID = "ControllerImage", IsReadOnly = true };
            UserDefinedNameProp = new PropDescriptor<string>(this) { ID = "UserDefinedName" };
            SupportedProperties.Add(ControllerImageProp);
            SupportedProperties.Add(UserDefinedNameProp);
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            var device = PresenterData.Device;
            if (device == null || device.Controller == null)
            {
                return null;
            }
            if (propDesc == ControllerImageProp)
            {
                return ImageProvider.GetImage(device.Controller.CatalogID);
            }
            if (propDesc == UserDefinedNameProp)
            {
                return device.Controller.UserName;
            }
            return null;
        }

        protected override bool OkToUpdateGui()
        {
            return true;
        }

        /// <summary>
        /// The interrupt configuration was replaced (for example by a controller change): the views
        /// re-read the controller's values.
        /// </summary>
        public void OnInterruptChanged()
        {
            OnDataRefreshing(EventArgs.Empty);
            OnDataRefreshed(EventArgs.Empty);
        }
    }
}
