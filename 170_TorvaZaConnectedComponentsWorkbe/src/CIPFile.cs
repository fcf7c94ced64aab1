/*
 * Base for CIP objects that are moved as whole files under class code 55, with the instance chosen
 * by the subclass. ActionToServiceConversion turns an Upload action into InitiateUpload followed
 * by UploadTransfer, and a Download action into InitiateDownload followed by DownloadTransfer;
 * other actions go to the base. The upload reply is routed to the subclass's FromPacket override.
 * The download start request carries FileSize, InstanceFormat and the version bytes, so subclasses
 * must keep FileSize current before the request is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Inheritance gets generated from source metadata")]
    [Serializable]
    [TypeVersion("9.0")]
    public abstract class CIPFile : CIPObject
    {        
        /// <summary>
        /// InstanceFormat starts at 1 and goes into every InitiateDownload payload; fileSize seeds
        /// FileSize until a subclass recomputes it.
        /// </summary>
        public CIPFile(ushort fileInstance, uint fileSize, IMicro800Data controllerData)
            : base(55, fileInstance, controllerData)
        {
            FileSize = fileSize;
            InstanceFormat = 0x1;
        }

        [Category("CIP Object")]
        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public uint FileSize { get; set; }

        [Category("CIP Object")]
        [ReadOnly(true)]
        [TypeConverter(typeof(HexTypeConverter))]
        public ushort InstanceFormat { get; set; }

        #region CIPObject Overrides

        public override bool IsCIPFile()
        {
            return true;
        }

        public override uint CIPFileSize()
        {
            return FileSize;
        }

        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            List<ICIPServiceCommand> result = new List<ICIPServiceCommand>();

            // Each pair is returned with the initiate request first, so the transfer always
            // follows it in the list.
            if (action == SuperTDBConstants.GUID_Upload)
            {
                result.Add(InitiateUpload());
                result.Add(UploadTransfer());
            }
            else if (action == SuperTDBConstants.GUID_Download)
            {
                result.Add(InitiateDownload());
                result.Add(DownloadTransfer());
            }
            else
            {
                return base.ActionToServiceConversion(action);
            }

            return result;
        }
        #endregion
        #region IOETransfer
        public ICIPServiceCommand InitiateUpload()
        {
            // Service 75 with a one-byte payload expects no reply; 65535 is passed unchanged to
            // every request in this region.
            return new CIPServiceRequestNoReply(
                    "InitiateUpload",
                    75,
                    ClassCode,
                    Instance,
                    65535,
                    CIPInitiateUploadCommand());
        }

        public ICIPServiceCommand InitiateDownload()
        {
            return new CIPServiceRequestNoReply(
                    "InitiateDownload",
                    76,
                    ClassCode,
                    Instance,
                    65535,
                    CIPInitiateDownloadCommand(FileSize, InstanceFormat, MajorVer, MinorVer));
        }

        public ICIPServiceCommand UploadTransfer()
        {
            // Only the upload transfer has a reply handler. The received bytes go to the virtual
            // FromPacket, so each subclass decodes its own file layout.
            return new CIPServiceRequestWithReply(
                    "UploadTransfer",
                    79,
                    ClassCode,
                    Instance,
                    65535,
                    CIPUploadTransferCommand(),
                    FromPacket);
        }

        public ICIPServiceCommand DownloadTransfer()
        {
            // As built here the request carries a null payload.
            return new CIPServiceRequestNoReply(
                    "DownloadTransfer",
                    80,
                    ClassCode,
                    Instance,
                    65535,
                    null);
        }

        private static byte[] CIPInitiateUploadCommand()
        {
            return new byte[] { 0x80 };
        }

        private static byte[] CIPUploadTransferCommand()
        {
            return new byte[] { 0x00 };
        }

        private static byte[] CIPInitiateDownloadCommand(uint fileSize, UInt16 instanceFormat, Byte MajorVer, Byte MinorVer)
        {
            // BitConverter follows the host's byte order. On a little-endian host, FileSize 20,
            // InstanceFormat 1, major 2 and minor 3 give 14 00 00 00 01 00 02 03 01 00. FileSize
            // is read at this moment, so a size recomputed afterwards does not reach an already
            // built request.
            byte[] sizeBytes = BitConverter.GetBytes(fileSize);
            byte[] instanceBytes = BitConverter.GetBytes(instanceFormat);

            // Ten bytes: four for size, two for format, major, minor, then the fixed pair 01 00.
            return new byte[] { sizeBytes[0], sizeBytes[1], sizeBytes[2], sizeBytes[3], instanceBytes[0], instanceBytes[1], MajorVer, MinorVer, 0x01, 0x00 };
        }
        #endregion
        #region Object
        public override bool Equals(object obj)
        {
            if (this == obj) return true;

            bool result = false;

            // Two files are equal only when the base comparison passes and the major versions
            // match; minor version and FileSize are not compared.
            if (base.Equals(obj))
            {
                CIPFile cipFile = obj as CIPFile;
                if (null != cipFile)
                {
                    result = cipFile.MajorVer == MajorVer;
                }
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Hashing only the base state stays consistent with Equals, which requires base.Equals
            // for any two distinct references.
            return base.GetHashCode();
        }
        #endregion
    }
}
