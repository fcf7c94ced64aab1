using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
	/// <summary>
    /// Indicates the type of upload/download needed.
    /// </summary>
    public enum eUploadDownload : ulong
	{
        /// <summary>
        /// Each value is a separate bit, so types can be combined in masks even though the enum has
        /// no Flags attribute.
        /// </summary>
        Upload			= 0x0000000000000001,
        Download		= 0x0000000000000002,
		ProgramDownload = 0x0000000000000004,
		ProgramUpload	= 0x0000000000000008,
		CommsUpload		= 0x0000000000000010,
		CommsDownload	= 0x0000000000000020,
        // The requests the controller's objects (170) answer besides: none, the upload of a running
        // controller, of its configuration, and of the file manager's state; no file gives their
        // values, so the next free bits are taken (DoNothing asks for nothing). The configuration
        // upload is the upload itself: the controller connection reads the keyed-access class
        // revision with Upload.
        DoNothing = 0,
        UploadRunmode = 0x0000000000000040,
        UploadConfig = Upload,
        GetFileManagerInfo = 0x0000000000000100,
	}

	/// <summary>
    /// Represents the data and verbs to execute for upload/download.
    /// </summary>
	[SuppressMessage( "Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int" )]
	public interface IUploadDownloadInfo {
        List<Guid> Verbs {
            get;
        }

		/// <summary>
		/// Orders this item against other upload/download infos of the same type.
		/// </summary>
		int SequenceNumber {
			get;
		}

		eUploadDownload UploadDownloadType {
			get;
		}
	}
}
