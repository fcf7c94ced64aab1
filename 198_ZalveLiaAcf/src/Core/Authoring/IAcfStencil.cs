/*
 * Enumerates its IAcfStencilPart items and adds a language-kind array and settable Active and
 * Expanded flags; through IAcfCommandInfo it also has a command name and ID.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfStencil : IAcfNamedPart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfCommandInfo, IAcfPart, IEnumerable<IAcfStencilPart>
    {
        ZalveLia.Acf.Control.AcfLanguageContainerKind[] Languages { get; }
        bool Active { get; set; }
        bool Expanded { get; set; }
    }
}
