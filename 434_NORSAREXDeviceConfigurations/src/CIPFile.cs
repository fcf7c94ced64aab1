using System;
using System.Collections.Generic;
using System.Linq;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A file of the device's file object (class 0x37): fields in order. The file content that an
    /// upload transfers is its packet.
    /// </summary>
    [Serializable] // The project store writes serializable objects only (through SerializerHelper).
    public class CIPFile : ConfigObjectBase, ICIPFile
    {
        private readonly List<CIPField> fields_ = new List<CIPField>();

        public IEnumerable<ICIPField> FieldsList
        {
            get { return fields_; }
        }

        protected override IEnumerable<CIPMember> PacketMembers
        {
            get { return fields_; }
        }

        public uint ConfigDataSize
        {
            get { return FileSize; }
        }

        public uint MinDataSize { get; set; }

        public uint MaxDataSize { get; set; }

        public uint FileSize
        {
            get { return (uint)fields_.Sum(f => f.BufferSize); }
        }

        public bool IsReadOnly { get; set; }

        public void AddField(ICIPField field)
        {
            Adopt((CIPField)field);
            fields_.Add((CIPField)field);
        }

        public ICIPField GetField(int id)
        {
            return fields_.FirstOrDefault(f => f.Id == id);
        }
    }
}
