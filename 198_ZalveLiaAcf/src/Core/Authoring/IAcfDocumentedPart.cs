/*
 * Gives a part a settable documentation string and a read-only flag that tells whether RTF text is
 * accepted.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocumentedPart : IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        string Documentation { get; set; }

        bool IsRtfAccepted { get; }
    }
}
