/*
 * Wraps each connection in the repository's IConnections model in a per-connection view model,
 * then fans load, submit and dirty checks out to all of them. Safety connections get a
 * SafetyConnectionViewModel that carries the shared command. All other connections get a
 * DefaultRpiConnectionViewModel that is told whether it is the only connection. Without an
 * IConnections model the list stays empty, so load and submit do nothing and IsDirty reports
 * false.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Secondary Connection Items
    /// </summary>
    public class ConnectionItems
    {
        /// <summary>
        /// Secondary Connection View Models
        /// </summary>
        public ICollection<IRpiConnectionViewModel> ConnectionItemViewModels { get; private set; }

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="command">Command that fires whenever state of connection data changes </param>
        /// <param name="repository">Repository of models</param>
        public ConnectionItems(ModelRepository repository, Guid frameworkModalEventScope, ICommand command)
        {
            ConnectionItemViewModels = new List<IRpiConnectionViewModel>();

            var connections = repository.Get<IConnections>();
            if (connections != null)
            {
                foreach (var connection in connections.Connections)
                {
                    // This check runs first, so a connection implementing ISafetyConnection never
                    // gets the default view model, and only this branch receives the change
                    // command.
                    if (connection is ISafetyConnection)
                        ConnectionItemViewModels.Add(new SafetyConnectionViewModel((ISafetyConnection)connection, frameworkModalEventScope, command));
                    else
                    {
                        // The last argument is true only when the list holds a single connection:
                        // with three connections each default view model gets false, and with one
                        // it gets true.
                        ConnectionItemViewModels.Add(new DefaultRpiConnectionViewModel(connection, frameworkModalEventScope, connections.Connections.Count > 1 ? false : true));
                    }
                }
            }
        }
        #endregion Constructor

        public void SubmitComponentViewModelData()
        {
            if (ConnectionItemViewModels.Count > 0)
            {
                foreach (var connectionViewModel in ConnectionItemViewModels)
                {
                    connectionViewModel.SubmitComponentViewModelData();
                }
            }
        }

        public void LoadComponentViewModelData()
        {
            if (ConnectionItemViewModels.Count > 0)
            {
                foreach (var connectionViewModel in ConnectionItemViewModels)
                {
                    connectionViewModel.LoadComponentViewModelData();
                }
            }
        }

        public bool IsDirty()
        {
            var isDirty = false;
            if (ConnectionItemViewModels.Count > 0)
            {
                foreach (var connectionViewModel in ConnectionItemViewModels)
                {
                    // Stops at the first dirty child, so the result is true if any child is dirty;
                    // with no children it stays false.
                    isDirty = connectionViewModel.IsDirty();
                    if (isDirty)
                    {
                        break;
                    }
                }
            }

            return isDirty;
        }
    }
}
