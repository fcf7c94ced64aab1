/*
 * Models a CIP class whose class-level attributes are fetched as a group. Registering the GetClass
 * action makes ActionToServiceConversion return three GetAttributeSingle requests on instance 0,
 * for attributes 1, 2 and 3. Each reply goes to FromPacket, which stores the version bytes,
 * MaxInstance or NumInstances depending on the attribute. The action's handler then passes the
 * object returned by PerformGet to DeviceInfo.Instance.SetObject. Nothing is serialized back,
 * because ToPacket returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;


namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Inheritance gets generated from source metadata")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeVersion("9.0")]
    public class CIPClass : CIPObject
    {

        /// <summary>
        /// Uses class code 0 and no controller data; every constructor chains into the
        /// three-argument one, so the GetClass action is registered whichever is used.
        /// </summary>
        public CIPClass() : this(0, null)
        {
        }

        public CIPClass(UInt16 classCode) : this(classCode, null)
        {
        }

        /// <summary>
        /// The instance given to the base is fixed at 0, the same instance FromPacket accepts and
        /// GetAttributesAll requests.
        /// </summary>
        public CIPClass(UInt16 classCode, IMicro800Data data)
            : base(classCode, (UInt16)0, data)
        {
            this.AddActions();
        }

        private void AddActions()
        {
            // The ContainsKey check keeps a second call, or an entry already present from the
            // base, from adding the same key twice.
            if (!this.ActionDictionary.ContainsKey(SuperTDBConstants.GUID_GetClass))
            {
                this.ActionDictionary.Add(SuperTDBConstants.GUID_GetClass,
                    (IConfigAction action) =>
                    {
                        // `as` yields null when PerformGet's result is not an ICIPConfigObject,
                        // and that null is passed on to SetObject unchanged.
                        ICIPConfigObject cipObject = PerformGet(action) as ICIPConfigObject;
                        DeviceInfo.Instance.SetObject(cipObject);
                    });
            }
        }

        private UInt16 Revision { get; set; }

        private UInt16 MaxInstance { get; set; }

        private UInt16 NumInstances { get; set; }

        #region CIPObject Overrides
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Replies for any other instance are ignored, as are attributes other than 1 to 3.
            if (cmd.Instance() == 0)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(data));
                switch (cmd.Attribute())
                {
                    case 0x01:
                        // Attribute 1 carries two bytes, minor version first and then major;
                        // BinaryReader reads the 16-bit counts of attributes 2 and 3
                        // little-endian.
                        MinorVer = reader.ReadByte();
                        MajorVer = reader.ReadByte();
                        break;
                    case 0x02:
                        MaxInstance = reader.ReadUInt16();
                        break;
                    case 0x03:
                        NumInstances = reader.ReadUInt16();
                        break;
                    default:
                        break;
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            return null;
        }
        #endregion

        public override System.Collections.Generic.List<ICIPServiceCommand> ActionToServiceConversion(System.Guid action)
        {
            System.Collections.Generic.List<ICIPServiceCommand> result = new System.Collections.Generic.List<ICIPServiceCommand>();
            // Any other action yields an empty list rather than deferring to the base class.
            if (action == SuperTDBConstants.GUID_GetClass)
            {
                result = GetAttributesAll();
            }
            return result;
        }

        public System.Collections.Generic.List<ICIPServiceCommand> GetAttributesAll()
        {
            return new List<ICIPServiceCommand>()
                        {
                            GetAttributeSingle(0, 0x1, FromPacket),
                            GetAttributeSingle(0, 0x2, FromPacket),
                            GetAttributeSingle(0, 0x3, FromPacket),
                        };
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPClass;
        }
    }
}
