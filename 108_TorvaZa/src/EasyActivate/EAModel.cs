using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.EasyActivate.Properties;

namespace TorvaZa.EasyActivate
{
    /// <summary>
    /// Provides all functionality that is conceptually independent of a graphical user interface.
    /// </summary>
    public class EAModel : IDisposable, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Where the activation is written. The numeric values are explicit, so stored or bound
        /// integers keep their meaning if members are reordered.
        /// </summary>
        public enum eDestination
        {
            ThisComputer = 0,
            DongleWithStorage = 1,
            DongleWithoutStorage = 2,
        }

        /// <summary>
        /// Combinations of hardware protection device configurations that can exist on a host.
        /// </summary>
        public enum eDongleStatus
        {
            /// <summary>
            /// No dongle of any kind is present.
            /// </summary>
            NoDonglesAtAll,
            /// <summary>
            /// A CmDongle is in use.
            /// </summary>
            OneDongleWithoutStorage,
            /// <summary>
            /// A SmartDongle is in use.
            /// </summary>
            OneDongleWithStorage,
            /// <summary>
            /// Multiple dongles of different varieties exist.
            /// </summary>
            MultipleDongles,
            /// <summary>
            /// A FlexNet dongle is connected, but has been purchased for an old (i.e. pre-2008) product that can only use CodeMeter.
            /// </summary>
            OneDongleButFnpNeeded,
            /// <summary>
            /// A CodeMeter dongle is connected, but has been purchased for a new (i.e. 2009+) product that is supported natively on FlexNet.
            /// </summary>
            OneDongleButCmNeeded
        }

        /// <summary>
        /// Contractually specifies a function that should be invoked when an asynchronous product information query has finished.
        /// </summary>
        /// <param name="error">An error code or other string that describes what went wrong. Will be null if the query succeeded.</param>
        public delegate void QueryCompleteDelegate(string error);

        /// <summary>
        /// Contractually specifies a function that should be invoked when an asynchronous activation retrieval process has finished.
        /// </summary>
        /// <param name="error">An error code or other string that describes what went wrong. Will be null if the fetch succeeded.</param>
        public delegate void FetchCompleteDelegate(string error);

        #region PInvoke Stuff

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(
            IntPtr hWnd,
            IntPtr hWndInsertAfter,
            int x,
            int y,
            int cx,
            int cy,
            uint uFlags);

        #endregion

        #region Private Fields

        /// <summary>
        /// Owns the licensing back end. Dispose unsubscribes from it and shuts it down, and after
        /// that it is null, so any member that uses it throws.
        /// </summary>
        private Model fta;

        // Native properties

        private string serialNumber = string.Empty;
        private string productKey = string.Empty;

        // Peripheral properties

        private string queryError = string.Empty;
        private string productName = string.Empty;

        // Delegated properties

        public const int MaxSerialNumberChars = 10;
        public const int MaxProductKeyCharsWithoutHyphen = 10;
        /// <summary>
        /// The hyphen is not stored: ProductKey holds at most 10 characters without it.
        /// </summary>
        public const int ProductKeyCharsBeforeHyphen = 5;
        public const string AllowedSerialNumberChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// The product key alphabet leaves out some letters and digits that the serial number
        /// alphabet allows, so input is rejected rather than mapped.
        /// </summary>
        public const string AllowedProductKeyChars = "2346789ABCDEFGHJKLMNPQRTUVWXYZ";

        // For WPF data binding

        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Setting this raises no change notification.
        /// </summary>
        private EAModel.eDestination destination; // Intentionally not bound to anything FT, to avoid confusing data binding.

        private List<ProductVersionItem> productVersions;
        private ProductVersionItem productVersion;

        // For convenience

        public Action OnDongleStatusChange;

        // For background processing

        private readonly BackgroundWorker queryWorker = new BackgroundWorker();
        private QueryCompleteDelegate queryCompleteDelegate;

        private readonly BackgroundWorker fetchWorker = new BackgroundWorker();
        private FetchCompleteDelegate fetchCompleteDelegate;

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new instance of the eaModel class.
        /// </summary>
        /// 
        /// <param name="serialNumber">The serial number of a product.</param>
        /// <param name="productKey">An identifier of a specific product on a user's computer.</param>
        /// <param name="version">An identifier of a specific version of a specific program on a user's computer.</param>
        /// 
        public EAModel(string serialNumber, string productKey, string version)
        {
            // Both setters normalise the input and clear any version list and error, so these run
            // before the version is set below; the reverse order would erase the supplied version.
            this.SerialNumber = serialNumber;
            this.ProductKey = productKey;

            this.fta = new Model();

            // Detached in Dispose, so the back end does not keep this instance reachable after
            // disposal.
            this.fta.DongleChanged += this.DongleChanged;

            if (!string.IsNullOrEmpty(version))
            {
                // A version given at start-up becomes a one-item list so the selection can be
                // bound before any query runs; a later query keeps it selected if the service
                // returns the same version string.
                this.ProductVersion = new ProductVersionItem(version);
                List<ProductVersionItem> pvi = new List<ProductVersionItem>();
                pvi.Add(this.ProductVersion);
                this.ProductVersions = pvi;
            }
        }

        #endregion

        /// <summary>
        /// Clean up resources.
        /// </summary>
        public void Dispose()
        {
            if (fta != null)
            {
                // Callers are released before shutdown so no dongle notification reaches them
                // during or after teardown.
                fta.DongleChanged -= this.DongleChanged;
                OnDongleStatusChange = null;
                fta.Shutdown();
                fta = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler push, initial;
                do
                {
                    initial = this.propertyChanged;
                    // Lock-free add: the combined delegate is written back only if no other thread
                    // replaced the field meanwhile; otherwise the loop retries with the newer
                    // value, so concurrent subscriptions are never lost.
                    push = (PropertyChangedEventHandler)Delegate.Combine(initial, value);
                } while (initial != System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, push, initial));
            }

            remove
            {
                PropertyChangedEventHandler pull, initial;
                do
                {
                    initial = this.propertyChanged;
                    // Same retry loop as in add, so a concurrent add or remove is not overwritten
                    // when this handler is taken out.
                    pull = (PropertyChangedEventHandler)Delegate.Remove(initial, value);
                } while (initial != System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, pull, initial));
            }
        }

        /// <summary>
        /// Cleanly notify event subscribers (e.g. WPF UI elements) if a property value has been changed.
        /// </summary>
        /// <param name="propertyName">Specify the name of the property that has been changed.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.propertyChanged != null)
            {
                // Raised on whichever thread changed the property, which includes the query worker
                // thread when SynchronousQuery sets ProductVersions, ProductName and
                // ProductVersion.
                this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Either this PC or a dongle.
        /// </summary>
        public eDestination Destination
        {
            get
            {
                return this.destination;
            }

            set
            {
                this.destination = value;
            }
        }

        /// <summary>
        /// Returns information about the currently select destination.
        /// </summary>
        private BindingInfo HostID
        {
            get
            {
                BindingCollection b = this.fta.GetBindings();

                // The first binding that matches the destination wins, so enumeration order
                // decides between several matching bindings. Within each binding, CodeMeter checks
                // run before FlexNet checks.
                foreach (BindingInfo bi in b.DefaultEnumerator)
                {
                    // Look at CodeMeter first if supported...

                    if (this.DoesProductVersionSupportCodeMeter)
                    {
                        // The CodeMeter checks read ProductVersion.TechSupported, so a
                        // ProductVersion must be selected before HostID is read; with none
                        // selected, DoesProductVersionSupportCodeMeter dereferences null and
                        // throws.
                        if ((eDestination.ThisComputer == this.Destination) && ((BindingTypeCode)7 == bi.BindingType) && (null != bi.AsCodeMeter))
                        {
                            return bi;
                        }

                        if ((eDestination.DongleWithStorage == this.Destination) && ((BindingTypeCode)6 == bi.BindingType) && this.ProductVersion.TechSupported.HasFlag(TechSupportedFlags.SmartDongle))
                        {
                            return bi;
                        }

                        if ((eDestination.DongleWithStorage == this.Destination) && ((BindingTypeCode)5 == bi.BindingType) && this.ProductVersion.TechSupported.HasFlag(TechSupportedFlags.CmDongle))
                        {
                            return bi;
                        }
                    }

                    // ...then look at FlexNet(if supported).

                    if (this.DoesProductVersionSupportFlexNet)
                    {
                        if ((eDestination.ThisComputer == this.Destination) && ((BindingTypeCode)7 == bi.BindingType) && (null != bi.AsFlexNet))
                        {
                            return bi;
                        }

                        // For FlexNet, both dongle destinations accept the same binding type, so
                        // DongleWithStorage and DongleWithoutStorage resolve to the same binding
                        // here. They differ only in where SynchronousFetch writes the file.
                        if ((eDestination.DongleWithStorage == this.Destination) && ((BindingTypeCode)3 == bi.BindingType))
                        {
                            return bi;
                        }

                        if ((eDestination.DongleWithoutStorage == this.Destination) && ((BindingTypeCode)3 == bi.BindingType))
                        {
                            return bi;
                        }
                    }
                }

                // Null means no binding fits the destination and product technology;
                // SynchronousFetch then returns FetchHostIdMissing without contacting the service.
                return null;
            }
        }

        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }

            set
            {
                // Normalize things first.
                string v = StringUtility.CleanUppercase(value, AllowedSerialNumberChars, EAModel.MaxSerialNumberChars);

                if (v != this.serialNumber)
                {
                    this.serialNumber = v;
                    this.NotifyPropertyChanged("SerialNumber");
                    // A changed serial number makes the earlier query results stale, so the
                    // version list, selection and error are cleared; an unchanged value keeps
                    // them.
                    this.ClobberProductVersionsAndError();
                }
            }
        }

        /// <summary>
        /// A test to see if a string is formatted like a valid serial number.
        /// </summary>
        /// <param name="snToCheck">The string to test</param>
        /// <returns>True if the string nominally validates.</returns>
        public static bool SerialNumberLooksValid(string snToCheck)
        {
            if (string.IsNullOrEmpty(snToCheck))
            {
                return false;
            }

            if (snToCheck.Length != EAModel.MaxSerialNumberChars)
            {
                return false;
            }

            if (!StringUtility.IsStringComposedOnlyOfChars(snToCheck, AllowedSerialNumberChars))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A test to see if the current serialNumber property looks like a valid value.
        /// </summary>
        /// <returns></returns>
        public bool SerialNumberLooksValid()
        {
            return SerialNumberLooksValid(serialNumber);
        }

        /// <summary>
        /// Product key.
        /// </summary>
        public string ProductKey
        {
            get
            {
                return this.productKey;
            }

            set
            {
                // Normalize things first.
                string v = StringUtility.CleanUppercase(value, AllowedProductKeyChars, EAModel.MaxProductKeyCharsWithoutHyphen);

                // So the remainder can know if the setter came from above or below (i.e. UI vs. FTA infrastructure).
                if (v != this.productKey)
                {
                    this.productKey = v;
                    this.NotifyPropertyChanged("ProductKey");
                    this.ClobberProductVersionsAndError();
                }
            }
        }

        /// <summary>
        /// A test to see if a string is formatted like a valid product key.
        /// </summary>
        /// <param name="pkToCheck">The string to test</param>
        /// <returns>True if the string nominally validates.</returns>
        public static bool ProductKeyLooksValid(string pkToCheck)
        {
            if (string.IsNullOrEmpty(pkToCheck))
            {
                return false;
            }

            if (pkToCheck.Length != EAModel.MaxProductKeyCharsWithoutHyphen)
            {
                return false;
            }

            if (!StringUtility.IsStringComposedOnlyOfChars(pkToCheck, AllowedProductKeyChars))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A test to see if the current productKey property looks like a valid value.
        /// </summary>
        /// <returns></returns>
        public bool ProductKeyLooksValid()
        {
            return ProductKeyLooksValid(productKey);
        }

        /// <summary>
        /// An error that was encountered by the QueryActivationWS method.
        /// </summary>
        public string QueryError
        {
            get
            {
                return this.queryError;
            }

            set
            {
                // No change notification is raised here, so a binding on QueryError does not
                // refresh by itself.
                if (value != this.queryError)
                {
                    queryError = value;
                }
            }
        }

        /// <summary>
        /// Description of the product provided via web service.
        /// </summary>
        public string ProductName
        {
            get
            {
                return this.productName;
            }

            set
            {
                if (value != this.productName)
                {
                    this.productName = value;
                    this.NotifyPropertyChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// List of data structures rendered from a call to TorvaZa.FactoryTalk.FTACore.Model.QueryActivationWS().
        /// </summary>
        public List<ProductVersionItem> ProductVersions
        {
            get
            {
                return this.productVersions;
            }

            set
            {
                // Reference comparison: assigning a new list with the same items still notifies.
                if (value != this.productVersions)
                {
                    this.productVersions = value;
                    this.NotifyPropertyChanged("ProductVersions");
                }
            }
        }

        /// <summary>
        /// Call this when something else has happened, inducing staleness of ProductVersions and any error message we might have.
        /// </summary>
        private void ClobberProductVersionsAndError()
        {
            this.ClobberProductVersions();
            // Setting null here means a later empty-check treats a cleared error the same as never
            // having had one.
            this.QueryError = null;
        }

        /// <summary>
        /// Call this when something else has happened, inducing staleness of ProductVersions.
        /// </summary>
        private void ClobberProductVersions()
        {
            // The selection is cleared before the list so a bound selector never holds an item
            // that is missing from the list.
            this.ProductVersion = null;
            this.ProductVersions = null;
        }

        /// <summary>
        /// Data structure rendered from a call to TorvaZa.FactoryTalk.FTACore.Model.QueryActivationWS().
        /// </summary>
        public ProductVersionItem ProductVersion
        {
            get
            {
                return this.productVersion;
            }

            set
            {
                if (value != this.productVersion)
                {
                    this.productVersion = value;
                    this.NotifyPropertyChanged("ProductVersion");
                }
            }
        }

        /// <summary>
        /// Inspects the true/false status of the FlexNet bit in the currently selected version item.
        /// </summary>
        public bool DoesProductVersionSupportFlexNet
        {
            get
            {
                // Requires ProductVersion to be non-null; it throws otherwise.
                return (TechSupportedFlags.FlexNet == (this.ProductVersion.TechSupported & TechSupportedFlags.FlexNet));
            }
        }

        /// <summary>
        /// Inspects the true/false status of the CodeMeter bits in the currently selected version item.
        /// </summary>
        public bool DoesProductVersionSupportCodeMeter
        {
            get
            {
                return
                    this.ProductVersion.TechSupported.HasFlag(TechSupportedFlags.CmDongle) ||
                    this.ProductVersion.TechSupported.HasFlag(TechSupportedFlags.SmartDongle);
            }
        }

        /// <summary>
        /// A test to see if the currently set property value looks like a legitimate product version.
        /// </summary>
        /// <returns></returns>
        public bool ProductVersionLooksValid()
        {
            if (this.ProductVersion == null)
            {
                return false;
            }

            // A selected item with an empty version string counts as no version.
            return !string.IsNullOrEmpty(this.ProductVersion.ProductVersion);
        }

        /// <summary>
        /// If something was fetched, this is the name.
        /// </summary>
        public string DownloadedFileSpec { get; private set; }

        /// <summary>
        /// Find out if any dongles are attached, and of what kind.
        /// </summary>
        /// <returns></returns>
        public eDongleStatus GetDongleStatus()
        {
            // Counts dongle drives separately from bindings; used only to tell storage and
            // non-storage dongles apart below.
            int ldrDongleCount = DriveInfoPlus.GetFlexNetDongleDrives().Count();

            int cmDongleCount = 0;
            int ldrLessDongleCount = 0;
            BindingCollection bc = this.fta.GetBindings();

            foreach (BindingInfo bi in bc.DefaultEnumerator)
            {
                if ((BindingTypeCode)3 == bi.BindingType)
                {
                    cmDongleCount++;
                }

                if ((BindingTypeCode)6 == bi.BindingType)
                {
                    ldrLessDongleCount++;
                }
            }

            // Only the two binding-type counts pick the case; ldrDongleCount only chooses between
            // with-storage and without-storage when exactly one binding of type 3 exists. Example:
            // one type 3 binding, no type 6 binding, and no FlexNet dongle drive gives
            // OneDongleWithoutStorage if the version supports FlexNet.
            switch (cmDongleCount + ldrLessDongleCount)
            {
                case 0: return eDongleStatus.NoDonglesAtAll;
                case 1:
                    if (cmDongleCount != 0)
                    {
                        // This and the next branch read ProductVersion, so a version must be
                        // selected whenever exactly one dongle is found; the zero and multiple
                        // cases do not need one.
                        return this.DoesProductVersionSupportFlexNet ? (ldrDongleCount > 0 ? eDongleStatus.OneDongleWithStorage : eDongleStatus.OneDongleWithoutStorage) : eDongleStatus.OneDongleButCmNeeded;
                    }
                    else
                    {
                        return this.DoesProductVersionSupportCodeMeter ? eDongleStatus.OneDongleWithStorage : eDongleStatus.OneDongleButFnpNeeded;
                    }

                default: return eDongleStatus.MultipleDongles;
            }
        }

        /// <summary>
        /// Subscribes to the model's DongleChanged event for the sole purpose of notifying a tidbit of old code that's unaware of FTA SDK stuff.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DongleChanged(object sender, EventArgs e)
        {
            // Raised from the back end's event, on whatever thread it uses.
            if (OnDongleStatusChange != null)
            {
                OnDongleStatusChange();
            }
        }

        /// <summary>
        /// Do a ProductActivations query on the current serial number and product key.  Blocks until complete.
        /// </summary>
        /// <returns>A null reference for success, or a non-empty string containing an error that should be displayed to the user otherwise.</returns>
        private string SynchronousQuery()
        {
            // No host is given because this query only asks which versions the serial number and
            // key cover.
            ActRequest ar = new ActRequest(this.SerialNumber, this.ProductKey, string.Empty);
            var actRequestList = new ActRequestList();

            actRequestList.Add(ar);

            string error = null;

            try
            {
                // Captured before the call so the prior selection can be matched against the new
                // results.
                ProductVersionItem currentProductVersion = this.ProductVersion;

                this.fta.QueryActivationWS(actRequestList);
                // Only entry 0 is read below because exactly one request was added above.
                if (actRequestList.Count >= 0)
                {
                    // Any other success code, or a success with no version list, is reported as
                    // the general failure text and clears the version list below.
                    if ((eActReqSuccess)3 == actRequestList[0].success && actRequestList[0].ProductVersionItems != null)
                    {
                        List<ProductVersionItem> pv = new List<ProductVersionItem>();

                        foreach (ProductVersionItem item in actRequestList[0].ProductVersionItems)
                        {
                            // Versions are matched by their version string. The object the user
                            // already selected is reused, with its TechSupported refreshed, so a
                            // UI selection bound by reference keeps pointing at an item in the new
                            // list.
                            if (currentProductVersion != null && item.ProductVersion == currentProductVersion.ProductVersion)
                            {
                                // If this particular version was already selected, update its details but keep the selection.
                                currentProductVersion.TechSupported = item.TechSupported;
                                pv.Add(currentProductVersion);
                            }
                            else
                            {
                                // Otherwise just copy it directly into the list.
                                pv.Add(item);
                            }
                        }

                        this.ProductVersions = pv;
                        this.ProductName = actRequestList[0].productDesc;
                        if (currentProductVersion != null)
                        {
                            // Find returns null if the service no longer lists the previously
                            // selected version, which leaves no selection rather than falling back
                            // to the first item.
                            this.ProductVersion = ProductVersions.Find(item => item.ProductVersion == currentProductVersion.ProductVersion);
                        }
                        else
                        {
                            // With no prior selection the first returned version becomes the
                            // selection; an empty list from the service leaves it null.
                            this.ProductVersion = this.ProductVersions.FirstOrDefault();
                        }
                    }
                    else
                    {
                        error = Properties.EAResources.GeneralQueryFailure;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the service call becomes the user-facing message instead of
                // escaping the worker thread.
                error = e.Message;
            }

            if (!string.IsNullOrEmpty(error))
            {
                // On any error the version list and selection are dropped so a stale list is not
                // shown next to the error.
                this.ClobberProductVersions();
            }

            return error;
        }

        /// <summary>
        /// Asynchronously query product information.
        /// </summary>
        /// <param name="queryCompleteDelegate">Contractually provide a function that should be executed when the operation has finished.</param>
        public void StartQuery(QueryCompleteDelegate queryCompleteDelegate)
        {
            this.queryCompleteDelegate = queryCompleteDelegate;

            // Handlers are attached per call and detached in QueryCompleted, so each run fires its
            // own completion exactly once. Calling this again before the previous run completes
            // makes RunWorkerAsync throw, because the worker is still busy.
            this.queryWorker.DoWork += QueryWorker;
            this.queryWorker.RunWorkerCompleted += QueryCompleted;
            this.queryWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Implements the background thread that queries product information.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryWorker(object sender, DoWorkEventArgs e)
        {
            e.Result = this.SynchronousQuery();
        }

        /// <summary>
        /// Implements events that should happen after the product information query thread has completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaching before invoking the callback lets the callback start a new query without
            // the handlers being attached twice.
            this.queryWorker.DoWork -= QueryWorker;
            this.queryWorker.RunWorkerCompleted -= QueryCompleted;

            if (this.queryCompleteDelegate != null)
            {
                // e.Result holds the string from SynchronousQuery: null on success, otherwise the
                // message. If the worker threw, reading e.Result throws instead.
                this.queryCompleteDelegate(e.Result as string);
            }
        }

        /// <summary>
        /// Download and process the currently-specified file.  Blocks until complete.
        /// </summary>
        /// <returns>A string containing a user-presentable error message, or a null reference for success.</returns>
        private string SynchronousFetch()
        {
            // Cleared first so a failed fetch never leaves the previous download's path behind.
            this.DownloadedFileSpec = null;

            var hostID = this.HostID;
            if (hostID == null)
            {
                return EAResources.FetchHostIdMissing;
            }

            string destination = null;
            switch (Destination)
            {
                case eDestination.DongleWithStorage:

                    List<DriveInfoPlus> drives = DriveInfoPlus.GetFlexNetDongleDrives();

                    // For these binding types the activation goes straight to the device, so the
                    // drive count is not checked and destination stays null. That also means
                    // DownloadedFileSpec is never set for them.
                    if ((BindingTypeCode)6 == hostID.BindingType || (BindingTypeCode)5 == hostID.BindingType)
                    {
                        // A CodeMeter dongle (e.g. SmartDongle) is a direct target, not a drive.
                        // Do nothing with 'destination'.
                    }
                    else if (drives.Count < 1)
                    {
                        // The file-based dongle path needs exactly one dongle drive; zero or
                        // several would leave the target folder ambiguous.
                        return EAResources.FetchNoDongleDrive;
                    }
                    else if (drives.Count > 1)
                    {
                        return EAResources.FetchTooManyDongleDrives;
                    }
                    else
                    {
                        // Example: a dongle drive named "E:\" gives the folder "E:\Activations".
                        destination = Path.Combine(drives[0].Name, "Activations");
                    }

                    break;

                case eDestination.ThisComputer:
                case eDestination.DongleWithoutStorage:
                default:
                    destination = this.fta.LocalActivationFolder;
                    break;
            }

            ActRequest actRequest = new ActRequest(this.SerialNumber, this.ProductKey, hostID);
            actRequest.SelectedProductVersionItem = this.ProductVersion;
            actRequest.Destination = destination;
            actRequest.productDesc = this.ProductName;

            var actRequestList = new ActRequestList();

            actRequestList.Add(actRequest);

            var updatedBindings = new BindingCollection();
            List<string> filesCopied = null;
            List<string> errors = null;

            try
            {
                // filesCopied is passed by ref and may come back null; the check below treats null
                // and empty the same.
                errors = this.fta.RetrieveFromActivationWS(actRequestList, updatedBindings, ref filesCopied);
            }
            catch (Exception e)
            {
                errors = new List<string>();
                errors.Add(e.Message);
            }

            // Success needs a folder target, at least one copied file and no errors; only the
            // first copied file is recorded.
            if ((destination != null) && (filesCopied != null) && filesCopied.Count > 0 && (errors == null || errors.Count == 0))
            {
                this.DownloadedFileSpec = Path.Combine(destination, filesCopied[0]);
                // Runs only after a successful file download.
                this.fta.ServerRefreshViaBoostImmediate();
            }
            else
            {
                // Any other result, including a direct-to-device write with no folder target,
                // clears the version list, selection and query error, so the user must query
                // again.
                this.ClobberProductVersionsAndError();
            }

            // Several errors are joined one per line into a single message; an empty error list
            // yields an empty string rather than null.
            if (errors != null)
                return string.Join(Environment.NewLine, errors.ToArray());
            else
                return null;
        }

        /// <summary>
        /// Asynchronously download the currently-specified file.
        /// </summary>
        /// <param name="fetchCompleteDelegate">Contractually provide a function that should be executed when the operation has finished.</param>
        public void StartFetch(FetchCompleteDelegate fetchCompleteDelegate)
        {
            this.fetchCompleteDelegate = fetchCompleteDelegate;

            // Same per-call attach and detach pattern as StartQuery; starting a second fetch while
            // one runs throws because the worker is busy.
            this.fetchWorker.DoWork += FetchWorker;
            this.fetchWorker.RunWorkerCompleted += FetchCompleted;
            this.fetchWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Implements the background thread that downloads the requested file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FetchWorker(object sender, DoWorkEventArgs e)
        {
            e.Result = this.SynchronousFetch();
        }

        /// <summary>
        /// Implements events that should happen after downloading has completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FetchCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detached before the callback so the callback may start another fetch cleanly.
            this.fetchWorker.DoWork -= FetchWorker;
            this.fetchWorker.RunWorkerCompleted -= FetchCompleted;

            if (this.fetchCompleteDelegate != null)
            {
                this.fetchCompleteDelegate(e.Result as string);
            }
        }

        /// <summary>
        /// Wrapper around fta.IsWSAvailable.
        /// </summary>
        /// <returns>True if web service is alive and responding.</returns>
        public bool IsWebServiceReachable()
        {
            return this.fta.IsWSAvailable();
        }

        /// <summary>
        /// For IDataErrorInfo.
        /// </summary>
        public string Error
        {
            get
            {
                // Object-level error is always empty; validation is per property through the
                // indexer.
                return string.Empty;
            }
        }

        /// <summary>
        /// For IDataErrorInfo.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Unlisted property names return an empty message, meaning valid.
                string message = string.Empty;

                switch (columnName)
                {
                    case "SerialNumber":
                        if (string.IsNullOrEmpty(this.SerialNumber))
                        {
                            message = Properties.EAResources.ErrorSerialNumberMissing;
                        }
                        else if (this.SerialNumber.Length != EAModel.MaxSerialNumberChars)
                        {
                            message = Properties.EAResources.ErrorSerialNumberBadLength;
                        }
                        else if (!StringUtility.IsStringComposedOnlyOfChars(this.SerialNumber.ToUpperInvariant(), AllowedSerialNumberChars))
                        {
                            message = Properties.EAResources.ErrorSerialNumberInvalid;
                        }

                        break;
                    case "ProductKey":
                        if (string.IsNullOrEmpty(this.ProductKey))
                        {
                            message = Properties.EAResources.ErrorProductKeyMissing;
                        }
                        else if (this.ProductKey.Length != EAModel.MaxProductKeyCharsWithoutHyphen)
                        {
                            message = Properties.EAResources.ErrorProductKeyBadLength;
                        }
                        else if (!StringUtility.IsStringComposedOnlyOfChars(this.ProductKey.ToUpperInvariant(), AllowedProductKeyChars))
                        {
                            message = Properties.EAResources.ErrorProductKeyInvalid;
                        }

                        break;
                    case "ProductVersion":
                        if (!this.ProductVersionLooksValid())
                        {
                            message = Properties.EAResources.ErrorVersionNotSpecified;
                        }

                        break;
                }

                return message;
            }
        }

        /// <summary>
        /// Launches FTAManager.exe so the user can see installed accounts and do other work offline.
        /// </summary>
        /// <returns>'Null', 'string.Empty', or a user-meaningful error string.</returns>
        public string LaunchFTAManager()
        {
            string error = string.Empty;

            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "FTAManager.exe";

                StringBuilder ftaArguments = new StringBuilder();

                ftaArguments.Append("-start:getnewactivations");

                // The serial number and product key are passed only when at least one is
                // non-empty. Both are already limited to their allowed characters, so no quoting
                // is needed in the argument string.
                if (this.SerialNumber.Length > 0 || this.ProductKey.Length > 0)
                {
                    ftaArguments.Append(String.Format(" -snpk:{0},{1}", this.SerialNumber, this.ProductKey));
                }

                p.StartInfo.Arguments = ftaArguments.ToString();
                p.Start();
                // Waits a fixed three seconds before reading MainWindowHandle. If the window does
                // not exist yet, the handle is zero and the call below has no window to raise.
                System.Threading.Thread.Sleep(3000);
                // HWND_TOP (0) with flags 3 (SWP_NOSIZE | SWP_NOMOVE) brings the window to the
                // front without moving or resizing it.
                SetWindowPos(p.MainWindowHandle, new IntPtr(0), 0, 0, 0, 0, 3);
            }
            catch (System.ComponentModel.Win32Exception w32Ex)
            {
                // Native error 2 is the Win32 file-not-found code, shown as a specific message
                // when the executable cannot be located.
                if (w32Ex.NativeErrorCode == 2)
                {
                    error = Properties.EAResources.ErrorFTAMNotFound;
                }
                else
                {
                    error = w32Ex.Message;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            // Empty string means the launch succeeded; any other value is a message for the user.
            return error;
        }
    }
}
