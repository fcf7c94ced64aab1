/*
 * Backs a tag selection dialog. It holds a tree of VariableVM items, filters that tree by four
 * text criteria, tracks which leaf tags are selected, and returns copies of the chosen tags with
 * their data type names converted. Setting TagName, DataType, Access or Comment runs Search, which
 * puts a filter on the default collection view of each tree level and recomputes IsFilter for the
 * items it visits. Selection and selected-count operations then act only on items whose IsFilter
 * is true. Each filter run and each change of IsSelect ends in UpdateTagCount, which refreshes
 * SelectTagCount and, through it, IsImportedButtonEnabled. In offline-file mode, SelectedTag
 * switches the selector to single selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcTagEditorPackage.VM;


namespace JALROTIX.PVcTagEditorPackage
{
	#region Declaration

	public class TagSelectorVM : INotifyPropertyChanged
	{
		#region Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// Top-level tree items; deeper levels live in each VariableVM's own Variables collection
		/// and are reached recursively.
		/// </summary>
		private ObservableCollection<VariableVM> variables = new ObservableCollection<VariableVM>();
		/// <summary>
		/// Chooses the ControllerName label; only the bool constructor can set it to false.
		/// </summary>
		private bool _isCompactlogix = true;
		private VariableVM m_selectedTag;
		private bool m_isImportedButtonEnabled;
		private string m_selectTagCount;
		private bool m_isOfflineFile;

		#endregion

		#region Constructor

		/// <summary>
		/// Both constructors set _isSelect directly rather than through IsSelect, so constructing
		/// the object runs neither SelectAll nor a count update.
		/// </summary>
		public TagSelectorVM()
		{
            _isSelect = true;
        }

        public TagSelectorVM(bool isCompactlogix)
		{
			_isCompactlogix = isCompactlogix;
            _isSelect = true;
        }

		#endregion

		#region Public properties

		public ObservableCollection<VariableVM> Variables
		{
			get { return variables; }
		}

		/// <summary>
		/// Walks the top level and, for each item, first takes the descendants returned by
		/// VariableVM.GetAllSelectVariables, then the item itself if it is both selected and
		/// visible under the filter. Each item taken becomes a new VariableVM with its DataType
		/// converted; for example "DINT" becomes "32 bit integer", and a type with no mapping
		/// becomes an empty string. The returned list is newly built and holds copies, not the tree
		/// items.
		/// </summary>
		public ICollection<VariableVM> GetAllSelectVariables()
		{
			List<VariableVM> variableCollection = new List<VariableVM>();

			foreach (VariableVM variable in Variables)
			{
				ICollection<VariableVM> childVariables = variable.GetAllSelectVariables();
				if (childVariables != null && childVariables.Count > 0)
					variableCollection.AddRange(childVariables);

				if (variable.IsSelect && variable.IsFilter)
				{
					VariableVM variableVm = new VariableVM
					{
						TagName = variable.TagName,
						Address = variable.Address,
                        DataType = DataTypes.Transform2PvcDataType(variable.DataType),
						Comment = variable.Comment,
						Access = variable.Access
					};
					variableCollection.Add(variableVm);
				}
			}

			return variableCollection;
		}

		public VariableVM SelectedTag
		{
			get
			{
				return m_selectedTag;
			}

			set
			{
				// Null is ignored, so the previously stored tag stays in place.
				if (value == null)
					return;
				m_selectedTag = value;
				// Outside offline mode the field is only stored, and no change notification is
				// raised.
				if (m_isOfflineFile)
				{
					// Offline mode acts as single selection: the whole visible tree is cleared
					// first, including disabled items (see UnselectAll). This tag is then selected
					// only if its type converts; a type without a mapping in Transform2PvcDataType
					// leaves it unselected and the Import button disabled.
					UnselectAll();
					m_selectedTag.IsSelect = (DataTypes.Transform2PvcDataType(m_selectedTag.DataType) != string.Empty);

					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("SelectedTag"));
					}

					IsImportedButtonEnabled = DataTypes.Transform2PvcDataType(m_selectedTag.DataType) != string.Empty;
				}
			}
		}

		public bool IsImportedButtonEnabled
		{
			get { return m_isImportedButtonEnabled; }
			set
			{
				m_isImportedButtonEnabled = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("IsImportedButtonEnabled"));
				}
			}
		}

		/// <summary>
		/// This getter and the other view-state getters below are computed from m_isOfflineFile on
		/// every read and raise no notifications of their own.
		/// </summary>
		public bool IsSelectAndUnSeleteButtonEnabled
		{
			get { return !m_isOfflineFile; }
		}

		public string ImportButtonName
		{
			get
			{
				if (m_isOfflineFile)
				{
					return PVcTagEditorPkgStrRes.Select;
				}
				return PVcTagEditorPkgStrRes.Import;
			}
		}

		public string Selected
		{
			get
			{
				return PVcTagEditorPkgStrRes.Selected;
			}
		}

		public string Total
		{
			get
			{
				return PVcTagEditorPkgStrRes.Total;
			}
		}

		/// <summary>
		/// Counts tags regardless of filter or selection. A top-level leaf counts as 1 and a parent
		/// adds VariableVM.GetTagCount(); for example, one leaf plus a parent reporting 4 gives
		/// "5".
		/// </summary>
		public string TagCount
		{
			get
			{
				return Variables.Sum(variable =>
							   variable.Variables.Count == 0
								   ? 1
								   : variable.GetTagCount()).
						   ToString(CultureInfo.CurrentCulture);
			}
		}

		public string SelectTagCount
		{
			get { return m_selectTagCount; }
			set
			{
				// An unchanged string returns early, so the button state and the notification only
				// follow a real change in the count text.
				if (m_selectTagCount == value)
					return;

				m_selectTagCount = value;
                // The enabled state comes from a fresh count rather than from parsing the new
                // string.
                IsImportedButtonEnabled = GetSelectTagCount() > 0;
                NotifyPropertyChanged("SelectTagCount");
			}
		}

		public Visibility IsShowCount
		{
			get { return m_isOfflineFile ? Visibility.Hidden : Visibility.Visible; }
		}

		public bool IsCheckBoxEnable
		{
			get
			{
				return !m_isOfflineFile;
			}
		}

		public bool IsOfflineFile
		{
			get { return m_isOfflineFile; }
			set
			{
				m_isOfflineFile = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("IsOfflineFile"));
				}
			}
		}

		/// <summary>
		/// Only items visible under the current filter are touched. Disabled items keep their own
		/// state, but their children are still processed through VariableVM.SelectAll.
		/// </summary>
		public void SelectAll()
		{
			foreach (var variable in Variables)
			{
				if (variable.IsFilter)
				{
					if (variable.IsEnable)
						variable.IsSelect = true;
					variable.SelectAll();
				}
			}
		}

		public void UnselectAll()
		{
			foreach (var variable in Variables)
			{
				if (variable.IsFilter)
				{
					// In offline mode disabled items are cleared as well, so SelectedTag starts
					// from a fully cleared visible tree.
					if (variable.IsEnable || m_isOfflineFile)
						variable.IsSelect = false;
					variable.UnselectAll();
				}
			}
		}

		#endregion

		#region Commands

		#region ImportCommand

		private bool CanExecuteImportCommand(object obj)
		{
			return true;
		}

		/// <summary>
		/// Expects the dialog Window as the command parameter and does nothing for any other
		/// parameter. Setting DialogResult makes ShowDialog return true, and WPF allows it only on
		/// a window shown as a dialog.
		/// </summary>
		private void ExecuteImportCommand(object obj)
		{
			var window = obj as Window;
			if (window == null)
				return;
			window.DialogResult = true;
			window.Close();
		}

		public ICommand ImportCommand
		{
			get
			{
				// A new command object is built on every read, and it can always execute.
				return new ViewModelCommand(CanExecuteImportCommand, ExecuteImportCommand);
			}
		}

		#endregion ImportCommand

		#region SelectAllCommand

		private bool CanExecuteSelectAllCommand(object obj)
		{
			return true;
		}

		private void ExecuteSelectAllCommand(object obj)
		{
			SelectAll();
		}

		public ICommand SelectAllCommand
		{
			get
			{
				return new ViewModelCommand(CanExecuteSelectAllCommand, ExecuteSelectAllCommand);
			}
		}
		#endregion SelectAllCommand

		#region UnselectAllCommand

		private bool CanExecuteUnselectAllCommand(object obj)
		{
			return true;
		}

		private void ExecuteUnselectAllCommand(object obj)
		{
			UnselectAll();
		}

		public ICommand UnselectAllCommand
		{
			get
			{
				return new ViewModelCommand(CanExecuteUnselectAllCommand, ExecuteUnselectAllCommand);
			}
		}

		#endregion

        public int FirstColumnWidth{
        get
        {
            if (m_isOfflineFile) return 0;
            else return 30;
        }

        }

        public string Controller {
            get { return PVcTagEditorPkgStrRes.ControllerLabel; }
        
        }

		public string ControllerName
		{
			get
			{
				if (_isCompactlogix)
					return PVcTagEditorPkgStrRes.CompactLogix;
				return PVcTagEditorPkgStrRes.Micro800;
			}
		}

		#endregion

		#region Private Function

		/// <summary>
		/// Counts selected leaves that pass the filter. A top-level leaf adds 1 when IsSelect is
		/// true, a parent delegates to VariableVM.GetSelectTagCount, and a filtered-out item of
		/// either kind adds nothing. For example, a selected visible leaf plus a visible parent
		/// reporting 2 gives 3.
		/// </summary>
		public int GetSelectTagCount()
		{
			int result = 0;

			foreach (var variable in variables)
			{
				if (variable.IsFilter)
				{
					if (variable.Variables.Count == 0)
					{
						if (variable.IsSelect)
						{
							result++;
						}
					}
					else
					{
						result += variable.GetSelectTagCount();
					}
				}
			}

			return result;
		}

		#endregion

        #region IsSelect
        bool _isSelect;

        public bool IsSelect
        {
            get
            {
                return _isSelect;
            }

            set
            {
                // The equality check keeps repeated assignments from re-running the cascade. A
                // real change applies SelectAll or UnselectAll to the visible tree and then
                // refreshes the count.
                if (_isSelect == value)
                    return;

                _isSelect = value;

                if (_isSelect)
                    SelectAll();
                else
                    UnselectAll();

                UpdateTagCount();
            }
        }
        #endregion

        #region TagName
        string tagName = "";
        /// <summary>
        /// Changing any of the four criteria re-runs Search over the whole tree; assigning the same
        /// value does nothing.
        /// </summary>
        public string TagName
        {
            get
            {
                return tagName;
            }
            set
            {
                if (tagName == value)
                    return;

                tagName = value;
                Search(Variables);
            }
        }
        #endregion

        #region DataType
        string dataType = "";
        public string DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                if (dataType == value)
                    return;

                dataType = value;
                Search(Variables);
            }
        }
        #endregion

        #region Access
        string access = "";
        public string Access
        {
            get
            {
                return access;
            }
            set
            {
                if (access == value)
                    return;

                access = value;
                Search(Variables);
            }
        }
        #endregion

        #region Comment
        string comment = "";
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                if (comment == value)
                    return;

                comment = value;
                Search(Variables);
            }
        }
        #endregion
                /// <summary>
                /// Sets IsFilter for one item. A parent is visible exactly when Search over its
                /// children finds a visible child, and that call also installs the filter on the
                /// child level. A leaf is visible when all four criteria are empty, or when every
                /// non-empty one matches: tag name, data type and comment by case-insensitive
                /// substring, access by exact equality. For example, a tag name criterion of "mot"
                /// keeps "Motor1" but hides "Pump1", and a null field under a non-empty criterion
                /// hides the leaf.
                /// </summary>
                private void CheckIsFilter(VariableVM variableVm)
        {
            if (variableVm == null)
                return;
            // Reset first so that every early return below leaves the item hidden.
            variableVm.IsFilter = false;

            if (variableVm.Variables.Count != 0)
            {
                variableVm.IsFilter = Search(variableVm.Variables);
            }
            else
            {
                if (tagName ==""
                    && dataType ==""
                    && access ==""
                    && comment =="")
                    variableVm.IsFilter = true;
                else
                {
                    if (tagName != "")
                    {
                        if (variableVm.TagName == null) return;

                        if (!variableVm.TagName.ToLower().Contains(tagName.ToLower()))
                            return;
                    }

                    if (dataType != "")
                    {
                        if (variableVm.DataType == null) return;

                        if (!variableVm.DataType.ToLower().Contains(dataType.ToLower()))
                            return;
                    }

                    if (access != "" && variableVm.Access != access)
                        return;

                    if (comment != "")
                    {
                        if (variableVm.Comment == null) return;

                        if (!variableVm.Comment.ToLower().Contains(comment.ToLower()))
                            return;
                    }

                    variableVm.IsFilter = true;
                }
            }
        }
        /// <summary>
        /// Installs a filter on the default ICollectionView of the given collection and refreshes
        /// it; the filter calls CheckIsFilter on each item, which recurses into child levels. The
        /// filter sets bHasChild while Refresh runs, so the value is complete only after Refresh
        /// and reports whether any item at this level is visible. The count update runs once at
        /// every level of the recursion.
        /// </summary>
        public bool Search(object ob)
        {
            bool bHasChild = false;

            ICollectionView Col = System.Windows.Data.CollectionViewSource.GetDefaultView(ob);

            Col.Filter = delegate(object item)
            {
                VariableVM variable = item as VariableVM;

                if (variable == null)
                    return false;

                CheckIsFilter(variable);
                bHasChild = variable.IsFilter | bHasChild;

                return variable.IsFilter;
            };

            Col.Refresh();
            UpdateTagCount();
            return bHasChild;
        }

        public void UpdateTagCount()
        {
            // The SelectTagCount setter then updates the Import button state.
            SelectTagCount = (GetSelectTagCount()).ToString();
        }


	}

	#endregion
}
