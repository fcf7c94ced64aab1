/*
 * Holds the controller's embedded EDS file as raw bytes and retrieves it through a single upload
 * action. FromPacket stores the whole reply in Text. Equals compares that content on top of the
 * base CIPFile comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.ComponentModel;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    #region Public Classes
    /// <summary>
    /// Text is the only state this class adds to CIPFile. The parameterless constructor passes null
    /// controller data.
    /// </summary>
    [TypeVersion("9.0")]
    [Serializable]
    public class EmbeddedEDS : CIPFile
    {
        #region Public Constructors
        public EmbeddedEDS()
            : this(null)
        {
        }

        public EmbeddedEDS(IMicro800Data data)
            : base(0xC8, 0, data)
        {
        }
        #endregion Public Definitions

        #region Public Properties
        [Category("Embedded EDs Settings")]
        public byte[] Text
        { get; set; }
        #endregion Public Properties

        #region Overrides
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_EDS;
        }

        /// <summary>
        /// Throws ArgumentException for a null or empty reply. Otherwise it reads exactly
        /// data.Count() bytes, so a 512-byte reply gives a 512-byte Text. The controller's
        /// big-endian flag is passed to the reader.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (data == null || data.Count() == 0)
            {
                throw new ArgumentException();
            }

            using (MemoryStream stream = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
                {
                    Text = reader.ReadBytes(data.Count());
                }
            }
        }

        #endregion Overrides

        #region Identity Methods
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Requires base equality and another EmbeddedEDS whose Text matches according to
        /// Utility.ArrayCompare.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            bool isEquals = false;

            if (base.Equals(obj))
            {
                EmbeddedEDS otherObject = obj as EmbeddedEDS;
                if (otherObject != null)
                {
                    isEquals = base.Equals(obj) && Utility.ArrayCompare(Text, otherObject.Text);
                }
            }
            return isEquals;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Only an upload using the Upload action is offered; a download request gets null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
                return new UploadDownloadInfo(eUploadDownload.Upload,
                    new List<Guid>() { SuperTDBConstants.GUID_Upload }, 19);
            return null;
        }
        #endregion
    }
    #endregion
}
