using System.Linq;
using System.Windows.Media;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using ZalveLia.Workbench.Wpf.Utility;
using System.Data;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// This class represents the entry inside of the deviceCatalog service
    /// </summary>
    public class DeviceCatalogItem : IDeviceCatalogItem
    {
        /// <summary>
        /// The controller feature comparator compares one controller
        /// with the rest of the controller data to show a table
        /// of a single features from all controllers
        /// </summary>
        private static readonly ControllerDetailsComparator ControllerDetailsComparator = new ControllerDetailsComparator();

        #region Construction
        /// <summary>
        /// Constructor of a device catalog item
        /// </summary>
        /// <param name="controllerData">controller cata of the catalog service</param>
        public DeviceCatalogItem(IMicro800Data controllerData)
        {
            // Holds no copy of its own, so Name and MajorVersion read the controller data on every
            // access.
            ControllerData = controllerData;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the controller's configuration
        /// </summary>
        public IMicro800Data ControllerData { get; private set; }

        /// <summary>
        /// Lists all the features of the controller in comparison
        /// with the rest of the controllers
        /// </summary>
        public DataView DataView
        {
            // Builds a new comparison view on every read. Bindings re-evaluate it each time they
            // refresh.
            get { return ControllerDetailsComparator.GetFeatureComparison(ControllerData); }
        }

        /// <summary>
        /// Gets the ImageSource of the current selected controller.
        /// </summary>
        /// <value>The source.</value>
        public ImageSource Image
        {
            get
            {
                ImageSource imageSource = null;
                // A missing controller or device image gives a null image instead of an exception.
                if ((ControllerData != null) && (ControllerData.DeviceImage != null))
                {
                    imageSource = ImageHelper.ConvertDrawingImageToWpfImageSource(ControllerData.DeviceImage);
                }
                return imageSource;
            }
        }

        /// <summary>
        /// Overrides the ToString() and writes the name into the comboBox.
        /// </summary>
        /// <returns>Returns the name of the controller.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Gets the name of the controller.
        /// </summary>
        public string Name
        {
            get
            {
                return ControllerData.CatalogId;
            }
        }

        /// <summary>
        /// Gets the major version number of this controller.
        /// </summary>
        public ushort MajorVersion
        {
            get
            {
                // Narrowed to ushort, so a major version above 65535 would wrap.
                return (ushort)ControllerData.FirmwareOSRevision.Major;
            }
        }
        #endregion
    }
}
