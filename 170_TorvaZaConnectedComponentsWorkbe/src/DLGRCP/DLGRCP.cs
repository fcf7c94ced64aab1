/*
 * Builds the folder paths for datalog and recipe files under a project directory, and defines the
 * serializable configuration that groups logged or recipe variables into sets. Every path starts
 * from FileManagementObject.ProjectDirectory, and datalog folders nest by year, month and day.
 * DLGRCP_Config holds a collection of DLGRCP_Set, and each set holds its own DLGRCP_VarVA entries.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    public static class DLGRCP_FileManagement
    {
        public const string DATALOG = "DATALOG";
        public const string RECIPE = "RECIPE";
        public const string TXT_EXTENSION = "*.txt";
        /// <summary>
        /// With IsMonthCheck true, only the DATALOG/yyyy/MM folder is tested, so a month that has
        /// any logged day passes. Otherwise the full yyyy/MM/dd folder must exist, with month and
        /// day zero-padded to two digits.
        /// </summary>
        public static bool IsDatalogDateFolderPresent(FileManagementObject fileManagement, DateTime dt, bool IsMonthCheck)
        {
            if(IsMonthCheck)
            {
                return fileManagement.IsDirectoryPresent(Path.Combine(GetDatalogProjectPath(fileManagement),dt.ToString("yyyy"), dt.ToString("MM")));
            }
            else
            {
                return fileManagement.IsDirectoryPresent(Path.Combine(GetDatalogProjectPath(fileManagement), dt.ToString("yyyy"), dt.ToString("MM"), dt.ToString("dd")));
            }
        }

        /// <summary>
        /// Returns the day folder without checking that it exists; IsDatalogDateFolderPresent tests
        /// this same path when IsMonthCheck is false.
        /// </summary>
        public static string GetDatalogDirectoryPath(FileManagementObject fileManagement, DateTime dt)
        {
            return Path.Combine(GetDatalogProjectPath(fileManagement), dt.ToString("yyyy"), dt.ToString("MM"), dt.ToString("dd"));
        }

        public static string GetDatalogProjectPath(FileManagementObject fileManagement)
        {
            return Path.Combine(fileManagement.ProjectDirectory, DATALOG);
        }

        public static string GetRecipePath(FileManagementObject fileManagement)
        {
            return Path.Combine(fileManagement.ProjectDirectory, RECIPE);
        }
    }
    

    [Serializable]
    [TypeVersion("9.0")]
    public class DLGRCP_Config
    {
        public uint MajorVersion;
        public uint MinorVersion;

        public DLGRCP_Config()
        {
        }

        public ObservableCollection<DLGRCP_Set> DLGRCP_Set = new ObservableCollection<DLGRCP_Set>();
    }

    [Serializable]
    public class DLGRCP_Set
    {
        public ushort ID;
        public string Name { get; set; }
        public string Description { get; set; }
        public ObservableCollection<DLGRCP_VarVA> DLGRCP_VarVA;
        public DLGRCP_SEPARATOR Separator { get; set; }
        public bool Valid { get; set; }
        public string FilePath { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// Starts with an empty variable list, a comma separator and empty ErrorMsg and
        /// Description; Name and FilePath stay null.
        /// </summary>
        public DLGRCP_Set()
        {
            this.DLGRCP_VarVA = new ObservableCollection<DLGRCP_VarVA>();
            this.Separator = DLGRCP_SEPARATOR.COMMA;
            ErrorMsg = string.Empty;
            Description = string.Empty;
        }
    };

    [Serializable]
    public class DLGRCP_VarVA : INotifyPropertyChanged
    {
        private string _name;

        /// <summary>
        /// PropertyChanged is raised only when the value actually changes, so assigning the same
        /// name again does not notify bound views.
        /// </summary>
        public string Name
        {
            get { return _name; } 
            set { 
                if(_name != value)
                {
                    _name = value; 
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public int Index { get; set; }
        public string ISaDataType { get; set; }

        /// <summary>
        /// By the ShouldSerialize naming pattern, VirtualAddress is left out of serialized output
        /// while the shared singleton reports CRC export mode.
        /// </summary>
        public bool ShouldSerializeVirtualAddress()
        {
            return !CCWSingletons.CCWSingleton.Instance.IsCrcExportMode;
        }

        public bool Valid { get; set; }

        public bool ShouldSerializeValue()
        {
            return !CCWSingletons.CCWSingleton.Instance.IsCrcExportMode;
        }
        
        public string ErrorMsg { get; set; }

        public ushort ArrayLength;
        public ushort VirtualAddress;
        /// <summary>
        /// The backing field is NonSerialized, so binary serialization drops the data type and it
        /// comes back as the enum default.
        /// </summary>
        [NonSerialized]
        private DLGRCP_VAR_DATATYPE _varDataType;
        public DLGRCP_VAR_DATATYPE VarDataType 
        {
            get { return _varDataType; }
            set { _varDataType = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null check, so a subscriber removed on
        /// another thread between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void NotifyPropertyChanged(String propertyName)
        {
            var temp = PropertyChanged;
            if (temp == null)
                return;
            var eventArgs = new PropertyChangedEventArgs(propertyName);
            temp(this, eventArgs);

        }
    };
}
