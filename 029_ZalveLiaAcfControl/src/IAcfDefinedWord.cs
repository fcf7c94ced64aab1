/*
 * A named symbolic part whose settable Equivalent holds the text given for the word.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfDefinedWord : IAcfSymbolicElement, IAcfElement, IAcfViewpointProvider, IAcfNamedPart, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        string Equivalent { get; set; }
    }
}
