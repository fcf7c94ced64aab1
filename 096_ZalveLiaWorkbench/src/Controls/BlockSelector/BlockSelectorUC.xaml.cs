/*
 * Code-behind for the block list and its details pane. It keeps the selected item scrolled into
 * view and turns a double click on an item into the Ok command. Whenever the details grid loads or
 * its data context changes, it rebuilds a read-only POU details view. The WbPouInfo built there is
 * kept so that later NbInputs changes on the context can update its input variable count.
 * Validation errors from the inputs text box set the context's IsNbInputsValid flag.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    /// <summary>
    /// Interaction logic for BlockSelectorUC.xaml
    /// </summary>
    public partial class BlockSelectorUC : UserControl
    {
        /// <summary>
        /// Set by PouDetail_Loaded; Context_PropertyChanged writes the input count into it, so it
        /// must first have been built for the current block.
        /// </summary>
        private WbPouInfo _wbPouInfo;
        /// <summary>
        /// Static and shared by every instance; it holds the NbInputs property name that
        /// Context_PropertyChanged compares against.
        /// </summary>
        private static string _nbInputsPropertyName;

        public BlockSelectorUC()
        {
            InitializeComponent();
            DataContextChanged += BlockSelectorUC_DataContextChanged;
        }

        private void BlockSelectorUC_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Context != null)
            {
                // Subscribes again on each data context change.
                Context.PropertyChanged += Context_PropertyChanged;
                _nbInputsPropertyName =
                    Context.GetPropertyName<BlockSelectorContext, int>(c => c.NbInputs);
            }
        }

        private void Context_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Applies only when the current block has the inputs flag; the count then goes
            // straight into the cached details info.
            if (e.PropertyName == _nbInputsPropertyName && Context.CurrentBlock.IsInputs)
            {
                // define in pouinfo the inputs variables count
                _wbPouInfo.SetInputsVariablesCount(Context.NbInputs);
            }
        }
 

        public BlockSelectorContext Context
        {
            get
            {
                return (BlockSelectorContext)DataContext;
            }

            set
            {
                DataContext = value;
            }
        }

        private void SortableListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItem != null)
            {
                lv.ScrollIntoView(lv.SelectedItem);
            }
        }

        /// <summary>
        /// The selection can exist before the list is shown, so the item is also scrolled into view
        /// once the list loads.
        /// </summary>
        private void SortableListView_Loaded(object sender, RoutedEventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItem != null)
            {
                lv.ScrollIntoView(lv.SelectedItem);
            }
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Gives the text box keyboard focus as soon as it loads, so typing goes there without
            // a click.
            Keyboard.Focus(tb);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "event handler")]
        private void SortableListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListView listView = sender as ListView;
                if (listView != null)
                {
                    Point pt = e.GetPosition(listView);
                    // Hit-tests the click point and walks up to a ListBoxItem; clicks on headers
                    // or empty space find no item and do nothing.
                    DependencyObject original = listView.InputHitTest(pt) as DependencyObject;
                    if (original != null)
                    {
                        ListBoxItem item = original.TryFindParent<ListBoxItem>();
                        if (item != null)
                        {
                            // Runs the routed Ok command with the list as target, and only when it
                            // reports it can execute.
                            bool canEdit = CommonCommands.Ok.CanExecute(null, listView);
                            if (canEdit)
                            {
                                CommonCommands.Ok.Execute(null, listView);
                            }
                        }
                    }
                }
            }
            catch (Acf.Core.Authoring.AcfOperationCanceledByUserException)
            {
            }
            catch (Acf.Core.Authoring.AcfElementAccessDeniedException)
            {
            }
            catch (Exception ex)
            {
                // Errors other than a user cancel or access denied go to the global UI shell; if
                // there is no shell they are dropped.
                Acf.Core.Shell.IAcfUIShell acfUIShell = ((IServiceProvider)Acf.Core.Shell.AcfShell.Shell)
                .GetService(typeof(ZalveLia.Acf.Core.Shell.SAcfUIShell)) as Acf.Core.Shell.IAcfUIShell;
                if (acfUIShell != null)
                {
                    acfUIShell.ReportError("SortableListView_MouseDoubleClick", ex, null, string.Empty);
                }
            }
        }

        private void PouDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reuses the Loaded logic, with null event args, so a new selection rebuilds the
            // details.
            PouDetail_Loaded(sender, null);
        }

        private void PouDetail_Loaded(object sender, RoutedEventArgs e)
        {
            Grid grid = (Grid)sender;
            // Removing the old children keeps exactly one details control in the grid.
            grid.Children.Clear();

            // get the current selection
            WbBlockInfo blockInfo = grid.DataContext as WbBlockInfo;
            if (blockInfo != null)
            {
                //could have been done with workbench shell but for now we only need a few things
                _wbPouInfo = new WbPouInfo(blockInfo.Pou) { IsReadonly = true };
                _wbPouInfo.RefreshState();

                // show usercontrol with information related to selected pou 
                PouDetailsUC details = new PouDetailsUC() { DataContext = _wbPouInfo };
                grid.Children.Add(details);

                // Input blocks start with the context's current NbInputs count.
                if (blockInfo.IsInputs)
                {
                    // define in pouinfo the inputs variables count
                    _wbPouInfo.SetInputsVariablesCount(Context.NbInputs);
                }
            }
        }

        private void InputsTextBoxError(object sender, ValidationErrorEventArgs e)
        {
            // A binding error marks the count invalid; a removed error clears the flag only
            // when no other error remains.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                Context.IsNbInputsValid = false;
            }
            else
            {
                DependencyObject source = e.OriginalSource as DependencyObject;
                Context.IsNbInputsValid = source == null || !Validation.GetHasError(source);
            }
        }
    }
}
