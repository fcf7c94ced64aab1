/*
 * Keeps the simulator's on-disk folder layout and persists the controller configuration as
 * indented JSON. Constructing an instance computes every path into static fields, shared by all
 * instances and overwritten by each new one. The constructor then creates the root, Bu, Def and
 * GUI folders under the CCW data path. SaveConfig and LoadConfig write and read GUI\Config.json
 * through the file wrapper, and ResetConfig removes Bu and Def. File errors are logged rather than
 * thrown, except a null config passed to SaveConfig.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using Ccw.Simulator.Exceptions;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Utility.Manager;

namespace Ccw.Simulator
{
    public class ConfigurationFileManager : IConfigurationFileManager
    {
        private readonly IFileWrapper fileWrapper;
        /// <summary>
        /// One serializer, fixed to the ControllerConfiguration type, is shared by every save and
        /// load.
        /// </summary>
        private static readonly DataContractJsonSerializer JsonSerializer = new DataContractJsonSerializer(typeof(ControllerConfiguration));
        private static string pathRootFolder;
        private static string simulatorPath;
        private static string pathBuFolder;
        private static string pathDefFolder;
        public static string PathGuiFolder;
        private static string pathConfigFile;

        public static string PathIoInterfaceXmlFolder;

        private static readonly SimulatorLogger Logger = SimulatorLogger.GetLogger(typeof(ConfigurationFileManager));

        /// <summary>
        /// SetFoldersPath must run before CreateFolders, which uses the paths it sets.
        /// </summary>
        public ConfigurationFileManager()
        {
            fileWrapper = new FileWrapper();
            SetFoldersPath();
            CreateFolders();
        }

        #region implementation of IConfigurationFileManager
        public void SaveConfig(ControllerConfiguration config)
        {
            if (config != null)
            {
                try
                {
                    // The writer owns the stream (ownsStream true), so disposing it closes the
                    // file; output is indented with one space per level.
                    using (XmlDictionaryWriter writer = JsonReaderWriterFactory.CreateJsonWriter(fileWrapper.CreateStreamFile(pathConfigFile),
                                Encoding.UTF8, true, true, " "))
                    {
                        JsonSerializer.WriteObject(writer, config);
                        writer.Flush();
                    }
                }
                catch (Exception e)
                {
                    // Write failures are swallowed after logging, so callers get no sign that a
                    // save failed.
                    Logger.Error("Fail to write configuration file - " + e);
                }
            }
            else
            {
                Logger.Error("config is null");
                throw new SimulatorUiException("config is null");
            }
        }

        public ControllerConfiguration LoadConfig()
        {
            try
            {
                // A missing file and a read or parse failure both return null, so callers see null
                // as no saved configuration.
                if (!fileWrapper.GetFileExist(pathConfigFile))
                {
                    return null;
                }

                using (var fileStream = fileWrapper.OpenReadFile(pathConfigFile))
                {
                    return (ControllerConfiguration)JsonSerializer.ReadObject(fileStream);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Fail to read folder: " + e);
                return null;
            }
        }

        /// <summary>
        /// Only Bu and Def are deleted; the GUI folder and Config.json remain, and the deleted
        /// folders are not recreated here.
        /// </summary>
        public void ResetConfig()
        {
            DeleteFiles();
        }

        public string BuFolderPath
        {
            get { return pathBuFolder + "\\"; }
        }

        public string DefFolderPath
        {
            get { return pathDefFolder + "\\"; }
        }
        #endregion // implementation of IConfigurationFileManager

        #region private methods

        private void GetRootFolderPath()
        {
            var ccwData = ConsistentString.CcwDataPath;
            simulatorPath = string.Format("{0}\\Simulator\\", ccwData);
            // Root becomes <CcwDataPath>\Simulator\MicroR12\7424; simulatorPath already ends with
            // a backslash, so none is added before MicroR.
            pathRootFolder = string.Format("{0}MicroR{1}\\{2}", simulatorPath, "12", 7424);
        }

        private void SetFoldersPath()
        {
            GetRootFolderPath();
            pathBuFolder = pathRootFolder + "\\Bu";
            pathDefFolder = pathRootFolder + "\\Def";
            PathGuiFolder = pathRootFolder + "\\GUI";
            pathConfigFile = PathGuiFolder + "\\Config.json";
            // Unlike the other folder paths, this one keeps a trailing backslash.
            PathIoInterfaceXmlFolder = simulatorPath;
        }

        private void CreateFolders()
        {
            // Root is created first; if any creation throws, the folders after it are skipped and
            // the error is only logged.
            try
            {
                CreateFoler(pathRootFolder);
                CreateFoler(pathBuFolder);
                CreateFoler(pathDefFolder);
                CreateFoler(PathGuiFolder);
            }
            catch (Exception e)
            {
                Logger.Error("Fail to create folder: " + e);
            }
        }

        private void CreateFoler(string pathFolder)
        {
            if (!fileWrapper.GetDirExist(pathFolder))
            {
                fileWrapper.CreateDir(pathFolder);
            }
        }

        private void DeleteFiles()
        {
            try
            {
                // If deleting Bu throws, Def is not attempted.
                DeleteFoler(pathBuFolder);
                DeleteFoler(pathDefFolder);
            }
            catch (Exception exception)
            {
                Logger.Error(Resources.ResourceTexts.FailResetMsg + exception.Message);
            }
        }

        private void DeleteFoler(string pathFolder)
        {
            fileWrapper.DeleteFolder(pathFolder);
        }
        #endregion // private methods
    }
}
