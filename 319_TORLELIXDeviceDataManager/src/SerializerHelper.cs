/*
 * Wraps a configuration object for BinaryFormatter. Writing stores the object's key and lets the
 * object add its own data. Reading takes the object with that key from the active device
 * configuration, obtained through the service provider, and restores its state in place instead of
 * building a new one.
 */
namespace TORLELIX.DeviceDataManager
{
    using System;
    using System.Runtime.Serialization;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ServicesProvider;

    [Serializable()]
    public class SerializerHelper : ISerializable
    {
        [NonSerialized]
        private IConfigObject configObj_;

        public SerializerHelper()
        {
        }

        public SerializerHelper(IConfigObject obj)
        {
            this.configObj_ = obj;
        }

        public IConfigObject ConfigObj
        {
            get { return this.configObj_; }
        }

        /// <summary>
        /// Deserializing needs the IDeviceDataManager service and an active configuration holding
        /// an object with the stored key.
        /// </summary>
        protected SerializerHelper(SerializationInfo info, StreamingContext context)
        {
            string key = info.GetValue("Key", typeof(string)) as string;
            IDeviceDataManager devDataMgr =
                (GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager))) as IDeviceDataManager;
            this.configObj_ = devDataMgr.ActiveDeviceConfiguration.GetCIPObj(key);
            this.configObj_.Deserialize(info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key is written before the object's own data so the reading constructor can find
            // the target object first.
            info.AddValue("Key", this.configObj_.Key);
            this.configObj_.Serialize(info);
        }
    }
}
