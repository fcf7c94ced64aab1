namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Model concrete CIP Device
    /// </summary>
    public class CIPDevice
    {
        /// <summary>
        /// CIPDevice constructor function.
        /// </summary>
        /// <param name="metaData">MetaData.</param>
        /// <param name="configuration">configuration.</param>
        public CIPDevice(IDeviceMetaData metaData, IDeviceConfiguration configuration)
        {
            // Neither argument is checked. DeviceIdentity reads MetaData on every call and throws
            // NullReferenceException if null was passed here.
            this.MetaData = metaData;
            this.Configuration = configuration;
        }

        /// <summary>
        /// Gets metaData of the device.
        /// </summary>
        public IDeviceMetaData MetaData { get; private set; }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public IDeviceConfiguration Configuration { get; private set; }

        /// <summary>
        /// Gets a DeviceID corresponding to this device instance.
        /// </summary>
        public string DeviceIdentity
        {
            get
            {
                return this.MetaData.DeviceId;
            }
        }
    }
}
