/*
 * Declares a download session provider with no members of its own.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.DeviceManagement;
    using System;

    /// <summary>
    /// The empty body means AcfDownloadSessionProvider supplies every listed interface, including
    /// the download type collection.
    /// </summary>
    public class Isa5DownloadSessionProvider : AcfDownloadSessionProvider, IAcfDownloadSessionProvider, ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSession, IAcfSession, IAcfDownloadTypeCollectionProvider, ZalveLia.Acf.IAcfServiceProviderElement, System.IServiceProvider, ZalveLia.Acf.IAcfCollectionProvider, ZalveLia.Acf.IAcfElement, ZalveLia.Acf.Core.Authoring.IAcfVerifiablePart, ZalveLia.Acf.Core.Authoring.IAcfCommentedPart, ZalveLia.Acf.IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, ZalveLia.Acf.IAcfViewpointProvider, ZalveLia.Acf.IAcfPartFactory, ZalveLia.Acf.IAcfFactory, ZalveLia.Acf.IAcfPart
    {
    }
}
