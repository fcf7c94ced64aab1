/*
 * Hosts the dynamic features page. It builds a DynamicFeaturesViewModel from the repository, binds
 * to that view model's collection of per-peripheral views and uses itself as the data context. The
 * dirty, validation and focus queries walk that collection and treat each item as a
 * DefaultDynamicPeripheralView. A command opens the needs-more-options view as a blocking modal
 * dialog through the framework passed to the constructor.
 */
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Framework.UI;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViews;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Interaction logic for DefaultDynamicFeaturesView.xaml
    /// </summary>
    public partial class DefaultDynamicFeaturesView : UserControl, IValidationState, ISetFocus, IDirtyState, IUDCHelp
    {
        #region Fields
        private IEventScopes m_eventScopes;
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;
        /// <summary>
        /// Latches to true once any peripheral reports dirty, and nothing in this class resets it.
        /// </summary>
        private bool m_isDirty;
        private UDCFramework m_udcFramework;
        #endregion

        #region Commands
        public ICommand ShowNeedsMoreOptions { get; private set; }
        #endregion
        #region Properties
        public IDynamicFeaturesViewModel DynamicFeaturesViewModel { get; private set; }
        /// <summary>
        /// Holds the same collection instance as the view model, so clearing and re-adding there
        /// shows up here without reassigning this property.
        /// </summary>
        public ObservableCollection<UserControl> DynamicPeripherals { get; set; }
        #endregion

        #region Constructors
        public DefaultDynamicFeaturesView(ModelRepository repository, Guid frameworkModalEventScope, UDCFramework framework)
        {
            // The handler is attached first because the XAML is built when the control loads, not
            // in this constructor.
            Loaded += DefaultDynamicFeaturesView_Loaded;
            m_udcFramework = framework;
            m_repository = repository;
            m_eventScopes = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;

            ShowNeedsMoreOptions = new RelayCommand(NeedsMoreOptions);
            // Always null at this point, so every construction creates a new view model.
            if (DynamicFeaturesViewModel == null)
            {
                DynamicFeaturesViewModel = new DynamicFeaturesViewModel(m_repository);
            }

            DynamicPeripherals = DynamicFeaturesViewModel.DynamicPeripherals;
            // The control binds to itself, so XAML paths go through DynamicFeaturesViewModel and
            // DynamicPeripherals.
            DataContext = this;
        }

        #endregion

        #region Event Handlers

        private void DefaultDynamicFeaturesView_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeComponent();
            HasBeenLoaded = true;
        } 
        #endregion

        #region Methods
        private void NeedsMoreOptions(object obj)
        {
            // The dialog's core view gets a new framework instance, while the blocking request
            // goes through the framework handed to this view.
            UDCFramework udcFramework = new UDCFramework();
            UDCModalDialog dialog = new UDCModalDialog(new DefaultNeedsMoreOptionsView(m_repository, m_frameworkModalEventScope, udcFramework), m_frameworkModalEventScope);
            dialog.IsDialogBorderOn = false;

            // Requests a fixed width of 400 with the fitted-with-position blocking mode.
            IBlockingItem b = new BlockingItem()
            {
                BlockingContent = udcFramework.CreateUDCCoreView(dialog),
                Width = 400.0,
                Mode = BlockingMode.FittedWithPosition,
                VerticalScreenPosition = 0.4
            };

            m_udcFramework.BlockModal(b);
        } 
        #endregion

        #region IDirtyState Members

        public bool IsDirty()
        {
            // Once m_isDirty is true the loop is skipped and true is returned at once. A null or
            // empty collection leaves the result false.
            if (DynamicPeripherals.IsNotNull() && !m_isDirty)
            {
                foreach (UserControl control in DynamicPeripherals)
                {
                    // Every item must be a DefaultDynamicPeripheralView, or this cast throws
                    // InvalidCastException.
                    if (((DefaultDynamicPeripheralView)control).IsDirty)
                    {
                        m_isDirty = true;
                    }
                }
            }

            return m_isDirty;
        }

        #endregion
        #region IValidationState Members

        public bool HasValidationErrors()
        {
            if (DynamicPeripherals.IsNotNull())
            {
                foreach (UserControl control in DynamicPeripherals)
                {
                    // Returns at the first peripheral that has errors.
                    if (((DefaultDynamicPeripheralView)control).HasErrors)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
        #region IAutoMiniPageLayoutViewModel Members

        public bool HasBeenLoaded { get; private set; }
        #endregion
        #region IUDCHelp Members

        public string HelpTopic
        {
            get { return "DeviceDefinition_DynamicFeatures"; }
        }

        #endregion

        #region ISetFocus Members

        public void SetFocus()
        {
            if (DynamicPeripherals.IsNotNull())
            {
                // Unlike validation, this does not stop early: each peripheral with errors is
                // asked to take focus, in collection order.
                foreach (DefaultDynamicPeripheralView control in DynamicPeripherals)
                {
                    if (control.HasErrors)
                    {
                        control.SetFocus();
                    }
                }
            }
        }

        #endregion
    }
}
