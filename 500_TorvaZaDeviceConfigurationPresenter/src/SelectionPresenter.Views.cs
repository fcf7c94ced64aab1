using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    public partial class SelectionPresenter
    {
        /// <summary>The initiator that build tasks pass when they select the page of an error.</summary>
        public static readonly object InitiatorBuildTask = new object();

        /// <summary>The help topic of the page shown now.</summary>
        public string CurrHelpTopic { get; set; }

        /// <summary>Selects the controller's General page again.</summary>
        public void ResetSelection()
        {
            featureSelection = DeviceInfoTreeConstants.GeneralNodeName;
        }
    }
}
