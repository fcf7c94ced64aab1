using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using LORLEVEX.DrivePresentationModels.Properties;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The reset device tool model.
    /// </summary>
    public class ResetDeviceToolModel : NotifyPropertyChanged, IMultiTool
    {

        /// <summary>
        /// Gets or sets the tools collection.
        /// </summary>
        public ICollection<ITool> CollectionOfTools { get; set; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the custom tool tip.
        /// </summary>
        public string CustomToolTip { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetDeviceToolModel"/> class.
        /// </summary>
        /// <param name="ports">The ports.</param>
        /// <param name="repository">The repository.</param>
        public ResetDeviceToolModel(List<KeyValuePair<int, string>> ports, ModelRepository repository)
        {
            // The repository must already hold an IDeviceStatusModel; the calls below dereference
            // it without a check.
            var deviceStatusModel = repository.Get<IDeviceStatusModel>();

            // The parent tool is enabled only when the device is online and supports a
            // whole-device reset; the port entries are still built either way.
            this.IsEnabled = deviceStatusModel.IsOnline && deviceStatusModel.GetIsResetSupported();
            // The header resource is passed as the format string with no arguments, so any braces
            // in it must be escaped.
            this.Name = string.Format(CultureInfo.CurrentCulture, Resources.ResetDeviceToolHeader);
            this.Image = Resources.reset_device.GetImageSource();
            this.CustomToolTip = Resources.ResetDeviceTooltip;

            // Runs last so the port entries are built from the same status model that set
            // IsEnabled.
            this.SetCollectionOfTools(ports, repository, deviceStatusModel);
        }

        /// <summary>
        /// Sets the collection of tools.
        /// </summary>
        /// <param name="ports">The ports.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="deviceStatusModel">The device status model.</param>
        private void SetCollectionOfTools(List<KeyValuePair<int, string>> ports, ModelRepository repository, IDeviceStatusModel deviceStatusModel)
        {
            // Rebuilt from an empty list each time, so calling this again drops earlier port
            // entries.
            this.CollectionOfTools = new List<ITool>();
            foreach (var p in ports)
            {
                // Port key -1 is always left out, even when the status model reports reset support
                // for it; an empty port list gives an empty collection.
                if (deviceStatusModel.GetIsResetSupported(p.Key) && p.Key != -1)
                {
                    ResetPortToolModel portTool = new ResetPortToolModel(p, repository);
                    this.CollectionOfTools.Add(portTool);
                }
            }
        }

        /// <summary>
        /// PresentationModel that doesn't create any windows can implement this function.
        /// </summary>
        /// <param name="framework">The base class for the framework.</param>
        public void SetPresentationFramework(UDCFramework framework)
        { }
    }
}
