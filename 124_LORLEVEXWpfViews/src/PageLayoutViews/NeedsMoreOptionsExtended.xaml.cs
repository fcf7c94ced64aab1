/*
 * Shows the needs-more-options page, bound to itself. One constructor casts a given dashboard view
 * model. The other takes a repository and creates the view model later, on Loaded or on the first
 * read of MajorRevision. MajorRevision builds a revision view from the revision view model and
 * joins its major options into a comma-separated string. A button starts a process for a fixed
 * download address.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.WpfViews.PageLayoutViews;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System.Collections.Generic;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class NeedsMoreOptionsExtended : UserControl
    {
        private ModelRepository m_repository;
        private IEventScopes m_eventScopes;
        private Guid m_frameworkModalEventScope;
        public INeedsMoreOptionsViewModel NeedsMoreOptionsViewModel { get; set; }
        public NeedsMoreOptionsExtended(IDashboardPageLayoutViewModel viewModel, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            // The cast throws InvalidCastException if the dashboard view model is not an
            // INeedsMoreOptionsViewModel. This constructor sets neither the repository nor the
            // event scopes, so MajorRevision passes null event scopes.
            NeedsMoreOptionsViewModel = (INeedsMoreOptionsViewModel)viewModel;
            m_frameworkModalEventScope = frameworkModalEventScope;
            DataContext = this;
        }
        public NeedsMoreOptionsExtended(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.Loaded += NeedsMoreOptionsViewExtended_Loaded;
            this.Unloaded += NeedsMoreOptionsViewExtended_Unloaded;
            m_repository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_eventScopes = m_repository.Get<IEventScopes>();
            this.InitializeComponent();
            this.DataContext = this;
        }

        private void NeedsMoreOptionsViewExtended_Unloaded(object sender, RoutedEventArgs e)
        {
            // Both handlers are removed on the first unload, so a later reload does not run the
            // Loaded handler.
            this.Loaded -= NeedsMoreOptionsViewExtended_Loaded;
            this.Unloaded -= NeedsMoreOptionsViewExtended_Unloaded;
        }

        private void NeedsMoreOptionsViewExtended_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is created only if it is missing. MajorRevisionsHelper does the same,
            // so whichever runs first creates it.
            if (NeedsMoreOptionsViewModel == null)
            {
                NeedsMoreOptionsViewModel = new NeedsMoreOptionsViewModel(m_repository);
            }
        }

        private void Btn_DownloadCenter_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://downloads.example/esd/download.aspx?downloadid=addonprofiles");
        }

        public string MajorRevision
        {
            // The getter does its work on every read and builds a new DefaultRevisionView each
            // time.
            get { return MajorRevisionsHelper(); }
        }
        private string MajorRevisionsHelper()
        {
            if (NeedsMoreOptionsViewModel == null)
            {
                NeedsMoreOptionsViewModel = new NeedsMoreOptionsViewModel(m_repository);
            }

            DefaultRevisionView drv = new DefaultRevisionView(NeedsMoreOptionsViewModel.RevisionViewModel, m_eventScopes, m_frameworkModalEventScope);
            IEnumerable<int> majors = drv.MajorOptions;
            // For example, majors 1, 2, 3 give "1, 2, 3", and no majors give an empty string.
            string majorRevText = string.Join(", ", majors);
            return majorRevText;
            
        }
    }
}
