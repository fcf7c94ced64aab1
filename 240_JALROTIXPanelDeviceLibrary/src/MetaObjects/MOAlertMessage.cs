/*
 * An alert message text box that adds nothing except returning the localized alert message
 * component name.
 */
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOAlertMessage : TextBox
    {
        public MOAlertMessage(UserControl device)
            : base(device)
        {
        }

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOAlertMessage;
        }
    }
}
