/*
 * Declares the operations behind user actions in the manager. These cover read-only folder and
 * version strings, folder browsing and text editing, feature borrow and return, server status and
 * control, search paths and license file moves, activation requests and data files, rehost and
 * refresh flows, and server configuration. Windows Forms owner windows are passed in wherever the
 * handler may open UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTAManager.View;
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    public interface IUserActionHandler
    {
        /// <summary>
        /// The five read-only strings give a folder path and four version texts; the interface has
        /// no setter, so only the implementation decides their values.
        /// </summary>
        string LocalActivationFolder { get; }
        string FTACoreVersion { get; }
        string FTABoostVersion { get; }
        string FLEXnetVersion { get; }
        string CMVersion { get; }
        string GetDefaultDataFileLocation();
        /// <summary>
        /// Parameters of type IWin32Window carry the owner window, so any dialog the implementation
        /// opens can be parented to the calling form.
        /// </summary>
        void OnBrowseActivationDirectory(IWin32Window parentForm);
        void OnBrowseDirectory(IWin32Window parentForm, string folder);
        void OnEditTextFile(IWin32Window parentForm, string folder, string file);
        void OnViewDiagnostics(IWin32Window parentForm);
        List<ConcurrentFeatureDetail> GetInUseDetails(FeatureInfo feature);
        List<ConcurrentFeatureDetail> GetBorrowDetails(FeatureInfo feature);
        /// <summary>
        /// Returns a nullable DateTime, so callers must handle the case where no borrow start value
        /// comes back.
        /// </summary>
        DateTime? GetBorrowStart(FeatureInfo feature);
        void OnFeatureBorrowRequested();
        void OnFeatureReturnRequested(List<FeatureInfo> features);
        void OnSetBorrows(IWin32Window parentForm, List<FeatureInfo> list);
        /// <summary>
        /// Borrow hours are plain ints; nothing in the interface ties the value given to
        /// OnSetBorrowHours to the maximum from OnGetMaxBorrowHours.
        /// </summary>
        int OnGetMaxBorrowHours();
        int GetHoursToExpiry(DateTime? date);
        int OnGetBorrowHours();
        void OnSetBorrowHours(int value);
        List<FeatureInfo> OnGetSuccessfulBorrows();
        List<FeatureInfo> OnGetSuccessfulReturns();
        void OnFeatureRefreshRequested();
        void OnCMWebAdmin();
        ServerStatus OnFNPServerGetStatus();
        ServerStatus OnCMServerGetStatus();
        void OnServerStartRequested();
        void OnServerStopRequested();
        void OnServerRefreshRequested(bool bRunAsServer);
        /// <summary>
        /// serveOnLan defaults to null; C# compiles optional defaults into each call site, so
        /// changing the default here affects callers only after they are rebuilt.
        /// </summary>
        void RestartCodeMeter(bool? serveOnLan = null);
        void OnNavigationRequest(PageID pageID);
        void OnHelpRequest(List<PageID> context);
        void OnLearnMoreRequest(List<PageID> context);
        /// <summary>
        /// SearchPath has no setter; a whole PathList is written back through SaveSearchPath
        /// instead.
        /// </summary>
        PathList SearchPath { get; }
        void SaveSearchPath(PathList searchPath);
        void OnMergeLocalPathsToDefault();
        void RequestServerStatusUpdate(string serverName);
        void SetActivationFileDestinationToDefault();
        void SetActivationFileDestinationToDrive(string driveLetter);
        void OnMoveToDefaultFrom(string sourcePath);
        void StartIncomingLicenseFileSearch();
        Dictionary<string, string> MoveFileResults { get; }
        string GetActivationFileDestination();
        void OnResetActivationRequestList();
        void OnAddActivationInfoRequest();
        void OnRemoveActivationInfoRequest(ActRequestList objectsToRemove);
        void OnBindingRefreshRequest();
        BindingInfo BindingInfoForText(string bindingText);
        bool OnQueryWebService();
        ActRequestList OnGetActivationRequestList();
        List<string> OnGetActivationFileList();
        bool OnRequestActivationsFromWebService();
        void OnSetDataFileName(string fileName);
        void OnSetDataFilePath(string filePath);
        BindingCollection OnReadDataFile(bool errorOnNotFound);
        void OnWriteDataFile(BindingCollection list);
        void OnBrowseDataFileDirectory(IWin32Window parentForm);
        string OnGetDataFileSpec();
        /// <summary>
        /// canChangeDefaultDestination is an out parameter, so every implementation must assign it
        /// on each return path and callers always receive a value.
        /// </summary>
        BindingDestination GetDefaultDestination(BindingInfo binding, ProductVersionItem selectedVersion, BindingList<BindingDestination> destinationList, IList<BindingDestination> availableDestinations, out bool canChangeDefaultDestination);
        BindingInfo GetBinding(BindingInfo currentBinding, BindingCollection bindings, IEnumerable<ProductVersionItem> productVersionItems, ProductVersionItem selectedVersionItem);
        void OnResetRehost();
        RehostData OnImportRehostData(IWin32Window parentForm, string fileSpec);
        void OnSetRehostConnectionType(ConnectionType connectionType);
        ConnectionType OnGetRehostConnectionType();
        RehostList OnGetRehostList();
        RehostResult OnRehost(IWin32Window parentForm, RehostList rehostList);
        RefreshList OnGetRefreshList();
        RefreshResult OnRefresh(RefreshList refreshList);
        /// <summary>
        /// Groupings are keyed by object, so the signature fixes no key type and callers can only
        /// treat keys as object or cast them.
        /// </summary>
        IEnumerable<IGrouping<object, RefreshInfo>> OnGetSortedListOfRefreshableItems(RefreshList refreshList);
        RefreshList OnGetRefreshResults();
        RehostResult OnRehostReceipts(IWin32Window parentForm, IList<RehostReceipt> rehostReceipts);
        RehostList OnGetRehostResults();
        IEnumerable<RehostReceipt> OnGetRehostReceiptResults();
        bool OnImportUpdatesFromTransportFile(IWin32Window parentForm);
        List<UpdateResult> UpdateResults { get; }
        string OnGetRehostTransportFile();
        void OnSetRehostTransportFile(string fileSpec);
        bool OnUpdateRehostDataInTransportFile(IWin32Window parentForm);
        bool OnUpdatesExist();
        bool IsWSAvailable();
        void ConfigureCMServer(bool secureServer);
        void ConfigureAutoRenewal(bool autoRenewalEnbled);
        void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes);
    } // interface IUserActionHandler
}
