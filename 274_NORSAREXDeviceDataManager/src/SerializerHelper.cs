/*
 * Wraps one config object for BinaryFormatter so that the stored data carries the device's catalog
 * name, product code and firmware revision next to the object's key. GetObjectData writes these
 * identity values and then lets the object add its own values. The deserialization constructor
 * reads the identity back, asks device metadata for the matching config id, creates an empty
 * object through the factory and lets it read its own values from the same SerializationInfo.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Services;
using NORSAREX.Logger;
namespace NORSAREX.Device.DataManager
{
    /// <summary>
    /// Helper object to serialize single CIP object.
    /// </summary>
    [Serializable]
    public class SerializerHelper : ISerializable
    {
        /// <summary>
        /// Names of the stored values. GetObjectData and the deserialization constructor must use
        /// the same strings.
        /// </summary>
        private const string Catalog = "Catalog";
        private const string ProductCode = "ProductCode";
        private const string FirmwareRevision = "FirmwareRevision";

        /// <summary>
        /// The object is not stored as a field. GetObjectData writes only its key and the values it
        /// serializes itself, and the constructor rebuilds it from them.
        /// </summary>
        [field: NonSerialized]
        private readonly IConfigObject configObj_;
        private readonly string catalogName_;
        private readonly ushort productCode_;
        private readonly MajorMinorRevision firmwareRevision_;

        /// <summary>Default constructor.</summary>
        public SerializerHelper()
        {
        }

        /// <summary>
        /// Constructor. Requires valid CIP object.
        /// </summary>
        /// <param name="obj">CIP object to be serialized</param>
        /// <param name="catalogName">The given device's catalog name.</param>
        /// <param name="deviceCode">The given device's product code.</param>
        /// <param name="firmwareRevision">The firmware revision of the given device.</param>
        public SerializerHelper(IConfigObject obj, string catalogName, ushort deviceCode, MajorMinorRevision firmwareRevision)
        {
            configObj_ = obj;
            catalogName_ = catalogName;
            productCode_ = deviceCode;
            firmwareRevision_ = firmwareRevision;
        }

        protected SerializerHelper(SerializationInfo info, StreamingContext context)
        {
            // The catalog and firmware revision were stored as strings, so they are read back as
            // strings.
            var key = info.GetValue("Key", typeof(string)) as string;
            var catalog = info.GetValue(Catalog, typeof(string)) as string;
            var firmwareRevision = info.GetValue(FirmwareRevision, typeof(string)) as string;
            ushort deviceCode;

            try
            {
                // The product code was stored as text, and GetUInt16 converts it, so "42" reads
                // back as 42. If the value is missing or not a valid ushort, the code falls back
                // to 1.
                deviceCode = info.GetUInt16(ProductCode);
            }
            catch (Exception)
            {
                deviceCode = 1;
            }

            // The lookup on catalog, product code, firmware revision and key decides which
            // concrete config object type is created.
            var configId = DeviceServices.DevicesMetaData.GetConfigId(catalog, deviceCode, firmwareRevision, key);
            configObj_ = CIPFactory.ConfigObjectFactory.CreateConfigObject(configId);
            
            // A null result from the factory means no object type matches that config id, and the
            // id is put in the message.
            if (configObj_ == null)
            {
                var message = string.Format("Failed to create the config object. Key={0}", configId);
                throw new LcException(ToString(), message);
            }

            // The object must exist before it can fill itself from the same SerializationInfo that
            // holds the identity values.
            configObj_.Deserialize(info);
        }

        /// <summary>
        /// Deserialized CIP instance
        /// </summary>
        public IConfigObject ConfigObj
        {
            get
            {
                return configObj_;
            }
        }

        #region Implementation of ISerializable

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new LcException(ToString(), "Failed to serialize the target object.");
            }

            info.AddValue(Catalog, catalogName_);
            // The product code is stored as text, and the constructor converts it back through
            // GetUInt16.
            info.AddValue(ProductCode, productCode_.ToString());
            info.AddValue(FirmwareRevision, firmwareRevision_.ToString());

            // The key is written beside the identity values because the constructor needs it to
            // find the config id before the object exists.
            info.AddValue("Key", configObj_.Key);
            configObj_.Serialize(info);
        }

        #endregion
    }
}
