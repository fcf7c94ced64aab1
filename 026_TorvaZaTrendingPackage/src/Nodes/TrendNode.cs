using System;
using System.ComponentModel;
using System.IO;
using ZalveLia.Acf.Core.Authoring;

namespace TorvaZa.TrendingPackage.Nodes
{
    /// <summary>
    /// The data a trend node is created from (the tree node factory hands it to the new node).
    /// </summary>
    public class TrendNodeProperties
    {
        public string Name { get; set; }

        public string CatalogName { get; set; }
    }

    /// <summary>
    /// A saved trend under the trend project: its name, the catalog item it came from, and the files
    /// of the trend page beside the project (configuration file, last-run and temporary data
    /// folders). Its caption carries a '*' while it has unsaved changes.
    /// </summary>
    public class TrendNode : AcfTreeNode, INotifyPropertyChanged
    {
        private static string s_projectPath;
        private string m_name;
        private string m_uniqueId = Guid.NewGuid().ToString();
        private bool m_isDirty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The folder the package is installed in.
        /// </summary>
        public static string InstalledPath
        {
            get { return System.IO.Path.GetDirectoryName(typeof(TrendNode).Assembly.Location); }
        }

        /// <summary>
        /// Sets the folder of the trend project that the nodes keep their files in.
        /// </summary>
        public static void SetProjectPath(string projectPath)
        {
            s_projectPath = projectPath;
        }

        public string Name
        {
            get { return m_name; }
            set
            {
                if (m_name == value) return;
                m_name = value;
                OnPropertyChanged(TrendNodePropertyChangeTypes.NameChanged);
            }
        }

        public string CatalogName { get; set; }

        public string ProjectPath
        {
            get { return s_projectPath ?? string.Empty; }
        }

        public bool IsLoaded { get; set; }

        public bool IsActive { get; set; }

        public bool IsDirty
        {
            get { return m_isDirty; }
            set
            {
                if (m_isDirty == value) return;
                m_isDirty = value;
                if (value)
                {
                    // A change of a trend is a change of the trend project.
                    var project = Selection?.CamProject as TrendingLib;
                    if (project != null) project.IsDirty = true;
                }
            }
        }

        public override string Caption
        {
            get { return IsDirty ? Name + "*" : Name; }
        }

        public override string UniqueId
        {
            get { return m_uniqueId; }
        }

        public void SetUniqueID(string uniqueId)
        {
            m_uniqueId = uniqueId;
        }

        public override object GetPropertyObject()
        {
            return null;
        }

        public string ConfigurationFilePath
        {
            get { return System.IO.Path.Combine(ProjectPath, Name + Constants.TrendDataFileExtension); }
        }

        public string LastRunDataDirectoryPath
        {
            get { return System.IO.Path.Combine(ProjectPath, Name + "_LastRunData"); }
        }

        public string TemporaryDataDirectoryPath
        {
            get { return System.IO.Path.Combine(ProjectPath, Name + "_TempData"); }
        }

        public string GetConfigurationFilePath()
        {
            return ConfigurationFilePath;
        }

        public string GetDataDirectoryPath()
        {
            return LastRunDataDirectoryPath;
        }

        public string GetTempDataDirectoryPath()
        {
            return TemporaryDataDirectoryPath;
        }

        /// <summary>
        /// Asks the open trend window to save the trend (it listens for this request).
        /// </summary>
        public void SaveRequested()
        {
            OnPropertyChanged(TrendNodePropertyChangeTypes.SaveRequested);
        }

        /// <summary>
        /// Saves the trend project that holds this node.
        /// </summary>
        public void SaveProject()
        {
            (Selection?.CamProject as TrendingLib)?.Save();
        }

        /// <summary>
        /// Closes the trend window of this node, dropping its unsaved changes.
        /// </summary>
        public void CloseWindow()
        {
            (NodeType as TrendNodeType)?.CloseWindow(this);
        }

        public override void SetEditLabel(string label)
        {
            base.SetEditLabel(label);
            Name = label;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
