using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Interop;

using JALROTIX.PVcTagEditorPackage.VM;


namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// Interaction logic for TagSelectorWindow.xaml
    /// </summary>
    public partial class TagSelectorWindow
    {
        /// <summary>
        /// Used to send the owner window a minimize system command when this dialog is minimized.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        const int WM_SYSCOMMAND = 0x112;

        const int SC_MINIMIZE = 0xF020;

        public TagSelectorWindow()
        {
            InitializeComponent();
        }
        public TagSelectorWindow(TagSelectorVM tagSelectorVM)  
        {  
			InitializeComponent();
            this.DataContext = tagSelectorVM;
            TreeListView.ItemsSource = tagSelectorVM.Variables;    // bind TreeListView's ItemSource with viewmodel
            // Fills the selected-tag count at once so the dialog does not show a stale count
            // before the first click.
            tagSelectorVM.UpdateTagCount();
        }  

        /// <summary>
        /// set viewmodel
        /// </summary>
        /// <param name="tagSelectorVM"></param>
        public void SetViewModel(TagSelectorVM tagSelectorVM)
        {
            this.DataContext = tagSelectorVM;
            TreeListView.ItemsSource = tagSelectorVM.Variables;    // bind TreeListView's ItemSource with viewmodel
            // Recounted here because a new view model can carry a different selection.
            tagSelectorVM.UpdateTagCount();
        }

        /// <summary>
        /// get viewmodel
        /// </summary>
        /// <returns></returns>
        public TagSelectorVM GetVM()
        {
            return (TagSelectorVM)this.DataContext;
        }
        

        /// <summary>
        /// update selected variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeListView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            (this.GetVM()).SelectedTag = (VariableVM)TreeListView.SelectedItem;
        }

        /// <summary>
        /// click checkbox, update selected item's number
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Runs after the two-way binding has stored IsSelect, so the count includes the click
            // that caused it.
            this.GetVM().UpdateTagCount();  
        }


        /// <summary>
        /// when the window is minimized, do not minimize the main window
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                // Owner is the native owner handle; zero means no owner, and then only the dialog
                // is minimized.
                var helper = new WindowInteropHelper(this) ;
                var windowHandle = helper.Owner;

                if (windowHandle != (IntPtr)0)
                {
                    SendMessage(windowHandle, WM_SYSCOMMAND, SC_MINIMIZE, 0);
                }
            }
        }

    }

    /// <summary>
    /// viewmodel of each variable      
    /// viewmodel for every line as an leaf of tree  
    /// </summary>
    public class VariableVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Offline-file nodes may be unchecked by UnselectAll even when their checkbox is disabled.
        /// </summary>
        private bool _isOfflineFile = false;
        public ObservableCollection<VariableVM> Variables
        {
            get { return variables; }
        }

        public VariableVM Parent { get; set; }  

        public void Add(VariableVM variable)  
        {  
            variables.Add(variable);
            // Parent is set after insertion, so a node added to two parents keeps only the last as
            // Parent.
            variable.Parent = this;
        } 
        
        /// <summary>
        /// add all variables in the list to be children of current node
        /// </summary>
        /// <param name="localvariables"></param>
        public void AddRange(ICollection<VariableVM> localvariables)
        {
            foreach (VariableVM item in localvariables)
            {
                Variables.Add(item);
                item.Parent = this;
            }
        }

        private ObservableCollection<VariableVM> variables = new ObservableCollection<VariableVM>();  
        /// <summary>
        /// Nodes with IsFilter false are skipped by select, unselect, counting and collection,
        /// together with their whole subtree.
        /// </summary>
        public bool IsFilter = true;  //  whether the node from the filter
        /// <summary>
        /// New nodes start selected, and their checkboxes start disabled.
        /// </summary>
        private bool _isSelect = true;   //  whether it is selected
        private bool _isEnable = false;   // checkbox whether it is enabled

        /// <summary>
        /// Name
        /// </summary>
        public string TagName { get; set; }  

        /// <summary>
        /// Data Type
        /// </summary>
        public string DataType { get; set; }  

        /// <summary>
        /// Access 
        /// </summary>
        public string Access { get; set; }  

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Address of Offline file
        /// </summary> 
        public string Address { get; set; }

        /// <summary>
        /// whether it is selected
        /// </summary>
        public bool IsSelect
        {
            set
            {
                if (_isSelect == value)
                {
                    return;
                }

                _isSelect = value;
                // Leaves only store the flag; a parent pushes the new state to its filtered
                // children as well.
                if (variables.Count != 0)
                {
                    if (_isSelect)
                        SelectAll();
                    else
                        UnselectAll();
                }
                // Raised after the children have been updated, so a bound view sees the whole
                // subtree already changed.
                NotifyPropertyChanged("IsSelect");
            }
            get
            {
                return _isSelect;
            }
        }

        /// <summary>
        /// whether it is Offline file
        /// </summary>
        public bool IsOfflineFile
        {
            set
            {
                if (_isOfflineFile == value)
                {
                    return;
                }

                _isOfflineFile = value;
                NotifyPropertyChanged("IsOfflineFile");
            }
            get
            {
                return _isOfflineFile;
            }
        }

        /// <summary>
        /// whether checkbox is enabled
        /// </summary>
        public bool IsEnable
        {
            set
            {
                if (_isEnable == value)
                {
                    return;
                }
                _isEnable = value;
                NotifyPropertyChanged("IsEnable");
            }
            get
            {
                return _isEnable;
            }
        }

        #region Tool function
        /// <summary>
        /// get all selected children of current node
        /// </summary>
        /// <returns></returns>
        public ICollection<VariableVM> GetAllSelectVariables()
        {
            // Walks depth-first, putting descendants before their parent; a selected, filtered
            // inner node is listed as well as its leaves.
            List<VariableVM> list = new List<VariableVM>();

            foreach (VariableVM variable in this.Variables)
            {
                if (!variable.IsFilter)
                {
                    continue;
                }

                ICollection<VariableVM> temp = variable.GetAllSelectVariables();
                if (temp != null && temp.Count > 0)
                {
                    list.AddRange(temp);
                }

                // include selected nodes, and the node originally from filter 
                if (variable.IsSelect && variable.IsFilter)            
                {
                    // Returns copies with the data type converted, so changes to the result never
                    // reach the tree nodes.
                    VariableVM variableVM = new VariableVM
                    {
                        TagName = variable.TagName,
                        Address = variable.Address,
                        DataType = DataTypes.Transform2PvcDataType(variable.DataType),
                        Comment = variable.Comment,
                        Access = variable.Access
                    };
                    list.Add(variableVM);
                }
            }
            return list;
        }

        /// <summary>
        /// select all
        /// </summary>
        public void SelectAll()
        {
            foreach (VariableVM variable in this.Variables)
            {
                // Recursion goes into every filtered child even when that child's own checkbox is
                // disabled, so enabled grandchildren are still selected.
                if (variable.IsFilter)
                {
                    if (variable.IsEnable)
                    {
                        variable.IsSelect = true;
                    }
                    variable.SelectAll();  
                }
            }
        }

        /// <summary>
        /// unselect all
        /// </summary>
        public void UnselectAll()
        {
            foreach (VariableVM variable in this.Variables)
            {
                if (variable.IsFilter)
                {
                    // Unlike SelectAll, offline-file nodes are cleared even when disabled.
                    if (variable.IsEnable || variable.IsOfflineFile)
                    {
                        variable.IsSelect = false;
                    }  
                    variable.UnselectAll();
                }
            }
        }

        /// <summary>
        /// get the number of leaf
        /// </summary>
        /// <returns></returns>
        public int GetTagCount()
        {
            // Counts leaves at any depth. Example: a root with a folder of 3 tags and 2 loose tags
            // gives 5; an empty node gives 0.
            int count = 0;
            foreach (VariableVM vm in variables)
            {
                if (vm.Variables.Count == 0)
                {
                    count++;
                }
                else
                {
                    count += vm.GetTagCount();
                }

            }
            return count;
        }

        /// <summary>
        /// get the number of selected leaf
        /// </summary>
        public int GetSelectTagCount()
        {
            // Unlike GetTagCount this skips unfiltered subtrees, so the selected count can fall
            // below the total even when every visible tag is checked.
            int count = 0;
            foreach (VariableVM vm in variables)
            {
                if (vm.IsFilter)
                {
                    if (vm.Variables.Count == 0)
                    {
                        if (vm.IsSelect)
                        {
                            count++;
                        }
                    }
                    else
                    {
                        count += vm.GetSelectTagCount();
                    }
                }
            }
            return count;
        }
        #endregion
    }
}
