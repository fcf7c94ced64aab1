using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>Property-grid editor for the state list of a multistate control.</summary>
    public class StatesEditor : ItemsDialogEditor<States>
    {
        protected override Form CreateDialog(States items)
        {
            return new StatesEditorDialog(items);
        }
    }
}
