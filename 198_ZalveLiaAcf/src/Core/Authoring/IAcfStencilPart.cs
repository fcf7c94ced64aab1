/*
 * A stencil entry with a name, an icon, a tooltip, a read-only Active flag and language kinds,
 * plus command and help-link information from its base interfaces.
 */
using System.Drawing;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfStencilPart: IAcfCommandInfo, IAcfHelpLinkedPart, IAcfHelpLinkInfo,IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfPart
    {
        string Name { get; }
        Bitmap Icon { get; }
        bool Active { get; }
        ZalveLia.Acf.Control.AcfLanguageContainerKind[] Languages { get; }

        string ToolTipText { get; }
    }
}
