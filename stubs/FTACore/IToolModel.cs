// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// What the activation tools ask of the activation core: the activations, features, bindings
    /// and licence servers of this computer, the licence files, and the activation web service.
    /// </summary>
    public interface IToolModel
    {
        event ProgressChangedEventHandler RefreshFeatureListBegin;
        event EventHandler<FeatureEventArgs> RefreshFeatureListProgressChanged;
        event EventHandler<RefreshFeatureListCompletedEventArgs> RefreshFeatureListCompleted;
        event ProgressChangedEventHandler RefreshBorrowListCompleted;
        event EventHandler SearchPathChanged;
        event EventHandler UpdateServerStatusCompleted;
        event EventHandler<BorrowEventArgs> BorrowStarted;
        event EventHandler<BorrowEventArgs> BorrowCompleted;
        event EventHandler<BorrowEventArgs> BorrowListCompleted;
        event EventHandler<ReturnEventArgs> ReturnStarted;
        event EventHandler<ReturnEventArgs> ReturnCompleted;
        event EventHandler<ReturnEventArgs> ReturnListCompleted;
        event EventHandler DongleChanged;

        string LocalActivationFolder { get; }
        string HelpDirectory { get; }
        string LogFile { get; }
        string FTACoreVersion { get; }
        string FTABoostVersion { get; }
        string FLEXnetVersion { get; }
        string CMVersion { get; }

        // Activation web service.
        bool IsWSAvailable();
        void QueryActivationWS(ActRequestList requests);
        List<string> RetrieveFromActivationWS(ActRequestList requests, BindingCollection updatedBindings, ref List<string> filesCopied);
        void CanRefreshViaActivationWS(RefreshList list);
        string RefreshViaActivationWS(RefreshList list);
        string RehostViaActivationWS(RehostList list);
        string RehostReceiptViaActivationWS(IList<RehostReceipt> receipts);
        void AutomaticRenewalNotificationInfo(string activationName, string serialNumber);

        // Activations of this computer.
        RefreshList GetRefreshList();
        RefreshList GetImportedRefreshList(TransportFile transport);
        RefreshList GetCMActivationsForThisSN(string serialNumber);
        IEnumerable<IGrouping<object, RefreshInfo>> GetSortedListOfRefreshableItems(RefreshList list, bool includeUnrefreshable);
        RehostList GetRehostList();
        void AdjustUsedQuantiesForFNP(RehostList list);
        BindingCollection GetBindings();
        void ResetBindingCache();

        // Features, borrows and returns.
        bool RefreshFeatureListAsync();
        List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature);
        List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature);
        DateTime? GetBorrowStart(FeatureInfo feature);
        void BorrowListAsync(List<FeatureInfo> features, BorrowParameters borrowParameters);
        void BorrowListAsyncCancel();
        void ReturnListAsync(List<FeatureInfo> features);
        void ReturnListAsyncCancel();

        // Licence files and the search path.
        Dictionary<string, MoveStrategy> GetLicenseFilesForThisComputer(string folder);
        bool DoAllFilesExistInActivationFolder(IEnumerable<string> fileSpecs);
        string MoveActivationFile(string fileName, string sourceFolder, string destinationFolder);
        string CopyActivationFile(string fileName, string sourceFolder, string destinationFolder);
        void ImportCodeMeterUpdateFile(string folder, string fileName);
        string ImportCmLicenseUpdate(string data);
        string WriteActivationFile(string fileName, string data);
        List<string> RehostPath();
        IEnumerable<string> GetFnpActivationFilesAtPath(string folder);
        PathList GetSearchPathCopy();
        void WriteSearchPath(PathList searchPath);

        // Licence servers.
        void UpdateServerStatusAsync(string serverName);
        ServerStatus GetFNPServerStatus();
        ServerStatus GetCMServerStatus();
        void ServerRestartCodeMeterAsync(bool? serveOnLan);
        void ServerStartAsync();
        void ServerStopAsync();
        void ServerRefreshAsync(bool runAsServer);
        void ConfigureCMServer(bool secureServer);
        void ConfigureAutoRenewal(bool autoRenewalEnabled);
        void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes);

        void Shutdown();
    }
}
