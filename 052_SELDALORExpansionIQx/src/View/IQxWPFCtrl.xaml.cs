/*
 * Code-behind for the IQx configuration view: the constructor binds the given view model as
 * DataContext, and mouse handlers steer the list view's selection and focus. A click inside the
 * list leaves only the item under the pointer selected, loading while not online selects the first
 * item, and a left press inside a closed ComboBox moves focus to the list.
 */
using System.ComponentModel.Composition;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Expansion.IQx.ViewModel;


namespace SELDALOR.Expansion.IQx.View
{
   /// <summary>
   /// Interaction logic for IQxWPFCtrl.xaml
   /// </summary>
   public partial class IQxWPFCtrl : UserControl
   {

      private IQxViewModel _iqxViewModel;

      /// <summary>
      /// constructor
      /// </summary>
      /// <param name="iqxViewModel"></param>
      public IQxWPFCtrl(IQxViewModel iqxViewModel)
      {
         this.InitializeComponent();
         _iqxViewModel = iqxViewModel;
         this.DataContext = _iqxViewModel;
      }

      #region IQxconfig mouse event, clear previous selected item and select changed item
      private void IQxConfig_PreviewMouseDown(object sender, MouseButtonEventArgs e)
      {
         // Only clicks whose source lies inside a ListView change the selection.
         if (((DependencyObject)e.OriginalSource).GetVisualTreeParentOfType<ListView>() != null)
         {
            // Clearing first leaves at most the clicked item selected, and nothing selected when
            // blank list space is clicked.
            IqxListViewControl.SelectedItems.Clear();
            var listViewItem = ((DependencyObject)e.OriginalSource).GetVisualTreeParentOfType<ListViewItem>() as ListViewItem;
            if (listViewItem != null)
            {
               listViewItem.IsSelected = true;
            }
         }
      }

      private void IQxListViewControl_Loaded(object sender, RoutedEventArgs e)
      {
         var viewModel = DataContext as IQxViewModel;

         if (viewModel != null && !viewModel.IsOnline)
         {
            // Needs at least one generated ListViewItem, because First throws on an empty
            // sequence.
            IqxListViewControl.FindChildrenOfType<ListViewItem>().First().IsSelected = true;
         }
      }

      #endregion

      /// <summary>
      /// Mouse LeftButton Press
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void UserControl_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
      {
         // Only a Decorator source is searched; any other source gives null, so the handler does
         // nothing.
         ComboBox comboBoxTarget = FindTargetParent<ComboBox>(e.OriginalSource as Decorator);
         // With the drop-down open, focus stays where it is.
         if (comboBoxTarget != null && !comboBoxTarget.IsDropDownOpen)
         {
            this.IqxListViewControl.Focus();
         }
      }


      /// <summary>
      /// Returns the nearest visual ancestor of type T, starting at src's parent, so src itself is
      /// never tested; null src or reaching the root without a match gives null.
      /// </summary>
      private static T FindTargetParent<T>(DependencyObject src)
         where T : DependencyObject
      {
         if (src == null)
            return default(T);

         while (true)
         {
            var parent = VisualTreeHelper.GetParent(src);
            if (parent == null)
               break;

            T selectedObject = parent as T;
            if (selectedObject != null)
               return selectedObject;

            src = parent;
         }
         return default(T);
      }
   }
}
