/*
 * Opens the IDE help viewer on a keyword built from the trend help prefix. UpdateHelpTopic must
 * run first, or the viewer gets a null keyword.
 */
using Microsoft.VisualStudio.Shell;

using VSHelp = Microsoft.VisualStudio.VSHelp;
using VSHelp80 = Microsoft.VisualStudio.VSHelp80;

namespace TorvaZa.TrendingPackage
{
    public class HelpViewer
    {
        private string helpTopic;

        public void LaunchHelpViewer()
        {
            VSHelp80.Help2 helpService = this.GetHelpService();
            helpService.DisplayTopicFromF1Keyword(this.helpTopic);
        }

        public void UpdateHelpTopic(string topic)
        {
            this.helpTopic = Constants.TrendHelpIdPrefix + topic;
        }

        private VSHelp80.Help2 GetHelpService()
        {
            // The as-cast yields null if the service is absent or is not Help2, and
            // LaunchHelpViewer then throws NullReferenceException.
            return Package.GetGlobalService(typeof(VSHelp.SVsHelp)) as VSHelp80.Help2;
        }
    }
}
