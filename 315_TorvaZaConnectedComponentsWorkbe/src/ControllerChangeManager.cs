using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.ControllerChange;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Encapsulate the main logics to change controller
    /// </summary>
    public class ControllerChangeManager
    {
        #region Private Fields

        static ControllerChangeManager()
        {
            // The static constructor makes the single shared instance before any member is first
            // used.
            Instance = new ControllerChangeManager();
        }

        private List<CCWUtilities.OutputMessage> outputMessages = new List<CCWUtilities.OutputMessage>();
        private ControllerConfiguration srcConfig;
        private ZalveLiaImportExportManager zalveLiaManager;
        private string previous_selection_path;
        private const string Micro820 = "Micro820";
        private string oldVariableScope;
        private bool _initializeCommunicationAccess;
        #endregion

        #region Public Properties
        /// <summary>
        /// Static Inctance
        /// </summary>
        public static ControllerChangeManager Instance { get; private set; }

        /// <summary>
        /// Indicate controller morphing flow starts
        /// </summary>
        public bool IsMorphingController { get; private set; }

        /// <summary>
        /// ZalveLia import manager
        /// </summary>
        private ZalveLiaImportExportManager ZalveLiaManager
        {
            // Created lazily on first use, and the same manager then serves both Export and
            // Import, whatever state that holds.
            get
            {
                if (zalveLiaManager == null)
                {
                    zalveLiaManager = new ZalveLiaImportExportManager();
                }
                return zalveLiaManager;
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Backup current controller configuration as morphing source
        /// </summary>
        /// <param name="targetControllerName">The target controller device name</param>
        public void BackupConfiguration(string targetControllerName)
        {
            //Check if the Monitors are supported.
            _initializeCommunicationAccess = !SuperTDB.Instance.IsCommunicationAccessSupported;
            // Everything captured here is read later by ConvertConfiguration, so this method must
            // run first.
            CCWUtilities.StatusBarUtility.OutputToStatusBar(PresentationAndUIRes.ControllerChangeLogSaveConfigurationStatus + PresentationAndUIRes.ControllerChangeLogStatusSymbol);
            this.srcConfig = new ControllerConfiguration(new ControllerChange.ConfigurationProvider());
            srcConfig.TargetControllerName = targetControllerName;

            //Save ZalveLia Variable Information 
            srcConfig.VariableInfo = ControllerChangeHelper.GetZalveLiaGlobalVariable();

            //Export .lcp file as the program backup
            ZalveLiaManager.Export();
            //Save ZalveLia Full Path since it may change after morphing
            srcConfig.ProjectPath = Micro800Utility.Micro800ProjectPath;
            // The old resource full name is kept so logical values can be mapped from the old
            // variable scope to the new one.
            this.oldVariableScope = Micro800Utility.GetMicro800Resource().FullName;

            //Save logical value
            srcConfig.LogicalValueInfo = Micro800Utility.SaveLogicalValue();

        }

        /// <summary>
        /// This method will be called in rd24
        /// Since ZalveLiaManager will re-import the LCP file resulting in new TDB An new CIP objects,
        /// we can do the main process here to replace the configuration
        /// </summary>
        public void ConvertConfiguration()
        {
            // Messages from the previous run are cleared so the output pane shows only this
            // conversion.
            this.outputMessages.Clear();
            try
            {
                //Import the .lcp file which contains all the ZalveLia stuff
                ZalveLiaManager.Import();

                //Notify configuration change to all the presenters
                ControllerChangeHelper.NotifyConfigurationChanging();

                ControllerConfiguration destConfig = CreateDestConfig();
                ApplyConfiguration(destConfig);

                //Notify configuration change to all the presenters
                ControllerChangeHelper.NotifyConfigurationChanged();

                // Variables and logical values are restored only after the new configuration is
                // applied and announced, so they land on the new resource.
                ControllerChangeHelper.UpdateZalveLiaGlobalVariable(srcConfig.VariableInfo, ShouldRemoveLcdDisplayFlag(srcConfig, destConfig), _initializeCommunicationAccess);
                // The new resource name is read after Import, because the resource can be renamed
                // during morphing.
                Micro800Utility.RestoreLogicalValue(srcConfig.LogicalValueInfo, oldVariableScope, Micro800Utility.GetMicro800Resource().FullName);

                // Reference counts are rebuilt last, once every variable has been restored.
                ControllerChangeHelper.InitializeVariableReferenceCount();
            }
            catch (Exception)
            {
                // Any exception gives one generic error, and the steps after the failing one are
                // skipped.
                this.outputMessages.Add(new CCWUtilities.OutputMessage(String.Format(PresentationAndUIRes.ControllerChangeExceptionErrorMessage), CCWUtilities.MessageType.Error)); // Unable to convert controller
            }
            finally
            {
                // The finally block always writes output and shows the result, even when the
                // conversion fails.
                ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMessages, false, String.Empty);
                ControllerChangeOutput.Instance.OutputConversionResult();  
                OutputWindowUtility.BringUpOutputWindow();
            }
        }

        /// <summary>
        /// Execute change controller command case1: Morph device from the device node
        /// </summary>
        public bool ExecuteChangeControllerCommand()
        {
            // This flag is true only while the modal morph window is open.
            IsMorphingController = true;
            SaveUIStatus();

            ControllerMorphingWindow morphView = new ControllerMorphingWindow();
            WindowInteropHelper owner = new WindowInteropHelper(morphView);
            // Owning the WPF window by the main window handle keeps it modal over the shell.
            owner.Owner = CCWUtilities.MainWindowWrapper.GetMainWindow().Handle;
            morphView.ShowModal();

            // Runs after the modal window closes, but not if ShowModal throws, and then
            // IsMorphingController stays true.
            RestoreUIStatus();
            IsMorphingController = false;
            return true;
        }

        public virtual bool SaveUIStatus()
        {
            // The feature selection path is saved here so RestoreUIStatus can reselect it.
            previous_selection_path = SelectionPresenter.Instance.FeatureSelectionProp.GetCurrValue();
            return true;
        }

        /// <summary>
        /// Restore UI to its status before doing change
        /// </summary>
        public virtual bool RestoreUIStatus()
        {
            // A null path means nothing was saved, so the selection is left as it is.
            if (previous_selection_path != null)
            {
                SelectionPresenter.Instance.ChangeValue(SelectionPresenter.Instance.FeatureSelectionProp, previous_selection_path);
            }

            return true;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Apply the configuration in ControllerConfig to deviceinfo
        /// </summary>
        private void ApplyConfiguration(ControllerConfiguration destConfig)
        {
            foreach (InfoModelBase.ICIPConfigObject configObject in destConfig.CIPObjects)
            {
                ControllerChangeHelper.UpdateConfigObject(configObject);
            }

            // Optimized TIC code support is always turned off after a controller change.
            Micro800Utility.SetTargetSupportsOptimizedTicCode(false);
        }

        /// <summary>
        /// Create a new Controller configuration based on the source configuration
        /// </summary>
        /// <returns></returns>
        private ControllerConfiguration CreateDestConfig()
        {
            ControllerConfiguration destConfig = new ControllerConfiguration();

            // A new ControllerConfiguration takes its TDB key from the current provider, which
            // after Import is the target controller.
            List<Micro800DeviceDetailsMetadata.ControllerFeature> commonFeatures = Micro800DeviceDetailsMetadata.ControllerFeatureManager.Instance.GetCommonFeatures(srcConfig.TDBInfo.UniqueKey, destConfig.TDBInfo.UniqueKey).ToList();

            foreach (Micro800DeviceDetailsMetadata.ControllerFeature feature in commonFeatures)
            {
                if (feature.IsConfigurable)
                {
                    var converter = FeatureConverterProvider.GetFeatureConverter(feature.FeatureConverterId);
                    if (converter != null)
                    {
                        outputMessages.AddRange(converter.Convert(feature, srcConfig, ref destConfig));
                        // Interrupt conversion also needs the controller presenter to refresh its
                        // interrupt view.
                        if (feature.FeatureConverterId == "InterruptConverter")
                        {
                            ControllerPresenter.Instance.OnInterruptChanged();
                        }
                    }
                }
            }

            // Features with no converter, or that are not configurable, are skipped without any
            // message.
            List<Micro800DeviceDetailsMetadata.ControllerFeature> upgradingFeatures = Micro800DeviceDetailsMetadata.ControllerFeatureManager.Instance.GetUpgradingFeatures(srcConfig.TDBInfo.UniqueKey, destConfig.TDBInfo.UniqueKey).ToList();
            foreach (Micro800DeviceDetailsMetadata.ControllerFeature feature in upgradingFeatures)
            {
                if (feature.IsConfigurable)
                {
                    // Each upgrading feature is converted from its source version to its latest
                    // version.
                    Micro800DeviceDetailsMetadata.ControllerFeature destFeature = feature.GetLatestVersion();
                    var converter = FeatureConverterProvider.GetFeatureConverter(destFeature.FeatureConverterId);

                    if (converter != null)
                    {
                        outputMessages.AddRange(converter.Convert(feature, destFeature, srcConfig, ref destConfig));
                    }
                }
            }

            return destConfig;
        }

        /// <summary>
        /// Determine whether RemoveLcdDisplayFlag should be set in the logical name list.
        /// </summary>
        /// <param name="srcControllerConfiguration"></param>
        /// <param name="destControllerConfiguration"></param>
        /// <returns></returns>
        private bool ShouldRemoveLcdDisplayFlag(ControllerConfiguration srcControllerConfiguration, ControllerConfiguration destControllerConfiguration)
        {
            // Returns false when either configuration is missing, so LCD support is kept.
            if (srcControllerConfiguration == null || destControllerConfiguration == null)
            {
                return false;
            }
            string controllerType = CCWUtilities.ControllerType.GetControllerType(srcControllerConfiguration.TDBInfo.CustomFields.CatalogID);
            string destControllerType = CCWUtilities.ControllerType.GetControllerType(destControllerConfiguration.TDBInfo.CustomFields.CatalogID);

            // LCD support is removed only when moving from a Micro820 to a different controller
            // type.
            return controllerType.Equals(Micro820) && !destControllerType.Equals(Micro820);
        }
        #endregion
    }
}
