/*
 * A part with a settable comment that raises property changing and property changed notifications.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfCommentedPart : IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged
    {
        string Comment { get; set; }
    }
}
