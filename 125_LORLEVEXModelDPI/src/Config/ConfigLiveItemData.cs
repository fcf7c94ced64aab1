/*
 * One live config instance, made of a name, an instance descriptor and its config block data. Name
 * and Data reject null and fail once frozen. Equality and hashing cover all three fields.
 */
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigLiveItemData:FreezableBase
    {
        /// <summary>
        /// Starts empty rather than null, and the setter rejects null, so Name is never null.
        /// </summary>
        private string m_name = string.Empty;
        private DpiConfigInstanceDescriptor m_descriptor;
        /// <summary>
        /// Starts as an empty block list, and the setter rejects null. That is why Equals can call
        /// m_data.Equals without a null check.
        /// </summary>
        private DpiConfigBlockData m_data = new DpiConfigBlockData(new List<DpiConfigBlock>());

        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_name; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                this.FailIfImmutable();
                m_name = value;
            }
        }

        public DpiConfigInstanceDescriptor Descriptor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_descriptor; }
            set
            {
                this.FailIfImmutable();
                m_descriptor = value;
            }
        }

        public DpiConfigBlockData Data
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_data; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                this.FailIfImmutable();
                m_data = value;
            }
        }

        /// <summary>
        /// The clone gets the same descriptor, name and block-data values, with no copy of the
        /// block data.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new ConfigLiveItemData
                       {
                           m_data = m_data,
                           m_descriptor = m_descriptor,
                           m_name = m_name
                       };
        }

        public override bool Equals(object obj)
        {
            ConfigLiveItemData data = obj as ConfigLiveItemData;

            if (data.IsNull())
            {
                return false;
            }

            // Descriptors are compared with ==, names as strings and block data through its own
            // Equals. All three must match.
            return 
                m_descriptor == data.m_descriptor &&
                m_name == data.m_name &&
                m_data.Equals(data.m_data);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(m_descriptor, m_name, m_data);
        }
    }
}
