using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;

using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using System.Reflection;
using TORLELIX.Utility;
using System.Runtime.Serialization;


namespace TORLELIX.DeviceConfiguration
{ 
    /// <summary>
    /// Base for configuration objects identified by class code, instance, and major and minor
    /// revision; fields are also reachable by full name through the data type map.
    /// </summary>
    public abstract class ConfigObject : IConfigObject
    {
        #region Data member
        private static GSRLogger logger_;

        /// <summary>
        /// the property changed event
        /// </summary>
        public event EventHandler<EventArgs> PropertyChanged;

        /// <summary>
        /// data type maps
        /// </summary>
        protected Dictionary<string, ICIPDataType> cipDataTypeMaps_ = new Dictionary<string, ICIPDataType>();

        private List<ushort> categories_;

      private List<int> serviceCodes_;

        #endregion Data member

        #region Public Properties

        /// <summary>
        /// logger
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Loads the specified logger.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Class code
        /// </summary>
        public ushort ClassCode
        {
            get;
            set;
        }

        /// <summary>
        /// instance id
        /// </summary>
        public ushort InstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// major revision
        /// </summary>
        public ushort MajorRev
        {
            get;
            set;
        }


        /// <summary>
        /// minor revision
        /// </summary>
        public ushort MinorRev
        {
            get;
            set;
        }

        public bool IsCIPFile
        {
            get;
            set;
        }

        public List<ushort> Categories
        {
            get
            {
                if (categories_ == null)
                {
                    categories_ = new List<ushort>();
                }
                return categories_;
            }
        }

        public List<int> ServiceCodes
        {
            get
            {
                if (serviceCodes_ == null)
                {
                    serviceCodes_ = new List<int>();
                }
                return serviceCodes_;
            }
        }

        /// <summary>
        /// get the key
        /// </summary>
        public string Key
        {
            get
            {
               
                // The key is built from the four identifiers, so two objects with the same
                // identifiers compare as equal at this level and can be copied into each other.
                return CIPStandard.GenerateCIPObjKey(ClassCode, InstanceID, MajorRev, MinorRev );
            }
        }

        #endregion Public Properties#endregion

        #region Public Method

        /// <summary>
        /// Implement it by sub-class
        /// </summary>
        /// <param name="info"></param>
        public abstract void Serialize(SerializationInfo info);

        /// <summary>
        /// Implement it by sub-class
        /// </summary>
        /// <param name="info"></param>
        public abstract void Deserialize(SerializationInfo info);
        
        /// <summary>
        /// Implement it by sub-class
        /// </summary>
        /// <param name="data"></param>
        public abstract void FromPacket(byte[] data);
        
        /// <summary>
        /// Implement it by sub-class
        /// </summary>
        /// <returns></returns>
        public abstract byte[] ToPacket();

        public abstract byte[] GetDownloadableBuffer();

        /// <summary>
        /// event trigger
        /// the invocation list will be called when property changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnPropertyChanged(object sender, EventArgs args)
        {
            // Subscribers always receive null as the event arguments, whatever args is passed.
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, null);
            }
        }

        /// <summary>
        /// get the cip data type maps collection
        /// </summary>
        private Dictionary<string, ICIPDataType> CipDataTypeMaps
        {
            get
            {
                return cipDataTypeMaps_;
            }
        }


        /// <summary>
        /// Add cip data type to map
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="dataType"></param>
        public void AddToCIPDataTypeMap(string fullName, ICIPDataType dataType)
        {
            // Dictionary.Add throws on a duplicate full name, so each name can be registered only
            // once.
            CipDataTypeMaps.Add(fullName, dataType);
        }


        /// <summary>
        /// Get the data type member by its full name
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public ICIPDataType GetCIPDataType(string fullName)
        {
            if (CipDataTypeMaps.ContainsKey(fullName))
            {
                return CipDataTypeMaps[fullName];
            }
            
            return null;
        }

        public List<String> DataTypeFullNames
        {
            get
            {
                return CipDataTypeMaps.Keys.ToList();
            }
        }

        /// <summary>
        /// Get the value of ICIPdata type
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public string GetValue(string fullName)
        {
            // An unknown name throws rather than returning null, unlike GetCIPDataType.
            if (CipDataTypeMaps.ContainsKey(fullName))
            {
                return CipDataTypeMaps[fullName].Value;
            }

            throw new ArgumentException(string.Format("There isn't the specified CIPDataType '{0}' in configuration object '{1}'",
                fullName, Key));
        }

        /// <summary>
        /// Set Value of ICIPData type
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetValue(string fullName, string value)
        {
            if (CipDataTypeMaps.ContainsKey(fullName))
            {
                CipDataTypeMaps[fullName].Value = value;
                return true;
            }

            throw new ArgumentException(string.Format("There isn't the specified CIPDataType '{0}' in configuration object '{1}'",
                fullName, Key));
        }

        /// <summary>
        /// Only the keys are compared here; subclasses add field comparison. Null gives false.
        /// </summary>
        public virtual bool Compare(IConfigObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return Key.EqualsOrdinal(obj.Key);
        }

        /// <summary>
        /// Copies values by serializing this object and deserializing into the destination; both
        /// must have the same key or nothing is copied.
        /// </summary>
        public virtual void CopyTo(IConfigObject dest)
        {
            if (Key != dest.Key)
            {
                string message = string.Format("Config objects are mismatch. Source:{0} Destin:{1}", Key, dest.Key);
                Logger.Debug(message);
                throw new Exception(message);
            }

            try
            {
                SerializationInfo info = new SerializationInfo(typeof(IConfigObject), new FormatterConverter());
                this.Serialize(info);

                dest.Deserialize(info);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Copy to failed:{0}.", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Add service code
        /// </summary>
        /// <param name="serviceCode"></param>
        public void AddServiceCode(int serviceCode)
        {
            // Duplicates are refused with an exception rather than ignored.
            if (!ServiceCodes.Contains(serviceCode))
            {
                ServiceCodes.Add(serviceCode);

            }
            else
            {
                throw new Exception(string.Format("Service code {0} already exists.", serviceCode));
            }
        }

        /// <summary>
        /// Set all fields to the default value
        /// </summary>
        public void SetDefaultValue()
        {
            // Resets only the entries registered in the data type map, not fields that were never
            // added to it.
            foreach (KeyValuePair<string, ICIPDataType> keyValue in CipDataTypeMaps)
            {
                keyValue.Value.SetDefaultValue();
            }    
        }

        public override string ToString()
        {
            return Key;
        }
        #endregion
    }
}
