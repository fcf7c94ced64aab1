/*
 * Names the pages that navigation and help requests refer to: OnNavigationRequest and
 * IView.NavigateToPage take one, while OnHelpRequest and OnLearnMoreRequest take a list as
 * context.
 */
namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    public enum PageID
    {
        /// <summary>
        /// Indentation is only visual grouping; the compiler sees one flat enum numbered from 0 in
        /// declaration order, so OuterTabContainer is 0, HomeContainer 1 and Home 2, and inserting
        /// a member shifts the value of every member after it.
        /// </summary>
        OuterTabContainer,
        HomeContainer,
            Home,
            ManageActivations,
                GetNewActivations,
                    GetNewActivationStep1,
                    GetNewActivationStep2,
                    GetNewActivationStep3,
                    GetNewActivationStep4,
                    GetNewActivationChooseDestination,
                    GetNewActivationChooseInternetNearPhase,
                    GetNewActivationGetDownloadedFilesLocation,
                    GetNewActivationCopyFilesConfirmation,
                    GetNewActivationStepGatherInfo,
                    GetNewActivationStepTechSupport,
                    GetNewActivationStepManualCreate,
                    GetNewActivationStepGetDataFile,
                    GetNewActivationStepGetBindings,
                    GetNewActivationStepCreateDataFile,
                /// <summary>
                /// Rehost's numeric value follows GetNewActivationStepCreateDataFile, so it depends
                /// on how many activation steps are declared before it.
                /// </summary>
                Rehost,
                    RehostDisconnectedStart,
                    RehostSelectActivationsWithInternet,
                    RehostSelectActivationsNearInternet,
                    RehostSelectActivationsNoInternet,
                    RehostGetTransportFileName,
                    RehostEndNoInternet,
                    RehostEndOtherInternet,
                    RehostEndInternetFail,
                    RehostEndInternetSuccess,
                    RehostEndOtherInternetPhase2,
                FindAvailableActivations,
                    BorrowActivations,
                        BorrowSelect,
                        BorrowSetTerm,
                        BorrowResults,
                    ReturnActivations,
                        ReturnSelect,
                        ReturnResults,
            Advanced,
                ManageServer,
                    ConfigCMServer,
                    ConfigAutoRenewal,
                FileAccess,
                ShowBindings,
                ManualRehost,
                Refresh,
                    RefreshSelections,
                    RefreshEndFail,
                    RefreshEndSuccess,
    }
}
