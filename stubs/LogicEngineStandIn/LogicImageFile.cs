// Stands in for the logic engine's image transfer to a Micro800 controller: the logic image moves
// as a CIP file (file object, class 0x37), with the requests the configuration download uses
// (CIPFile: Initiate_Download/Download_Transfer, Initiate_Upload/Upload_Transfer). The file holds
// the image's information, then the image: CRC (4 bytes), version (4), date (8, ticks), image.
using System;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace LogicEngineStandIn
{
    /// <summary>The controller's logic image file.</summary>
    public sealed class LogicImageFile : CIPFile
    {
        // No file gives the image's file instance: 0x200, clear of the configuration files' instances.
        private const ushort ImageInstance = 0x200;
        private const int HeaderSize = 16;

        /// <summary>A file to read back from the controller.</summary>
        public LogicImageFile() : base(ImageInstance, 0u, null) { }

        /// <summary>A file to send: the image and its information.</summary>
        public LogicImageFile(ImageInfo info, byte[] image) : base(ImageInstance, (uint)(HeaderSize + image.Length), null)
        {
            Content = BitConverter.GetBytes(info.Crc).Concat(BitConverter.GetBytes(info.Version))
                .Concat(BitConverter.GetBytes(info.Date.Ticks)).Concat(image).ToArray();
        }

        /// <summary>The file as sent or as read back; null when nothing was read.</summary>
        public byte[] Content { get; private set; }

        /// <summary>The image's information, or null when the file holds none.</summary>
        public ImageInfo Info
        {
            get { return Content == null || Content.Length < HeaderSize ? null : new ImageInfo(BitConverter.ToUInt32(Content, 0), BitConverter.ToUInt32(Content, 4), new DateTime(BitConverter.ToInt64(Content, 8))); }
        }

        /// <summary>The image.</summary>
        public byte[] Image
        {
            get { return Content.Skip(HeaderSize).ToArray(); }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            return Content;
        }

        /// <summary>Each transfer hands the data read so far; the last one the whole file.</summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            Content = data;
        }
    }
}
