namespace Trending.JsProxy
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    using Trending.Common;
    using Trending.Common.Nodes;
    using Trending.Common.Triggers;
    using Trending.Controller;
    using Trending.Dto;
    using Trending.FileManager;

    /// <summary>
    /// The trend Javascript proxy.
    /// </summary>
    public class TrendJsProxy : IDisposable
    {
        #region Fields

        /// <summary>
        /// A value indicating whether this instance has been disposed or not.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The configuration file path.
        /// </summary>
        private string configurationFilePath;

        /// <summary>
        /// The data directory path.
        /// </summary>
        private string dataDirectoryPath;

        /// <summary>
        /// The temporary data directory path.
        /// </summary>
        private string tempDataDirectoryPath = string.Empty;

        /// <summary>
        /// The trend data manager.
        /// </summary>
        private ITrendDataManager trendDataManager;

        /// <summary>
        /// The serializer settings.
        /// </summary>
        private JsonSerializerSettings settings;

        /// <summary>
        /// The current configuration.
        /// </summary>
        private TrendConfiguration currentConfiguration;

        /// <summary>
        /// The last capture configuration.
        /// </summary>
        private TrendConfiguration lastCaptureConfiguration;

        /// <summary>
        /// The trend controller.
        /// </summary>
        private TrendController trendController;

        /// <summary>
        /// The configured trace data point limit.
        /// </summary>
        private long? maxSavedPoints;

        /// <summary>
        /// A flag to indicate if the trend front end has fully loaded. If it has
        /// not then there is no point in saving trend as we don't have all the
        /// configured traces yet.
        /// </summary>
        private bool frontendIsLoaded;
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the user changes the trend configuration.
        /// </summary>
        public event EventHandler OnDirty;

        /// <summary>
        /// Occurs when the help viewer is requested.
        /// </summary>
        public event HelpViewerRequested HelpViewerRequested;

        /// <summary>
        /// Occurs when a print dialog is requested.
        /// </summary>
        public event PrintDialogRequested PrintRequested;

        /// <summary>
        /// Occurs when trend project information is requested.
        /// </summary>
        public event TrendProjectInformationRequested TrendProjectInfoRequested;

        /// <summary>
        /// Occurs when the help topic has been changed.
        /// </summary>
        public event HelpTopicChanged HelpTopicChanged;

        /// <summary>
        /// Occurs when a filepath cannot be opened as it is being used by another process.
        /// </summary>
        public event FileIsUsedByAnotherProcess FileIsUsedByAnotherProcess;

        /// <summary>
        /// Occurs when an IO exception occurs.
        /// </summary>
        public event IOError IOError;
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendJsProxy"/> class.
        /// </summary>
        /// <param name="trendProviders">The trend providers.</param>
        /// <param name="trendDriveNodeProvider">The trend drive node provider.</param>
        /// <param name="triggerFactory">The trigger factory.</param>
        /// <param name="trendDataManager">The trend data manager.</param>
        public TrendJsProxy(
            IEnumerable<ITrendProvider> trendProviders,
            INodeProvider<ITrendDeviceNode> trendDriveNodeProvider,
            ITriggerFactory triggerFactory = null,
            ITrendDataManager trendDataManager = null)
        {
            if (trendDataManager == null)
            {
                // currentConfiguration is always null inside the constructor, so the default
                // manager is always created with overflow disabled. A configuration loaded later
                // does not change this value.
                this.trendDataManager = new TrendDataManager(this.currentConfiguration?.Trigger?.AllowOverflow ?? false);
            }
            else
            {
                this.trendDataManager = trendDataManager;
            }

            // Each proxy creates and owns its own controller, which is disposed together with the
            // proxy.
            this.trendController = new TrendController(trendProviders, trendDriveNodeProvider, triggerFactory);

            // Camel-case property names are used for every JSON string returned to the front end
            // and for the saved configuration file.
            this.settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
        }
        #endregion

        /// <summary>
        /// Saves the trend state to file.
        /// </summary>
        public void Save()
        {
            // Until the front end reports that it has loaded, the current configuration may not
            // hold every configured trace. Saving at that point would overwrite a complete file
            // with partial settings, so nothing is written before NotifyFrontendIsLoaded.
            if (!this.frontendIsLoaded)
            {
                return;
            }

            var configurationPath = Path.GetFullPath(this.configurationFilePath);

            var savedConfiguration = new SavedConfiguration
            {
                LastCaptureConfiguration = this.lastCaptureConfiguration,
                NextCaptureConfiguration = this.currentConfiguration,
                ReleaseVersion = 2
            };

            var fileContent = JsonConvert.SerializeObject(savedConfiguration, this.settings);
            File.WriteAllText(configurationPath, fileContent);
            // The configuration is written first, and pending trend data is then stored in the
            // data directory. If the file write throws, the pending data is not saved.
            this.trendDataManager.SavePendingData(this.dataDirectoryPath);
        }

        /// <summary>
        /// Updates the paths for the trend configuration file and data directory.
        /// </summary>
        /// <param name="trendConfigurationFilePath">The trend configuration file path.</param>
        /// <param name="trendDataDirectoryPath">The trend data directory path.</param>
        /// <param name="trendTempDataDirectoryPath">The trend temporary data directory path.</param>
        public void UpdatePaths(string trendConfigurationFilePath, string trendDataDirectoryPath, string trendTempDataDirectoryPath)
        {
            this.configurationFilePath = trendConfigurationFilePath;
            this.dataDirectoryPath = trendDataDirectoryPath;
            this.tempDataDirectoryPath = trendTempDataDirectoryPath;
        }
        #region Public Javascript Callable Methods

        /// <summary>
        /// The get last run data.
        /// </summary>
        /// <returns>
        /// The last saved run data by iterating over the sorted trend data .
        /// </returns>
        public string GetLastRunData()
        {
            // If the current data directory is missing, the older directory layout is tried. The
            // stored path switches only when that older directory really exists.
            if (!Directory.Exists(this.dataDirectoryPath))
            {
                var oldDataPath = R1FileCompatibilityHelper.ConvertDirectory(this.dataDirectoryPath);
                if (Directory.Exists(oldDataPath))
                {
                    this.dataDirectoryPath = oldDataPath;
                }
            }

            var trendData = this.trendDataManager.GetTrendData(this.dataDirectoryPath);
            return JsonConvert.SerializeObject(trendData, this.settings);
        }

        /// <summary>
        /// Updates the next capture trend configuration and
        /// the current (last capture) trend configuration.
        /// </summary>
        /// <param name="lastCaptureConfiguration">The last capture configuration.</param>
        /// <param name="nextCaptureConfiguration">The next capture configuration.</param>
        public void UpdateConfiguration(string lastCaptureConfiguration, string nextCaptureConfiguration)
        {
            // Both arguments are JSON strings from the front end. The next capture configuration
            // is the one that drives the controller and CSV export.
            this.currentConfiguration = JsonConvert.DeserializeObject<TrendConfiguration>(nextCaptureConfiguration);
            this.lastCaptureConfiguration = JsonConvert.DeserializeObject<TrendConfiguration>(lastCaptureConfiguration);
            // The point limit comes from the controller after it receives the next capture
            // configuration. That limit is what StartTrendDataCollection passes to the data
            // manager.
            this.maxSavedPoints = this.trendController.UpdateTrendConfiguration(this.currentConfiguration);
        }

        /// <summary>
        /// Gets the saved configuration file which is shown to the user on load.
        /// </summary>
        /// <returns>The configuration file content.</returns>
        public string GetSavedConfiguration()
        {
            if (string.IsNullOrWhiteSpace(this.configurationFilePath))
            {
                return null;
            }

            if (!File.Exists(this.configurationFilePath))
            {
                return null;
            }

            var fileContent = File.ReadAllText(this.configurationFilePath);
            if (string.IsNullOrWhiteSpace(fileContent))
            {
                return null;
            }

            SavedConfiguration savedConfiguration = JsonConvert.DeserializeObject<SavedConfiguration>(fileContent);

            // A missing configuration half means the file is either an incomplete version 2 file
            // or the legacy layout. An incomplete version 2 file yields null, with no legacy
            // parsing attempted. Anything else is re-read as one legacy configuration.
            if (savedConfiguration == null || savedConfiguration.LastCaptureConfiguration == null || savedConfiguration.NextCaptureConfiguration == null)
            {
                if (savedConfiguration != null && savedConfiguration.ReleaseVersion == 2)
                {
                    return null;
                }

                var v1Configuration = this.LoadV1Configuration(fileContent);
                if (v1Configuration == null)
                {
                    return null;
                }

                savedConfiguration = v1Configuration;
            }

            // Will be refreshed on next cycle
            this.trendController.UpdateConnectionStatuses(savedConfiguration.LastCaptureConfiguration);
            // Both configurations get their connection statuses refreshed before being returned,
            // so the front end sees the current drive state along with the stored settings.
            this.trendController.UpdateConnectionStatuses(savedConfiguration.NextCaptureConfiguration);
            return JsonConvert.SerializeObject(savedConfiguration, this.settings);
        }

        /// <summary>
        /// Creates a saved configuration where the last and next
        /// capture configuration are the same, from the legacy
        /// version of the configuration file.
        /// </summary>
        /// <param name="fileContent">The file content.</param>
        /// <returns>The loaded saved configuration.</returns>
        private SavedConfiguration LoadV1Configuration(string fileContent)
        {
            var trendConfiguration = JsonConvert.DeserializeObject<TrendConfiguration>(fileContent);
            if (trendConfiguration == null)
            {
                return null;
            }

            // The legacy file held one configuration, so it is used for both the last and the next
            // capture. No ReleaseVersion is set here, so this object keeps the property's default.
            return new SavedConfiguration
            {
                LastCaptureConfiguration = trendConfiguration,
                NextCaptureConfiguration = trendConfiguration
            };
        }

        /// <summary>
        /// Starts the trend capturing.
        /// </summary>
        public void StartTrendDataCollection()
        {
            this.trendController.StartTrendDataCollection();
            // Any earlier saving session is stopped before a new one begins, so a repeated start
            // does not leave two sessions writing. Samples go to the temporary directory, capped
            // by the point limit from the most recent UpdateConfiguration call. That limit is null
            // if no configuration has been applied yet.
            this.trendDataManager.StopSavingTrendData();
            this.trendDataManager.StartSavingTrendData(this.tempDataDirectoryPath, this.maxSavedPoints);
        }


        /// <summary>
        /// Used to update the connection status to online, to give immediate access
        /// traces that have not been failing.
        /// </summary>
        /// <param name="deviceNodeId">The device node dentifier.</param>
        public void OnConnectionEstablished(string deviceNodeId)
        {
            this.trendController.DeviceReconnected(deviceNodeId);
        }

        /// <summary>
        /// Used to update the connection status to offline, to give the user
        /// immediate feedback that a connection has been lost.
        /// </summary>
        /// <param name="deviceNodeId">The device node dentifier.</param>
        public void OnConnectionLost(string deviceNodeId)
        {
            this.trendController.DeviceDisconnected(deviceNodeId);
        }

        /// <summary>
        /// Stops the trend capturing.
        /// </summary>
        public void StopTrendDataCollection()
        {
            // Saving stops before the controller stops, the reverse of the start order.
            this.trendDataManager.StopSavingTrendData();
            this.trendController.StopTrendDataCollection();
        }

        /// <summary>
        /// Closes the trend.
        /// </summary>
        public void ShutdownTrend()
        {
            // This disposes only the data manager. The controller stays alive until Dispose is
            // called, and a later Dispose disposes the data manager a second time.
            this.trendDataManager?.Dispose();
        }

        /// <summary>
        /// Gets the trace definitions as json.
        /// </summary>
        /// <param name="selectedParameters">The selected parameters serialised as an Json string.</param>
        /// <returns>Definitions of the traces to enable, as a JSON string.</returns>
        public string GetTraceDefinitionsAsJson(string selectedParameters)
        {
            var parameters = JsonConvert.DeserializeObject<SelectedParameter[]>(selectedParameters);
            var result = this.trendController.GetTraceDenifitions(parameters);
            return JsonConvert.SerializeObject(result, this.settings);
        }

        /// <summary>
        /// Gets the trace selection items as json.
        /// </summary>
        /// <returns>The trace selection items as a JSON string.</returns>
        public string GetTraceSelectionItemsAsJson()
        {
            return JsonConvert.SerializeObject(this.trendController.GetTraceSelectionItems(), this.settings);
        }

        /// <summary>
        /// Gets all the trace values for the current iteration.
        /// </summary>
        /// <returns>
        /// The trace values.
        /// </returns>
        public string GetTrendValues()
        {
            var result = this.trendController.GetTrendValues();
            // Only non-empty batches are handed to the data manager. The full result, including an
            // empty one, still goes back to the front end.
            if (result.Reads.Any())
            {
                this.trendDataManager.Write(result.Reads.ToList());
            }

            return JsonConvert.SerializeObject(result, this.settings);
        }

        /// <summary>
        /// Gets the updated trace name by its unique identifier.
        /// </summary>
        /// <param name="guid">The unique identifier of the trace.</param>
        /// <returns>The updated trace name.</returns>
        public string GetUpdatedTraceNameByGuid(string guid)
        {
            return JsonConvert.SerializeObject(this.trendController.GetTraceNameByGuid(guid), this.settings);
        }

        /// <summary>
        /// Sets the help topic file in response to the help topic
        /// having been changed in the front end.
        /// </summary>
        /// <param name="topic">Name of the topic, excluding file extension.</param>
        public void SetHelpTopic(string topic)
        {
            HelpTopicChanged?.Invoke(topic);
        }

        /// <summary>
        /// Invokes the help viewer request in response to a help button
        /// click from within the front end.
        /// </summary>
        public void LaunchHelp()
        {
            HelpViewerRequested?.Invoke();
        }

        /// <summary>
        /// Requests that the print dialog is launched.
        /// </summary>
        public void LaunchPrintDialog()
        {
            PrintRequested?.Invoke();
        }

        /// <summary>
        /// Requests that the projet information is sent over from the host.
        /// </summary>
        public void RequestTrendProjectInformation()
        {
            TrendProjectInfoRequested?.Invoke();
        }

        /// <summary>
        /// Gets the display language that the trend is being
        /// run in. This is used to determine the help file to
        /// display.
        /// </summary>
        /// <returns>The display language of the trend component.</returns>
        public string GetLanguage()
        {
            // The UI culture name is returned JSON-encoded, as a quoted string, to match the other
            // front-end calls.
            return JsonConvert.SerializeObject(CultureInfo.CurrentUICulture.Name, this.settings);
        }

        /// <summary>
        /// Notification that a user has made some changes to the configuration
        /// which marks the configuration file as dirty.
        /// </summary>
        public void SetDirtyState()
        {
            OnDirty?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// The dispose interface being implemented.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing">Indicates if objects are being disposed of now.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls are ignored once the first one has finished.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.trendController?.Dispose();
                this.trendDataManager?.Dispose();
            }

            disposed = true;
        }

        #endregion

        /// <summary>
        /// Exports the trend to csv by opening a file picker to let the user
        /// choose where to save the trend.
        /// </summary>
        public void ExportTrendToCsv()
        {
            var filePath = string.Empty;
            var thread = new Thread(() =>
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = $"CSV|*.csv",
                    Title = Properties.Resources.SaveDialogTitle
                };

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                filePath = saveFileDialog.FileName;
                IEnumerable<ParameterData> trendData = null;
                // The temporary directory takes priority because it holds the values being
                // captured in this session. Saved data is the fallback, and if neither directory
                // exists trendData stays null when it reaches the export.
                if (Directory.Exists(this.tempDataDirectoryPath))
                {
                    trendData = this.trendDataManager.GetTrendData(this.tempDataDirectoryPath);
                }
                else if (Directory.Exists(this.dataDirectoryPath))
                {
                    trendData = this.trendDataManager.GetTrendData(this.dataDirectoryPath);
                }

                // Locking is checked before export, so a file open elsewhere is reported instead
                // of being written.
                if (!new FileInfo(filePath).IsFileLocked())
                {
                    try
                    {
                        TrendCsvExport.Export(filePath, this.currentConfiguration, trendData);
                    }
                    catch (IOException)
                    {
                        // This event is invoked without a null check, so a host that starts an
                        // export must subscribe to IOError first.
                        this.IOError(filePath);
                    }
                }
                else
                {
                    // Like IOError, this event is invoked without a null check and needs a
                    // subscriber.
                    this.FileIsUsedByAnotherProcess(filePath);
                }
            });

            // SaveFileDialog needs a single-threaded apartment, so the export runs on its own STA
            // thread rather than the calling thread. The method returns as soon as the thread
            // starts, and the export's outcome is reported only through the IOError or
            // FileIsUsedByAnotherProcess events.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Determines whether the trend is running.
        /// </summary>
        /// <returns> True if the trend is currently running.</returns>
        public bool IsTrendRunning()
        {
            return this.trendController.IsTrendRunning();
        }

        /// <summary>
        /// Notifies the trend controller that the frontend has loaded.
        /// </summary>
        public void NotifyFrontendIsLoaded()
        {
            // Once this flag is set, Save is allowed to write. Nothing in this class clears it
            // again.
            this.frontendIsLoaded = true;
        }
    }
}
