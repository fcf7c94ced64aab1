using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using System.Timers;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.CommonLibrary.Designtime.Utility;

using System.Windows.Forms;
using System.Text.RegularExpressions;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;

using System.IO;
using System.Globalization;
using System.Diagnostics;

namespace JALROTIX.CommonLibrary.Runtime.ApplicationManager
{
    /// <summary>
    /// Metadata for one design application, plus static helpers for working folders, name checks
    /// and help.
    /// </summary>
    public class PVcApplication : INotifyPropertyChanged
    {
        IPVcGlobalDataService m_dataSvc;
        /// <summary>
        /// Static, so every instance shares one value and each new instance overwrites it with the
        /// service's number. GetApplicationTempPath reads it, so the result depends on whether any
        /// instance has been created yet.
        /// </summary>
        public static int MvRTEProcessNo;

        public PVcApplication(IPVcGlobalDataService svc)
        {
            m_dataSvc = svc;

            Id = 0;
            Name = string.Empty;
            m_NewApplicationName = string.Empty;
            Platform = null;
            Path = string.Empty;
            Version = String.Empty;
            SecuredDesign = false;
            // This call throws if svc is null, but only after the field assignments above have
            // already run.
            MvRTEProcessNo = svc.GetMvRTEProcessNumber();

        }

        public int Id
        {
            get;
            set;
        }

        //m_NewApplicationName is purely used for New Application processing

        private string m_NewApplicationName;
        public string NewApplicationName
        {
            get 
            {
                // An empty string, not null, falls back to Name, so clearing the new name makes
                // Name show through again.
                if (m_NewApplicationName == string.Empty)
                    return Name;
                else
                    return m_NewApplicationName;
            }
            set
            {
                m_NewApplicationName = value;
                OnPropertyChanged("NewApplicationName");
            }
        }

        public string Name
        {
            get;
            set;
        }


        public Platform Platform
        {            
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }


        private string m_Version;
        public string Version
        {
            get {return m_Version;}
            set 
            {
                m_Version = value;
                OnPropertyChanged("Version");
            }
        }

        private bool m_bValid;
        public bool Validity
        {
            get {return m_bValid;}
            set 
            {
                m_bValid = value;

                OnPropertyChanged("Validity");
            }
        }



        public int MonitorWidth
        {
            get; 		
            set;
        }



        public int MonitorHeight
        {
            get; 
            set;
        }

        /* ---------------------------- Launch start up properties ---------------------- */
        
        public int StartupScreen
        {
            get; 
            set;
        }

        public PlatformOrientation Orientation = PlatformOrientation.Landscape;

        /* ------------------------------ Application property end here ---------------------- */


        public long LastModified 
        {
            get;
            set;
        }


        /// <summary>
        /// Raises the PropertyChanged event for the given property.
        /// </summary>
        /// <param name="info"></param>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public bool SecuredDesign { get; set; }

        #region AppDir Function

        /// <summary>
        /// Remove the process id, so that it is easier for other applications to reference this 
        /// directory - it should ALWAYs be a constant.  Any period you reference this utility
        /// must be the same
        /// </summary>
        /// <returns>It will always return defult directory that Volatile Design file resides in</returns>
        public static string GetApplicationTempPath()
        {
            // The base path contains \CHMI_01\ as a marker, which AppendPathID then replaces with
            // the process folder.
            string s1 = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)
                           + "\\CHMI_01\\Applications\\";

            s1 = AppendPathID(MvRTEProcessNo, s1);

            return s1;
        }

        //return default path + APP name
        public string GetCurrentApplicationTempPath()
        {
            // Name is appended directly, because the temp path already ends with a backslash.
            return GetApplicationTempPath() + Name;
        }

        public static string GetCommonResourcePath()
        {

            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments)
                        + "\\CHMI\\";
        }

        public static string GetUDOPath()
        { 
            return GetCommonResourcePath() + "UserObjs\\";
        }
        // Checks of the App Name is valid
        // Returns true or false
        public static bool IsValidAppName(string appName)
        {
            bool rc = false;
            // A null name is not caught here. It reaches IsMatch, which throws
            // ArgumentNullException.
            if (appName == string.Empty) 
                return rc;

            // Allows only letters, digits, spaces, underscores and hyphens. Because of *, a name
            // made only of spaces still passes, so only the empty string is rejected.
            String pattern = "^[ a-zA-Z0-9_-]*$";
            Regex r = new Regex(pattern);
            if (r.IsMatch(appName))    // success
                rc = true; 
           

            return rc;
            
        }


        #endregion

        #region Help
        public static void InvokeHelp()
        {
            string installPath = JALROTIX.CommonLibrary.Designtime.SystemInfo.GetInstallFolder();

            if (installPath != string.Empty)
            {

                CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

                // Help is looked up in a folder named by the two-letter UI language, for example
                // "de" gives \WebHelp\de\.
                installPath = installPath + @"\WebHelp\" + cultureInfo.TwoLetterISOLanguageName + @"\";
                string path = installPath + @"PanelView_Explorer.htm";
                try
                {
                    Process.Start(path);
                }
                catch (System.ComponentModel.Win32Exception Wx)
                {
                    // Only a Win32Exception with HRESULT E_FAIL shows a message. Any other
                    // Win32Exception is swallowed silently.
                    if (Wx.ErrorCode == -2147467259)
                        MessageBox.Show(Wx.Message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion
        /// <summary>
        /// AppendPathID, Might repeat twice;
        /// 
        /// When user resets the un-upgraded applications, the volatile path will be
        /// \Applications\CHMI_01, whereas after it is converted to 3.0, it has to be %SystemRoot\..
        /// It has to change to 01 for 3.0;
        /// 
        /// After the design is re-selected and in update the CHMI_01 will be appended to the %SystemRoot..
        /// making this way
        /// %SystemRoot%\Applications\CHMI_01\Applications\CHMI_01
        /// This will append \CHMI_01 only once
        /// 
        /// </summary>
        /// <param name="processCount"></param>
        /// <param name="defaultPath"></param>
        /// <returns></returns>
        private static string AppendPathID(int processCount, string defaultPath)
        {
            string chmiProcess = string.Empty;

            string defaultVolatilePath = string.Empty;

            // Pads the process number to two digits: 3 becomes CHMI_03 and 12 becomes CHMI_12.
            // Negative numbers take this branch too, for example -1 gives CHMI_0-1.
            if (processCount < 10)
            {
                chmiProcess = string.Format("\\CHMI_0{0}\\", processCount);
            }
            else
            {
                chmiProcess = string.Format("\\CHMI_{0}\\", processCount);
            }

            // Replaces every \CHMI_01\ marker in the path, not only the first.
            defaultVolatilePath = defaultPath.Replace(@"\CHMI_01\", chmiProcess);

            return defaultVolatilePath;

        }
    }
}
