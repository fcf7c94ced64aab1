/*
 * Presents one peripheral's identity card. It holds a PeripheralIdentityViewModel, and on each
 * Loaded event it makes that model the data context and builds child views for name, description,
 * revision, drive rating, electronic keying, optional peripherals and mode selection. It shows or
 * hides their headers depending on which sub-view-models exist and whether the peripheral is
 * multi-drive. The m_isLoaded flag is set only at the end of Loaded and gates HasValidationErrors,
 * whose result the card's Collapsed handler stores in IsExpanderValid. Expanding the card reads
 * that value back: an invalid card sends focus to the first child with errors through SetFocus,
 * and a valid one sends it to a first editable field through SetFirstElementFocus.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using LORLEVEX.DrivePresentationModels.ViewModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.PeripheralViewModels;

namespace LORLEVEX.WpfViews.PeripheralViews
{
   public partial class PeripheralIdentityViewControl : IValidationState, ISetFocus
   {
      #region Private Members

      /// <summary>
      /// Copied from the view model's IsFocused whenever a non-null data context is set; Loaded
      /// reads it to decide whether to focus the card.
      /// </summary>
      private bool m_hasFocus;
      /// <summary>
      /// Set once SetFirstElementFocus has run, so focus moves only once per expand; cleared on
      /// Loaded, on a valid expand and when focus leaves the card entirely.
      /// </summary>
      private bool m_firstElementFocused;
      /// <summary>
      /// Same instance as PeripheralIdentityViewModel; it becomes the data context only in Loaded.
      /// </summary>
      private readonly PeripheralIdentityViewModel m_viewModel;
      /// <summary>
      /// True only after Loaded has built the child views; until then HasValidationErrors reports
      /// no errors because the child views it queries have no content yet.
      /// </summary>
      private bool m_isLoaded;

      #endregion

      /// <summary>
      /// Sets up no view model, event handlers or XAML content.
      /// </summary>
      public PeripheralIdentityViewControl()
      {
      }

      public PeripheralIdentityViewControl(PeripheralIdentityViewModel peripheralIdentityViewModel)
      {
         m_viewModel = peripheralIdentityViewModel;
         // The data context stays null until Loaded assigns the view model, so bindings resolve
         // only once the control is loaded.
         DataContext = null;
         Loaded += PeripheralIdentityViewControl_Loaded;
         Unloaded += This_Unloaded;
         DataContextChanged += PeripheralIdentityViewControl_DataContextChanged;
         
         // Named elements such as PeripheralCard exist only after InitializeComponent, so the card
         // handlers are attached after it.
         InitializeComponent();
         PeripheralIdentityViewModel = peripheralIdentityViewModel;
         PeripheralCard.Expanded += PeripheralCard_Expanded;
         PeripheralCard.Collapsed += PeripheralCard_Collapsed;
         PeripheralCard.LostFocus += PeripheralCard_LostFocus;

         // Gives UI automation a name taken from the peripheral's PeripheralMove.Name.
         AutomationProperties.SetName(this, m_viewModel.PeripheralMove.Name);
      }

      private void PeripheralCard_Collapsed(object sender, RoutedEventArgs e)
      {
         // Collapsing before Loaded leaves IsExpanderValid unchanged.
         if (IsLoaded)
         {
            //If the validation state has changed update
            PeripheralIdentityViewModel.IsExpanderValid = !HasValidationErrors();
         }
      }

      private void PeripheralCard_Expanded(object sender, RoutedEventArgs e)
      {
         // An invalid card sends focus to the first child reporting errors; a valid one clears the
         // once-only flag so that the first editable field is focused again.
         if (!PeripheralIdentityViewModel.IsExpanderValid)
         {
            SetFocus();
         }
         else
         {
            m_firstElementFocused = false;
            SetFirstElementFocus();
         }
      }

      private void PeripheralCard_LostFocus(object sender, RoutedEventArgs e)
      {
         // Focus moving between elements inside the card keeps the flag set; it is cleared only
         // when neither mouse capture nor keyboard focus is within the card.
         if (!PeripheralCard.IsMouseCaptureWithin && !PeripheralCard.IsKeyboardFocusWithin)
         {
            m_firstElementFocused = false;
         }
      }

      /// <summary>
      /// Picks one field by priority: the name view when multi-drive with IsNameEnabled false;
      /// otherwise the port selector when port swapping is off, the selector is editable and there
      /// are at least two data ports; otherwise the revision major selector. The flag is set even
      /// if no branch applies, so nothing is retried until it is cleared.
      /// </summary>
      private void SetFirstElementFocus()
      {
         if (!m_firstElementFocused)
         {
            var viewModel = m_viewModel;
            if (NameView.Content.IsNotNull() && !viewModel.IsNameEnabled && viewModel.IsMultiDrive)
            {
               ((DefaultNameView)NameView.Content).SetFocus();
            }
            else if (!viewModel.IsPortSwapEnabled && !PortValue.IsReadOnly && viewModel.PeripheralDataPorts.AtLeastXElements(2))
            {
               PortValue.Focus();
            }
            else if (RevisionView.Content.IsNotNull())
            {
               ((DefaultRevisionView)RevisionView.Content).IsSelectedMajorFocused = true;
            }
            m_firstElementFocused = true;
         }
      }

      private void PeripheralIdentityViewControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         //Handles a potential race condition where the Loaded event is fired after the PeripheralCard IsExpanded is bound.
         if (DataContext != null)
         {
            // Setting DataContext at the start of Loaded raises this handler before Loaded checks
            // m_hasFocus, so that check sees IsFocused as of loading.
            m_hasFocus = m_viewModel.IsFocused;
         }
      }
      /// <summary>
      /// Runs on every Loaded event, so each load rebuilds every child view and assigns it again.
      /// </summary>
      private void PeripheralIdentityViewControl_Loaded(object sender, RoutedEventArgs e)
      {
         DataContext = m_viewModel;
         m_firstElementFocused = false;
         // Returning here skips building the child views and leaves m_isLoaded unset.
         if (PeripheralIdentityViewModel.IsNull())
         {
            return;
         }

         if (PeripheralIdentityViewModel.NameViewModel.IsNotNull())
         {
            NameView.Content = DefaultNameView.BuildDefaultNameView(PeripheralIdentityViewModel.NameViewModel, new EventScopes(), 
                PeripheralIdentityViewModel.FrameworkModalEventScope);
            // The name view is shown only for multi-drive peripherals and its header is left as it
            // is; without a NameViewModel the header is hidden instead.
            if (PeripheralIdentityViewModel.Model.PeripheralData.IsMultiDrive)
            {
               NameView.Visibility = Visibility.Visible;
            }
            else
            {
               NameView.Visibility = Visibility.Collapsed;
            }
            ((DefaultNameView)NameView.Content).IsReadOnly = false;
         }
         else
         {
            NameHeader.Visibility = Visibility.Collapsed;
         }

         if (PeripheralIdentityViewModel.DescriptionViewModel.IsNotNull())
         {
            DescriptionView.Content = DefaultDeviceDescriptionView.BuildDefaultDeviceDescriptionView(PeripheralIdentityViewModel.DescriptionViewModel,
                new EventScopes(), PeripheralIdentityViewModel.FrameworkModalEventScope);
            if (PeripheralIdentityViewModel.Model.PeripheralData.IsMultiDrive)
            {
               DescriptionView.Visibility = Visibility.Visible;
            }
            else
            {
               DescriptionView.Visibility = Visibility.Collapsed;               
            }
            ((DefaultDeviceDescriptionView)DescriptionView.Content).IsReadOnly = false;
         }
         else
         {
            DescriptionView.Visibility = Visibility.Collapsed;
         }

         if (PeripheralIdentityViewModel.RevisionViewModel.IsNotNull())
         {
            RevisionView.Content = DefaultRevisionView.BuildRevisionView(PeripheralIdentityViewModel.RevisionViewModel, 
                new EventScopes(), PeripheralIdentityViewModel.FrameworkModalEventScope);
            RevisionHeader.Visibility = Visibility.Visible;
            ((DefaultRevisionView)RevisionView.Content).IsReadOnly = false;
            // On a multi-drive primary module the revision is shown, but its major and minor
            // selectors are disabled; drive rating and electronic keying follow the same rule
            // below.
            if (PeripheralIdentityViewModel.Model.PeripheralData.IsMultiDrive && PeripheralIdentityViewModel.Model.IsPrimaryModule)
            {
               ((DefaultRevisionView)RevisionView.Content).IsSelectedMajorEnabled = false;
               ((DefaultRevisionView)RevisionView.Content).IsSelectedMinorEnabled = false;
            }
         }
         else
         {
            RevisionHeader.Visibility = Visibility.Collapsed;
         }
         if(PeripheralIdentityViewModel.DriveRatingViewModel.IsNotNull())
         {
            DriveRatingView.Content = DefaultDriveRatingView.BuildDefaultDriveRatingView(PeripheralIdentityViewModel.DriveRatingViewModel, 
                new EventScopes(), PeripheralIdentityViewModel.FrameworkModalEventScope);
            DriveRatingLabel.Visibility = Visibility.Visible;
            ((DefaultDriveRatingView)DriveRatingView.Content).IsReadOnly = false;
            if(PeripheralIdentityViewModel.Model.PeripheralData.IsMultiDrive && PeripheralIdentityViewModel.Model.IsPrimaryModule)
            {
               ((DefaultDriveRatingView) DriveRatingView.Content).IsSelectedDriveRatingEnabled = false;
            }
         }else
         {
            DriveRatingLabel.Visibility = Visibility.Collapsed;
         }
         if (PeripheralIdentityViewModel.ElectronicKeyingViewModel.IsNotNull())
         {
            ElectronicKeyingView.Content = DefaultElectronicKeyingView.BuildDefaultElectronicKeyingView(PeripheralIdentityViewModel.ElectronicKeyingViewModel,
                new EventScopes(), Guid.Empty);
            ElectronicKeyingHeader.Visibility = Visibility.Visible;
            ((DefaultElectronicKeyingView)ElectronicKeyingView.Content).IsReadOnly = false;
            if (PeripheralIdentityViewModel.Model.PeripheralData.IsMultiDrive && PeripheralIdentityViewModel.Model.IsPrimaryModule)
            {
               ((DefaultElectronicKeyingView)ElectronicKeyingView.Content).IsElectronicKeyingEnabled = false;
            }
         }
         else
         {
            ElectronicKeyingHeader.Visibility = Visibility.Collapsed;
         }
         //set optional peripherals view
         OptionalPeripheralControl.Content = OptionalPeripheralView.BuildOptionalPeripheralView(PeripheralIdentityViewModel.OptionalPeripheralVM,
                new EventScopes(), PeripheralIdentityViewModel.FrameworkModalEventScope);

         if (m_hasFocus)
         {
            PeripheralCard.Focus();
         }

         // Mode selection has no header to hide; when its view model is null the view keeps its
         // current content.
         if (PeripheralIdentityViewModel.ModeSelectViewModel.IsNotNull())
         {
            ModeSelectView.Content = DefaultModeSelectComboBoxView.BuildDefaultModeSelectCbView(PeripheralIdentityViewModel.ModeSelectViewModel, new EventScopes(),
                PeripheralIdentityViewModel.FrameworkModalEventScope);
         }

         // Builds the optional peripheral view again when its view model exists, or hides its
         // header when it does not.
         DisplayOptionalPeripheralHeader();

         // Set last, so HasValidationErrors and HasBeenLoaded report loading only after the child
         // views are built.
         m_isLoaded = true;
         HasBeenLoaded = m_isLoaded;
      }

      private void DisplayOptionalPeripheralHeader()
      {
         if (PeripheralIdentityViewModel.OptionalPeripheralVM.IsNotNull())
         {
            AddOptionalPeripheralView();
         }
         else
         {
            OptionalPeripheralHeader.Visibility = Visibility.Collapsed;
         }
      }

      void AddOptionalPeripheralView()
      {
         OptionalPeripheralControl.Content = OptionalPeripheralView.BuildOptionalPeripheralView(PeripheralIdentityViewModel.OptionalPeripheralVM, 
             new EventScopes(), 
             PeripheralIdentityViewModel.FrameworkModalEventScope);
      }

      private void This_Unloaded(object sender, RoutedEventArgs e)
      {
         // Unhooks the DataContext so that clean-up (including event de-registration) can be done.
         DataContext = null;
      }

      #region IValidationState Members
      public bool HasValidationErrors()
      {
         bool hasErrors = false;

         // Before the first Loaded the child views have no content, so no errors are reported.
         if (!m_isLoaded)
         {
            return false;
         }

         // Name and description are counted only when the view model's IsMultiDrive is true.
         if (PeripheralIdentityViewModel.NameViewModel.IsNotNull() && PeripheralIdentityViewModel.IsMultiDrive)
         {
            // Because |= does not short-circuit, every present child is queried even after an
            // error is found.
            hasErrors |= ((DefaultNameView)NameView.Content).HasValidationErrors();
         }

         if(PeripheralIdentityViewModel.DescriptionViewModel.IsNotNull() && PeripheralIdentityViewModel.IsMultiDrive)
         {
            hasErrors |= ((DefaultDeviceDescriptionView)DescriptionView.Content).HasValidationErrors();
         }

         if (PeripheralIdentityViewModel.RevisionViewModel.IsNotNull())
         {
            hasErrors |= ((DefaultRevisionView)RevisionView.Content).HasValidationErrors();
         }

         if (PeripheralIdentityViewModel.DriveRatingViewModel.IsNotNull())
         {
            hasErrors |= ((DefaultDriveRatingView)DriveRatingView.Content).HasValidationErrors();
         }
         if(PeripheralIdentityViewModel.ElectronicKeyingViewModel.IsNotNull())
         {
            hasErrors |= ((DefaultElectronicKeyingView)ElectronicKeyingView.Content).HasValidationErrors();
         }

         // The view model's own IsInvalid is combined with the child results; for example, all
         // children clean and IsInvalid true gives true.
         hasErrors |= PeripheralIdentityViewModel.IsInvalid;

         return hasErrors;
      }
      #endregion
      /// <summary>
      /// Mirrors m_isLoaded; Unloaded does not clear it.
      /// </summary>
      public bool HasBeenLoaded { get; private set; }
      #region ISetFocus Members

      /// <summary>
      /// Checks children in the order name, description, revision, drive rating, electronic keying
      /// and focuses the first one reporting errors. The first four branches return at once, while
      /// the electronic keying branch and the no-error case both go on to call the view model's
      /// SetFocus.
      /// </summary>
      public void SetFocus()
      {
         if (PeripheralIdentityViewModel.NameViewModel.IsNotNull() && ((DefaultNameView)NameView.Content).HasValidationErrors())
         {
            ((DefaultNameView)NameView.Content).SetFocus();
            return;
         }
         else if (PeripheralIdentityViewModel.DescriptionViewModel.IsNotNull() && ((DefaultDeviceDescriptionView)DescriptionView.Content).HasValidationErrors())
         {
            ((DefaultDeviceDescriptionView)DescriptionView.Content).SetFocus();
            return;
         }
         else if (PeripheralIdentityViewModel.RevisionViewModel.IsNotNull() && ((DefaultRevisionView)RevisionView.Content).HasValidationErrors())
         {
            ((DefaultRevisionView)RevisionView.Content).SetFocus();
            return;
         }
         else if (PeripheralIdentityViewModel.DriveRatingViewModel.IsNotNull() && ((DefaultDriveRatingView)DriveRatingView.Content).HasValidationErrors())
         {
            ((DefaultDriveRatingView)DriveRatingView.Content).SetFocus();
            return;
         }
         else if (PeripheralIdentityViewModel.ElectronicKeyingViewModel.IsNotNull() && ((DefaultElectronicKeyingView)ElectronicKeyingView.Content).HasValidationErrors())
         {
            ((DefaultElectronicKeyingView)ElectronicKeyingView.Content).SetFocus();
         }         
         PeripheralIdentityViewModel.SetFocus();
      }

      #endregion
      #region Public Properties
      public PeripheralIdentityViewModel PeripheralIdentityViewModel { get; private set; }
      #endregion
   }
}
