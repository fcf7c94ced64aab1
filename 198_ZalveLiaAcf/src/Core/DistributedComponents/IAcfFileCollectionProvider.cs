/*
 * Exposes a list of file name strings through a get-only property, and takes the verifiable and
 * commented part interfaces from the Authoring namespace by their full names.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfFileCollectionProvider : IAcfCollectionProvider, IAcfElement, ZalveLia.Acf.Core.Authoring.IAcfVerifiablePart, ZalveLia.Acf.Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IList<string> Files { get; }
    }
}
