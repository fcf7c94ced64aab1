/*
 * Sets up the wizard-base tool for data logging. The base command later launches the first
 * compatible wizard whose Class contains SearchString.
 */
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Data Logging Tool
    /// </summary>
    public class SingleToolDataLogging : SingleToolWizardBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">Data Logging Node</param>
        public SingleToolDataLogging(INode node) : base(node)
        {
            // This is matched as a substring, not an exact name.
            SearchString = "DataLogging_Wizard";
            Image = Properties.Resources.DataLog16x.GetImageSource();
            Name = Properties.Resources.DataLoggingText;
            CustomToolTip = Properties.Resources.DataLoggingTooltip;
            // This is read once at construction, so an offline connection leaves the tool
            // disabled.
            IsEnabled = !node.Connection.IsOffline();
        }
    }
}
