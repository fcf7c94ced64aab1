/*
 * Presenter for the activation manager: it turns user actions from the view into calls on the
 * IToolModel, then sends the results back through the IView and NotificationCenter notifications.
 * It covers borrowing and returning features, web-service activation queries and downloads,
 * refresh, rehost and transport-file import, search-path cleanup, help and server control. Long
 * operations follow one pattern: the UI thread creates a progress form, starts a private delegate
 * with BeginInvoke, blocks in ProgressFormShowModal until the background task closes the form in
 * its finally block, then calls EndInvoke. Model callbacks can arrive on other threads; they
 * update counters under dedicated locks and signal reset events that the background loops poll.
 * SetModel and SetView must run before anything else, because almost every member dereferences
 * model, view or the list models SetView creates.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Threading;

using TorvaZa.FactoryTalk.FTAManager.View;
using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.ExceptionManagement;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    /// <summary>
    /// Operation state lives in fields shared by the UI thread, the background delegates and the
    /// model callbacks. A second borrow, return or rehost started before the first has closed its
    /// modal progress form would reset the same counters, lists and events.
    /// </summary>
    internal class Presenter: IUserActionHandler
    {
        // Borrow parameters.
        private List<FeatureInfo> featuresToBorrow;
        /// <summary>
        /// Guards startedBorrows, completedBorrows and pendingBorrowInitialCount, which the borrow
        /// callbacks update from model threads while BorrowBackgroundTask and ReportBorrowProgress
        /// read them.
        /// </summary>
        private object borrowCountLock = new object();
        /// <summary>
        /// Maps each KeyForBorrow of the current run to its feature, so OnBorrowCompleted can turn
        /// a completion event back into the FeatureInfo it reports as successful; it is emptied
        /// before and after every run.
        /// </summary>
        private Dictionary<string, FeatureInfo> featuresBeingBorrowed = new Dictionary<string, FeatureInfo>();
        /// <summary>
        /// Replaced with a new empty list at the start of each borrow run and filled by
        /// OnBorrowCompleted, so it stays null until the first borrow and afterwards holds only the
        /// latest run's successes.
        /// </summary>
        private List<FeatureInfo> successfulBorrows = null;
        /// <summary>
        /// Whole hours chosen in the view; OnFeatureBorrowRequested turns it into the TimeSpan
        /// passed to the model, so the default 0 asks for a zero-length borrow.
        /// </summary>
        private int borrowHours;
        /// <summary>
        /// Each feature adds 1 here when it starts and 1 to completedBorrows when it ends;
        /// ReportBorrowProgress scales the sum by 50 over pendingBorrowInitialCount, so a full run
        /// reaches 100.
        /// </summary>
        private int startedBorrows;
        private int completedBorrows;
        private int pendingBorrowInitialCount;
        /// <summary>
        /// Manual-reset, so once OnBorrowListCompleted sets it, it stays signalled for both the 200
        /// ms polling loop and the later 60-second wait; it is Reset at the start of each run.
        /// </summary>
        private ManualResetEvent borrowListCompleted = new ManualResetEvent(false);
        /// <summary>
        /// The list-level error from the last BorrowListCompleted callback, read and written only
        /// under borrowListExceptionLock, and cleared at the start of each run so an old error
        /// cannot end a new one.
        /// </summary>
        private Exception borrowListException = null;
        private object borrowListExceptionLock = new object();

        // Query and Activation parameters.
        private bool querySuccess = false;
        /// <summary>
        /// Set to true by DoGetActivations when no row requests anything, and by
        /// GetActivationBackgroundTask after each model call that returns without throwing; the
        /// code shown never sets it back to false.
        /// </summary>
        private bool getActivationSuccess = false;
        /// <summary>
        /// Rows of the activation request page; rows are added, removed and reset one by one, but
        /// the query and retrieval steps always send the whole list.
        /// </summary>
        private ActRequestList activationItems = new ActRequestList();
        /// <summary>
        /// Passed by ref to RetrieveFromActivationWS so the model can replace it; null until the
        /// first retrieval.
        /// </summary>
        private List<string> activationFileList = null;
        /// <summary>
        /// Starts as PathElementLocal.Default; SetActivationFileDestinationToDrive replaces it with
        /// a drive-based folder and SetActivationFileDestinationToDefault restores it.
        /// </summary>
        private string activationFileDestination = PathElementLocal.Default;
        /// <summary>
        /// File name mapped to an error message, with an empty string for success; it is cleared at
        /// the start of every move run, and MoveFileResults hands out this same live dictionary.
        /// </summary>
        private Dictionary<string, string> moveFileResults = new Dictionary<string, string>();

        // The presentation models for the various lists.
        private ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> featureListOnBorrowPage;
        /// <summary>
        /// Both list models are built in SetView and used by the feature-refresh handlers, so
        /// SetView has to run before the model raises any refresh event.
        /// </summary>
        private ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder> featureListOnFindAvailablePage;

        // Results of a feature refresh.
        private List<FeatureInfo> borrowedFeatures = null;

        // Binding lists.
        private BindingCollection localBindingCache = new BindingCollection();
        /// <summary>
        /// Bindings read from the current data or transport file; OnReadDataFile replaces it, and
        /// OnRequestActivationsFromWebService removes entries whose activations were taken over by
        /// this computer.
        /// </summary>
        private BindingCollection importedBindingCache = new BindingCollection();
        /// <summary>
        /// Runs the static InvokeOnDongleChanged loop. Every Presenter creates its own Thread
        /// object, but the loop works on the static queue and events that all instances share, and
        /// nothing is marshalled until some caller starts the thread.
        /// </summary>
        public Thread dongleChangeThread = new Thread(InvokeOnDongleChanged);
        /// <summary>
        /// Set by OnDongleChangedViaInvoke after a marshalled binding refresh finishes on the UI
        /// thread; the loop waits on it after each BeginInvoke, so only one marshalled refresh is
        /// pending at a time.
        /// </summary>
        private static AutoResetEvent waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Signals that dongleNotifications gained an item. Being auto-reset, several Set calls
        /// made before the loop wakes count as one, so the loop checks IsEmpty again on every pass
        /// instead of trusting one signal per item.
        /// </summary>
        private static AutoResetEvent waitHandleQueueNotEmpty = new AutoResetEvent(false);
        /// <summary>
        /// Static and thread-safe, because OnDongleChanged enqueues from the model's event thread
        /// while the background loop dequeues.
        /// </summary>
        private static ConcurrentQueue<InvokeOnDongleChangedData> dongleNotifications = new ConcurrentQueue<InvokeOnDongleChangedData>();

        // Data file.
        private string dataFileName = Strings.DefaultTransportFileName;
        /// <summary>
        /// The transport data file defaults to the user's Personal folder combined with
        /// dataFileName; OnSetDataFilePath and OnSetDataFileName change the two parts
        /// independently.
        /// </summary>
        private string dataFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        
        // Refresh.
        private RefreshList refreshResultList = null;
        /// <summary>
        /// Written by RefreshWithInternet from the model's reply; a non-empty value means the whole
        /// refresh call failed, and OnRefresh then reports FailButContinue.
        /// </summary>
        private string errorMessageFromBackgroundRefresh = null;

        // Rehost.
        private ConnectionType rehostConnectionType = ConnectionType.InternetOnThisComputer;
        /// <summary>
        /// Set by OnRehost before it dispatches, because OnUpdateRehostDataInTransportFile reads
        /// the list from this field rather than from a parameter.
        /// </summary>
        private RehostList rehostResultList = null;
        private IList<RehostReceipt> rehostReceiptResults = null;
        /// <summary>
        /// Lazily defaulted by OnGetRehostTransportFile to the default transport file name in
        /// GetDefaultDataFileLocation; the import and update methods read it, so it must be set or
        /// defaulted before they run.
        /// </summary>
        private string rehostFileSpec = null;
        /// <summary>
        /// Emptied by OnResetRehost together with the other rehost results.
        /// </summary>
        private Dictionary<string, TransportFile> rehostImportFiles = new Dictionary<string, TransportFile>();
        private string errorMessageFromBackgroundRehost = null;
        private string errorMessageFromBackgroundRehostReceipt = null;

        // Return parameters.
        private List<FeatureInfo> featuresBeingReturned = new List<FeatureInfo>();
        /// <summary>
        /// Replaced with a new list in each return run and filled by OnReturnCompleted; null until
        /// the first return.
        /// </summary>
        private List<FeatureInfo> successfulReturns = null;
        private int startedReturns;
        private int completedReturns;
        private int pendingReturnInitialCount;
        /// <summary>
        /// Manual-reset for the same reason as borrowListCompleted: both the polling loop and the
        /// final 60-second wait have to see the signal.
        /// </summary>
        private ManualResetEvent returnListCompleted = new ManualResetEvent(false);
        private Exception returnListException = null;
        private object returnCountLock = new object();
        private object returnListExceptionLock = new object();

        // CodeMeter Server Set.
        private TorvaZa.FactoryTalk.FTActivationBoost.Set<string> serverPathElementsToKeep = null;
                
        // view and model objects.
        private IView view = null;
        /// <summary>
        /// Assigned only through SetModel and SetView, which reject null; nearly every other member
        /// dereferences them without a check.
        /// </summary>
        private IToolModel model = null;

        // Constants
        private const string Notepad = "Notepad.exe";

        // Interface components.
        public List<FeatureInfo> OnGetSuccessfulBorrows()
        {
            // Returns the live list that the borrow callbacks fill, not a copy; it is null before
            // the first borrow.
            return this.successfulBorrows;
        }

        /// <summary>
        /// A null list is ignored and keeps the previous featuresToBorrow. Otherwise every
        /// FeatureInfoCm is kept as given, while non-CM features are reduced to one per
        /// case-insensitive FeatureName, preferring the highest VersionAsDouble that still has
        /// available count.
        /// </summary>
        public void OnSetBorrows(IWin32Window parentForm, List<FeatureInfo> list)
        {
            if (list == null)
            {
                return;
            }
            
            // Only the highest available version of each FlexNet feature is borrowed;
            // CodeMeter features are borrowed as they are.
            Dictionary<string, FeatureInfo> ultimateListFlexNet = new Dictionary<string, FeatureInfo>();
            // Collects CM features unfiltered; they are appended after the FlexNet winners, so the
            // result lists the deduplicated FlexNet features first, then the CM ones in input
            // order.
            List<FeatureInfo> features = new List<FeatureInfo>();

            foreach (FeatureInfo feature in list)
            {
                // The split is by runtime type: anything that is not a FeatureInfoCm goes through
                // the FlexNet version selection below.
                FeatureInfoCm featureCM = feature as FeatureInfoCm;

                if (featureCM != null)
                {                    
                    features.Add(featureCM);
                    continue;
                }
                                
                // get a feature name that is independent of letter case
                string featureName = feature.FeatureName.ToLower();

                // See if any other candidates worked with the same feature name.
                if (ultimateListFlexNet.ContainsKey(featureName))
                {
                    // The current best entry for this name; it may be a version with zero
                    // available count if that was the first one seen.
                    FeatureInfo candidate = ultimateListFlexNet[featureName];
                    
                    // Checking against only the highest higher version.  If the new feature has 
                    // avail == 0, don't use it as the best version.
                    if (feature.AvailableCount > 0 && feature.VersionAsDouble > candidate.VersionAsDouble)
                    {
                        // Example for one name: inputs 1.0 (avail 0), 2.0 (avail 3), 3.0 (avail 0)
                        // end with 2.0 kept, since 3.0 has nothing available. A lone 1.0 with
                        // avail 0 stays, because the first entry is stored without a count check.
                        ultimateListFlexNet[featureName] = feature;
                    }
                }
                else
                {
                    // The first occurrence of a name is stored regardless of its available count.
                    ultimateListFlexNet[featureName] = feature;
                }
            }

            // Dictionary.Values does not promise any order, so the FlexNet part of the list is not
            // sorted by name or version.
            this.featuresToBorrow = new List<FeatureInfo>(ultimateListFlexNet.Values);

            // Add FeatureInfos from CM.
            this.featuresToBorrow.AddRange(features);
        }

        /// <summary>
        /// Returns 0 when nothing is selected; otherwise the smallest limit across all selected
        /// features. Example: features with MaxBorrowHours 720 and 168, one of them expiring in 50
        /// hours, give min(720, 168, 50) = 50.
        /// </summary>
        public int OnGetMaxBorrowHours()
        {
            if (this.featuresToBorrow == null || this.featuresToBorrow.Count < 1)
            {
                return 0;
            }
            int maxBorrowTime = int.MaxValue;
            foreach (FeatureInfo item in this.featuresToBorrow)
            {
                // MaxBorrowHours is cast to int before the comparison, so any fractional hours are
                // dropped.
                maxBorrowTime = Math.Min(maxBorrowTime, (int)item.MaxBorrowHours);

                // Hours to expiry runs to the end of the expiration day.
                if (item.ExpiryDate.HasValue)
                {
                    maxBorrowTime = Math.Min(maxBorrowTime, this.GetHoursToExpiry(item.ExpiryDate));
                }
            }
            return maxBorrowTime;
        }

        /// <summary>
        /// Counts whole hours from now to the last tick of the expiry day, and gives 0 for a null
        /// date or an expiry already past. Example: at 10:00 on the expiry day, the end of day is
        /// 23:59:59.9999999, which gives 13 hours after truncation.
        /// </summary>
        public int GetHoursToExpiry(DateTime? date)
        {
            if (!date.HasValue)
            {
                return 0;
            }
            DateTime expiryPlusOne = date.Value.AddDays(1.0);
            // Adding one day and then subtracting one tick yields the final instant of the expiry
            // date itself, assuming the stored date carries no time of day.
            DateTime endOfDay = expiryPlusOne.AddTicks(-1L);
            if (DateTime.Now > endOfDay)
            {
                return 0;
            }
            // The cast truncates toward zero, so a remaining 13.99 hours reports as 13.
            return (int)(endOfDay - DateTime.Now).TotalHours;
        }

        public int OnGetBorrowHours()
        {
            return this.borrowHours;
        }

        public void OnSetBorrowHours(int value)
        {
            this.borrowHours = value;
        }

        /// <summary>
        /// OnSetBorrows must have run first, because featuresToBorrow is used without a null check.
        /// When no selected feature is borrowable, nothing is borrowed and the feature list is not
        /// refreshed.
        /// </summary>
        public void OnFeatureBorrowRequested()
        {
            // Filter list to only borrowable items.
            List<FeatureInfo> featureList = this.featuresToBorrow.FindAll(f => f.IsBorrowable);
            if (featureList.Count > 0)
            {
                // Converts the chosen whole hours into a TimeSpan; with the default borrowHours of
                // 0 this is a zero-length borrow.
                BorrowParameters borrowParameters = new BorrowParameters(new TimeSpan(this.borrowHours, 0, 0));
                this.DoBorrows(featureList, borrowParameters);
                // Runs only after DoBorrows has returned, that is after the modal progress form
                // closed, so the refresh sees the finished borrows.
                this.OnFeatureRefreshRequested();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread started by DoBorrows. It resets the run state, starts the
        /// model's asynchronous borrow, polls every 200 ms until the model reports completion or an
        /// error, every feature has completed, or the user cancels, then waits for the final
        /// callbacks and reports any list error to the progress form.
        /// </summary>
        private void BorrowBackgroundTask(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            // Reset before BorrowListAsync is called, so a signal left from the previous run
            // cannot end this loop at once.
            this.borrowListCompleted.Reset();
            lock (this.borrowListExceptionLock)
            {
                this.borrowListException = null;
            }

            this.featuresBeingBorrowed.Clear();
            foreach (FeatureInfo feature in features)
            {
                // Dictionary.Add throws on a repeated key, so each feature in one run needs a
                // distinct KeyForBorrow.
                this.featuresBeingBorrowed.Add(feature.KeyForBorrow, feature);
            }

            // A new list for every run, which also means a caller holding the previous list from
            // OnGetSuccessfulBorrows keeps the old results.
            this.successfulBorrows = new List<FeatureInfo>();

            // Called before any other ProgressForm call on this thread, because DoBorrows shows
            // the form only after starting this task.
            this.view.ProgressFormWaitForLoad();
            try
            {
                // do this first to ensure that "borrowing foobar" text appears first in case the 
                // operation completes quickly
                bool cancelSent = false;
                // Counters are reset before BorrowListAsync, since started and completed callbacks
                // may arrive as soon as the model begins.
                this.startedBorrows = 0;
                this.completedBorrows = 0;
                // The divisor for every progress percentage in this run; it is nonzero because
                // DoBorrows returns early on an empty list.
                this.pendingBorrowInitialCount = features.Count;
                this.model.BorrowListAsync(features, borrowParameters);
                // WaitOne(200) returns true once OnBorrowListCompleted fires; until then each 200
                // ms timeout runs the checks below.
                while (!this.borrowListCompleted.WaitOne(200))
                {
                    lock (this.borrowListExceptionLock)
                    {
                        if (this.borrowListException != null)
                        {
                            break;
                        }
                    }

                    lock (this.borrowCountLock)
                    {
                        // Leaves the loop once every feature has reported completion, even if the
                        // list-completed signal has not arrived yet; the 60-second wait below
                        // covers that last callback.
                        if (this.completedBorrows >= features.Count)
                        {
                            break;
                        }
                    }

                    // The cancel request is sent to the model at most once, however long the
                    // user's cancel flag stays set.
                    if (this.view.ProgressFormUserCanceled && !cancelSent)
                    {
                        this.model.BorrowListAsyncCancel();
                        cancelSent = true;
                    }
                }
                // Forces the bar to 100 before the final wait, whatever percentage the callbacks
                // reached.
                this.view.ProgressFormReportProgress(Strings.ProgressOperationCompleting, 100);
                // wait for final callbacks
                this.borrowListCompleted.WaitOne(60000);
                lock (this.borrowListExceptionLock)
                {
                    if (this.borrowListException != null)
                    {
                        // Rethrowing inside the try routes the model's list error to the catch
                        // below, so its message appears in the progress form's results instead of
                        // escaping the thread.
                        throw this.borrowListException;
                    }
                }
            }
            catch (Exception e)
            {
                // The error is shown and then swallowed, so DoBorrows's EndInvoke does not rethrow
                // it to the UI thread.
                this.view.ProgressFormAddResult(e.Message);
                ExceptionManager.SwallowException(e);
            }
            finally
            {
                // Closing the form here, in the finally, is what lets ProgressFormShowModal on the
                // UI thread return, on success and on error alike.
                this.view.ProgressFormClose();
                this.featuresBeingBorrowed.Clear();
            }
        }

        /// <summary>
        /// Percentage equals (started + completed) × 50 / initial count. Example: 4 features with 2
        /// started and 1 completed give 3 × 50 / 4 = 37 (integer division); all 4 started and
        /// completed give 100.
        /// </summary>
        private void ReportBorrowProgress(string format, string featureName)
        {
            int percentComplete = 0;

            lock (this.borrowCountLock)
            {
                // Both counters are read under the same lock the callbacks use, so the sum is
                // consistent at one moment.
                percentComplete = (startedBorrows + completedBorrows) * 50 / this.pendingBorrowInitialCount;
            }

            string detail = string.Format(format, featureName);
            this.view.ProgressFormReportProgress(detail, percentComplete);
        }

        private delegate void BorrowBackgroundTaskDelegate(List<FeatureInfo> features, BorrowParameters borrowParameters);

        /// <summary>
        /// Raised by the model, possibly on a non-UI thread; it counts the start under the lock and
        /// then reports progress outside the lock.
        /// </summary>
        private void OnBorrowStarted(object sender, BorrowEventArgs e)
        {
            lock (this.borrowCountLock)
            {
                this.startedBorrows++;
            }
            this.ReportBorrowProgress(Strings.BorrowProgressDetail, e.FeatureName);
        }

        /// <summary>
        /// Records the list-level error, which may be null, before signalling, so the waiting task
        /// reads the matching error once it wakes.
        /// </summary>
        private void OnBorrowListCompleted(object sender, BorrowEventArgs e)
        {
            lock (this.borrowListExceptionLock)
            {
                this.borrowListException = e.Error;
            }
            this.borrowListCompleted.Set();
        }

        /// <summary>
        /// Every completion counts toward completedBorrows. Errors are reported per feature;
        /// successes are mapped back through featuresBeingBorrowed into successfulBorrows.
        /// </summary>
        private void OnBorrowCompleted(object sender, BorrowEventArgs e)
        {
            lock (this.borrowCountLock)
            {
                this.completedBorrows++;
            }

            if (e.Error != null)
            {
                this.ReportBorrowProgress(Strings.BorrowProgressCompletedWithError, e.FeatureName);
                this.view.ProgressFormAddResult(string.Format("{0}: {1}", e.FeatureName, e.Error.Message));
            }
            else if (e.Cancelled)
            {
                // A cancelled feature also adds to startedBorrows, so it counts like a feature
                // that both started and ended and the percentage can still reach 100.
                lock (this.borrowCountLock)
                {
                    this.startedBorrows++;
                }
                this.ReportBorrowProgress(Strings.BorrowProgressCancelled, e.FeatureName);
            }
            else
            {
                // The Dictionary indexer throws KeyNotFoundException for a key that was not
                // registered in BorrowBackgroundTask; the null check below only covers a null
                // value stored under a known key.
                var feature = this.featuresBeingBorrowed[e.KeyForBorrow];
                if (feature != null)
                {
                    this.successfulBorrows.Add(feature);
                }
                this.ReportBorrowProgress(Strings.BorrowProgressCompletedSuccessfully, e.FeatureName);
            }
        }

        /// <summary>
        /// An empty list returns without showing any form. Otherwise the form is created first,
        /// then the task starts, then ShowModal blocks the UI thread until the task's finally
        /// closes the form, and EndInvoke collects any exception the task did not handle.
        /// </summary>
        private void DoBorrows(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            if (features.Count < 1)
            {
                return;
            }
            this.view.ProgressFormCreate(Strings.BorrowProgress);
            BorrowBackgroundTaskDelegate bb = BorrowBackgroundTask;
            IAsyncResult ar = bb.BeginInvoke(features, borrowParameters, null, null);
            this.view.ProgressFormShowModal();
            // EndInvoke rethrows on the UI thread any exception that escaped BorrowBackgroundTask,
            // such as one raised before its try block.
            bb.EndInvoke(ar);
        }

        /// <summary>
        /// A direct pass-through to the model with no local state.
        /// </summary>
        public void ConfigureAutoRenewal(bool autoRenewalEnbled)
        {
            this.model.ConfigureAutoRenewal(autoRenewalEnbled);
        }

        public void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes)
        {
            this.model.ConfigureAutoRenewTimer(periodicCheckRenewalInMinutes);
        }

        /// <summary>
        /// Looks through removable drives in the order DriveInfoPlus.GetRemovableDrives returns
        /// them. The first drive with free space and an Activations folder wins; failing that, the
        /// first drive with any free space; failing both, the user's desktop.
        /// </summary>
        public string GetDefaultDataFileLocation()
        {
            // Get removable drives in order by the largest.
            var drives = DriveInfoPlus.GetRemovableDrives();

            foreach (DriveInfoPlus info in drives)
            {
                // Drives reporting zero free space are passed over in both searches.
                if (info.AvailableFreeSpace != 0)
                {
                    // Checking for existance of subfolder "Activations"
                    string rootDirectory = info.RootDirectory.ToString();
                    string driveSubDir = Path.Combine(rootDirectory, "Activations");

                    if (Directory.Exists(driveSubDir))
                    {
                        // The drive root is returned, not the Activations subfolder itself.
                        return rootDirectory;
                    }
                }
            }

            // If a drive with the subfolder wasn't found, look for one with some space.
            foreach (DriveInfoPlus info in drives)
            {
                if (info.AvailableFreeSpace != 0)
                {
                    return info.RootDirectory.ToString();
                }
            }

            // Reached only when no removable drive has free space, including when there are no
            // removable drives at all.
            return System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        public void SetActivationFileDestinationToDefault()
        {
            this.activationFileDestination = PathElementLocal.Default;
        }

        /// <summary>
        /// Expects exactly one character, the drive letter without a colon. Example: "E" becomes
        /// E:\Activations; "E:" has length 2 and throws ArgumentException.
        /// </summary>
        public void SetActivationFileDestinationToDrive(string driveLetter)
        {
            if (driveLetter.Length != 1)
            {
                throw new ArgumentException();
            }
            this.activationFileDestination = String.Format("{0}:\\Activations", driveLetter);
        }

        public string GetActivationFileDestination()
        {
            return this.activationFileDestination;
        }

        /// <summary>
        /// After a run, rows without an error are dropped, and rows that failed are kept with their
        /// message cleared so the user can retry them.
        /// </summary>
        public void OnResetActivationRequestList()
        {
            if (this.activationItems.Count < 1)
            {
                return;
            }
            // Walking from the end keeps the indices of rows not yet visited valid while RemoveAt
            // shifts later entries down.
            for (int i = this.activationItems.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(this.activationItems[i].queryErrorMessage))
                {
                    this.activationItems.RemoveAt(i);
                    continue;
                }
                this.activationItems[i].queryErrorMessage = string.Empty;
            }
        }

        /// <summary>
        /// Appends to the existing rows rather than replacing them; a null list adds nothing.
        /// </summary>
        public void SetInitialActivationItems(ActRequestList items)
        {
            if (items != null)
            {
                this.activationItems.AddRange(items);
            }
        }

        /// <summary>
        /// The new blank row is added to the model list first, then announced through
        /// GetActivationRowAppended so the view can append a matching row.
        /// </summary>
        public void OnAddActivationInfoRequest()
        {
            ActRequest item = new ActRequest();
            this.activationItems.Add(item);

            NotificationEventArgs eventObject = new NotificationEventArgs();
            eventObject["ItemAdded"] = item;
            NotificationCenter.PostNotification(this, "GetActivationRowAppended", eventObject);
        }

        /// <summary>
        /// ToList takes a snapshot of objectsToRemove, so the loop stays valid even when the caller
        /// passes activationItems itself. Null entries are skipped, and every other entry is listed
        /// in ItemsRemoved whether or not it was present.
        /// </summary>
        public void OnRemoveActivationInfoRequest(ActRequestList objectsToRemove)
        {
            ActRequestList actualRemovedItems = new ActRequestList();
            foreach (ActRequest req in objectsToRemove.ToList())
            {
                if (req != null)
                {
                    this.activationItems.Remove(req);
                    actualRemovedItems.Add(req);
                }
            }
            NotificationEventArgs eventObject = new NotificationEventArgs();
            eventObject["ItemsRemoved"] = actualRemovedItems;
            NotificationCenter.PostNotification(this, "GetActivationRowsRemoved", eventObject);
        }

        /// <summary>
        /// Runs the query over every current row and returns the flag set by QueryBackgroundTask;
        /// an empty list skips the query and returns the value left from the previous run.
        /// </summary>
        public bool OnQueryWebService()
        {
            this.DoQuery(this.activationItems);
            return this.querySuccess;
        }

        /// <summary>
        /// Runs on a background thread. It queries all rows, reports each row not left at
        /// eActReqSuccess.Insufficient as an error, and checks for renewals only when at least one
        /// row succeeded.
        /// </summary>
        private void QueryBackgroundTask(ActRequestList reqList)
        {
            this.view.ProgressFormWaitForLoad();
            try
            {
                // Reset first, so an exception from the model leaves the result false.
                this.querySuccess = false;
                this.model.QueryActivationWS(reqList);

                int errorCount = 0;
                foreach (ActRequest req in reqList)
                {
                    // Only rows whose state is eActReqSuccess.Insufficient count as good here;
                    // every other state is written to the progress results with its serial,
                    // product key and message.
                    if (req.success != eActReqSuccess.Insufficient)
                    {
                        errorCount++;
                        string detail = string.Format(Strings.QueryErrorFormatString, req.serial, req.productKey, req.queryErrorMessage);
                        this.view.ProgressFormAddResult(detail);
                    }
                }

                // If they all failed, don't bother with checking for renewable activations.
                if (errorCount < reqList.Count)
                {
                    // Skipped when every row failed. Example: 3 rows with 1 error run the renewal
                    // check and set querySuccess; 3 rows with 3 errors do neither, so
                    // OnQueryWebService returns false.
                    errorCount = this.CheckForActivationsToBeRenewed(reqList, errorCount);
                    this.querySuccess = true;
                }

                // The error count may include renewal errors added by
                // CheckForActivationsToBeRenewed.
                if (errorCount > 0)
                {
                    NotificationEventArgs eventObject = new NotificationEventArgs();
                    eventObject["RequestList"] = reqList;
                    NotificationCenter.PostNotification(this, "QueryWSHadErrors", eventObject);
                }
                this.view.ProgressFormUpdateProgress(Strings.QueryComplete);
            }
            finally
            {
                // Closing in finally ends the modal wait in DoQuery even if the model throws; the
                // exception then reaches DoQuery's EndInvoke.
                this.view.ProgressFormClose();
            }
        }

        private delegate void QueryBackgroundTaskDelegate(ActRequestList reqList);

        /// <summary>
        /// An empty list returns before any form is shown. Otherwise each row's previous message
        /// and HostID are cleared before the query, so results from an earlier run cannot carry
        /// over.
        /// </summary>
        private void DoQuery(ActRequestList reqList)
        {
            if (reqList.Count < 1)
            {
                return;
            }
            foreach (ActRequest req in reqList)
            {
                req.queryErrorMessage = string.Empty;
                // HostID is cleared here, so the model's query is what sets it again for each row.
                req.HostID = null;
            }
            this.view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceQueryStatus);
            QueryBackgroundTaskDelegate qb = QueryBackgroundTask;
            IAsyncResult ar = qb.BeginInvoke(reqList, null, null);
            this.view.ProgressFormShowModal();
            qb.EndInvoke(ar);
        }

        /// <summary>
        /// Queries for the refreshable activations related to the SNs that were returned in the activation query and merged with any activations that prompted renewals into reqList
        /// Renewal info are then queried.
        /// </summary>
        /// <param name="reqList">The request list which should include returned activations from the webservice and those sns inserted for possible renewals.</param>
        /// <returns>Error count is incremented by the number of errors that result from renewal queries.</returns>
        private int CheckForActivationsToBeRenewed(ActRequestList reqList, int errorCount)
        {
            // Runs on the query's background thread, so the refresh below also runs there and
            // reports into the same progress form.
            this.view.ProgressFormUpdateProgress(Strings.QueryRenewalCheckInProgress);

            // Retrieve from the refresh list and filter out the activations with the SNs that match the ones from the reqList.
            RefreshList filtered = MapActRequestListToRefreshListFromLocalActivations(reqList, this.OnGetRefreshList());
            // With no matching local activation, the refresh is skipped and only the error
            // notification below can happen.
            if (filtered.Count > 0)
            {
                // Prefilter their renewable status on the real data model.
                this.view.ProgressFormReportProgress(string.Format(Strings.QueryRenewalCheck, filtered.Count), 60);
                // The model sets each item's renewable state in place; DisplayOnRefreshable is
                // then read from those same objects.
                this.model.CanRefreshViaActivationWS(filtered);

                // Don't keep all the items - there are some unrefreshable tech's in the mix (e.g. MES20) that
                // won't say "Refresh" if we didn't BoostGetRehostCode on them.
                RefreshList refreshItems = new RefreshList();
                foreach (RefreshInfo f in filtered)
                {
                    if (f.DisplayOnRefreshable == true)
                    {
                        refreshItems.Add(f);
                    }
                }

                if (refreshItems.Count > 0)
                {
                    // At most three serials are named in the progress text;
                    // GetSerialNumbersForProgressDisplay adds a marker when there are more.
                    int maxSerialNumbersToDisplay = 3;
                    this.view.ProgressFormUpdateProgress(string.Format(Strings.QueryRenewal, this.NumberOfSerialNumbersToRenew(refreshItems),
                        this.GetSerialNumbersForProgressDisplay(refreshItems, maxSerialNumbersToDisplay)));

                    // Calls RefreshWithInternet directly rather than OnRefresh, because a progress
                    // form is already open on this thread.
                    RefreshWithInternet(refreshItems);
                    if (refreshItems != null && refreshItems.Count > 0)
                    {
                        foreach (RefreshInfo info in refreshItems)
                        {
                            // Per-item refresh failures are reported through each item's
                            // RehostInfo.Error and add to the returned error count.
                            if (!String.IsNullOrEmpty(info.RehostInfo.Error))
                            {
                                errorCount++;
                                this.view.ProgressFormAddResult(info.RehostInfo.Error);
                            }
                        }
                    }
                }
            }

            if (errorCount > 0)
            {
                NotificationEventArgs eventObject = new NotificationEventArgs();
                eventObject["RequestList"] = reqList;
                NotificationCenter.PostNotification(this, "QueryWSHadErrors", eventObject);
            }
            // Returns the incoming count plus one for every refresh item that reported an error.
            return errorCount;
        }

        /// <summary>
        /// Takes RefreshList that contains local activations for which we know the renewal status
        /// and maps them to the corresponding SNs in the ActRequestList according to "Refresh" in the Renewal display (D296060) if available
        /// If the SN isn't in the local RefreshList, it isn't available for refresh, so behave as though we received 
        /// the same Renewal display as a normal refresh ("Rehost then Refresh"), ignoring D296060 on the Available Activations list.
        /// </summary>
        /// <param name="requestList">The SNs grouped in tuples with info from the webservice query</param>
        /// <param name="localActivations">The local activations for which we've already done the renewable check</param>
        /// <returns>A List of matched RefreshInfo objects for which a further renewable query will confirm the renewal</returns>
        private RefreshList MapActRequestListToRefreshListFromLocalActivations(ActRequestList requestList, RefreshList localActivations)
        {
            // For every request left at eActReqSuccess.Insufficient, adds every local RefreshInfo
            // whose serial matches exactly. A serial found twice in requestList adds its local
            // activations twice, and a serial with several local activations adds each of them.
            RefreshList preFiltered = new RefreshList();
            foreach (ActRequest ar in requestList)
            {
                // CR_394625 - For any serial that will be renewed -or- has been revoked, we should
                // also ensure that the local activation files, if any, are updated because a later
                // query will rely on them.
                if (ar.success == eActReqSuccess.Insufficient)
                {
                    var sn = ar.serial;
                    foreach (RefreshInfo r in localActivations)
                    {
                        // string.Equals here is ordinal and case-sensitive, so serials that differ
                        // only in letter case do not match.
                        if (sn.Equals(r.RehostInfo.SerialNumber))
                        {
                            preFiltered.Add(r);
                        }
                    }
                }
            }
            return preFiltered;
        }

        /// <summary>
        /// Joins the first maxSerialNumbers distinct serials and appends the "lots of renewals"
        /// text when more exist. Example: serials A, B, C, D with a maximum of 3 give "A, B, C "
        /// followed by Strings.QueryLotsOfRenewals.
        /// </summary>
        private string GetSerialNumbersForProgressDisplay(RefreshList refreshList, int maxSerialNumbers)
        {
            string serials = "";
            if (refreshList.Count > 0)
            {
                List<string> serialsToRenew = this.SerialNumbersToRenew(refreshList);
                serials = String.Join(", ", serialsToRenew.Take(maxSerialNumbers).ToArray());
                if (serialsToRenew.Count > maxSerialNumbers)
                {
                    serials = serials + " " + Strings.QueryLotsOfRenewals;
                }
            }
            return serials;
        }

        /// <summary>
        /// Counts distinct serials, not RefreshInfo items, so two activations of one serial count
        /// once.
        /// </summary>
        private int NumberOfSerialNumbersToRenew(RefreshList refreshList)
        {
            return this.SerialNumbersToRenew(refreshList).Count;
        }

        /// <summary>
        /// Keeps the first-seen order of serials while dropping repeats; List.Contains makes this
        /// quadratic, which is fine for short lists.
        /// </summary>
        private List<string> SerialNumbersToRenew(RefreshList refreshList)
        {
            List<string> serialsToRenew = new List<string>();
            foreach (RefreshInfo r in refreshList)
            {
                if (!serialsToRenew.Contains(r.RehostInfo.SerialNumber))
                {
                    serialsToRenew.Add(r.RehostInfo.SerialNumber);
                }
            }
            return serialsToRenew;
        }

        public ActRequestList OnGetActivationRequestList()
        {
            return this.activationItems;
        }        

        /// <summary>
        /// After retrieving activations, finds successful, acknowledged requests whose HostID is a
        /// remote CM binding. It groups them by the transport file each binding came from, rewrites
        /// each such file without those bindings, and drops matching entries from
        /// importedBindingCache.
        /// </summary>
        public bool OnRequestActivationsFromWebService()
        {
            this.DoGetActivations(this.activationItems);

            Dictionary<string, HashSet<BindingInfo>> updates = new Dictionary<string, HashSet<BindingInfo>>();
            foreach (ActRequest actRequest in this.activationItems)
            {
                // All four conditions must hold; a local host, a non-CM binding or a failed
                // acknowledgement leaves the transport file alone.
                if (eActReqSuccess.Success == actRequest.success && actRequest.HostID.IsLocal == false && actRequest.HostID.AsCodeMeter != null && actRequest.acknowledgeStatus.Success == true)
                {
                    // Upper-casing the file name makes requests that name the same file in
                    // different letter case share one read and write.
                    var update = actRequest.HostID.LoadedFromTransportFileName.ToUpperInvariant();
                    if (!updates.ContainsKey(update))
                    {
                        // The first request for a file seeds the set with the binding's
                        // AsCodeMeter object; every request then adds its own HostID, and the
                        // HashSet drops duplicates by BindingInfo equality.
                        var bindings = new HashSet<BindingInfo>();
                        updates[update] = bindings;
                        bindings.Add(actRequest.HostID.AsCodeMeter);
                    }
                    updates[update].Add(actRequest.HostID);
                }
            }
            foreach (var srcFile in updates.Keys)
            {
                // A file named in updates is read, changed and written once, whatever number of
                // bindings it loses.
                var transporter = new TransportFile(srcFile);
                transporter.Read();
                foreach (var binding in updates[srcFile])
                {
                    // RemoveBinding matches by computer name and host ID, so the file keeps
                    // bindings of other computers.
                    transporter.RemoveBinding(binding.ComputerName, binding.HostID);
                    // Accepting updates from another machine is equivalent to rehosting from that machine.
                    // If we don't remove the information about other hosts that have committed to the same
                    // activations, those binding will continue to cling to their possessions.
                    // Unlike the rehost case, we cannot be sure of the complete set of remote bindings
                    // (without some significant work, including iterating over the newly acquired activations),
                    // so we'll remove what we do know about.
                    this.importedBindingCache.RemoveAll(b => b.IsDuplicateOf(binding));
                }
                // Written only after all bindings for this file have been removed, so each file is
                // saved once.
                transporter.Write();
            }

            return this.getActivationSuccess;
        }

        public List<string> OnGetActivationFileList()
        {
            return this.activationFileList;
        }

        private delegate void GetActivationBackgroundTaskDelegate(ActRequestList reqList);

        /// <summary>
        /// Runs on a background thread. It groups rows by Destination and calls the model once per
        /// group, sharing importedBindingCache and activationFileList across the calls; any result
        /// lines are treated as errors and shown in the progress form.
        /// </summary>
        private void GetActivationBackgroundTask(ActRequestList reqList)
        {
            this.view.ProgressFormWaitForLoad();

            // Grouping by Destination means each model call handles rows for one destination path
            // only; the order of groups follows Dictionary enumeration.
            Dictionary<string, ActRequestList> requestListByDestination = new Dictionary<string, ActRequestList>();
            foreach(ActRequest reqItem in reqList)
            {
                ActRequestList arList = null;
                string destPath = reqItem.Destination;
                if (requestListByDestination.TryGetValue(destPath, out arList))
                {
                    arList.Add(reqItem);
                }
                else
                {
                    arList = new ActRequestList();
                    arList.Add(reqItem);
                    requestListByDestination.Add(destPath, arList);
                }
            }

            try
            {
                foreach (ActRequestList arList in requestListByDestination.Values)
                {
                    // The model may replace activationFileList on each call, so after several
                    // groups the field holds what the last call left there.
                    List<string> result = model.RetrieveFromActivationWS(arList, this.importedBindingCache, ref this.activationFileList);
                    // Set after each call that returns without throwing, even if that call
                    // returned error lines.
                    this.getActivationSuccess = true;
                    if (result != null)
                    {
                        foreach (string detail in result)
                        {
                            this.view.ProgressFormAddResult(detail);
                            // One GetActivationWSHadErrors notification is posted per result line,
                            // each carrying the whole request list and the whole result list.
                            NotificationEventArgs eventObject = new NotificationEventArgs();
                            eventObject["RequestList"] = reqList;
                            eventObject["ErrorResult"] = result;
                            NotificationCenter.PostNotification(this, "GetActivationWSHadErrors", eventObject);
                        }
                    }
                }
            }
            finally
            {
                // An exception from the model leaves the loop, the form still closes here, and
                // DoGetActivations's EndInvoke rethrows the exception on the UI thread.
                this.view.ProgressFormClose();
            }
        }

        /// <summary>
        /// Only rows with a positive numberRequest are sent. When none qualify, the call counts as
        /// a success without showing a form; otherwise their messages are cleared to null and the
        /// retrieval runs behind the modal form.
        /// </summary>
        private void DoGetActivations(ActRequestList reqList)
        {
            ActRequestList actRequestList = new ActRequestList();
            foreach (ActRequest actRequest in reqList)
            {
                if (actRequest.numberRequest <= 0)
                {
                    continue;
                }
                actRequestList.Add(actRequest);
            }
            if (actRequestList.Count < 1)
            {
                this.getActivationSuccess = true;
                return;
            }
            foreach (ActRequest req in actRequestList)
            {
                // Set to null here, whereas DoQuery clears the same field to an empty string;
                // string.IsNullOrEmpty treats both alike.
                req.queryErrorMessage = null;
            }
            this.view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceFetchStatus);
            GetActivationBackgroundTaskDelegate producer = GetActivationBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(actRequestList, null, null);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);
        }

        /// <summary>
        /// Exposes the live dictionary, which the next move run clears and refills.
        /// </summary>
        public Dictionary<string, string> MoveFileResults
        {
            get
            {
                return this.moveFileResults;
            }
        }

        /// <summary>
        /// Does nothing when the folder is missing or holds no license files for this computer.
        /// Otherwise each file is moved, copied or imported into the local activation folder behind
        /// a modal progress form, and the outcome of each file is left in MoveFileResults.
        /// </summary>
        public void OnMoveToDefaultFrom(string sourcePath)
        {
            if (!Directory.Exists(sourcePath))
            {
                return;
            }

            // The model returns file paths mapped to a MoveStrategy, which
            // GetNewFileMoveBackgroundTask uses to choose how to handle each file.
            var licenseFiles = this.model.GetLicenseFilesForThisComputer(sourcePath);

            // Accept the choice of that folder, producing no further scan.
            if (licenseFiles.Count < 1)
            {
                return;
            }
            this.view.ProgressFormCreate(Strings.MovingActivationFiles);
            FileMoveBackgroundTaskDelegate producer = GetNewFileMoveBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(licenseFiles, null, null);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);
        }

        /// <summary>
        /// Checks &lt;drive&gt;\Activations\&lt;this host name&gt; on each drive in turn and
        /// returns the files of the first folder that holds at least one file not already in the
        /// activation folder; it returns an empty dictionary when no drive qualifies.
        /// </summary>
        private Dictionary<string, MoveStrategy> GetLicensesInHostSpecificFolder(IEnumerable<DriveInfoPlus> drives)
        {
            var licenseFiles = new Dictionary<string, MoveStrategy>();
            foreach (var drive in drives)
            {
                var path = Path.Combine(drive.Name, "Activations");
                path = Path.Combine(path, Dns.GetHostName());
                // The variable is reassigned for every drive, and cleared when all files already
                // exist, so an empty result always means no folder qualified.
                licenseFiles = this.model.GetLicenseFilesForThisComputer(path);
                if (licenseFiles.Count > 0)
                {
                    // If everything in there is already present, ignore the directory and keep searching elsewhere.
                    if (this.model.DoAllFilesExistInActivationFolder(licenseFiles.Keys))
                    {
                        licenseFiles.Clear();
                        continue;
                    }
                    break;
                }
            }
            return licenseFiles;
        }

        /// <summary>
        /// Same search as GetLicensesInHostSpecificFolder, but at each drive's root instead of the
        /// host-specific Activations folder.
        /// </summary>
        private Dictionary<string, MoveStrategy> GetLicensesInRemovableDeviceRoot(IEnumerable<DriveInfoPlus> drives)
        {
            var licenseFiles = new Dictionary<string, MoveStrategy>();
            foreach (var drive in drives)
            {
                var path = drive.Name;
                licenseFiles = this.model.GetLicenseFilesForThisComputer(path);
                if (licenseFiles.Count > 0)
                {
                    // If everything in there is already present, ignore the directory and keep searching elsewhere.
                    if (this.model.DoAllFilesExistInActivationFolder(licenseFiles.Keys))
                    {
                        licenseFiles.Clear();
                        continue;
                    }
                    break;
                }
            }
            return licenseFiles;
        }

        private delegate void FileMoveBackgroundTaskDelegate(Dictionary<string, MoveStrategy> files);

        private delegate void GetDefaultSourceFolderDelegate();

        /// <summary>
        /// The background task starts before the form is created; the task calls
        /// ProgressFormWaitForLoad before touching the form, and ShowModal blocks until the task
        /// closes it.
        /// </summary>
        public void StartIncomingLicenseFileSearch()
        {
            GetDefaultSourceFolderDelegate producer = GetDefaultSourceFolderBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(null, null);
            this.view.ProgressFormIndeterminateCreate(Strings.ImportLicenseScanningCaption, Strings.ImportLicenseScanningText);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);
        }

        /// <summary>
        /// Runs on a background thread. It picks an import folder in the priority order below,
        /// closes the progress form, and posts FoundIncomingLicenseFiles only if a folder was
        /// found.
        /// </summary>
        private void GetDefaultSourceFolderBackgroundTask()
        {
            // Stays empty unless one of the three searches finds files, and an empty value means
            // no notification is sent.
            string importFolder = string.Empty;
            this.view.ProgressFormWaitForLoad();
            try
            {
                // Get removable drives in order by the largest.
                var drives = DriveInfoPlus.GetRemovableDrives();

                // Priority order:
                // * Folder matching computer name in the Activations subfolder of removable devices
                //   containing license files.
                // * Root of all removable devices: any files are licenses that should be imported.
                // * Desktop: if any license files don't already exist in the activation folder,
                //   offer them for import.

                var licenseFiles = this.GetLicensesInHostSpecificFolder(drives);
                if (licenseFiles.Count > 0)
                {
                    // The folder is taken from the first key in Dictionary enumeration order;
                    // every key shares that folder because the search looks at one folder per
                    // call.
                    importFolder = Path.GetDirectoryName(licenseFiles.Keys.First());
                }
                else
                {
                    licenseFiles = this.GetLicensesInRemovableDeviceRoot(drives);
                    if (licenseFiles.Count > 0)
                    {
                        importFolder = Path.GetDirectoryName(licenseFiles.Keys.First());
                    }
                    else
                    {
                        var desktop = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        licenseFiles = this.model.GetLicenseFilesForThisComputer(desktop);
                        // The desktop is offered only when at least one of its license files is
                        // not yet in the activation folder.
                        if (licenseFiles.Count > 0 && !this.model.DoAllFilesExistInActivationFolder(licenseFiles.Keys))
                        {
                            importFolder = desktop;
                        }
                    }
                }
            }
            catch
            {
                // Errors while scanning (likely enumerating removable drives) are ignored.
            }
            finally
            {
                // The form closes before the notification is posted, so a handler reacting to it
                // does not compete with the modal form.
                this.view.ProgressFormClose();
            }


            // Posted from this background thread, so subscribers that touch controls must marshal
            // to the UI thread themselves.
            if (!string.IsNullOrEmpty(importFolder))
            {
                NotificationEventArgs eventObject = new NotificationEventArgs();
                eventObject["Folder"] = importFolder;
                NotificationCenter.PostNotification(this, "FoundIncomingLicenseFiles", eventObject);
            }
        }

        /// <summary>
        /// Runs on a background thread. Files are handled one at a time by their MoveStrategy, each
        /// result is recorded in moveFileResults, and a user cancel noticed after any file stops
        /// the loop before the next one.
        /// </summary>
        private void GetNewFileMoveBackgroundTask(Dictionary<string, MoveStrategy> files)
        {
            bool cancelSend = false;
            this.moveFileResults.Clear();
            this.view.ProgressFormWaitForLoad();
            try
            {
                int complete = 0;
                foreach (string fileSpec in files.Keys)
                {
                    if (cancelSend)
                    {
                        break;
                    }
                    // The percentage is computed before the counter advances. Example: with 4
                    // files the bars read 0, 25, 50 and 75; the form closes without showing 100.
                    this.view.ProgressFormReportProgress(string.Format(Strings.Moving, fileSpec), complete * 100 / files.Count);
                    complete++;
                    try
                    {
                        string fileName = string.Empty;
                        // Switch containing the approach for either move/copy or import.
                        switch (files[fileSpec])
                        {
                            case MoveStrategy.Move:
                                // Move and Copy return the resulting file name, which becomes the
                                // result key; Import keys its result by the full source path.
                                fileName = this.model.MoveActivationFile(Path.GetFileName(fileSpec), Path.GetDirectoryName(fileSpec), this.model.LocalActivationFolder);
                                break;
                            case MoveStrategy.Copy:
                                fileName = this.model.CopyActivationFile(Path.GetFileName(fileSpec), Path.GetDirectoryName(fileSpec), this.model.LocalActivationFolder);
                                break;
                            case MoveStrategy.Import:
                                // The full source path is recorded as the result key, so import
                                // results differ in form from move and copy results.
                                fileName = fileSpec;
                                this.model.ImportCodeMeterUpdateFile(Path.GetDirectoryName(fileSpec), Path.GetFileName(fileSpec));
                                break;
                        }
                        // A strategy value with no case leaves fileName empty and records it as a
                        // success under an empty key.
                        this.moveFileResults.Add(fileName, string.Empty);
                    }
                    catch (Exception e)
                    {
                        this.view.ProgressFormAddResult(e.Message);
                        // A failure is keyed by the bare file name and stores the exception's
                        // message as that file's result.
                        this.moveFileResults.Add(Path.GetFileName(fileSpec), e.Message);
                    }
                    // Checked after each file, so the file in progress always finishes before the
                    // cancel takes effect.
                    if (this.view.ProgressFormUserCanceled)
                    {
                        this.view.ProgressFormAddResult(Strings.CopyCanceledByUser);
                        cancelSend = true;
                    }
                }
            }
            finally
            {
                this.view.ProgressFormClose();
            }
        }

        /// <summary>
        /// Returns null with canChangeDefaultDestination false when the binding has no
        /// DestinationSelector or no destinations are available. Otherwise the selector filters the
        /// destinations, the bound drive list is synchronised with the result, and the selector
        /// picks the default; a CM-only binding not loaded from a transport file may get a
        /// destination built from its Description instead.
        /// </summary>
        public BindingDestination GetDefaultDestination(BindingInfo binding, ProductVersionItem selectedVersion, BindingList<BindingDestination> destinationList, IList<BindingDestination> availableDestinations, out bool canChangeDefaultDestination)
        {
            BindingDestination preferredDestination = null;
            canChangeDefaultDestination = false;

            BindingDestinationSelector destinationSelector = binding.DestinationSelector;
            if (destinationSelector != null && availableDestinations.Any())
            {
                IList<BindingDestination> filteredDestinations = destinationSelector.Filter(availableDestinations);
                // The view's bound list is brought in line with the filtered destinations before
                // any fallback entries are added, so those fallbacks never appear in the drive
                // list.
                UpdateDriveDestinationList(destinationList, filteredDestinations);
                
                // When filtering leaves nothing, two fallbacks are appended: first the folder of
                // the binding's transport file, then the default data-file location.
                if (0 >= filteredDestinations.Count)
                {
                    // if not defaults are availabe add them
                    string defaultFolder =GetDefaultDataFileLocation();
                    string loadedFromTransportFileName = binding.LoadedFromTransportFileName;
                    BindingDestination defaultFolderBindingDestination = GenerateBindingDestinationFromPath(defaultFolder);
                    BindingDestination loadedFromTransportFileBindingDestination = GenerateBindingDestinationFromPath(loadedFromTransportFileName);

                    if (loadedFromTransportFileBindingDestination != null)
                    {
                        filteredDestinations.Add(loadedFromTransportFileBindingDestination);
                    }

                    if (defaultFolderBindingDestination != null)
                    {
                        filteredDestinations.Add(defaultFolderBindingDestination);
                    }
                }

                // SelectDefault and CanChangeDefault see the filtered list, including any
                // fallbacks added above.
                preferredDestination = destinationSelector.SelectDefault(filteredDestinations);
                canChangeDefaultDestination = destinationSelector.CanChangeDefault(filteredDestinations);

                // For a CM-only binding whose version supports FlexNet or CodeMeter and that was not
                // loaded from a transport file, prefer a destination derived from the binding description.

                if (binding.AsCodeMeter != null)
                {
                    if (null == binding.AsFlexNet && selectedVersion != null)
                    {
                        // FlexNet
                        if (selectedVersion.TechSupported.HasFlag(TechSupportedFlags.FlexNet)
                        // CodeMeter
                        || selectedVersion.TechSupported.HasFlag(TechSupportedFlags.CodeMeter))
                        {
                            if (binding.AsCodeMeter.LoadedFromTransportFileName == null)
                            {
                                // This overrides the selector's choice, but only for a binding
                                // with a CM part and no FlexNet part, a selected version that
                                // supports FlexNet or CodeMeter, and no transport file of origin.
                                preferredDestination = GenerateBindingDestinationFromPath(binding.Description);
                            }
                        }
                    }
                }   
            }

            return preferredDestination;
        }

        /// <summary>
        /// Builds a BindingDestination from the first character of the path as the drive letter
        /// and, when the path contains a dot, the part before the last backslash as the folder.
        /// Example: E:\Data\file.xml gives drive "E", destination E:\Data and activations folder
        /// E:\Data\Activations.
        /// </summary>
        private BindingDestination GenerateBindingDestinationFromPath(string path)
        {
            string destination = path;
            string driveLetter = "n\a";
            // Count() here is LINQ over the string's characters, so null or one-character paths
            // keep the initial driveLetter value and the path as given.
            if (null != path && 1 < path.Count())
            {
                try
                {
                    driveLetter = path.Substring(0, 1);

                    int index = path.LastIndexOf(@".");

                    if (-1 != index)
                    {
                        // A path with a dot but no backslash makes Substring throw
                        // ArgumentOutOfRangeException. The catch below keeps the full path as the
                        // destination, with driveLetter already taken from its first character.
                        destination = path.Substring(0, path.LastIndexOf(@"\"));
                    }
                }
                catch (System.ArgumentOutOfRangeException){}
            }
            // A null path still produces a destination whose folder text is just the Activations
            // suffix.
            return new BindingDestination(driveLetter, destination + @"\Activations", destination);
        }

        /// <summary>
        /// With no product-version list, returns the first Local binding. Otherwise it keeps the
        /// current binding if it supports the chosen version's technology and its HostID is still
        /// in the collection (case-insensitive); if not, it searches the collection for a
        /// supporting binding and returns null when none supports the technology.
        /// </summary>
        public BindingInfo GetBinding(BindingInfo currentBinding, 
            BindingCollection bindings, 
            IEnumerable<ProductVersionItem> productVersionItems, 
            ProductVersionItem selectedVersionItem)
        {
            BindingInfo newPreferredBinding = currentBinding;
            if (productVersionItems != null)
            {
                // The explicit selection wins; otherwise the first version in the list is used.
                ProductVersionItem listProductVersionItem = selectedVersionItem ?? productVersionItems.FirstOrDefault();
                bool bindingIdAvailableForCurrentProductVersionItem = false;
                
                if (newPreferredBinding != null)
                {
                    // The comparison upper-cases both HostIDs, so letter case does not affect
                    // whether the current binding counts as still present.
                    bindingIdAvailableForCurrentProductVersionItem = BindingCollection.Find(bindings.EverythingEnumerator, b => b.HostID.ToUpperInvariant() == newPreferredBinding.HostID.ToUpperInvariant()) != null;
                }
                
                if (newPreferredBinding == null || !newPreferredBinding.BindingSupportsProductVersionTechnology(listProductVersionItem.TechSupported) || !bindingIdAvailableForCurrentProductVersionItem)
                {
                    foreach (BindingInfo bindingInfo in bindings.EverythingEnumerator)
                    {
                        if (bindingInfo.BindingSupportsProductVersionTechnology(listProductVersionItem.TechSupported))
                        {
                            // A non-supporting current binding is replaced by the first supporting
                            // one found. After that, only a Local supporting binding replaces it,
                            // so the last Local match wins. A current binding that supports the
                            // technology but is missing from the collection is replaced only by a
                            // Local binding.
                            if (newPreferredBinding == null || !newPreferredBinding.BindingSupportsProductVersionTechnology(listProductVersionItem.TechSupported))
                            {
                                newPreferredBinding = bindingInfo;
                            }
                            else if (bindingInfo.BindingType == BindingTypeCode.Local)
                            {
                                newPreferredBinding = bindingInfo;
                            }
                        }
                    }
                   
                    // This catches the case where no binding in the collection supports the
                    // technology and the unsupported current one would otherwise survive.
                    if (newPreferredBinding != null && !newPreferredBinding.BindingSupportsProductVersionTechnology(listProductVersionItem.TechSupported))
                    {
                        newPreferredBinding = null;
                    }
                }
            }
            else
            {
                newPreferredBinding = this.GetLocalBinding(bindings);
            }
            return newPreferredBinding;
        }

        /// <summary>
        /// Returns null when the collection has no Local binding.
        /// </summary>
        private BindingInfo GetLocalBinding(BindingCollection bindings)
        {
            return bindings.EverythingEnumerator.FirstOrDefault(b => b.BindingType == BindingTypeCode.Local);
        }

        /// <summary>
        /// Makes the bound drive list match destinations by DriveLetter only: it adds drives that
        /// are new and removes drives that are gone, leaving existing entries in place so the list
        /// is not rebuilt from scratch.
        /// </summary>
        private void UpdateDriveDestinationList(BindingList<BindingDestination> availableDrivesForBinding, IList<BindingDestination> destinations)
        {
            // Add any new destinations to the security device list
            foreach (BindingDestination destination in destinations.Except(availableDrivesForBinding, new BindingDestinationComparer()).ToList())
            {
                // Both Except results are materialised with ToList before the loops, because
                // Except reads its sequences lazily and changing availableDrivesForBinding during
                // that enumeration would throw.
                availableDrivesForBinding.Add(destination);
            }

            // Remove outdated destinations from security device list.
            var outdated = availableDrivesForBinding.Except(destinations, new BindingDestinationComparer()).ToList();
            foreach (var destination in outdated)
            {
                availableDrivesForBinding.Remove(destination);
            }
        }

        /// <summary>
        /// Two destinations on the same drive letter count as equal, so the drive list holds at
        /// most one entry per drive, whatever their folders.
        /// </summary>
        private sealed class BindingDestinationComparer : IEqualityComparer<BindingDestination>
        {
            public bool Equals(BindingDestination firstDestination, BindingDestination secondDestination)
            {
                return firstDestination.DriveLetter == secondDestination.DriveLetter;
            }

            public int GetHashCode(BindingDestination bindingDestination)
            {
                // Hashes a null destination to 0 so that GetHashCode does not throw.
                if (bindingDestination == null)
                {
                    return 0;
                }
                return bindingDestination.DriveLetter.GetHashCode();
            }
        }

        /// <summary>
        /// Carries one pending dongle-change call: the delegate to run, the control whose thread
        /// should run it, and the original event arguments.
        /// </summary>
        private class InvokeOnDongleChangedData
        {
            public OnDongleChangedDelegate methodToInvoke { get; private set; }
            public Control control { get; private set; }
            public Object sender { get; private set; }
            public EventArgs e { get; private set; }
            public InvokeOnDongleChangedData(OnDongleChangedDelegate methodToInvoke, Control control, Object sender, EventArgs e)
            {
                this.methodToInvoke = methodToInvoke;
                this.control = control;
                this.sender = sender;
                this.e = e;
            }
        }

        // Help and Diagnostic support.
        private string ContextToString(List<PageID> context)
        {
            // Context lists the most specific page first; reversing gives a generic-to-specific
            // dotted string. Example: [BorrowSelect, Home] gives "Home.BorrowSelect".
            List<string> contextStrings = new List<string>();
            context.ForEach(pageID => contextStrings.Add(pageID.ToString()));
            contextStrings.Reverse();
            return String.Join(@".", contextStrings.ToArray());
        }

        /// <summary>
        /// Builds FTActivationManager&lt;culture&gt;.chm from the culture name, first mapping
        /// zh-CHS and zh-CHT to zh-Hans and zh-Hant. Example: en-US gives
        /// FTActivationManageren-US.chm.
        /// </summary>
        private string HelpFileNameForCulture(CultureInfo culture)
        {
            string cultureName = culture.ToString();
            if (String.Compare(cultureName, @"zh-CHS", true) == 0)
            {
                cultureName = @"zh-Hans";
            }
            else if (String.Compare(cultureName, @"zh-CHT", true) == 0)
            {
                cultureName = @"zh-Hant";
            }
            return String.Format(@"FTActivationManager{0}.chm", cultureName); 
        }

        private string HelpFileName
        {
            get
            {
                try
                {
                    // Walks from the UI culture through its parents until the invariant culture,
                    // whose name is empty. Example: de-AT tries de-AT, then de, and falls back to
                    // the EN file if neither exists.
                    for (CultureInfo culture = Thread.CurrentThread.CurrentUICulture; culture.ToString() != String.Empty; culture = culture.Parent)
                    {
                        if (File.Exists(Path.Combine(this.model.HelpDirectory, HelpFileNameForCulture(culture))))
                        {
                            return HelpFileNameForCulture(culture);
                        }
                    }
                }
                catch { }
                // Reached when no culture-specific file exists or when any step above throws.
                return @"FTActivationManagerEN.chm";
            }
        }

        /// <summary>
        /// Combines HelpDirectory with whichever file name HelpFileName settles on.
        /// </summary>
        private string HelpFile
        {
            get
            {
                return Path.Combine(this.model.HelpDirectory, HelpFileName);
            }
        }

        /// <summary>
        /// The context is not used; this always opens index.htm in the help directory.
        /// </summary>
        public void OnHelpRequest(List<PageID> context)
        {
            this.view.ShowHelp(this.model.HelpDirectory + "\\index.htm");
        }

        /// <summary>
        /// Walks the context from its first, most specific entry and stops at the first page that
        /// maps to a help topic; if none maps, it traces the context and opens index.htm.
        /// </summary>
        public void OnLearnMoreRequest(List<PageID> context)
        {
            // Searching linearly to find first match in most specialized context so that we match the context that's most specific to what the user is doing.
            // Each context either matches a page (match found) or doesn't (try next).  So trying the generic "Home" context last to make sure we match all cases.

            bool foundMatch = false;
            var HelpTarget = "index.htm";
            foreach (var lookAt in context)
            {
                switch (lookAt)
                {
                    case PageID.Home:
                        HelpTarget = @"index.htm";
                        foundMatch = true;
                        break;
                    case PageID.FindAvailableActivations:
                        HelpTarget = @"22699.htm";
                        foundMatch = true;
                        break;
                    case PageID.GetNewActivations:
                        HelpTarget = @"22700.htm";
                        foundMatch = true;
                        break;
                    case PageID.GetNewActivationStep2:
                    case PageID.GetNewActivationStep3:
                    case PageID.GetNewActivationStep4:
                    case PageID.GetNewActivationChooseDestination:
                        HelpTarget = @"25124.htm";
                        foundMatch = true;
                        break;
                    case PageID.GetNewActivationChooseInternetNearPhase:
                    case PageID.GetNewActivationGetDownloadedFilesLocation:
                    case PageID.GetNewActivationCopyFilesConfirmation:
                    case PageID.GetNewActivationStepGetDataFile:
                    case PageID.GetNewActivationStepGetBindings:
                    case PageID.GetNewActivationStepCreateDataFile:
                        HelpTarget = @"25128.htm";
                        foundMatch = true;
                        break;

                    case PageID.GetNewActivationStepGatherInfo:
                    case PageID.GetNewActivationStepTechSupport:
                    case PageID.GetNewActivationStepManualCreate:
                        HelpTarget = @"22726.htm";
                        foundMatch = true;
                        break;
                    case PageID.BorrowActivations:
                    case PageID.BorrowSelect:
                    case PageID.BorrowSetTerm:
                        HelpTarget = @"22721.htm";
                        foundMatch = true;
                        break;
                    case PageID.ReturnActivations:
                    case PageID.ReturnSelect:
                        HelpTarget = @"22761.htm";
                        foundMatch = true;
                        break;
                    case PageID.RehostDisconnectedStart:
                    case PageID.RehostSelectActivationsWithInternet:
                    case PageID.RehostSelectActivationsNearInternet:
                    case PageID.RehostSelectActivationsNoInternet:
                        // The rehost selection pages share one set of case labels, so the topic
                        // depends on the connection type chosen earlier through
                        // OnSetRehostConnectionType.
                        switch (this.rehostConnectionType)
                        {
                            case ConnectionType.InternetOnThisComputer:
                                HelpTarget = @"22728.htm";
                                foundMatch = true;
                                break;
                            case ConnectionType.InternetOnAnotherComputer:
                                HelpTarget = @"rehost_activations_later.htm";
                                foundMatch = true;
                                break;
                            case ConnectionType.NoInternet:
                                HelpTarget = @"22735.htm";
                                foundMatch = true;
                                break;
                        }
                        // An unhandled connection type leaves foundMatch false, so the search
                        // moves on to the next, more generic context entry.
                        break;
                    case PageID.RehostEndInternetFail:
                    case PageID.RehostEndInternetSuccess:
                        HelpTarget = @"22728.htm";
                        foundMatch = true;
                        break;
                    case PageID.RehostGetTransportFileName:
                    case PageID.RehostEndOtherInternet:
                    case PageID.RehostEndOtherInternetPhase2:
                        HelpTarget = @"rehost_activations_later.htm";
                        foundMatch = true;
                        break;
                    case PageID.RehostEndNoInternet:
                        HelpTarget = @"22735.htm";
                        foundMatch = true;
                        break;
                    case PageID.ManageServer:
                        HelpTarget = @"28910.htm";
                        foundMatch = true;
                        break;
                    case PageID.FileAccess:
                        HelpTarget = @"22780.htm";
                        foundMatch = true;
                        break;
                    case PageID.ShowBindings:
                        HelpTarget = @"39772.htm";
                        foundMatch = true;
                        break;
                    case PageID.Refresh:
                    case PageID.RefreshSelections:
                        HelpTarget = @"284454.htm";
                        foundMatch = true;
                        break;
                    case PageID.ConfigAutoRenewal:
                        HelpTarget = @"302257.htm";
                        foundMatch = true;
                        break;
                    case PageID.ConfigCMServer:
                        HelpTarget = @"284364.htm";
                        foundMatch = true;
                        break;
                }

                if (foundMatch)
                {
                    break;  // from foreach, so that we start with most specific context and that's the part of UI we report on.
                }
            }
            if (!foundMatch)
            {
                Tracer.TraceVerbose(String.Format(@"Couldn't locate help for context: {0}", ContextToString(context)));
            }
            // HelpTarget still holds index.htm when no context matched, so help always opens some
            // page.
            this.view.ShowHelp(this.model.HelpDirectory + "\\" + HelpTarget);
        }

        /// <summary>
        /// The page lists are cleared only when the model reports that the refresh started;
        /// otherwise the current lists stay on screen. The list contents then arrive through the
        /// refresh-feature events.
        /// </summary>
        public void OnFeatureRefreshRequested()
        {
            // If the feature fails to reload then don't clear the model.
            if (this.model.RefreshFeatureListAsync())
            {            
                this.featureListOnBorrowPage.Clear();
                this.featureListOnFindAvailablePage.Clear();
            }
        }
        
        /// <summary>
        /// Must come before any progress event, because OnRefreshFeatureListChanged adds to the
        /// list created here and BeginUpdates pairs with the EndUpdates in
        /// OnRefreshFeatureListCompleted.
        /// </summary>
        private void OnRefreshFeatureListBegin(object sender, ProgressChangedEventArgs eventArgs)
        {
            // The view is handed the new empty list right away, so borrowed entries from the
            // previous refresh disappear until the refresh finishes.
            this.borrowedFeatures = new List<FeatureInfo>();
            this.view.SetBorrowedFeatures(this.borrowedFeatures);
            this.view.SetRefreshFeaturesEnabled(false);
            this.featureListOnBorrowPage.BeginUpdates();
            this.featureListOnFindAvailablePage.BeginUpdates();

            NotificationCenter.PostNotification(this, "FeatureListRefreshBegin");
        }

        /// <summary>
        /// Each batch of features goes through the filters below. Node-locked features served
        /// remotely are skipped entirely; every other feature is updated on the find-available
        /// page, and some also go to the borrowed list and the borrow page.
        /// </summary>
        private void OnRefreshFeatureListChanged(object sender, FeatureEventArgs eventArgs)
        {
            foreach (FeatureInfo feature in eventArgs.Features)
            {
                if (feature.IsNodeLocked && feature.IsServedRemotely)
                {
                    TorvaZa.FactoryTalk.FTACore.Tracer.TraceVerbose(
                        @"Activation ""{0}"" not listed because it is node locked on remote server ""{1}"".",
                        feature.FeatureName, feature.Server);
                    continue;   // don't add to available lists
                }

                // Only top-level borrowed features that have not expired are counted as borrowed.
                if ((feature.IsBorrowed) && (false == feature.IsExpired) && (false == feature.IsSubFeature()))
                {
                    this.borrowedFeatures.Add(feature);
                }

                if (feature.IsBorrowable)
                {
                    FeatureInfoCm asCm = feature as FeatureInfoCm;
                    if (asCm != null)
                    {
                        // A borrowable CM feature reaches the borrow page only when its source
                        // binding is of Pool type; a borrowable non-CM feature always does.
                        if (asCm.Source.AsCodeMeter.BindingType == BindingTypeCode.Pool)
                        {
                            // UpdateWithPredicate with EqualForBorrow decides which existing row
                            // this feature updates instead of relying on the list model's default
                            // matching.
                            this.featureListOnBorrowPage.UpdateWithPredicate(feature, feature.EqualForBorrow);
                        }
                    }
                    else
                    {
                        this.featureListOnBorrowPage.UpdateWithPredicate(feature, feature.EqualForBorrow);
                    }
                }

                // Every feature that passed the node-locked check is shown on the find-available
                // page, borrowable or not.
                this.featureListOnFindAvailablePage.Update(feature);
            }
            var eventObject = new NotificationEventArgs();
            // The model's progress percentage is forwarded unchanged to FeatureListRefreshUpdate
            // subscribers.
            eventObject["PercentDone"] = eventArgs.ProgressPercentage;
            NotificationCenter.PostNotification(this, "FeatureListRefreshUpdate", eventObject);
        }

        private void OnRefreshFeatureListCompleted(object sender, RefreshFeatureListCompletedEventArgs eventArgs)
        {
            // Hands the completed borrowed list to the view; EndUpdates then ends the batching
            // started in OnRefreshFeatureListBegin.
            this.view.SetBorrowedFeatures(this.borrowedFeatures);
            this.featureListOnBorrowPage.EndUpdates();
            this.featureListOnFindAvailablePage.EndUpdates();
            this.view.SetRefreshFeaturesEnabled(true);

            NotificationCenter.PostNotification(this, "FeatureListRefreshEnd");
        }

        /// <summary>
        /// Shows whatever borrowedFeatures currently holds, which may still be the list from the
        /// last feature refresh.
        /// </summary>
        private void OnRefreshBorrowListCompleted(object sender, ProgressChangedEventArgs eventArgs)
        {
            this.view.SetBorrowedFeatures(this.borrowedFeatures);

            NotificationCenter.PostNotification(this, "BorrowListRefreshEnd");
        }

        public List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature)
        {
            return this.model.GetInUseDetails(feature);
        }

        public List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature)
        {
            return this.model.GetBorrowDetails(feature);
        }

        public DateTime? GetBorrowStart(FeatureInfo feature)
        {
            return this.model.GetBorrowStart(feature);
        }

        /// <summary>
        /// Searches local bindings first, then imported ones, so a text that matches both returns
        /// the local binding; null when nothing matches.
        /// </summary>
        public BindingInfo BindingInfoForText(string bindingText)
        {
            foreach (var binding in this.localBindingCache.DefaultEnumerator)
            {
                if (binding.IsDuplicateOf(bindingText))
                {
                    return binding;
                }
            }
            foreach (var binding in this.importedBindingCache.DefaultEnumerator)
            {
                if (binding.IsDuplicateOf(bindingText))
                {
                    return binding;
                }
            }

            return null;
        }

        /// <summary>
        /// Both caches are sent in one BindingsUpdated notification, whichever of them changed.
        /// </summary>
        private void PostBindingUpdateNotification()
        {
            var eventObject = new NotificationEventArgs();
            eventObject["LocalBindings"] = this.localBindingCache;
            eventObject["ImportedBindings"] = this.importedBindingCache;
            NotificationCenter.PostNotification(this, "BindingsUpdated", eventObject);
        }

        /// <summary>
        /// Off the UI thread, the request is queued for the static marshalling loop; on the UI
        /// thread, the bindings are refreshed at once.
        /// </summary>
        private void OnDongleChanged(object sender, EventArgs e)
        {
            Control control = this.view.InvocationControl;

            if (control.InvokeRequired)
            {
                // Enqueue comes before Set, so when the loop wakes it finds the item already in
                // the queue.
                dongleNotifications.Enqueue(new InvokeOnDongleChangedData(this.OnDongleChangedViaInvoke, control, sender, e));
                waitHandleQueueNotEmpty.Set();
            }
            else
            {
                this.OnBindingRefreshRequest();
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke; setting waitHandle after the refresh lets the
        /// loop move on to the next queued change.
        /// </summary>
        private void OnDongleChangedViaInvoke(object sender, EventArgs e)
        {
            this.OnBindingRefreshRequest();
            waitHandle.Set();
        }

        delegate void OnDongleChangedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Runs forever on dongleChangeThread. When the queue is empty it sleeps on
        /// waitHandleQueueNotEmpty; otherwise it dequeues one request, posts it to the control's
        /// thread, and waits until that refresh signals waitHandle. The loop ends only when the
        /// thread is aborted.
        /// </summary>
        private static void InvokeOnDongleChanged()
        {
            try
            {
                while (true)
                {
                    // The queue is checked again on every pass, so several enqueues that collapsed
                    // into one auto-reset signal are still all handled.
                    if(dongleNotifications.IsEmpty)
                    {
                        waitHandleQueueNotEmpty.WaitOne();
                    }
                    else
                    {
                        InvokeOnDongleChangedData result;
                        if (dongleNotifications.TryDequeue(out result))
                        {
                            // BeginInvoke does not wait, so the WaitOne below is what keeps
                            // marshalled refreshes one at a time.
                            result.control.BeginInvoke(result.methodToInvoke, new object[] { result.sender, result.e });
                        }
                        // Reached even when TryDequeue finds nothing, in which case no refresh was
                        // posted to set waitHandle.
                        waitHandle.WaitOne();
                    }
                }
            }
            catch (ThreadAbortException abortEx)
            {
                // protecting the caller from an exception (such as during app shutdown)
                Tracer.TraceVerbose(@"InvokeOnDongleChanged() thread exiting due to Abort being called: " + abortEx.Message);
            }
        }

        public void OnSetDataFileName(string fileName)
        {
            this.dataFileName = fileName;            
        }

        public void OnSetDataFilePath(string filePath)
        {
            this.dataFilePath = filePath; 
        }

        /// <summary>
        /// With errorOnNotFound true the file is read even if it does not exist, so whatever
        /// TransportFile.Read does with a missing file reaches the caller. With false, a missing
        /// file yields an empty binding collection. Either way the cache is replaced and
        /// BindingsUpdated is posted.
        /// </summary>
        public BindingCollection OnReadDataFile(bool errorOnNotFound)
        {
            string fileSpec = Path.Combine(this.dataFilePath, this.dataFileName);
            if (errorOnNotFound || File.Exists(fileSpec))
            {
                TransportFile transporter = new TransportFile(fileSpec);
                transporter.Read();
                this.importedBindingCache = transporter.Bindings;
            }
            else
            {
                this.importedBindingCache = new BindingCollection();
            }

            this.PostBindingUpdateNotification();
            return this.importedBindingCache;
        }

        /// <summary>
        /// Reads the existing file first and appends the given bindings, so bindings already in the
        /// file are kept rather than overwritten.
        /// </summary>
        public void OnWriteDataFile(BindingCollection list)
        {
            TransportFile transporter = new TransportFile(Path.Combine(this.dataFilePath, this.dataFileName));
            transporter.Read();

            foreach (BindingInfo newBinding in list.DefaultEnumerator)
            {
                transporter.Bindings.Add(newBinding);
            }

            transporter.Write();
        }

        public void OnBrowseDataFileDirectory(IWin32Window parentForm)
        {
            this.OnBrowseDirectory(parentForm, this.dataFilePath);
        }
        
        public string OnGetDataFileSpec()
        {
            return Path.Combine(this.dataFilePath, this.dataFileName);
        }

        /// <summary>
        /// The model's cache is reset before GetBindings, so the local cache reflects the current
        /// devices rather than the model's previous copy.
        /// </summary>
        public void OnBindingRefreshRequest()
        {
            // always get the binding list from the model regardless
            this.model.ResetBindingCache();
            this.localBindingCache = this.model.GetBindings();

            this.PostBindingUpdateNotification();
        }

        public RefreshList OnGetRefreshList()
        {
            return this.model.GetRefreshList();
        }

        public RefreshList OnGetImportedRefreshList(TransportFile transporter)
        {
            return this.model.GetImportedRefreshList(transporter);
        }

        public IEnumerable<IGrouping<object, RefreshInfo>> OnGetSortedListOfRefreshableItems(RefreshList refreshList)
        {
            return this.model.GetSortedListOfRefreshableItems(refreshList, false);
        }

        /// <summary>
        /// An empty list succeeds without any web call. Otherwise the refresh runs behind a modal
        /// form; a whole-call error gives FailButContinue, and only a clean call stores the list as
        /// the refresh result.
        /// </summary>
        public RefreshResult OnRefresh(RefreshList refreshList)
        {
            this.errorMessageFromBackgroundRefresh = null;

            if (refreshList.Count < 1)
            {
                return new RefreshResult(RefreshResultCode.Success);
            }

            this.view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRefreshStatus);
            RefreshBackgroundTaskDelegate producer = RefreshBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(refreshList, null, null);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);

            if (!String.IsNullOrEmpty(this.errorMessageFromBackgroundRefresh))
            {
                return new RefreshResult(RefreshResultCode.FailButContinue, errorMessageFromBackgroundRefresh);
            }

            // Stored only on success, so OnGetRefreshResults keeps the previous successful list
            // after a failed call.
            this.refreshResultList = refreshList;
            return new RefreshResult(RefreshResultCode.Success);
        }

        private delegate void RefreshBackgroundTaskDelegate(RefreshList list);

        /// <summary>
        /// The finally closes the progress form so OnRefresh's ShowModal returns; an exception from
        /// the model then reaches OnRefresh's EndInvoke.
        /// </summary>
        private void RefreshBackgroundTask(RefreshList list)
        {
            this.view.ProgressFormWaitForLoad();
            try
            {
                this.RefreshWithInternet(list);
            }
            finally
            {
                this.view.ProgressFormClose();
            }
        }

        /// <summary>
        /// Regenerates each item's rehost code, sends the whole list to the web service, and, only
        /// if the call as a whole succeeded, logs an audit for every item without an item error.
        /// Both OnRefresh and the query's renewal check call it on a background thread.
        /// </summary>
        private void RefreshWithInternet(RefreshList list)
        {
            if (list != null && list.Count > 0)
            {
                // we really don't need to post-process any of the responses here
                // because the RefreshList was already updated with the responses
                // via the callback beforehand

                foreach (RefreshInfo info in list)
                {
                    // Flex rehost code does not need to be regenerated in general, except
                    // for CM where it does need to be.
                    //
                    // Keep this code in place because it is harmless for the majority
                    // of refresh cases involving FLEXNet.  For a CM refresh, only that of "simple"
                    // customers choosing partial refresh should be involved; the others should
                    // choose to perform a rehost then refresh.  Furthermore, CM shouldn't care
                    // about the value of the rehost code after the refresh is complete.
                    info.RehostInfo.GenerateRehostCode();
                }

                // A non-empty string means the whole call failed; per-item outcomes are in each
                // item's RehostInfo.Error.
                this.errorMessageFromBackgroundRefresh = this.model.RefreshViaActivationWS(list);
                if (String.IsNullOrEmpty(errorMessageFromBackgroundRefresh))
                {
                    // Audit success.
                    foreach (RefreshInfo info in list)
                    {
                        // Items the service rejected individually are not audited.
                        if (String.IsNullOrEmpty(info.RehostInfo.Error))
                        {
                            try
                            {
                                info.LogAuditSuccess();                                
                            }
                            catch (Exception e)
                            {
                                // An audit failure is swallowed, so one failed audit neither
                                // undoes the refresh nor stops the audits of later items.
                                ExceptionManager.SwallowException(e);
                            }
                        }
                    }
                }
            }
        }

        public RefreshList OnGetRefreshResults()
        {
            return this.refreshResultList;
        }

        public void OnSetRehostConnectionType(ConnectionType connectionType)
        {
            this.rehostConnectionType = connectionType;
        }

        public ConnectionType OnGetRehostConnectionType()
        {
            return this.rehostConnectionType;
        }

        public RehostList OnGetRehostList()
        {
            return this.model.GetRehostList();
        }

        /// <summary>
        /// The result depends on the connection type. With internet here, rehost goes through the
        /// web service and reports its error. With internet elsewhere, the rehost data is written
        /// to the transport file, and a cancelled write gives FailAndRetry. With no internet,
        /// non-deleted items are removed locally.
        /// </summary>
        public RehostResult OnRehost(IWin32Window parentForm, RehostList rehostList)
        {
            this.errorMessageFromBackgroundRehost = null;
            // Stored first, because OnUpdateRehostDataInTransportFile reads the list from this
            // field rather than taking it as a parameter.
            this.rehostResultList = rehostList;

            switch (this.rehostConnectionType)
            {
                case ConnectionType.InternetOnThisComputer:
                    this.DoRehostRequest(rehostList);
                    if (String.IsNullOrEmpty(errorMessageFromBackgroundRehost))
                    {
                        return new RehostResult(RehostResultCode.Success);
                    }
                    return new RehostResult(RehostResultCode.FailButContinue, errorMessageFromBackgroundRehost);
                
                case ConnectionType.InternetOnAnotherComputer:
                    if (!this.OnUpdateRehostDataInTransportFile(parentForm))
                    {
                        // The user cancelled the transport-file retry prompt, so the caller can
                        // let them choose another file.
                        return new RehostResult(RehostResultCode.FailAndRetry);
                    }
                    break;
                
                case ConnectionType.NoInternet:
                    // Don't rehost deleted items in No-Internet scenario (they'll delete on eventual Refresh or force delete).
                    // e.g., if you rehost a FlexNet item, attach to a web connection, and refresh, then there isn't an activation left to rehost.
                    RehostList everythingButDeleted = new RehostList();
                    // A new list leaves the caller's list untouched; deleted items are left out of
                    // the local removal but stay in rehostResultList.
                    foreach (RehostInfo info in rehostList)
                    {
                        if (! info.IsDeleted)
                        {
                            everythingButDeleted.Add(info);
                        }
                    }

                    this.DoRehostRequest(everythingButDeleted);
                    break;
            }
            // The other-computer and no-internet paths report Success here even when individual
            // items failed; those failures appear only in the progress form.
            return new RehostResult(RehostResultCode.Success);
        }
        
        /// <summary>
        /// Only the InternetOnThisComputer connection type processes receipts; every other type
        /// returns FailButContinue with no message.
        /// </summary>
        public RehostResult OnRehostReceipts(IWin32Window parentForm, IList<RehostReceipt> rehostReceipts)
        {
            this.errorMessageFromBackgroundRehostReceipt = null;
            this.rehostReceiptResults = rehostReceipts;
            
            switch (this.rehostConnectionType)
            {
                case ConnectionType.InternetOnThisComputer:
                    DoRehostReceiptDeletion(rehostReceipts);
                    if (String.IsNullOrEmpty(errorMessageFromBackgroundRehostReceipt))
                    {
                        return new RehostResult(RehostResultCode.Success);
                    }
                    else
                    {
                        return new RehostResult(RehostResultCode.FailButContinue, errorMessageFromBackgroundRehostReceipt);
                    }
                default:
                    return new RehostResult(RehostResultCode.FailButContinue);
            }            
        }

        /// <summary>
        /// Retries reading the file for as long as the user picks Retry after a
        /// TransportFileException, and returns null on Cancel. Other exception types are not caught
        /// here.
        /// </summary>
        public RehostData OnImportRehostData(IWin32Window parentForm, string fileSpec)
        {
            TransportFile transporter = null;
            
            // A new TransportFile is created on each attempt, so a failed read leaves nothing over
            // for the next one.
            while (true)
            {
                try
                {
                    transporter = new TransportFile(fileSpec);
                    transporter.Read();
                    break;
                }
                catch (TransportFileException e)
                {
                    if (DialogResult.Cancel == MessageBox.Show(parentForm, e.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        return null;
                    }
                }
            }

            // The model adjusts the FlexNet quantities in the rehost list before it is handed
            // back.
            this.model.AdjustUsedQuantiesForFNP(transporter.RehostList);
            return new RehostData(transporter.RehostList, transporter.Receipts, transporter.Bindings, transporter);
        }

        /// <summary>
        /// Checks the default transport file name at the root of each removable drive, then on the
        /// desktop, and stops at the first file that holds container updates.
        /// </summary>
        public bool OnUpdatesExist()
        {
            var fileSpec = string.Empty;
            foreach (var drive in DriveInfoPlus.GetRemovableDrives())
            {
                fileSpec = Path.Combine(drive.RootDirectory.ToString(), Strings.DefaultTransportFileName);
                if (this.DoesTransportFileContainUpdates(fileSpec))
                {
                    return true;
                }
            }

            fileSpec = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Strings.DefaultTransportFileName);
            return this.DoesTransportFileContainUpdates(fileSpec);
        }

        /// <summary>
        /// False when the file is missing or when ValidateTransportFileAccess returns any message,
        /// so an unreadable file counts as having no updates instead of throwing.
        /// </summary>
        private bool DoesTransportFileContainUpdates(string fileSpec)
        {
            if (File.Exists(fileSpec))
            {
                // A non-empty validation message means the file cannot be used, so the check stops
                // here.
                if(!string.IsNullOrEmpty(TransportFile.ValidateTransportFileAccess(fileSpec)))
                {
                           return false;
                }
                var transporter = new TransportFile(fileSpec);
                if (transporter != null)
                {
                    transporter.Read();
                    if (0 < transporter.ContainerUpdates.Count)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        

        /// <summary>
        /// Replaced with a new list by each OnImportUpdatesFromTransportFile call and filled with
        /// one entry per imported update detail.
        /// </summary>
        public List<UpdateResult> UpdateResults { get; private set; }
        
        /// <summary>
        /// Imports the container updates in the transport file that are bound to this host name.
        /// The user confirms them in a dialog, each CM or FlexNet update is applied, receipts are
        /// recorded for successful ones, and the file is rewritten if any update was consumed.
        /// TransportFileExceptions lead to a Retry/Cancel prompt.
        /// </summary>
        public bool OnImportUpdatesFromTransportFile(IWin32Window parentForm)
        {
            bool returnValue = true;

            // Loop as long as the caller wants to keep importing something not acceptable to us.
            this.UpdateResults = new List<UpdateResult>();
            // Each Retry starts over from reading the file, so a partly processed attempt does not
            // carry its in-memory changes into the next one.
            while (true)
            {
                try
                {
                    var transporter = new TransportFile(this.rehostFileSpec);
                    transporter.Read();
                    var updates = new List<ContainerUpdate>(transporter.ContainerUpdates);
                    // An empty file is reported through the same TransportFileException path, so
                    // the user gets the Retry/Cancel prompt rather than a silent success.
                    if (0 >= updates.Count)
                    {
                        // Throw a custom exception with a different context message.
                        throw new TransportFileException(string.Format(Strings.ErrorNoUpdatesInTransportFile, this.rehostFileSpec), null);
                    }

                    var rehostable = new RehostList();
                    // Loop for confirmation of reinstall of activations.
                    foreach (var update in updates)
                    {
                        if (update.BindingTypeCodemeter())
                        {
                            // The host name is upper-cased before the lookup; an update with no
                            // binding for this computer is left out of the confirmation list.
                            var bindingInfo = update.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (bindingInfo != null)
                            {
                                foreach (var updateDetail in update.Details)
                                {
                                    var info = new RehostCm(updateDetail.SerialNumber, bindingInfo, updateDetail.ProductName, updateDetail.Quantity, updateDetail.Quantity, updateDetail.Expiration.ToString(), updateDetail.Version, updateDetail.ProductVersion, updateDetail.SedbId, updateDetail.RehostSedbIds, updateDetail.ActivationSedbId, bindingInfo.ComputerName, transporter);
                                    rehostable.Add(info);
                                    // Linking each RehostInfo to its update lets the audit step
                                    // further down log success for exactly the items this update
                                    // created.
                                    update.AddRehostInfo(info);
                                }
                            }
                        }
                        else
                        {
                            var bindingInfo = update.GetBinding(Dns.GetHostName().ToUpperInvariant());
                            if (bindingInfo != null)
                            {
                                foreach (var updateDetail in update.Details)
                                {
                                    var info = new RehostFnp(updateDetail.SerialNumber, bindingInfo, updateDetail.ProductName, updateDetail.Quantity, updateDetail.Quantity, updateDetail.Expiration.ToString(), updateDetail.Version, updateDetail.ProductVersion, updateDetail.SedbId, updateDetail.RehostSedbIds, updateDetail.ActivationSedbId, bindingInfo.ComputerName, transporter);
                                    rehostable.Add(info);
                                    update.AddRehostInfo(info);
                                }
                            }
                        }
                    }

                    // Confirm input before importing any updates.
                    var confirmationDialog = new DialogConfirmRehost(rehostable, this.rehostConnectionType == ConnectionType.InternetOnThisComputer ? Strings.RehostGenericLabel : Strings.RehostGenericLabel + "\n\n" + Strings.RehostWrittingToTransportFilePhase2);
                    // Anything other than OK returns false before any update is applied, and the
                    // file stays unchanged.
                    if (DialogResult.OK != confirmationDialog.ShowDialog(parentForm))
                    {
                        return false;
                    }

                    // The transport file is written only when at least one update was actually
                    // removed from it.
                    var removeUpdate = false; // track if we remove an update to determine whether to update the transport file
                    foreach (var update in updates)
                    {
                        string transactionResult = null;

                        // Updates bound to other computers were not offered for confirmation.
                        if (update.GetBinding(Dns.GetHostName().ToUpperInvariant()) == null)
                        {
                            continue;
                        }

                        // Different updates for FLEX vs. CM so do switch based on update type.
                        bool codemeter = BindingInfo.IsCodeMeterBindingByTypeCodeString(update.BindingTypeString);
                        bool neo = BindingInfo.IsFlexBindingByTypeCodeString(update.BindingTypeString);

                        // A CM update is applied as a single model call, and its one result is
                        // recorded for every detail in the update.
                        if (codemeter)
                        {
                            transactionResult = this.model.ImportCmLicenseUpdate(update.Data); // Update the activations

                            foreach (var updateDetail in update.Details)
                            {
                                var updateItem = new UpdateResult(update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description, updateDetail.SerialNumber, updateDetail.ProductName, updateDetail.ProductVersion, transactionResult);
                                this.UpdateResults.Add(updateItem);
                            }
                        }
                        else if (neo)
                        {
                            // A FlexNet update is matched to its confirmed RehostInfo by serial
                            // number and rehost IDs from its first detail. The old activations are
                            // removed first, and the new activation file is written only if that
                            // removal reported no error.
                            var detail = update.Details.FirstOrDefault();
                            var rehostInfo = rehostable.ToList().FirstOrDefault(r => (r.SerialNumber == detail.SerialNumber &&
                                                                                      r.RehostSebIds.Equals(detail.RehostSedbIds)));
                            // Removing the old activation files before writing the new one keeps
                            // the same activation from being present twice on this computer.
                            rehostInfo.DeleteFromActivationFiles(this.model.RehostPath());
                            transactionResult = rehostInfo.Error;
                            if (string.IsNullOrEmpty(transactionResult))
                            {
                                transactionResult = this.model.WriteActivationFile(update.FileName, update.Data);
                            }
                            var updateItem = new UpdateResult(update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID, rehostInfo.SerialNumber, rehostInfo.ProductName, rehostInfo.ProductVersion, transactionResult);
                            this.UpdateResults.Add(updateItem);
                        }
                        // A null result means the update succeeded, which is the condition for
                        // issuing a receipt and removing the update from the file.
                        if (transactionResult == null)
                        {
                            var bindingId = "n/a";
                            if (codemeter)
                            {
                                bindingId = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).Description;
                            }
                            else if (neo)
                            {
                                bindingId = update.GetBinding(Dns.GetHostName().ToUpperInvariant()).TechSpecificHostID;
                            }
                            // The receipt is labelled with the CM description or the FlexNet host
                            // ID, matching what the result rows show.
                            var receiptInfo = new ReceiptInfo(bindingId, update.Details);
                            // Bindings are reloaded from the model for each successful update, so
                            // the source binding is looked up against current devices.
                            this.localBindingCache = this.model.GetBindings();
                            // Looks first among CM bindings matching both ID and type, then falls
                            // back to FlexNet bindings, including Ethernet ones, matching by ID
                            // only; both comparisons ignore letter case.
                            var sourceBinding = BindingCollection.Find(this.localBindingCache.CodeMeterEnumerator,
                                                                       b =>
                                                                       (b.HostID.ToUpperInvariant() ==
                                                                        update.BindingId.ToUpperInvariant()) &&
                                                                       (b.BindingTypeString.ToLower() ==
                                                                        update.BindingTypeString.ToLower()));
                            if (null == sourceBinding)
                            {
                                sourceBinding = BindingCollection.Find(this.localBindingCache.FlexNetEnumeratorWithEthernet,
                                                                        b =>
                                                                        (b.HostID.ToUpperInvariant() ==
                                                                        update.BindingId.ToUpperInvariant()));

                            }
                            // Without a matching local binding the receipt is not added and the
                            // update stays in the file, though its activations were already
                            // applied and audited.
                            if (null != sourceBinding)
                            {
                                transporter.Add(receiptInfo, sourceBinding);
                                transporter.RemoveUpdate(update.BindingId);
                                removeUpdate = true;
                            }
                            // Audits every RehostInfo linked to this update in the confirmation
                            // step.
                            foreach (var rehostInfo in update.RehostInfos())
                            {
                                rehostInfo.LogAuditSuccess();
                            }
                        }
                    }

                    if (removeUpdate)
                    {
                        transporter.Write();
                    }
                }
                catch (TransportFileException e)
                {
                    // Only Retry loops back; Cancel or closing the box returns false.
                    if (DialogResult.Retry != MessageBox.Show(parentForm, e.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        returnValue = false;
                        break;
                    }
                    continue;
                }
                
                // Reached after one full pass without a TransportFileException, leaving the retry
                // loop.
                break;
            }

            return returnValue;
        }

        /// <summary>
        /// Regenerates the rehost code for every item in rehostResultList, adds them to the
        /// transport file named by rehostFileSpec and saves it. A TransportFileException gives the
        /// user Retry or Cancel, and Cancel returns false.
        /// </summary>
        public bool OnUpdateRehostDataInTransportFile(IWin32Window parentForm)
        {
            bool returnValue = true;

            while (true)
            {
                try
                {
                    // The file is re-read on every attempt, so items added in memory during a
                    // failed attempt are thrown away rather than added twice.
                    var transporter = new TransportFile(this.rehostFileSpec);
                    transporter.Read();
                    foreach (var rehostInfo in this.rehostResultList)
                    {
                        // The code is generated just before writing, so the file carries codes
                        // from the current state.
                        rehostInfo.GenerateRehostCode();
                        transporter.Add(rehostInfo);
                    }

                    transporter.Write();
                }
                catch (TransportFileException e)
                {
                    if (DialogResult.Retry != MessageBox.Show(parentForm, e.Message, Strings.CaptionTransportFileError, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1))
                    {
                        returnValue = false;
                        break;
                    }
                    continue;
                }                
                break;
            }
            return returnValue;
        }

        /// <summary>
        /// Clears the rehost results and import files; the connection type and rehostFileSpec stay
        /// as they were.
        /// </summary>
        public void OnResetRehost()
        {
            this.rehostResultList = null;
            this.rehostReceiptResults = null;
            this.rehostImportFiles.Clear();
        }

        public RehostList OnGetRehostResults()
        {
            return this.rehostResultList;
        }

        public IEnumerable<RehostReceipt> OnGetRehostReceiptResults()
        {
            return this.rehostReceiptResults;
        }

        /// <summary>
        /// Builds the default on first use from GetDefaultDataFileLocation, so it follows whichever
        /// removable drive was present at that moment.
        /// </summary>
        public string OnGetRehostTransportFile()
        {
            if (string.IsNullOrEmpty(this.rehostFileSpec))
            {
                this.rehostFileSpec = Path.Combine(this.GetDefaultDataFileLocation(), Strings.DefaultTransportFileName);
            }
            return this.rehostFileSpec;
        }

        public void OnSetRehostTransportFile(string fileSpec)
        {
            this.rehostFileSpec = fileSpec;
        }

        private delegate void RehostRequestBackgroundTaskDelegate(RehostList list);
        private delegate void RehostReceiptDeletionBackgroundTaskDelegate(IList<RehostReceipt> rehostReceipts);

        /// <summary>
        /// The connection type is read again here on the background thread; OnRehost only ever
        /// sends the no-internet and this-computer paths through DoRehostRequest.
        /// </summary>
        private void RehostRequestBackgroundTask(RehostList list)
        {
            this.view.ProgressFormWaitForLoad();
            try
            {
                if (ConnectionType.InternetOnThisComputer == this.rehostConnectionType)
                {
                    this.RehostWithInternet(list);
                }
                else
                {
                    this.RehostWithoutInternet(list);
                }
            }
            finally
            {
                this.view.ProgressFormClose();
            }
        }

        /// <summary>
        /// Only the internet path does anything; for any other connection type the form just opens
        /// and closes.
        /// </summary>
        private void RehostReceiptsDeletionBackgroundTask(IList<RehostReceipt> receipts)
        {
            this.view.ProgressFormWaitForLoad();
            try
            {
                if (ConnectionType.InternetOnThisComputer == this.rehostConnectionType)
                {
                    this.RehostReceiptsWithInternet(receipts);
                }
            }
            finally
            {
                this.view.ProgressFormClose();
            }
        }
        
        /// <summary>
        /// Regenerates codes and sends the list to the web service. On overall success, each item
        /// without an error is audited; for CM items the activations for that serial are then
        /// refreshed, since a CM rehost may be a transfer.
        /// </summary>
        private void RehostWithInternet(RehostList list)
        {
            foreach (RehostInfo info in list)
            {
                info.GenerateRehostCode();
            }

            // A non-empty result fails the whole call, and none of the items are audited or
            // refreshed.
            this.errorMessageFromBackgroundRehost = this.model.RehostViaActivationWS(list);
            if (string.IsNullOrEmpty(this.errorMessageFromBackgroundRehost))
            {
                // Refresh audit.
                foreach (RehostInfo info in list)
                {
                    if (String.IsNullOrEmpty(info.Error))
                    {
                        try
                        {
                            // Do audit for rehost types in model.
                            // For FLEXnet and CM single-customer use case the stored procedure only
                            // audits if binding type is 'using-portal', which is accurate behavior.

                            // *** CAUTION *** If ever needing additional audits from FTAMgrPro,
                            // they need to be added as part of this single-customer behavior since
                            // other use cases don't seem to be concerned with auditing rehosts.

                            info.LogAuditSuccess();
                        }
                        catch (Exception e)
                        {
                            ExceptionManager.SwallowException(e);
                        }

                        // Code Meter "rehost" may be a transfer of single-user license
                        if (info.IsCodeMeter == true)
                        {
                            // A second web call is made only when the model finds CM activations
                            // for the serial; its result is not checked here.
                            RefreshList refreshInfos = this.model.GetCMActivationsForThisSN(info.SerialNumber);
                            if (refreshInfos.Count > 0)
                            {
                                // Rehost activations were returned so query for a refresh.
                                this.model.RefreshViaActivationWS(refreshInfos);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rehost receipt deletion via internet
        /// </summary>
        /// <param name="rehostReceipts"></param>
        private void RehostReceiptsWithInternet(IList<RehostReceipt> rehostReceipts)
        {
            // call into rehost receipt("transaction") processing (stored procedure)
            errorMessageFromBackgroundRehostReceipt = model.RehostReceiptViaActivationWS(rehostReceipts);
        }
        
        /// <summary>
        /// Removes each item's activations from the rehost search path and, when that succeeds,
        /// generates the rehost code and audits it. Errors are reported per item, and the loop
        /// always goes on to the next item.
        /// </summary>
        private void RehostWithoutInternet(RehostList list)
        {
            // Remove fulfilled rehost credentials
            List<string> searchPath = this.model.RehostPath();
            int complete = 1;
            foreach (RehostInfo info in list)
            {
                string detail = String.Format(Strings.RehostSummary, info.ProductName, info.SerialNumber, info.HostID);
                try
                {
                    // The counter starts at 1, so progress reaches 100 on the last item. Example:
                    // with 4 items the bars read 25, 50, 75 and 100.
                    int percentComplete = complete * 100 / list.Count;
                    complete++;
                    this.view.ProgressFormReportProgress(detail, percentComplete);

                    // After a cancel, only FlexNet items are marked cancelled and skipped; CM
                    // items are still removed.
                    if (this.view.ProgressFormUserCanceled && info.IsFlexNet == true)
                    {
                        info.UserCancel();
                        this.view.ProgressFormAddResult(String.Format("{0}: {1}", detail, info.Error));
                        continue;
                    }

                    // The rehost code is generated after the local removal and only if it
                    // succeeded, so a failed removal leaves no code to hand on.
                    info.DeleteFromActivationFiles(searchPath);
                    if (string.IsNullOrEmpty(info.Error))
                    {
                        info.GenerateRehostCode();
                        info.LogAuditSuccess();
                    }
                }
                catch (Exception e)
                {
                    this.view.ProgressFormAddResult(String.Format("{0}: {1}", detail, e.Message));
                    ExceptionManager.SwallowException(e);
                }
            }
        }
        
        /// <summary>
        /// An empty list shows no form. With internet an indeterminate progress form is used,
        /// otherwise a percentage form that RehostWithoutInternet updates item by item.
        /// </summary>
        private void DoRehostRequest(RehostList list)
        {
            if (list.Count < 1)
            {
                return;
            }
            if (ConnectionType.InternetOnThisComputer == this.rehostConnectionType)
            {
                this.view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRehostStatus);
            }
            else
            {
                this.view.ProgressFormCreate(Strings.RehostDeletionProgress);
            }
            RehostRequestBackgroundTaskDelegate producer = RehostRequestBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(list, null, null);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);
        }

        /// <summary>
        /// Same pattern as DoRehostRequest, but for receipts; an empty list returns before any form
        /// appears.
        /// </summary>
        private void DoRehostReceiptDeletion(IList<RehostReceipt> rehostReceipts)
        {
            if (rehostReceipts.Count < 1)
            {
                return;
            }
            if (ConnectionType.InternetOnThisComputer == rehostConnectionType)
            {
                view.ProgressFormIndeterminateCreate(Strings.WSQueryProgress, Strings.WebServiceRehostStatus);
            }
            else
            {
                view.ProgressFormCreate(Strings.RehostDeletionProgress);
            }
            RehostReceiptDeletionBackgroundTaskDelegate producer = RehostReceiptsDeletionBackgroundTask;
            IAsyncResult ar = producer.BeginInvoke(rehostReceipts, null,null);
            this.view.ProgressFormShowModal();
            producer.EndInvoke(ar);
        }

        // Return
        public void OnFeatureReturnRequested(List<FeatureInfo> features)
        {
            // The refresh starts after DoReturns has come back from the modal form, so the lists
            // show the state after the returns.
            this.DoReturns(features);
            this.OnFeatureRefreshRequested();
        }

        public List<FeatureInfo> OnGetSuccessfulReturns()
        {
            return this.successfulReturns;
        }

        private delegate void ReturnBackgroundTaskDelegate(List<FeatureInfo> borrows);

        /// <summary>
        /// Mirror of BorrowBackgroundTask for returns. It resets state, starts the model's
        /// asynchronous return, polls every 200 ms until completion, error, all features completed
        /// or a user cancel, waits for final callbacks, and reports any list error to the progress
        /// form.
        /// </summary>
        private void ReturnBackgroundTask(List<FeatureInfo> features)
        {
            this.featuresBeingReturned.Clear();
            // Cleared here because a later error check reads it; as with borrowing, a stale error
            // from a previous run cannot leak into this one.
            this.returnListException = null;
            // Reset before ReturnListAsync, so a signal left from the previous run cannot end this
            // one at once.
            this.returnListCompleted.Reset();

            foreach (FeatureInfo feature in features)
            {
                this.featuresBeingReturned.Add(feature);
            }

            // A new list each run, so successfulReturns holds only this run's successes.
            this.successfulReturns = new List<FeatureInfo>();

            this.view.ProgressFormWaitForLoad();
            try
            {
                // do this first to ensure that "returning foobar" text appears first in case the 
                // operation completes quickly
                bool cancelSent = false;
                this.startedReturns = 0;
                this.completedReturns = 0;
                this.pendingReturnInitialCount = features.Count;
                // The counters above are reset before this call because callbacks can arrive as
                // soon as the model starts.
                this.model.ReturnListAsync(features);
                while (!this.returnListCompleted.WaitOne(200))
                {
                    lock (this.returnListExceptionLock)
                    {
                        if (this.returnListException != null)
                        {
                            break;
                        }
                    }

                    lock (this.returnCountLock)
                    {
                        // Leaves the loop once every feature has completed, even before the
                        // list-completed signal; the 60-second wait below covers that signal.
                        if (this.completedReturns >= features.Count)
                        {
                            break;
                        }
                    }

                    if (this.view.ProgressFormUserCanceled && !cancelSent)
                    {
                        this.model.ReturnListAsyncCancel();
                        cancelSent = true;
                    }
                }
                this.view.ProgressFormReportProgress(Strings.ProgressOperationCompleting, 100);
                // wait for final callbacks
                this.returnListCompleted.WaitOne(60000);
                lock (this.returnListExceptionLock)
                {
                    if (this.returnListException != null)
                    {
                        // Rethrown so the catch below shows the message in the progress form and
                        // swallows it.
                        throw this.returnListException;
                    }
                }
            }
            catch (Exception e)
            {
                this.view.ProgressFormAddResult(e.Message);
                ExceptionManager.SwallowException(e);
            }
            finally
            {
                // Closing here lets DoReturns's ShowModal return whether or not the run failed.
                this.view.ProgressFormClose();
                this.featuresBeingReturned.Clear();
            }
        }

        /// <summary>
        /// Stores the error, which may be null, before signalling, so the waiting task reads the
        /// right value after it wakes.
        /// </summary>
        private void OnReturnListCompleted(object sender, ReturnEventArgs e)
        {
            lock (this.returnListExceptionLock)
            {
                this.returnListException = e.Error;
            }
            this.returnListCompleted.Set();
        }

        private void ReportReturnProgress(string format, string featureName)
        {

            int percentComplete = 0;

            lock (this.returnCountLock)
            {
                // Each feature adds 50 when started and 50 when completed, divided by the initial
                // count. Example: 2 features with 1 started and 0 completed give 25.
                percentComplete = (startedReturns + completedReturns) * 50 / this.pendingReturnInitialCount;
            }

            string detail = string.Format(format, featureName);
            this.view.ProgressFormReportProgress(detail, percentComplete);
        }

        private void OnReturnStarted(object sender, ReturnEventArgs e)
        {
            lock (this.returnCountLock)
            {
                this.startedReturns++;
            }
            this.ReportReturnProgress(Strings.ReturnProgressDetail, e.FeatureName);
        }

        /// <summary>
        /// Completions are counted under the lock; errors and cancels are reported, and a success
        /// is matched back to the feature that was sent.
        /// </summary>
        private void OnReturnCompleted(object sender, ReturnEventArgs e)
        {
            lock (this.returnCountLock)
            {
                this.completedReturns++;
            }

            if (e.Error != null)
            {
                this.ReportReturnProgress(Strings.ReturnProgressCompletedWithError, e.FeatureName);
                this.view.ProgressFormAddResult(string.Format("{0}: {1}", e.FeatureName, e.Error.Message));
            }
            else if (e.Cancelled)
            {
                lock (this.returnCountLock)
                {
                    // A cancelled return also adds to startedReturns, so it counts as fully
                    // progressed.
                    this.startedReturns++;
                }
                this.ReportReturnProgress(Strings.ReturnProgressCancelled, e.FeatureName);
            }
            else
            {
                FeatureInfo feature = null;
                foreach(FeatureInfo f in this.featuresBeingReturned)
                {
                    // A match needs the same technology and the same case-insensitive feature
                    // name.
                    if (f.UnderlyingTechnology == e.UnderlyingTechnology
                        && f.FeatureName.ToLower() == e.FeatureName.ToLower())
                    {
                        if (f.UnderlyingTechnology == FeatureInfo.Technology.FlexNet)
                        {
                            // For FlexNet the borrow context must also match the event's
                            // user-context flag, since the same feature can be borrowed in user
                            // and non-user context.
                            if ((f.BorrowContext == BorrowContext.User) != e.IsUserContext)
                            {
                                continue;
                            }
                            feature = f;
                            break;
                        }
                        else
                        {
                            FeatureInfoCm asCm = f as FeatureInfoCm;
                            if (asCm != null)
                            {
                                // For CM the source, destination and borrow end time must match as
                                // well; these use == as defined for those types.
                                if ((asCm.Source == e.Source) && (asCm.SelectedDestination == e.Destination) && (asCm.BorrowEndTime == e.BorrowExpiration))
                                {
                                    feature = f;
                                    break;
                                }
                            }
                        }
                    }
                }

                // A completion that matches none of the sent features is still reported as
                // successful progress but is not added to successfulReturns.
                if (feature != null)
                {
                    this.successfulReturns.Add(feature);
                }
                this.ReportReturnProgress(Strings.ReturnProgressCompletedSuccessfully, e.FeatureName);
            }
        }

        /// <summary>
        /// Same pattern as DoBorrows: an empty list returns without a form, otherwise the task runs
        /// while the UI thread waits in ShowModal.
        /// </summary>
        private void DoReturns(List<FeatureInfo> borrows)
        {
            if (borrows.Count < 1)
            {
                return;
            }
            this.view.ProgressFormCreate(Strings.ReturnProgress);
            ReturnBackgroundTaskDelegate bb = ReturnBackgroundTask;
            IAsyncResult ar = bb.BeginInvoke(borrows, null, null);
            this.view.ProgressFormShowModal();
            bb.EndInvoke(ar);
        }

        /// <summary>
        /// Re-posts the model's change with a copy of the new search path, so subscribers never
        /// receive the model's own list.
        /// </summary>
        private void OnClientSearchPathChanged(object sender, EventArgs e)
        {
            var searchPath = this.model.GetSearchPathCopy();
            var eventObject = new NotificationEventArgs();
            eventObject["SearchPath"] = searchPath;
            NotificationCenter.PostNotification(this, "SearchPathDidChange", eventObject);
        }

        /// <summary>
        /// Each read returns a fresh copy from the model; edits to it take effect only through
        /// SaveSearchPath.
        /// </summary>
        public PathList SearchPath
        {
            get
            {
                var searchPath = this.model.GetSearchPathCopy();
                return searchPath;
            }
        }

        public void SaveSearchPath(PathList searchPath)
        {
            this.model.WriteSearchPath(searchPath);
        }

        public void OnMergeLocalPathsToDefault()
        {
            // Always keep the local app data folder; that's why this operation is there.
            this.serverPathElementsToKeep = new TorvaZa.FactoryTalk.FTActivationBoost.Set<string>(new string[] { this.model.LocalActivationFolder });

            // Works on a copy of the search path, which is saved back at the end.
            var searchPathList = this.SearchPath;
            var localPaths = new List<string>();
            foreach (PathElement element in searchPathList)
            {
                // Only PathElementLocal entries are candidates for merging and removal; other
                // entries in the search path are left alone.
                if (element is PathElementLocal)
                {
                    // Could be Default or {username}.
                    localPaths.Add(element.Text);
                }
            }

            // Copying activation files from local directories that aren't the default folder.
            var fnpFilesToCopy = new List<string>();

            // FlexNet activation files are gathered only from local paths that are not the
            // default; files already in the default folder are not copied.
            foreach (var searchPath in localPaths)
            {
                if (!PathElementLocal.IsLocalDefaultPath(searchPath))
                {
                    // Gather up any activation files present.
                    foreach (var file in this.model.GetFnpActivationFilesAtPath(searchPath))
                    {
                        fnpFilesToCopy.Add(Path.Combine(searchPath, file));
                    }
                }
            }

            // The copy form appears only when there is something to copy; the removal block below
            // runs either way.
            if (0 < fnpFilesToCopy.Count)
            {
                this.view.ProgressFormCreate(Strings.CopyingActivationFiles);
                FileCopyBackgroundTaskDelegate producer = FileCopyBackgroundTask;
                IAsyncResult ar = producer.BeginInvoke(fnpFilesToCopy, null, null);
                this.view.ProgressFormShowModal();
                producer.EndInvoke(ar);
            }
            {
                // Drops from the search path each local path not equivalent to any entry in
                // serverPathElementsToKeep. That set holds LocalActivationFolder plus any folder
                // whose copy failed or was skipped after a cancel. Example: C:\Lic copies cleanly
                // and is removed; if one of its files fails, C:\Lic stays.
                foreach (var path in localPaths)
                {
                    // delete everything that matched the local files, except those that won't copy properly
                    var serverPathFound = false;
                    foreach (var serverPathElement in this.serverPathElementsToKeep)
                    {
                        if (PathElementLocal.IsEquivalentDestination(path, serverPathElement))
                        {
                            serverPathFound = true;
                            break;
                        }
                    }

                    if (!serverPathFound)
                    {
                        // Search by content, not reference (we don't have a handle to it.)
                        PathElement remove = searchPathList.Find(element => element.EquivalentDestination(path));
                        // The element is found by equivalent destination rather than by reference;
                        // if Find returns null, List.Remove simply returns false.
                        searchPathList.Remove(remove);
                    }
                }

                // The pruned list is saved through the model, which may then raise
                // SearchPathChanged.
                this.SaveSearchPath(searchPathList);
            }
        }
        
        private delegate void FileCopyBackgroundTaskDelegate(List<string> sourceFiles);

        /// <summary>
        /// Runs on a background thread and copies each file into the local activation folder.
        /// Failures are reported, and the folder of every file that failed, or was skipped after a
        /// cancel, goes into serverPathElementsToKeep so that folder stays in the search path.
        /// </summary>
        private void FileCopyBackgroundTask(List<string> sourceFiles)
        {
            bool cancelSend = false;
            this.view.ProgressFormWaitForLoad();
            try
            {
                int complete = 0;
                foreach (string fileSpec in sourceFiles)
                {
                    if (cancelSend)
                    {
                        // After a cancel the remaining files are not copied, but their folders are
                        // still kept so no activation files are lost from the search path.
                        this.serverPathElementsToKeep.Add(Path.GetDirectoryName(fileSpec));  // even though the user doesn't care.
                    }
                    else
                    {
                        // The percentage is computed before the counter advances, so with 4 files
                        // the bars read 0, 25, 50 and 75.
                        this.view.ProgressFormReportProgress(String.Format(Strings.Copying, fileSpec), complete * 100 / sourceFiles.Count);
                        complete++;
                        try
                        {
                            this.model.CopyActivationFile(Path.GetFileName(fileSpec), Path.GetDirectoryName(fileSpec), this.model.LocalActivationFolder);
                        }
                        catch (Exception e)
                        {
                            this.view.ProgressFormAddResult(e.Message);
                            this.serverPathElementsToKeep.Add(Path.GetDirectoryName(fileSpec));
                        }
                        if (this.view.ProgressFormUserCanceled)
                        {
                            this.view.ProgressFormAddResult(Strings.CopyCanceledByUser);
                            cancelSend = true;
                        }
                    }
                }
            }
            finally
            {
                this.view.ProgressFormClose();
            }
        }

        // The CodeMeter Server manager software design makes it more natural to
        // send IToolModel objects to the Presenter independently initially, and
        // then to hook them up to create the machine model.
        // This is consistent with our construction of other parts of the tool.
        public void RequestServerStatusUpdate(string serverName)
        {
            // Starts the status update asynchronously; the result comes back through
            // OnUpdateServerStatusCompleted.
            this.model.UpdateServerStatusAsync(serverName);
        }

        /// <summary>
        /// Only events carrying ServerStatusEventArgs are forwarded, as a ServerStatusUpdate
        /// notification with server name and status; other argument types are ignored.
        /// </summary>
        private void OnUpdateServerStatusCompleted(object sender, EventArgs e)
        {
            // Use ServerStatusEventArgs for the serverName.
            var args = e as ServerStatusEventArgs;
            if (args ==  null)
            {
                return;
            }
            var eventObject = new NotificationEventArgs();
            eventObject["ServerName"] = args.ServerName;
            eventObject["Status"] = args.Status;
            NotificationCenter.PostNotification(this, "ServerStatusUpdate", eventObject);
        }

        public void OnCMWebAdmin()
        {
            // CM session ends immediately on opening this link - no need to track the session guid.
            int port = Singleton<AppPreference>.SharedInstance.CMNetworkPort;
            // The port comes from the CMNetworkPort preference; Process.Start hands the resulting
            // local address to the system's default handler.
            string url = String.Format("http://localhost:{0}/container.html", port);            
            System.Diagnostics.Process.Start(url);
        }

        // FNP Servers
        public ServerStatus OnFNPServerGetStatus()
        {
            return this.model.GetFNPServerStatus();
        }

        // CM Servers
        public ServerStatus OnCMServerGetStatus()
        {
            return this.model.GetCMServerStatus();
        }

        /// <summary>
        /// A null serveOnLan is passed through unchanged to the model.
        /// </summary>
        public void RestartCodeMeter(Nullable<bool> serveOnLan = null)
        {
            this.model.ServerRestartCodeMeterAsync(serveOnLan);
        }

        public void OnServerStartRequested()
        {
            this.model.ServerStartAsync();
        }

        public void OnServerStopRequested()
        {
            this.model.ServerStopAsync();
        }

        public void OnServerRefreshRequested(bool bRunAsServer)
        {
            this.model.ServerRefreshAsync(bRunAsServer);
        }

        public void ConfigureCMServer(bool secureServer)
        {
            this.model.ConfigureCMServer(secureServer);
        }

        // Setters
        public void SetModel(IToolModel model)
        {
            // Subscribes every model event this presenter handles. Calling it twice with the same
            // model attaches each handler twice, and a different model leaves the old one's
            // handlers attached.
            if (model == null) 
            {
                throw new NullReferenceException("Attempt to create Presenter with null Model object.");
            }
            this.model = model;

            // The refresh handlers use the list models built in SetView, so SetView has to run
            // before the model raises these events.
            model.RefreshFeatureListBegin += OnRefreshFeatureListBegin;
            model.RefreshFeatureListProgressChanged += OnRefreshFeatureListChanged;
            model.RefreshFeatureListCompleted += OnRefreshFeatureListCompleted;
            model.RefreshBorrowListCompleted += OnRefreshBorrowListCompleted;
            model.SearchPathChanged += OnClientSearchPathChanged;
            model.UpdateServerStatusCompleted += OnUpdateServerStatusCompleted;
            model.BorrowStarted += OnBorrowStarted;
            model.BorrowCompleted += OnBorrowCompleted;
            model.BorrowListCompleted += OnBorrowListCompleted;
            model.ReturnStarted += OnReturnStarted;
            model.ReturnCompleted += OnReturnCompleted;
            model.ReturnListCompleted += OnReturnListCompleted;
            model.DongleChanged += OnDongleChanged;
        }

        public void SetView(IView view)
        {
            if (view == null) 
            {
                throw new NullReferenceException("Attempt to create Presenter with null View object.");
            }
            this.view = view;

            // Both list models start sorted by name and are bound to the view's borrow and
            // find-activation lists.
            this.featureListOnBorrowPage = new ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder>(this.view.ListBorrow, FeatureInfo.SortOrder.Name);
            this.featureListOnFindAvailablePage = new ListPresentationModel<FeatureInfo, FeatureInfo.SortOrder>(this.view.ListFindActivations, FeatureInfo.SortOrder.Name);
        }

        // Navigation
        public void OnNavigationRequest(PageID pageID)
        {
                // Navigation is handed straight to the view with no presenter state change.
                this.view.NavigateToPage(pageID);
        }

        // Environment
        public string LocalActivationFolder
        {
            get
            {
                return this.model.LocalActivationFolder;
            }
        }

        public string FTACoreVersion // The underlying library API used to communicate licensing specifications and configuration.
        {
            get
            {
                return this.model.FTACoreVersion;
            }
        }

        public string FTABoostVersion // The web service identifier.
        {
            get
            {
                return this.model.FTABoostVersion;
            }
        }

        public string FLEXnetVersion // The backing licensing provider - from the client library.
        {
            get
            {
                return this.model.FLEXnetVersion;
            }
        }

        public string CMVersion
        {
            get
            {
                return this.model.CMVersion;
            }
        }

        public void OnBrowseActivationDirectory(IWin32Window parentForm)
        {
            string folder = LocalActivationFolder;
            this.OnBrowseDirectory(parentForm, folder);
        }

        /// <summary>
        /// Opens the folder in the system file browser through LaunchProcess, which first checks
        /// that the folder exists.
        /// </summary>
        public void OnBrowseDirectory(IWin32Window parentForm, string folder)
        {
            LaunchProcess(parentForm, "Explorer.exe", folder, null);
        }

        /// <summary>
        /// Splits the full path so LaunchProcess can check the folder and then rebuild the path for
        /// the text editor.
        /// </summary>
        private void EditTextFile(IWin32Window parentForm, string fileSpec)
        {
            string file = Path.GetFileName(fileSpec);
            string folder = Path.GetDirectoryName(fileSpec);
            LaunchProcess(parentForm, Notepad, folder, file);
        }

        /// <summary>
        /// A relative folder, if given, is resolved under LocalActivationFolder; otherwise the file
        /// is taken from that folder directly.
        /// </summary>
        public void OnEditTextFile(IWin32Window parentForm, string relativeFolder, string file)
        {
            string folder = this.LocalActivationFolder;
            if (!string.IsNullOrEmpty(relativeFolder))
            {
                folder = Path.Combine(this.LocalActivationFolder, relativeFolder);
            }
            LaunchProcess(parentForm, Notepad, folder, file);
        }

        public void OnEditLogFile(IWin32Window parentForm)
        {
            EditTextFile(parentForm, this.model.LogFile);
        }

        /// <summary>
        /// Looks for the diagnostics viewer under the 32-bit common program files folder when that
        /// variable exists. It shows an error box if the viewer is missing, and a separate one if
        /// it cannot start.
        /// </summary>
        public void OnViewDiagnostics(IWin32Window parentForm)
        {
            // On a 32-bit system this variable is undefined and returns null, which selects the
            // fallback below.
            string CommonProgramFiles = System.Environment.GetEnvironmentVariable(@"CommonProgramFiles(x86)");

            if (CommonProgramFiles == null) // CommonProgramFiles(x86) is null on a Windows 32-bit Operating System
            {
                CommonProgramFiles = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            }

            string diagnosticsViewerFileSpec = Path.Combine(CommonProgramFiles, @"Fenlevio\FTDiagViewer.exe");
            if (!File.Exists(diagnosticsViewerFileSpec))
            {
                MessageBox.Show(parentForm, String.Format(Strings.CantFindDiagnosticsViewer, diagnosticsViewerFileSpec), Strings.CaptionCantFindDiagnosticsViewer, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                var process = new Process
                {
                    StartInfo =
                            {
                                FileName = diagnosticsViewerFileSpec
                            }
                };
                process.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(parentForm, e.Message, Strings.CaptionCantLaunchDiagnosticsViewer, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows a warning and starts nothing when the folder does not exist. Otherwise it runs the
        /// executable with either the folder or the folder joined with the file as its argument,
        /// and shows launch errors in a message box.
        /// </summary>
        private void LaunchProcess(IWin32Window parentForm, string executable, string folderArg, string fileArg)
        {
            if (!Directory.Exists(folderArg))
            {
                MessageBox.Show(parentForm, Strings.CantFindFolder, Strings.CaptionCantBrowse, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string formattedArg;
            if (string.IsNullOrEmpty(fileArg))
            {
                formattedArg = folderArg;
            }
            else
            {
                // Path.Combine joins folder and file with a separator; the combined path is passed
                // as the whole argument string.
                formattedArg = Path.Combine(folderArg, fileArg);
            }
            try
            {
                var process = new Process
                {
                    StartInfo =
                    {
                        FileName = executable,
                        Arguments = formattedArg
                    }
                };
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(parentForm, ex.Message, Strings.CaptionCantBrowse, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// Check whether Web service is avaliable.
        public bool IsWSAvailable()
        {
            // A direct pass-through; the availability check is entirely the model's.
            return model.IsWSAvailable();
        }
    }
}
