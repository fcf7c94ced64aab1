using SELDALOR.UI.Framework;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The feature page selected in the device-details editor, kept as its path in the controller
    /// tree. A change is sent to the views, which open that page.
    /// </summary>
    public partial class SelectionPresenter : PresenterBase
    {
        public static SelectionPresenter Instance { get; } = new SelectionPresenter();

        private string featureSelection;

        public PropDescriptor<string> FeatureSelectionProp { get; private set; }

        private SelectionPresenter()
        {
            FeatureSelectionProp = new PropDescriptor<string>(this) { ID = "FeatureSelection" };
            SupportedProperties.Add(FeatureSelectionProp);
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            return propDesc == FeatureSelectionProp ? featureSelection : null;
        }

        public override void ChangeValue(IdentifiedValue value, object initiator)
        {
            if (value != null && value.PropDesc == FeatureSelectionProp)
            {
                featureSelection = (string)value.Value;
            }
            base.ChangeValue(value, initiator);
        }

        public void ChangeValue<T>(PropDescriptor<T> propDesc, T value)
        {
            ChangeValue(propDesc, value, this);
        }
    }
}
