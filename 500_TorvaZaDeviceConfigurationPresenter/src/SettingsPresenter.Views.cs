using SELDALOR.UI.Framework;
using System.Windows.Forms;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The colours the device-details toolbar paints its tool strips with.
    /// </summary>
    public class CCWGradient : ProfessionalColorTable
    {
    }

    /// <summary>
    /// Editor-wide display settings of the device-details editor: the tool-strip gradient.
    /// </summary>
    public partial class SettingsPresenter : PresenterBase
    {
        public static SettingsPresenter Instance { get; } = new SettingsPresenter();

        private CCWGradient gradient = new CCWGradient();

        public PropDescriptor<CCWGradient> GradientProp { get; private set; }

        private SettingsPresenter()
        {
            GradientProp = new PropDescriptor<CCWGradient>(this) { ID = "Gradient" };
            SupportedProperties.Add(GradientProp);
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            return propDesc == GradientProp ? gradient : null;
        }

        public override void ChangeValue(IdentifiedValue value, object initiator)
        {
            if (value != null && value.PropDesc == GradientProp && value.Value is CCWGradient)
            {
                gradient = (CCWGradient)value.Value;
            }
            base.ChangeValue(value, initiator);
        }
    }
}
