namespace LORLEVEX.WpfViews
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using LORLEVEX.WpfViews.PageLayoutViewModels;

    /// <summary>
    /// ViewModel for the page that displays the advanced safety settings
    /// </summary>
    public class AdvancedSafetyViewModel : IAdvancedSafetyViewModel
    {
        #region Public Properties

        /// <summary>
        /// The advanced parameters to display in this view
        /// </summary>
        public ICollection<UserControl> ConnectionsViews
        {
            get { return m_connectionViews; }
        }
        #endregion

        #region Private Variables
        Guid m_frameworkModalEventScope;

        /// <summary>
        /// the list of advanced parameter view to display
        /// </summary>
        ICollection<UserControl> m_connectionViews;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="m_frameworkModalEventScope">The modal event scope for the UI</param>
        /// <param name="connections">List of all the connections</param>
        public AdvancedSafetyViewModel(Guid m_frameworkModalEventScope, ICollection<IRpiConnectionViewModel> connections)
        {
            // The scope must be set before the views are built because each row's view receives
            // it.
            this.m_frameworkModalEventScope = m_frameworkModalEventScope;
            m_connectionViews = DetermineAdvancedConnectionsViews(connections);
        }

        /// <summary>
        /// Loop through all the connections and determine the ones that need to be 
        /// shown in the advanced mode.
        /// </summary>
        /// <param name="connectionViewModels">List of all the connection view models in the device</param>
        /// <returns>List of connections that need to be shown in the advanced mode.</returns>
        private ICollection<UserControl> DetermineAdvancedConnectionsViews(
            ICollection<IRpiConnectionViewModel> connectionViewModels)
        {
            // Rows keep the order of the input collection; an empty input gives an empty list and
            // the dialog shows no rows.
            ICollection<UserControl> returnValue = new List<UserControl>();

            foreach (var connection in connectionViewModels)
            {
                // Only SafetyConnectionView models appear in the advanced dialog; other RPI
                // connections are left out.
                if (connection is SafetyConnectionViewModel)
                {
                    var safetyConnection = (SafetyConnectionViewModel)connection;
                    // Each row wraps the underlying connection in its own view model, so its edits
                    // reach the connection only through SubmitCachedValues.
                    returnValue.Add(new AdvancedSafetyConnectionView(safetyConnection.Connection, m_frameworkModalEventScope)); 
                }
            }

            return returnValue;
        }

        #endregion
    }
}
