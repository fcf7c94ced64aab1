using System;

using System.Runtime.Serialization;


namespace JALROTIX.PanelDeviceLibrary
{
    /// <summary>
    /// Serializable plus ISerializable makes the formatter call GetObjectData and the
    /// (SerializationInfo, StreamingContext) constructor rather than copy fields.
    /// </summary>
    [Serializable]
    public class PanelDeviceInfo: ISerializable
    {

        #region Properties

        /// <summary>
        /// Gets and sets the friendly device type name. For example, 'Hall effect sensor'
        /// </summary>
        /// <value>Friendly name of the panel device type</value>
        public String DisplayName 
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the category of the panel device type. For example, 'Sensor'
        /// </summary>
        /// <value>Category of the panel device type</value>
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the image of the panel device type.
        /// </summary>
        /// <value>Name of image file for the panel device type</value>
        public String Bitmap
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets an Enumeration value of the panel device type. For example, 'SENSOR'
        /// </summary>
        /// <value>Enumerate value of the panel device type</value>
        public DeviceManager.EnumPanelDeviceType DeviceEnum
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device type. For example, 'SENSOR'
        /// </summary>
        public String DeviceType { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets and sets the device name (assembly + class name). For example, 'PanelDevices.EchelonSensor'
        /// </summary>
        public String DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the type for the design-time runtime of the device, if any.
        /// </summary>
        public Type  DesignTimeType
        {
            get;
            set;
        }

        /// <summary>
        /// True means the device is shown at design time; the constructor defaults it to true.
        /// </summary>
        public bool DesignTimeVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Setting this true means the device can arbitrate multiple devices of the same type
        /// </summary>
        public bool MultiPointDevice
        {
            get;
            set;
        }

        #endregion


        #region Constructor

        /// <summary>
        /// The constructor always makes the device visible at design time and single-point; callers
        /// set DesignTimeVisible or MultiPointDevice afterwards to change that.
        /// </summary>
        public PanelDeviceInfo(String displayName, String category, DeviceManager.EnumPanelDeviceType deviceEnum, String bitmap, String deviceType, String deviceName, Type designTimeType)
        {
            DisplayName = displayName;
            Category=category;
            Bitmap=bitmap;
            DeviceEnum = deviceEnum;
            DeviceType = deviceType;
            DeviceName = deviceName;
            DesignTimeType = designTimeType;
            DesignTimeVisible = true;
            MultiPointDevice = false;
        }

        #endregion


        #region Serialization

        /// <summary>
        /// Writes one entry per property under its own name; the deserialization constructor reads
        /// exactly these keys, so both lists must change together.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info writes nothing instead of throwing.
            if (info != null)
            {
                info.AddValue("DisplayName", DisplayName);
                info.AddValue("Category", Category);
                info.AddValue("Bitmap", Bitmap);
                info.AddValue("DeviceEnum", DeviceEnum);
                info.AddValue("DeviceType", DeviceType);
                info.AddValue("DeviceName", DeviceName);
                info.AddValue("DesignTimeType", DesignTimeType);
                info.AddValue("DesignTimeVisible", DesignTimeVisible);
                info.AddValue("MultiPointDevice", MultiPointDevice);
            }
        }

        /// <summary>
        /// Used only by the runtime when deserializing; reads every key written by GetObjectData,
        /// so adding or renaming a key in one place without the other throws SerializationException
        /// on the old or new stream.
        /// </summary>
        internal PanelDeviceInfo(SerializationInfo info, StreamingContext context)
        {
            DisplayName = (info.GetValue("DisplayName", typeof(string)) as string);
            Category = (info.GetValue("Category", typeof(string)) as string);
            Bitmap= (info.GetValue("Bitmap", typeof(string)) as string);
            DeviceEnum = ((DeviceManager.EnumPanelDeviceType)info.GetValue("DeviceEnum", typeof(DeviceManager.EnumPanelDeviceType)));
            DeviceType = (info.GetValue("DeviceType", typeof(string)) as string);
            DeviceName = (info.GetValue("DeviceName", typeof(string)) as string);
            // DesignTimeType is stored as a Type object, so deserializing needs the assembly that
            // defines it to be loadable; a null stored value comes back as null.
            DesignTimeType = (info.GetValue("DesignTimeType", typeof(System.Type)) as System.Type);
            // The bool casts throw if the stored value is missing or not a bool, unlike the string
            // reads, which use "as" and yield null.
            DesignTimeVisible = ((bool)info.GetValue("DesignTimeVisible", typeof(bool)));
            MultiPointDevice = ((bool)info.GetValue("MultiPointDevice", typeof(bool)));
        }

        #endregion
    
    }
}
