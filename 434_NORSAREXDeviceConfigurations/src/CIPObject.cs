using System;
using System.Collections.Generic;
using System.Linq;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A CIP object instance of the device: class and instance attributes. Its packet (what
    /// Get_Attributes_All answers) is the instance attributes in id order.
    /// </summary>
    [Serializable] // The project store writes serializable objects only (through SerializerHelper).
    public class CIPObject : ConfigObjectBase, ICIPObject
    {
        private readonly List<CIPAttribute> classAttributes_ = new List<CIPAttribute>();
        private readonly List<CIPAttribute> instanceAttributes_ = new List<CIPAttribute>();

        public IEnumerable<ICIPAttribute> ClassAttributesList
        {
            get { return classAttributes_; }
        }

        public IEnumerable<ICIPAttribute> InstanceAttributesList
        {
            get { return instanceAttributes_; }
        }

        protected override IEnumerable<CIPMember> PacketMembers
        {
            get { return instanceAttributes_.OrderBy(a => a.Id); }
        }

        protected override IEnumerable<CIPMember> AllMembers
        {
            get { return classAttributes_.Concat(instanceAttributes_); }
        }

        public void AddClassAttribute(ICIPAttribute attribute)
        {
            Adopt((CIPAttribute)attribute);
            classAttributes_.Add((CIPAttribute)attribute);
        }

        public void AddInstanceAttribute(ICIPAttribute attribute)
        {
            Adopt((CIPAttribute)attribute);
            instanceAttributes_.Add((CIPAttribute)attribute);
        }

        public ICIPAttribute GetClassAttribute(int id)
        {
            return classAttributes_.FirstOrDefault(a => a.Id == id);
        }

        public ICIPAttribute GetInstanceAttribute(int id)
        {
            return instanceAttributes_.FirstOrDefault(a => a.Id == id);
        }
    }
}
