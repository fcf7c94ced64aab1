using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.DeviceManager.PresentationModels;

namespace LORLEVEX.AOP.PresentationModels
{
    public class PortDeviceIdentity : NotifyPropertyChanged, IDeviceIdentity, IValidationRulesSource
    {
        /// <summary>
        /// Creates a PortDeviceIdentity using a peripheralObject to access device data.
        /// </summary>
        /// <param name="peripheralObject"></param>
        public PortDeviceIdentity(IPeripheralObject peripheralObject)
        {
            // The peripheral object must be a DSIPeripheralObject for Rules to work, because Rules
            // casts it with "as" and then calls its members.
            m_peripheralObject = peripheralObject;
            // The name may hold at most 32 characters, and spaces stay as they are.
            NameMaxLength = 32;
            ShouldChangeSpacesToUnderscores = false;
            // The view models are created once here and held for the lifetime of this identity, so
            // name and description reads and writes always go through them.
            m_nameModelSourceViewModel = peripheralObject.CreateNameViewModel();
            m_descrModelSourceViewModel = peripheralObject.CreateDescriptionViewModel();
            ParentDevice = null;
        }
        
        
        #region IDeviceIdentity Members

        /// <summary>
        /// Gets a value indicating whether the device description can be explicity enabled/disabled.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if <see cref="P:PortDeviceIdentity.IsDescriptionEnabled"/> will enable
        /// the description at some time. <see langword="false"/> if the property will not be enabled.
        /// The default value is <see langword="true"/>.
        /// </value>
        public bool IsDescriptionEnabled { get; } = true;

        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        /// <value>The device description.</value>
        public string DeviceDescription
        {
            get
            {
                return m_descrModelSourceViewModel.Value;
            }
            set
            {
                m_descrModelSourceViewModel.Value = value;
                // ModelChanged is raised on every set, even when the value does not change.
                m_modelChangedEvent.Invoke(this, EventArgs.Empty);
            }
        }

        public IDeviceIdentity ParentDevice { get; set; }

        /// <summary>
        /// Null means no limit on the name length; the constructor sets 32.
        /// </summary>
        public int? NameMaxLength { get; set; }

        public string NameText
        {
            get
            {
                return m_nameModelSourceViewModel.Value;
            }
            set
            {
                m_nameModelSourceViewModel.Value = value;
                m_modelChangedEvent.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShouldChangeSpacesToUnderscores { get; set; }

        /// <summary>
        /// Handlers are held by a weak event, so a subscriber that is only referenced by this event
        /// can still be collected.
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

        #endregion

        #region IDataPresentationModel Members

        /// <summary>
        /// Data lives in the name and description view models, so there is nothing to pull from or
        /// push to the source object here.
        /// </summary>
        public void RetrieveFromSourceObject()
        {
        }

        public void UpdateToSourceObject()
        {
        }

        #endregion

        #region IValidationRulesSource Members

        /// <summary>
        /// Gets a list of validation rules used to validate this presentation model. The list
        /// should not be expected to be updated after this origonal value is retrieved. If
        /// request that the default validation rules should be used, the return value must be
        /// null.
        /// </summary>
        /// <value>Null, or a list of validation rules that works with the presentation model.</value>
        public IEnumerable<IValidationRule> Rules
        {
            // A new array is built on each read. If the peripheral object is not a
            // DSIPeripheralObject the cast yields null and reading this property throws. The
            // duplicate check runs as the value changes and the empty check as the content
            // changes.
            get { return new[] {new IsValidOnRule<string>("NameText",IsValidOn.Change,(m_peripheralObject as DSIPeripheralObject).CheckDuplicateName,
                    ValidationSource.ViewLayer), new IsValidOnRule<string>("NameText", IsValidOn.Change, (m_peripheralObject as DSIPeripheralObject).NameEmptyRule,
                    ValidationSource.ViewLayer)};}
        }
        #endregion

        #region Implementation Details

        private readonly WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();
        private readonly IPeripheralObject m_peripheralObject;
        private IStringViewModel m_nameModelSourceViewModel;
        private IStringViewModel m_descrModelSourceViewModel;

        #region Unused Controls
        public bool IsNameEnabled
        {
            get { return m_peripheralObject.IsNameEnabled; }
        }
        #endregion
        #endregion

    }

}
