/*
 * Base class for controller configuration objects that are addressed by CIP class code and
 * instance. The constructor fills a per-instance table that maps action GUIDs to handlers. A Get
 * runs the action through CIPConnectionWrapper and, on success, hands this object to DeviceInfo.
 * ActionToServiceConversion turns the Get and Apply GUIDs into CIP service commands, and a Get
 * reply is routed back into FromPacket. Subclasses decode replies with the bounds-checked
 * ParseItem and ParseString2 helpers. Equality and hashing use only version, class and instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public abstract partial class CIPObject : ICIPConfigObject
    {
        #region Constructors

        /// <summary>
        /// New objects start at version 0.1. Each instance gets its own handler table, so a
        /// subclass that calls Add again with the Get or Apply GUID makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        protected CIPObject(ushort classCode, ushort instance, IMicro800Data controllerData)
        {
            ClassCode = classCode;
            Instance = instance;
            MajorVer = 0;
            MinorVer = 1;
            ControllerData = controllerData;

            ActionDictionary.Add(SuperTDBConstants.GUID_Get, delegate(IConfigAction action)
                {
                    // PerformGet returns null on failure, so DeviceInfo then receives null instead
                    // of this object.
                    object temp = PerformGet(action);
                    DeviceInfo.Instance.SetObject(temp as ICIPConfigObject);
                });
            ActionDictionary.Add(SuperTDBConstants.GUID_Apply, delegate(IConfigAction action)
                {
                    // Apply only sends to the controller, and nothing is published to DeviceInfo.
                    CIPConnectionWrapper.ExecuteAction(action.Verb, this);
                });
        }
        #endregion Constructors

        #region Proerties

        /// <summary>
        /// The controller link stays out of the XML form, though BinaryFormatter in DeepCopy still
        /// serializes it.
        /// </summary>
        [XmlIgnoreAttribute]
        public IMicro800Data ControllerData { get; set; }

        [Category("CIP Object")]
        [TypeConverter(typeof(HexTypeConverter))]
        [ReadOnly(true)]
        public ushort ClassCode { get; set; }

        [Category("CIP Object")]
        [TypeConverter(typeof(HexTypeConverter))]
        [ReadOnly(true)]
        public virtual ushort Instance { get; set; }

        [Category("CIP Object")]
        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public byte MajorVer { get; set; }

        [Category("CIP Object")]
        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public byte MinorVer { get; set; }

        #endregion Proerties
                
        #region Methods

        #region CPF
        public ICIPServiceCommand GetAttributeSingle(ushort instance, ushort attribute, ResponseCallback responseCallback)
        {
            // 0x0E is the CIP Get_Attribute_Single service code. The class code comes from this
            // object, while the instance is passed in by the caller.
            return new CIPServiceRequestWithReply("GetAttributeSingle", 0x0E, ClassCode, instance, attribute, null, responseCallback);
        }
        public ICIPServiceCommand GetAttributesAll(ushort instance, ResponseCallback responseCallback)
        {
            // Uses CIP service 0x01, Get_Attributes_All, and passes 0xFFFF as the attribute.
            return new CIPServiceRequestWithReply("GetAttributesAll", 0x01, ClassCode, instance, 0xFFFF, null, responseCallback);
        }
        public ICIPServiceCommand SetAttributeSingle(ushort instance, ushort attribute, byte[] data)
        {
            // Uses service 0x10, Set_Attribute_Single, which carries the data bytes and takes no
            // reply callback.
            return new CIPServiceRequestNoReply("SetAttributeSingle", 0x10, ClassCode, instance, attribute, data);
        }
        public ICIPServiceCommand Apply(ushort instance)
        {
            // Uses service 0x0D, Apply_Attributes, with no data and no reply.
            return new CIPServiceRequestNoReply("Apply", 0x0D, ClassCode, instance, 0xFFFF, null);
        }
        #endregion CPF
        #region Comparison

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            bool equals = false;

            if (obj != null)
            {
                // The check is against CIPObject, not the concrete type, so two different
                // subclasses with the same version, class and instance compare equal.
                CIPObject other = obj as CIPObject;
                if (other != null)
                {
                    // Two objects are equal when version, class and instance match, regardless of
                    // their attribute values; GetHashCode below uses the same three values.
                    equals = ((other.CIPVersion() == this.CIPVersion()) && (other.CIPClass() == this.CIPClass()) && (other.CIPInstance() == this.CIPInstance()));
                }
            }

            return equals;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Overflow wraps instead of throwing. For example, version 1, class 100 and
                // instance 1 give (397 ^ 100) = 489, then 489 * 397 = 194133, then 194133 ^ 1 =
                // 194132.
                return ((CIPVersion() * 397) ^ CIPClass()) * 397 ^ CIPInstance();
            }
        }
        #endregion Comparison
        #endregion Methods

        #region ICIPObject
        // An object that is only read has no packet of its own to write, and one that is only
        // written reads nothing back.
        public virtual void FromPacket(ICIPServiceCommand cmd, byte[] data)
        { }
        /// <summary>
        /// The default packet is empty, so there is nothing to write.
        /// </summary>
        public virtual byte[] ToPacket(ICIPServiceCommand cmd)
        { return new byte[0]; }
        /// <summary>
        /// The default category is the all-zero Guid.
        /// </summary>
        public virtual Guid GetCategory()
        { return new Guid(); }
        public virtual CIPTypeInfo GetTypeInfo()
        {
            return new CIPTypeInfo(ClassCode, Instance);
        }

        public virtual string GetDescription()
        {
            return GetType().Name;
        }
        public virtual void OnPropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {

        }

        /// <summary>
        /// Null means this object supplies no upload or download information.
        /// </summary>
        public virtual IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            return null;
        }

        /// <summary>
        /// The copy is made by a binary serialize and deserialize round trip, so every field in the
        /// object graph must be serializable or Serialize throws. The event is excluded, so the
        /// copy starts with no subscribers.
        /// </summary>
        public virtual ICIPObject DeepCopy()
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, this);
            ms.Seek(0, SeekOrigin.Begin);

            // The result is null if the deserialized object is not an ICIPObject.
            return formatter.Deserialize(ms) as ICIPObject;
        }

        public virtual List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            List<ICIPServiceCommand> list = new List<ICIPServiceCommand>();
            // Any GUID other than Get or Apply yields an empty list.
            if (action == SuperTDBConstants.GUID_Get)
            {
                // FromPacket is the reply callback, so the reply fills this same object, and
                // IsResponseNeeded returns true.
                list.Add(GetAttributesAll(Instance, FromPacket));
            }
            else if (action == SuperTDBConstants.GUID_Apply)
            {
                list.Add(Apply(Instance));
            }
            return list;
        }
        #endregion ICIPObject

        #region Events

        public void OnDownloaded()
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            EventHandler<EventArgs> handler = ObjectDownloaded;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of binary serialization, including the DeepCopy
        /// round trip.
        /// </summary>
        [field:NonSerialized]
        public event System.EventHandler<System.EventArgs> ObjectDownloaded;
        #endregion Events

        #region virtual methods
        /// <summary>
        /// Equals and GetHashCode call these three accessors, so overriding any of them changes how
        /// objects compare.
        /// </summary>
        public virtual ushort CIPClass() { return ClassCode; }
        public virtual ushort CIPInstance() { return Instance; }
        public virtual bool IsCIPFile() { return false; }
        public virtual ushort CIPVersion() { return 1; }
        public virtual Guid GetGuid()
        { return new Guid(); }
        public virtual uint CIPFileSize() { return 0; }

        /// <summary>
        /// Runs the action's verb on the controller; on success this object, filled from the
        /// replies, is the result, else null.
        /// </summary>
        protected object PerformGet(IConfigAction action)
        {
            // Success means ExecuteAction returned NoError (0). Any other code yields null.
            return CIPConnectionWrapper.ExecuteAction(action.Verb, this) == eErrorCode.NoError ? this : null;
        }

        /// <summary>
        /// Result of an action on the controller (CIPConnectionWrapper.ExecuteAction): 0 is
        /// success.
        /// </summary>
        public static class eErrorCode
        {
            public const int NoError = 0;
        }
        /// <summary>
        /// Empty hooks that subclasses can override to adjust state around XML serialization and
        /// before a download.
        /// </summary>
        public virtual void PreXmlSerialization()
        {
        }

        public virtual void PostXmlDeserialization()
        {
        }
        public virtual void PreDownload()
        { }
        #endregion virtual methods

        #region fields

        /// <summary>
        /// Signature of the handlers in ActionDictionary. Each one receives the action being run.
        /// </summary>
        public delegate void _PerformAction(IConfigAction action);
        [XmlIgnore]
        public Dictionary<Guid, _PerformAction> ActionDictionary { get { return actionDict_; } } 
        private Dictionary<Guid, _PerformAction> actionDict_ = new Dictionary<Guid, _PerformAction>();
        
        /// <summary>
        /// One logger is shared by all instances, keyed to CIPObject. ParseItem uses it to report a
        /// field that overruns the packet.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion fields

        #region Nested types
        /// <summary>
        /// Passes a null callback to the base class, so no reply handler is attached.
        /// </summary>
        public class CIPServiceRequestNoReply : CIPServiceCommandBase
        {
            public CIPServiceRequestNoReply(string serviceName, byte serviceCode, ushort classCode, ushort instance, ushort attribute, byte[] dataToSend)
                : base(serviceName, serviceCode, classCode, instance, attribute, dataToSend, null)
            {
            }
        }

        public class CIPServiceRequestWithReply : CIPServiceCommandBase
        {
            public CIPServiceRequestWithReply(string serviceName, byte serviceCode, ushort classCode, ushort instance, ushort attribute, byte[] dataToSend, ResponseCallback responseCallback)
                : base(serviceName, serviceCode, classCode, instance, attribute, dataToSend, responseCallback)
            {
            }

            /// <summary>
            /// A reply is expected only when a callback was supplied.
            /// </summary>
            public override bool IsResponseNeeded()
            {
                return responseCallback_ != null;
            }
        }

        #endregion Nested types

        #region Utility
        /// <summary>
        /// Checks that the field fits inside the packet before parsing. For example, offset 10 with
        /// length 4 in a 12-byte packet gives 14 &gt; 12, which logs the field name and throws
        /// IndexOutOfRangeException. Otherwise the parser receives the data, offset and length
        /// unchanged.
        /// </summary>
        protected static T ParseItem<T>(byte[] data, int offset, int length, Func<byte[], int, int, T> parser, ICIPObject obj, string fieldName)
        {
            if (offset + length > data.Length)
            {
                logger_.InfoFormat("{0} packet parse error - packet length: {1:d}, field offset, length: {2:d}, {3:d}, field name: {4}.", 
                    obj.ToString(), data.Length, offset, length, fieldName);
                throw new IndexOutOfRangeException();
            }

            return parser(data, offset, length);
        }

        protected static string ParseString2(byte[] data, int offset, ICIPObject obj, string fieldName)
        {
            // A two-byte prefix holds the character count, read with BitConverter in machine byte
            // order.
            ushort length = ParseItem<ushort>(data, offset, sizeof(ushort), delegate(byte[] array, int index, int size) { return BitConverter.ToUInt16(array, index); }, obj, string.Format("{0}.Length", fieldName));
            // The contents are UTF-16, so the byte length is twice the count. For example, a
            // prefix of 3 reads 6 bytes starting at offset + 2, and the next field begins at
            // offset + 8.
            return ParseItem<string>(data, offset + sizeof(ushort), length*2, delegate(byte[] array, int index, int count) { return Encoding.Unicode.GetString(array, index, count); }, obj, string.Format("{0}.Contents", fieldName));
        }
        #endregion Utility
    }
}
