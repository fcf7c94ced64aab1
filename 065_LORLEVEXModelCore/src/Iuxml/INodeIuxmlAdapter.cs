using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;


namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// The node iuxml adapter interface.
    /// </summary>
    public interface INodeIuxmlAdapter : IBaseIuxmlAdapter
    {
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="loadTypes">The load types.</param>
        /// <param name="options">The options.</param>
        NodeRecordInfo GetData(INode target, RecordTypes loadTypes, GetLiveDataOptions options);

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="info">The value.</param>
        /// <param name="options">The options.</param>
        /// <param name="utcTimeStamp">The UTC data timestamp.</param>
        /// <param name="updater">The updater.</param>
        void SetData(INode target, NodeRecordInfo info, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater);

		/// <summary>
		/// Merges the data.
		/// </summary>
		/// <param name="originalValue">The original value.</param>
		/// <param name="modifiedValue">The modified value.</param>
		/// <param name="importingValue">The importing value.</param>
        NodeRecordInfo MergeData(NodeRecordInfo originalValue, NodeRecordInfo modifiedValue, NodeRecordInfo importingValue);

        /// <summary>
        /// Removes the identical information.
        /// </summary>
        /// <param name="toUpdate">To update.</param>
        /// <param name="toUpdateManager">To update manager.</param>
        /// <param name="source">The source.</param>
        /// <param name="sourceManager">The source manager.</param>
        void RemoveIdenticalInformation(NodeRecordInfo toUpdate, INode toUpdateManager, NodeRecordInfo source, INode sourceManager);

    }
}
