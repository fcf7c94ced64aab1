/*
 * Declares a part that exposes a version number and raises property change notifications.
 */
using ZalveLia.Acf.Core.Authoring;
using System.ComponentModel;

namespace ZalveLia.Acf.Internal.Core.Authoring
{
    public interface IAcfVersionCountProvider : IAcfPart, INotifyPropertyChanged
    {
        int Version { get; }
    }
}
