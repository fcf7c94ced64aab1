using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>Property-grid editor for the needles of a gauge.</summary>
    public class NeedlesEditor : ItemsDialogEditor<Needles>
    {
        protected override Form CreateDialog(Needles items)
        {
            return new NeedlesEditorDialog(items);
        }
    }
}
