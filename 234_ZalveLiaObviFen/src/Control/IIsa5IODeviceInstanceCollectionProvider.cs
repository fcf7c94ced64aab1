/*
 * Owns the collection of I/O device instances and the calls that create, add and remove them.
 * AddNewIoDeviceInstance takes a device type, an index and a channel count, while
 * CreateIoDeviceInstance takes nothing. A deprecated region keeps the older names, and most of
 * their Obsolete messages point to a current member.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5IODeviceInstanceCollectionProvider :
        IAcfServiceProviderElement
    {
        IAcfCollection<IIsa5IODeviceInstance> IoDeviceInstances { get; }

        IIsa5IODeviceInstance CreateIoDeviceInstance();
        IIsa5IODeviceInstance AddNewIoDeviceInstance(IIsa5IODevice ioDevice, int index, int numberOfChannels);
        /// <summary>
        /// RemoveIODevice, RemoveComplexIODevice and RemoveSimpleIODevice are all marked Obsolete
        /// in favour of this member.
        /// </summary>
        void RemoveIoDeviceInstanceAndChildren(IIsa5IODeviceInstance ioDeviceInstance);

        #region deprecated


        [Obsolete("Renamed to IoDeviceInstances().")]
        IAcfCollection<IIsa5IODeviceInstance> ResourceIODevices { get; }

        [Obsolete("Renamed to CreateIoDeviceInstance()")]
        IIsa5IODeviceInstance CreateResourceIODevice();

        [Obsolete("Not used. Replaced by AddNewIoDeviceInstance()")]
        IIsa5IODeviceInstance CreateIODevice(IIsa5IODevice deviceType, int index, int numberOfChannels);

        /// <summary>
        /// Its message points to CreateIODevice, which is itself Obsolete in favour of
        /// AddNewIoDeviceInstance. CreateComplexIODevice below follows the same chain.
        /// </summary>
        [Obsolete("Redundant with the CreateIODevice() factory.")]
        IIsa5IODeviceInstance CreateSimpleIODevice(IIsa5IODevice deviceType, int index, int order, int numberOfChannels);

        [Obsolete("Redundant with the CreateIODevice() factory.")]
        IIsa5IODeviceInstance CreateComplexIODevice(IIsa5IODevice deviceType, int index);


        [Obsolete("Not used. Use RemoveIoDeviceInstanceAndChildren()." )]
        void RemoveIODevice(IIsa5IODeviceInstance deviceInstance);

        [Obsolete("This method is redundant with RemoveIoDeviceInstanceAndChildren().")]
        void RemoveComplexIODevice(IIsa5IODeviceInstance deviceInstance);

        [Obsolete("This method is redundant with RemoveIoDeviceInstanceAndChildren().")]
        void RemoveSimpleIODevice(IIsa5IODeviceInstance deviceInstance);

        /// <summary>
        /// This member sits in the deprecated region but has no Obsolete attribute, so it stays
        /// usable as it stands.
        /// </summary>
        void ChangeNumberOfChannelsOfIoDeviceInstance(IIsa5IODeviceInstance ioDeviceInstance, int numberOfChannels);


        #endregion
    }
}
