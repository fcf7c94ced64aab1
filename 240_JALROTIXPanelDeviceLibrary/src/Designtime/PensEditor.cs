using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>Property-grid editor for the pens of a trend.</summary>
    public class PensEditor : ItemsDialogEditor<TrendPens>
    {
        protected override Form CreateDialog(TrendPens items)
        {
            return new PensEditorDialog(items);
        }
    }
}
