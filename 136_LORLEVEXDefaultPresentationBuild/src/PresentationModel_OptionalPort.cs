using System;
using System.Collections.Generic;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.PresentationModels;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Class represent a port module to set into an optional state.
    /// </summary>
    public class PresentationModel_OptionalPort : IOptionalPort, IRepositoryItem
    {
        /// <summary>
        /// The port module whose name-description data holds the optional flag; every read and
        /// write of IsOptional goes through it.
        /// </summary>
        private IModule m_port;

        /// <summary>
        /// Handlers are held through WeakEvent, so a subscribed view does not have to unsubscribe
        /// for this model to let it go.
        /// </summary>
        private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();

        private WeakEvent<EventArgs> m_onlineStateChangedEventArgs = new WeakEvent<EventArgs>();

        /// <summary>
        /// Constructs new instance of <see cref="PresentationModel_OptionalPort"/>
        /// </summary>
        /// <param name="module">module for the port.</param>
        /// <param name="isOnline">online state of the drive.</param>
        public PresentationModel_OptionalPort(IModule module, bool isOnline)
        {
            m_port = module;
            // Fixed at construction; nothing in this class changes it or raises
            // OnlineStateChanged.
            IsOnline = isOnline;
        }
        #region Events

        /// <summary>
        /// Raised when the value of the state is changed.
        /// </summary>
        public event System.EventHandler<System.EventArgs> ModelChanged
        {
            add
            {
                m_modelChangedEvent.Add(value);
            }
            remove
            {
                m_modelChangedEvent.Remove(value);
            }
        }

        /// <summary>
        /// This event is raised whenever the online state is changed.
        /// The view should reevaluate the configuration it has for its online/offline state.
        /// </summary>
        public event EventHandler<EventArgs> OnlineStateChanged
        {
            add
            {
                m_onlineStateChangedEventArgs.Add(value);
            }
            remove
            {
                m_onlineStateChangedEventArgs.Remove(value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the boolean value of the port expansion state.
        /// </summary>
        public bool IsOptional
        {
            get
            {
                return m_port.Data.GetValue<INameDescriptionClass>().IsOptional.Data.Value;
            }

            set
            {
                // The write is awaited before ModelChanged is raised, so a getter called from a
                // handler returns the new value.
                WriteIsOptional(value);
            }
        }

        private async void WriteIsOptional(bool value)
        {
            await m_port.Data.GetValue<INameDescriptionClass>().IsOptional.WriteAsync(value);
            m_modelChangedEvent.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets a value indicating whether the state of the drive is online.
        /// </summary>
        public bool IsOnline { get; private set; }
        #endregion

        #region Members from IValidationRulesSource
        /// <summary>
        /// A new empty list on every read, so this model never reports validation failures.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get { return new List<IValidationRule>(); }
        }
        #endregion

        #region Methods from IValidationRulesSource

        /// <summary>
        /// Both sync methods are empty because IsOptional already reads from and writes to the
        /// module directly.
        /// </summary>
        public void RetrieveFromSourceObject()
        {
        }

        public void UpdateToSourceObject()
        {
        }
        #endregion
    }
}
