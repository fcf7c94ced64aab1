/*
 * Backs a WPF configuration page for a generic profile-based I/O module. It lets the user view and
 * edit the module's configuration words in four radices and start an external configuration tool.
 * The configuration state lives in data-accessor items keyed by fixed identifiers: a byte array of
 * 16-bit words stored low byte first, a flag that marks the last entry as invalid, the rejected
 * text, and the radix index chosen in each state. An edit goes from the ModuleConfigurationData
 * setter through Validator, then into either the byte array or the invalid-text items, and the
 * module manager is told of the change unless IsLoadingPage is set. Reading reverses this: the
 * getter picks the stored radix and renders the bytes, or returns the rejected text as entered.
 * The constructor subscribes to the module keeper's online-state event, and Dispose must be called
 * to detach it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using SELDALOR.Logger;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using SELDALOR.IOFramework.Globalization;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using SELDALOR.UI.Framework;
using SELDALOR.DataAccessor;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    /// <summary>
    /// Most members read genericIoModule or configDataAccessor without a null check, so they rely
    /// on the manager-based constructor having set both.
    /// </summary>
    class GenericProfileConfigurationPageViewModel : AbstractObservableObject, IDisposable
    {
        /// <summary>
        /// Used only in the catch blocks of the tool-launch and path-saving helpers.
        /// </summary>
        private static CCWLogger logger =
            CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        IGenericIOModule genericIoModule;


        const ushort defaultValue = 0;

        /// <summary>
        /// Splits and joins 16-bit words: value % 256 is the low byte, value / 256 is the high
        /// byte, and high * 256 + low rebuilds the word.
        /// </summary>
        const int ByteToIntUnit = 256;

        private IConfigDataAccessor configDataAccessor;
        /// <summary>
        /// While this is true, successful writes in SetInvalidDataString and
        /// SetDefaultConfiguration do not notify IOModuleManager of a configuration change.
        /// </summary>
        private bool isLoadingPage = false;
        

        /// <summary>
        /// Holds the Validator message from the last rejected edit in memory only, for
        /// GetValidationError; it starts empty, so a new instance over stored invalid data reports
        /// an empty message until the next edit.
        /// </summary>
        string tempConfigErrorString = String.Empty;

        public GenericProfileConfigurationPageViewModel(IModuleConfigPageMgr mgr)
        {
            // The as cast leaves genericIoModule null when the manager's module object does not
            // implement IGenericIOModule.
            genericIoModule = mgr.IOModuleObj as IGenericIOModule;
            configDataAccessor = mgr.DataAccessor;
            

            // The radix list must exist before any radix lookup, because CurrentRadix and
            // GetCurrentRadix iterate it.
            InitRadixList();

            SubscribeEvents();
        }

        /// <summary>
        /// Sets no module, accessor or radix list; those fields stay null.
        /// </summary>
        public GenericProfileConfigurationPageViewModel()
        {
            

        }

        private bool isBrowserButtonVisible = false;
        
        public bool IsConfigToolSupported
        {
            get
            {
                return genericIoModule.IsConfigToolSupported;
            }
        }

        public bool IsBrowserButtonVisible
        {
            get
            {
                return isBrowserButtonVisible;
            }
            set
            {
                isBrowserButtonVisible = value;
                RaisePropertyChanged("IsBrowserButtonVisible");
            }
        }

        public string ConfigToolPath
        {
            get
            {
                return genericIoModule.ConfigToolPath;
            }

            // Setting the path stores it on the module, then SavePathInfo writes it to a text file
            // in the profile folder, and only then is the view notified.
            set
            {
                genericIoModule.ConfigToolPath = value;
                SavePathInfo();
                RaisePropertyChanged("ConfigToolPath");
            }
        }


        
        public bool IsConfigValid
        {
            get
            {
                return GetIsConfigValidValue();
            }
        }

        /// <summary>
        /// The stored flag is true when the last entry was rejected, which is what
        /// SetInvalidDataString writes, so this method returns the flag's negation.
        /// </summary>
        private bool GetIsConfigValidValue()
        {
            object isConfigValid = configDataAccessor.GetConfigItemValue("18AB50B2-F169-4B46-806D-230BE6B9EB9C");
            if (isConfigValid == null)
            {
                //in case above configitem value is null, what we can do only is consider it as a valid configuration
                return true;
            }

            return (!((bool) isConfigValid));
        }

        /// <summary>
        /// Returns the rejected text exactly as the user entered it; ModuleConfigurationData shows
        /// it while the configuration is invalid.
        /// </summary>
        private string GetConfigErrorString()
        {
            return (string)configDataAccessor.GetConfigItemValue("A15A48B9-90F4-4A80-807B-B8C8F1846578");
        }

        /// <summary>
        /// SetInvalidDataString stores this index together with the invalid flag, and CurrentRadix
        /// reads it only while that flag marks the data invalid.
        /// </summary>
        private int GetInvalidGenericConfigRadioIndex()
        {
            return (int)configDataAccessor.GetConfigItemValue("3685DD20-D10E-4D45-B167-5548439A188A");
        }

        /// <summary>
        /// Returns -1 when no radix has been saved for the valid state, which makes CurrentRadix
        /// fall back to the Hex entry.
        /// </summary>
        private int GetValidGenericConfigRadioIndex()
        {
            int? mode = (int?)configDataAccessor.GetConfigItemValue("A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D");
            if (mode != null)
            {
                return mode.Value;
            }

            return -1;
        }

        private void SetValidGenericConfigRadioIndex(int value)
        {
            configDataAccessor.SetConfigItemValue("A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D", value);
        }

        /// <summary>
        /// Given as text for display, or null when there is no generic module.
        /// </summary>
        public string MaxConfiglength
        {
                get
                {
                    return genericIoModule == null ? null : genericIoModule.MaxConfigDataLen.ToString();
                }
        }

        public string GenericRevision
        {
            get
            {
                return genericIoModule.MajorRev.ToString();
            }
        }

        /// <summary>
        /// Each command is created on first access and then reused; none is given a CanExecute
        /// predicate, so all of them are always enabled.
        /// </summary>
        private RelayCommand _openHelpFileCommand = null;
        public RelayCommand OpenHelpFileCommand
        {
            get
            {
                if (_openHelpFileCommand == null)
                {
                    _openHelpFileCommand = new RelayCommand(param => { this.OpenHelpFile(); }, null);
                }

                return _openHelpFileCommand;
            }
        }

        private RelayCommand launchConfigToolCommand = null;
        public RelayCommand LaunchConfigToolCommand
        {
            get
            {
                if (launchConfigToolCommand == null)
                {
                    launchConfigToolCommand = new RelayCommand(param =>
                    {
                        LaunchConfigurationTool();
                    }, null);
                }

                return launchConfigToolCommand;
            }
        }

        private RelayCommand resetConfigToolPathCommand = null;
        public RelayCommand ResetConfigToolPathCommand
        {
            get
            {
                if (resetConfigToolPathCommand == null)
                {
                    resetConfigToolPathCommand = new RelayCommand(param =>
                    {
                        BrowserConfigToolPath();
                    },
                    null);
                }

                return resetConfigToolPathCommand;
            }
        }

        private void OpenHelpFile()
        {
            GenericModuleHelpLanucher.OpenHelpFile(genericIoModule.ProfileFolderPath, genericIoModule.HelpFileName);
        }

        ObservableCollection<RadixDefinition> radixList;

        public ObservableCollection<RadixDefinition> RadixList
        {
            get
            {
                return radixList;
            }
        }



        /// <summary>
        /// In the invalid state, returns the index saved with the rejected text. Otherwise it
        /// returns the saved valid-state index, or, if none is saved, the Hex entry's index 3 from
        /// InitRadixList. The exception is reached only if the list has no Hex entry.
        /// </summary>
        public int CurrentRadix
        {
            get
            {
                int defaultRadixIndex = -1;
                if (!IsConfigValid)
                {
                    defaultRadixIndex = GetInvalidGenericConfigRadioIndex();
                    return defaultRadixIndex;
                }

                defaultRadixIndex = GetValidGenericConfigRadioIndex();
                if (defaultRadixIndex != -1)
                {
                    return defaultRadixIndex;
                }


                //Get default radio index according to module's configuration's value type
                foreach (RadixDefinition radixItem in radixList)
                {
                    if (radixItem.ItemValue == ConfigRadixEnumValue.Hex)
                    {
                        return radixItem.ItemIndex;
                    }
                }

                throw new Exception("Cannot find the specific item.");
            }
            // Saves the index as the valid-state choice and raises ModuleConfigurationData, so the
            // same bytes are shown again in the new radix; for example, bytes 52, 18 appear as
            // 4660 after switching to Decimal.
            set
            {
                SetValidGenericConfigRadioIndex(value);
                RaisePropertyChanged("ModuleConfigurationData");
            }
        }

        public string ModuleConfigurationData
        {
            // While invalid, the rejected text is shown unchanged instead of the stored bytes, so
            // the user can correct it in place.
            get
            {
                if (IsConfigValid)
                {
                    return GetCurrentConfiguration();
                }

                return GetConfigErrorString();
            }

            set
            {
                // A non-empty message rejects the text for the radix now selected; empty or
                // whitespace text passes and is stored as an empty byte array.
                string errorText = Validator.ValidateConfigurationData(value, genericIoModule.MaxConfigDataLen, GetCurrentRadix());

                // Rejected text is kept as entered and marks the configuration invalid. Accepted
                // text is converted to bytes, and the accessor is asked to clear its invalid-data
                // state when it is an IOObjectUP.
                if (!String.IsNullOrWhiteSpace(errorText))
                {
                    tempConfigErrorString = errorText;
                    SetInvalidDataString(value);
                }
                else
                {
                    tempConfigErrorString = String.Empty;
                    SetDefaultConfiguration(value);

                    //Reset IOModule's error
                    IOObjectUP genericModuleObjectUp = this.configDataAccessor as IOObjectUP;
                    if (genericModuleObjectUp != null)
                    {
                        genericModuleObjectUp.ClearInvalidConfigDataForGenericModule();
                    }
                }
            }
        }

        /// <summary>
        /// Only ModuleConfigurationData can report an error, and only while the stored flag marks
        /// the data invalid; every other property gets null.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            string strResult = null;

            if (propertyName != "ModuleConfigurationData")
            {
                return strResult;
            }
            
            if (IsConfigValid == false)
            {
                strResult = tempConfigErrorString;
            }
            
            return strResult;
        }

        private void SetInvalidDataString(string currentConfiguration)
        {
            // The radix is read before the flag is written, because once the flag is set
            // CurrentRadix would return the invalid-state index instead of the radix the text was
            // typed in.
            int? currentRadix = CurrentRadix;
            int setIsValidResult = configDataAccessor.SetConfigItemValue("18AB50B2-F169-4B46-806D-230BE6B9EB9C", true);
            int setConfigErrorStringPropValue=configDataAccessor.SetConfigItemValue("A15A48B9-90F4-4A80-807B-B8C8F1846578", currentConfiguration);
            int setInvalidConfigRadioIndexPropValue=configDataAccessor.SetConfigItemValue("3685DD20-D10E-4D45-B167-5548439A188A", currentRadix);

            // The module manager is notified only when all three writes return 0.
            if (setIsValidResult == 0 &&
                setConfigErrorStringPropValue == 0 &&
                setInvalidConfigRadioIndexPropValue == 0)
            {
                if (!isLoadingPage)
                {
                    IOModuleManager ioManager = IOModuleManager.Instance as IOModuleManager;
                    if (ioManager != null)
                    {
                        ioManager.ModuleEditor_ModuleConfigChanged(this, new ModuleConfigChangedEventArgs(genericIoModule));
                    }
                }
            }
        }

        private void SetDefaultConfiguration(string currentConfiguration)
        {
            // Each case passes its own radix to the converter; a radix outside these four cases
            // leaves the list empty, so an empty byte array is stored.
            ConfigRadixEnumValue currentRadix = GetCurrentRadix();

            List<byte> currentTempDataSection = new List<byte>();
            switch (currentRadix)
            {
                case ConfigRadixEnumValue.Ascii:
                    currentTempDataSection.AddRange(GenerateDefaultConfigFormatStr(currentConfiguration, ConfigRadixEnumValue.Ascii));
                    break;
                case ConfigRadixEnumValue.Binary:
                    currentTempDataSection.AddRange(GenerateDefaultConfigFormatStr(currentConfiguration, ConfigRadixEnumValue.Binary));
                    break;
                case ConfigRadixEnumValue.Decimal:
                    currentTempDataSection.AddRange(GenerateDefaultConfigFormatStr(currentConfiguration, ConfigRadixEnumValue.Decimal));
                    break;
                case ConfigRadixEnumValue.Hex:
                    currentTempDataSection.AddRange(GenerateDefaultConfigFormatStr(currentConfiguration, ConfigRadixEnumValue.Hex));
                    break;
            }

            // A return of 0 from SetConfigItemValue is taken as success, and only then is the
            // change announced.
            int ret = configDataAccessor.SetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED", currentTempDataSection.ToArray());
            if (ret == 0)
            {
                if (!isLoadingPage)
                {
                    IOModuleManager ioManager = IOModuleManager.Instance as IOModuleManager;
                    if (ioManager != null)
                    {
                        ioManager.ModuleEditor_ModuleConfigChanged(this, new ModuleConfigChangedEventArgs(genericIoModule));
                    }
                }
            }
        }

        /// <summary>
        /// Converts the text to a comma-separated decimal string, then writes each value as two
        /// bytes, low byte first. For 4660, 4660 % 256 = 52 and 4660 / 256 = 18, which gives 52,
        /// 18. Empty input, or an empty conversion result, yields an empty list.
        /// </summary>
        private List<byte> GenerateDefaultConfigFormatStr(string configData, ConfigRadixEnumValue oldConfigRadixEnumValue)
        {

            List<byte> configDataSet = new List<byte>();

            if (String.IsNullOrWhiteSpace(configData))
            {
                return configDataSet;
            }

            string dDataString = configData;
            if (oldConfigRadixEnumValue != ConfigRadixEnumValue.Decimal)
            {
                dDataString = NumSystemConverter.Convert(configData, oldConfigRadixEnumValue, ConfigRadixEnumValue.Decimal);
            }

            if (String.IsNullOrWhiteSpace(dDataString))
            {
                return configDataSet;
            }

            string[] onlyDecimalValueFormat = dDataString.Split(',');
            foreach (string item in onlyDecimalValueFormat)
            {
                // For decimal, hex and binary input, Validator's format and range checks have
                // already limited each value to 16 bits before this conversion runs.
                var uintValue = Convert.ToUInt16(item);
                var lowValue = (byte)(uintValue % ByteToIntUnit);
                configDataSet.Add(lowValue);
                var hiValue = (byte)(uintValue / ByteToIntUnit);
                configDataSet.Add(hiValue);
            }

            return configDataSet;
        }


        #region<DefaultConfigurationDataComputation>

        /// <summary>
        /// Reads the stored byte array and renders it in the current radix; the empty string is
        /// returned only for a radix outside the four cases.
        /// </summary>
        string GetCurrentConfiguration()
        {
            string defaultValueConfig = string.Empty;

            byte[] currentConfigArray = (byte[])configDataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            
            List<byte> currentConfiguration = ConvertToConfigData(currentConfigArray);

            switch (GetCurrentRadix())
            {
                case ConfigRadixEnumValue.Ascii:
                    return GetDefaultConfigASCIIFormat(currentConfiguration);
                case ConfigRadixEnumValue.Binary:
                    return GetDefaultConfigBinaryFormat(currentConfiguration);
                case ConfigRadixEnumValue.Decimal:
                    return GetDefaultConfigDecFormat(currentConfiguration);
                case ConfigRadixEnumValue.Hex:
                    return GetDefaultConfigHexFormat(currentConfiguration);
            }

            return defaultValueConfig;
        }

        List<byte> ConvertToConfigData(byte[] configDataModel)
        {
            return new List<byte>(configDataModel);
        }


        /// <summary>
        /// Maps the CurrentRadix index to its enum value through radixList. The CurrentRadix getter
        /// runs again for each item compared, and each run reads the accessor again.
        /// </summary>
        ConfigRadixEnumValue GetCurrentRadix()
        {
            foreach (RadixDefinition item in radixList)
            {
                if (item.ItemIndex == CurrentRadix)
                {
                    return item.ItemValue;
                }
            }

            return ConfigRadixEnumValue.Hex;//default value, while abnormal situation
        }

        /// <summary>
        /// Joins bytes into words, low byte first, and concatenates the ASCII rendering of each
        /// word with no separator; an odd trailing byte is converted on its own as a value from 0
        /// to 255.
        /// </summary>
        string GetDefaultConfigASCIIFormat(List<byte> configData)
        {
            string configStr = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int decValue = configData[i];
                if (i + 1 < configData.Count)
                {
                    decValue = configData[i + 1] * ByteToIntUnit + configData[i];
                }

                string asciiStr = NumSystemConverter.Convert(decValue.ToString(), ConfigRadixEnumValue.Decimal, ConfigRadixEnumValue.Ascii);

                configStr += asciiStr;
            }

            return configStr;
        }

        /// <summary>
        /// Builds words from byte pairs, low byte first, renders each word in binary and joins them
        /// with ", "; empty renderings are skipped.
        /// </summary>
        string GetDefaultConfigBinaryFormat(List<byte> configData)
        {
            string configStr = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int decValue = configData[i + 1] * ByteToIntUnit + configData[i];

                string hexStr = NumSystemConverter.Convert(decValue.ToString(), ConfigRadixEnumValue.Decimal, ConfigRadixEnumValue.Binary);

                if (!String.IsNullOrWhiteSpace(hexStr))
                {
                    if (String.IsNullOrWhiteSpace(configStr))
                    {
                        configStr += hexStr;
                    }
                    else
                    {
                        configStr += ", " + hexStr;
                    }
                }
            }

            return configStr;
        }

        /// <summary>
        /// Uses the same byte pairing as the other renderers; for example, bytes 52, 18, 1, 0 give
        /// "4660, 1".
        /// </summary>
        string GetDefaultConfigDecFormat(List<byte> configData)
        {
            string configStr = string.Empty;
            for (int i = 0; i < configData.Count; i++, i++)
            {
                string decStr = (configData[i + 1] * ByteToIntUnit + configData[i]).ToString();
                if (!String.IsNullOrWhiteSpace(decStr))
                {
                    if (String.IsNullOrWhiteSpace(configStr))
                    {
                        configStr += decStr;
                    }
                    else
                    {
                        configStr += ", " + decStr;
                    }
                }
                
            }

            return configStr;
        }

        /// <summary>
        /// Uses the same pairing and separator as the decimal form, with each word converted to hex
        /// text by NumSystemConverter.
        /// </summary>
        string GetDefaultConfigHexFormat(List<byte> configData)
        {
            string configStr = string.Empty;

            for (int i = 0; i < configData.Count; i++, i++)
            {
                int decValue = configData[i + 1] * ByteToIntUnit + configData[i];

                string hexStr = NumSystemConverter.Convert(decValue.ToString(),ConfigRadixEnumValue.Decimal, ConfigRadixEnumValue.Hex);

                if (!String.IsNullOrWhiteSpace(hexStr))
                {
                    if (String.IsNullOrWhiteSpace(configStr))
                    {
                        configStr += hexStr;
                    }
                    else
                    {
                        configStr += ", " + hexStr;
                    }
                }
            }

            return configStr;
        }

        /// <summary>
        /// Indices 0 to 3 are the values stored in the radix config items; CurrentRadix falls back
        /// to the Hex entry, so that entry must stay in the list.
        /// </summary>
        void InitRadixList()
        {
            radixList = new ObservableCollection<RadixDefinition>() { 
                new RadixDefinition(0, ConfigRadixEnumValue.Ascii, Resource.GenericProfileConfigRadixASCIIValueCaption),
                new RadixDefinition(1, ConfigRadixEnumValue.Binary, Resource.GenericProfileConfigRadixBinaryValueCaption),
                new RadixDefinition(2, ConfigRadixEnumValue.Decimal, Resource.GenericProfileConfigRadixDecValueCaption),
                new RadixDefinition(3, ConfigRadixEnumValue.Hex, Resource.GenericProfileConfigRadixHexValueCaption)
            };
        }

        #endregion

        #region<Only Online Status Changed Can Trigger>

        /// <summary>
        /// True while the module keeper reports the module online, which blocks editing; the view
        /// re-reads it through ModuleKeeperOnOnlineStateChanged.
        /// </summary>
        public bool IsNotViewEditable
        {
            get
            {
                //hold on to this until run time deployment or first download completed
                return IOModuleManager.Instance.GetModuleKeeper().IsOnline;
            }
        }

        /// <summary>
        /// While true, values are still written, but SetInvalidDataString and
        /// SetDefaultConfiguration raise no module-changed notice.
        /// </summary>
        public bool IsLoadingPage
        {
            get
            {
                return isLoadingPage;
            }
            set
            {
                isLoadingPage = value;
            }
        }

        #endregion



        void ModuleKeeperOnOnlineStateChanged(object sender, OnlineStateChangeEventArgs onlineStateChangeEventArgs)
        {
            //inform current page to refresh view which is Editable or not
            RaisePropertyChanged("IsNotViewEditable");
        }

        #region<EventSubscribe>

        /// <summary>
        /// Removing the handler before adding it keeps a single subscription if this runs more than
        /// once on the same instance.
        /// </summary>
        void SubscribeEvents()
        {
            var moudleKeeper = IOModuleManager.Instance.GetModuleKeeper();

            moudleKeeper.OnlineStateChanged -= ModuleKeeperOnOnlineStateChanged;
            moudleKeeper.OnlineStateChanged += ModuleKeeperOnOnlineStateChanged;
        }

        void UnSubscribeEvents()
        {
            var moudleKeeper = IOModuleManager.Instance.GetModuleKeeper();

            moudleKeeper.OnlineStateChanged -= ModuleKeeperOnOnlineStateChanged;
        }

        #endregion

        /// <summary>
        /// Detaches the online-state handler; without this, the module keeper's event keeps this
        /// instance reachable.
        /// </summary>
        public void Dispose()
        {
            UnSubscribeEvents();
        }





        /// <summary>
        /// An empty or whitespace ConfigToolPath means no tool has been chosen yet, so the user
        /// picks one and it is started; otherwise the saved path is started directly.
        /// </summary>
        private void LaunchConfigurationTool()
        {
            if (String.IsNullOrWhiteSpace(ConfigToolPath))
            {
                FirstTimeLaunch();
            }
            else
            {
                LaunchConfigToolDirectly();
            }
        }

        void FirstTimeLaunch()
        {
            try {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "ModuleConfigConverter|*.exe";
                openFileDialog.FilterIndex = 1;

                if (openFileDialog.ShowDialog() == true)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = openFileDialog.SafeFileName;
                    startInfo.Arguments = string.Empty;
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                    // The folder is FileName with SafeFileName's length cut from its end; for a
                    // file named t.exe the last five characters go, which leaves the folder with
                    // its trailing separator, so plain concatenation rebuilds the full path.
                    startInfo.WorkingDirectory = openFileDialog.FileName.Substring(0, openFileDialog.FileName.Length - openFileDialog.SafeFileName.Length);

                    // Assigning ConfigToolPath saves the path to the module and to the path file
                    // before the process starts.
                    ConfigToolPath = string.Format("{0}{1}", startInfo.WorkingDirectory, startInfo.FileName);

                    Process.Start(startInfo);
                }
            } catch  {
                // Failures in the dialog or the process start are logged and otherwise swallowed.
                if (logger != null) { logger.Error("Launch third party configuration tool failed!"); }

            }
        }

        /// <summary>
        /// Picks a new tool path without starting the tool; the browse button is hidden first.
        /// </summary>
        private void BrowserConfigToolPath()
        {
            IsBrowserButtonVisible = false;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "ModuleConfigConverter|*.exe";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() == true)
            {
                string fileName = openFileDialog.SafeFileName;
                string folderName = openFileDialog.FileName.Substring(0, openFileDialog.FileName.Length - openFileDialog.SafeFileName.Length);

                ConfigToolPath = string.Format("{0}{1}", folderName ,fileName);                
            }
        }

        void SavePathInfo()
        {
            try {
                // The path becomes the whole content of ConfigToolPathInfo.txt in the profile
                // folder and replaces any earlier content; write errors are only logged.
                string filePath = string.Format("{0}\\{1}", genericIoModule.ProfileFolderPath, "ConfigToolPathInfo.txt");
                System.IO.File.WriteAllText(filePath, ConfigToolPath);
            } catch {
                if (logger != null) { logger.Error("Save configuration tool information failed!"); }

            }
        }

        /// <summary>
        /// Starts the saved tool with its own folder as the working directory; if the file is
        /// missing, an error box is shown instead.
        /// </summary>
        void LaunchConfigToolDirectly()
        {
            try {
                if (File.Exists(ConfigToolPath))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    FileInfo info = new FileInfo(ConfigToolPath);
                    startInfo.FileName = info.Name;
                    startInfo.Arguments = string.Empty;
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;

                    if (info.DirectoryName != null)
                    {
                        startInfo.WorkingDirectory =info.DirectoryName;
                    }

                    Process.Start(startInfo);
                }
                else
                {
                    CCWMessageBox.ShowError(Resource.CanNotFindConfigurationTool, Resource.LaunchThirdPartyToolTitle);
                }
            } catch  {
                if (logger != null) { logger.Error("Launch third party configuration tool failed!"); }
            }
        }



    }
}
