using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
	/// <summary>
	/// Processor Hardware Information
	/// </summary>
	[Serializable()]
	[TypeVersion("9.0")]
	public class ProcessorHardwareInformation : CIPFile
	{
		#region Constructor

		/// <summary>
		/// Processor Hardware Information
		/// </summary>
		public ProcessorHardwareInformation() : this(null)
		{
		}

		/// <summary>
		/// Processor Hardware Information
		/// </summary>
		/// <param name="data">Micro800 data</param>
        public ProcessorHardwareInformation(IMicro800Data data)
            : base(308, 24u, data)
		{
			// Empty strings are set here so that PreXmlSerialization can call Replace before any
			// device data has been read.
			ProcessorCatalogNumber = "";
			ProcessorSeries = 0;
			BaseHardwareCatalogNumber = "";
			BaseSeries = 1;
			BaseRevision = 1;
		}

		#endregion Constructor
		
		#region Attributes

		/// <summary>
		/// Processor Catalog Number
		/// </summary>
		[Category("Processor Hardware Information")]
		[Description("Processor Catalog Number")]
		[ReadOnly(true)]
		public string ProcessorCatalogNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Processor Series
		/// </summary>
		[Category("Processor Hardware Information")]
		[Description("Processor Series")]
		[ReadOnly(true)]
		public ushort ProcessorSeries
		{
			get;
			set;
		}

		/// <summary>
		/// Base Hardware Catalog Number
		/// </summary>
		[Category("Processor Hardware Information")]
		[Description("Base Hardware Catalog Number")]
		[ReadOnly(true)]
		public string BaseHardwareCatalogNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Base Series
		/// </summary>
		[Category("Processor Hardware Information")]
		[Description("Base Series")]
		[ReadOnly(true)]
		public ushort BaseSeries
		{
			get;
			set;
		}

		/// <summary>
		/// Base Revision
		/// </summary>
		[Category("Processor Hardware Information")]
		[Description("Processor Revision")]
		[ReadOnly(true)]
		public ushort BaseRevision
		{
			get;
			set;
		}
		#endregion Attributes

		/// <summary>
		/// Serializes this object to XML, overridden to recalculate certain values.
		/// </summary>
		public override void PreXmlSerialization()
		{
			base.PreXmlSerialization();
			// Fixed-length catalog fields read from the device are padded with NUL characters,
			// which are stripped before XML output.
			ProcessorCatalogNumber = this.ProcessorCatalogNumber.Replace("\0", string.Empty);
			BaseHardwareCatalogNumber = this.BaseHardwareCatalogNumber.Replace("\0", string.Empty);
		}

		/// <summary>
		/// Gets the stable globally unique identifier for this infomodel.
		/// </summary>
		/// <returns></returns>
		public override Guid GetGuid()
		{
			return SuperTDBConstants.GUID_PHI;
		}

		#region Serialization manager

		/// <summary>
		/// Sets the Object contents from the Packets received from the device
		/// </summary>
		/// <param name="cmd">CIP object</param>
		/// <param name="data">Readonly memory buffer.</param>
		public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
		{
			// The reply has to match the declared file size of 24 exactly; any other length, or
			// null data, throws.
			if(data == null || (ulong)data.Count () != this.FileSize)
				throw new ArgumentException();

			using(MemoryStream ms = new MemoryStream(data))
			using (var reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
			{
				//Process Catalog
				ProcessorCatalogNumber = new string(reader.ReadChars(10));

				//series
				ProcessorSeries = reader.ReadUInt16();

				//catalog of associated base HW
				BaseHardwareCatalogNumber = new string(reader.ReadChars(8));

				//series of associated base
				BaseSeries = reader.ReadUInt16();

				//rev of associated base
				BaseRevision = reader.ReadUInt16();
			}
		}

		/// <summary>
		/// To the packet, no need to implement.
		/// </summary>
		/// <param name="cmd">CIP command.</param>
		/// <returns>Supported </returns>
		public override byte[] ToPacket(ICIPServiceCommand cmd)
		{
			throw new NotImplementedException();
		}
		#endregion Serialization manager

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, <c>false</c>.
		/// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            bool result = false;

            if (base.Equals(obj))
            {
                ProcessorHardwareInformation otherHardwareInformation = obj as ProcessorHardwareInformation;
                if (otherHardwareInformation != null)
                {
                    result = (ProcessorCatalogNumber == otherHardwareInformation.ProcessorCatalogNumber) &&
                             (ProcessorSeries == otherHardwareInformation.ProcessorSeries) &&
                             (BaseHardwareCatalogNumber == otherHardwareInformation.BaseHardwareCatalogNumber) &&
                             (BaseSeries == otherHardwareInformation.BaseSeries) &&
                             (BaseRevision == otherHardwareInformation.BaseRevision);
                }
            }
            
            return result;
        }

		/// <summary>
		/// Upload Download Canned Verb
		/// </summary>
		/// <param name="uploadDownloadType">Upload Download Type</param>
		/// <returns>Upload Download Info</returns>
		public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
		{
			if (uploadDownloadType == eUploadDownload.DoNothing)
				return null;

			// Every request type except DoNothing maps to the upload verb at order 15.
			return new UploadDownloadInfo(eUploadDownload.Upload, new System.Collections.Generic.List<Guid>() { SuperTDBConstants.GUID_Upload }, 15);
		}
	}
}
