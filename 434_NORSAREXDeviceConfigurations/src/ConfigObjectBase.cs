using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// What a CIP object and a CIP file share: the key (class code and instance id in hex,
    /// "03AA0001"), the packet made of the members in order, and the data types looked up by
    /// their full names.
    /// </summary>
    public abstract class ConfigObjectBase : IConfigObject
    {
        private const string MajorRevName = "MajorRev";
        private const string MinorRevName = "MinorRev";
        private const string PacketName = "Packet";

        private readonly List<int> serviceCodes_ = new List<int>();
        private readonly List<CIPFeatureEnum> featureCodes_ = new List<CIPFeatureEnum>();
        private Dictionary<string, ICIPDataType> dataTypes_;
        private EventHandler<EventArgs> propertyChanged_;
        private bool isLoading_;

        public ushort ClassCode { get; set; }

        public ushort InstanceId { get; set; }

        public ushort MajorRev { get; set; }

        public ushort MinorRev { get; set; }

        public string Key
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X4}", ClassCode, InstanceId); }
        }

        /// <summary>True once a value changed after the object was last read from a packet.</summary>
        public bool IsChangedSinceRead { get; private set; }

        public IEnumerable<int> ServiceCodes
        {
            get { return serviceCodes_; }
        }

        public IEnumerable<CIPFeatureEnum> FeatureCodes
        {
            get { return featureCodes_; }
        }

        /// <summary>The members whose buffers make the packet, in packet order.</summary>
        protected abstract IEnumerable<CIPMember> PacketMembers { get; }

        public event EventHandler<EventArgs> PropertyChanged
        {
            add { propertyChanged_ += value; }
            remove { propertyChanged_ -= value; }
        }

        public void AddServiceCode(int serviceCode)
        {
            serviceCodes_.Add(serviceCode);
        }

        public void AddFeatureCode(CIPFeatureEnum featureCode)
        {
            featureCodes_.Add(featureCode);
        }

        /// <summary>Takes the new member into the object: its changes raise PropertyChanged.</summary>
        protected void Adopt(CIPMember member)
        {
            member.Parent = this;
            member.ValueChanged += Member_ValueChanged;
            dataTypes_ = null;
        }

        private void Member_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading_) return;
            IsChangedSinceRead = true;
            OnPropertyChanged();
        }

        private void OnPropertyChanged()
        {
            var handler = propertyChanged_;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the members in order; a packet that ends between two members leaves the rest as
        /// they were (a device may answer fewer attributes than the object defines).
        /// </summary>
        public void FromPacket(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            isLoading_ = true;
            try
            {
                int offset = 0;
                foreach (var member in PacketMembers)
                {
                    if (offset >= data.Length) break;
                    offset = member.Type.Read(data, offset);
                }
            }
            finally
            {
                isLoading_ = false;
            }
            IsChangedSinceRead = false;
            OnPropertyChanged();
        }

        public byte[] ToPacket()
        {
            return PacketMembers.SelectMany(m => m.GetBuffer()).ToArray();
        }

        /// <summary>The packet without the read-only members.</summary>
        public byte[] GetDownloadableBuffer()
        {
            return PacketMembers.Where(m => !m.IsReadOnly).SelectMany(m => m.GetBuffer()).ToArray();
        }

        #region Full names

        private Dictionary<string, ICIPDataType> DataTypes
        {
            get
            {
                if (dataTypes_ == null)
                {
                    dataTypes_ = new Dictionary<string, ICIPDataType>();
                    foreach (var member in AllMembers)
                    {
                        AddDataTypes(member.Type);
                    }
                }
                return dataTypes_;
            }
        }

        /// <summary>Every member, the packet members and any other (class attributes).</summary>
        protected virtual IEnumerable<CIPMember> AllMembers
        {
            get { return PacketMembers; }
        }

        private void AddDataTypes(CIPDataType dataType)
        {
            dataTypes_[dataType.FullName] = dataType;
            var composite = dataType as CIPCompositeType;
            if (composite == null) return;
            foreach (var element in composite.Elements)
            {
                AddDataTypes(element);
            }
        }

        public IEnumerable<string> DataTypeFullNames
        {
            get { return DataTypes.Keys; }
        }

        public ICIPDataType GetCIPDataType(string fullName)
        {
            ICIPDataType dataType;
            return fullName != null && DataTypes.TryGetValue(fullName, out dataType) ? dataType : null;
        }

        /// <summary>Null when the object has no data type of that name.</summary>
        public string GetValue(string fullName)
        {
            var dataType = GetCIPDataType(fullName);
            return dataType == null ? null : dataType.Value;
        }

        public bool SetValue(string fullName, string value)
        {
            var dataType = GetCIPDataType(fullName);
            return dataType != null && dataType.SetValue(value);
        }

        #endregion

        /// <summary>
        /// Checks the checksums named by <paramref name="crcFullName"/> ("{0}" is the index of
        /// each of the <paramref name="crcCount"/> entries). Each is the CRC-32 of the elements
        /// before it in the same structure. With <see cref="CrcType.CRCUntilFirstChange"/> the
        /// check holds only until a value is changed after the object was read: a changed object
        /// passes, as its checksum is made again when it is written to the device.
        /// </summary>
        public bool CheckCrc(string crcFullName, int crcCount, CrcType crcType)
        {
            if (crcType == CrcType.CRCUntilFirstChange && IsChangedSinceRead)
            {
                return true;
            }

            for (int i = 0; i < crcCount; i++)
            {
                var checksum = GetCIPDataType(string.Format(CultureInfo.InvariantCulture, crcFullName, i)) as CIPDataType;
                if (checksum == null)
                {
                    return false;
                }
                if (Convert.ToUInt32(checksum.RealValue, CultureInfo.InvariantCulture) != CipCrc.Calculate(CoveredBytes(checksum)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The bytes a checksum covers: the elements before it in its structure.</summary>
        public static byte[] CoveredBytes(ICIPDataType checksum)
        {
            var parent = checksum.Parent as CIPCompositeType;
            if (parent == null)
            {
                return new byte[0];
            }
            return parent.Elements.TakeWhile(e => e != checksum).SelectMany(e => e.GetBuffer()).ToArray();
        }

        #region ICIPBase

        public void Serialize(SerializationInfo info)
        {
            info.AddValue(MajorRevName, MajorRev);
            info.AddValue(MinorRevName, MinorRev);
            info.AddValue(PacketName, ToPacket());
        }

        public void Deserialize(SerializationInfo info)
        {
            MajorRev = info.GetUInt16(MajorRevName);
            MinorRev = info.GetUInt16(MinorRevName);
            FromPacket((byte[])info.GetValue(PacketName, typeof(byte[])));
        }

        public bool Compare(ICIPBase obj)
        {
            var other = obj as IConfigObject;
            return other != null && other.Key == Key && other.ToPacket().SequenceEqual(ToPacket());
        }

        /// <summary>Copies the values (not the revision) into another object of the same definition.</summary>
        public void CopyTo(ICIPBase dest)
        {
            var other = dest as IConfigObject;
            if (other != null) other.FromPacket(ToPacket());
        }

        #endregion

        public virtual void Cleanup()
        {
            propertyChanged_ = null;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1}.{2})", Key, MajorRev, MinorRev);
        }
    }
}
