/*
 * Runs one firewall configuration pass from the command line. It parses the switches, collects
 * control files from a single file, a list file or a directory, and validates and localizes each
 * one. It then merges them into a master document and compares that with the current firewall
 * settings to build a changes document. All step results live in fields of one shared instance,
 * and each step runs only when the flags of earlier steps allow it. ControlSteps is exposed
 * through EntryPoint as a ThreadStart. ApplyChangesToFW later applies the stored changes document
 * and the target firewall state.
 */
namespace SolviTo.WFCU
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    public class Director
    {
        /// <summary>
        /// Authorized applications removed because their executable was missing, keyed by file name
        /// with the full path as value; filled by VerifyFWProcesses and emptied between stealth
        /// profile passes.
        /// </summary>
        private SortedList m_AuthorizedAppsRemovedList = new SortedList();
        private static Director m_Director;
        private bool m_bChangesExist;
        private bool m_bCompareControlFileToCurrentFWSettings;
        private bool m_bControlStepsSuccess;
        private bool m_bDCOMConfig;
        private bool m_bFormMasterControlFile;
        private bool m_bIISOpen;
        private bool m_bOSAndSecurityOK;
        private bool m_bOSSupported;
        private bool m_bQuestionableInput;
        private bool m_bSwitch_B;
        private bool m_bSwitch_F;
        private bool m_bSwitch_G;
        private bool m_bSwitch_I;
        private bool m_bSwitch_M;
        private bool m_bSwitch_QuestionMark;
        private bool m_bSwitch_S;
        private bool m_bSwitch_V;
        private bool m_bSwitchCommandLine;
        private bool m_bSwitchControl;
        private bool m_bValidateAndLocalize;
        private ArrayList m_ControlFileList = new ArrayList();
        /// <summary>
        /// Target state used by SetStateOfFirewall when neither the F nor the S switch is set;
        /// callers can change it through FirewallState.
        /// </summary>
        private FWState m_FirewallState = FWState.OnWithExceptions;
        private XmlDocument m_ChangesFile = new XmlDocument();
        /// <summary>
        /// Set from the F switch value: "1" gives Off and "2" gives OnWithExceptions. Any other
        /// value still marks F as given but leaves this default of OnWithExceptions.
        /// </summary>
        private FWState m_ForceFirewallState = FWState.OnWithExceptions;
        /// <summary>
        /// Stays -1 until a step counts its work items: the number of control files gathered, or
        /// the authorized application count minus 2 in verify mode.
        /// </summary>
        private int m_nMiddleSteps = -1;
        private string m_sBaseFilePath;
        private XmlDocument m_MasterFile = new XmlDocument();
        private ThreadStart m_ThreadStart;
        private ArrayList m_ValidatedLocalizedList = new ArrayList();
        private WFCUApp m_WFCUApp;

        /// <summary>
        /// Binds ControlSteps as the thread entry exposed by EntryPoint, so no work runs until that
        /// delegate is started.
        /// </summary>
        public Director()
        {
            this.m_WFCUApp = WFCUApp.GlobalInstance;
            this.m_ThreadStart = new ThreadStart(this.ControlSteps);
        }

        /// <summary>
        /// Applies the changes document kept by CompareControlFileToCurrentFWSettings, and only
        /// then adjusts the on/off state, because SetStateOfFirewall is skipped when applying
        /// fails.
        /// </summary>
        public void ApplyChangesToFW()
        {
            bool flag = true;
            bool bAppliedChangesSuccessfully = new ApplyChangesToFirewall(this.m_ChangesFile).ApplyChanges();
            if (bAppliedChangesSuccessfully)
            {
                flag = this.SetStateOfFirewall();
            }
            // Any failure shows a dialog that links the log file, except in stealth mode, where
            // the failure leaves no message here.
            if (!(bAppliedChangesSuccessfully && flag) && !this.bSwitch_S)
            {
                string logPathAndName = WFCUHelpers.GetLogPathAndName();
                object[] args = new object[] { logPathAndName };
                string stringFromResourceID = WFCUHelpers.GetStringFromResourceID("ERR_WFFAIL", "ErrorStrings", args);
                Utility.FinalMsgForm form = new Utility.FinalMsgForm();
                form.SetMessageText(stringFromResourceID);
                form.SetFileLink(logPathAndName);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true only when the OS is supported and the firewall can be written.
        /// m_bOSSupported is kept apart so ControlStepsProfile can tell an OS failure from a
        /// security failure.
        /// </summary>
        private bool CheckOSAndSecurity()
        {
            bool osSupported = true;
            bool firewallWritable = true;
            this.m_bOSSupported = true;
            Utility.WindowsVersionVerifier verifier = new Utility.WindowsVersionVerifier();
            // Passes on XP SP2 or later, provided that a Server 2003 or later system also has SP1
            // or later; otherwise the OS error is shown and the firewall check is skipped.
            if (!(verifier.IsWindowsXPSP2OrGreater() && (!verifier.IsWindowsServer2003OrGreater() || verifier.IsWindowsServer2003SP1OrGreater())))
            {
                Object[] args=new Object[]{};
                EventMgr.GlobalInstance.ShowMsgBox(ErrorEnum.ERR_OS.ToString(), WFCUEventType.ERROR,false,args);
                osSupported = false;
                this.m_bOSSupported = false;
            }
            if (osSupported)
            {
                // An exception while reading FirewallWritable is reported as a missing firewall
                // interface rather than as a security error; both cases return false.
                try
                {
                    if (!FWWrapper.GlobalInstance.FirewallWritable)
                    {
                        Object[] args = new Object[] { };
                        EventMgr.GlobalInstance.ShowMsgBox(ErrorEnum.ERR_SECURITY.ToString(), WFCUEventType.ERROR,false, args);
                        firewallWritable = false;
                    }
                }
                catch
                {
                    Object[] args = new Object[] { };
                    EventMgr.GlobalInstance.ShowMsgBox("ERR_NO_FIREWALL_INTERFACE", WFCUEventType.ERROR, false, args);
                    firewallWritable = false;
                }
            }
            return (osSupported && firewallWritable);
        }

        /// <summary>
        /// Parses the command line once, then runs the per-profile pipeline. Only the last pass
        /// receives bExit true, so DoneProcessing finishes the application after every requested
        /// profile has been handled.
        /// </summary>
        private void ControlSteps()
        {
            this.m_bSwitchCommandLine = this.SwitchesAndCommandLine();
            // Stealth has to be known before the branch below, because SwitchControl sets
            // m_bSwitch_S only later, inside ControlStepsProfile.
            this.SetStealthModeFlag();
            if (this.bSwitch_S)
            {
                // In stealth mode the current profile is configured first only while the public
                // profile is active; the domain and standard profiles follow in every case.
                if (FWWrapper.GlobalInstance.PublicProfileIsActive)
                {
                    this.ControlStepsProfile(NetFwPublicTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT, false);
                }
                this.ControlStepsProfile(NetFwPublicTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN, false);
                this.ControlStepsProfile(NetFwPublicTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD, true);
            }
            else
            {
                this.ControlStepsProfile(NetFwPublicTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT, true);
            }
        }

        /// <summary>
        /// Runs the pipeline for one profile. Each step stores its result in a field that gates the
        /// next step, so a false result skips everything after it. Flags are not reset between
        /// passes, so a second stealth pass starts with the values left by the first.
        /// </summary>
        private void ControlStepsProfile(NetFwPublicTypeLib.NET_FW_PROFILE_TYPE_ type, bool bExit)
        {
            // Stores the requested profile on the shared wrapper before the firewall checks of
            // this pass run.
            FWWrapper.GlobalInstance.profileTypeRequested = type;
            string loggingText = WFCUHelpers.GetStringFromResourceID("CONFIGPROFILE", "GeneralStrings", new object[] { type.ToString() });
            EventMgr.GlobalInstance.LogAudit(loggingText);
            this.m_bOSAndSecurityOK = this.CheckOSAndSecurity();
            if (this.m_bSwitchCommandLine)
            {
                // SwitchControl appends to these lists, so without clearing them a second stealth
                // pass would hold each control file and document twice.
                this.m_ControlFileList.Clear();
                this.m_ValidatedLocalizedList.Clear();
                this.m_bSwitchControl = this.SwitchControl();
            }
            // Help and verify modes stop after switch handling; no control file is validated.
            if (this.m_bSwitchControl && (!this.m_bSwitch_QuestionMark && !this.m_bSwitch_V))
            {
                this.m_bValidateAndLocalize = this.ValidateAndLocalize();
            }
            if (this.m_bValidateAndLocalize && !this.m_bSwitch_V)
            {
                // A master file is built only when a file source switch (I, G or M) selected
                // control files.
                if ((this.m_bSwitch_I || this.m_bSwitch_G) || this.m_bSwitch_M)
                {
                    if (!this.m_bSwitch_QuestionMark)
                    {
                        this.m_bFormMasterControlFile = this.FormMasterControlFile();
                    }
                }
            }
            // The comparison reads the live firewall, so it also requires that the OS and security
            // check passed.
            if ((this.m_bFormMasterControlFile && !this.m_bSwitch_V) && (!this.m_bSwitch_QuestionMark && this.m_bOSAndSecurityOK))
            {
                this.m_bCompareControlFileToCurrentFWSettings = this.CompareControlFileToCurrentFWSettings();
            }
            // A supported OS with a failed security check skips the success calculation, leaving
            // m_bControlStepsSuccess at its earlier value, and applies DCOM limits if the master
            // file requested them.
            if (this.m_bOSSupported && !this.m_bOSAndSecurityOK)
            {
                if (this.m_bDCOMConfig)
                {
                    this.UpdateDCOMAnonPermissions();
                }
            }
            else if ((this.m_bSwitch_QuestionMark || this.m_bSwitch_V))
                this.m_bControlStepsSuccess = this.m_bSwitchCommandLine && this.m_bSwitchControl;
            else
                this.m_bControlStepsSuccess = (((((this.m_bSwitchCommandLine && this.m_bOSAndSecurityOK) && this.m_bSwitchControl) && this.m_bValidateAndLocalize) && this.m_bFormMasterControlFile) && this.m_bCompareControlFileToCurrentFWSettings);
            // Reports completion for this pass; bExit is true only on the final profile pass.
            WFCUApp.GlobalInstance.DoneProcessing(bExit);
            // Emptied between passes so each profile reports only its own removals; after the
            // final pass the list stays filled for readers of AuthorizedAppsRemovedList.
            if (!bExit)
            {
                this.m_AuthorizedAppsRemovedList.Clear();
            }
            Trace.WriteLine("Director.ControlSteps() function is done is done");
        }

        /// <summary>
        /// Builds the changes document from the master file and copies its change and
        /// questionable-input flags. A null document counts as failure even if FormFile returned
        /// true.
        /// </summary>
        private bool CompareControlFileToCurrentFWSettings()
        {
            bool flag = true;
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_CHANGESFILE", new object[0]);
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_CHANGESFILE", new object[0]);
            FormChangesFile file = new FormChangesFile(this.m_MasterFile);
            flag = file.FormFile();
            this.m_bChangesExist = file.bChangesExist;
            this.m_bQuestionableInput = file.bQuestionableInput;
            this.m_ChangesFile = file.ChangesFile;
            if (this.m_ChangesFile == null)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Uses the G switch value as a directory and gathers its *.wfcu files through
        /// DirectoryInfo.GetFiles, which searches only that directory and not its subdirectories.
        /// An empty result records ERR_NOFILES and returns false.
        /// </summary>
        private bool DirectoryOfControlFiles()
        {
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_DIROFCFILES", new object[0]);
            bool flag = true;
            int index = OptionsMgr.GlobalInstance.IndexOfKey("G");
            string str = OptionsMgr.GlobalInstance.GetByIndex(index).ToString();
            DirectoryInfo info = new DirectoryInfo(str);
            foreach (FileInfo info2 in info.GetFiles("*.wfcu"))
            {
                this.m_ControlFileList.Add(info2);
            }
            this.m_nMiddleSteps = this.m_ControlFileList.Count;
            if (this.m_ControlFileList.Count == 0)
            {
                Object[] args = new Object[] { str };
                EventMgr.GlobalInstance.RecordEvent("ERR_NOFILES", WFCUEventType.ERROR, args);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Failures are not rethrown: the user sees ERR_DCOM with the log path, and the exception
        /// is recorded for the log.
        /// </summary>
        public void UpdateDCOMAnonPermissions() {
          try {
            WFCUHelpers.ApplyDCOMLimits();
            EventMgr.GlobalInstance.LogAudit("WFCU_DCOMCHANGE");
          }
          catch ( Exception ex ) {
            String bodyHref = WFCUHelpers.GetLogPathAndName();
            EventMgr.GlobalInstance.ShowMsgBox("ERR_DCOM", WFCUEventType.ERROR, false, new Object[] { bodyHref });
            EventMgr.GlobalInstance.RecordEvent("ERR_DCOM_EXCEPTION", WFCUEventType.ERROR, new Object[] { ex });
          }
        }

        /// <summary>
        /// Merges the validated documents into one master document and copies its DCOM and IIS
        /// flags. A null master document turns the result to false.
        /// </summary>
        private bool FormMasterControlFile()
        {
            bool flag = true;
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_MASTERFILE", new object[0]);
            FormMasterControlFile file = new FormMasterControlFile(this.m_ValidatedLocalizedList);
            flag = file.FormFile();
            this.m_MasterFile = file.MasterFile;
            this.m_bDCOMConfig = file.bDCOMConfig;
            this.m_bIISOpen = file.bIISOpen;
            if (this.m_MasterFile == null)
            {
                flag = false;
            }
            return flag;
        }

        private bool IndividualControlFile()
        {
            bool flag = true;
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_INDIVCFILE", new object[0]);
            int index = OptionsMgr.GlobalInstance.IndexOfKey("I");
            FileInfo info = new FileInfo(OptionsMgr.GlobalInstance.GetByIndex(index).ToString());
            this.m_ControlFileList.Add(info);
            this.m_nMiddleSteps = this.m_ControlFileList.Count;
            return flag;
        }

        /// <summary>
        /// Reads the M switch value as a text file with one control file path per line. For
        /// example, three lines with one missing path give two files, one WARN_MULTIPLEFILE
        /// warning, and m_nMiddleSteps equal to 2. False is returned only when no listed file
        /// exists.
        /// </summary>
        private bool MultipleFileControlFile()
        {
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_MULTICFILES", new object[0]);
            bool flag = true;
            int index = OptionsMgr.GlobalInstance.IndexOfKey("M");
            string str = OptionsMgr.GlobalInstance.GetByIndex(index).ToString();
            FileInfo info = new FileInfo(str);
            StreamReader reader = info.OpenText();
            string path = null;
            for (path = reader.ReadLine(); path != null; path = reader.ReadLine())
            {
                if (File.Exists(path))
                {
                    FileInfo info2 = new FileInfo(path);
                    this.m_ControlFileList.Add(info2);
                    continue;
                }
                Object[] args = new Object[] { str, path };
                EventMgr.GlobalInstance.RecordEvent("WARN_MULTIPLEFILE", WFCUEventType.WARNING, args);
            }
            this.m_nMiddleSteps = this.m_ControlFileList.Count;
            if (this.m_ControlFileList.Count == 0)
            {
                Object[] args = new Object[] { str };
                EventMgr.GlobalInstance.RecordEvent("ERR_MULTIPLEFILE", WFCUEventType.ERROR, args);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Only ever sets the flag; nothing here clears it.
        /// </summary>
        private void SetStealthModeFlag()
        {
            if (OptionsMgr.GlobalInstance.ContainsKey("S"))
            {
                this.m_bSwitch_S = true;
            }
        }

        /// <summary>
        /// Picks the target state: the forced state for F, the current state for S (so stealth
        /// alone never changes it), otherwise m_FirewallState. A change is written and then read
        /// back, and a read-back mismatch returns false; an unchanged state returns true without
        /// writing.
        /// </summary>
        public bool SetStateOfFirewall()
        {
            bool flag = true;
            FWState none;
            if (this.m_bSwitch_F)
            {
                none = this.m_ForceFirewallState;
            }
            else if (this.m_bSwitch_S)
            {
                none = FWWrapper.GlobalInstance.FirewallState;
            }
            else
            {
                none = this.m_FirewallState;
            }
            if (none != FWWrapper.GlobalInstance.FirewallState)
            {
                FWWrapper.GlobalInstance.FirewallState = none;
                FWState firewallState = FWWrapper.GlobalInstance.FirewallState;
                if (none != firewallState)
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Help mode is chosen by ? or by an empty switch set. I, M and G are tried in that order,
        /// so only the first present source is used. When V is also given, the result of
        /// VerifyFWProcesses replaces the result of the file step.
        /// </summary>
        private bool SwitchControl()
        {
            bool flag = true;
            if (OptionsMgr.GlobalInstance.ContainsKey("?") || (OptionsMgr.GlobalInstance.Count == 0))
            {
                this.m_bSwitch_QuestionMark = true;
                Object[] args = new Object[] { };
                EventMgr.GlobalInstance.RecordEvent("ERR_HELP", WFCUEventType.ERROR, args);
            }
            if (!(this.m_bSwitch_S || this.m_bSwitch_QuestionMark))
            {
                // m_bSwitch_S was already set by SetStealthModeFlag, so the dialog stays hidden in
                // stealth mode.
                WFCUApp.GlobalInstance.ShowDialog();
            }
            if (OptionsMgr.GlobalInstance.ContainsKey("B"))
            {
                this.m_bSwitch_B = true;
                int index = OptionsMgr.GlobalInstance.IndexOfKey("B");
                this.m_sBaseFilePath = OptionsMgr.GlobalInstance.GetByIndex(index).ToString();
            }
            if (OptionsMgr.GlobalInstance.ContainsKey("F"))
            {
                this.m_bSwitch_F = true;
                int index = OptionsMgr.GlobalInstance.IndexOfKey("F");
                string str = OptionsMgr.GlobalInstance.GetByIndex(index).ToString();
                // Values other than "1" and "2" are ignored, and the default forced state of
                // OnWithExceptions applies.
                if (str == "1")
                {
                    this.m_ForceFirewallState = FWState.Off;
                }
                else if (str == "2")
                {
                    this.m_ForceFirewallState = FWState.OnWithExceptions;
                }
            }
            if (OptionsMgr.GlobalInstance.ContainsKey("I"))
            {
                this.m_bSwitch_I = true;
                flag = this.IndividualControlFile();
            }
            else if (OptionsMgr.GlobalInstance.ContainsKey("M"))
            {
                this.m_bSwitch_M = true;
                flag = this.MultipleFileControlFile();
            }
            else if (OptionsMgr.GlobalInstance.ContainsKey("G"))
            {
                this.m_bSwitch_G = true;
                flag = this.DirectoryOfControlFiles();
            }
            if (OptionsMgr.GlobalInstance.ContainsKey("S"))
            {
                this.m_bSwitch_S = true;
            }
            if (OptionsMgr.GlobalInstance.ContainsKey("V"))
            {
                this.m_bSwitch_V = true;
                flag = this.VerifyFWProcesses();
            }
            return flag;
        }

        /// <summary>
        /// Drops element 0, the program path, from GetCommandLineArgs; for example {exe, a, b}
        /// becomes {a, b}. Switches are verified even when building them failed, and both results
        /// must be true.
        /// </summary>
        private bool SwitchesAndCommandLine()
        {
            bool switchesValid = true;
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            string[] args = new string[commandLineArgs.Length - 1];
            Array.Copy(commandLineArgs, 1, args, 0, commandLineArgs.Length - 1);
            bool switchesBuilt = OptionsMgr.GlobalInstance.BuildSwitches(args);
            switchesValid = OptionsMgr.GlobalInstance.VerifySwitches();
            return (switchesBuilt && switchesValid);
        }

        /// <summary>
        /// Each file is handled on its own: a failure records ERR_DATA with that file's name and
        /// the loop goes on. The document list can therefore be shorter than the file list, and any
        /// failure makes the result false.
        /// </summary>
        private bool ValidateAndLocalize()
        {
            bool flag = true;
            string str = "No file";
            for (int index = 0; index < this.m_ControlFileList.Count; index++)
            {
                try
                {
                    str = ((FileInfo)this.m_ControlFileList[index]).FullName;
                    object[] args = new object[] { str };
                    WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_VALIDATELOCALIZE", args);
                    XmlDocument document = WFCUHelpers.ValidateAndLocalize(str);
                    this.m_ValidatedLocalizedList.Add(document);
                }
                catch (Exception exception)
                {
                    Object[] args = new Object[] { str, exception.Message };
                    EventMgr.GlobalInstance.RecordEvent("ERR_DATA", WFCUEventType.ERROR, args);
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Removes authorized applications whose executable no longer exists and writes one audit
        /// line listing them. The result is always true.
        /// </summary>
        private bool VerifyFWProcesses()
        {
            string auditText = "";
            WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_VERIFY", new object[0]);
            FWWrapper wrapper = FWWrapper.GlobalInstance;
            SortedList authorizedApps = wrapper.GetAuthorizedApps();
            // With 5 authorized applications this stores 3.
            this.m_nMiddleSteps = authorizedApps.Count - 2;
            foreach (string appPath in authorizedApps.Keys)
            {
                string processNameOnly;
                object[] args = new object[] { appPath };
                WFCUApp.GlobalInstance.UpdateStatusMsg("STAT_VERIFY_APP", args);
                if (!File.Exists(appPath))
                {
                    wrapper.RemoveAuthorizedApp(appPath);
                    processNameOnly = appPath;
                    if (appPath != null)
                    {
                        // Keeps only the text after the last backslash, so C:\a\b.exe becomes
                        // b.exe; with no backslash LastIndexOf returns -1 and Remove(0, 0) keeps
                        // the whole path.
                        int index = processNameOnly.LastIndexOf(@"\");
                        processNameOnly = processNameOnly.Remove(0, index + 1);
                    }
                    // When two removed paths share a file name, only the first path is recorded.
                    if (!this.m_AuthorizedAppsRemovedList.ContainsKey(processNameOnly))
                    {
                        this.m_AuthorizedAppsRemovedList.Add(processNameOnly, appPath);
                    }
                }
            }
            // Builds the audit prefix followed by "name at path" pairs separated by ", ", for
            // example prefix + "a.exe at C:\x\a.exe, b.exe at C:\y\b.exe" for two entries.
            if (this.m_AuthorizedAppsRemovedList.Count != 0)
            {
                this.m_bChangesExist = true;
                auditText = WFCUHelpers.GetStringFromResourceID("VerifiedApps", "AuditStrings", new object[0]);
                int entryNumber = 1;
                for (int i = 0; i < this.m_AuthorizedAppsRemovedList.Count; i++)
                {
                    string key = (string)this.m_AuthorizedAppsRemovedList.GetKey(i);
                    string removedPath = (string)this.m_AuthorizedAppsRemovedList.GetByIndex(i);
                    auditText = auditText + key + " at " + removedPath;
                    if (entryNumber < this.m_AuthorizedAppsRemovedList.Count)
                    {
                        auditText = auditText + ", ";
                    }
                    entryNumber++;
                }
                EventMgr.GlobalInstance.LogAudit(auditText);
            }
            return true;
        }

        /// <summary>
        /// Delegate for ControlSteps, used to start the configuration run on a thread.
        /// </summary>
        public ThreadStart EntryPoint
        {
            get
            {
                return this.m_ThreadStart;
            }
        }

        public FWState FirewallState
        {
            get
            {
                return this.m_FirewallState;
            }
            set
            {
                this.m_FirewallState = value;
            }
        }

        public FWState ForceFirewallState
        {
            get
            {
                return this.m_ForceFirewallState;
            }
        }

        /// <summary>
        /// Creates the shared instance on first access and returns that same instance afterwards.
        /// </summary>
        public static Director GlobalInstance
        {
            get
            {
                if (m_Director == null)
                {
                    m_Director = new Director();
                }
                return m_Director;
            }
        }

        /// <summary>
        /// An empty document until a comparison runs; afterwards it holds whatever FormChangesFile
        /// produced, which can be null after a failed comparison.
        /// </summary>
        public XmlDocument ChangesFile
        {
            get
            {
                return this.m_ChangesFile;
            }
        }

        public SortedList AuthorizedAppsRemovedList
        {
            get
            {
                return this.m_AuthorizedAppsRemovedList;
            }
        }

        public bool bOSAndSecurityOK
        {
            get
            {
                return this.m_bOSAndSecurityOK;
            }
        }

        public int nMiddleSteps
        {
            get
            {
                return this.m_nMiddleSteps;
            }
        }

        /// <summary>
        /// Null unless the B switch supplied a value.
        /// </summary>
        public string sBaseFilePath
        {
            get
            {
                return this.m_sBaseFilePath;
            }
        }

        public bool bDCOMConfig
        {
            get
            {
                return this.m_bDCOMConfig;
            }
            set
            {
                this.m_bDCOMConfig = value;
            }
        }

        public bool bQuestionableInput
        {
            get
            {
                return this.m_bQuestionableInput;
            }
        }

        public bool bChangesExist
        {
            get
            {
                return this.m_bChangesExist;
            }
        }

        public bool bSwitch_B
        {
            get
            {
                return this.m_bSwitch_B;
            }
        }

        public bool bSwitch_F
        {
            get
            {
                return this.m_bSwitch_F;
            }
        }

        public bool bSwitch_S
        {
            get
            {
                return this.m_bSwitch_S;
            }
        }

        /// <summary>
        /// Set only by ControlStepsProfile; false until a pass computes it, and left unchanged on a
        /// pass where the security check failed.
        /// </summary>
        public bool bControlStepsSuccess
        {
            get
            {
                return this.m_bControlStepsSuccess;
            }
        }

        public bool bSwitchCommandLine
        {
            get
            {
                return this.m_bSwitchCommandLine;
            }
        }

        public bool bSwitch_QuestionMark
        {
            get
            {
                return this.m_bSwitch_QuestionMark;
            }
        }

        public bool bSwitch_V
        {
            get
            {
                return this.m_bSwitch_V;
            }
        }
    }
}
