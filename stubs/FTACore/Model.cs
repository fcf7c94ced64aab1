// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ActivationWebService;
using Fenlevio.LicensingWcf.Gateways;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// The activation core as the tools use it. No licence runtime (FlexNet, CodeMeter) is behind
    /// this stand-in: it finds no binding, activation, feature or server, and every licence
    /// operation fails with ActivationRuntime.NotInstalled. Web-service calls go to the activation
    /// web service stand-in, which refuses every serial number. Licence files are plain files.
    /// </summary>
    public class Model : IToolModel
    {
        private readonly IActivationService activationService;
        private readonly IServerInfoService serverInfoService;
        private PathList searchPath = new PathList();

        public Model()
            : this(true)
        {
        }

        /// <param name="interactive">False for a tool without windows of its own, such as the notifier.</param>
        public Model(bool interactive)
        {
            this.IsInteractive = interactive;
            var service = new ActivationWebServiceStandIn();
            this.activationService = service;
            this.serverInfoService = service;
            this.searchPath.Add(new PathElementLocal(this.LocalActivationFolder, true));
        }

        public bool IsInteractive { get; private set; }

        public event ProgressChangedEventHandler RefreshFeatureListBegin;
        public event EventHandler<FeatureEventArgs> RefreshFeatureListProgressChanged;
        public event EventHandler<RefreshFeatureListCompletedEventArgs> RefreshFeatureListCompleted;
        public event ProgressChangedEventHandler RefreshBorrowListCompleted;
        public event EventHandler SearchPathChanged;
        public event EventHandler UpdateServerStatusCompleted;
        public event EventHandler<BorrowEventArgs> BorrowStarted;
        public event EventHandler<BorrowEventArgs> BorrowCompleted;
        public event EventHandler<BorrowEventArgs> BorrowListCompleted;
        public event EventHandler<ReturnEventArgs> ReturnStarted;
        public event EventHandler<ReturnEventArgs> ReturnCompleted;
        public event EventHandler<ReturnEventArgs> ReturnListCompleted;
        public event EventHandler DongleChanged;

        public string LocalActivationFolder
        {
            get
            {
                string folder = PathElementLocal.Default;
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorvaZa", "Activations");
                }
                return folder;
            }
        }

        public string HelpDirectory { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"); } }
        public string LogFile { get { return Path.Combine(this.LocalActivationFolder, "FTAManager.log"); } }
        public string FTACoreVersion { get { return typeof(Model).Assembly.GetName().Version.ToString(); } }
        public string FTABoostVersion { get { return string.Empty; } }
        public string FLEXnetVersion { get { return string.Empty; } }
        public string CMVersion { get { return string.Empty; } }

        public bool IsWSAvailable()
        {
            IsAvailableResponse response = this.serverInfoService.IsAvailable(new IsAvailableRequest { RequestVersion = ActivationWebServiceStandIn.Version });
            return response != null && response.IsAvailable;
        }

        /// <summary>
        /// Asks the web service which product versions each serial number and product key cover.
        /// A known pair becomes Insufficient (activations to fetch), any other Failure with the
        /// service's text.
        /// </summary>
        public void QueryActivationWS(ActRequestList requests)
        {
            var query = new QueryRequest { RequestVersion = ActivationWebServiceStandIn.Version };
            for (int i = 0; i < requests.Count; i++)
            {
                query.QueryRequestRecords.Add(new QueryRequestRecord { RecordId = i, SerialNumber = requests[i].serial, ProductKey = requests[i].productKey });
            }
            QueryResponse response = this.activationService.Query(query);
            foreach (QueryResponseRecord record in response.QueryResponseRecords)
            {
                ActRequest request = requests[record.RecordId];
                if (record.RecordStatus != null && record.RecordStatus.Code == RecordStatusCode.Success.ToString())
                {
                    request.success = eActReqSuccess.Insufficient;
                    request.productDesc = record.CatalogDescription;
                    request.ProductVersionItems = record.ProductVersions.Select(p => new ProductVersionItem(p.Version, TechFromBindingTypes(p.BindingTypes))).ToList();
                }
                else
                {
                    request.success = eActReqSuccess.Failure;
                    request.queryErrorMessage = record.RecordStatus == null ? string.Empty : record.RecordStatus.Text;
                }
            }
        }

        private static TechSupportedFlags TechFromBindingTypes(IEnumerable<string> bindingTypes)
        {
            TechSupportedFlags tech = TechSupportedFlags.None;
            foreach (string type in bindingTypes ?? Enumerable.Empty<string>())
            {
                TechSupportedFlags flag;
                if (Enum.TryParse(type, true, out flag))
                {
                    tech |= flag;
                }
            }
            return tech;
        }

        /// <summary>
        /// Asks the web service for the activations of each request and writes the licence files
        /// it sends to the request's destination. Gives one line per refused request.
        /// </summary>
        public List<string> RetrieveFromActivationWS(ActRequestList requests, BindingCollection updatedBindings, ref List<string> filesCopied)
        {
            var errors = new List<string>();
            var activate = new ActivateRequest { RequestVersion = ActivationWebServiceStandIn.Version };
            for (int i = 0; i < requests.Count; i++)
            {
                ActRequest request = requests[i];
                var record = new ActivateRequestRecord
                {
                    RecordId = i,
                    ActivationMethod = Fenlevio.LicensingWcf.Gateways.ActivationMethod.Web.ToString(),
                    SerialNumber = request.serial,
                    ProductKey = request.productKey,
                    InstallsRequested = request.numberRequest,
                    Version = request.SelectedProductVersionItem == null ? null : request.SelectedProductVersionItem.ProductVersion,
                };
                if (request.HostID != null)
                {
                    record.FlexNet = new ActivateRequestRecordFlexNet { BindingType = request.HostID.BindingTypeString, BindingId = request.HostID.HostID, BindingName = request.HostID.Name };
                }
                activate.ActivateRequestRecords.Add(record);
            }
            ActivateResponse response = this.activationService.Activation(activate);
            foreach (ActivateResponseRecord record in response.ActivateResponseRecords)
            {
                ActRequest request = requests[record.RecordId];
                if (record.RecordStatus != null && record.RecordStatus.Code == RecordStatusCode.Success.ToString()
                    && record.FlexNet != null && request.Destination != null)
                {
                    Directory.CreateDirectory(request.Destination);
                    File.WriteAllText(Path.Combine(request.Destination, record.FlexNet.LicenseFileName), record.FlexNet.LicenseText);
                    (filesCopied = filesCopied ?? new List<string>()).Add(record.FlexNet.LicenseFileName);
                    request.success = eActReqSuccess.Success;
                }
                else
                {
                    request.success = eActReqSuccess.Failure;
                    request.queryErrorMessage = record.RecordStatus == null ? string.Empty : record.RecordStatus.Text;
                    errors.Add(string.Format("{0}: {1}", request.serial, request.queryErrorMessage));
                }
            }
            return errors;
        }

        /// <summary>
        /// An activation can be renewed only with a rehost code, which no runtime gives here.
        /// </summary>
        public void CanRefreshViaActivationWS(RefreshList list)
        {
            foreach (RefreshInfo info in list)
            {
                info.DisplayOnRefreshable = false;
                info.RehostInfo.Error = ActivationRuntime.NotInstalled;
            }
        }

        public string RefreshViaActivationWS(RefreshList list)
        {
            return RefusedItems(list.Select(r => r.RehostInfo));
        }

        public string RehostViaActivationWS(RehostList list)
        {
            return RefusedItems(list);
        }

        private static string RefusedItems(IEnumerable<RehostInfo> items)
        {
            foreach (RehostInfo info in items.Where(i => string.IsNullOrEmpty(i.RehostCode)))
            {
                info.Error = ActivationRuntime.NotInstalled;
            }
            return items.Any(i => !string.IsNullOrEmpty(i.Error)) ? ActivationRuntime.NotInstalled : null;
        }

        public string RehostReceiptViaActivationWS(IList<RehostReceipt> receipts)
        {
            RehostResponse response = this.activationService.Rehost(new RehostRequest { RequestVersion = ActivationWebServiceStandIn.Version });
            foreach (RehostReceipt receipt in receipts)
            {
                receipt.Error = response.ResponseStatus.Text;
            }
            return response.ResponseStatus.Text;
        }

        public void AutomaticRenewalNotificationInfo(string activationName, string serialNumber)
        {
            Tracer.TraceVerbose("Renewed automatically: {0} ({1})", activationName, serialNumber);
        }

        public RefreshList GetRefreshList() { return new RefreshList(); }
        public RefreshList GetImportedRefreshList(TransportFile transport) { return new RefreshList(); }
        public RefreshList GetCMActivationsForThisSN(string serialNumber) { return new RefreshList(); }

        /// <summary>
        /// Groups the activations by serial number and host, one renewal a group.
        /// </summary>
        public IEnumerable<IGrouping<object, RefreshInfo>> GetSortedListOfRefreshableItems(RefreshList list, bool includeUnrefreshable)
        {
            return list.Where(r => includeUnrefreshable || r.DisplayOnRefreshable)
                       .OrderBy(r => r.RehostInfo.ProductName).ThenBy(r => r.RehostInfo.SerialNumber)
                       .GroupBy(r => (object)(r.RehostInfo.SerialNumber + "|" + r.RehostInfo.HostID)).ToList();
        }

        public RehostList GetRehostList() { return new RehostList(); }
        public void AdjustUsedQuantiesForFNP(RehostList list) { }
        public BindingCollection GetBindings() { return new BindingCollection(); }
        public void ResetBindingCache() { }

        public bool RefreshFeatureListAsync()
        {
            if (this.RefreshFeatureListBegin != null)
                this.RefreshFeatureListBegin(this, new ProgressChangedEventArgs(0, null));
            if (this.RefreshFeatureListProgressChanged != null)
                this.RefreshFeatureListProgressChanged(this, new FeatureEventArgs(new List<FeatureInfo>(), 100));
            if (this.RefreshFeatureListCompleted != null)
                this.RefreshFeatureListCompleted(this, new RefreshFeatureListCompletedEventArgs(null, false));
            if (this.RefreshBorrowListCompleted != null)
                this.RefreshBorrowListCompleted(this, new ProgressChangedEventArgs(100, null));
            return true;
        }

        public List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature) { return new List<ConcurrentFeatureDetail>(); }
        public List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature) { return new List<ConcurrentFeatureDetail>(); }
        public DateTime? GetBorrowStart(FeatureInfo feature) { return null; }

        public void BorrowListAsync(List<FeatureInfo> features, BorrowParameters borrowParameters)
        {
            var refused = new InvalidOperationException(ActivationRuntime.NotInstalled);
            foreach (FeatureInfo feature in features)
            {
                if (this.BorrowCompleted != null)
                    this.BorrowCompleted(this, new BorrowEventArgs(feature.FeatureName, feature.KeyForBorrow, refused, false));
            }
            if (this.BorrowListCompleted != null)
                this.BorrowListCompleted(this, new BorrowEventArgs(null, null, null, false));
        }

        public void BorrowListAsyncCancel() { }

        public void ReturnListAsync(List<FeatureInfo> features)
        {
            var refused = new InvalidOperationException(ActivationRuntime.NotInstalled);
            foreach (FeatureInfo feature in features)
            {
                if (this.ReturnCompleted != null)
                    this.ReturnCompleted(this, new ReturnEventArgs(feature, refused, false));
            }
            if (this.ReturnListCompleted != null)
                this.ReturnListCompleted(this, new ReturnEventArgs(null, null, false));
        }

        public void ReturnListAsyncCancel() { }

        /// <summary>
        /// Which licence files in a folder belong to this computer needs the runtime to read them:
        /// none here.
        /// </summary>
        public Dictionary<string, MoveStrategy> GetLicenseFilesForThisComputer(string folder)
        {
            return new Dictionary<string, MoveStrategy>();
        }

        public bool DoAllFilesExistInActivationFolder(IEnumerable<string> fileSpecs)
        {
            return fileSpecs.All(f => File.Exists(Path.Combine(this.LocalActivationFolder, Path.GetFileName(f))));
        }

        public string MoveActivationFile(string fileName, string sourceFolder, string destinationFolder)
        {
            string target = this.CopyActivationFile(fileName, sourceFolder, destinationFolder);
            File.Delete(Path.Combine(sourceFolder, fileName));
            return target;
        }

        public string CopyActivationFile(string fileName, string sourceFolder, string destinationFolder)
        {
            Directory.CreateDirectory(destinationFolder);
            File.Copy(Path.Combine(sourceFolder, fileName), Path.Combine(destinationFolder, fileName), true);
            return fileName;
        }

        public void ImportCodeMeterUpdateFile(string folder, string fileName)
        {
            throw new InvalidOperationException(ActivationRuntime.NotInstalled);
        }

        public string ImportCmLicenseUpdate(string data)
        {
            return ActivationRuntime.NotInstalled;
        }

        public string WriteActivationFile(string fileName, string data)
        {
            try
            {
                Directory.CreateDirectory(this.LocalActivationFolder);
                File.WriteAllText(Path.Combine(this.LocalActivationFolder, fileName), data);
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public List<string> RehostPath()
        {
            return this.searchPath.LocalPathForRehost();
        }

        public IEnumerable<string> GetFnpActivationFilesAtPath(string folder)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.lic").Select(Path.GetFileName).ToList() : new List<string>();
        }

        public PathList GetSearchPathCopy()
        {
            return this.searchPath.Clone();
        }

        public void WriteSearchPath(PathList searchPath)
        {
            this.searchPath = searchPath.Clone();
            if (this.SearchPathChanged != null)
                this.SearchPathChanged(this, EventArgs.Empty);
        }

        public void UpdateServerStatusAsync(string serverName)
        {
            if (this.UpdateServerStatusCompleted != null)
                this.UpdateServerStatusCompleted(this, new ServerStatusEventArgs(serverName, ServerStatus.NotInstalled));
        }

        public ServerStatus GetFNPServerStatus() { return ServerStatus.NotInstalled; }
        public ServerStatus GetCMServerStatus() { return ServerStatus.NotInstalled; }
        public void ServerRestartCodeMeterAsync(bool? serveOnLan) { }
        public void ServerStartAsync() { }
        public void ServerStopAsync() { }
        public void ServerRefreshAsync(bool runAsServer) { }
        /// <summary>
        /// Only the helper service refreshes the licence server; none runs with this stand-in.
        /// </summary>
        public void ServerRefreshViaBoostImmediate() { }
        public void ConfigureCMServer(bool secureServer) { }
        public void ConfigureAutoRenewal(bool autoRenewalEnabled) { }
        public void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes) { }

        public void Shutdown()
        {
            this.DongleChanged = null;
        }
    }
}
