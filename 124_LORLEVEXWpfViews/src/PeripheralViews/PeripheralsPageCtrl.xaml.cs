/*
 * Hosts the peripherals page over a PeripheralsPageViewModel, passing validation, dirty-state and
 * focus requests straight to it and supplying a fixed page title and help topic. The constructor
 * wires three things: a DataContextChanged handler that subscribes to the view model's
 * PropertyChanged, a dispatcher callback that marks the page as loaded, and a ModelChanged handler
 * that copies the peripheral collection's IsAddPeripheralEnabled onto the page view model. When
 * the focused peripheral changes, the page scrolls the SwapExpander holding keyboard focus into
 * view.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.WpfViews.PeripheralViewModels;
using RoutedEventArgs = System.Windows.RoutedEventArgs;

namespace LORLEVEX.WpfViews.PeripheralViews
{
   /// <summary>
   /// Interaction logic for PeripheralsPageCtrl.xaml
   /// </summary>
   public partial class PeripheralsPageCtrl : IValidationState, ISetFocus, IDirtyState, IPageTitle, IUDCHelp
   {
      #region Private Members

      /// <summary>
      /// Supplied to the constructor; every interface member reads from it.
      /// </summary>
      private readonly PeripheralsPageViewModel m_peripheralsPageViewModel;

      #endregion
      #region IPageTitle

      public string PageTitle { get { return Properties.Resources.PeripheralsPageLabel; } }

      public string HelpTopic { get { return "DeviceDefinition_Peripherals"; } }
      #endregion

      #region OverRides

      public PeripheralsPageCtrl(PeripheralsPageViewModel peripheralsPageViewModel)
      {
         m_peripheralsPageViewModel = peripheralsPageViewModel;
         // Attached before DataContext is assigned at the end of the constructor, so that
         // assignment reaches the handler and PropertyChanged gets subscribed.
         DataContextChanged += PeripheralageViewControl_DataContextChanged;
         // Queued at Loaded priority, so HasBeenLoaded becomes true only after pending
         // higher-priority dispatcher work such as layout and rendering, not during construction.
         Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)PeripheralPageViewControl_Loaded);
         InitializeComponent();
         m_peripheralsPageViewModel.Peripherals.ModelChanged += Peripherals_ModelChanged;

         DataContext = peripheralsPageViewModel;
      }

      #endregion

      #region Interface Implementation: IValidationState

      public bool HasValidationErrors()
      {
         return !m_peripheralsPageViewModel.IsValid;
      }
      #endregion
      public bool HasBeenLoaded { get; private set; }
      #region Interface Implementation: IDirtyState

      public bool IsDirty()
      {
         return m_peripheralsPageViewModel.IsDirty;
      }
      #endregion

      #region Interface Implementation: ISetFocus

      public void SetFocus()
      {
         m_peripheralsPageViewModel.SetFocus();
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// Walks the children in index order and returns the first match found in any child's
      /// subtree, or default(T) when none matches.
      /// </summary>
      private static T CheckChildrenForFirstInstanceOfType<T>(DependencyObject parent) where T : Visual
      {
         var result = default(T);
         var childrenCount = VisualTreeHelper.GetChildrenCount(parent);

         for (var i = 0; i < childrenCount; i++)
         {
            result = GetFirstInstanceOfType<T>(VisualTreeHelper.GetChild(parent, i));

            if (result != null)
            {
               break;
            }
         }

         return result;
      }

      private static T CheckTreeForFirstInstanceOfType<T>(DependencyObject parent) where T : Visual
      {
         // A node that is itself T wins over its descendants, which makes this a depth-first,
         // pre-order search.
         if (!(parent is T))
         {
            return CheckChildrenForFirstInstanceOfType<T>(parent);
         }

         return parent as T;
      }

      private static T GetFirstInstanceOfType<T>(DependencyObject parent) where T : Visual
      {
         // A null node yields default(T); otherwise the search starts at the node itself.
         return parent == null ? default(T) : CheckTreeForFirstInstanceOfType<T>(parent);
      }

      #endregion

      #region Events
      void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == PeripheralsPageViewModel.s_FocusedPeripheralName)
         {
            // Deferred to Loaded priority, so the lookup uses keyboard focus as it stands after
            // pending higher-priority dispatcher work.
            Dispatcher.BeginInvoke(new Action(() =>
            {
               var focusedControl = Keyboard.FocusedElement as DependencyObject;
               
               // There is nothing to scroll when no element has keyboard focus or the focused
               // element is not a DependencyObject.
               if (focusedControl.IsNull())
               {
                  return;
               }
               var swapExpander = focusedControl.FindAncestor<SwapExpander>();
               if(swapExpander.IsNotNull())
               {
                  swapExpander.BringIntoView();
               }
            }), DispatcherPriority.Loaded);
         }
      }

      #endregion Events
      void PeripheralageViewControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         // Only a PeripheralsPageViewModel gets the PropertyChanged subscription; a null or other
         // data context is ignored.
         var viewModel = e.NewValue as PeripheralsPageViewModel;
         if (viewModel.IsNotNull())
         {
            viewModel.PropertyChanged += Model_PropertyChanged;
         }
      }
      private void PeripheralPageViewControl_Loaded()
      {
         HasBeenLoaded = true;
      }

      private void Peripherals_ModelChanged(object sender, EventArgs e)
      {
         // Keeps the page's add-peripheral flag in step with the collection each time its model
         // changes.
         m_peripheralsPageViewModel.IsAddPeripheralEnabled = m_peripheralsPageViewModel.Peripherals.IsAddPeripheralEnabled;
      }

      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {
         // Asks the view model to place focus once the control has loaded.
         SetFocus();
      }
   }
}
