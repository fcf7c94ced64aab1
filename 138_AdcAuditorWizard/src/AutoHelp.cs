using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using RADrvWizardControls;

namespace AdcAuditorWizard
{
    /// <summary>
    /// Designer extender that adds a UseAutoHelp property to every control and, on F1, opens a
    /// topic named after the control in a language-specific .chm file.
    /// </summary>
    [ProvideProperty("UseAutoHelp", typeof(Control))]
    public class AutoHelp : Component, IExtenderProvider
    {
        #region Member Variables
        //this maintains a dictionary of the controls for which this extender
        //provides its own help functionality.  The bool value is only used
        //as a flag that this value has been added. It should be true
        Dictionary<Control, bool> m_UseAutoHelp = new Dictionary<Control, bool>();
        //this maintains a dictionary of the controls for which this extender
        //provides its own help functionality.  The path to the help file for
        //this control is provided in the string
        Dictionary<Control, string> m_BaseHelpFileName = new Dictionary<Control, string>();
        string m_RegistryKeyPath;
        string m_RegistryKeyValue;
        /// <summary>
        /// Either empty or a directory prefix ending with a backslash.
        /// </summary>
        string m_HelpFilePath = "";
        bool m_UseLocalPath;
        private IContainer components;
        #endregion //Member Variables
        #region Constructors

        /// <summary>
        /// Constructor for standard help
        /// </summary>
        public AutoHelp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// constructor for Visual Studio.  Puts this object in the container used by VS so it
        /// will be saved with the form
        /// </summary>
        /// <param name="container"></param>
        public AutoHelp(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #endregion //Constructors
        #region Properties

        /// <summary>
        /// Set to override default help file
        /// </summary>
        [Description("Set to override default help file")]
        [Category("Help Settings")]
        public string OverrideHelpFileName { get; set; }

        /// <summary>
        /// The base registry key path for the help files
        /// </summary>
        [Description("The path to the registry entry to find the path for the help file")]
        [Category("Help Settings")]
        [RefreshProperties(RefreshProperties.All)]
        public string RegistryKeyPath
        {
            [DebuggerStepThrough]
            get 
            {
                if (m_UseLocalPath)
                    return string.Empty;
                return m_RegistryKeyPath; 
            }
            [DebuggerStepThrough]
            set 
            {
                // Choosing a registry key turns off the local-path mode.
                m_UseLocalPath = false;
                m_RegistryKeyPath = value;
                SetupHelpFilePath();
            }
        }

        /// <summary>
        /// The base registry value for the help files
        /// </summary>
        [Description("The registry value to find the path for the help file")]
        [Category("Help Settings")]
        [RefreshProperties(RefreshProperties.All)]
        public string RegistryKeyValue
        {
            [DebuggerStepThrough]
            get 
            {
                if (m_UseLocalPath)
                    return string.Empty;
                return m_RegistryKeyValue; 
            }
            [DebuggerStepThrough]
            set 
            {
                m_UseLocalPath = false;
                m_RegistryKeyValue = value;
                try
                {
                    SetupHelpFilePath();
                }
                catch (ArgumentException) { UseLocalPath = true; }
            }
        }
        /// <summary>
        /// This is for use with files that are local to the application being used.
        /// </summary>
        [Description("Whether to use the local path instead of a registry path")]
        [DefaultValue(false)]
        [Category("Help Settings")]
        [RefreshProperties(RefreshProperties.All)]
        public bool UseLocalPath
        {
            [DebuggerStepThrough]
            get { return m_UseLocalPath; }
            [DebuggerStepThrough]
            set
            {
                m_UseLocalPath = value;
                SetupHelpFilePath();
            }
        }

        #endregion //Properties

        #region Public Functions
        /// <summary>
        /// Turns on the autohelp for a control
        /// </summary>
        /// <param name="extendee">The control to turn on autohelp for</param>
        /// <param name="value">Whether help is on for this control</param>
        public void SetUseAutoHelp(Control extendee, bool value)
        {
            // Only true entries are stored, so the presence of a key is the flag.
            if (value)
                m_UseAutoHelp[extendee] = value;
            else
                m_UseAutoHelp.Remove(extendee);
            SetupEvent(extendee);
        }

        /// <summary>
        /// DO NOT USE
        /// </summary>
        /// <param name="extendee"></param>
        /// <returns></returns>
        private bool ShouldSerializeUseAutoHelp(Control extendee)
        {
            return m_UseAutoHelp.ContainsKey(extendee);
        }

        /// <summary>
        /// Called by designer to clear value.
        /// </summary>
        /// <param name="extendee"></param>
        private void ResetUseAutoHelp(Control extendee)
        {
            m_UseAutoHelp.Remove(extendee);
            SetupEvent(extendee);
        }

        /// <summary>
        /// Called by the designer to get the value of the autohelp for the control
        /// </summary>
        /// <param name="extendee">The control to check</param>
        /// <returns>Whether autohelp is on for the control</returns>
        [Description("Turns on help for this control")]
        [Category("Help Settings")]
        public bool GetUseAutoHelp(Control extendee)
        {
            return m_UseAutoHelp.ContainsKey(extendee);
        }
        #endregion //Property Get/Sets

        #region Internal Functions
        /// <summary>
        /// Sets up the event handler for the control
        /// </summary>
        /// <param name="extendee">The control set up the event for.</param>
        private void SetupEvent(Control extendee)
        {
            if (DesignMode)
                return;
            if (m_UseAutoHelp.ContainsKey(extendee))
            {
                // Each call with the flag set adds another handler, so a repeated true would open
                // help more than once per F1.
                extendee.HelpRequested += extendee_HelpRequested;

                //get the base file name for this control
                string baseFilename = string.Empty;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(
                    new System.Diagnostics.StackFrame(2).GetMethod().Module.FullyQualifiedName);
                // m_HelpFilePath is read now, so the help path must be set before the controls are
                // registered.
                baseFilename = m_HelpFilePath + fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length) + ".chm";
                m_BaseHelpFileName[extendee] = baseFilename;
            }
            else
            {
                extendee.HelpRequested -= extendee_HelpRequested;
                m_BaseHelpFileName.Remove(extendee);
            }

        }

        /// <summary>
        /// Throws ArgumentException when both registry fields are set but the value is empty or
        /// missing, unless the local path is in use. Only the RegistryKeyValue setter catches it.
        /// </summary>
        private void SetupHelpFilePath()
        {
            m_HelpFilePath = "";
            if (DesignMode)
                return;
            if (m_UseLocalPath)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(
                    new System.Diagnostics.StackFrame(2).GetMethod().DeclaringType.Assembly.Location);
                m_HelpFilePath = fileInfo.DirectoryName + "\\";
            }
            // Until both registry fields are set, the local path (or empty) stays in effect.
            if(string.IsNullOrEmpty(m_RegistryKeyPath) || string.IsNullOrEmpty(m_RegistryKeyValue))
                return;
            string installHelpFile = Registry.GetValue(this.m_RegistryKeyPath, this.m_RegistryKeyValue, "") as string;
            if (string.IsNullOrEmpty(installHelpFile))
            {
                if (m_UseLocalPath)
                    return;
                throw new System.ArgumentException();
            }
            // A registry value is used in preference to the local path when both are available.
            m_HelpFilePath = installHelpFile + "\\";
        }

        /// <summary>
        /// returns the language dependent or default file that matches the
        /// base file name provided.  If the culture is English, this returns
        /// the US version when a language dependent version is not available.
        /// </summary>
        /// <param name="baseHelpFileName">The base file name to use</param>
        /// <returns>The language dependent or default file or string.empty 
        /// if the file is not found</returns>
        private string GetFile(string baseHelpFileName)
        {
            
            // An empty base name (no ancestor registered and no override) gives the empty result.
            if (string.IsNullOrEmpty(baseHelpFileName))
                return "";
            // Lookup order: name plus language code, then the plain name, then name plus ENU.
            // Example: Foo.chm under French tries FooFRA.chm, then Foo.chm, then FooENU.chm.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(baseHelpFileName);
            string fileNameBase = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
            // An unlisted culture gives an empty code, so the first try is the plain name.
            string lang = LCID.GetLanguageText(System.Globalization.CultureInfo.CurrentUICulture.LCID);
            string usLang = "ENU";
            // The directory portion of baseHelpFileName is dropped and m_HelpFilePath is used
            // instead.
            string actualFileToUse = m_HelpFilePath + fileNameBase + lang + fileInfo.Extension;
            if (!System.IO.File.Exists(actualFileToUse))
            {
                actualFileToUse = m_HelpFilePath + fileNameBase + fileInfo.Extension;
                if (!System.IO.File.Exists(actualFileToUse))
                {
                    actualFileToUse = m_HelpFilePath + fileNameBase + usLang + fileInfo.Extension;
                    if (!System.IO.File.Exists(actualFileToUse))
                    {
                        return "";
                    }
                }
            }
            return actualFileToUse;
        }

        /// <summary>
        /// Gets the strings to pass to the help file.
        /// </summary>
        /// <param name="extendee"></param>
        /// <param name="baseHelpFileName"></param>
        /// <param name="helpString"></param>
        private void GetValues(Control extendee, out string baseHelpFileName, out string helpString)
        {
		    if(string.IsNullOrEmpty(OverrideHelpFileName))
		    {
			    Control c = extendee;
			    baseHelpFileName = string.Empty;
			    helpString = string.Empty;
			    //move up the chain of parents while the base help filename has not been captured
			    for(; c != null && !m_BaseHelpFileName.ContainsKey(c); c = c.Parent){}
			    if(c == null)
			    {
				    return;
			    }
			    if(!m_BaseHelpFileName.ContainsKey(c))
			    {
				    return;
			    }
			    baseHelpFileName = m_BaseHelpFileName[c];
		    }
		    else
		    {
			    // An override applies to every control, registered or not.
			    baseHelpFileName = m_HelpFilePath + OverrideHelpFileName + ".chm";
		    }
		
            //pull in the name of the control, and the form it is on.  The window name
            //is provided just in case the window is shown on a different form
            //as the {}Control may be used on a different project
            string controlName = extendee.Name;
            Form parentForm = extendee.FindForm();
            // The topic name includes the form name to separate same-named controls on different
            // forms. Example: btnOk on MainForm gives btnOk_MainForm.htm.
            if(null != parentForm && parentForm != extendee)
            {
                controlName += "_" + parentForm.Name;
            }
            //add the .htm extension as that is what we need for the topic
            helpString = controlName + ".htm";
        }

        /// <summary>
        /// Handles the help for a given control
        /// </summary>
        /// <param name="sender">The control to get help for</param>
        /// <param name="hlpevent">Not Used</param>
        void extendee_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Control control = sender as Control;
            if (null == control)
                return;

            //get the strings required to fire the event
            string fileName, helpString;
            GetValues(control, out fileName, out helpString);
            //fire the help event
            string actualFileToUse = GetFile(fileName);
            if (string.IsNullOrEmpty(actualFileToUse))
                return;
            // A null parent lets the help viewer open without an owner window.
            Help.ShowHelp(null, actualFileToUse, HelpNavigator.Topic, helpString);
        }

        /// <summary>
        /// Requests help for a specific control outside the help request event. For example, creating a "How to" link
        /// </summary>
        /// <param name="control">The control to request help for</param>
        public void RequestHelp(Control control)
        {
            // Passes null event arguments; the handler never reads them.
            extendee_HelpRequested(control, null);
        }

        /// <summary>
        /// Determines if help exists for a given control
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsHelpAvailable(Control control)
        {
            string file, topicName;
            GetValues(control, out file, out topicName);
            // Only checks that a file name could be formed, not that the .chm or the topic exists.
            return !string.IsNullOrEmpty(file);
        }
        #endregion //Internal Functions

        #region IExtenderProvider Members

        public bool CanExtend(object extendee)
        {
            return (extendee is Control);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
