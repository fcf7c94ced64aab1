/*
 * Code-behind for a dialog that edits one custom parameter group. It takes its
 * CustomGroupViewModel from the XAML resources, initialises it with the group and an owner, and
 * sends mouse presses on list items to the view model's Add and Remove commands. A selection
 * change in either list refreshes the matching command's enabled state, and an item change in
 * either list re-fits the Auto-width columns. OK validates the name, awaits WriteChanges and
 * raises Close; Cancel raises Close without writing. Messages the owner asks for through
 * InputNeeded appear as message boxes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    /// <summary>
    /// Interaction logic for CustomGroupEdit.xaml
    /// </summary>
    public partial class CustomGroupEdit : UserControl
    {
        private CustomGroupViewModel m_viewModel;

        /// <summary>
        /// The two constructors run the same steps and differ only in the owner type. The view
        /// model is fetched after InitializeComponent because that call loads the resources it
        /// comes from.
        /// </summary>
        public CustomGroupEdit(IDsiGroupItem group, IDeviceInput owner)
        {
            InitializeComponent();
            m_viewModel = (CustomGroupViewModel)FindResource("customGroupViewModel");
            ((INotifyCollectionChanged)parameterList.Items).CollectionChanged += ParameterList_CollectionChanged;
            ((INotifyCollectionChanged)customGroupList.Items).CollectionChanged += CustomGroupList_CollectionChanged;
            Initialize(group, owner);
            // Parameters appear in ascending Number order whatever order the view model supplies
            // them in.
            parameterList.Items.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));
            owner.InputNeeded += Device_InputNeeded;
        }

        public CustomGroupEdit(IDsiGroupItem group, IParametersHelper owner)
        {
            InitializeComponent();
            m_viewModel = (CustomGroupViewModel)FindResource("customGroupViewModel");
            ((INotifyCollectionChanged)parameterList.Items).CollectionChanged += ParameterList_CollectionChanged;
            ((INotifyCollectionChanged)customGroupList.Items).CollectionChanged += CustomGroupList_CollectionChanged;
            Initialize(group, owner);
            parameterList.Items.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));
            owner.InputNeeded += Device_InputNeeded;
        }

        private void Device_InputNeeded(object sender, EventArgs<BasicMessage> e)
        {
            BasicMessageHelper.ShowMessageBox(e.Value);
        }

        /// <summary>
        /// Marks Help as handled so the command goes no further up the element tree.
        /// </summary>
        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        // Ensures size is recalculated when an item is added, changed or deleted
        internal void CustomGroupList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            AutoSizeColumns(customGroupList);
        }

        // Ensures size is recalculated when an item is added, changed or deleted
        internal void ParameterList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // When items exist but none is selected, the first item is selected so a default
            // target is always present; the selection is then scrolled into view.
            if (parameterList.SelectedItem.IsNull() && parameterList.Items.Count > 0)
            {
                parameterList.SelectedIndex = 0;
            }
            if (parameterList.SelectedItem.IsNotNull())
            {
                parameterList.ScrollIntoView(parameterList.SelectedItem);
            }
            AutoSizeColumns(parameterList);
        }

        /// <summary>
        /// Only GridView columns whose Width is NaN (Auto) are touched; fixed-width columns keep
        /// their width.
        /// </summary>
        private void AutoSizeColumns(ListView listView)
        {
            var v = listView.View as GridView;
            if (v != null)
            {
                foreach (var c in v.Columns)
                {
                    if (Double.IsNaN(c.Width))
                    {
                        // When a column has its Width set to Auto, the ActualWidth
                        // property is calculated, but the Width being NaN.
                        c.Width = c.ActualWidth;

                        // Setting the Width to Auto does not update the layout
                        // so manipulate the desired width (c.Width) above does.
                        c.Width = Double.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="owner">The owner.</param>
        public void Initialize(IDsiGroupItem group, IDeviceInput owner)
        {
            m_viewModel.Initialize(group, owner);
        }

        public void Initialize(IDsiGroupItem group, IParametersHelper owner)
        {
            m_viewModel.Initialize(group, owner);
        }

        /// <summary>
        /// A selection change doesn't alter GroupElements, so the command's own PropertyChanged
        /// hook wouldn't fire; this refresh makes Remove re-evaluate for the new selection.
        /// </summary>
        private void CustomGroupList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_viewModel.RemoveCommand.RefreshCanExecute();
        }

        private void ParameterList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_viewModel.AddCommand.RefreshCanExecute();
        }

        /// <summary>
        /// Acts only on the left button, and only when the sender is a ListViewItem that holds a
        /// GroupInfo. The item is wrapped in a List&lt;object&gt; because the command accepts only
        /// an IList&lt;object&gt;.
        /// </summary>
        private void RemoveItemActivate(object sender, MouseButtonEventArgs e)
        {            
            if ((e.ChangedButton != MouseButton.Left))
            {
                return;
            }
            var lvi = sender as ListViewItem;
            if (lvi.IsNull())
            {
                return;
            }
            var selectedParam = (lvi.Content as GroupInfo);
            if (selectedParam.IsNull())
            {
                return;
            }

            var itemsToBeRemoved = new List<object>();
            itemsToBeRemoved.Add(selectedParam);
            m_viewModel.RemoveCommand.Execute(itemsToBeRemoved);
        }

        /// <summary>
        /// Uses the same pattern as RemoveItemActivate, this time through AddCommand, which still
        /// applies its own capacity and duplicate checks.
        /// </summary>
        private void AddItemActivate(object sender, MouseButtonEventArgs e)
        {            
            if ((e.ChangedButton != MouseButton.Left))
            {
                return;
            }
            var lvi = sender as ListViewItem;
            if (lvi.IsNull())
            {
                return;
            }
            var selectedParam = (lvi.Content as GroupInfo);
            if (selectedParam.IsNull())
            {
                return;
            }

            var itemsToBeAdded = new List<object>();
            itemsToBeAdded.Add(selectedParam);
            m_viewModel.AddCommand.Execute(itemsToBeAdded);
        }

        /// <summary>
        /// ValidateGroupName returns an empty string when the name is valid. Only then are changes
        /// written, and Close is raised after WriteChanges completes. Any error text shows a fixed
        /// validation message instead, and focus returns to the name box.
        /// </summary>
        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            var nameError = m_viewModel.ValidateGroupName();
            if (nameError.Equals(String.Empty))
            {
                await m_viewModel.WriteChanges();
                CloseDialog();
            }
            else
            {
                var message = new ImageStringMessage(
                    Properties.Resources.Validation_CustomEditGroupPage_OKButtonError_Header,
                    Properties.Resources.Validation_CustomEditGroupPage_OKButtonError,
                    MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(message);
                groupNameTextBox.Focus();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// With no subscriber to Close, nothing happens and the dialog stays open.
        /// </summary>
        private void CloseDialog()
        {
            if (Close != null)
            {
                Close(this, new EventArgs());
            }
        }

        public event EventHandler Close;

        /// <summary>
        /// Escape clears the filter and moves focus to the parameter list, while Return only moves
        /// focus there. Both keys are marked handled so they go no further.
        /// </summary>
        private void FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                m_viewModel.FilterText = string.Empty;
                parameterList.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {                
                parameterList.Focus();
                e.Handled = true;
            }                
        }

        /// <summary>
        /// The new selection is cast directly, so a node that isn't a FileGroupInfo throws
        /// InvalidCastException; a null selection passes through as null.
        /// </summary>
        private void TreeView1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            m_viewModel.SelectedFileGroup = (FileGroupInfo)e.NewValue;
        }
    }
}
