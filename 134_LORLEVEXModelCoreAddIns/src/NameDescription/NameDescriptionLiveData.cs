/*
 * Record that carries a name, a description and an optional flag for NameDescriptionClass. Every
 * setter calls FailIfImmutable before storing. Equality compares the three fields only when
 * StaticData is requested.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
    public class NameDescriptionLiveData : RecordInfo
    {
        private string m_name;
        public string Name
        {
            get { return this.m_name; }
            set
            {
                this.FailIfImmutable();
                this.m_name = value;
            }
        }

        private string m_description;
        public string Description
        {
            get { return this.m_description; }
            set
            {
                this.FailIfImmutable();
                this.m_description = value;
            }
        }

        /// <summary>
        /// Starts true, so a record whose fields are never set reports optional.
        /// </summary>
        private bool m_isOptional = true;
        public bool IsOptional
        {
            get { return this.m_isOptional; }
            set 
            {
                this.FailIfImmutable();
                this.m_isOptional = value; 
            }
        }

        /// <summary>
        /// Sets only the three fields here, each through its setter on the new unfrozen copy.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            var newObj = new NameDescriptionLiveData();

            newObj.Name = this.Name;
            newObj.Description = this.Description;
            newObj.IsOptional = this.IsOptional;

            return (RecordInfo)newObj;
        }

        /// <summary>
        /// A null or non-NameDescriptionLiveData argument gives false; when recordType lacks
        /// StaticData, any two such records are equal.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var deviceName = obj as NameDescriptionLiveData;

            if (deviceName.IsNull()) { return false; }

            var isEquals = true;

            if (recordType.HasFlag(RecordTypes.StaticData))
            {
                // String == compares by value, so two null names count as equal.
                isEquals &= this.Name == deviceName.Name;
                isEquals &= this.Description == deviceName.Description;
                isEquals &= this.IsOptional == deviceName.IsOptional;
            }

            return isEquals;
        }

        /// <summary>
        /// Hashes all three fields whatever the record type, while Equals may ignore them.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Name, Description, IsOptional);
        }
    }
}
