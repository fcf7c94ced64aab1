namespace LORLEVEX.ParameterComponents
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using TorvaZa.Client.Services.Query.AbstractItem;
    using TorvaZa.UI.Views;

    /// <summary>
    /// Standard Parameter Selector Manager Client Contagt
    /// </summary>
    public interface IStdParSelClientManager
    {
        /// <summary>
        /// Occurs once drill-in has been invoked.
        /// </summary>
        event EventHandler<EventArgs> DrilledIn;

        /// <summary>
        /// Gets or sets the disabled text.  What text to display when there
        /// are no data item legal values for the parameter.
        /// </summary>
        string DisabledText { get; set; }

        /// <summary>
        /// Gets or sets the list of legal values eligible for DIB drill in.
        /// </summary>
        IEnumerable<DataItemBase> LegalValues { get; set; }

        /// <summary>
        /// Gets or sets the initial launch string on DIB drill in.
        /// </summary>
        string InitialLaunchString { get; set; }

        /// <summary>
        /// Set-up the DIB control prior to performing drill in.  
        /// </summary>
        /// <param name="dataItemBrowserControl">The S-DIB control</param>
        /// <param name="logger">A way to log things.</param>
        void InitializeDIBControlOnStartup(
            DataItemBrowser dataItemBrowserControl,
            StringBuilder logger);
    }
}
