using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Markup;
using System.Windows.Interop;

namespace TorvaZa.EasyActivate
{
    public partial class App : Application
    {
        /// <summary>
        /// Created lazily inside the first background check, so it stays null if that check never
        /// runs; the finally block disposes it only when set.
        /// </summary>
        private EAModel model = null;

        public App()
        {
            // This bit of code is to catch unexpected exceptions in our code
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionOccurred);
        }

        /// <summary>
        /// Any unhandled exception writes its full text to a file on the desktop, shows an error
        /// box, then shuts the application down even if writing or showing fails.
        /// </summary>
        private void UnhandledExceptionOccurred(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // File.CreateText overwrites the file from any earlier run, so only the last
                // failure is kept.
                using (StreamWriter sw = File.CreateText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "EasyActivateException.txt")))
                {
                    sw.Write(e.ExceptionObject.ToString());
                    sw.Flush();
                }
                EAMessageBox mb = new EAMessageBox(null, TorvaZa.EasyActivate.Properties.EAResources.UnexpectedErrorCaption, string.Format(TorvaZa.EasyActivate.Properties.EAResources.UnexpectedErrorText, "EasyActivateException.txt"), EAMessageBox.eIcon.Error);
                mb.ShowDialog();
            }
            finally
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Reports a non-empty error string returned by LaunchFTAManager; the caption is fixed and
        /// the message text comes from the model.
        /// </summary>
        private void ShowLaunchError(string message)
        {
            EAMessageBox mb = new EAMessageBox(null, TorvaZa.EasyActivate.Properties.EAResources.FailureLaunchingFTAM, message, EAMessageBox.eIcon.Error);
            mb.ShowDialog();
        }

        /// <summary>
        /// Startup runs the whole session: parse arguments, check the web service until it is
        /// reachable or the user gives up, then show either the main window or the manager launch,
        /// and shut down.
        /// </summary>
        private void OnAppStartup(object sender, StartupEventArgs e)
        {
            // https://msdn.microsoft.com/en-us/library/system.windows.frameworkelement.languageproperty.aspx
            // Affects date format, specifically
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

            // Software render mode is to prevent some highly sporadic graphical errors. Sometimes a table will appear gray for no reason,
            // This mode causes WPF to use software rendering instead of graphics hardware rendering.
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;

            // Application startup parameters are used to inject pre-populated values as well as display a particular version of EasyActivate
            // This is used for website-driven download and install of FTAM. For this reason it is vital that the formatting of the command line args be very strictly controlled.
            string serialNumberParam = string.Empty;
            string productKeyParam = string.Empty;
            string versionParam = string.Empty;
            // Only "-snpk:" and "-ver:" prefixes are recognised, case-insensitively; other
            // arguments are ignored and a later duplicate overwrites an earlier value.
            for (uint index = 0; index < e.Args.Length; index++)
            {
                string arg = e.Args[index];
                if (!string.IsNullOrEmpty(arg))
                {
                    if (arg.ToLowerInvariant().StartsWith("-snpk:"))
                    {
                        ParseSnpkOption(arg, ref serialNumberParam, ref productKeyParam);
                    }
                    else if (arg.ToLowerInvariant().StartsWith("-ver:"))
                    {
                        ParseVerOption(arg, ref versionParam);
                    }
                }
            }

            // A version is honoured only together with both a serial number and a product key;
            // otherwise it is dropped.
            if (string.IsNullOrEmpty(serialNumberParam) || string.IsNullOrEmpty(productKeyParam))
            {
                versionParam = string.Empty;
            }


            // Every dialog below is owned by this hidden window so they share one owner while no
            // main window exists yet.
            InvisibleOwner owner = new InvisibleOwner();
            owner.Show();

            // This is a threaded version of model.IsWebServiceReachable().
            // This is because this call can take a few seconds, and would otherwise be less responsive. Especially across the globe.
            ProgressWindow progress = new ProgressWindow();
            try
            {
                bool isWebServiceReachable = false;

                EATaskDialog noInternetDialog = null;

                // Each pass checks reachability; only the first pass runs in the background behind
                // the progress window, because progress becomes null when the worker completes.
                while (true)
                {
                    if (null != progress)
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        // The model is built on the worker thread, so the slow constructor or
                        // check does not block the UI thread.
                        bw.DoWork += delegate (object sender2, DoWorkEventArgs e2)
                        {
                            if (null == model)
                            {
                                model = new EAModel(serialNumberParam, productKeyParam, versionParam);
                            }
                            isWebServiceReachable = model.IsWebServiceReachable();
                        };

                        // RunWorkerCompleted runs on the UI thread here, and closing the progress
                        // window ends the ShowDialog call below.
                        bw.RunWorkerCompleted += delegate (object sender3, RunWorkerCompletedEventArgs e2)
                        {
                            if (null != progress)
                            {
                                progress.Close();
                                progress = null;
                            }
                        };

                        // The worker starts before ShowDialog because ShowDialog blocks until the
                        // completion handler closes the window.
                        bw.RunWorkerAsync();

                        progress.Owner = owner;
                        progress.Text = TorvaZa.EasyActivate.Properties.EAResources.WaitMessageInit;
                        progress.ShowDialog();
                        bw.Dispose();
                    }
                    else
                    {
                        // Retries after the first pass call the check synchronously on the UI
                        // thread, with no wait window.
                        isWebServiceReachable = model.IsWebServiceReachable();
                    }


                    if (isWebServiceReachable)
                    {
                        break;
                    }

                    EATaskDialogItem itemRetry = new EATaskDialogItem(TorvaZa.EasyActivate.Properties.EAResources.NoInternetRetryText, TorvaZa.EasyActivate.Properties.EAResources.NoInternetRetryDescr);
                    EATaskDialogItem itemExplore = new EATaskDialogItem(TorvaZa.EasyActivate.Properties.EAResources.NoInternetExploreText, TorvaZa.EasyActivate.Properties.EAResources.NoInternetExploreDescr);
                    List<EATaskDialogItem> items = new List<EATaskDialogItem>();
                    items.Add(itemRetry);
                    items.Add(itemExplore);
                    // Result is the index of the chosen item: 0 retries, 1 explores, and -1 means
                    // the dialog was closed without a choice.
                    noInternetDialog = new EATaskDialog(null, TorvaZa.EasyActivate.Properties.EAResources.NoInternetIssueTitle, items, EATaskDialog.eIcon.Warning);
                    noInternetDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    noInternetDialog.Owner = owner;
                    noInternetDialog.ShowInTaskbar = true;
                    noInternetDialog.ShowDialog();

                    // Retry, retry... try, try, try!
                    if (noInternetDialog.Result == 0)
                    {
                        continue;
                    }

                    // Otherwise, fall through.
                    break;
                }

                // The loop only exits unreachable after the dialog was shown, so noInternetDialog
                // is non-null here.
                if (!isWebServiceReachable)
                {
                    // Closing the dialog without choosing leaves Result at -1 and ends the app
                    // without launching the manager.
                    if (noInternetDialog.Result != -1)
                    {
                        string ftamError = model.LaunchFTAManager();
                        if (!string.IsNullOrEmpty(ftamError))
                        {
                            ShowLaunchError(ftamError);
                        }
                    }
                }
                else // Let's roll!
                {
                    MainWindow mainWindow = new MainWindow(model);
                    mainWindow.Owner = owner;
                    mainWindow.ShowDialog();
                }
            }
            finally
            {
                // Catches the case where an exception leaves the progress window open.
                if (null != progress)
                {
                    progress.Close();
                    progress = null;
                }

                if (null != model)
                {
                    model.Dispose();
                    model = null;
                }
            }


            // The app shuts down explicitly once the session above ends.
            Shutdown();
        }

        /// <summary>
        /// Expects "-snpk:SERIAL,KEY". A value that itself contains ':' yields more than two tokens
        /// and is ignored entirely.
        /// </summary>
        private static void ParseSnpkOption(string argument, ref string serialNumberParam, ref string productKeyParam)
        {
            string[] tokens = argument.Split(':');
            if (2 == tokens.Length && !string.IsNullOrEmpty(tokens[1]))
            {
                // What looks like a serial number or product key is actually just used to populate the boxes. The values of the
                // boxes at the end of the app run are what really matter. So we do some very minimal validation.
                string[] snpkComponents = tokens[1].Split(',');
                // Each half is checked independently, so a valid serial number is kept even if the
                // key is missing or rejected.
                if (snpkComponents.Length > 0 && EAModel.SerialNumberLooksValid(snpkComponents[0].ToUpperInvariant()))
                {
                    serialNumberParam = snpkComponents[0];
                }
                // Dashes are removed only for validation; the stored key keeps its original form,
                // e.g. "ab-cd" is checked as "ABCD" but kept as "ab-cd".
                if (snpkComponents.Length > 1 && EAModel.ProductKeyLooksValid(snpkComponents[1].ToUpperInvariant().Replace("-", "")))
                {
                    productKeyParam = snpkComponents[1];
                }
            }
        }

        /// <summary>
        /// Expects "-ver:VALUE"; a value containing ':' is ignored.
        /// </summary>
        private static void ParseVerOption(string argument, ref string versionParam)
        {
            string[] tokens = argument.Split(':');
            if (2 == tokens.Length && !string.IsNullOrEmpty(tokens[1]) && tokens[1].Length > 0)
            {
                versionParam = tokens[1];
            }
        }
    }
}
