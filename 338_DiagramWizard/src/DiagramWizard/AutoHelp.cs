using System;
using Microsoft.Win32;
using System.Security;
using System.IO;
using System.Diagnostics;
using System.Security.Authentication;
using System.Security.Principal;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;
using AdcAuditorWizard;

namespace DiagramWizard
{
    /// <summary>
    /// Extender component that gives any Control a designer-visible UseAutoHelp property and, when
    /// it is on, opens a topic from a culture-specific compiled help file on F1.
    /// </summary>
    [
    ProvideProperty("UseAutoHelp", typeof(System.Windows.Forms.Control))]
    public class AutoHelp : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
    {
        private System.ComponentModel.IContainer components;

        public AutoHelp()
        {
            //This call is required by the Component Designer.
            InitializeComponent();
            //Add any initialization after the InitializeComponent() call
        }

        /// <summary>
        /// The container owns this component, so disposing the form's components also disposes it.
        /// </summary>
        public AutoHelp(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            //This call is required by the Component Designer.
            InitializeComponent();
            //Add any initialization after the InitializeComponent() call
        }
        #region DictionaryChanges


        /// <summary>
        /// Keyed by the control that turned help on; GetValues walks up the parent chain to the
        /// nearest key.
        /// </summary>
        Dictionary<Control, string> m_BaseHelpFileName = new Dictionary<Control, string>();
        Dictionary<Control, bool> m_UseAutoHelp = new Dictionary<Control, bool>();
        string m_RegistryKeyPath;
        [DescriptionAttribute("The path to the registry entry to find the path for the help file")]
        [CategoryAttribute("Help Settings")]

        [RefreshProperties(RefreshProperties.All)] // can require getDescriptor refresh
        public string RegistryKeyPath
        {
            [DebuggerStepThrough()]
            get
            {
                // Local-path mode hides the registry settings from the designer, which is why each
                // setter forces local mode off.
                if (UseLocalPath)
                    return string.Empty;
                return m_RegistryKeyPath;
            }
            [DebuggerStepThrough()]
            set
            {
                m_UseLocalPath = false;
                m_RegistryKeyPath = value;
                // Recomputed on every set, so the path depends on which property was assigned
                // last.
                SetupHelpFilePath();
            }
        }

        string m_RegistryKeyValue;
        [DescriptionAttribute("The registry value to find the path for the help file")]
        [CategoryAttribute("Help Settings")]
        [RefreshProperties(RefreshProperties.All)] // can require getDescriptor refresh
        public string RegistryKeyValue
        {
            [DebuggerStepThrough()]
            get
            {
                if (UseLocalPath)
                    return string.Empty;
                return m_RegistryKeyValue;
            }
            [DebuggerStepThrough()]
            set
            {
                m_UseLocalPath = false;
                m_RegistryKeyValue = value;
                SetupHelpFilePath();
            }
        }

        bool m_UseLocalPath;
        [DescriptionAttribute("Whether to use the local path instead of a registry path")]
        [DefaultValue(false)]
        [CategoryAttribute("Help Settings")]
        [RefreshProperties(RefreshProperties.All)] // can require getDescriptor refresh
        public bool UseLocalPath
        {
            [DebuggerStepThrough()]
            get { return m_UseLocalPath; }
            [DebuggerStepThrough()]
            set
            {
                m_UseLocalPath = value;
                SetupHelpFilePath();
            }
        }

        /// <summary>
        /// Every call clears the path first, so a registry lookup that yields nothing leaves the
        /// local folder (or empty) in place.
        /// </summary>
        private void SetupHelpFilePath()
        {
            m_HelpFilePath = string.Empty;

            if (DesignMode)
                return;

            if (m_UseLocalPath)
            {
                //directory of the called assembly
                FileInfo fi = new FileInfo(new StackFrame(2).GetMethod().DeclaringType.Assembly.Location);
                m_HelpFilePath = fi.DirectoryName + @"\";
            }

            // With both registry settings present, the registry path replaces the local folder
            // chosen above.
            if (string.IsNullOrEmpty(m_RegistryKeyPath) || string.IsNullOrEmpty(m_RegistryKeyValue))
                return;

            // The default of "" means a missing value leaves the path chosen above in place.
            string helpPath = Registry.GetValue(m_RegistryKeyPath, m_RegistryKeyValue, "") as string;

            if (string.IsNullOrEmpty(helpPath))
            {
                return;
            }
            m_HelpFilePath = helpPath + @"\";
        }

        /// <summary>
        /// Only true is stored; false removes the entry, so the dictionary holds exactly the
        /// controls with help on.
        /// </summary>
        public void SetUseAutoHelp(System.Windows.Forms.Control extendee, bool value)
        {
            if (value)
            {
                m_UseAutoHelp[extendee] = value;
            }
            else
            {
                m_UseAutoHelp.Remove(extendee);
            }

            SetupEvent(extendee);
        }

        private bool ShouldSerializeUseAutoHelp(System.Windows.Forms.Control extendee)
        {
            return m_UseAutoHelp.ContainsKey(extendee);
        }

        private void ResetUseAutoHelp(System.Windows.Forms.Control extendee)
        {
            m_UseAutoHelp.Remove(extendee);
            SetupEvent(extendee);
        }

        [DescriptionAttribute("Turns on help for this control")]
        [CategoryAttribute("Help Settings")]
        public bool GetUseAutoHelp(System.Windows.Forms.Control extendee)
        {
            return m_UseAutoHelp.ContainsKey(extendee);
        }


        /// <summary>
        /// Must run after the help path is set, since the path is captured into the stored file
        /// name here; a later path change does not update existing entries.
        /// </summary>
        private void SetupEvent(Control extendee)
        {
            if (DesignMode)
                return;

            if (m_UseAutoHelp.ContainsKey(extendee))
            {
                // Adding is not guarded against an existing handler, so setting true twice
                // subscribes twice and opens help twice per request.
                extendee.HelpRequested += new System.Windows.Forms.HelpEventHandler(extendee_HelpRequested);

                string baseHelpFileName = string.Empty;

                // Frame 2 is the caller of SetUseAutoHelp or ResetUseAutoHelp; its module name
                // without extension becomes the help file name, e.g. "DiagramWizard.dll" gives
                // "DiagramWizard.chm".
                FileInfo fi = new FileInfo(new StackFrame(2).GetMethod().Module.FullyQualifiedName);
                baseHelpFileName = m_HelpFilePath + fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length) + ".chm";

                m_BaseHelpFileName[extendee] = baseHelpFileName;
            }
            else
            {
                extendee.HelpRequested -= new System.Windows.Forms.HelpEventHandler(extendee_HelpRequested);
                m_BaseHelpFileName.Remove(extendee);
            }

        }
        #endregion
        string m_HelpFilePath = "";

        /// <summary>
        /// Tries three names in order, e.g. for base "Tool.chm": Tool + culture code + ".chm", then
        /// "Tool.chm", then "ToolENU.chm"; empty string when none exist.
        /// </summary>
        private string GetFile(string baseHelpFileName)
        {
            // An empty base name (no ancestor registered) gives the empty result.
            if (string.IsNullOrEmpty(baseHelpFileName))
                return "";
            FileInfo fiBase = new FileInfo(baseHelpFileName);

            string baseName = fiBase.Name.Substring(0, fiBase.Name.Length - fiBase.Extension.Length);
            //This is the lcid resulting from the process's current culture
            // This is used to try and find files that match the current culture (i.e. originCommissioningxx-XX.chm)
            // where xx is the culture string optioan from lcid table
            string lcidText = LCID.GetLanguageText(System.Globalization.CultureInfo.CurrentUICulture.LCID);

            // This is the lcid that we will use to test for if we haven't found one using the process's culture
            // This is usually the default language of a sw.  (i.e originCommissioningENU.chm)
            string toolCountryCode = "ENU";

            //check for the file name with the current cultures language code
            string Filepath = m_HelpFilePath + baseName + lcidText + fiBase.Extension;

            if (!File.Exists(Filepath))
            {
                //Unable to open chm file with current cultures language code, so look for file withouth a language code
                Filepath = m_HelpFilePath + baseName + fiBase.Extension;

                if (!File.Exists(Filepath))
                {
                    //Unable to open chm file without a language code so just use the default tool language
                    Filepath = m_HelpFilePath + baseName + toolCountryCode + fiBase.Extension;

                    if (!File.Exists(Filepath))
                    {
                        //If none of the three found a file, then give up and just return empty string
                        return "";
                    }
                }
            }
            return Filepath;
        }

        /// <summary>
        /// The topic is "ControlName_FormName.htm", or just "ControlName.htm" when the control is
        /// the form itself or has no form.
        /// </summary>
        private void GetValues(System.Windows.Forms.Control extendee, out string baseHelpFileName, out string helpString)
        {
            Control extendeeControl = extendee;

            baseHelpFileName = string.Empty;
            helpString = string.Empty;

            //walk the tree of controls, since the base file will be on the parent
            while (extendeeControl != null && !m_BaseHelpFileName.ContainsKey(extendeeControl))
            {
                extendeeControl = extendeeControl.Parent;
            }

            if (extendeeControl == null)
                return;

            //same loop as above, but we need to make sure it's not null
            if (!m_BaseHelpFileName.ContainsKey(extendeeControl))
                return;

            baseHelpFileName = m_BaseHelpFileName[extendeeControl];
            string controlFQName = extendee.Name;
            Form extendeeForm = extendee.FindForm();

            // The form suffix keeps same-named controls on different forms apart.
            if (extendeeForm != null && extendeeForm != extendee)
            {
                controlFQName += "_" + extendeeForm.Name;
            }

            // html file generated by the help builder is always htm
            helpString = controlFQName + ".htm";
        }

        /// <summary>
        /// hlpevent may be null when reached through RequestHelp, so it is never read here and the
        /// event is not marked handled.
        /// </summary>
        private void extendee_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            Control sendingControl = sender as Control;
            
            //This should never be null since if is an AutoHelp-extended control.
            if (sendingControl == null)
                return;

            string baseHelpFileName;
            string helpString;

            GetValues(sendingControl, out baseHelpFileName, out helpString);

            string Filepath = GetFile(baseHelpFileName);

            // If any one of the three methods to find the chm file did not work. Just return
            if (string.IsNullOrEmpty(Filepath))
                return;

            // A null parent means the help window is not owned by this form.
            Help.ShowHelp(null, Filepath, HelpNavigator.Topic, helpString);
        }

        public void RequestHelp(System.Windows.Forms.Control control)
        {
            extendee_HelpRequested(control, null);
        }

        /// <summary>
        /// Only the topic name is checked, which is non-empty whenever an ancestor is registered,
        /// so this says nothing about whether a .chm file exists.
        /// </summary>
        public bool IsHelpAvailable(System.Windows.Forms.Control control)
        {
            string baseHelpFileName;
            string helpString;

            // The out arguments are passed crosswise, so helpString here receives the base file
            // name.
            GetValues(control, out helpString, out baseHelpFileName);

            return (!string.IsNullOrEmpty(helpString));
        }

        public bool CanExtend(object extendee)
        {
            return (extendee is Control);
        }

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

    }
}
