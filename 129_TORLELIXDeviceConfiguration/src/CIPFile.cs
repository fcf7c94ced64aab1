using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using TORLELIX.Logger;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;


namespace TORLELIX.DeviceConfiguration
{
    /// <summary>
    /// File of fields keyed by byte offset; packing and unpacking always walk the fields in
    /// ascending offset order.
    /// </summary>
    [Serializable]
    public class CIPFile : ConfigObject, ICIPFile
    {
        #region Data member
        private static GSRLogger logger_;
        /// <summary>
        /// A ConfigDataSize of 0 means no fixed size, so the size is checked against MinDataSize
        /// and MaxDataSize instead.
        /// </summary>
        public static readonly UInt32 InvalidDataSize = 0;

        /// <summary>
        /// the field collection
        /// </summary>
        protected Dictionary<int, ICIPField> fields_;

        #endregion Data member

        #region Public constructor

        /// <summary>
        /// constructor
        /// </summary>
        public CIPFile()
        {
            MajorRev = 1;
            MinorRev = 0;
            IsCIPFile = true;
        }


        #endregion Public constructor

        #region Public properties

        /// <summary>
        /// Logger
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
        /// Config data size
        /// </summary>
        public UInt32 ConfigDataSize
        {
            get;
            set;
        }

        /// <summary>
        /// determine whether specified data size is valid
        /// </summary>
        public bool IsConfigDataSizeInvalid
        {
            get
            {
                return (ConfigDataSize == InvalidDataSize);
            }
        }

        /// <summary>
        /// min file byte size
        /// </summary>
        public UInt32 MinDataSize
        {
            get;
            set;
        }

        /// <summary>
        /// max file byte size
        /// </summary>
        public UInt32 MaxDataSize
        {
            get;
            set;
        }

        /// <summary>
        /// indicate wheter this file is safety file
        /// </summary>
        public bool IsSafetyConfigFile
        {
            get;
            set;
        }

        /// <summary>
        /// indicate whehter this file is readonly
        /// </summary>
        public bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// virtual, file size
        /// </summary>
        public virtual uint FileSize
        {
            // A fixed size is returned as set; with no fixed size the result is the packet length.
            get
            {
                if (!IsConfigDataSizeInvalid)
                {
                    return ConfigDataSize;
                }
                else
                {
                    return (uint)this.ToPacket().Length;
                }
            }
        }

        public ushort InstanceFormatVersion
        {
            get
            {                
                return 1;
            }
        }

        /// <summary>
        /// the field collection
        /// </summary>
        protected Dictionary<int, ICIPField> Fields
        {
            get
            {
                if (fields_ == null)
                {
                    fields_ = new Dictionary<int, ICIPField>();
                }
                return fields_;
            }
        }

        /// <summary>
        /// get file field list
        /// </summary>
        public List<ICIPField> FieldList
        {
            get
            {
                return Fields.Values.ToList();
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// With no fixed size the length must lie within MinDataSize to MaxDataSize inclusive;
        /// otherwise it must match ConfigDataSize exactly.
        /// </summary>
        protected virtual void ValidateDataSize(uint dataSize)
        {        
            // validate the file size
            if (IsConfigDataSizeInvalid)
            {
                if (dataSize > MaxDataSize || dataSize < MinDataSize)
                {
                    throw new Exception(string.Format("Config data size should be from {0} to {1}, current is {2}", MinDataSize, MaxDataSize, dataSize));
                }
            }
            else if (this.ConfigDataSize != dataSize)
            {
                throw new Exception(string.Format("Config data size should be {0}, not {1}", ConfigDataSize, dataSize));
            }
        
        }
        /// <summary>
        /// re-implement to the packet
        /// </summary>
        /// <param name="data"></param>
        public override void FromPacket(byte[] data)
        {
            ValidateDataSize((uint)data.Length);


            // Each field gets the rest of the data from its running position, and the position
            // moves by that field's BuffSize; the stored Offset values set only the order, not the
            // position.
            var fieldList = Fields.Values.ToList().Cast<ICIPField>().OrderBy(item => item.Offset);

            int offset = 0;
            foreach (var item in fieldList)
            {
                item.SetBuffer(data.Skip(offset).ToArray());
                offset += item.BuffSize;
            }
            OnPropertyChanged(this, new EventArgs());
        }

        /// <summary>
        /// re-implement to the packet
        /// </summary>
        /// <param name="data"></param>
        public override byte[] ToPacket()
        {
            var data = new List<byte>();
            var fieldList = Fields.Values.ToList().Cast<ICIPField>().OrderBy(item => item.Offset);
            foreach (var item in fieldList)
            {
                // A field whose packed length differs from its declared size would shift every
                // later field, so packing stops.
                if (item.BuffSize != item.GetBuffer().Length)
                {
                    throw new Exception(string.Format("Buffer size of {0} is invalid.", item.FullName));
                }

                data.AddRange(item.GetBuffer());
            }

            return data.ToArray();
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        public override void Serialize(SerializationInfo info)
        {
            foreach (ICIPElement field in this.Fields.Values.ToList())
            {
                field.Serialize(info);
            }
        }

        /// <summary>
        /// Re-implement it by child
        /// </summary>
        /// <param name="info"></param>
        public override void Deserialize(SerializationInfo info)
        {
            foreach (ICIPElement field in this.Fields.Values.ToList())
            {
                field.Deserialize(info);
            }
        }

        /// <summary>
        /// re-implemented by child class
        /// </summary>
        /// <returns></returns>
        public override byte[] GetDownloadableBuffer()
        {
            //get the data which will be send to the device
            var data = new List<byte>();
            try
            {
                // A read-only file yields an empty buffer, and a packing error also yields an
                // empty buffer rather than throwing.
                if (!IsReadOnly)
                {
                    data.AddRange(ToPacket());
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("GetDownloadableBuffer Failed: {0}", ex.Message);
                data.Clear();
            }
            return data.ToArray();
        }

        /// <summary>
        /// compare whether two object is same or not
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Compare(IConfigObject obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!base.Compare(obj))
            {
                return false;
            }

            CIPFile otherFile = obj as CIPFile;

            if (otherFile != null)
            {
                // Fields are compared pairwise in dictionary order; any difference in count or in
                // a field gives false.
                return FieldList.SequenceEqual(otherFile.FieldList, (src, dest) => 
                {
                    return src.Compare(dest);
                });
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Add a field keyed by its offset
        /// </summary>
        /// <param name="field"></param>
        public void AddField(ICIPField field)
        {
            // Offsets are unique keys; a second field at the same offset throws.
            if (Fields.ContainsKey(field.Offset))
            {
                throw new Exception("");
            }

            Fields.Add(field.Offset, field);
            // Removing before adding keeps a field that is added again from raising the event
            // twice.
            field.ValueChanged -= OnPropertyChanged;
            field.ValueChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Get the field at the specified offset
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public ICIPField GetField(int offset)
        {
            if (Fields.ContainsKey(offset))
            {
                return Fields[offset];
            }

            return null;
        }

        public object GetFieldValue(int offset)
        {
            return null;
        }

        public void SetFieldValue(int offset, object value)
        {
        }

        #endregion Public methods
  
    }
}
