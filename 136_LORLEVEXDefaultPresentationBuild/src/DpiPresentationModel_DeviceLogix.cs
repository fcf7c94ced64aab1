using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Presentation Model for information regarding Device Logix.
    /// </summary>
    public class DpiPresentationModel_DeviceLogix : NotifyPropertyChanged, IDeviceLogix, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        private readonly IDpiNode m_node;
        private readonly IDpiDeviceLogixClass m_deviceLogixClass;
        private MultiUpdater m_updater;
        private bool m_hasEditorBeenOpened;

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>The author.</value>
        public virtual string Author
        {
            get { return m_deviceLogixClass.ConfigProperties.Data.Value.Author; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description
        {
            get { return m_deviceLogixClass.ConfigProperties.Data.Value.Description; }
        }

        /// <summary>
        /// Gets the revision.
        /// </summary>
        /// <value>The revision.</value>
        public virtual string Revision
        {
            get { return m_deviceLogixClass.ConfigProperties.Data.Value.Revision; }
        }

        /// <summary>
        /// Gets the logic options.
        /// </summary>
        /// <value>The logic options.</value>
        public IEnumerable<Datum<LogicEnabledStatus>> LogicOptions
        {
            get { return GetLogicOptions(); }
        }

        /// <summary>
        /// Gets the selected logic option.
        /// </summary>
        /// <value>The selected logic option.</value>
        public Datum<LogicEnabledStatus> SelectedLogicOption
        {
            get { return m_deviceLogixClass.LogicEnable.Data; }
        }

        /// <summary>
        /// Gets the device logix run / program mode.
        /// </summary>
        /// <value>The device logix run / program mode.</value>
        public string Status
        {
            get
            {
                if (!IsOnline)
                {
                    return Properties.Resources.DeviceLogix_Offline;
                }

                // SelectedLogicOption is formatted through its own string conversion into the
                // localized resource text.
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.DeviceLogix_Logic,
                    SelectedLogicOption);
            }
        }

       /// <summary>
        /// Gets a value indicating whether this instance is device logix editor open .
        /// </summary>
        public bool IsDlxEditorOpen { get { return m_deviceLogixClass.EditorLaunched; } }

        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value><c>true</c> if this instance is online; otherwise, <c>false</c>.</value>
        public bool IsOnline
        {
            // Recomputed on every read, so bindings see changes only when Status or a related
            // property is raised.
            get { return !m_node.Connection.IsOffline(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can write logic enable.
        /// </summary>
        /// <value><c>true</c> if it can write logic enable; otherwise, <c>false</c>.</value>
        public bool CanWriteLogicEnable
        {
            get { return m_deviceLogixClass.LogicEnable.CanWrite.IsSuccess(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can write to help and configuration properties.
        /// </summary>
        /// <value><c>true</c> if it can write to config properties; otherwise, <c>false</c>.</value>
        public virtual bool CanWriteHlpData
        {
            get { return m_deviceLogixClass.HlpData.CanWrite.IsSuccess(); }
        }

        /// <summary>
        /// Fires when an operation is requested on the editor
        /// </summary>
        public event EventHandler<EventArgs> EditorOperationEvent
        {
            // Subscriptions pass straight through to the device logix class, so handlers outlive
            // this model unless removed.
            add { m_deviceLogixClass.EditorOperationStartedEvent += value; }
            remove { m_deviceLogixClass.EditorOperationStartedEvent -= value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has editor been opened.
        /// </summary>
        /// <value><c>true</c> if this instance has editor been opened; otherwise, <c>false</c>.</value>
        public bool HasEditorBeenOpened
        {
            get { return m_hasEditorBeenOpened; }
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="port">Port</param>
        public DpiPresentationModel_DeviceLogix(IDpiPort port)
        {
            m_node = port.Node;
            m_deviceLogixClass = port.DefaultModule.DeviceLogix;
            // These handlers are never detached, so the node and device logix class keep this
            // model alive.
            m_deviceLogixClass.EditorOpenChanged += EditorOpenChanged;
            m_node.CanWriteRefreshed += CanWriteRefreshed;
            m_node.Disposed += NodeDisposedEventHandler;
            m_hasEditorBeenOpened = false;

            InitializeUpdater();

            GetConfigProperties();
            GetLogicEnable();
        }

        /// <summary>
        /// Sets up the MultiUpdater.
        /// </summary>
        private void InitializeUpdater()
        {
            m_updater = new MultiUpdater(m_node); 
            // Polling starts disabled; EnableUpdates switches it to a three-second interval.
            m_updater.UpdateInterval = Timeout.InfiniteTimeSpan;
            // Update fires only when polled data has changed.
            m_updater.CallbackData = CallbackData.OnlyChanged;
            m_updater.Update += ModelChanged;

            m_updater.Items.Add(m_deviceLogixClass.ConfigProperties);
            m_updater.Items.Add(m_deviceLogixClass.LogicEnable);
        }

        /// <summary>
        /// Redirect call to GetConfigProperties and GetLogicEnable when model changed is triggered.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UpdaterEventArgs"/> instance containing the event data.</param>
        private void ModelChanged(object sender, UpdaterEventArgs e)
        {
            GetConfigProperties();
            GetLogicEnable();
        }

        /// <summary>
        /// Notifies the presentation model of updated device logix editor status.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DeviceLogixOpenEventArgs"/> instance containing the event data.</param>
        private void EditorOpenChanged(object sender, DeviceLogixOpenEventArgs e)
        {
            // Set once, on the first close notification, and never reset, so it means the editor
            // has been opened and closed at least once.
            if (!e.IsEditorOpen && m_hasEditorBeenOpened == false)
            {
                m_hasEditorBeenOpened = true;
                RaisePropertyChanged("HasEditorBeenOpened");
            }
            
            // Marshals the notification onto the main thread, waiting up to thirty seconds.
            m_updater.MainInvoker.TryThreadInvoke(TimeSpan.FromSeconds(30), () => RaisePropertyChanged("IsDlxEditorOpen"));
        }

        /// <summary>
        /// Gets all the mode options.
        /// </summary>
        /// <value>The mode options.</value>
        private IEnumerable<Datum<LogicEnabledStatus>> GetLogicOptions()
        {
            var modeOptions = new List<Datum<LogicEnabledStatus>>();
            foreach (LogicEnabledStatus option in m_deviceLogixClass.LogicEnable.GetLegalValues())
            {
                // Each option is stamped with the current UTC time and its localized text for
                // display.
                modeOptions.Add(new Datum<LogicEnabledStatus>(option, option.ToLocalString(), DateTime.UtcNow));
            }

            return modeOptions;
        }

        /// <summary>
        /// Updates the information from the connected device.
        /// </summary>
        private void GetConfigProperties()
        {
            // Only raises notifications; the getters read the cached values from ConfigProperties.
            RaisePropertyChanged("Author");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Revision");
        }

        /// <summary>
        /// Writes the device logic config properties.
        /// </summary>
        /// <param name="author">The author.</param>
        /// <param name="description">The description.</param>
        /// <param name="revision">The revision.</param>
        public void ApplyConfigProperties(string author, string description, 
            string revision)
        {
            // Silently does nothing when help data is not writable; no error reaches the user.
            if (!CanWriteHlpData)
            {
                return;
            }

            var configProps = m_deviceLogixClass.ConfigProperties;
            // The constructor takes revision before description, unlike this method's parameters.
            var configValueToWrite = new ConfigProperties(author, revision, description);
            // Not awaited, so write failures are not reported here.
            var task = configProps.WriteAsync(configValueToWrite);
        }

        /// <summary>
        /// Updates the information from the connected device.
        /// </summary>
        private void GetLogicEnable()
        {
            // Status depends on the selected option, so both are raised together.
            RaisePropertyChanged("SelectedLogicOption");
            RaisePropertyChanged("Status");
        }

        /// <summary>
        /// Applies the selected logic option.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A task that completes when the write has finished.</returns>
        public async Task ApplySelectedLogicOption(Datum<LogicEnabledStatus> value)
        {
            Result result =
                await
                    LongTask.AsResult(m_deviceLogixClass.LogicEnable.WriteAsync(value.Value), true);
            // Errors are shown to the user through the node's confirmation service.
            HandleResult(result);
        }


        /// <summary>
        /// Launch the DeviceLogix AOI Editor
        /// </summary>
        /// <param name="obj">The object.</param>
        public void LaunchDlxEditor(object obj)
        {
            // Each launch creates a new token that this model never disposes.
            ThreadInvoker.BeginInvoke(() => m_deviceLogixClass.LaunchDeviceLogixEditor(new TaskToken()));
        }

        /// <summary>
        /// Handler called when the node CanWrite property refreshes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CanWriteRefreshed(object sender, EventArgs e)
        {
            // Both writable flags depend on the node's CanWrite state, so both are raised.
            RaisePropertyChanged("CanWriteHlpData");
            RaisePropertyChanged("CanWriteLogicEnable");
        }

        /// <summary>
        /// Makes sure the view gets told to show an error.
        /// </summary>
        /// <param name="result">Result.</param>
        /// <returns>Result.</returns>
        private Result HandleResult(Result result)
        {
            if (result.IsError())
            {
                ErrorMessage errorMessage = new ErrorMessage(result);
                m_node.UserConfirmation.RequestInput(errorMessage);
            }

            return result;
        }


        /// <summary>
        /// Enables the updates.
        /// </summary>
        public void EnableUpdates()
        {
            m_updater.UpdateInterval = TimeSpan.FromSeconds(3);
        }

        /// <summary>
        /// Disables the updates.
        /// </summary>
        public void DisableUpdates()
        {
            m_updater.UpdateInterval = Timeout.InfiniteTimeSpan;
        }

        /// <summary>
        /// Handles the node disposed event by disabling updates.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void NodeDisposedEventHandler(object sender, EventArgs e)
        {
            // Stops polling so the updater no longer queries a disposed node.
            DisableUpdates();   
        }

    }
}
