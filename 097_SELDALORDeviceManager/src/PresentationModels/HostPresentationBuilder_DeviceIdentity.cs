using System;
using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;
using System.Linq;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace SELDALOR.DeviceManager.PresentationModels
{
    /// <summary>
    /// Files containing the HostPresentationBuilder_DeviceIdentity, HostPresentationModel_DeviceIdentity.
    /// These are responsible for the data model for the Device Identity page.
    /// </summary>
    public class HostPresentationBuilder_DeviceIdentity : LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder
    {
        /// <summary>
        /// Creates the Device Identity model.
        /// </summary>
        /// <param name="source">The Node Wrapper which we'll create the model object with.</param>
        /// <returns>Brand new Device Identity Model.</returns>
        public LORLEVEX.PresentationModels.Repository.IRepositoryItem Create(object source)
        {
            // The cast throws unless the source is a PresentationModelNodeWrapper.
            PresentationModelNodeWrapper presModelWrapper = (PresentationModelNodeWrapper)source;
            HostPresentationModel_DeviceIdentity deviceIdentity = new HostPresentationModel_DeviceIdentity(presModelWrapper.NodeInfo, presModelWrapper.Node);
            deviceIdentity.RetrieveFromSourceObject();
            return deviceIdentity;
        }
        /// <summary>
        /// Gets the item type for the Device Identity Model.
        /// </summary>
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IDeviceIdentity);
            }
        }
    }

    /// <summary>
    /// HostPresentationModel for the Device Identity page.
    /// </summary>
    public class HostPresentationModel_DeviceIdentity : LORLEVEX.Utilities.WPF.NotifyPropertyChanged, IDeviceIdentity, System.ComponentModel.INotifyPropertyChanged, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        #region members
        /// <summary>
        /// RADeviceNodeInfo.
        /// </summary>
        private RADeviceNodeInfo m_deviceNodeInfo;

        /// <summary>
        /// INode we pull data from and push data to.
        /// </summary>
        private INode m_node;

        /// <summary>
        /// WeakEvent for the event to be triggered when the model is changed.
        /// </summary>
        private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();

        /// <summary>
        /// Name last written to the node through this model.
        /// </summary>
        private string m_lastWrittenName;

        /// <summary>
        /// Description last written to the node through this model.
        /// </summary>
        private string m_lastWrittenDescription;
        #endregion members

        #region public properties

        /// <summary>
        /// Gets a value indicating whether the Description TextBox is enabled.
        /// </summary>
        public bool IsDescriptionEnabled {get; private set;} = true;
        #endregion public properties

        #region constructor

        /// <summary>
        /// Constructor for HostPresentationModel_DeviceIdentity.
        /// </summary>
        /// <param name="deviceNodeInfo">RADeviceNodeInfo containing stuff.</param>
        /// <param name="node">INode whose IModuleData we pull from and push to.</param>
        public HostPresentationModel_DeviceIdentity(RADeviceNodeInfo deviceNodeInfo, INode node)
            : base()
        {
            m_deviceNodeInfo = deviceNodeInfo;
            // Any DeviceNodeInfoChanged event is re-raised as ModelChanged for listeners of this
            // model.
            m_deviceNodeInfo.DeviceNodeInfoChanged += DeviceNodeInfoChangedEventHandler;

            m_node = node;
        }

        #endregion constructors

        #region IDeviceIdentity properties

        /// <summary>
        /// Stores the DeviceDescription string given by the NameDescriptionClass.
        ///
        /// Set method sets the value back into the IChangingData.
        /// </summary>
        public string DeviceDescription
        {
            get
            {
                // Reads straight from the node's name and description class on every get, so the
                // value reflects the node rather than a cached copy.
                return ((IModuleNode)m_node).Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceDescription.Data.Value;
            }
            // The write starts without being awaited, so an immediate read may still return the
            // old value, and a failed write is not reported here.
            set
            {
                m_lastWrittenDescription = value;
                ((IModuleNode)m_node).Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceDescription.WriteAsync(value);
            }
        }

        /// <summary>
        /// IDeviceIdentity indicating the parent device.
        /// Identity page doesn't care about this at all.
        /// </summary>
        public IDeviceIdentity ParentDevice { get; set; }

        #endregion IDeviceIdentity properties

        #region IName properties

        /// <summary>
        /// Stores the DeviceName property of the NameDescriptionClass.
        /// </summary>
        public string NameText
        {
            get
            {
                return ((IModuleNode)m_node).Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceName.Data.Value;
            }
            set
            {
                m_lastWrittenName = value;
                ((IModuleNode)m_node).Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceName.WriteAsync(value);
            }
        }

        /// <summary>
        /// Identity page doesn't care about this at all.
        /// </summary>
        public int? NameMaxLength { get; set; }

        /// <summary>
        /// Identity page doesn't care about this at all.
        /// </summary>
        public bool ShouldChangeSpacesToUnderscores { get; set; }

        /// <summary>
        /// Gets a value indicating whether the Name TextBox is enabled.
        /// </summary>
        public bool IsNameEnabled {
            get
            {
                // The name can be edited only while the device is offline.
                return !m_deviceNodeInfo.IsOnline;
            }
        }

        #endregion IName properties

        #region Event properties

        /// <summary>
        /// Gets or sets an event to be raised when the model is changed.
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

        #endregion Event properties

        #region public methods

        /// <summary>
        /// Copies values from SourceObject to this PresentationModel.
        /// </summary>
        public void RetrieveFromSourceObject()
        {
            // Name always comes from the node info; description falls back to the node's current
            // value when the node info has none, so an unchanged description writes back its own
            // value.
            NameText = m_deviceNodeInfo.Name;
            DeviceDescription = m_deviceNodeInfo.Description // Only set it if it's changed in the device node info.
                ?? ((IModuleNode)m_node).Data.GetValue<LORLEVEX.Model.Core.AddIns.NameDescription.INameDescriptionClass>().DeviceDescription.Data.Value;
        }

        /// <summary>
        /// Copies the values of PresentationModel to SourceObject.
        /// </summary>
        public void UpdateToSourceObject()
        {
            // Copies the values last written through this model, or the node's current values when
            // none were written, so an async write that has not finished yet is not lost.
            m_deviceNodeInfo.Name = m_lastWrittenName ?? NameText;
            m_deviceNodeInfo.Description = m_lastWrittenDescription ?? DeviceDescription;
        }

        #endregion public methods

        #region IValidationRulesSource implementation

        /// <summary>
        /// Gets a collection of IValidationRule that should be applied to the view model.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                // Two rules: a name check that runs only when Apply is clicked, and an input
                // filter that limits which characters the name field accepts.
                return new IValidationRule[]
                {
                    new IsValidOnRule<string>("NameText", IsValidOn.Apply,
                        (Validate<string>) Validation.HostValidationRules.IsNameValidOnApply,
                        ValidationSource.DataLayer),
                    new FilteredInputRule("NameText")
                    {Regex = "[^\\|:<>?/\\*\"\\\\]"}
                };
            }
        }

        /// <summary>
        /// Validates it's not null or empty.
        /// </summary>
        /// <param name="value">The name to be validated.</param>
        /// <param name="error">Error/message bubbled to validation framework.</param>
        /// <returns>Whether or not the name was not null/empty.</returns>
        private static bool IsNameBlank(string value, out object error)
        {
            // Null and empty are treated alike; whitespace-only names pass this check.
            if (string.IsNullOrEmpty(value))
            {
                error = new Result("log text", Resources.BlankName_Title, Resources.ErrBlankName);
                return false;
            }
            error = null;
            return true;
        }

        #endregion IValidationRulesSource implementation

        /// <summary>
        /// Event handler for DeviceNodeInfoChanged.
        /// </summary>
        /// <param name="sender">Node Info.</param>
        /// <param name="e">Args.</param>
        private void DeviceNodeInfoChangedEventHandler(object sender, EventArgs e)
        {
            m_modelChangedEvent.Invoke(this, EventArgs.Empty);
        }
    }
}
