/*
 * A connection page that creates its view model on the first Loaded event and binds it. It drops
 * the binding on Unloaded and keeps the view model, so edits survive a reload. Validation and
 * focus come from the connection views the view model exposes. Dirty checks, validation and save
 * all do nothing until the page has loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class DefaultConnectionPageLayoutView : UserControl, IPageLayoutView, IPageTitle, IUDCHelp
    {
        ModelRepository m_modelRepository;
        Guid m_frameworkModalEventScope;

        public IConnectionPageLayoutViewModel ViewModel { get; set; }

        public string PageTitle => Properties.Resources.Safety_Connection;

        public DefaultConnectionPageLayoutView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            InitializeComponent();
            m_modelRepository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // Bindings stay empty until Loaded supplies the view model.
            DataContext = null;
            Loaded += DefaultConnectionPageLayoutView_Loaded;
            Unloaded += This_Unloaded;
        }

        void DefaultConnectionPageLayoutView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is reused across reloads, but LoadComponentViewModelData runs on
            // every load.
            if (ViewModel == null)
                ViewModel = new DefaultConnectionPageLayoutViewModel(m_modelRepository, m_frameworkModalEventScope);
            DataContext = ViewModel;
            ViewModel.LoadComponentViewModelData();
        }

        void This_Unloaded(object sender, RoutedEventArgs e) => DataContext = null;

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public static List<Type> HasPresentationModelTypes() =>
            new List<Type>
            {
                typeof (IUnicastStatus),
                typeof (IModuleInhibitedStatus),
                typeof (IFaultedStatus),
                typeof (IControlNetStatus),
                typeof (IConnections)
            };

        public bool IsDirty() => ViewModel != null && ViewModel.IsDirty();

        public bool HasValidationErrors()
        {
            if (ViewModel == null) return false;

            var viewList = new List<UserControl>();

            // Every item must be a UserControl, because the foreach cast throws
            // InvalidCastException otherwise.
            foreach (UserControl connectionView in ViewModel.ConnectionViews)
                viewList.Add(connectionView);

            foreach (var view in viewList)
            {
                // Views that do not implement IValidationState are treated as valid.
                var validationState = view as IValidationState;
                if (validationState.IsNotNull() && validationState.HasValidationErrors())
                    return true;
            }

            return false;
        }

        public bool HasBeenLoaded => true;
        public string HelpTopic => "DeviceDetails_Connection";

        public void SetFocus() =>
            ((ConnectionCollectionView.ItemsSource as IEnumerable)?.OfType<IValidationState>().FirstOrDefault(a => a.HasValidationErrors()))?.SetFocus();

        public void SaveViewModelData()
        {
            if (ViewModel != null)
            {
                ViewModel.SubmitComponentViewModelData();
            }
        }
    }
}
