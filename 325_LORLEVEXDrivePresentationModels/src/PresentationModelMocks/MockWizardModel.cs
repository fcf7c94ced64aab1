/*
 * Fake wizard source. WizardsList builds a fixed set of seven wizard descriptions on every read,
 * LaunchWizard only shows a message box, and the state queries report online, writable and not
 * controlled. ModelChanged subscriptions are stored in a WeakEvent field. Nothing else in the
 * class raises the event, so FireModelChangedEvent lets a test or designer invoke the handlers on
 * demand.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Windows;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    /// <summary>
    /// Defines the <see cref="MockWizardModel" />
    /// </summary>
    public class MockWizardModel : IWizardModel
    {
        #region Members

        /// <summary>
        /// Created once at construction and never replaced, so the Add, Remove and Invoke calls
        /// always act on the same handler store.
        /// </summary>
        private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();

        #endregion Members

        #region Properties

        /// <summary>
        /// Starts as Undefined and is only stored; nothing in the class reads it.
        /// </summary>
        public UdcHostAppType HostApp { get; set; }

        /// <summary>
        /// Each read builds a new list with new instances, so changes made to one returned list are
        /// not seen on the next read.
        /// </summary>
        public List<IWizardInstance> WizardsList { get { return MakeWizards(); } }

        #endregion Properties

        #region Constructor

        public MockWizardModel()
        {
            HostApp = UdcHostAppType.Undefined;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// The wizard and byte arguments are ignored, and every call shows the same message.
        /// </summary>
        public void LaunchWizard(IWizardInstance wiz, byte s)
        {
            MessageBox.Show("Yer a wizard 'arry!");
        }

        /// <summary>
        /// The MakeWizards
        /// </summary>
        /// <returns>The <see cref="List{IWizardInstance}"/></returns>
        private List<IWizardInstance> MakeWizards()
        {
            // The entries differ mainly in SupportedConnections, covering offline only, online
            // only and both, so a view's filtering by connection can be exercised. All entries
            // have empty port lists and undefined access modes.
            var wiz = new List<IWizardInstance>
            {
                new WizardInstance("PowerFlex 755 Startup Wizard", "This is the PowerFlex 755 Startup Wizard!",
                WizardType.Application, "blah", "blah", SupportedConnections.OfflineAndOnline,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("PowerFlex 755 HPC Startup Assistant", "This is the PowerFlex 755 HPC Startup Assistant!",
                WizardType.Application, "blah", "blah", SupportedConnections.Offline,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("PowerFlex 755 Profile Setup Wizard", "This is the PowerFlex 755 Profile Setup Wizard!",
                WizardType.Application, "blah", "blah", SupportedConnections.Online,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("PowerFlex 755 PCAM Setup Wizard", "This is the PowerFlex 755 PCAM Setup Wizard!",
                WizardType.Application, "blah", "blah", SupportedConnections.Offline,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("PowerFlex 755 Homing Setup Wizard", "This is the PowerFlex 755 Homing Setup Wizard!",
                WizardType.Application, "blah", "blah", SupportedConnections.Online,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("Rhino Test", "This is the Rhino Test!",
                WizardType.Application, "blah", "blah", SupportedConnections.OfflineAndOnline,
                new List<WizardPort>(), AccessModes.Undefined),

                new WizardInstance("EDS File Creation Wizard", "This is the EDS File Creation Wizard!",
                WizardType.Application, "blah", "blah", SupportedConnections.Online,
                new List<WizardPort>(), AccessModes.Undefined)
            };

            return wiz;
        }

        /// <summary>
        /// Virtual, so a derived mock can override it to simulate an offline model; this version
        /// always answers true.
        /// </summary>
        public virtual bool IsOnline()
        {
            return true;
        }

        /// <summary>
        /// The IsReadOnlyMode
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public virtual bool IsReadOnlyMode()
        {
            // Also virtual, so a derived mock can override it to simulate read-only mode.
            return false;
        }

        /// <summary>
        /// Defines the IWizardModel.ModelChanged 
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged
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
        /// The FireModelChangedEvent
        /// </summary>
        public void FireModelChangedEvent()
        {
            // Passes this model as the sender, with empty event data, to each handler still
            // registered.
            m_modelChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The IsControlled
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsControlled()
        {
            return false;
        }

        #endregion Methods
    }
}
