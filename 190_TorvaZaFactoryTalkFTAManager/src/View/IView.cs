/*
 * Declares what the presenter asks of the main window: feature list facades, borrowed-feature
 * display, a progress dialog, page navigation and help. IListFacade is the row-level surface that
 * ListPresentationModel edits by index.
 */
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    public delegate string BrowseTextHandler(string initText);

    public interface IView
    {
        Control InvocationControl { get; }
        void SetRefreshFeaturesEnabled(bool shouldEnable);
        void SetBorrowedFeatures(List<FeatureInfo> features);
        IListFacade<FeatureInfo> ListBorrow { get; }
        IListFacade<FeatureInfo> ListFindActivations { get; }
        void ProgressFormCreate(string caption);
        void ProgressFormIndeterminateCreate(string caption, String initialStatus);
        void ProgressFormShowModal();
        void ProgressFormWaitForLoad();
        bool ProgressFormUserCanceled { get; }
        void ProgressFormReportProgress(string message, int percentDone);
        void ProgressFormUpdateProgress(string message);
        void ProgressFormAddResult(string result);
        void ProgressFormClose();
        void NavigateToPage(PageID page);
        void ShowHelp(string helpFile);
    } // interface IView

    public interface IListFacade<TItem> // note: there are special requirements for insertions, updates, and removals in the facade - they need to be sort-stable.
        where TItem : class
    {
        /// <summary>
        /// ListPresentationModel passes the same index it used on its own items list, so the
        /// facade's rows must stay in step with that list position for position.
        /// </summary>
        void InsertAtIndex(int index, TItem item);
        void RemoveAtIndex(int index);
        void UpdateAtIndex(int index, TItem item);
        void Clear();
    }
}
