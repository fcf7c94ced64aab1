/*
 * Builds a plain-text support report about the connected drive ports and the host PC, appending
 * every piece of text to the main form through ThreadSafeAppendText. Init must run first to hand
 * over the device-access object and the form. DPIUpload and SPUpload are alternative entry points:
 * each lists the ports in use, prints basic identity for every port, walks each port again for
 * deeper data, and finally adds host and installed-software details through
 * ThreadSafeGetSystemInfo. The per-port option words and myDeviceFamily are written by early steps
 * and read by later ones, so the order of calls inside each upload matters. Nearly every step
 * polls myMainForm.StopThread and returns or breaks once it is set, which is how a long upload is
 * cancelled.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using ZenmeTro;
using RADrvWizardControls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ZenvoTo
{
    /// <summary>
    /// State is held in fields rather than passed along, so one instance serves one upload at a
    /// time. GetSystemInfo and both uploads dereference myMainForm and myDeviceAccess, so calling
    /// them before Init throws a NullReferenceException.
    /// </summary>
    public class UploadThread
    {
        /// <summary>
        /// Device-access object supplied by Init. Every port query and SendGeneric request goes
        /// through it; a nonzero return code is treated as failure throughout, and its LastError
        /// text is then printed in place of the value.
        /// </summary>
        private DeviceAccess myDeviceAccess;
        private MainForm myMainForm;
        /// <summary>
        /// Per-port 64-bit option words for the real side of a port, indexed by port number.
        /// DPIUpload seeds sixteen zero slots and overwrites a slot with the options reply; later
        /// steps test bit masks against it. While the list holds only those sixteen slots, a port
        /// number above 15 makes the indexer throw ArgumentOutOfRangeException.
        /// </summary>
        private ArrayList myRealDeviceOptions;
        /// <summary>
        /// Virtual-side counterpart of myRealDeviceOptions, written only when a port reports a
        /// virtual side. Within this class it is read only by the alarm-queue and diagnostic gates
        /// in DPIUpload; the identity and queue methods consult the real list even for virtual
        /// data.
        /// </summary>
        private ArrayList myVirtualDeviceOptions;
        /// <summary>
        /// Family code from the most recent successful GetFamilyCode call in any identity method. A
        /// failed read leaves the value from the previous port, and GetDPIQueueData and SPUpload
        /// branch on it, so the identity step for a port must run before that port's queue steps.
        /// </summary>
        private int myDeviceFamily;
        /// <summary>
        /// Bound to GetSystemInfo in the constructor so that ThreadSafeGetSystemInfo can pass it to
        /// Control.Invoke, which needs a delegate rather than a method group.
        /// </summary>
        private VoidHelperDelegate GetSystemInfoDelegate;

        /// <summary>
        /// The capacity of 16 only reserves space; Count stays zero until DPIUpload adds entries,
        /// so any indexed read before that throws.
        /// </summary>
        public UploadThread()
        {
            this.myRealDeviceOptions = new ArrayList((int)(15 + 1));
            this.myVirtualDeviceOptions = new ArrayList((int)(15 + 1));
            GetSystemInfoDelegate = GetSystemInfo;
        }

        /// <summary>
        /// The ref parameters are only read; the method stores the two references and changes
        /// nothing the caller holds. It must run before any upload or report method.
        /// </summary>
        public void Init(ref DeviceAccess deviceAccess, ref MainForm mainForm)
        {
            this.myDeviceAccess = deviceAccess;
            this.myMainForm = mainForm;
        }

        /// <summary>
        /// Appends a report of the host environment and of installed software found through
        /// registry keys. Each registry section opens a read-only key, takes a folder from one of
        /// its values and lists the versioned binaries in that folder; most sections are skipped
        /// silently when the key or value is missing, but a few headings are printed
        /// unconditionally. Sections are nested behind successive StopThread checks, so a cancel
        /// ends the report at the next section boundary.
        /// </summary>
        public void GetSystemInfo()
        {
            string strTimeZone;
            RegistryKey RK;
            myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.ComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
            // Environment.Version is the version of the running common language runtime, not of
            // this application.
            myMainForm.ThreadSafeAppendText(Environment.OSVersion.ToString() + Environment.NewLine);
            myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.NETVersion + Environment.Version.ToString() + Environment.NewLine);
            myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + "TechWizardInformation" + Environment.NewLine + "=======================================" + Environment.NewLine);
            // GetCallingAssembly names the assembly containing the method that called
            // GetSystemInfo, which need not be this class's own assembly.
            myMainForm.ThreadSafeAppendText(Assembly.GetCallingAssembly().FullName + Environment.NewLine);
            // Daylight saving is tested for today's date at midnight, and the matching zone name
            // is printed beside the start time so that local timestamps elsewhere in the report
            // can be read correctly.
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now.Date))
            {
                strTimeZone = TimeZone.CurrentTimeZone.DaylightName;
            }
            else
            {
                strTimeZone = TimeZone.CurrentTimeZone.StandardName;
            }
            // This check guards the whole remaining report; each later section sits one level
            // deeper behind its own check.
            if ((!myMainForm.StopThread))
            {
                // The prefix of the full name of the assembly that defines the device-access
                // object's runtime type selects one of three start-up messages. Each message
                // receives the current time, the zone name and that full assembly name as its
                // format arguments.
                if ((Assembly.GetAssembly(myDeviceAccess.GetType()).FullName.StartsWith("ZalmeNex")))
                {
                    myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.StartedByExplorer, DateTime.Now.ToString(), strTimeZone, Assembly.GetAssembly(myDeviceAccess.GetType()).FullName) + Environment.NewLine);
                }
                else if ((Assembly.GetAssembly(myDeviceAccess.GetType()).FullName.StartsWith("PelreVo")))
                {
                    myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.StartedByExecutive, DateTime.Now.ToString(), strTimeZone, Assembly.GetAssembly(myDeviceAccess.GetType()).FullName) + Environment.NewLine);
                }
                else
                {
                    myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.StartedByUnknown, DateTime.Now.ToString(), strTimeZone, Assembly.GetAssembly(myDeviceAccess.GetType()).FullName) + Environment.NewLine);
                }
                if (!myMainForm.StopThread)
                {
                    myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.ProcessStartedIn, Environment.CurrentDirectory) + Environment.NewLine);
                    // A missing key makes OpenSubKey return null, and the section is then skipped
                    // without any message.
                    RK = Registry.LocalMachine.OpenSubKey("Software\\\\Fenlevio Automation\\\\DriveExplorer");
                    if (RK != null)
                    {
                        string path = Conversions.ToString(RK.GetValue("InstallPath"));
                        // With the key present but no InstallPath value, the folder is recovered
                        // from the open command registered for the file type under ClassesRoot
                        // instead.
                        if (path == null)
                        {
                            myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.ExplorerComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                            RK = Registry.ClassesRoot.OpenSubKey("dxpfile\\\\Shell\\\\Open\\\\Command");
                            if (RK != null)
                            {
                                // GetValue with an empty name reads the key's default value, which
                                // holds the command line used to open the file type.
                                string txtOpenCommand = Conversions.ToString(RK.GetValue(""));
                                if (txtOpenCommand != null)
                                {
                                    // A command that starts with the literal placeholder text was
                                    // never filled in. FixRegistry then rewrites the registry and
                                    // returns the executable path it settled on, or an empty
                                    // string when nothing was chosen, and that value is used as
                                    // the command.
                                    if ((txtOpenCommand.StartsWith("<TARGETDIR>")))
                                    {
                                        txtOpenCommand = FixRegistry();
                                    }
                                    // Removing the executable name followed by the argument
                                    // placeholder leaves only the folder prefix; a command made of
                                    // X:\Apps\Dir\, that file name, a space and %1 becomes
                                    // X:\Apps\Dir\, which is then scanned.
                                    txtOpenCommand = txtOpenCommand.Replace("DriveExplorer.exe %1", "");
                                    GetFolderContentsVersionInfo(txtOpenCommand);
                                }
                            }
                        }
                        else
                        {
                            myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.ExplorerComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                            GetFolderContentsVersionInfo(path);
                        }
                    }
                    if (!myMainForm.StopThread)
                    {
                        RK = Registry.LocalMachine.OpenSubKey("Software\\\\Fenlevio Automation\\\\DriveExplorer Lite");
                        if (RK != null)
                        {
                            string path = Conversions.ToString(RK.GetValue("InstallPath"));
                            // CompareString treats a null string as equal to an empty one, so this
                            // single test skips the section both when the value is missing and
                            // when it is empty.
                            if (Operators.CompareString(path, "", false) != 0)
                            {
                                myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.ExplorerLiteComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                GetFolderContentsVersionInfo(path);
                            }
                        }
                        if (!myMainForm.StopThread)
                        {
                            RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\DriveTools");
                            if (RK != null)
                            {
                                // Unlike the two sections above, this key stores its folder under
                                // the value name Path, and the path literal uses verbatim single
                                // backslashes.
                                string txtInstallDirectory = Conversions.ToString(RK.GetValue("Path"));
                                if (txtInstallDirectory != null)
                                {
                                    myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.ToolsComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                    GetFolderContentsVersionInfo(txtInstallDirectory);
                                }
                            }
                            if (!myMainForm.StopThread)
                            {
                                // This heading is printed before the key is opened, so it appears
                                // even when the key is missing and the section below it stays
                                // empty.
                                myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.WizardsComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\Common");
                                if (RK != null)
                                {
                                    string txtWizardsPath = Conversions.ToString(RK.GetValue("Wizards Path"));
                                    GetFolderContentsVersionInfo(txtWizardsPath);
                                }
                                if (!myMainForm.StopThread)
                                {
                                    myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.CommonComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                    // RK still refers to the key opened for the previous section.
                                    // Its Path value with \Components appended names the folder
                                    // listed here; when that key was missing, only the heading is
                                    // printed.
                                    if (RK != null)
                                    {
                                        String txtIDFPath = Conversions.ToString(Operators.AddObject(RK.GetValue("Path"), "\\Components"));
                                        GetFolderContentsVersionInfo(txtIDFPath);
                                    }
                                    if (!myMainForm.StopThread)
                                    {
                                        myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.RSLinxComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                        // The App Paths key for an executable is used two ways in
                                        // the next sections: here its Path value is taken directly
                                        // as the folder, while the following section reads the
                                        // default value, a full executable path, and strips the
                                        // file name.
                                        RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\RSLinx.exe");
                                        if (RK != null)
                                        {
                                            string rslinxPath = Conversions.ToString(RK.GetValue("Path"));
                                            GetFolderContentsVersionInfo(rslinxPath);
                                        }
                                        if (!myMainForm.StopThread)
                                        {
                                            myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.RSNetWorxComponentInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                            RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\RSNetWrx.exe");
                                            if (RK != null)
                                            {
                                                string rsnetworxPath = Conversions.ToString(RK.GetValue(""));
                                                // Replace removes the executable file name so that
                                                // only its folder remains; X:\Dir\ followed by that
                                                // file name becomes X:\Dir\.
                                                rsnetworxPath = rsnetworxPath.Replace("RSNetWrx.exe", "");
                                                GetFolderContentsVersionInfo(rsnetworxPath);
                                            }
                                            if (!myMainForm.StopThread)
                                            {
                                                RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CCW.Shell.exe");
                                                if (RK != null)
                                                {
                                                    // This heading is printed only when the key exists,
                                                    // unlike the two headings before it.
                                                    myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.CCWInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                                    string ccwPath = Conversions.ToString(RK.GetValue(""));
                                                    ccwPath = ccwPath.Replace("CCW.Shell.exe", "");
                                                    // RecursiveDirSearch is used instead of
                                                    // GetFolderContentsVersionInfo, so binaries in every
                                                    // subfolder below the install folder are listed, but
                                                    // not those directly in it.
                                                    RecursiveDirSearch(ccwPath);
                                                }
                                                if (!myMainForm.StopThread)
                                                {
                                                    string ccwIdfPath = Microsoft.VisualBasic.FileIO.SpecialDirectories.ProgramFiles + @"\Common Files\Fenlevio\IDF\";
                                                    // The folder is probed on disk instead of through
                                                    // the registry, and the section appears only when
                                                    // the folder exists.
                                                    if (System.IO.Directory.Exists(ccwIdfPath))
                                                    {
                                                        myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.CCWCommon + Environment.NewLine + "=======================================" + Environment.NewLine);
                                                        RecursiveDirSearch(ccwIdfPath);
                                                    }
                                                    if (!myMainForm.StopThread)
                                                    {
                                                        // The heading is printed unconditionally; the scan
                                                        // then lists every file below the assembly cache
                                                        // folder whose full path contains the given text.
                                                        myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.CCWGac + Environment.NewLine + "=======================================" + Environment.NewLine);
                                                        //This assumes that users have not moved their 'C:\Windows' directory
                                                        getGACContentsVersionInfo(@"C:\Windows\assembly", @"RA.");
                                                        if (!myMainForm.StopThread)
                                                        {
                                                            RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Software\DrivesAOP");
                                                            if (RK != null)
                                                            {
                                                                // StatusAndCommandPath supplies the folder for this
                                                                // section; a missing value skips it silently.
                                                                string txtInstallDirectory = Conversions.ToString(RK.GetValue("StatusAndCommandPath"));
                                                                if (txtInstallDirectory != null)
                                                                {
                                                                    myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.DrivesAOPInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                                                    GetFolderContentsVersionInfo(txtInstallDirectory);
                                                                }
                                                            }
                                                            if (!myMainForm.StopThread)
                                                            {
                                                                RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Software\DrivesPF5AOP");
                                                                if (RK != null)
                                                                {
                                                                    string txtPF5AOPPath = Conversions.ToString(RK.GetValue("Path"));
                                                                    if (txtPF5AOPPath != null)
                                                                    {
                                                                        myMainForm.ThreadSafeAppendText(Environment.NewLine + "=======================================" + Environment.NewLine + My.Resources.UploadThread.PF5AOPInformation + Environment.NewLine + "=======================================" + Environment.NewLine);
                                                                        // After the folder listing, two more cache scans
                                                                        // list files whose full paths contain each of the
                                                                        // two given names.
                                                                        GetFolderContentsVersionInfo(txtPF5AOPPath);
                                                                        getGACContentsVersionInfo(@"C:\Windows\assembly", @"IdfAopWrapper");
                                                                        getGACContentsVersionInfo(@"C:\Windows\assembly", @"PF5classAOPWrapper");
                                                                    }
                                                                }
                                                                if (!myMainForm.StopThread)
                                                                {
                                                                    // A closing blank line is appended only when the
                                                                    // whole report ran without being stopped.
                                                                    myMainForm.ThreadSafeAppendText(Environment.NewLine);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs GetSystemInfo on the form's own thread. When called from a worker thread
        /// InvokeRequired is true, and Control.Invoke blocks the worker until GetSystemInfo has
        /// finished on the UI thread; the return then prevents a second run on the worker. As a
        /// result the registry walk and any file dialog from FixRegistry execute on the UI thread.
        /// </summary>
        public void ThreadSafeGetSystemInfo()
        {
            if ((!myMainForm.StopThread))
            {
                if (myMainForm.InvokeRequired)
                {
                    myMainForm.Invoke(GetSystemInfoDelegate);
                    return;
                }
                GetSystemInfo();
            }
        }

        /// <summary>
        /// Lists the file name and file version of each binary directly inside one folder. A null
        /// path, a folder that does not exist, or a stop request before the start all produce no
        /// output at all.
        /// </summary>
        public void GetFolderContentsVersionInfo(string path)
        {
            FileVersionInfo versionInfo;
            if ((!myMainForm.StopThread))
            {
                if (path != null)
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        // Only files directly in the folder are examined; subfolders are not
                        // entered.
                        foreach (string fileLocation in System.IO.Directory.GetFiles(path))
                        {
                            // The extension tests are case-sensitive, so a name ending in .DLL is
                            // skipped. The non-short-circuit | evaluates all three tests every
                            // time, which affects only speed.
                            if ((fileLocation.EndsWith(".dll") | fileLocation.EndsWith(".exe") | fileLocation.EndsWith(".ocx")))
                            {
                                // GetVersionInfo reads the file's version resource; for a file
                                // without one FileVersion is null, and the appended line holds
                                // just the name and a trailing space.
                                versionInfo = FileVersionInfo.GetVersionInfo(fileLocation);
                                if (versionInfo != null)
                                    myMainForm.ThreadSafeAppendText(versionInfo.FileName + " " + versionInfo.FileVersion + Environment.NewLine);
                                // Stop is checked only after a matching file, so a folder full of
                                // unrelated files is scanned to its end before any cancel takes
                                // effect.
                                if ((myMainForm.StopThread))
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists binaries in every folder below sDir by depth-first recursion. For each subfolder
        /// it lists that subfolder's own files and then recurses into it, so files directly in the
        /// starting folder are never listed; with root\A\x.dll and root\y.dll, only x.dll appears.
        /// Null or missing folders produce nothing.
        /// </summary>
        public void RecursiveDirSearch(string sDir)
        {
            if ((!myMainForm.StopThread))
            {
                // Any exception, such as a folder that cannot be read, lands in the empty catch
                // below. That abandons the remaining subfolders at this level only, because each
                // recursive call has its own try, so the caller's loop carries on with its next
                // sibling.
                try
                {
                    if ((sDir != null))
                    {
                        if (System.IO.Directory.Exists(sDir))
                        {
                            FileVersionInfo versionInfo;
                            // Subfolders are visited in the order GetDirectories returns them,
                            // which is not guaranteed to be sorted.
                            foreach (string subDirectory in System.IO.Directory.GetDirectories(sDir))
                            {
                                foreach (string fileLocation in System.IO.Directory.GetFiles(subDirectory))
                                {
                                    if ((fileLocation.EndsWith(".dll") | fileLocation.EndsWith(".exe") | fileLocation.EndsWith(".ocx")))
                                    {
                                        versionInfo = FileVersionInfo.GetVersionInfo(fileLocation);
                                        if ((versionInfo != null))
                                        {
                                            myMainForm.ThreadSafeAppendText(versionInfo.FileName + " " + versionInfo.FileVersion + Environment.NewLine);
                                        }
                                        // This return ends only the current level; parent levels
                                        // continue their loops, but each further call returns at
                                        // its entry check, so the search winds down quickly.
                                        if ((myMainForm.StopThread))
                                            return;
                                    }
                                }
                                // Recursion happens after the subfolder's own files are listed, so
                                // output for a folder precedes output for its descendants.
                                RecursiveDirSearch(subDirectory);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        
        //This code is included because there's not another way to easily search the GAC for this information
        public void getGACContentsVersionInfo(string sDir, string StringContainsValue)
        {
            // Walks a folder tree depth-first, like RecursiveDirSearch, but selects files by a
            // substring of the full path instead of by extension. Files directly in sDir are
            // skipped; each subfolder's files are tested and then the subfolder is searched
            // recursively with the same filter.
            if ((!myMainForm.StopThread))
            {
                try
                {
                    if ((sDir != null))
                    {
                        if (System.IO.Directory.Exists(sDir))
                        {
                            // This inner catch swallows enumeration errors silently, so an
                            // unreadable folder just ends the scan at this level; the error
                            // message in the outer catch is printed only for exceptions raised
                            // outside this block.
                            try
                            {
                                FileVersionInfo versionInfo;
                                foreach (string subDirectory in System.IO.Directory.GetDirectories(sDir))
                                {
                                    foreach (string fileLocation in System.IO.Directory.GetFiles(subDirectory))
                                    {
                                        // Contains is case-sensitive and tests the whole path,
                                        // including folder names; a folder whose name holds the
                                        // text therefore has every file inside it listed, whatever
                                        // the file is called.
                                        if ((fileLocation.Contains(StringContainsValue)))
                                        {
                                            versionInfo = FileVersionInfo.GetVersionInfo(fileLocation);
                                            if ((versionInfo != null))
                                            {
                                                myMainForm.ThreadSafeAppendText(versionInfo.FileName + " " + versionInfo.FileVersion + Environment.NewLine);
                                            }
                                            if ((myMainForm.StopThread))
                                                return;
                                        }
                                    }
                                    // The same filter text is passed down unchanged, so a match
                                    // anywhere in the tree is reported, not only near the top.
                                    getGACContentsVersionInfo(subDirectory, StringContainsValue);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.GACError);
                }
            }
        }

        /// <summary>
        /// Repairs the registered open command and icon for the file type and returns the
        /// executable path to use. If the executable exists at the expected place under Program
        /// Files, both registry values are rewritten and that path is returned. Otherwise, unless a
        /// stop was requested, the user picks a file; the choice is returned even when it is not
        /// the expected executable, and cancelling returns an empty string.
        /// </summary>
        public string FixRegistry()
        {
            string DEProgram;
            string strReturn;
            // The expected location is the Program Files folder of the current process followed by
            // a fixed relative path.
            DEProgram = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\TorvaZa\DriveExplorer\DriveExplorer.exe";
            if (System.IO.File.Exists(DEProgram))
            {
                RegistryKey RK;
                // The keys are opened writable; the command key is written only when the icon key
                // opened, so both must already exist for both writes to happen. The icon value
                // takes the form path,0 (icon index zero of the executable) and the command the
                // form path %1.
                RK = Registry.ClassesRoot.OpenSubKey("dxpfile\\defaulticon", true);
                if (RK != null)
                {
                    RK.SetValue("", DEProgram + @",0");
                    RK = Registry.ClassesRoot.OpenSubKey(@"dxpfile\Shell\Open\Command", true);
                    if (RK != null)
                    {
                        RK.SetValue("", DEProgram + @" %1");
                    }
                }
                // The path is returned even if neither registry write took place.
                strReturn = DEProgram;
            }
            else
            {
                if ((myMainForm.StopThread))
                {
                    // On a stop request no dialog is shown and an empty string is returned.
                    strReturn = "";
                }
                else
                {
                    System.Windows.Forms.OpenFileDialog OFD;
                    // The dialog starts at the root of drive C and offers only .exe files;
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes.
                    OFD = new System.Windows.Forms.OpenFileDialog();
                    OFD.InitialDirectory = "c:\\";
                    OFD.Filter = "executable files (*.exe)|*.exe";
                    OFD.RestoreDirectory = true;
                    if (OFD.ShowDialog() == DialogResult.OK)
                    {
                        DEProgram = OFD.FileName;
                        // Only a chosen file whose name ends with the expected executable name
                        // updates the registry; any other chosen file is still returned to the
                        // caller.
                        if (DEProgram.EndsWith("DriveExplorer.exe"))
                        {
                            RegistryKey RK;
                            RK = Registry.ClassesRoot.OpenSubKey("dxpfile\\defaulticon", true);
                            if (RK != null)
                            {
                                RK.SetValue("", DEProgram + @",0");
                                RK = Registry.ClassesRoot.OpenSubKey(@"dxpfile\Shell\Open\Command", true);
                                if (RK != null)
                                {
                                    RK.SetValue("", DEProgram + @" %1");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A cancelled or closed dialog yields an empty string.
                        DEProgram = "";
                    }
                    strReturn = DEProgram;
                }
            }
            return strReturn;
        }
        
        /// <summary>
        /// Full upload for ports that answer the generic request set. After listing the ports it
        /// prints basic identity for all of them, then for each port reads its option words, prints
        /// detailed identity, non-default parameters, custom groups and process display (port 0
        /// only), queues, and diagnostics where the options allow. System information and support
        /// contacts follow, and ThreadSafeFinishEnable is called only on the error path and after a
        /// run that was not stopped.
        /// </summary>
        public void DPIUpload()
        {
            int[] ports = null;
            bool isRealDevice;
            bool isVirtualDevice;
            bool temp;
            byte[] buffer = new byte[128 + 1];
            int bufferLength;
            string s1;
            // Each call adds sixteen zero slots to both option lists; indexing by port below
            // relies on them being present before any write.
            for (int h = 0; h <= 15; h++)
            {
                myRealDeviceOptions.Add(0L);
                myVirtualDeviceOptions.Add(0L);
            }
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.BeginningUpload + Environment.NewLine + "==================================================" + Environment.NewLine);
            // A nonzero result from GetPortsInUse aborts the upload with an error message and
            // re-enables finishing; no port is touched.
            if (myDeviceAccess.GetPortsInUse(out ports) != 0)
            {
                myMainForm.ThreadSafeAppendText(Environment.NewLine + string.Format(My.Resources.UploadThread.PortsInUseError, myDeviceAccess.LastError));
                myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.UploadAborted + Environment.NewLine + "==================================================" + Environment.NewLine);
                myMainForm.ThreadSafeFinishEnable();
                return;
            }
            else
            {
                if ((!myMainForm.StopThread))
                {
                    myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.ReadingPortInfo + Environment.NewLine + "==================================================" + Environment.NewLine);
                    // All ports get their basic identity printed before any port gets its detailed
                    // pass, so the report starts with a summary of every port.
                    foreach (int port in ports)
                    {
                        GetBasicIdentityData(port);
                        if ((myMainForm.StopThread))
                            return;
                    }
                    
                    // A fresh 129-byte buffer is used for the option requests below.
                    buffer = new byte[128 + 1];
                    foreach (int port in ports)
                    {
                        // Each port reports separately whether it has a real side, a virtual side,
                        // or both; each side then gets its own options read and its own data
                        // passes.
                        myDeviceAccess.GetPortDeviceType(port, out temp, out isRealDevice, out isVirtualDevice);
                        if (isRealDevice)
                        {
                            bufferLength = 0;
                            // The options request fills the buffer and updates bufferLength; a
                            // failure ends the whole upload at once, so system information and
                            // ThreadSafeFinishEnable are skipped.
                            if (myDeviceAccess.SendGeneric(port, false, 0, 1, 0, 14, ref buffer, ref bufferLength) != 0)
                            {
                                s1 = string.Format("CantGetProductOptions", port.ToString()) + "\tCannotContinue" + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(s1);
                                myRealDeviceOptions[port] = 0;
                                return;
                            }
                            else
                            {
                                // ToInt64 takes the first eight bytes; a reply starting with byte
                                // 0x80 followed by zeros gives 128, which makes the alarm-queue
                                // test further down true.
                                myRealDeviceOptions[port] = BitConverter.ToInt64(buffer, 0);
                            }
                        }
                        if (isVirtualDevice)
                        {
                            bufferLength = 0;
                            if (myDeviceAccess.SendGeneric(port, true, 0, 1, 0, 14, ref buffer, ref bufferLength) != 0)
                            {
                                s1 = string.Format("CantGetProductOptions", port.ToString()) + "\tCannotContinue" + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(s1);
                                myVirtualDeviceOptions[port] = 0;
                                return;
                            }
                            else
                            {
                                myVirtualDeviceOptions[port] = BitConverter.ToInt64(buffer, 0);
                            }
                        }
                        // Detailed identity runs once per port regardless of side, using the real
                        // option word already stored above.
                        GetDPIIdentityData(port);
                        if ((myMainForm.StopThread))
                            return;
                        if (isRealDevice)
                        {
                            GetDPIParameterData(port, false);
                        }
                        if (isVirtualDevice)
                        {
                            GetDPIParameterData(port, true);
                        }
                        if (myMainForm.StopThread)
                            return;
                        // Custom groups and the process display are gathered only for port 0.
                        if (port == 0)
                        {
                            if (isRealDevice)
                            {
                                GetFilesAndGroupsData(port, false);
                            }
                            if (isVirtualDevice)
                            {
                                GetFilesAndGroupsData(port, true);
                            }
                        }
                        if ((myMainForm.StopThread))
                            return;
                        if (port == 0)
                        {
                            GetDPIProcessDisplayData();
                        }
                        if (myMainForm.StopThread)
                            return;
                        // The regular queue is read for each side present; the alarm-queue and
                        // diagnostic passes below depend on option bits.
                        if (isRealDevice)
                        {
                            GetDPIQueueData(port, false, false);
                        }
                        if (isVirtualDevice)
                        {
                            GetDPIQueueData(port, true, false);
                        }
                        if (myMainForm.StopThread)
                            return;
                        // AndObject masks the boxed option word; any nonzero result with mask 128
                        // adds the alarm queue for that side.
                        if (isRealDevice && Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 128), 0, false))
                        {
                            GetDPIQueueData(port, false, true);
                        }
                        if (isVirtualDevice && Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myVirtualDeviceOptions[port], 128), 0, false))
                        {
                            GetDPIQueueData(port, true, true);
                        }
                        if (myMainForm.StopThread)
                            return;
                        // The mask 262144 gates the non-default diagnostic values pass in the same
                        // way.
                        if (isRealDevice && Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 262144), 0, false))
                        {
                            GetDPIDiagnosticData(port, false);
                        }
                        if (isVirtualDevice && Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myVirtualDeviceOptions[port], 262144), 0, false))
                        {
                            GetDPIDiagnosticData(port, true);
                        }
                        if ((myMainForm.StopThread))
                            return;
                    }
                    // System information is gathered once, after every port has been processed.
                    ThreadSafeGetSystemInfo();
                    if ((!myMainForm.StopThread))
                    {
                        myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.UploadComplete + Environment.NewLine + "==================================================" + Environment.NewLine + Environment.NewLine);
                        // The closing block is the support contact text from resources, appended
                        // just before finishing is re-enabled.
                        myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.USTechSupport + Environment.NewLine + My.Resources.UploadThread.USEmail + Environment.NewLine + Environment.NewLine + My.Resources.UploadThread.UKTechSupport + Environment.NewLine + My.Resources.UploadThread.UKEmail + Environment.NewLine + Environment.NewLine + My.Resources.UploadThread.GermanyTechSupport + Environment.NewLine + My.Resources.UploadThread.GermanyEmail);
                        myMainForm.ThreadSafeFinishEnable();
                    }
                }
            }
        }

        /// <summary>
        /// Prints the short identity block for one port. Each value is formatted before its result
        /// is checked and replaced by LastError on failure, so a failed field shows the error text
        /// in place of the value while later fields are still attempted.
        /// </summary>
        private void GetBasicIdentityData(int port)
        {
            int outputValue;
            int result;
            string s1;
            string s2;
            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.PortNumber, port.ToString()) + Environment.NewLine);
            result = myDeviceAccess.GetBrandCode(port, out outputValue);
            // X2 sets a minimum width of two hex digits: 5 becomes 0x05 and 300 becomes 0x12C.
            s1 = "0x" + outputValue.ToString("X2");
            if (result != 0)
            {
                s1 = myDeviceAccess.LastError;
            }
            s2 = string.Format(My.Resources.UploadThread.BrandCode, s1) + Environment.NewLine;
            myMainForm.ThreadSafeAppendText(s2);
            if ((!myMainForm.StopThread))
            {
                result = myDeviceAccess.GetFamilyCode(port, out outputValue);
                s1 = "0x" + outputValue.ToString("X2");
                if (result != 0)
                {
                    s1 = myDeviceAccess.LastError;
                }
                else
                {
                    // The family code is stored only on success, so a failed read keeps the
                    // previous port's value.
                    myDeviceFamily = outputValue;
                }
                s2 = string.Format(My.Resources.UploadThread.FamilyCode, s1) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s2);
                if ((!myMainForm.StopThread))
                {
                    result = myDeviceAccess.GetConfigCode(port, out outputValue);
                    s1 = "0x" + outputValue.ToString("X2");
                    if (result != 0)
                    {
                        s1 = myDeviceAccess.LastError;
                    }
                    s2 = string.Format(My.Resources.UploadThread.ConfigCode, s1) + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(s2);
                    if ((!myMainForm.StopThread))
                    {
                        result = myDeviceAccess.GetDeviceFamilyText(port, out s1);
                        if (result != 0)
                        {
                            s1 = myDeviceAccess.LastError;
                        }
                        s2 = string.Format(My.Resources.UploadThread.FamilyText, s1) + Environment.NewLine;
                        myMainForm.ThreadSafeAppendText(s2);
                        if ((!myMainForm.StopThread))
                        {
                            // A missing configuration text gets a fixed not-available line instead
                            // of LastError.
                            if (myDeviceAccess.GetDeviceConfigurationText(port, out s1) != 0)
                            {
                                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.ConfigTextNotAvail + Environment.NewLine);
                            }
                            else
                            {
                                myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.ConfigText, s1) + Environment.NewLine);
                            }
                            if ((!myMainForm.StopThread))
                            {
                                if (myDeviceAccess.GetDeviceUserText(port, out s1) != 0)
                                {
                                    s2 = My.Resources.UploadThread.UserTextNotAvail + Environment.NewLine;
                                }
                                else
                                {
                                    s2 = string.Format(My.Resources.UploadThread.UserText, s1) + Environment.NewLine;
                                }
                                myMainForm.ThreadSafeAppendText(s2);
                                if ((!myMainForm.StopThread))
                                {
                                    result = myDeviceAccess.GetDeviceStatusText(port, out s1);
                                    if (result != 0)
                                    {
                                        s1 = myDeviceAccess.LastError;
                                    }
                                    s2 = string.Format(My.Resources.UploadThread.StatusText, s1) + Environment.NewLine;
                                    myMainForm.ThreadSafeAppendText(s2);
                                    if ((!myMainForm.StopThread))
                                    {
                                        s1 = string.Empty;
                                        result = myDeviceAccess.GetProductSeries(port, out outputValue);
                                        if (result != 0)
                                        {
                                            s1 = myDeviceAccess.LastError;
                                        }
                                        else if (outputValue + 64 > 0 & outputValue + 64 <= 255)
                                        {
                                            s1 = Conversions.ToString(Strings.Chr(outputValue + 64));
                                        }
                                        s2 = string.Format(My.Resources.UploadThread.ProductSeries, s1) + Environment.NewLine;
                                        if ((!myMainForm.StopThread))
                                        {
                                            myMainForm.ThreadSafeAppendText(s2);
                                            // Both numeric out values go to the same variable and
                                            // are discarded; only the revision text is printed.
                                            result = myDeviceAccess.GetProductRev(port, out outputValue, out outputValue, out s1);
                                            if (result != 0)
                                            {
                                                s1 = myDeviceAccess.LastError;
                                            }
                                            s2 = string.Format(My.Resources.UploadThread.ProductRev, s1) + Environment.NewLine + Environment.NewLine;
                                            myMainForm.ThreadSafeAppendText(s2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the detailed identity section for one port, covering the same fields as
        /// GetBasicIdentityData plus date of manufacture, an optional serial number and, per
        /// component, name, firmware revision, hardware change number, flash region data and
        /// optional serial number. A failed component-count read ends the section early, but the
        /// method returns normally, so DPIUpload still continues with the later passes.
        /// </summary>
        private void GetDPIIdentityData(int port)
        {
            int outputValue;
            int result;
            string s1;
            string s2;
            DateTime dtDate = default(DateTime);
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.IdentityInformation, port.ToString()) + Environment.NewLine + Environment.NewLine);
            result = myDeviceAccess.GetBrandCode(port, out outputValue);
            s1 = "0x" + outputValue.ToString("X2");
            if (result != 0)
            {
                s1 = myDeviceAccess.LastError;
            }
            s2 = string.Format(My.Resources.UploadThread.BrandCode, s1) + Environment.NewLine;
            myMainForm.ThreadSafeAppendText(s2);
            if ((!myMainForm.StopThread))
            {
                result = myDeviceAccess.GetFamilyCode(port, out outputValue);
                s1 = "0x" + outputValue.ToString("X2");
                if (result != 0)
                {
                    s1 = myDeviceAccess.LastError;
                }
                else
                {
                    myDeviceFamily = outputValue;
                }
                s2 = string.Format(My.Resources.UploadThread.FamilyCode, s1) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s2);
                if ((!myMainForm.StopThread))
                {
                    result = myDeviceAccess.GetConfigCode(port, out outputValue);
                    s1 = "0x" + outputValue.ToString("X2");
                    if (result != 0)
                    {
                        s1 = myDeviceAccess.LastError;
                    }
                    s2 = string.Format(My.Resources.UploadThread.ConfigCode, s1) + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(s2);
                    if ((!myMainForm.StopThread))
                    {
                        result = myDeviceAccess.GetDeviceFamilyText(port, out s1);
                        if (result != 0)
                        {
                            s1 = myDeviceAccess.LastError;
                        }
                        s2 = string.Format(My.Resources.UploadThread.FamilyText, s1) + Environment.NewLine;
                        myMainForm.ThreadSafeAppendText(s2);
                        if ((!myMainForm.StopThread))
                        {
                            // Unlike GetBasicIdentityData, a failed configuration text shows
                            // LastError inside the normal line.
                            result = myDeviceAccess.GetDeviceConfigurationText(port, out s1);
                            if (result != 0)
                            {
                                s1 = myDeviceAccess.LastError;
                            }
                            s2 = string.Format(My.Resources.UploadThread.ConfigText, s1) + Environment.NewLine;
                            myMainForm.ThreadSafeAppendText(s2);
                            if ((!myMainForm.StopThread))
                            {
                                if (myDeviceAccess.GetDeviceUserText(port, out s1) != 0)
                                {
                                    s2 = My.Resources.UploadThread.UserTextNotAvail + Environment.NewLine;
                                }
                                else
                                {
                                    s2 = string.Format(My.Resources.UploadThread.UserText, s1) + Environment.NewLine;
                                }
                                myMainForm.ThreadSafeAppendText(s2);
                                if ((!myMainForm.StopThread))
                                {
                                    result = myDeviceAccess.GetDeviceStatusText(port, out s1);
                                    if (result != 0)
                                    {
                                        s1 = myDeviceAccess.LastError;
                                    }
                                    s2 = string.Format(My.Resources.UploadThread.StatusText, s1) + Environment.NewLine;
                                    myMainForm.ThreadSafeAppendText(s2);
                                    if ((!myMainForm.StopThread))
                                    {
                                        s1 = string.Empty;
                                        result = myDeviceAccess.GetProductSeries(port, out outputValue);
                                        if (result != 0)
                                        {
                                            s1 = myDeviceAccess.LastError;
                                        }
                                        else if (outputValue + 64 > 0 & outputValue + 64 <= 255)
                                        {
                                            s1 = Conversions.ToString(Strings.Chr(outputValue + 64));
                                        }
                                        if ((!myMainForm.StopThread))
                                        {
                                            s2 = string.Format(My.Resources.UploadThread.ProductSeries, s1) + Environment.NewLine;
                                            myMainForm.ThreadSafeAppendText(s2);
                                            result = myDeviceAccess.GetProductRev(port, out outputValue, out outputValue, out s1);
                                            if (result != 0)
                                            {
                                                s1 = string.Format(My.Resources.UploadThread.ProductRev, myDeviceAccess.LastError) + Environment.NewLine;
                                            }
                                            s2 = string.Format(My.Resources.UploadThread.ProductRev, s1) + Environment.NewLine;
                                            myMainForm.ThreadSafeAppendText(s2);
                                            if ((!myMainForm.StopThread))
                                            {
                                                byte[] buffer = new byte[128 + 1];
                                                if ((!myMainForm.StopThread))
                                                {
                                                    int bufferlength = 0;
                                                    int year;
                                                    int month;
                                                    int day;
                                                    // This seven-argument overload carries no virtual
                                                    // flag, and the date and component data are read
                                                    // from the port itself.
                                                    result = myDeviceAccess.SendGeneric(port, 0, 1, 0, 16, ref buffer, ref bufferlength);
                                                    if (result != 0)
                                                    {
                                                        s2 = My.Resources.UploadThread.DOMNotAvail + Environment.NewLine;
                                                    }
                                                    else
                                                    {
                                                        // The year is two bytes with the low byte first:
                                                        // buffer[0] = 16 and buffer[1] = 2 give 16 + 2 * 256
                                                        // = 528.
                                                        year = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                        month = Conversions.ToInteger(buffer.GetValue(2));
                                                        day = Conversions.ToInteger(buffer.GetValue(3));
                                                        bool error = false;
                                                        try
                                                        {
                                                            // The DateTime constructor throws for impossible
                                                            // values, such as month 0 or 13 or day 31 in a
                                                            // 30-day month, and the bad-date line is printed
                                                            // instead.
                                                            dtDate = new DateTime(year, month, day);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            error = true;
                                                        }
                                                        if (error)
                                                        {
                                                            s2 = My.Resources.UploadThread.DOMBadDate + Environment.NewLine;
                                                        }
                                                        else
                                                        {
                                                            // ToLongDateString formats the date in the current
                                                            // culture.
                                                            s2 = string.Format(My.Resources.UploadThread.DOMValue, dtDate.ToLongDateString()) + Environment.NewLine;
                                                        }
                                                    }
                                                    myMainForm.ThreadSafeAppendText(s2);
                                                    if ((!myMainForm.StopThread))
                                                    {
                                                        // The serial number block is read only when the real
                                                        // option word shares a bit with this mask, whether
                                                        // or not the port has a real side.
                                                        if (Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 144115188075855872L), 0, false))
                                                        {
                                                            bufferlength = 0;
                                                            result = myDeviceAccess.SendGeneric(port, 0, 1, 0, 18, ref buffer, ref bufferlength);
                                                            if (result != 0)
                                                            {
                                                                s2 = My.Resources.UploadThread.DSNNotAvail + Environment.NewLine + Environment.NewLine;
                                                            }
                                                            else
                                                            {
                                                                // ToInt32 takes bytes 0 to 3, and X8 pads to eight
                                                                // hex digits, so 0xABCD is printed as 0x0000ABCD.
                                                                int value = BitConverter.ToInt32(buffer, 0);
                                                                s2 = string.Format(My.Resources.UploadThread.DSNValue, "0x" + value.ToString("X8")) + Environment.NewLine + Environment.NewLine;
                                                            }
                                                            myMainForm.ThreadSafeAppendText(s2);
                                                        }
                                                        if ((!myMainForm.StopThread))
                                                        {
                                                            bufferlength = 0;
                                                            result = myDeviceAccess.SendGeneric(port, 0, 1, 0, 4, ref buffer, ref bufferlength);
                                                            if (result != 0)
                                                            {
                                                                s2 = string.Format(My.Resources.UploadThread.CantGetNumOfComponents, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                // Without a component count nothing further can be
                                                                // read, so the section ends here.
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                int numberOfComponents;
                                                                // A one-byte reply is read as one byte, while longer
                                                                // replies are read as Int16 from bytes 0 and 1; a
                                                                // one-byte reply of 3 gives three components.
                                                                if (bufferlength > 1)
                                                                {
                                                                    numberOfComponents = BitConverter.ToInt16(buffer, 0);
                                                                }
                                                                else
                                                                {
                                                                    numberOfComponents = Conversions.ToInteger(buffer.GetValue(0));
                                                                }
                                                                if ((!myMainForm.StopThread))
                                                                {
                                                                    // Components are numbered from 1. Each property is
                                                                    // fetched by passing i in the same argument position
                                                                    // with a different trailing code, and a failed
                                                                    // property prints its error and moves on to the next
                                                                    // property.
                                                                    for (int i = 1; i <= numberOfComponents; i++)
                                                                    {
                                                                        //component name
                                                                        bufferlength = 0;
                                                                        result = myDeviceAccess.SendGeneric(port, 0, 1, i, 3, ref buffer, ref bufferlength);
                                                                        if (result != 0)
                                                                        {
                                                                            s2 = string.Format(My.Resources.UploadThread.CantGetComponentName, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        else
                                                                        {
                                                                            // bufferlength from the reply limits the ASCII
                                                                            // decoding, so stale bytes from earlier replies past
                                                                            // that length are ignored.
                                                                            s2 = string.Format(My.Resources.UploadThread.ComponentAndName, i.ToString(), System.Text.Encoding.ASCII.GetString(buffer, 0, bufferlength)) + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        //firmware rev
                                                                        bufferlength = 0;
                                                                        result = myDeviceAccess.SendGeneric(port, 0, 1, i, 4, ref buffer, ref bufferlength);
                                                                        if (result != 0)
                                                                        {
                                                                            s2 = string.Format(My.Resources.UploadThread.CantGetComponentFirmwareRev, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Revision is major.minor, with the minor byte
                                                                            // padded to three digits: bytes 2 and 5 print as
                                                                            // 2.005.
                                                                            s2 = string.Format(My.Resources.UploadThread.ComponentFirmwareRev, i.ToString(), ((byte)(buffer.GetValue(0))).ToString() + "." + ((byte)(buffer.GetValue(1))).ToString("000")) + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        //hardware change num
                                                                        bufferlength = 0;
                                                                        int hw_change_num;
                                                                        result = myDeviceAccess.SendGeneric(port, 0, 1, i, 5, ref buffer, ref bufferlength);
                                                                        if (result != 0)
                                                                        {
                                                                            s2 = string.Format(My.Resources.UploadThread.CantGetComponentHardware, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (bufferlength > 1)
                                                                            {
                                                                                // Two-byte replies combine low and high bytes: 4 and
                                                                                // 1 give 4 + 256 = 260, while a one-byte reply uses
                                                                                // just that byte.
                                                                                hw_change_num = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                                            }
                                                                            else
                                                                            {
                                                                                hw_change_num = Conversions.ToInteger(buffer.GetValue(0));
                                                                            }
                                                                            s2 = string.Format(My.Resources.UploadThread.ComponentHardwareChangeNum, i.ToString(), hw_change_num.ToString()) + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        //flash info
                                                                        bufferlength = 0;
                                                                        int firstflash = 0;
                                                                        result = myDeviceAccess.SendGeneric(port, 0, 1, i, 6, ref buffer, ref bufferlength);
                                                                        if (result != 0)
                                                                        {
                                                                            s2 = string.Format(My.Resources.UploadThread.CantGetFirstFlash, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        else
                                                                        {
                                                                            // The first flash instance number is always built
                                                                            // from two bytes, whatever the reply length; a
                                                                            // failed read leaves it at 0.
                                                                            firstflash = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                                            s2 = string.Format(My.Resources.UploadThread.ComponentFirstFlash, i.ToString(), firstflash.ToString()) + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        bufferlength = 0;
                                                                        int numberflashinstances = 0;
                                                                        result = myDeviceAccess.SendGeneric(port, 0, 1, i, 7, ref buffer, ref bufferlength);
                                                                        if (result != 0)
                                                                        {
                                                                            s2 = string.Format(My.Resources.UploadThread.CantGetFlashInstances, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        else
                                                                        {
                                                                            // The instance count follows the same one- or
                                                                            // two-byte rule; a failed read leaves it at 0, so
                                                                            // the flash loop below runs no times.
                                                                            if (bufferlength > 1)
                                                                            {
                                                                                numberflashinstances = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                                            }
                                                                            else
                                                                            {
                                                                                numberflashinstances = Conversions.ToInteger(buffer.GetValue(0));
                                                                            }
                                                                            s2 = string.Format(My.Resources.UploadThread.ComponentFlashInstances, i.ToString(), numberflashinstances.ToString()) + Environment.NewLine;
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        //serial number
                                                                        if (Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 144115188075855872L), 0, false))
                                                                        {
                                                                            bufferlength = 0;
                                                                            result = myDeviceAccess.SendGeneric(port, 0, 1, i, 8, ref buffer, ref bufferlength);
                                                                            if (result != 0)
                                                                            {
                                                                                s2 = My.Resources.UploadThread.SerialNumberNotAvail + Environment.NewLine;
                                                                            }
                                                                            else
                                                                            {
                                                                                int value = BitConverter.ToInt32(buffer, 0);
                                                                                s2 = string.Format(My.Resources.UploadThread.SerialNumberValue, "0x" + value.ToString("X8")) + Environment.NewLine;
                                                                            }
                                                                            myMainForm.ThreadSafeAppendText(s2);
                                                                        }
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                        //flash info
                                                                        for (int j = firstflash; j <= firstflash + numberflashinstances - 1; j++)
                                                                        {
                                                                            // The flash loop covers firstflash through
                                                                            // firstflash + count - 1: first 5 with count 3 reads
                                                                            // 5, 6 and 7. Each instance j goes in a different
                                                                            // argument position after the value 21, and trailing
                                                                            // codes 1 to 4 fetch name, revision, checksum and
                                                                            // build number.
                                                                            bufferlength = 0;
                                                                            result = myDeviceAccess.SendGeneric(port, 0, 21, j, 1, ref buffer, ref bufferlength);
                                                                            if (result != 0)
                                                                            {
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.CantGetFlashInstance, j.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            else
                                                                            {
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.FlashInstanceName, j.ToString(), System.Text.Encoding.ASCII.GetString(buffer, 0, bufferlength)) + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            if ((myMainForm.StopThread))
                                                                                break;
                                                                            bufferlength = 0;
                                                                            result = myDeviceAccess.SendGeneric(port, 0, 21, j, 2, ref buffer, ref bufferlength);
                                                                            if (result != 0)
                                                                            {
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.CantGetFlashRevision, j.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            else
                                                                            {
                                                                                // The revision uses the same major.minor layout as
                                                                                // the component firmware revision, with three-digit
                                                                                // minor padding.
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.FlashInstanceRevision, j.ToString(), ((byte)buffer.GetValue(0)).ToString() + "." + ((byte)buffer.GetValue(1)).ToString("000")) + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            if ((myMainForm.StopThread))
                                                                                break;
                                                                            bufferlength = 0;
                                                                            result = myDeviceAccess.SendGeneric(port, 0, 21, j, 3, ref buffer, ref bufferlength);
                                                                            if (result != 0)
                                                                            {
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.CantGetFlashChecksum, j.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            else
                                                                            {
                                                                                int value = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                                                // The checksum prints in hex without padding: bytes
                                                                                // 0x1F and 0x00 show as 0x1F.
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.FlashInstanceChecksum, j.ToString(), "0x" + value.ToString("X")) + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            if ((myMainForm.StopThread))
                                                                                break;
                                                                            bufferlength = 0;
                                                                            result = myDeviceAccess.SendGeneric(port, 0, 21, j, 4, ref buffer, ref bufferlength);
                                                                            if (result != 0)
                                                                            {
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.CantGetFlashBuild, j.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            else
                                                                            {
                                                                                int buildnumber = Conversions.ToInteger(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(256, buffer.GetValue(1))));
                                                                                s2 = "\t" + string.Format(My.Resources.UploadThread.FlashBuildNumber, j.ToString(), buildnumber.ToString()) + Environment.NewLine;
                                                                                myMainForm.ThreadSafeAppendText(s2);
                                                                            }
                                                                            if ((myMainForm.StopThread))
                                                                                break;
                                                                            // A blank line separates flash instances in the
                                                                            // report.
                                                                            myMainForm.ThreadSafeAppendText(Environment.NewLine);
                                                                            if ((myMainForm.StopThread))
                                                                                break;
                                                                        }
                                                                        // The stop breaks above leave only the inner loop,
                                                                        // so this check carries the cancel out of the
                                                                        // component loop.
                                                                        if ((myMainForm.StopThread))
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Prints the parameters of one port side whose value differs from the default or that are
        /// linked to another parameter. The count comes from one request and parameters are then
        /// numbered from 1 to that count; each failing parameter prints an error line and the loop
        /// continues.
        /// </summary>
        private void GetDPIParameterData(int port, bool isVirtual)
        {
            structFullParameterInfo paramInfo = new structFullParameterInfo();
            string result = "";
            string engValue = "";
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.NonDefaultParamValue, port.ToString()) + Environment.NewLine);
            if (isVirtual)
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.HostData + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.DeviceData + Environment.NewLine + Environment.NewLine);
            }

            byte[] buffer = new byte[128 + 1];
            int bufferlength = 0;
                        
            // The eight-argument overload passes isVirtual, so the count belongs to the side being
            // reported.
            if (myDeviceAccess.SendGeneric(port, isVirtual, 0, 3, 0, 0, ref buffer, ref bufferlength) != 0)
            {
                result = string.Format(My.Resources.UploadThread.CantGetNumOfParam, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(result);
                return;
            }
            else
            {
                // The count is a signed Int16; a reply of 0 or a negative value makes the loop
                // below run no times.
                short numParams = BitConverter.ToInt16(buffer, 0);
                if ((!myMainForm.StopThread))
                {
                    ParameterType thisType = ParameterType.RealParameter;
                    if (isVirtual)
                    {
                        thisType = ParameterType.VirtualParameter;
                    }
                    ParameterID thisParameter;

                    for (int i = 1; i <= numParams; i++)
                    {
                        // The parameter type carries the side, so the same number i is resolved
                        // against the real or the virtual parameter set.
                        thisParameter = new ParameterID(port, i, thisType);
                        if (myDeviceAccess.GetFullParameterDescription(thisParameter, out paramInfo) != 0)
                        {
                            result = string.Format(My.Resources.UploadThread.ParameterError, i.ToString(), myDeviceAccess.LastError) + Environment.NewLine;
                            myMainForm.ThreadSafeAppendText(result);
                        }
                        else
                        {
                            // A parameter is printed when its value differs from its default or
                            // when it is linked: value 5 with default 5 and no link is skipped,
                            // while the same value with link 12 is printed, followed by the linked
                            // line.
                            if ((paramInfo.nValue != paramInfo.nDefaultValue) | paramInfo.nLinkValue != 0)
                            {
                                // When conversion to engineering units fails, the error text takes
                                // the value's place in the line.
                                if (myDeviceAccess.ConvertParameterInternalValueToEngineer(thisParameter, paramInfo.nValue, out engValue) != 0)
                                {
                                    engValue = myDeviceAccess.LastError;
                                }
                                myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.ParameterInfo, i.ToString(), paramInfo.strName.Trim(), engValue, paramInfo.strUnit.Trim()) + Environment.NewLine);
                            }
                            if ((paramInfo.nLinkValue != 0))
                            {
                                myMainForm.ThreadSafeAppendText("\t" + string.Format(My.Resources.UploadThread.LinkedParameter, paramInfo.nLinkValue.ToString()) + Environment.NewLine);
                            }
                        }
                        if ((myMainForm.StopThread))
                            return;
                    }
                    result = Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(result);
                }
            }
        }
        
        /// <summary>
        /// Prints the process display items of port 0. The item count comes from one request, then
        /// each item is fetched by number; the reply holds a parameter number in bytes 0 and 1, a
        /// scale factor in bytes 2 and 3, and eight text bytes from 4 to 11.
        /// </summary>
        private void GetDPIProcessDisplayData()
        {
            string result;
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.ProcessDisplayData, 0.ToString()) + Environment.NewLine + Environment.NewLine);
            byte[] buffer = new byte[128 + 1];
            int bufferlength = 0;
            // Failure of the count request is reported as the feature not being supported, and the
            // section ends.
            if (myDeviceAccess.SendGeneric(0, 0, 6, 0, 1, ref buffer, ref bufferlength) != 0)
            {
                result = string.Format(My.Resources.UploadThread.ProcessDisplayNotSupported, 0.ToString()) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(result);
                return;
            }
            else
            {
                short numOfProcessDisplayItems;
                numOfProcessDisplayItems = BitConverter.ToInt16(buffer, 0);
                if ((!myMainForm.StopThread))
                {
                    for (int i = 1; i <= numOfProcessDisplayItems; i++)
                    {
                        bufferlength = 0;
                        // A failed item builds an error message that is appended below just like a
                        // successful item, and the loop continues.
                        if (myDeviceAccess.SendGeneric(0, 0, 6, i, 0, ref buffer, ref bufferlength) != 0)
                        {
                            result = string.Format(My.Resources.UploadThread.CantGetProcessDisplay, i.ToString(), 0.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                        }
                        else
                        {
                            string processString = "";
                            // Control characters are dropped from the eight text bytes, so bytes
                            // forming RPM followed by five zero bytes yield the text RPM.
                            for (int j = 4; j <= 11; j++)
                            {
                                if ((!char.IsControl(Strings.Chr(Conversions.ToInteger(buffer.GetValue(j))))))
                                {
                                    processString = string.Concat(processString, Conversions.ToString(Strings.Chr(Conversions.ToInteger(buffer.GetValue(j)))));
                                }
                            }
                            result = string.Format(My.Resources.UploadThread.ProcessDisplayNumber, i.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.ParameterNumber, BitConverter.ToInt16(buffer, 0).ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.ScaleFactor, BitConverter.ToInt16(buffer, 2).ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.Text, processString);
                            result = result + Environment.NewLine + Environment.NewLine;
                        }
                        myMainForm.ThreadSafeAppendText(result);
                        if ((myMainForm.StopThread))
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the custom parameter groups found on a port. It reads how many files there are,
        /// then for file i the number of entries, then for each entry a status byte; only entries
        /// whose status bit is set are printed, with their name and member parameters. isVirtual
        /// affects only the member lookups, because these requests use the overload without a
        /// virtual flag.
        /// </summary>
        private void GetFilesAndGroupsData(int port, bool isVirtual)
        {
            int bufferlength = 0;
            string s = "";
            byte[] buffer = new byte[128 + 1];
            int groupCount = 0;
            int numCustomGroups;
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.CustomGroupsHeader, 0.ToString()) + Environment.NewLine + Environment.NewLine);
            if (myDeviceAccess.SendGeneric(port, 0, 17, 0, 2, ref buffer, ref bufferlength) != 0)
            {
                s = string.Format(My.Resources.UploadThread.CantGetNumberOfFiles, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s);
            }
            else
            {
                // Only the first byte of the reply is used, so the count ranges from 0 to 255.
                numCustomGroups = buffer[0];
                for (int i = 1; i <= numCustomGroups; i++)
                {
                    // File i is addressed as instance 256 * i, so file 2 is instance 512.
                    if (myDeviceAccess.SendGeneric(port, 0, 17, 256 * i, 2, ref buffer, ref bufferlength) != 0)
                    {
                        s = string.Format(My.Resources.UploadThread.CantGetNumberOfGroups, i, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                        myMainForm.ThreadSafeAppendText(s);
                    }
                    else
                    {
                        int numParameters = buffer[0];
                        for (int j = 1; j <= numParameters; j++)
                        {
                            // An entry's instance number packs the file above its index: file 2,
                            // entry 3 gives 256 * 2 + 3 = 515.
                            int groupNum = 256 * i + j;
                            if (myDeviceAccess.SendGeneric(port, 0, 17, groupNum, 5, ref buffer, ref bufferlength) != 0)
                            {
                                s = string.Format(My.Resources.UploadThread.CantGetGroup, j.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(s);
                            }
                            else
                            {
                                // The status byte is written as eight binary digits and character
                                // 3 is tested, which is the bit of value 16: 0x10 gives 00010000,
                                // where character 3 is 1, so the group is counted and printed.
                                if (Conversions.ToDouble(Convert.ToString(buffer[0], 2).PadLeft(8, '0').Substring(3, 1)) == 1)
                                {
                                    groupCount = groupCount + 1;
                                    s = "";
                                    // A failed name read prints the heading with an empty name;
                                    // otherwise each returned byte becomes one character of the
                                    // name.
                                    if (myDeviceAccess.SendGeneric(port, 0, 17, groupNum, 1, ref buffer, ref bufferlength) != 0)
                                    {
                                        s = string.Format(My.Resources.UploadThread.GroupHead, i, j, "") + Environment.NewLine;
                                    }
                                    else
                                    {
                                        for (int k = 0; k <= bufferlength - 1; k++)
                                        {
                                            s = s + Conversions.ToString(Strings.Chr(buffer[k]));
                                        }
                                        s = string.Format(My.Resources.UploadThread.GroupHead, i, j, s) + Environment.NewLine;
                                    }
                                    myMainForm.ThreadSafeAppendText(s);
                                    // Members are listed right after their heading, so each
                                    // group's parameters appear directly under it.
                                    getGroupElements(port, groupNum, isVirtual);
                                }
                            }
                        }
                    }
                    if ((myMainForm.StopThread))
                        return;
                }
                // groupCount sums printed groups across all files, so this message appears only
                // when no file had any.
                if (groupCount == 0)
                {
                    s = string.Format(My.Resources.UploadThread.NoCustomGroups, port) + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(s);
                }
            }
            myMainForm.ThreadSafeAppendText(Environment.NewLine);
        }

        /// <summary>
        /// Lists the member parameters of one group instance. The element count comes from one
        /// request, and elements are then read with codes starting at 7; each non-zero element
        /// names a parameter whose current value, unit and link are printed. Parameters are counted
        /// so that an empty group gets an explicit message.
        /// </summary>
        private void getGroupElements(int port, int nInstance, bool isVirtual)
        {
            structFullParameterInfo paramInfo = new structFullParameterInfo();
            string result = "";
            string engValue = "";
            byte[] buffer = new byte[128 + 1];
            int bufferlength = 0;
            int tempParamCnt = 0;
            ParameterType thisType = ParameterType.RealParameter;
            if (isVirtual)
            {
                thisType = ParameterType.VirtualParameter;
            }
            if (myDeviceAccess.SendGeneric(port, 0, 17, nInstance, 2, ref buffer, ref bufferlength) != 0)
            {
                result = "\t" + string.Format(My.Resources.UploadThread.CantGetNumberOfElements, myDeviceAccess.LastError) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(result);
            }
            else
            {
                int numElements = buffer[0];
                // Element codes run from 7 up to 6 + numElements: a count of 3 reads codes 7, 8
                // and 9.
                for (int i = 7; i <= 7 + numElements - 1; i++)
                {
                    if (myDeviceAccess.SendGeneric(port, 0, 17, nInstance, i, ref buffer, ref bufferlength) != 0)
                    {
                        result = "\t" + string.Format(My.Resources.UploadThread.CantGetElementInformation, i, myDeviceAccess.LastError) + Environment.NewLine;
                        myMainForm.ThreadSafeAppendText(result);
                    }
                    else
                    {
                        // The parameter number is bytes 1 and 0 joined as hex, high byte first,
                        // with the low byte padded to two digits: 0x0A and 0x01 give 10A, which is
                        // 266.
                        int paramNum = Convert.ToInt32(Conversion.Hex(buffer[1]).ToString() + Conversion.Hex(buffer[0]).ToString().PadLeft(2, '0'), 16);
                        // A zero number marks an empty slot, which is neither printed nor counted.
                        if (paramNum > 0)
                        {
                            tempParamCnt = tempParamCnt + 1;
                            ParameterID thisParameter = new ParameterID(port, paramNum, thisType);
                            if (myDeviceAccess.GetFullParameterDescription(thisParameter, out paramInfo) != 0)
                            {
                                result = "\t" + string.Format(My.Resources.UploadThread.ParameterError, paramNum.ToString(), myDeviceAccess.LastError) + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(result);
                            }
                            else
                            {
                                if (myDeviceAccess.ConvertParameterInternalValueToEngineer(thisParameter, paramInfo.nValue, out engValue) != 0)
                                {
                                    engValue = myDeviceAccess.LastError;
                                }
                                result = "\t" + string.Format(My.Resources.UploadThread.ParameterInfo, paramNum.ToString(), paramInfo.strName.Trim(), engValue, paramInfo.strUnit.Trim()) + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(result);
                                if ((paramInfo.nLinkValue != 0))
                                {
                                    result = "\t\t" + string.Format(My.Resources.UploadThread.LinkedParameter, paramInfo.nLinkValue.ToString()) + Environment.NewLine;
                                    myMainForm.ThreadSafeAppendText(result);
                                }
                            }
                        }
                    }
                }
            }
            if (tempParamCnt == 0)
            {
                result = "\t" + string.Format(My.Resources.UploadThread.NoParametersInGroup) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(result);
            }
        }

        /// <summary>
        /// Prints one queue of a port side: the alarm queue when alarm is set, otherwise a fault or
        /// event queue. It optionally reads time-zone data for timestamps and the list of data
        /// parameters stored with each entry, then the entry count, the trip index for non-alarm
        /// queues, and each entry with its decoded data values. A failed count or trip index read
        /// ends the section.
        /// </summary>
        private void GetDPIQueueData(int port, bool bIsVirtual, bool alarm)
        {
            string queueName;
            string formattedData;
            int queueCode;

            // Queue code 20 selects the alarm queue and 19 the regular one; the code is reused in
            // every request below.
            if ((alarm))
            {
                queueName = My.Resources.UploadThread.AlarmQueue;
                queueCode = 20;
            }
            else
            {
                // The regular queue is named a fault queue only for the real side when the option
                // word lacks the mask 268435456 and the family code is neither 0 nor 255; every
                // other case is named an event queue.
                if (!bIsVirtual & Operators.ConditionalCompareObjectEqual(Operators.AndObject(myRealDeviceOptions[port], 268435456), 0, false) & myDeviceFamily != 0 & !(myDeviceFamily == 255))
                {
                    queueName = My.Resources.UploadThread.FaultQueue;
                }
                else
                {
                    queueName = My.Resources.UploadThread.EventQueue;
                }
                queueCode = 19;
            }

            RA_TIME_ZONE_DATA gTimeZoneData = new RA_TIME_ZONE_DATA();
            byte[] buffer = new byte[128 + 1];
            int bufferlength;
            // The masked bits must equal exactly 4096, so the test fails whenever any other bit
            // within the mask is set. The option word of port 0 decides this for every port.
            if (Operators.ConditionalCompareObjectEqual(Operators.AndObject(myRealDeviceOptions[0], 17592186048512L), 4096, false))
            {
                bufferlength = 0;
                // The reply is two blocks of eight bytes: a signed bias in bytes 0 and 1 followed
                // by six single-byte fields, then the same layout from byte 8. When the request
                // fails or is skipped, gTimeZoneData keeps its default values for the timestamps
                // below.
                if (myDeviceAccess.SendGeneric(0, false, 0, 24, 0, 8, ref buffer, ref bufferlength) == 0)
                {
                    gTimeZoneData.StandardBias = BitConverter.ToInt16(buffer, 0);
                    gTimeZoneData.StandardMonth = (byte)buffer[2];
                    gTimeZoneData.StandardDayOfWeek = (byte)buffer[3];
                    gTimeZoneData.StandardWeek = (byte)buffer[4];
                    gTimeZoneData.StandardHour = (byte)buffer[5];
                    gTimeZoneData.StandardMinute = (byte)buffer[6];
                    gTimeZoneData.StandardSecond = (byte)buffer[7];
                    gTimeZoneData.DaylightBias = BitConverter.ToInt16(buffer, 8);
                    gTimeZoneData.DaylightMonth = (byte)buffer[10];
                    gTimeZoneData.DaylightDayOfWeek = (byte)buffer[11];
                    gTimeZoneData.DaylightWeek = (byte)buffer[12];
                    gTimeZoneData.DaylightHour = (byte)buffer[13];
                    gTimeZoneData.DaylightMinute = (byte)buffer[14];
                    gTimeZoneData.DaylightSecond = (byte)buffer[15];
                }
            }

            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.QueueData, queueName, port.ToString()) + Environment.NewLine);
            if (bIsVirtual)
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.HostData + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.DeviceData + Environment.NewLine + Environment.NewLine);
            }
            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.QueueEntriesExplanationText, queueName) + Environment.NewLine + Environment.NewLine);
            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.MostRecentQueueEntry, queueName, queueName));
            // The extra trip explanation appears only when the queue was named as a fault queue.
            if (Operators.CompareString(queueName, My.Resources.UploadThread.FaultQueue, false) == 0)
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.FaultTripText + Environment.NewLine + Environment.NewLine);
            }
            myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.TimeStampText + Environment.NewLine + Environment.NewLine);

            bufferlength = 0;
            ArrayList paramList = new ArrayList();
            // The data parameter list is read only when the real option word has the mask matching
            // the queue code; without it paramList stays empty and entries print without data
            // values.
            if ((queueCode == 19 & Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 4503599627370496L), 0, false)) | (queueCode == 20 & Operators.ConditionalCompareObjectNotEqual(Operators.AndObject(myRealDeviceOptions[port], 9007199254740992L), 0, false)))
            {
                if (myDeviceAccess.SendGeneric(port, bIsVirtual, 0, queueCode, 0, 5, ref buffer, ref bufferlength) != 0)
                {
                    formattedData = string.Format(My.Resources.UploadThread.CannotGetDataList, queueName, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(formattedData);
                }
                else
                {
                    short numDataParams = BitConverter.ToInt16(buffer, 0);
                    for (int i = 1; i <= numDataParams; i++)
                    {
                        // The list starts with an Int16 count at byte 0, followed by Int16
                        // parameter numbers at bytes 2, 4, 6 and so on; a count of 3 reads offsets
                        // 2, 4 and 6.
                        paramList.Add(BitConverter.ToInt16(buffer, i * 2));
                    }
                }
            }
            if ((!myMainForm.StopThread))
            {
                bufferlength = 0;
                if (myDeviceAccess.SendGeneric(port, bIsVirtual, 0, queueCode, 0, 2, ref buffer, ref bufferlength) != 0)
                {
                    formattedData = string.Format(My.Resources.UploadThread.CannotGetNumOfQueueEntries, queueName, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(formattedData);
                    return;
                }
                else
                {
                    short numQueueEntries = BitConverter.ToInt16(buffer, 0);
                    formattedData = string.Format(My.Resources.UploadThread.NumOfQueueEntries, queueName, numQueueEntries.ToString()) + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(formattedData);
                    if ((!myMainForm.StopThread))
                    {
                        bufferlength = 0;
                        if (!alarm)
                        {
                            // Only non-alarm queues reach this point, so the literal 19 always
                            // equals queueCode here.
                            if (myDeviceAccess.SendGeneric(port, bIsVirtual, 0, 19, 0, 4, ref buffer, ref bufferlength) != 0)
                            {
                                formattedData = string.Format(My.Resources.UploadThread.CannotGetTripIndex, queueName, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(formattedData);
                                return;
                            }
                            else
                            {
                                short tripIndex = BitConverter.ToInt16(buffer, 0);
                                formattedData = string.Format(My.Resources.UploadThread.TripIndex, queueName, tripIndex.ToString()) + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(formattedData);
                            }
                        }
                        if ((!myMainForm.StopThread))
                        {
                            // Entries are numbered from 1, and each is read with its number in the
                            // instance position and trailing code 0.
                            for (int loopid = 1; loopid <= numQueueEntries; loopid++)
                            {
                                bufferlength = 0;
                                if (myDeviceAccess.SendGeneric(port, bIsVirtual, 0, queueCode, loopid, 0, ref buffer, ref bufferlength) != 0)
                                {
                                    myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.CannotGetQueueEntry, loopid.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine);
                                }
                                else
                                {
                                    // QueueEntry decodes the reply bytes into code, source, text
                                    // and data values; the timestamp uses the time-zone data read
                                    // above.
                                    QueueEntry queEntry = new QueueEntry(buffer, bufferlength);
                                    string paramValue = "";
                                    structFullParameterInfo paramInfo = new structFullParameterInfo();
                                    formattedData = string.Format(My.Resources.UploadThread.QueueEntry, queueName, loopid.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.Code, queueName, queEntry.Code.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.SourcePort, queueName, queEntry.SourcePort.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.SourceInstance, queueName, queEntry.SourceInstance.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.TextWithPrefix, queueName, queEntry.Text) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.TimeStamp, queueName, queEntry.GetTimeStamp(gTimeZoneData)) + Environment.NewLine;
                                    if (paramList.Count > 0)
                                    {
                                        // Data values are paired by index with the parameter list,
                                        // and a parameter number of zero or less skips its value.
                                        for (int j = 0; j <= queEntry.Data.Count - 1; j++)
                                        {
                                            if (Operators.ConditionalCompareObjectGreater(paramList[j], 0, false))
                                            {
                                                formattedData = formattedData + "\t" + string.Format(My.Resources.UploadThread.DataParameterNumber, queueName, ((short)(paramList[j])).ToString());
                                                myDeviceAccess.GetFullParameterDescription(new ParameterID(port, Conversions.ToInteger(paramList[j]), false, bIsVirtual), out paramInfo);
                                                myDeviceAccess.ConvertParameterInternalValueToEngineer(new ParameterID(port, Conversions.ToInteger(paramList[j]), false, bIsVirtual), Conversions.ToInteger(queEntry.Data[j]), out paramValue);
                                                // Each data value prints as raw hex and as its
                                                // engineering value with unit, for example 0x1F = 31
                                                // followed by the unit.
                                                formattedData = formattedData + " [" + paramInfo.strName.Trim() + "] = 0x" + ((int)queEntry.Data[j]).ToString("X") + " = " + paramValue.Trim() + " " + paramInfo.strUnit + Environment.NewLine;
                                            }
                                        }
                                    }

                                    formattedData+=Environment.NewLine;
                                }
                                myMainForm.ThreadSafeAppendText(formattedData);
                                if ((myMainForm.StopThread))
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the diagnostic items of one port side whose value differs from the default. It
        /// mirrors GetDPIParameterData but uses the diagnostic parameter types, gets its count from
        /// a different request and ignores links.
        /// </summary>
        private void GetDPIDiagnosticData(int port, bool isVirtual)
        {
            string result;
            string engValue = "";
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.NonDefaultDiagnosticValues, port.ToString()) + Environment.NewLine);
            if (isVirtual)
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.HostData + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.DeviceData + Environment.NewLine + Environment.NewLine);
            }
            byte[] buffer = new byte[128 + 1];
            int bufferlength = 0;
            if (myDeviceAccess.SendGeneric(port, isVirtual, 0, 33, 0, 2, ref buffer, ref bufferlength) != 0)
            {
                result = string.Format(My.Resources.UploadThread.CannotGetNumDiagItems, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(result);
                return;
            }
            else
            {
                short numDiagnosticItems;
                // A signed Int16 count; zero or negative makes the loop below run no times.
                numDiagnosticItems = BitConverter.ToInt16(buffer, 0);
                if ((!myMainForm.StopThread))
                {
                    ParameterType thisType = ParameterType.RealDiagnostic;
                    if (isVirtual)
                    {
                        thisType = ParameterType.VirtualDiagnostic;
                    }
                    for (int i = 1; i <= numDiagnosticItems; i++)
                    {
                        ParameterID thisParameter = new ParameterID(port, i, thisType);
                        structFullParameterInfo paramInfo = new structFullParameterInfo();
                        if (myDeviceAccess.GetFullParameterDescription(thisParameter, out paramInfo) != 0)
                        {
                            result = string.Format(My.Resources.UploadThread.ParameterError, i.ToString(), myDeviceAccess.LastError) + Environment.NewLine;
                            myMainForm.ThreadSafeAppendText(result);
                        }
                        else if (paramInfo.nValue != paramInfo.nDefaultValue)
                        {
                            if (myDeviceAccess.ConvertParameterInternalValueToEngineer(thisParameter, paramInfo.nValue, out engValue) != 0)
                            {
                                engValue = myDeviceAccess.LastError;
                            }
                            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.ParameterInfo, i.ToString(), paramInfo.strName.Trim(), engValue, paramInfo.strUnit.Trim()) + Environment.NewLine);
                        }
                        if ((myMainForm.StopThread))
                            return;
                    }
                    result = Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(result);
                }
            }
        }
        
        /// <summary>
        /// Upload path for ports answered through the identity and queue requests of
        /// GetSPIdentityData and GetSPQueueData. It prints basic identity for all ports, then for
        /// each port its component identity, non-default real parameters and regular queue, plus
        /// the warning queue when a family code is known. No option words are read, so the option
        /// lists are not filled on this path.
        /// </summary>
        public void SPUpload()
        {
            int[] ports = null;
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.BeginningUpload + Environment.NewLine + "==================================================" + Environment.NewLine);
            if (myDeviceAccess.GetPortsInUse(out ports) != 0)
            {
                myMainForm.ThreadSafeAppendText(Environment.NewLine + string.Format(My.Resources.UploadThread.PortsInUseError, myDeviceAccess.LastError));
                myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.UploadAborted + Environment.NewLine + "==================================================" + Environment.NewLine);
                myMainForm.ThreadSafeFinishEnable();
                return;
            }
            else
            {
                if ((!myMainForm.StopThread))
                {
                    // As in DPIUpload, every port's summary comes before any detailed pass.
                    foreach (int port in ports)
                    {
                        GetBasicIdentityData(port);
                        if ((myMainForm.StopThread))
                            return;
                    }

                    foreach (int port in ports)
                    {
                        GetSPIdentityData(port);
                        if ((myMainForm.StopThread))
                            return;
                        // Only the real side's parameters are listed here; no virtual pass exists
                        // on this path.
                        GetDPIParameterData(port, false);
                        if ((myMainForm.StopThread))
                            return;
                        GetSPQueueData(port, false);
                        if ((myMainForm.StopThread))
                            return;
                        // myDeviceFamily was just set by GetSPIdentityData for this port, unless
                        // that read failed and left the previous port's value.
                        if (myDeviceFamily != 0)
                        {
                            GetSPQueueData(port, true);
                        }
                        if ((myMainForm.StopThread))
                            return;
                    }
                    ThreadSafeGetSystemInfo();
                    if ((!myMainForm.StopThread))
                    {
                        myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + My.Resources.UploadThread.UploadComplete + Environment.NewLine + "==================================================" + Environment.NewLine + Environment.NewLine);
                        myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.USTechSupport + Environment.NewLine + My.Resources.UploadThread.USEmail + Environment.NewLine + Environment.NewLine + My.Resources.UploadThread.UKTechSupport + Environment.NewLine + My.Resources.UploadThread.UKEmail + Environment.NewLine + Environment.NewLine + My.Resources.UploadThread.GermanyTechSupport + Environment.NewLine + My.Resources.UploadThread.GermanyEmail);
                        myMainForm.ThreadSafeFinishEnable();
                    }
                }
            }
        }

        /// <summary>
        /// Prints identity data for one port and the name, firmware version and a second value for
        /// each of its components. Formatting differs slightly from the other identity methods:
        /// brand and configuration codes use bare hex, while the family code keeps the 0x prefix.
        /// </summary>
        private void GetSPIdentityData(int port)
        {
            int result;
            int outputValue;
            string s = "==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.ReadingSpecificPortInfo, port.ToString()) + Environment.NewLine + Environment.NewLine;
            myMainForm.ThreadSafeAppendText(s);
            result = myDeviceAccess.GetBrandCode(port, out outputValue);
            // Conversion.Hex gives unpadded hex without a prefix: 10 prints as A, whereas the
            // family code below prints 10 as 0x0A.
            s = Conversions.ToString(Conversion.Hex(outputValue));
            if (result != 0)
            {
                s = myDeviceAccess.LastError;
            }
            s = string.Format(My.Resources.UploadThread.BrandCode, s) + Environment.NewLine;
            myMainForm.ThreadSafeAppendText(s);
            if ((!myMainForm.StopThread))
            {
                result = myDeviceAccess.GetFamilyCode(port, out outputValue);
                s = "0x" + outputValue.ToString("X2");
                if (result != 0)
                {
                    s = myDeviceAccess.LastError;
                }
                else
                {
                    myDeviceFamily = outputValue;
                }
                s = string.Format(My.Resources.UploadThread.FamilyCode, s) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s);
                if ((!myMainForm.StopThread))
                {
                    result = myDeviceAccess.GetConfigCode(port, out outputValue);
                    s = Conversions.ToString(Conversion.Hex(outputValue));
                    if (result != 0)
                    {
                        s = myDeviceAccess.LastError;
                    }
                    s = string.Format(My.Resources.UploadThread.ConfigCode, s) + Environment.NewLine;
                    myMainForm.ThreadSafeAppendText(s);
                    if ((!myMainForm.StopThread))
                    {
                        result = myDeviceAccess.GetDeviceFamilyText(port, out s);
                        if (result != 0)
                        {
                            s = myDeviceAccess.LastError;
                        }
                        s = string.Format(My.Resources.UploadThread.FamilyText, s) + Environment.NewLine;
                        myMainForm.ThreadSafeAppendText(s);
                        if ((!myMainForm.StopThread))
                        {
                            // Configuration text failure prints LastError inside the normal line,
                            // and the user text read that follows has no stop check before it.
                            if (myDeviceAccess.GetDeviceConfigurationText(port, out s) != 0)
                            {
                                s = myDeviceAccess.LastError;
                            }
                            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.ConfigText, s) + Environment.NewLine);
                            if (myDeviceAccess.GetDeviceUserText(port, out s) != 0)
                            {
                                myMainForm.ThreadSafeAppendText(My.Resources.UploadThread.UserTextNotAvail + Environment.NewLine);
                            }
                            else
                            {
                                myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.UserText, s) + Environment.NewLine);
                            }
                            if ((!myMainForm.StopThread))
                            {
                                result = myDeviceAccess.GetDeviceStatusText(port, out s);
                                if (result != 0)
                                {
                                    s = myDeviceAccess.LastError;
                                }
                                s = string.Format(My.Resources.UploadThread.StatusText, s) + Environment.NewLine;
                                myMainForm.ThreadSafeAppendText(s);
                                if ((!myMainForm.StopThread))
                                {
                                    byte[] buffer = new byte[128 + 1];
                                    int bufferlength = 0;
                                    result = myDeviceAccess.SendGeneric(port, 0, 1, 0, 4, ref buffer, ref bufferlength);
                                    if (result != 0)
                                    {
                                        s = string.Format(My.Resources.UploadThread.CantGetNumOfComponents, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                        myMainForm.ThreadSafeAppendText(s);
                                        return;
                                    }
                                    else
                                    {
                                        // Here the count is always read as an Int16 from bytes 0
                                        // and 1, regardless of the reply length.
                                        short numberOfComponents = BitConverter.ToInt16(buffer, 0);
                                        if ((!myMainForm.StopThread))
                                        {
                                            for (int i = 1; i <= numberOfComponents; i++)
                                            {
                                                //component name
                                                bufferlength = 0;
                                                // Component names use trailing code 0, and the
                                                // decoded length is taken from the reply length.
                                                result = myDeviceAccess.SendGeneric(port, 0, 1, i, 0, ref buffer, ref bufferlength);
                                                if (result != 0)
                                                {
                                                    s = string.Format(My.Resources.UploadThread.MicroprocessorNameNotAvail, i.ToString()) + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                else
                                                {
                                                    s = string.Format(My.Resources.UploadThread.MicroprocessorName, i.ToString(), System.Text.Encoding.ASCII.GetString(buffer, 0, bufferlength)) + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                if ((myMainForm.StopThread))
                                                    break;
                                                //firmware rev
                                                bufferlength = 0;
                                                result = myDeviceAccess.SendGeneric(port, 0, 1, i, 1, ref buffer, ref bufferlength);
                                                if (result != 0)
                                                {
                                                    s = string.Format(My.Resources.UploadThread.CannotGetMicroprocessorFirmware, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                else
                                                {
                                                    // The two bytes, low byte first, are divided by 100:
                                                    // bytes 245 and 1 give 245 + 256 = 501, which prints
                                                    // as 5.01.
                                                    float fwRev = Conversions.ToSingle(Operators.DivideObject(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(buffer.GetValue(1), 256)), 100));
                                                    s = string.Format(My.Resources.UploadThread.MicroprocessorFirmwareVersion, i.ToString(), fwRev.ToString("0.00")) + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                if ((myMainForm.StopThread))
                                                    break;
                                                bufferlength = 0;
                                                result = myDeviceAccess.SendGeneric(port, 0, 1, i, 1, ref buffer, ref bufferlength);
                                                if (result != 0)
                                                {
                                                    s = string.Format(My.Resources.UploadThread.CannotGetMicroprocessorLanguage, i.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                else
                                                {
                                                    // The same two-byte divide-by-100 formula is
                                                    // applied, and the result is printed with two
                                                    // decimals.
                                                    float language = Conversions.ToSingle(Operators.DivideObject(Operators.AddObject(buffer.GetValue(0), Operators.MultiplyObject(buffer.GetValue(1), 256)), 100));
                                                    s = string.Format(My.Resources.UploadThread.MicroprocessorLanguage, i.ToString(), language.ToString("0.00")) + Environment.NewLine;
                                                    myMainForm.ThreadSafeAppendText(s);
                                                }
                                                if ((myMainForm.StopThread))
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints one queue for a port in this upload path: the warning queue when warning is set,
        /// otherwise the fault or event queue. It reads the entry count, the trip index for the
        /// non-warning queue, and each entry decoded by SPQueueEntry; a failed count or trip index
        /// read ends the section.
        /// </summary>
        private void GetSPQueueData(int port, bool warning)
        {
            string s1, s2;
            int queueCode;
            // Queue code 8 selects the warning queue and 7 the regular one.
            if (warning)
            {
                s1 = My.Resources.UploadThread.WarningQueue;
                queueCode = 8;
            }
            else
            {
                // Any nonzero family code names the regular queue a fault queue; zero names it an
                // event queue.
                if (myDeviceFamily != 0)
                {
                    s1 = My.Resources.UploadThread.FaultQueue;
                }
                else
                {
                    s1 = My.Resources.UploadThread.EventQueue;
                }
                queueCode = 7;
            }
            myMainForm.ThreadSafeAppendText("==================================================" + Environment.NewLine + string.Format(My.Resources.UploadThread.QueueEntry, s1, port.ToString()) + Environment.NewLine);
            myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.QueueEntriesExplanationText, s1) + Environment.NewLine + Environment.NewLine);
            byte[] buffer = new byte[128 + 1];
            int bufferlength = 0;
            // The count is requested with trailing code 1 on instance 0 of the queue code.
            if (myDeviceAccess.SendGeneric(port, 0, queueCode, 0, 1, ref buffer, ref bufferlength) != 0)
            {
                s2 = string.Format(My.Resources.UploadThread.CannotGetNumOfQueueEntries, s1, port.ToString()) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s2);
                return;
            }
            else
            {
                // A signed Int16; zero or a negative count prints the count line and no entries.
                short numQueueEntries = BitConverter.ToInt16(buffer, 0);
                s2 = string.Format(My.Resources.UploadThread.NumOfQueueEntries, s1, numQueueEntries.ToString()) + Environment.NewLine;
                myMainForm.ThreadSafeAppendText(s2);
                if ((!myMainForm.StopThread))
                {
                    bufferlength = 0;
                    if (!warning)
                    {
                        // The trip index is read only for the regular queue, using the literal 7,
                        // which equals queueCode on this path.
                        if (myDeviceAccess.SendGeneric(port, 0, 7, 0, 1, ref buffer, ref bufferlength) != 0)
                        {
                            s2 = string.Format(My.Resources.UploadThread.CannotGetTripIndex, s1, port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine;
                            myMainForm.ThreadSafeAppendText(s2);
                            return;
                        }
                        else
                        {
                            short tripIndex = BitConverter.ToInt16(buffer, 0);
                            s2 = string.Format(My.Resources.UploadThread.TripIndex, s1, tripIndex.ToString()) + Environment.NewLine;
                            myMainForm.ThreadSafeAppendText(s2);
                        }
                    }
                    if ((!myMainForm.StopThread))
                    {
                        for (int loopid = 1; loopid <= numQueueEntries; loopid++)
                        {
                            bufferlength = 0;
                            if (myDeviceAccess.SendGeneric(port, 0, queueCode, loopid, 0, ref buffer, ref bufferlength) != 0)
                            {
                                myMainForm.ThreadSafeAppendText(string.Format(My.Resources.UploadThread.CannotGetQueueEntryNumber, s1, loopid.ToString(), port.ToString()) + Environment.NewLine + myDeviceAccess.LastError + Environment.NewLine);
                            }
                            else
                            {
                                // SPQueueEntry decodes text, code and timestamp from the reply;
                                // unlike QueueEntry, its timestamp uses no time-zone data.
                                SPQueueEntry queEntry = new SPQueueEntry(buffer, bufferlength);
                                s2 = string.Format(My.Resources.UploadThread.QueueEntry, s1, loopid.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.TextWithPrefix, s1, queEntry.Text) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.Code, s1, queEntry.Code.ToString()) + Environment.NewLine + "\t" + string.Format(My.Resources.UploadThread.TimeStamp, s1, queEntry.GetTimeStamp()) + Environment.NewLine;
                                s2 = s2 + Environment.NewLine;
                            }
                            myMainForm.ThreadSafeAppendText(s2);
                            if ((myMainForm.StopThread))
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signature with no arguments and no result, matching GetSystemInfo, so that the method
        /// can be handed to Control.Invoke.
        /// </summary>
        public delegate void VoidHelperDelegate();
    }
}
