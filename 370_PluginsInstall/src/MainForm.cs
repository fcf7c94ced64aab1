/*
 * Installs plugin folders by copying the subfolders found under the Packages and Addins folders of
 * a source directory into a destination root, driven from a small form or run unattended. The
 * constructor merges settings in order: XML config file, then application settings, then
 * command-line switches. It then opens the log, checks both paths and lists the plugin folders in
 * a tree. Install gathers the listed folders and hands them to InstallDirectories, which passes
 * each folder's files to InstallFiles; every copied file then goes through Unblock, which shells
 * out via Execute. Any red error line sets a flag that decides whether the form closes on its own
 * or waits for Continue.
 */
namespace PluginsInstall
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public class MainForm : Form
    {
        /// <summary>
        /// Names of the two source subfolders; FillSrcTreeView adds them as tree nodes in this
        /// order, and BtnInstallClick reads them back by index 0 and 1.
        /// </summary>
        private const string PACKAGES_STORAGE_SUBDIR = "Packages";
        private const string ADDINS_STORAGE_SUBDIR = "Addins";
        /// <summary>
        /// Relative path, so the config file is looked up in the process's current directory rather
        /// than next to the executable.
        /// </summary>
        private const string CONFIG_FILE_PATH = "./PluginsInstall.xml";
        /// <summary>
        /// Keys looked up in the XML config; a key only counts when its value is non-empty,
        /// otherwise the application settings default is used.
        /// </summary>
        private const string DEST_FOLDER_CONFIG_KEY = "DestFolder";
        private const string SOURCE_FOLDER_CONFIG_KEY = "SourceFolder";
        private const string LOG_FILE_PATH_CONFIG_KEY = "LogFileNamePath";
        /// <summary>
        /// Win32 system-menu command id for Close; deleting it from the system menu disables the
        /// window's close button.
        /// </summary>
        private const int SC_CLOSE = 0xF060;

        [DllImport("user32.dll")]
        private static extern bool DeleteMenu(IntPtr hMenu, int nPosition, int wFlags);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Splits captured console output into lines; with empty entries removed, a CRLF pair
        /// yields one break, not an empty line.
        /// </summary>
        private static readonly char[] _streamSepa = new char[] { '\r', '\n' };

        /// <summary>
        /// Static, so the EULA call to streams.exe runs at most once per process, not once per
        /// file.
        /// </summary>
        private static bool _initStreamsEula = false;
        /// <summary>
        /// Starts true and is switched off permanently the first time streams.exe is not found, so
        /// later files skip unblocking without checking again.
        /// </summary>
        private static bool _streamsExeFound = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.TreeView tvwSource;
        private System.Windows.Forms.TextBox txtDestPath;
        private System.Windows.Forms.RichTextBox txtTraceView;
        private System.Windows.Forms.GroupBox gbDestPath;
        private System.Windows.Forms.Button btnDestPathBrowse;
        private System.Windows.Forms.FolderBrowserDialog fbdSelectDestPath;
        private System.Windows.Forms.Button buttonContinue;

        private readonly Logger _logger;
        /// <summary>
        /// True replaces existing destination files unconditionally; the update switch sets it
        /// false so only older destination files are replaced.
        /// </summary>
        private bool _overwrite = true;

        private string _srcPath;
        private string _dstPath;
        /// <summary>
        /// Set by AppendTextError and read in BtnInstallClick's finally block to choose between
        /// closing and showing Continue.
        /// </summary>
        private bool _warningDuringInstallation;
        private bool _quietInstall;

        /// <summary>
        /// Closes the logger as well as the designer components; MainFormFormClosed also closes it,
        /// so both paths null-check it first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_logger != null)
                {
                    _logger.Close();
                }
            }

            base.Dispose(disposing);
        }

        // tell object how it should be initialized
        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnInstall = new System.Windows.Forms.Button();
            this.tvwSource = new System.Windows.Forms.TreeView();
            this.txtDestPath = new System.Windows.Forms.TextBox();
            this.txtTraceView = new System.Windows.Forms.RichTextBox();
            this.gbDestPath = new System.Windows.Forms.GroupBox();
            this.btnDestPathBrowse = new System.Windows.Forms.Button();
            this.fbdSelectDestPath = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.gbDestPath.SuspendLayout();
            this.SuspendLayout();

            // btnInstall
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnInstall.Location = new System.Drawing.Point(195, 349);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(100, 25);
            this.btnInstall.TabIndex = 0;
            this.btnInstall.Text = "&Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.BtnInstallClick);

            // tvwSource
            this.tvwSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwSource.CheckBoxes = true;
            this.tvwSource.Location = new System.Drawing.Point(4, 10);
            this.tvwSource.Margin = new System.Windows.Forms.Padding(2);
            this.tvwSource.Name = "tvwSource";
            this.tvwSource.Size = new System.Drawing.Size(485, 194);
            this.tvwSource.TabIndex = 1;
            this.tvwSource.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TvwSourceBeforeCheck);
            this.tvwSource.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TvwSourceAfterCheck);

            // txtDestPath
            this.txtDestPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDestPath.BackColor = System.Drawing.SystemColors.Info;
            this.txtDestPath.Location = new System.Drawing.Point(45, 228);
            this.txtDestPath.Name = "txtDestPath";
            this.txtDestPath.ReadOnly = true;
            this.txtDestPath.Size = new System.Drawing.Size(435, 20);
            this.txtDestPath.TabIndex = 2;

            // txtTraceView
            this.txtTraceView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTraceView.Location = new System.Drawing.Point(4, 266);
            this.txtTraceView.Name = "txtTraceView";
            this.txtTraceView.ReadOnly = true;
            this.txtTraceView.Size = new System.Drawing.Size(485, 77);
            this.txtTraceView.TabIndex = 3;
            this.txtTraceView.Text = "";
            this.txtTraceView.WordWrap = false;

            // gbDestPath
            this.gbDestPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDestPath.Controls.Add(this.btnDestPathBrowse);
            this.gbDestPath.Location = new System.Drawing.Point(4, 209);
            this.gbDestPath.Name = "gbDestPath";
            this.gbDestPath.Size = new System.Drawing.Size(485, 46);
            this.gbDestPath.TabIndex = 4;
            this.gbDestPath.TabStop = false;
            this.gbDestPath.Text = "Destination Plugins root Folder";

            // btnDestPathBrowse
            this.btnDestPathBrowse.Location = new System.Drawing.Point(8, 18);
            this.btnDestPathBrowse.Name = "btnDestPathBrowse";
            this.btnDestPathBrowse.Size = new System.Drawing.Size(24, 20);
            this.btnDestPathBrowse.TabIndex = 0;
            this.btnDestPathBrowse.Text = "...";
            this.btnDestPathBrowse.UseVisualStyleBackColor = true;
            this.btnDestPathBrowse.Click += new System.EventHandler(this.BtnDestPathBrowseClick);

            // fbdSelectDestPath
            this.fbdSelectDestPath.Description = "Select Destination Plugins root Folder";
            this.fbdSelectDestPath.RootFolder = System.Environment.SpecialFolder.MyComputer;

            // buttonContinue
            this.buttonContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonContinue.Location = new System.Drawing.Point(380, 349);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(100, 25);
            this.buttonContinue.TabIndex = 5;
            this.buttonContinue.Text = "&Continue";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Visible = false;
            this.buttonContinue.Click += new System.EventHandler(this.ButtonContinueClick);

            // MainForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 381);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.txtTraceView);
            this.Controls.Add(this.txtDestPath);
            this.Controls.Add(this.tvwSource);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.gbDestPath);
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 419);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Plugins Installer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormFormClosed);
            this.gbDestPath.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Any failure in setup ends in Close with exit code -1; ClosingException marks failures
        /// that were already reported to the user or the log.
        /// </summary>
        public MainForm()
        {
            try
            {
                this.InitializeComponent();

                // Reset first so a normal run reports success unless a later step sets -1.
                Environment.ExitCode = 0;

                // reove the close button from the popup window
                // Where user32 or its system menu is absent (Mono on Linux) the close button stays.
                try
                {
                    // Gets the window's own system menu (bRevert false) so the Close entry can be
                    // removed from it; flag 0 makes DeleteMenu treat SC_CLOSE as a command id.
                    IntPtr systemMenu = GetSystemMenu(Handle, false);
                    DeleteMenu(systemMenu, SC_CLOSE, 0);
                }
                catch (TypeLoadException)
                {
                }

                string destFolder;
                string srcFolder;
                string logFilename;

                // Only properties with a non-empty value go into the dictionary, so a blank entry
                // in the XML falls back to the application settings default instead of overriding
                // it with an empty string.
                SettingXML settingXML = SettingXML.GetConfigFromFile(CONFIG_FILE_PATH);
                var configSettings = new Dictionary<string, string>();
                foreach (var property in settingXML.Properties)
                {
                    if (!string.IsNullOrEmpty(property.Value))
                    {
                        configSettings[property.Name] = property.Value;
                    }
                }

                if (configSettings.ContainsKey(DEST_FOLDER_CONFIG_KEY))
                {
                    this._dstPath = configSettings[DEST_FOLDER_CONFIG_KEY];
                }
                else
                {
                    this._dstPath = PluginsInstall.Properties.Settings.Default.DestFolder;
                }

                if (configSettings.ContainsKey(SOURCE_FOLDER_CONFIG_KEY))
                {
                    this._srcPath = configSettings[SOURCE_FOLDER_CONFIG_KEY];
                }
                else
                {
                    this._srcPath = PluginsInstall.Properties.Settings.Default.SourceFolder;
                }

                if (configSettings.ContainsKey(LOG_FILE_PATH_CONFIG_KEY))
                {
                    logFilename = configSettings[LOG_FILE_PATH_CONFIG_KEY];
                }
                else
                {
                    logFilename = PluginsInstall.Properties.Settings.Default.LogFilenamePath;
                }

                string[] warnings;
                // Log file path is passed by ref so a -l switch replaces the configured one before
                // the logger is created; source and destination come back separately and are
                // applied only after logging.
                this.ParseArgs(Environment.GetCommandLineArgs(), out srcFolder, out destFolder, out this._quietInstall, out this._overwrite, ref logFilename, out warnings);

                // Creates the log file's folder first; a bare file name has no directory part and
                // is used as is.
                string parentDirectory = Path.GetDirectoryName(logFilename);
                if (!string.IsNullOrEmpty(parentDirectory) && !Directory.Exists(parentDirectory))
                {
                    Directory.CreateDirectory(parentDirectory);
                }

                // Logger exists only from here on; Logit is a no-op before this, which is why
                // ParseArgs collects its warnings instead of logging them directly.
                this._logger = new Logger(1, 1, logFilename);
                this.Logit(string.Format("\nStart tool -> {0}", this.Text));
                this.Logit(Environment.CommandLine);
                // These lines log the configured folders, before any -s or -d command-line value
                // replaces them below.
                this.Logit(string.Format("Source Folder -> {0}", this._srcPath));
                this.Logit(string.Format("Destination Folder -> {0}", this._dstPath));

                foreach (string warning in warnings)
                {
                    this.Logit(warning);
                }

                // A command-line source path replaces the configured one only when given and
                // non-empty.
                if (!string.IsNullOrEmpty(srcFolder))
                {
                    this._srcPath = srcFolder;
                }

                // Verify Source Path Validity
                if (!Directory.Exists(this._srcPath))
                {
                    string message1 = "Source path does not exists : " + this._srcPath + "\n";
                    string message2 = "Error : Please review and correct source path argument.";
                    MessageBox.Show(message1, message2, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Logit returns its message, so the same text is logged and carried in the
                    // exception, which the catch below turns into exit code -1 and Close.
                    throw new ClosingException(this.Logit(string.Format("{0} [{1}]", message2, message1)));
                }

                // A destination given on the command line also disables the browse button, so the
                // user cannot change it in the form.
                if (!string.IsNullOrEmpty(destFolder))
                {
                    this._dstPath = destFolder;
                    this.btnDestPathBrowse.Enabled = false;
                }

                // Unlike the source, the destination need not exist yet; BtnInstallClick creates
                // it. Here it only has to pass IsPathValid.
                if (!IsPathValid(this._dstPath))
                {
                    string message1 = "Destination path is invalid : " + this._dstPath + "\n";
                    string message2 = "Error : Please review and correct destination path argument.";
                    MessageBox.Show(message1, message2, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    throw new ClosingException(this.Logit(string.Format("{0} [{1}]", message2, message1)));
                }

                this.txtDestPath.Text = this._dstPath;
                // Can throw ClosingException when both plugin folders are empty, which ends setup
                // through the catch below.
                this.FillSrcTreeView();

                if (this._quietInstall)
                {
                    this.Visible = false;
                    this.ShowInTaskbar = false;
                    this.WindowState = FormWindowState.Minimized;
                    // Posting queues the install on the UI message loop, so it runs after the
                    // constructor returns and the form's message loop starts, not inside
                    // construction.
                    SynchronizationContext.Current.Post(
                        (object state) =>
                            {
                                this.BtnInstallClick(this, null);
                            },
                        null);
                }
            }
            catch (ClosingException)
            {
                // ClosingException cases were already shown or logged, so only the exit code and
                // close remain.
                Environment.ExitCode = -1;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any other failure is shown with its stack trace and logged before closing with
                // exit code -1.
                var builder = new StringBuilder();
                builder.AppendLine(ex.Message);
                builder.AppendLine(ex.StackTrace);

                const string caption = "Error while loading";

                MessageBox.Show(builder.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                // ReSharper disable once LocalizableElement
                this.Logit(string.Format("{0} [{1}]", caption, builder));
                Environment.ExitCode = -1;
                this.Close();
            }
        }

        /// <summary>
        /// Accepts relative paths and absolute URIs on the local machine; a plain drive path such
        /// as C:\Plugins parses as a file URI with no host, which counts as loopback, while a UNC
        /// path naming another host fails. A string that does not parse at all also fails.
        /// </summary>
        private static bool IsPathValid(string path)
        {
            bool retVal = false;
            Uri uri;
            if (Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri))
            {
                // For a relative URI only the first test runs; the second clause applies only to
                // absolute ones.
                if (!uri.IsAbsoluteUri || (uri.IsAbsoluteUri && uri.IsLoopback))
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// In quiet mode the form is hidden again whenever something makes it visible, such as
        /// Application.Run showing the main form.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this._quietInstall)
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// Reads switches from index 1 on, since element 0 of Environment.GetCommandLineArgs is the
        /// program path. The loop steps by two, assuming a switch followed by its value; switches
        /// without a value do i-- so the net step is one. Example: "app -q -d X" reads -q at 1,
        /// steps back to 2, reads -d at 2 with X at 3, then stops at 4.
        /// </summary>
        private bool ParseArgs(string[] args, out string srcPath, out string dstPath, out bool quietInstall, out bool overwrite, ref string logfile, out string[] warnings)
        {
            bool success = true;
            List<string> warnList = new List<string>();

            srcPath = string.Empty;
            dstPath = string.Empty;
            quietInstall = false;
            overwrite = true;

            int argsCount = args.GetLength(0);

            for (int i = 1; i < argsCount; i += 2)
            {
                string arg = args[i];
                // Switch matching ignores case, so -Source and -SOURCE work; the original text is
                // still used in warnings.
                arg = arg.ToLower();

                switch (arg)
                {
                    case "/?":
                    case "-?":
                    case "-h":
                    case "/h":
                    case "-help":
                    case "/help":
                        i--;
                        // ShowHelp closes the form and throws ClosingException, so parsing stops
                        // here and the constructor ends with exit code -1.
                        this.ShowHelp();
                        break;

                    case "/s":
                    case "-s":
                    case "-source":
                    case "/source":
                        // A value switch at the very end of the line has no argument after it; it
                        // is recorded as a warning and the default stays.
                        if (args.Count() > (i + 1))
                        {
                            srcPath = args[i + 1];
                        }
                        else
                        {
                            success = false;
                            warnList.Add("Warning : command line switch " + args[i] + " is missing the Source path. Ignoring command line option.");
                        }

                        break;

                    case "/d":
                    case "-d":
                    case "-destination":
                    case "/destination":
                        if (args.Count() > (i + 1))
                        {
                            dstPath = args[i + 1];
                        }
                        else
                        {
                            success = false;
                            warnList.Add("Warning : command line switch " + args[i] + " is missing the Destination path. Ignoring command line option.");
                        }

                        break;

                    case "/l":
                    case "-l":
                    case "-log":
                    case "/log":
                        if (args.Count() > (i + 1))
                        {
                            // Writes through the ref parameter, replacing the log path chosen from
                            // config or settings.
                            logfile = args[i + 1];
                        }
                        else
                        {
                            success = false;
                            warnList.Add("Warning : command line switch " + args[i] + " is missing the Log file path. Ignoring command line option.");
                        }

                        break;

                    case "/q":
                    case "-q":
                    case "-quiet":
                    case "/quiet":
                        quietInstall = true;
                        i--;
                        break;

                    case "/u":
                    case "-u":
                    case "-update":
                    case "/update":
                        // Update mode: existing destination files are replaced only when older
                        // than the source, see InstallFiles.
                        overwrite = false;
                        i--;
                        break;

                    default:
                        success = false;

                        // ReSharper disable once LocalizableElement
                        warnList.Add("Warning : Unrecognized command line switch : " + args[i]);
                        break;
                }
            }

            // Warnings go back to the caller, which logs them once the logger exists.
            warnings = warnList.ToArray();

            return success;
        }

        private void ShowHelp()
        {
            string message = "Command line switches: \n" +
                             "-?\t\tHelp.\n" +
                             "-s[ource] <path>\tSource path.\n" +
                             "-d[estination] <path> Destination path.\n" +
                             "-l[og] <filename>\tLog file path.\n" +
                             "-q[uiet]\t\tQuiet installation: user does not need to press Install button.\n" +
                             "-u[pdate] \t\tCopy only files with newer timestamp.\n\n" +
                             "Example: PluginsInstall.exe -d \"c:\\program files\\Product\"";

            // Uses the form's namespace as the message box title.
            string caption = this.GetType().Namespace;
            MessageBox.Show(message, caption, MessageBoxButtons.OK);

            this.Close();
            // Thrown so the caller's parsing and the constructor stop; the constructor catches it
            // and sets exit code -1.
            throw new ClosingException();
        }

        /// <summary>
        /// Returns the message unchanged so callers can log and reuse the same text in one
        /// expression, as in the ClosingException throws.
        /// </summary>
        protected string Logit(string msg)
        {
            if (this._logger != null)
            {
                this._logger.Log(msg);
            }

            return msg;
        }

        /// <summary>
        /// Sets every descendant of node, not node itself, depth-first; these programmatic changes
        /// raise check events with action Unknown, which the tree handlers let through.
        /// </summary>
        private void SetCheck(TreeNode node, bool check)
        {
            foreach (TreeNode n in node.Nodes)
            {
                n.Checked = check;
                if (n.Nodes.Count != 0)
                {
                    this.SetCheck(n, check);
                }
            }
        }

        /// <summary>
        /// Called first with processSubDirectories false and a list of package folders: each
        /// package's own files go straight into destinationPath, then the method calls itself with
        /// that package's subfolders and true. In that second level each subfolder gets its own
        /// destination folder, and anything deeper is only warned about. Example:
        /// Packages/Foo/a.dll goes to dst/a.dll, Packages/Foo/bin/b.dll goes to dst/bin/b.dll,
        /// Packages/Foo/bin/x/c.dll is not copied.
        /// </summary>
        protected bool InstallDirectories(string destinationPath, List<DirectoryInfo> pluginsDirectories, bool processSubDirectories)
        {
            bool retVal = true;
            try
            {
                // Stays equal to destinationPath on the first level; only the second level
                // replaces it per subfolder.
                string currentDestinationSubPath = destinationPath;
                foreach (DirectoryInfo package in pluginsDirectories)
                {
                    if (processSubDirectories)
                    {
                        currentDestinationSubPath = Path.Combine(destinationPath, package.Name);
                        if (!Directory.Exists(currentDestinationSubPath))
                        {
                            Directory.CreateDirectory(currentDestinationSubPath);
                        }
                    }

                    // TopDirectoryOnly, because subfolders are handled by the recursive call or
                    // reported as skipped, never copied here.
                    FileInfo[] fileEntries = package.GetFiles("*.*", SearchOption.TopDirectoryOnly);
                    if (fileEntries.Length > 0)
                    {
                        this.InstallFiles(currentDestinationSubPath, fileEntries);
                    }

                    if (!processSubDirectories)
                    {
                        // The nested call reports its own errors and its return value is not used,
                        // so a failure inside one package does not stop the outer loop.
                        this.InstallDirectories(currentDestinationSubPath, package.GetDirectories().ToList(), true);
                    }
                    else if (package.GetDirectories().Count() > 0)
                    {
                        string subPackageNames = string.Empty;
                        foreach (var subPackage in package.GetDirectories())
                        {
                            subPackageNames = subPackageNames + subPackage.Name + " ";
                        }

                        // Third-level folders are listed by name in the log and trace view and
                        // left behind.
                        string message = "Warning: Subdirectories not copied for  [" + package.Name + "] Ignoring : " + subPackageNames;
                        this.Logit("InstallDirectories " + message);
                        this.txtTraceView.AppendText(message + Environment.NewLine);
                    }
                }
            }
            catch (IOException ex)
            {
                // Each handled exception ends the loop for this call, so packages after the
                // failing one in the same list are not processed; the error is shown in red and
                // the method returns false.
                this.Logit("InstallDirectories [IOException] - " + ex.Message);
                this.AppendTextError("Error for " + destinationPath + " : " + ex.Message);
                retVal = false;
            }
            catch (ArgumentException ae)
            {
                this.Logit("InstallDirectories [ArgumentException] - " + ae.Message);
                this.AppendTextError("Error for " + destinationPath + " : " + ae.Message);
                retVal = false;
            }
            catch (UnauthorizedAccessException un)
            {
                this.Logit("InstallDirectories [UnauthorizedAccessException] - " + un.Message);
                this.AppendTextError("Error for " + destinationPath + " : " + un.Message);
                retVal = false;
            }
            catch (System.Security.SecurityException se)
            {
                this.Logit("InstallDirectories [SecurityException] - " + se.Message);
                this.AppendTextError("Error for " + destinationPath + " : " + se.Message);
                retVal = false;
            }
            catch (NotSupportedException nse)
            {
                this.Logit("InstallDirectories [NotSupportedException] - " + nse.Message);
                this.AppendTextError("Error for " + destinationPath + " : " + nse.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Any red message sets the warning flag, which keeps the form open with the Continue
        /// button instead of closing automatically, except in a quiet run.
        /// </summary>
        protected void AppendTextError(string message)
        {
            // Set before writing so BtnInstallClick's finally block sees the error even if writing
            // to the box fails.
            this._warningDuringInstallation = true;

            // RichTextBox colours appended text with the current selection colour, so it is
            // switched to red for this line only and restored so later AppendText calls keep the
            // normal colour.
            Color currentColor = this.txtTraceView.SelectionColor;

            this.txtTraceView.SelectionColor = Color.Red;
            this.txtTraceView.AppendText(message + Environment.NewLine);

            this.txtTraceView.SelectionColor = currentColor;

            this.txtTraceView.ScrollToCaret();
        }

        /// <summary>
        /// Handles each file separately: copy, then version logging, then read-only clearing, then
        /// unblocking; an error in one step is logged and the next steps and files still run. Copy
        /// errors go to AppendTextError, which marks the install as having warnings; the method
        /// itself always returns true.
        /// </summary>
        protected bool InstallFiles(string destinationPath, FileInfo[] fileEntries)
        {
            foreach (FileInfo file in fileEntries)
            {
                string currentDest = Path.Combine(destinationPath, file.Name);

                try
                {
                    if (File.Exists(currentDest))
                    {
                        // With overwrite on, an existing file is always replaced; in update mode
                        // only when the destination's last write time is strictly earlier.
                        // Example: destination at 10:00 and source at 11:00 is copied; equal times
                        // or a newer destination are skipped.
                        if (this._overwrite || File.GetLastWriteTimeUtc(currentDest).Ticks < file.LastWriteTimeUtc.Ticks)
                        {
                            // Overwrite if overwrite == true
                            // or if destination is older than the source
                            this.txtTraceView.AppendText(currentDest + Environment.NewLine);

                            // ReSharper disable once LocalizableElement
                            this.Logit("InstallFiles - file timestamp [" + file.Name + " ] --- " + string.Format("[{0}] => [{1}]", file.FullName, currentDest));

                            FileAttributes attributes = File.GetAttributes(currentDest);
                            // A read-only destination would block File.Delete, so the flag is
                            // cleared first; if clearing fails only a warning is logged and the
                            // delete below raises the error that gets reported.
                            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                try
                                {
                                    File.SetAttributes(currentDest, attributes & ~FileAttributes.ReadOnly);
                                }
                                catch (UnauthorizedAccessException uae)
                                {
                                    // ReSharper disable once LocalizableElement
                                    this.Logit(string.Format("Warning : Remove Read-Only attribute Error : {0}", uae.Message));
                                }
                            }

                            // Deletes before copying even though Copy also overwrites, so the copy
                            // creates a fresh file rather than writing over the old one.
                            File.Delete(currentDest);
                            File.Copy(file.FullName, currentDest, true);
                        }
                        else
                        {
                            this.txtTraceView.AppendText("NOT copied since destination is more recent: " + currentDest + Environment.NewLine);
                            this.Logit("InstallFiles - file already installed (Do nothing) [" + file.Name + " ] --- " + string.Format("[{0}] => [{1}]", file.FullName, currentDest));
                        }
                    }
                    else
                    {
                        this.txtTraceView.AppendText(currentDest + Environment.NewLine);

                        // ReSharper disable once LocalizableElement
                        this.Logit("InstallFiles - Copy file [" + file.Name + " ] --- " + string.Format("[{0}] => [{1}]", file.FullName, currentDest));
                        // No overwrite flag here: the file did not exist when checked, so a file
                        // appearing in between raises IOException, handled below.
                        File.Copy(file.FullName, currentDest);
                    }
                }
                catch (UnauthorizedAccessException uae)
                {
                    string message = string.Format("Error : Copy Error : {0}", uae.Message);
                    this.AppendTextError(message);
                    this.Logit(message);
                }
                catch (IOException ioe)
                {
                    string message = string.Format("Error : Copy Error : {0}", ioe.Message);
                    this.AppendTextError(message);
                    this.Logit(message);
                }

                try
                {
                    // Logs version information for .dll files only, comparing the source with the
                    // copy now at the destination.
                    var extension = Path.GetExtension(file.Name);
                    if (!string.IsNullOrEmpty(extension))
                    {
                        if (extension.ToLower() == ".dll")
                        {
                            var data = File.ReadAllBytes(file.FullName);
                            // Loads the file from its bytes, so the file itself is not locked by
                            // the loaded assembly. A native DLL throws here and ends up in the
                            // catch as an info line.
                            var ass = System.Reflection.Assembly.Load(data);
                            var regex = "(?<=(Version=))[^\\s]+(?=\\,)";
                            Match match = Regex.Match(ass.FullName, regex);
                            var srcVersion = FileVersionInfo.GetVersionInfo(file.FullName);
                            this.Logit("INFO: InstallFiles - [" + file.Name + "] Src Assembly Version => " + match.Value + " File Version => " + srcVersion.FileVersion);

                            // If the copy failed and no destination file exists, reading it throws
                            // and is logged as info only.
                            data = File.ReadAllBytes(currentDest);
                            ass = System.Reflection.Assembly.Load(data);
                            Match match2 = Regex.Match(ass.FullName, regex);
                            var dstVersion = FileVersionInfo.GetVersionInfo(currentDest);
                            this.Logit("INFO: InstallFiles - [" + file.Name + "] Dst Assembly Version => " + match2.Value + " File Version => " + dstVersion.FileVersion);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ReSharper disable once LocalizableElement
                    this.Logit(string.Format("Info -> File Version not available [{0}] - {1}", file.Name, ex.Message));
                }

                try
                {
                    // File.Copy carries the source's attributes, so a read-only source would leave
                    // a read-only copy; the flag is removed from the destination so a later run
                    // can replace it.
                    if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(currentDest, File.GetAttributes(currentDest) & ~FileAttributes.ReadOnly);
                    }
                }
                catch (UnauthorizedAccessException uae)
                {
                    // ReSharper disable once LocalizableElement
                    this.Logit(string.Format("Warning : Clear Read-Only attribute Error : {0}", uae.Message));
                }

                // Quotes are added here because the path becomes part of the streams.exe
                // command-line arguments and may contain spaces.
                this.Unblock("\"" + currentDest + "\"");
            }

            return true;
        }

        /// <summary>
        /// Uses streams.exe from the current directory to delete the file's alternate data streams.
        /// The first call checks that the tool exists and runs its EULA acceptance; if it is
        /// missing, unblocking is switched off for the rest of the run. Every exception is only
        /// logged, so unblocking never stops an install.
        /// </summary>
        private void Unblock(string filename)
        {
            try
            {
                if (_streamsExeFound)
                {
                    string stdout;
                    int ret;
                    string[] lines;

                    if (!_initStreamsEula)
                    {
                        var path = Path.Combine(Directory.GetCurrentDirectory(), "streams.exe");
                        if (!File.Exists(path))
                        {
                            _streamsExeFound = false;
                            this.Logit("InstallFiles - WARNING: streams.exe not included in installation. UNBLOCK NOT performed.");
                        }
                        else
                        {
                            ret = Execute("streams.exe", "/accepteula", out stdout);
                            // The EULA result is only logged, never treated as an error;
                            // _initStreamsEula is set either way so this runs once.
                            if (ret != -1 || (stdout.Split(_streamSepa, StringSplitOptions.RemoveEmptyEntries).Count() > 6))
                            {
                                this.Logit("InstallFiles - EULA accept return code is: " + ret + " ." + stdout);
                            }

                            _initStreamsEula = true;
                        }
                    }

                    if (_streamsExeFound)
                    {
                        // Started by bare name, so the process launcher resolves it, not the full
                        // path checked above.
                        ret = Execute("streams.exe", "-d " + filename, out stdout);
                        lines = stdout.Split(_streamSepa, StringSplitOptions.RemoveEmptyEntries);

                        // A non-zero exit code or more than five output lines counts as a failure;
                        // the last output line goes into the red error message.
                        if (ret != 0 || (lines.Count() > 5))
                        {
                            this.Logit("InstallFiles - Unblock file [" + filename + " ] return code is: " + ret + ". " + stdout);
                            this.AppendTextError("Error on Unblock " + filename + " " + lines.Last());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logit("InstallFiles - Unblock file [" + filename + " ] exception is: " + ex);
            }
        }

        /// <summary>
        /// Runs the program without a window or shell and returns its exit code along with
        /// everything it wrote to standard output.
        /// </summary>
        private static int Execute(string application, string arguments, out string standardOutput)
        {
            standardOutput = string.Empty;

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = application;
            startInfo.Arguments = arguments;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;

            using (var p = new Process())
            {
                p.StartInfo = startInfo;
                p.Start();

                // Output is read to the end before waiting, otherwise a child that fills the
                // redirected pipe would block and WaitForExit would never return.
                standardOutput = p.StandardOutput.ReadToEnd();
                p.WaitForExit();

                return p.ExitCode;
            }
        }

        /// <summary>
        /// Builds a single root named after the source folder's last segment plus " Plugins", with
        /// Packages and Addins beneath it and one node per subfolder found. Throws ClosingException
        /// when no subfolder exists under either, which the constructor turns into exit code -1.
        /// Everything is then checked and expanded.
        /// </summary>
        private void FillSrcTreeView()
        {
            this.tvwSource.BeginUpdate();
            // Cleared first so the Packages and Addins nodes are at indexes 0 and 1, which
            // BtnInstallClick relies on.
            this.tvwSource.Nodes.Clear();
            this.tvwSource.Enabled = true;

            // ReSharper disable once LocalizableElement
            var parentNode = this.tvwSource.Nodes.Add(string.Format("{0} Plugins", Path.GetFileName(this._srcPath)));
            parentNode.Nodes.Add(new TreeNode(PACKAGES_STORAGE_SUBDIR));
            parentNode.Nodes.Add(new TreeNode(ADDINS_STORAGE_SUBDIR));
            var totalCount = 0;
            foreach (var child in parentNode.Nodes)
            {
                TreeNode node = child as TreeNode;
                this.FillChildTreeView(node, false);
                // Counts all descendants recursively; with getFileNames false those are just the
                // subfolder nodes.
                totalCount += node.GetNodeCount(true);
            }

            if (totalCount == 0)
            {
                this.Logit("Error: there is 0 packages and 0 addins to install.");
                throw new ClosingException();
            }

            parentNode.Checked = true;
            this.SetCheck(parentNode, true);

            // Expand Tree
            parentNode.ExpandAll();

            this.tvwSource.EndUpdate();
        }

        /// <summary>
        /// Lists subfolders of the source folder named by the node's text. With getFileNames true
        /// it also adds each subfolder's top-level files beneath it, using index to reach the
        /// subfolder node just added; that matches only if childNode had no children before the
        /// call.
        /// </summary>
        private void FillChildTreeView(TreeNode childNode, bool getFileNames)
        {
            try
            {
                var dir = new DirectoryInfo(Path.Combine(this._srcPath, childNode.Text));
                // A missing Packages or Addins folder raises DirectoryNotFoundException, an
                // IOException, which is logged below and leaves this node empty.
                var subPackages = dir.GetDirectories();
                var index = 0;
                foreach (DirectoryInfo subPackage in subPackages)
                {
                    if (!getFileNames)
                    {
                        childNode.Nodes.Add(subPackage.Name);
                    }
                    else
                    {
                        childNode.Nodes.Add(new TreeNode(subPackage.Name));

                        var files = subPackage.GetFiles("*.*", SearchOption.TopDirectoryOnly);
                        foreach (FileInfo file in files)
                        {
                            childNode.Nodes[index].Nodes.Add(file.Name);

                            this.Logit(string.Format("Src : {0}", file.FullName));
                        }

                        index++;
                    }
                }
            }
            catch (IOException ioe)
            {
                var builder = new StringBuilder();
                builder.Append("Error in FillChildTreeView() [");
                builder.Append(ioe.Message);
                builder.AppendLine("]");
                this.Logit(builder.ToString());
            }
        }

        /// <summary>
        /// Install entry, from the button or posted by the constructor in quiet mode. It collects
        /// the subfolders of the checked Packages and Addins folders and installs them all in one
        /// InstallDirectories call. Whatever the outcome, the finally block decides whether to
        /// close.
        /// </summary>
        private void BtnInstallClick(object sender, EventArgs e)
        {
            try
            {
                // Disabled for the rest of the run; the method never re-enables it, so a second
                // install cannot start from the same form.
                this.btnInstall.Enabled = false;
                if (!Directory.Exists(this._dstPath))
                {
                    Directory.CreateDirectory(this._dstPath);
                }

                // The root is node 0 and its children are Packages at 0 and Addins at 1, in the
                // order FillSrcTreeView adds them.
                var parentNode = this.tvwSource.Nodes[0];
                if (parentNode.Checked)
                {
                    var dir = new DirectoryInfo(this._srcPath);
                    this.txtTraceView.Clear();
                    var packages = new List<DirectoryInfo>();
                    if (parentNode.Nodes[0].Checked)
                    {
                        // Matches the folder by name in the source root only; the package list is
                        // its immediate subfolders, not the folder itself.
                        DirectoryInfo[] directoriesPackages = dir.GetDirectories(PACKAGES_STORAGE_SUBDIR, SearchOption.TopDirectoryOnly);
                        foreach (DirectoryInfo directory in directoriesPackages)
                        {
                            packages.AddRange(directory.GetDirectories());
                        }
                    }

                    if (parentNode.Nodes[1].Checked)
                    {
                        DirectoryInfo[] directoriesAddins = dir.GetDirectories(ADDINS_STORAGE_SUBDIR, SearchOption.TopDirectoryOnly);
                        foreach (DirectoryInfo directory in directoriesAddins)
                        {
                            packages.AddRange(directory.GetDirectories());
                        }
                    }

                    if (packages.Count > 0)
                    {
                        this.InstallDirectories(this._dstPath, packages, false);
                    }
                }

                // Errors inside InstallDirectories and InstallFiles are caught there, so a run
                // with only file errors still reaches this point and sets exit code 0.
                var sb = new StringBuilder();
                const string doneMessage = "Installation Done";
                const string successMessage = "Successful";
                sb.Append(doneMessage + " [");
                sb.Append(successMessage);
                sb.AppendLine("]");
                this.Logit(sb.ToString());
                Environment.ExitCode = 0;
            }
            catch (Exception ex)
            {
                // Only exceptions that escape the copy routines, such as failing to create the
                // destination folder, land here and set exit code -1.
                var sb = new StringBuilder();
                const string text = "Installation Error";
                sb.Append(text + " [");
                sb.Append(ex.Message);
                sb.AppendLine("]");
                this.Logit(sb.ToString());
                MessageBox.Show(ex.Message, text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.ExitCode = -1;
            }
            finally
            {
                // With no warnings, or in a quiet run, the form closes by itself; otherwise it
                // stays open for the user to read the errors.
                if (this._warningDuringInstallation)
                {
                    this.buttonContinue.Visible = true;
                    // This call sets the warning flag again; it only adds a final line pointing to
                    // the log file.
                    this.AppendTextError("Error(s) occurred during installation. Refer to above error messages. Log file is written in : " + this._logger.Logfile);
                    // In quiet mode no user is there to press Continue, so the form closes even
                    // with errors.
                    if (this._quietInstall)
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Any check change made by the user is forced back to checked, so the tree only shows what
        /// will be installed. Changes made from code arrive with action Unknown and pass, which
        /// also keeps the assignment here from re-entering this branch.
        /// </summary>
        private void TvwSourceAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                e.Node.Checked = true;
            }
        }

        /// <summary>
        /// Same rule before the change, so a user click cannot clear a box.
        /// </summary>
        private void TvwSourceBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                e.Node.Checked = true;
            }
        }

        /// <summary>
        /// The dialog's result is not read; an empty selected path, as when nothing has been
        /// chosen, leaves the destination unchanged.
        /// </summary>
        private void BtnDestPathBrowseClick(object sender, EventArgs e)
        {
            this.fbdSelectDestPath.ShowDialog();
            if (this.fbdSelectDestPath.SelectedPath != string.Empty)
            {
                this.txtDestPath.Text = this.fbdSelectDestPath.SelectedPath;
                this._dstPath = this.fbdSelectDestPath.SelectedPath;
            }
        }

        /// <summary>
        /// Shown only after errors, so the user can read the trace before the form closes.
        /// </summary>
        private void ButtonContinueClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closes the log when the window closes; Dispose also closes it later, guarded by the same
        /// null check.
        /// </summary>
        private void MainFormFormClosed(object sender, FormClosedEventArgs e)
        {
            if (this._logger != null)
            {
                this._logger.Close();
            }
        }
    }
}
