namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Storage CIP Class ID and CIP Object Instance ID, and provider reach methods.
    /// </summary>
    public class CIPTypeInfo
    {
        /// <summary>
        /// CIP Class ID
        /// </summary>
        public ushort ClassCode { get; set; }

        /// <summary>
        /// CIP Object Instance ID.
        /// </summary>
        public ushort InstanceId { get; set; }

        /// <summary>
        /// Equality needs the exact CIPTypeInfo type, so an instance of a derived class never
        /// equals one of this class even with the same codes.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (obj == null || obj.GetType() != typeof(CIPTypeInfo)) return false;

            var rhs = obj as CIPTypeInfo;

            return rhs != null && this.ClassCode == rhs.ClassCode && this.InstanceId == rhs.InstanceId;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Instance ID fills the low 16 bits and the class code the high 16, so class 0x37
                // with instance 0x0204 hashes to 0x00370204. Both are settable, so don't change
                // them while stored as a hash key.
                int hash = this.InstanceId;
                hash ^= this.ClassCode << 16;
                return hash;
            }
        }
    }
}
