namespace LORLEVEX.Model.DPI.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.Config;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Upload adapter for DPI diagnostic item class data
    /// </summary>
    public class DiagnosticUploadAdapter : IUploadAdapter
    {
        private IDpiDiagnosticsClass m_diagnostics;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticUploadAdapter"/> class
        /// </summary>
        /// <param name="owner">Our owner</param>
        public DiagnosticUploadAdapter(IDpiDiagnosticsClass owner)
        {
            this.m_diagnostics = owner;
        }

        /// <summary>
        /// Gets the upload load ratio for the adapter
        /// </summary>
        /// <param name="token">Token for cancelling the operation during a long-running task</param>
        /// <param name="recordTypes">Types of records to upload</param>
        /// <param name="blocksWillBeProvided">Data provider will provide saved data</param>
        /// <returns>Upload load ratio for the adapter</returns>
        public uint GetUploadLoadRatio(
            TaskToken token,
            RecordTypes recordTypes,
            bool blocksWillBeProvided)
        {
            if (!this.m_diagnostics.IsSupported)
            {
                return 0;
            }

            // Load is counted per diagnostic item, matching the one full read per item done by
            // Upload.
            if (recordTypes.HasFlag(RecordTypes.Database))
            {
                return (uint)m_diagnostics.Items.Count;
            }

            return 0;
        }

        /// <summary>
        /// Uploads data
        /// </summary>
        /// <param name="token">Thread Cancellation helper</param>
        /// <param name="recordTypes">Type/Translation Flags</param>
        /// <param name="data">Structured DPI configuration data</param>
        /// <param name="utcTimeStamp">Timestamp for upload block</param>
        /// <param name="updater">Container for updates</param>
        public void Upload(
            TaskToken token,
            RecordTypes recordTypes,
            DpiConfigParsedData data,
            DateTime utcTimeStamp,
            UpdatedDataSet updater)
        {
            if (!this.m_diagnostics.IsSupported)
            {
                return;
            }

            var readables = new List<Tuple<IReadable, string>>();
            if (recordTypes.HasFlag(RecordTypes.Database))
            {
                foreach (var items in this.m_diagnostics.Items.Values)
                {
                    var readable = items.OnlineReadFull;
                    // Items without a read source are skipped, so the reads performed can be fewer
                    // than the load ratio given.
                    if (readable.ReadSource.IsNotNull())
                    {
                        readables.Add(new Tuple<IReadable, string>(readable.ReadSource, readable.UploadingLine()));
                    }
                }
            }

            // Nothing is sent when no item qualifies or the language record type is not requested.
            if (readables.Count > 0)
            {
                readables.PartialReadAllRetry(token, this.m_diagnostics.Connection, updater);
            }
        }
    }
}
