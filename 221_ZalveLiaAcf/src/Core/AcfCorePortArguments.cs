/*
 * Carries the options and result lists for a port operation. Switches such as PreserveName or
 * Recursive steer the operation, while DependentFiles, ModifiedFiles, MissingFiles, Messages and
 * RootElements, whose setters are private, collect what it finds. A new instance starts with empty
 * lists. The second constructor instead copies a prior argument set by matching public property
 * names, then sets its own file path and a fresh root list.
 */
using System.Collections.Generic;
using System.Reflection;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.Core
{
    public class AcfCorePortArguments : IAcfCorePortArguments
    {
        private IList<string> _dependantFiles;
        private IList<string> _modifiedFiles;
        private IList<string> _messages;
        private IList<string> _missingFiles;
        private List<IAcfSymbolicElement> _rootElements;

        public static string FILTER_VARIABLE = "Variable";
        public static string FILTER_POU_BODY = "PouBody";
        public static string FILTER_ANNEX = "Annex";
        public static string FILTER_CHILD_POU = "ChildPou";
        public static string FILTER_NETWORK = "Network";
        public static string FILTER_IO_DEVICES = "IODevices";
        public static string FILTER_BINDING = "Binding";
        public static string FILTER_DEFINITION = "Definition";
        // 270's import filters on these two; their values are those of 210's copy of this class.
        public static string FILTER_TARGET = "Target";
        public static string FILTER_CLEAN_DATA_TYPES = "CleanDataTypes";

        public AcfCorePortArguments()
        {
            // Apart from ValidateVersion's initializer, only these two switches start true; the
            // other flags start false and ContentFilterCallback starts null.
            PreserveName = true;
            CreateMissingElements = true;
            _dependantFiles = new List<string>();
            _modifiedFiles = new List<string>();
            _messages = new List<string>();
            _missingFiles = new List<string>();
            _rootElements = new List<IAcfSymbolicElement>();
        }

        public AcfCorePortArguments(string filePath, IAcfCorePortArguments clone)
        {
            // Set before copying so it stays true when the clone's type has no public
            // PreserveName; otherwise the clone's value overwrites it.
            PreserveName = true;

            PropertyInfo thisProperty;
            object val;
            // Walks the public properties of the clone's runtime type; members it implements
            // explicitly are not public there and are skipped, names missing from this class are
            // ignored, and a null clone throws at GetType.
            foreach (
                PropertyInfo p in
                    clone.GetType().GetProperties()
                )
            {
                thisProperty = this.GetType().GetProperty(p.Name);
                if (thisProperty != null)
                {
                    val = p.GetValue(clone, null);
                    // Values are assigned, not duplicated, so the result lists become the very
                    // list objects of the clone, and entries added through one show up in the
                    // other.
                    thisProperty.SetValue(this, val, null);
                }
            }

            // Assigned after the loop so the filePath argument wins over the clone's FilePath.
            _filePath = filePath;
            // Root elements are never inherited: whatever the loop copied is replaced by an empty
            // list.
            _rootElements = new List<IAcfSymbolicElement>();
        }

        #region IAcfCorePortArguments Members
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        private bool _isIncludingAnnex;
        public bool IsIncludingAnnex
        {
            get { return _isIncludingAnnex; }
            set { _isIncludingAnnex = value; }
        }

        public IList<string> DependentFiles
        {
            get { return _dependantFiles; }
            private set { _dependantFiles = value; }
        }

        public IList<string> ModifiedFiles
        {
            get { return _modifiedFiles; }
            private set { _modifiedFiles = value; }
        }

        public IList<string> MissingFiles
        {
            get { return _missingFiles; }
            private set { _missingFiles = value; }
        }

        private bool _recursive;
        public bool Recursive
        {
            get { return _recursive; }
            set { _recursive = value; }
        }

        public IList<string> Messages
        {
            get { return _messages; }
            private set { _messages = value; }
        }

        private bool _preserveIdentity;
        public bool PreserveIdentity
        {
            get { return _preserveIdentity; }
            set { _preserveIdentity = value; }
        }

        private bool _preserveName;
        public bool PreserveName
        {
            get { return _preserveName; }
            set { _preserveName = value; }
        }

        private bool _createMissingElements;
        public bool CreateMissingElements
        {
            get { return _createMissingElements; }
            set { _createMissingElements = value; }
        }

        public List<IAcfSymbolicElement> RootElements
        {
            get { return _rootElements; }
            private set { _rootElements = value; }
        }

        private bool _isAppend;
        public bool IsAppend
        {
            get { return _isAppend; }
            set { _isAppend = value; }
        }

        /// <summary>
        /// Null unless set; this class only stores the callback and never invokes it.
        /// </summary>
        private AcfCorePortFilter _contentFilterCallback;
        public AcfCorePortFilter ContentFilterCallback
        {
            get { return _contentFilterCallback; }
            set { _contentFilterCallback = value; }
        }
        #endregion

        /// <summary>Set by 270's variables-only import (as in 210's copy of this class).</summary>
        public bool SuspendPasswordForVariablesOnly { get; set; }

        /// <summary>Version validation is on unless a caller turns it off (as in 210's copy).</summary>
        public bool ValidateVersion { get; set; } = true;

        /// <summary>
        /// Stored as given and independent of FilePath; the copy constructor takes it from a clone
        /// that exposes it publicly.
        /// </summary>
        private string _projectFilePath;
        public string ProjectFilePath
        {
            get { return _projectFilePath; }
            set { _projectFilePath = value; }
        }
    }
}
