/*
 * Looks up a help topic by a user control's Name, passing the ControllerFeaturePane topic to the
 * shared provider as the fallback.
 */
using System.Windows.Forms;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext
{
    public static class FeaturePageExtensions
    {
        public static string GetHelpTopic(this UserControl page)
        {
            string defaultTopic = HelpTopicProvider.Instance.GetTopic("ControllerFeaturePane");
            return HelpTopicProvider.Instance.GetTopicOrDefault(page.Name, defaultTopic);
        }
    }
}
