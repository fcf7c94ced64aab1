/*
 * Loads and saves one process-wide set of device connection preferences as XML in the Micro800
 * project folder. The static constructor builds the single instance with empty preferences. Read
 * computes the file path and then either replaces DevicePreferences with the deserialized copy or
 * blanks both paths. Write serializes the current object back to that path, so Read must run
 * first, since only Read sets XmlConfigFilePath. Both methods log failures instead of throwing.
 */
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using SELDALOR.ShellInterop;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class DevicePreferenceManager
    {          
        private const string DevicePreferencesXmlFileName = "DevicePref.xml";
        private static CCWLogger logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created on first use; the declaring type of the running getter names this class
                // in the log.
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        public static DevicePreferenceManager Instance { get; private set; }
        static DevicePreferenceManager()
        {
            Instance = new DevicePreferenceManager();
        }

        private DevicePreferenceManager()
        {
            DevicePreferences = new DevicePreferences();
        }

        public DevicePreferences DevicePreferences { get; private set; }
        public string XmlConfigFilePath { get; private set; }

        public void Write()
        {
            try
            {
                // XmlConfigFilePath is null until Read has run; the StreamWriter constructor then
                // throws, and the error is only logged.
                using (StreamWriter sw = new StreamWriter(XmlConfigFilePath))
                {
                    XmlSerializer serializer = new XmlSerializer(DevicePreferences.GetType());
                    serializer.Serialize(sw, DevicePreferences);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error in writing device preferences file :" + ex.Message);
            }
        }

        public void Read()
        {
            try
            {
                // Recomputed on every Read, so a changed project path takes effect on the next
                // call.
                this.XmlConfigFilePath = Path.Combine(Micro800Utility.Micro800ProjectPath, DevicePreferencesXmlFileName);
                if (File.Exists(this.XmlConfigFilePath))
                {
                    FileStream fs = new FileStream(this.XmlConfigFilePath, FileMode.Open);
                    XmlSerializer serializer = new XmlSerializer(typeof(DevicePreferences));
                    using (XmlTextReader reader = new XmlTextReader(fs))
                    {
                        // Replaces the whole object, so references held to the earlier
                        // DevicePreferences no longer see later changes.
                        DevicePreferences = (DevicePreferences)serializer.Deserialize(reader);
                        reader.Close();
                    }
                }
                else
                {
                    // Without a file, the existing object is kept and both paths are cleared, so
                    // Micro800ConnectionPath reads empty for either edition.
                    DevicePreferences.RSLCPath = string.Empty;
                    DevicePreferences.FTLPath = string.Empty;
                }
            }
            catch(Exception ex)
            {
                // On any failure, DevicePreferences keeps the value it held before the call.
                Logger.Error("Error in reading device preferences file :" + ex.Message);
            }
        }        
    }
}
