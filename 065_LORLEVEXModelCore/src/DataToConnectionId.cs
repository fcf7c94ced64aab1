using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// An immutable object containing a Data Guid, Connection Guid pair which is used to quickly 
    /// lookup the appropriate value in a dictionary, while also preserving unique timing 
    /// information for a data desription. It takes the place of using a Tuple of the two 
    /// GUIDs.
    /// </summary>
    public class DataToConnectionId : IEquatable<DataToConnectionId>
    {
        public System.Guid DataId { get; private set; }
        public System.Guid ConnectionId { get; private set; }

        public DataToConnectionId(Guid dataId, Guid connectionId)
        {
            this.DataId = dataId;
            this.ConnectionId = connectionId;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataToConnectionId);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(this.DataId, this.ConnectionId);
        }

        public override string ToString()
        {
            // Only the first 8 hex digits of each Guid are shown, so two different ids can print
            // the same.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.DataId.ToString().Substring(0, 8), this.ConnectionId.ToString().Substring(0, 8));
        }

        #region IEquatable<DataToConnectionId> Members

        /// <summary>
        /// A null other is never equal; equality needs both Guids to match, in line with the hash
        /// code.
        /// </summary>
        public bool Equals(DataToConnectionId other)
        {
            if (other.IsNull())
                return false;
            return this.DataId == other.DataId && this.ConnectionId == other.ConnectionId;
        }

        #endregion
    }
}
