using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the connection data of pass through function block.
    /// </summary>
    public class PassThroughConnectionData
    {
        #region member variables
        /// <summary>
        /// Duplicates are kept as added, so PassThroughCount counts entries, not distinct SMF ids.
        /// </summary>
        private List<byte> smfIDList_;
        #endregion

        /// <summary>
        /// Get the smf ID list.
        /// </summary>
        public List<byte> SMFIDList
        {
            get { return smfIDList_; }
        }

        /// <summary>
        /// Get the pass through count.
        /// </summary>
        public byte PassThroughCount
        {
            // The count is cast to byte, so 256 entries would wrap to 0.
            get { return (byte)(smfIDList_.Count); }
        }

        #region constructors
        /// <summary>
        /// Define class PassThroughConnectionData.
        /// </summary>
        public PassThroughConnectionData()
        {
            smfIDList_ = new List<byte>();
        }

        #endregion end - constructors

        #region public methods

        /// <summary>
        /// Add SMF id.
        /// </summary>
        /// <param name="instanceId">The id needs to add.</param>
        public void AddSmfID(byte instanceId)
        {
            // No range or duplicate check is made on the id.
            smfIDList_.Add(instanceId);
        }
        #endregion end - public methods
    }
}
