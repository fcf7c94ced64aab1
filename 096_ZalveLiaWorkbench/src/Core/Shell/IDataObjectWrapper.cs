/*
 * Presents either a WPF or a Windows Forms data object as a WPF IDataObject that is also an
 * IAcfPart.
 */
using ZalveLia.Acf;
using System.Windows;

namespace ZalveLia.Workbench.Core.Shell
{
    public interface IDataObjectWrapper : IDataObject, IAcfPart{
        void Initialize(IDataObject inner);
        void Initialize(System.Windows.Forms.IDataObject inner);
    }
}
