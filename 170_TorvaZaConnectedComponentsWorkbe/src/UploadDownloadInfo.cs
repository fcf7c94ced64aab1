/*
 * Carries the answer a data-model file gives to an upload or download request: the direction, the
 * verb GUIDs to run and a sequence number. The constructor stores the caller's own List by
 * reference, and after that only the reference is fixed.
 */
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class UploadDownloadInfo : IUploadDownloadInfo
    {
        public UploadDownloadInfo(eUploadDownload type, List<Guid> verbs, int sequence)
        {
            UploadDownloadType = type;
            Verbs = verbs;
            SequenceNumber = sequence;
        }
        #region IUploadDownloadInfo Members

        public eUploadDownload UploadDownloadType { get; set; }

        public List<Guid> Verbs
        {
            get;
            private set;
        }

        public int SequenceNumber { get; set; }

        #endregion
    }
}
