using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using SELDALOR.RunModeDownload.VariableMarker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    /// <summary>
    /// Base for the datalog and recipe managers: holds one DLGRCP_Config, loads and saves it as
    /// XML, writes the header text file and the binary download file, and raises
    /// VariableReferenceChanged when set or variable collections change.
    /// </summary>
    public abstract class DLGRCP_Manager : IFeatureConfigFileManager, IVariableConsumer
    {
        #region constant
        private const string DOWNLOAD_FOLDER_NAME = "To Download";
        /// <summary>
        /// Byte sizes of the binary download file layout; WriteVAFile writes the same sizes as
        /// literal numbers, so both must change together.
        /// </summary>
        private const int DATALOG_FILE_HEADER_SIZE = 4;
        private const int DATALOGSET_HEADER_SIZE = 4;
        private const int OFFSET_ADDRESS_SIZE = 2;
        private const int DATALOGVARVA_SIZE = 4;
        private const int RESOURCE_CRC_SIZE = 4;
        private const int FILE_CRC_SIZE = 2;
        #endregion
        public event VarRefChangedEventHandler VariableReferenceChanged;
        private static CCWLogger logger;
        private bool m_SkipSaveToFileDuringExport;
        protected ICRCModules CRCModulesInstance;
        private DLGRCP_Config _dlgRcp_Config;
        protected ICCWShellUtilities CCWShellUtilities;
        private string m_ProductFamily;
        public OptimusWriter writer;

        /// <summary>
        /// Constructor: DLGRCP_Manager
        /// </summary>
        protected DLGRCP_Manager(DLGRCP_Config dataConfig, string productFamily)
            : this(dataConfig, productFamily, new CRCModules(), null)
        {
        }

        /// <summary>
        /// Constructor: DLGRCP_Manager
        /// </summary>
        public DLGRCP_Manager(DLGRCP_Config dataCfg, string productFamily, ICRCModules crcModules,
            ICCWShellUtilities ccwShellUtils)
        {
            ProductFamily = productFamily;
            CRCModulesInstance = crcModules;
            DataConfig = dataCfg;
            // Versions come from dataCfg, so a null config throws here before any other field is
            // used.
            MajorVersion = dataCfg.MajorVersion;
            MinorVersion = dataCfg.MinorVersion;
            if (ccwShellUtils != null)
            {
                CCWShellUtilities = ccwShellUtils;
            }
            else
            {
                // With no injected utilities the shell service is fetched; if it is missing,
                // XMLConfigFile returns null until a path is set.
                CCWShellUtilities =
                    CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as
                    ICCWShellUtilities;
                if (CCWShellUtilities == null)
                {
                    Logger.Error("Unable to get ICCWShellUtilities!");
                }
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // Created lazily once and shared by all managers through the static field.
                    logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        /// <summary>
        /// SkipSaveToFileDuringExport
        /// </summary>
        public bool SkipSaveToFileDuringExport
        {
            get { return m_SkipSaveToFileDuringExport; }
            set { m_SkipSaveToFileDuringExport = value; }
        }

        #region Protected Member
        protected uint VAFileMajorVersion { get; set; }
        protected uint VAFileMinorVersion { get; set; }
        #endregion Protected Member

        /// <summary>
        /// MajorVersion
        /// </summary>
        /// <returns>MajorVersion</returns>
        public uint MajorVersion { get; set; }

        /// <summary>
        /// MinorVersion
        /// </summary>
        /// <returns>MinorVersion</returns>
        public uint MinorVersion { get; set; }

        /// <summary>
        /// GetXMLConfigFilePath
        /// </summary>
        /// <returns>The full path to the xml config file</returns>
        public string GetXMLConfigFilePath()
        {
            return XMLConfigFile;
        }

        /// <summary>
        /// GetFromXMLFile: Read DLGRCP_Config from config.xml
        /// </summary>
        /// <returns>True if configuration is successfully read from specified file</returns>
        public bool GetFromXMLFile(string filePath)
        {
            bool ret = true;
            string xmlFile = filePath;

            if (string.IsNullOrEmpty(xmlFile))
            {
                xmlFile = XMLConfigFile;
            }

            if (!File.Exists(xmlFile))
            {
                Logger.WarnFormat("File {0} does not exist!", xmlFile);
                return false;
            }

            if (DataConfig == null)
            {
                Logger.Warn("No Config object!");
                return false;
            }

            // The serializer takes the runtime type of the current config, so a config object must
            // already exist before loading.
            XmlSerializer serializer = new XmlSerializer(DataConfig.GetType());
            var myFileStream = new FileStream(xmlFile, FileMode.Open);
            try
            {
                XmlTextReader reader = new XmlTextReader(myFileStream);
                // DTDs are ignored and external resolution is turned off while reading the project
                // file.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                // Assigning through DataConfig moves the collection-change handlers from the old
                // config to the new one.
                DataConfig = (DLGRCP_Config)serializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                ret = false;
                Logger.Error(ex);
            }
            finally
            {
                myFileStream.Close();
            }

            return ret;
        }

        /// <summary>
        /// Export dlgrcp configurations to an xml file
        /// </summary>
        /// <param name="fileName">The full path to the export file, including the file name</param>
        /// <exception cref="System.ArgumentException">Invalid file path name</exception>
        public void ExportConfiguration(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Invalid file path name");
            }

            SaveToXMLFile(fileName);
        }

        /// <summary>
        /// SaveToXMLFile: Writes the dlgrcp data to an xml file.
        /// </summary>
        /// <param name="filePath">File path. Config file path if null</param>
        /// <returns>True if succeded</returns>
        public bool SaveToXMLFile(string filePath)
        {
            if (SkipSaveToFileDuringExport)
            {
                return true;
            }
            string xmlFile = filePath;
            if (string.IsNullOrEmpty(xmlFile))
            {
                xmlFile = XMLConfigFile;
            }

            // StreamWriter truncates an existing file; if SaveToStream returns false the file is
            // left empty.
            using (StreamWriter sw = new StreamWriter(xmlFile))
            {
                return SaveToStream(sw.BaseStream);
            }
        }

        /// <summary>
        /// SaveToStream: Writes the dlgrcp data to xml stream
        /// </summary>
        /// <param name="stream">Xml data stream</param>
        /// <returns>True if operation is successful</returns>
        public bool SaveToStream(Stream stream)
        {
            if (SkipSaveToFileDuringExport)
            {
                return true;
            }

            if (DataConfig == null)
            {
                Logger.Warn("No Config object to write!");
                return false;
            }

            XmlSerializer serializer = new XmlSerializer(DataConfig.GetType());
            serializer.Serialize(stream, DataConfig);

            return true;
        }

        /// <summary>
        /// SetCompileStatus: Used to mark the compile status.
        /// </summary>
        /// <param name="bPassed">Operation result</param>
        public virtual void SetCompileStatus(bool bPassed)
        {
        }

        /// <summary>
        /// Compares the modified time of the xml config and va file. If no xml config file exists, returns true.
        /// </summary>
        /// <returns>True if the config file is up to date</returns>
        public bool IsConfigFileUpToDate()
        {
            bool upToDate = false;
            if (!string.IsNullOrEmpty(XMLConfigFile) && !string.IsNullOrEmpty(DownloadFile))
            {
                if (!File.Exists(XMLConfigFile))
                {
                    upToDate = true; // no configuration file, so where don't need it to be compiled.
                }
                else if (!File.Exists(DownloadFile))
                {
                    upToDate = false; // no download file and there's a xml file, so where need it to be compiled.
                }
                else if (File.GetLastWriteTime(XMLConfigFile) < File.GetLastWriteTime(DownloadFile)
                ) // both xml and va file exists so compare if tbe xml file are up to date
                {
                    upToDate = true;
                }
            }
            else
            {
                // Reached when either path is empty; the method then reports out of date.
                Logger.Error("Failed to get xml and download file paths!");
            }

            return upToDate;
        }

        /// <summary>
        /// VA_FILE: Return the download file name
        /// </summary>
        protected virtual string VA_FILE
        {
            get
            {
                return "Micro800Cfg";
            }
        }

        /// <summary>
        /// GetXMLConfigFile: Return the xml config file
        /// </summary>
        public virtual string DATA_XML_FILE
        {
            get
            {
                return "Cfg.xml";
            }
        }

        private string m_DownloadPath = null;

        /// <summary>
        /// Gets or sets the download path.
        /// </summary>
        protected virtual string DownloadFile
        {
            get
            {
                // Without an explicit path the default is built fresh on every read under
                // project\family\"To Download", creating the folder if needed; "Micro800" is used
                // when no family is set.
                if (m_DownloadPath == null)
                {
                    var projectPath = Micro800Utility.Micro800ProjectPath;
                    var productFamily = (!string.IsNullOrEmpty(ProductFamily))
                        ? ProductFamily
                        : "Micro800";
                    var downloadFolder = Path.Combine(projectPath, productFamily, DOWNLOAD_FOLDER_NAME);
                    if (!Directory.Exists(downloadFolder))
                    {
                        Directory.CreateDirectory(downloadFolder);
                    }
                    return Path.Combine(downloadFolder, VA_FILE);
                }
                else
                {
                    return m_DownloadPath;
                }
            }
            set
            {
                m_DownloadPath = value;
            }
        }

        private string m_ConfigFilePath;

        /// <summary>
        /// Gets or sets the config file full path
        /// </summary>
        protected virtual string XMLConfigFile
        {
            get
            {
                // Once set, the explicit path wins, even when it is null and no shell utilities
                // exist.
                if (m_ConfigFilePath == null && CCWShellUtilities != null)
                {
                    return Path.Combine(CCWShellUtilities.GetMicro800ProjectPath() ?? String.Empty, DATA_XML_FILE);
                }
                else
                {
                    return m_ConfigFilePath;
                }
            }
            set
            {
                m_ConfigFilePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the Product Family
        /// </summary>
        protected string ProductFamily
        {
            get
            {
                return m_ProductFamily;
            }
            set
            {
                m_ProductFamily = value;
            }
        }

        /// <summary>
        /// The setter unhooks handlers from the old config before hooking the new one, so replacing
        /// the config never leaves handlers attached to the old collections.
        /// </summary>
        protected DLGRCP_Config DataConfig
        {
            get { return _dlgRcp_Config; }
            set
            {
                UnsubscribeCollectionChangedEvent();
                _dlgRcp_Config = value;
                SubscribeCollectionChangedEvent();
            }
        }

        /// <summary>
        /// Create header file
        /// </summary>
        /// <param name="FilePath">String: The full path of the header file to be created</param>
        public bool CreateHeaderFile(string FilePath)
        {
            bool ret = true;

            if (DataConfig == null)
            {
                Logger.Warn("No Config object to write!");
                return true;
            }

            if (DataConfig.DLGRCP_Set == null || DataConfig.DLGRCP_Set.Count == 0)
            {
                Logger.Warn("No Data Set to write!");
                return true;
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(FilePath))
                {
                    foreach (var set in DataConfig.DLGRCP_Set.OrderBy((j) => j.ID))
                    {
                        // Write the dataset name
                        sw.Write(set.Name);

                        // Write the variable argument
                        foreach (var vaVariable in set.DLGRCP_VarVA.OrderBy(i => i.Index))
                        {
                            sw.Write(DLGRCP_Helper.GetSeparatorString(set.Separator));
                            // Comma-separated names that contain a comma are quoted to stay a
                            // single CSV field.
                            sw.Write(DelimitSeparator(set.Separator, vaVariable.Name));
                        }

                        sw.WriteLine();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Write Recipe/Datalog Binary File
        /// </summary>
        public bool WriteVAFile(bool writeFile)
        {
            bool ret = true;
            if (DataConfig == null)
            {
                Logger.Warn("No Config object to write!");
                return true;
            }

            if (DataConfig.DLGRCP_Set == null || DataConfig.DLGRCP_Set.Count == 0)
            {
                Logger.Warn("No Data Set to write!");
                return true;
            }

            int total_Sets = DataConfig.DLGRCP_Set.Count;
            ushort total_VarVas = 0;
            // This total is never read; the layout size is recomputed below as total_VarVas.
            int total_Set_VarVaBytes = 0;

            foreach (var set in DataConfig.DLGRCP_Set)
            {
                total_Set_VarVaBytes += DATALOGSET_HEADER_SIZE; // set header only
                foreach (var varVa in set.DLGRCP_VarVA)
                {
                    total_Set_VarVaBytes += DATALOGVARVA_SIZE; // varVa size 
                }
            }

            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);


            // Write the file header (4 bytes)
            writer.Add(Convert.ToByte(total_Sets));
            writer.Add((byte)0); // 1 byte padding for 4 byte alignment
            writer.Add(Convert.ToByte(VAFileMajorVersion));
            writer.Add(Convert.ToByte(VAFileMinorVersion));

            // Write the offset address of each data set (2 bytes)
            int indexCount = 0;
            int total_SetVarVas = 0;
            foreach (var set in DataConfig.DLGRCP_Set)
            {
                // Offset from the file header, + number of sets containing the offset address to every sets, + file CRC, + offset from the sets itself.
                ushort offset = Convert.ToUInt16(4 + (2 * total_Sets) + 2 + (4 * indexCount));

                if (indexCount > 0)
                {
                    offset += Convert.ToUInt16(total_SetVarVas * 4);
                }
                else
                {
                    offset += Convert.ToUInt16(0);
                }

                writer.Add(offset); // Offset Set's datalog
                // The count is added after writing, so each offset counts only the variables of
                // the sets before it.
                total_SetVarVas += set.DLGRCP_VarVA.Count;
                indexCount++;
            }

            // Write the datalog variable argument total bytes (2 bytes) before the resource CRC
            total_VarVas = Convert.ToUInt16((4) + (2 * total_Sets) + (2) + (4 * indexCount) + (total_SetVarVas * 4));
            writer.Add(total_VarVas);

            // Sets are written in list order, the same order used for the offsets above, so the
            // two loops must keep the same order.
            foreach (var set in DataConfig.DLGRCP_Set)
            {
                // Write the Set ID (1 byte)
                writer.Add(Convert.ToByte(set.ID));

                // Write the number of data arguments (varVA) in the set itself. (1 byte)
                writer.Add(Convert.ToByte(set.DLGRCP_VarVA.Count));

                // Write the data separator of the set (1 byte)
                writer.Add(Convert.ToByte(set.Separator));

                // 1 byte padding for 4 byte alignment
                writer.Add((byte)0);

                // Write the data type and address of each VarVA in the set, ordered by index. Each VarVA consumes 4 bytes.
                foreach (var varVa in set.DLGRCP_VarVA.OrderBy(i => i.Index))
                {
                    // Variables are ordered by Index here but counted unordered for the offsets;
                    // only the count matters there, so the offsets still match.
                    writer.Add(Convert.ToByte(varVa.VarDataType)); // 1 byte
                    writer.Add(Convert.ToByte(1)); // 1 byte padding
                    // ToUInt16 throws for an address outside 0..65535.
                    writer.Add(Convert.ToUInt16(varVa.VirtualAddress)); // 2 bytes (address)
                }
            }

            // Without a CRC module the file ends after the set data, with neither the resource CRC
            // nor the file CRC.
            if (null != CRCModulesInstance)
            {
                // Write the resource CRC
                uint dltResourceCRC = CRCModulesInstance.GetResourceCRC(ProductFamily);
                writer.Add(dltResourceCRC);

                // Write the file CRC
                ushort dltFileCRC = CRCModulesInstance.GLRunningCrcGenerate(writer.Data, (ushort)(writer.Count));
                writer.Add(dltFileCRC);
            }

            if (writeFile)
            {
                FileStream fileStream = null;
                BinaryWriter binaryWriter = null;
                try
                {
                    // Create a binary file
                    fileStream = File.Create(DownloadFile, writer.Count, FileOptions.None);
                    binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(writer.Data);
                }
                catch (Exception ex)
                {
                    ret = false;
                    Logger.Error(ex);
                }
                finally
                {
                    if (binaryWriter != null)
                    {
                        binaryWriter.Close();
                    }
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Remove the Variable Argument Binary File
        /// </summary>
        public void DeleteVAFile()
        {
            if (File.Exists(DownloadFile))
            {
                File.Delete(DownloadFile);
            }
        }


        /// <summary>
        /// Delimit(add a quote) the string if the separator is a comma and the input text has comma.
        /// This is for CSV compatibility through excel or other csv files
        /// </summary>
        /// <param name="separator"></param>
        /// <param name="inputText"></param>
        /// <returns></returns>
        private string DelimitSeparator(DLGRCP_SEPARATOR separator, string inputText)
        {
            string result = inputText;
            if (!String.IsNullOrEmpty(inputText) && separator == DLGRCP_SEPARATOR.COMMA && inputText.Contains(','))
            {
                result = "\"" + inputText + "\"";
            }

            return result;
        }

        #region Variable Argument Consuming

        /// <summary>
        /// The base manager references no variables; the subclasses return the names in their sets.
        /// </summary>
        public virtual IEnumerable<String> GetReferencedVariableName()
        {
            return new List<string>();
        }

        #region Variable Argument Registration

        private void OnVarRefChanged(VarRefChangedAction action, IList<string> newVarNames)
        {
            if (VariableReferenceChanged != null)
            {
                VariableReferenceChanged(this, new VarRefChangedEventArgs(action, newVarNames, null));
            }
        }

        private void OnVarRefChanged(IList<string> newVarNames, IList<string> oriVarNames)
        {
            if (VariableReferenceChanged != null)
            {
                VariableReferenceChanged(this, new VarRefChangedEventArgs((VarRefChangedAction.Replace), newVarNames, oriVarNames));
            }
        }

        //collection changed event
        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            IEnumerable<string> newVarNames = null;
            IEnumerable<string> oriVarNames = null;
            VarRefChangedAction action = VarRefChangedAction.Add;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    newVarNames = GetVarNames(e.NewItems);
                    action = VarRefChangedAction.Add;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    oriVarNames = GetVarNames(e.OldItems);
                    action = VarRefChangedAction.Remove;
                    break;
                case NotifyCollectionChangedAction.Replace:
                    newVarNames = GetVarNames(e.NewItems);
                    oriVarNames = GetVarNames(e.OldItems);
                    action = VarRefChangedAction.Replace;
                    break;
                default:
                    newVarNames = null;
                    break;
            }

            // A Replace raises one REPLACE event with the new and old names.
            if (newVarNames != null && oriVarNames != null)
            {
                //if replace happened with both old and new items
                OnVarRefChanged(newVarNames.ToList(), oriVarNames.ToList());
            }
            else if (newVarNames != null)
            {
                OnVarRefChanged(action, newVarNames.ToList());
            }
            else if (oriVarNames != null)
            {
                OnVarRefChanged(action, oriVarNames.ToList());
            }
        }

        /// <summary>
        /// Lazy: names are read when the caller enumerates, so the ToList calls above take a
        /// snapshot right away. Items that are neither VarVA nor Set are skipped.
        /// </summary>
        private static IEnumerable<string> GetVarNames(IList newItems)
        {
            if (newItems == null)
            {
                yield break;
            }
            foreach (var item in newItems)
            {
                //if VarVA
                DLGRCP_VarVA varVa = item as DLGRCP_VarVA;
                if (varVa != null)
                {
                    yield return varVa.Name;
                }

                //if  DLG_Set
                DLGRCP_Set set = item as DLGRCP_Set;
                if (set != null)
                {
                    foreach (var dlgVa in set.DLGRCP_VarVA)
                    {
                        yield return dlgVa.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Hooks the set list and each set's variable list as they are now; a set added later gets
        /// no handler of its own, so edits inside it raise nothing.
        /// </summary>
        public void SubscribeCollectionChangedEvent()
        {
            //check nulls
            if (_dlgRcp_Config == null || _dlgRcp_Config.DLGRCP_Set == null)
            {
                return;
            }
            //subscribe the DLGRCP_Set collection changed event
            this.SubscribeCollectionChangedEvent(_dlgRcp_Config.DLGRCP_Set);
            //subscribe the DLGRCP_VAR collection changed event
            foreach (DLGRCP_Set dlgrcp_Set in _dlgRcp_Config.DLGRCP_Set)
            {
                this.SubscribeCollectionChangedEvent(dlgrcp_Set.DLGRCP_VarVA);
            }
        }

        /// <summary>
        /// Must see the same sets as at subscribe time to remove every handler; sets removed since
        /// then keep theirs.
        /// </summary>
        public void UnsubscribeCollectionChangedEvent()
        {
            //check nulls
            if (_dlgRcp_Config == null || _dlgRcp_Config.DLGRCP_Set == null)
            {
                return;
            }
            //unsubscribe the DLGRCP_Set collection changed event
            this.UnsubscribeCollectionChangedEvent(_dlgRcp_Config.DLGRCP_Set);
            //unsubscribe the DLGRCP_VAR collection changed event
            foreach (DLGRCP_Set dlgrcp_Set in _dlgRcp_Config.DLGRCP_Set)
            {
                this.UnsubscribeCollectionChangedEvent(dlgrcp_Set.DLGRCP_VarVA);
            }
        }

        protected void SubscribeCollectionChangedEvent<T>(ObservableCollection<T> collection)
        {
            if (collection == null)
            {
                return;
            }
            collection.CollectionChanged += this.CollectionChanged;
        }

        protected void UnsubscribeCollectionChangedEvent<T>(ObservableCollection<T> collection)
        {
            if (collection == null)
            {
                return;
            }
            collection.CollectionChanged -= this.CollectionChanged;
        }
        #endregion
        #endregion
    }
}
