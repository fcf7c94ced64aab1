/*
 * Shows error reports inside the Visual Studio host and, if the user accepts the dialog, packs
 * diagnostic data into a zip archive. The public report overloads hand their work to the UI thread
 * that was captured at construction. The exception-taking overloads first divert access-denied and
 * user-cancelled exceptions, then pass name, description and source to ReportErrorCore.
 * ReportErrorCore shows the dialog, logs, and calls GenerateReport, which writes info.txt and an
 * optional screenshot into a timestamped folder, zips it and deletes the folder. It then sets the
 * shell error info and ends the process for fatal reports. All instances share static state: the
 * UI context, a reentrancy flag and customization values read lazily from the registry.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using log4net;
    using Microsoft.VisualStudio.Shell.Interop;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Core.Authoring;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
	using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Imaging;
    using System.Drawing;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO.Packaging;
    using System.IO;
    using System.Management;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using ZalveLia.Setup;
    using Microsoft.Win32;

    public class AcfUIShell : AcfService, SAcfUIShell, IAcfUIShell
    {
        /// <summary>
        /// Static, so the first instance built fixes the context for every later instance; it stays
        /// null while constructions happen on threads without a synchronization context, and a
        /// later constructor can still fill it.
        /// </summary>
        private static SynchronizationContext _mainUiThread;
        /// <summary>
        /// Reentrancy guard shared by all instances: set by ReportErrorCore while a report is shown
        /// and cleared in its finally block, so calls arriving meanwhile are dropped at entry.
        /// </summary>
        private static bool _displayErrorInProgress;
        /// <summary>
        /// Lazily filled from GetService; a null result is not cached, so the lookup is retried on
        /// the next access.
        /// </summary>
        private IVsUIShell _vsUiShellCache;
        /// <summary>
        /// Null means the customization has not been read yet; the getters use that to trigger
        /// ReadCustomizationFromRegistry.
        /// </summary>
        private static string _productSupportEmail;
        private static string _companyName;
        /// <summary>
        /// Whether exception descriptions are shown to the user and echoed to the output window;
        /// defaults to true and can be switched off through the registry.
        /// </summary>
        private static bool _showDetails;

        /// <summary>
        /// Records the current synchronization context only when none is stored yet, so an instance
        /// created on the UI thread must come first for later calls to marshal correctly.
        /// </summary>
        public AcfUIShell(IServiceProvider provider)
            : base(provider)
        {
            if (_mainUiThread == null)
            {
                _mainUiThread = SynchronizationContext.Current;
            }

            Logger.Debug(String.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this) + Environment.NewLine);
        }

        /// <summary>
        /// Resolves the host UI shell once and reuses it; ReportErrorCore does nothing at all when
        /// this yields null.
        /// </summary>
        private IVsUIShell VsUiShellService
        {
            get
            {
                return
                    this._vsUiShellCache ??
                    (this._vsUiShellCache = (IVsUIShell)GetService(typeof(SVsUIShell)));
            }
        }
        /// <summary>
        /// Reports a non-fatal error built from an exception; the exception text becomes the
        /// description, and the source is the type's full name, or the exception's Source when no
        /// type is given.
        /// </summary>
        public void ReportError(
            string name,
            Exception unhandledException,
            Type sourceObject,
            string helpKeyword)
        {
            // A report is already on screen, so this one is discarded rather than queued.
            if (_displayErrorInProgress)
            {
                return;
            }

            // Runs inline when no UI context was captured or when already on it; otherwise the
            // same steps run later on the UI thread through Post, so this call returns before
            // anything is shown.
            if (_mainUiThread == null || SynchronizationContext.Current == _mainUiThread)
            {
                // Access-denied and user-cancelled exceptions anywhere in the inner-exception
                // chain get their own lighter handling and never reach the error dialog.
                if (this.ReportAccessDenied(unhandledException)
                    || this.ReportCancelledByUser(unhandledException))
                {
                    return;
                }

                string description = string.Empty;
                string source = string.Empty;

                if (sourceObject != null)
                {
                    source = sourceObject.FullName;
                }

                // With a null exception the description stays empty and the source comes only from
                // sourceObject.
                if (unhandledException != null)
                {
                    if (sourceObject == null)
                    {
                        source = unhandledException.Source;
                    }

                    description = unhandledException.ToString();
                }

                this.ReportErrorCore(
                    name,
                    String.Empty,
                    description,
                    source,
                    helpKeyword,
                    false);
            }
            else
            {
                // Post is asynchronous; the reentrancy flag was checked on the calling thread
                // before posting and is not checked again inside the delegate.
                _mainUiThread.Post(
                    delegate
                        {
                            if (this.ReportAccessDenied(unhandledException)
                                || this.ReportCancelledByUser(unhandledException))
                            {
                                return;
                            }

                            string description = string.Empty;
                            string source = string.Empty;

                            if (sourceObject != null)
                            {
                                source = sourceObject.FullName;
                            }

                            if (unhandledException != null)
                            {
                                if (sourceObject == null)
                                {
                                    source = unhandledException.Source;
                                }

                                description = unhandledException.ToString();
                            }

                            this.ReportErrorCore(
                                name,
                                String.Empty,
                                description,
                                source,
                                helpKeyword,
                                false);
                        },
                    null);
            }
        }

        /// <summary>
        /// Same flow as the exception-based ReportError, but passes isFatal true, so
        /// ReportErrorCore ends the process after showing the report.
        /// </summary>
        public void ReportFatalError(
            string name,
            Exception unhandledException,
            Type sourceObject,
            string helpKeyword)
        {
            if (_displayErrorInProgress)
            {
                return;
            }

            if (_mainUiThread == null || SynchronizationContext.Current == _mainUiThread)
            {
                if (this.ReportAccessDenied(unhandledException)
                    || this.ReportCancelledByUser(unhandledException))
                {
                    return;
                }

                string description = string.Empty;
                string source = string.Empty;

                if (sourceObject != null)
                {
                    source = sourceObject.FullName;
                }

                if (unhandledException != null)
                {
                    if (sourceObject == null)
                    {
                        source = unhandledException.Source;
                    }

                    description = unhandledException.ToString();
                }

                this.ReportErrorCore(
                    name,
                    String.Empty,
                    description,
                    source,
                    helpKeyword,
                    true);
            }
            else
            {
                _mainUiThread.Post(
                    delegate
                        {
                            if (this.ReportAccessDenied(unhandledException)
                                || this.ReportCancelledByUser(unhandledException))
                            {
                                return;
                            }

                            string description = string.Empty;
                            string source = string.Empty;

                            if (sourceObject != null)
                            {
                                source = sourceObject.FullName;
                            }

                            if (unhandledException != null)
                            {
                                if (sourceObject == null)
                                {
                                    source = unhandledException.Source;
                                }

                                description = unhandledException.ToString();
                            }

                            this.ReportErrorCore(
                                name,
                                String.Empty,
                                description,
                                source,
                                helpKeyword,
                                true);
                        },
                    null);
            }
        }

        /// <summary>
        /// Reports a non-fatal error from text the caller has already prepared; the access-denied
        /// and cancel filters are skipped because there is no exception to inspect.
        /// </summary>
        public void ReportError(
            string name,
            string comment,
            string description,
            Type sourceObject,
            string helpKeyword)
        {
            if (_displayErrorInProgress)
            {
                return;
            }

            if (_mainUiThread == null || SynchronizationContext.Current == _mainUiThread)
            {
                // A missing type yields an empty source, which shows in the title as "[]".
                string source = sourceObject == null ? string.Empty : sourceObject.FullName;

                this.ReportErrorCore(
                    name,
                    comment,
                    description,
                    source,
                    helpKeyword,
                    false);
            }
            else
            {
                _mainUiThread.Post(
                    delegate
                        {
                            var source = sourceObject == null ? string.Empty : sourceObject.FullName;

                            this.ReportErrorCore(
                                name,
                                comment,
                                description,
                                source,
                                helpKeyword,
                                false);
                        },
                    null);
            }
        }

        /// <summary>
        /// Text-based fatal variant; identical to the overload above except that isFatal is true,
        /// which leads to Environment.Exit in ReportErrorCore.
        /// </summary>
        public void ReportFatalError(
            string name,
            string comment,
            string description,
            Type sourceObject,
            string helpKeyword)
        {
            if (_displayErrorInProgress)
            {
                return;
            }

            if (_mainUiThread == null || SynchronizationContext.Current == _mainUiThread)
            {
                string source = sourceObject == null ? string.Empty : sourceObject.FullName;

                this.ReportErrorCore(
                    name,
                    comment,
                    description,
                    source,
                    helpKeyword,
                    true);
            }
            else
            {
                _mainUiThread.Post(
                    delegate
                        {
                            var source = sourceObject == null ? string.Empty : sourceObject.FullName;

                            this.ReportErrorCore(
                                name,
                                comment,
                                description,
                                source,
                                helpKeyword,
                                true);
                        },
                    null);
            }
        }

        /// <summary>
        /// The first read triggers ReadCustomizationFromRegistry, which fills all three
        /// customization values at once.
        /// </summary>
        protected static string ProductSupportEmail
        {
            get
            {
                if (_productSupportEmail == null)
                {
                    ReadCustomizationFromRegistry();
                }

                return _productSupportEmail;
            }

            private set
            {
                _productSupportEmail = value;
            }
        }

        protected static string CompanyName
        {
            get
            {
                if (_companyName == null)
                {
                    ReadCustomizationFromRegistry();
                }

                return _companyName;
            }

            private set
            {
                _companyName = value;
            }
        }

        /// <summary>
        /// Uses _companyName as the "not yet read" sign because ReadCustomizationFromRegistry
        /// always assigns the company name, and a bool field cannot hold a null.
        /// </summary>
        protected static bool ShowDetails
        {
            get
            {
                if (_companyName == null)
                {
                    ReadCustomizationFromRegistry();
                }

                return _showDetails;
            }

            private set
            {
                _showDetails = value;
            }
        }

        /// <summary>
        /// Assigns built-in defaults first, so every value is set even when the shell service or
        /// the registry key is missing; the registry values then override them one by one.
        /// </summary>
        private static void ReadCustomizationFromRegistry()
        {
			ProductSupportEmail = "productsupport@vendor.example";
			CompanyName = "ZalveLia";
			ShowDetails = true;

			// Needs the shell to know the product's local registry root; without it the defaults
			// stay in place.
			var configurationAgent = AcfShell.Shell.GetService(typeof (IAcfShell)) as IAcfShell;

			if (configurationAgent != null)
			{
				// Opens the key under HKEY_LOCAL_MACHINE read-only; a missing key returns null and
				// leaves the defaults.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(configurationAgent.LocalRegistryRoot))
				{
					if (key != null)
					{
						var companyName = key.GetValue("CompanyName") as string;

						// Empty or non-string values are ignored so that a blank registry entry
						// does not erase the default.
						if (!String.IsNullOrEmpty(companyName))
						{
							CompanyName = companyName;
						}

						// The same local variable is reused here to hold the support email value.
						companyName = key.GetValue("ProductSupportEmail") as string;

						if (!String.IsNullOrEmpty(companyName))
						{
							ProductSupportEmail = companyName;
						}

						object details = key.GetValue("HideReportErrorDetails");

						if (details != null)
						{
							// A stored 0 shows details and any other integer hides them; a missing
							// value keeps the default of true.
							ShowDetails = ((int)details == 0);
						}
					}
				}
			}
        }

        /// <summary>
        /// Shows the report dialog, optionally builds the diagnostic package, pushes the error text
        /// to the host shell and, for fatal reports, ends the process. It does nothing when the UI
        /// shell service is unavailable.
        /// </summary>
        protected virtual void ReportErrorCore(
            string name,
            string comment,
            string description,
            string source,
            string helpKeyword,
            bool isFatal)
        {
            try
            {
                IVsUIShell vsUiShell = this.VsUiShellService;

                if (vsUiShell != null)
                {
                    // Set only once a shell exists, and cleared in the finally block even if a
                    // dialog or the report generation throws.
                    _displayErrorInProgress = true;

                    // For a source "A.B" the title becomes "ReportError [A.B]" or
                    // "ReportFatalError [A.B]".
                    string title = isFatal ? "ReportFatalError " : "ReportError ";
                    title += "[" + source + "]";

                    // Computed before the dialog, so the same timestamped path appears in the
                    // support text and in the package that may be built later.
                    string dumpPath = GetDumpPath();

					// Settings.SupportMessageWithoutEmail picks the resource text that omits the
					// support email; both variants receive the dump path and company name.
					string innerText = Settings.SupportMessageWithoutEmail ? 
						string.Format(Globalization.Authoring.ProductSupportMessageWithoutEmail, dumpPath, CompanyName) :
						string.Format(Globalization.Authoring.ProductSupportMessage, dumpPath, CompanyName, ProductSupportEmail);

					// The description is passed only when details are allowed; otherwise the
					// dialog gets an empty string.
					var view = new AcfReportErrorView(isFatal, CompanyName, ShowDetails ? description : string.Empty);

                    // ShowDialog returns a nullable bool, so only an explicit acceptance builds
                    // the package; cancelling or closing skips straight to SetErrorInfo.
                    if (view.ShowDialog() == true)
                    {
						vsUiShell.SetWaitCursor();
                        var attachScreenshot = view.AttachScreenshot;
                        // For name "Save", comment "disk" and description "X" this gives "Save
                        // [disk] - X", and that text goes into the log, the output window and
                        // info.txt.
                        string message = name + " [" + comment + "] - " + description;

						if (ShowDetails)
						{
							AcfOutputUtility.OutputService.PrintToOutputWindow(title + " -- " + message, true);
						}

                        if (isFatal)
                        {
                            AcfUIShell.Logger.Fatal(title + " -- " + message);
                        }
                        else
                        {
                            AcfUIShell.Logger.Error(title + " -- " + message);
                        }

                        // Runs synchronously on the UI thread under the wait cursor; its failures
                        // are only logged, so the summary dialog still appears.
                        GenerateReport(message, dumpPath, attachScreenshot);

                        // Must match the archive name built in ArchivePackage, because only the
                        // zip survives once GenerateReport deletes the folder.
                        string archivePath = dumpPath.TrimEnd('\\', '/') + ".zip";
						var viewErrorReport = new AcfReportSummaryView(archivePath, !Settings.SupportMessageWithoutEmail, ProductSupportEmail);
						AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.Authoring.ReportSummaryText + " : " + archivePath, false);

						viewErrorReport.ShowDialog();
                    }

                    // For title "ReportError [A]", name "Save" and an empty comment, this yields
                    // the title, a blank line, then "Save[]:" and the description followed
                    // directly by the support text.
                    string errorInfoDescription = string.Format(
                        "{0}{1}{1}{2}[{3}]:{1}{4}{5}",
                        title,
                        Environment.NewLine,
                        name,
                        comment,
                        description,
                        innerText);

                    // Runs whether or not the user accepted the dialog, so the host always
                    // receives the error text and help keyword.
                    vsUiShell.SetErrorInfo(-1, errorInfoDescription, 0, helpKeyword, source);

                    // Exit happens only after the dialogs and the error info, so a fatal report is
                    // complete before the process stops.
                    if (isFatal)
                    {
                        Environment.Exit(-1);
                    }
                }
            }
            finally
            {
                _displayErrorInProgress = false;
            }
        }

        /// <summary>
        /// Returns true when any exception in the inner chain is the access-denied type, after
        /// telling the user; the caller then drops the report.
        /// </summary>
        protected virtual bool ReportAccessDenied(
            Exception exception)
        {
            if (exception == null)
            {
                return false;
            }

            // The loop starts at the outer exception itself, so a direct access-denied exception
            // matches on the first pass.
            Exception innersException = exception;

            do
            {
				if (innersException is ZalveLia.Acf.Core.Authoring.AcfElementAccessDeniedException)
                {
                    // Takes the outermost exception's message even when the match is an inner
                    // exception.
                    string message = exception.Message;

					// The setting decides between a modal dialog and a quieter status-bar plus
					// output-window notice.
					if (Settings.ShowAccessDeniedDialog)
					{
						var view = new AcfAccessDeniedView(message);
						view.ShowDialog();
					}
					else
					{
						AcfOutputUtility.OutputService.WriteToStatusBar(message);
						AcfOutputUtility.OutputService.PrintToOutputWindow(message, true, true);
					}

                    return true;
                }

                innersException = innersException.InnerException;
            }
            while (innersException != null);

            return false;
        }

        /// <summary>
        /// Returns true when any exception in the chain is the user-cancel type; the report is then
        /// suppressed even if showing the message is not permitted.
        /// </summary>
        protected virtual bool ReportCancelledByUser(Exception exception)
        {
            if (exception == null)
            {
                return false;
            }

            Exception innersException = exception;

            // Stays true unless the feature matrix supplies a permission that is explicitly not
            // allowed; a missing matrix or permission leaves display on.
            bool isDisplayAllowed = true;

            var featureMatrix = GetService(typeof(ZalveLia.Acf.Core.Rights.SAcfFeatureMatrix))
                as ZalveLia.Acf.Core.Rights.IAcfFeatureMatrix;

            if (featureMatrix != null)
            {
                ZalveLia.Acf.Core.Rights.IAcfGlobalFeatureMatrix globalFeatureMatrix = featureMatrix.GetGlobalFeatureMatrix();

                if (globalFeatureMatrix != null)
                {
                    // Builds a read-write permission for a named feature of the package and asks
                    // whether it is allowed; this runs before the chain walk, even for exceptions
                    // that are not cancellations.
                    ZalveLia.Acf.Core.Rights.IAcfFeaturePermission permission = globalFeatureMatrix.New(
                        globalFeatureMatrix.New(ZalveLia.Acf.Core.Rights.FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Report AcfOperationCanceledByUserException"),
                        ZalveLia.Acf.Core.Rights.AcfFeaturePermissionAccess.ReadWrite);

                    if (permission != null && !permission.IsAllowed())
                    {
                        isDisplayAllowed = false;
                    }
                }
            }

            do
            {
				if (innersException is ZalveLia.Acf.Core.Authoring.AcfOperationCanceledByUserException)
                {
                    if (isDisplayAllowed)
                    {
                        // Uses the outer exception's message, matching ReportAccessDenied.
                        string message = exception.Message;

						AcfOutputUtility.OutputService.WriteToStatusBar(message);
						AcfOutputUtility.OutputService.PrintToOutputWindow(message, true, true);
                    }

                    return true;
                }

                innersException = innersException.InnerException;
            }
            while (innersException != null);

            return false;
        }

        /// <summary>
        /// Builds the report folder path from the LogPath registry value, or the temp folder when
        /// that value is absent, plus a name made of company, file version and local time.
        /// </summary>
        private static string GetDumpPath()
        {
            string path = RegistryUtility.ReadRegistryString(Setup.Acf.RegistryRootKeyname, "LogPath")
                          ?? System.IO.Path.GetTempPath();
            // Reads the file version attribute of the executing assembly; if the cast yields null
            // the version part stays empty, producing a double dot in the name.
            var assemblyName = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false).GetValue(0) as AssemblyFileVersionAttribute;
            string version = string.Empty;
            if (assemblyName != null)
            {
                version = assemblyName.Version;
            }

            var now = DateTime.Now;

            string dumpName = CompanyName;
            dumpName += "." + version;
            // Produces ".HHmmss.dd.MM.yyyy"; at 9:05:07, for example, the time segment is
            // ".090507", and the year is padded to four digits.
            dumpName += string.Format(".{0,2:D2}{1,2:D2}{2,2:D2}.{3,2:D2}.{4,2:D2}.{5,2:D4}", now.Hour, now.Minute, now.Second, now.Day, now.Month, now.Year);

            path = System.IO.Path.Combine(path, dumpName);

            return path;
        }

        /// <summary>
        /// Builds the zip beside dumpPath and removes the temporary folder; an empty path is
        /// ignored.
        /// </summary>
        private static void GenerateReport(string message, string dumpPath, bool attachScreenshot)
        {
            if (string.IsNullOrEmpty(dumpPath))
            {
                return;
            }

            // Clears a folder left by an earlier report with the same name before new files are
            // written into it.
            CleanOutputDirectory(dumpPath);

            Directory.CreateDirectory(dumpPath);

            // Checked explicitly so that a folder that could not be created only logs a warning
            // and skips the package.
            if (!Directory.Exists(dumpPath))
            {
                Logger.WarnFormat("Could not create report directory {0}", dumpPath);
                return;
            }

            Logger.InfoFormat("Building report package {0}", dumpPath);

            // A partial result still goes on to archiving, so whatever files were written are
            // zipped.
            if (!Generate(dumpPath, message, attachScreenshot))
            {
                Logger.WarnFormat("Error building report package {0}", dumpPath);
            }

            // The zip is written next to the folder, so deleting the folder afterwards leaves only
            // the archive.
            if (!ArchivePackage(dumpPath))
            {
                Logger.WarnFormat("Could not create zip {0}", dumpPath.TrimEnd('\\', '/') + ".zip");
            }

            CleanOutputDirectory(dumpPath);
        }

        /// <summary>
        /// Deletes only the top-level files and then the folder itself; the folder holds no
        /// subfolders in this flow because Generate writes only flat files.
        /// </summary>
        private static void CleanOutputDirectory(string tmpDumpPath)
        {
            if (!Directory.Exists(tmpDumpPath))
            {
                return;
            }

            string[] files = Directory.GetFiles(tmpDumpPath);
            foreach (var file in files)
            {
                File.Delete(file);
            }

            Directory.Delete(tmpDumpPath);
        }

        /// <summary>
        /// Zips every top-level file of dumpPath into "&lt;dumpPath&gt;.zip", one part per file
        /// named after it; returns false and logs on the listed I/O, security and packaging
        /// exceptions.
        /// </summary>
        public static bool ArchivePackage(
            string dumpPath)
        {
            try
            {
                string archivePath = dumpPath.TrimEnd('\\', '/') + ".zip";
                // Package.Open with a path alone opens or creates the file for read and write, so
                // an existing zip of the same name is reused rather than replaced.
                using (Package archive = Package.Open(archivePath))
                {
                    foreach (string file in Directory.GetFiles(dumpPath))
                    {
                        // The part URI is the bare file name, so "info.txt" becomes "/info.txt"
                        // inside the package; a second part with the same URI raises
                        // InvalidOperationException, which is caught below.
                        var packageUri = PackUriHelper.CreatePartUri(new Uri(Path.GetFileName(file), UriKind.Relative));
                        PackagePart part = archive.CreatePart(packageUri, string.Empty);

                        if (part != null)
                        {
                            using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                            {
                                AcfUIShell.CopyStream(stream, part.GetStream());
                            }
                        }
                    }
                }
            }
            catch (ArgumentException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }
            catch (IOException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }
            catch (InvalidOperationException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }
            catch (NotSupportedException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }
            catch (SecurityException e)
            {
                Logger.WarnFormat("Error saving archive file {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0; a short read writes only the bytes
        /// actually received.
        /// </summary>
        private static void CopyStream(Stream source, Stream target)
        {
            byte[] buf = new byte[4096];
            int bytesRead;
            while ((bytesRead = source.Read(buf, 0, 4096)) > 0)
            {
                target.Write(buf, 0, bytesRead);
            }
        }

        /// <summary>
        /// Writes the optional screenshot and info.txt into filePath and returns true only when
        /// every requested piece succeeded.
        /// </summary>
        public static bool Generate(string filePath, string message, bool attachScreenshot)
        {
            var success = true;

            if (attachScreenshot)
            {
                success = CaptureScreen(filePath);
            }

            // The non-short-circuit &= still writes info.txt when the screenshot failed.
            success &= WriteInfo(filePath, message);

            return success;
        }

        /// <summary>
        /// Writes info.txt with message, system and package sections; section failures clear the
        /// flag but the later sections are still written.
        /// </summary>
        private static bool WriteInfo(
            string dumpPath,
            string message)
        {
            var success = true;
            string infoPath = System.IO.Path.Combine(dumpPath, "info.txt");

            try
            {
                using (StreamWriter fs = new StreamWriter(infoPath))
                {
                    fs.WriteLine("--------------------------------- Message ---------------------------------");
                    fs.WriteLine(message);
                    fs.WriteLine();

                    fs.WriteLine("--------------------------------- System Info ---------------------------------");
                    success &= WriteSystemInfo(fs);
                    fs.WriteLine();

                    fs.WriteLine("--------------------------------- Packages ---------------------------------");
                    success &= WritePackagesInfo(fs);
                    fs.WriteLine();
                }
            }
            catch (UnauthorizedAccessException e)
            {
                Logger.WarnFormat("Error saving info file {0}", e);
                success = false;
            }
            catch (ArgumentException e)
            {
                Logger.WarnFormat("Error saving info file {0}", e);
                success = false;
            }
            catch (IOException e)
            {
                Logger.WarnFormat("Error saving info file {0}", e);
                success = false;
            }
            catch (SecurityException e)
            {
                Logger.WarnFormat("Error saving info file {0}", e);
                success = false;
            }

            // The existence check also catches the case where writing seemed to work but no file
            // is present.
            return success && File.Exists(infoPath);
        }

        /// <summary>
        /// Catches every exception so that faulty module metadata cannot stop info.txt from being
        /// written; it logs and returns false instead.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool WritePackagesInfo(
            TextWriter fs)
        {
            // With no shell there is nothing to list, which counts as success.
            if (AcfShell.Shell == null)
            {
                return true;
            }

            try
            {
                // Copies the installed modules into a list before writing, so the enumeration is
                // finished before any output.
                var modules = new System.Collections.Generic.List<IAcfModuleInfo>(AcfShell.Shell.GetInstalledModules()).AsReadOnly();
                foreach (var module in modules)
                {
                    fs.WriteLine("       File: {0}", module.File);
                    fs.WriteLine("      Title: {0}", module.Title);
                    fs.WriteLine("    Version: {0}", module.Version);
                    fs.WriteLine("Description: {0}", module.Description);
                    fs.WriteLine("    Product: {0}", module.Product);
                    fs.WriteLine("    Company: {0}", module.Company);

                    // The assembly version line appears only for modules that also implement the
                    // extended info interface.
                    var module2 = module as IAcfModuleInfo2;
                    if (module2 != null)
                    {
                        fs.WriteLine("   Assembly: {0}", module2.AssemblyVersion);
                    }

                    fs.WriteLine();
                }
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Error writing packages infos {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Queries WMI for the operating-system record and writes its fields, then this process's
        /// working set and peak working set converted to KB.
        /// </summary>
        private static bool WriteSystemInfo(
            TextWriter fs)
        {
            try
            {
                // Enumerates every returned instance; only ManagementException is caught here, so
                // other errors pass to WriteInfo's handlers.
                var mg = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                foreach (var m in mg.Get())
                {
                    fs.WriteLine("  Operating System: {0}", m["Caption"]);
                    fs.WriteLine("       BuildNumber: {0}", m["BuildNumber"]);
                    fs.WriteLine("       CountryCode: {0}", m["CountryCode"]);
                    fs.WriteLine("        CSDVersion: {0}", m["CSDVersion"]);
                    fs.WriteLine("      ComputerName: {0}", m["CSName"]);
                    fs.WriteLine("   CurrentTimeZone: {0}", m["CurrentTimeZone"]);
                    fs.WriteLine("FreePhysicalMemory: {0} KB", m["FreePhysicalMemory"]);
                    fs.WriteLine("     LocalDateTime: {0}", m["LocalDateTime"]);
                    fs.WriteLine("            Locale: {0}", m["Locale"]);
                    fs.WriteLine("    OSArchitecture: {0}", m["OSArchitecture"]);
                    fs.WriteLine("        OSLanguage: {0}", m["OSLanguage"]);
                    fs.WriteLine("              User: {0}", m["RegisteredUser"]);
                    fs.WriteLine("           Version: {0}", m["Version"]);
                }

                // Integer division truncates, so 104857600 bytes prints as 102400 KB and 1500
                // bytes as 1 KB.
                fs.WriteLine("        ACP Memory: {0} KB", Process.GetCurrentProcess().WorkingSet64 / 1024);
                fs.WriteLine("   ACP Peak Memory: {0} KB", Process.GetCurrentProcess().PeakWorkingSet64 / 1024);
            }
            catch (ManagementException e)
            {
                Logger.WarnFormat("Error retrieving system info {0}", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Captures the whole virtual desktop across all monitors as screenshot.jpg in dumpPath and
        /// returns true only if both the copy and the save worked.
        /// </summary>
        private static bool CaptureScreen(string dumpPath)
        {
            var success = true;
            string filePath = System.IO.Path.Combine(dumpPath, "screenshot.jpg");

            // Size comes from the virtual screen while the origin is left at 0,0; the real offset
            // is applied when copying.
            var screenSize = new Rectangle(0, 0, SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height);

            using (var capture = new Bitmap(screenSize.Width, screenSize.Height))
            {
                using (Graphics g = Graphics.FromImage(capture))
                {
                    try
                    {
                        // The virtual screen's left or top can be negative on multi-monitor
                        // setups, so copying starts at that point and places it at the bitmap's
                        // origin.
                        g.CopyFromScreen(new System.Drawing.Point(
                            SystemInformation.VirtualScreen.Left,
                            SystemInformation.VirtualScreen.Top),
                            System.Drawing.Point.Empty, screenSize.Size);
                    }
                    catch (Win32Exception e)
                    {
                        Logger.WarnFormat("Error copying screen buffer {0}", e);
                        success = false;
                    }
                }

                // Saving still happens after a failed screen copy, leaving a blank image on disk,
                // but the result stays false.
                try
                {
                    capture.Save(filePath, ImageFormat.Jpeg);
                    success &= true;
                }
                catch (ArgumentNullException e)
                {
                    Logger.WarnFormat("Error writing screen capture {0}", e);
                    success = false;
                }
                catch (ExternalException e)
                {
                    Logger.WarnFormat("Error writing screen capture {0}", e);
                    success = false;
                }
            }

            // Also requires the file on disk, so an unexplained missing file still counts as
            // failure.
            return success && File.Exists(filePath);
        }

        /// <summary>
        /// Shared by all static helpers and instances; named after this type for log filtering.
        /// </summary>
        internal static readonly ILog Logger = LogManager.GetLogger(typeof(AcfUIShell));
    }
}
