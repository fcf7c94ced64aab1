using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    /// <summary>
    /// View model for the Custom Groups View
    /// </summary>
    public class CustomGroupViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Reference to the currently selected custom group.
        /// </summary>
        private IDsiGroupItem m_group;

        /// <summary>
        /// True if changes have been made
        /// </summary>
        private bool m_changesMade = false;

        /// <summary>
        /// Buffer for the name of the group
        /// </summary>
        private string m_groupName;

        /// <summary>
        /// Currently selected file group that is being displayed
        /// </summary>
        private FileGroupInfo m_selectedFileGroup;

        /// <summary>
        /// Current owner of this view model.
        /// </summary>
        private IDeviceInput m_owner = null;

        /// <summary>
        /// Helper for the parameters.
        /// </summary>
        private IParametersHelper m_parametersHelper;

        /// <summary>
        /// True if currently focused to suppress error reporting.
        /// </summary>
        private bool m_isFocused;

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        /// <param name="group">Group to be edited</param>
        /// <param name="parametersHelper">file Groups Helper</param>
        public void Initialize(IDsiGroupItem group, IParametersHelper parametersHelper)
        {
            //Assign to member buffer.
            m_group = group;
            m_parametersHelper = parametersHelper;

            Parameters = group.Manager.Parameters;

            //Initialize it by parameters for all files
            List<IDsiParameterItem> allParameters = null;

            if (Parameters.HideHidden)
            {
                // Hidden parameters are left out of the pick list when the parameters object asks
                // for them to be hidden, so they can't be added here.
                allParameters = new List<IDsiParameterItem>(Parameters.Items.Values.Where(item => !item.Descriptor.Data.Value.Hidden));
            }
            else
            {
                allParameters = new List<IDsiParameterItem>(Parameters.Items.Values);
            }

            //Initialize the Group.
            var groupElementNumbers = group.CustomElements.Data.Value;
            // The size of the element array read from the device caps how many members the group
            // may hold, counting zero slots.
            MaxGroupElements = (int)groupElementNumbers.Count;

            //Configure the group name.
            m_groupName = group.GroupName.Data.Value.Trim();

            foreach (var item in groupElementNumbers)
            {
                // A zero entry marks an empty slot in the device array, and a repeated number is
                // kept once because the sorted list rejects duplicate keys.
                if (item == 0 || m_groupElements.ContainsKey(item))
                {
                    continue;
                }

                GroupInfo newItem = new GroupInfo();
                newItem.Name = string.Empty;
                newItem.Number = item;
                // SingleOrDefault throws if two parameters share an instance number; no match
                // leaves the name empty, which happens for a hidden or unknown member.
                IDsiParameterItem match = allParameters.SingleOrDefault(param => param.Instance == item);

                if (!RefEqualityExtensions.IsNull(match))
                {
                    newItem.Name = match.Name.Data.String;
                }

                m_groupElements.Add(item, newItem);
            }

            List<GroupInfo> allItems = new List<GroupInfo>();
            foreach (var item in allParameters)
            {
                GroupInfo gi = new GroupInfo { Number = item.Instance, Name = item.Name.Data.String };
                lock (this)
                {
                    allItems.Add(gi);
                }
            }

            //Cache the available groups.
            List<FileGroupInfo> pFileGroups = (List<FileGroupInfo>)FileGroupInfo;

            //Initalize the collection.
            pFileGroups.Clear();
            // "All Parameters" must stay at index zero because the selected group is reset to the
            // first entry below.
            pFileGroups.Add(new FileGroupInfo() { Name = "All Parameters", Parameters = allItems });

            // The cast assumes the group also implements IDpiFileGroupItem; any other group type
            // throws InvalidCastException here.
            foreach (var fileItem in ((IDpiFileGroupItem)m_group).Manager.Files.Values)
            {
                //Loop through the groups and not add our group to the choosable list.
                List<FileGroupInfo> childGroups = new List<FileGroupInfo>();
                foreach (var groupItem in fileItem.Groups.Values)
                {
                    // The group being edited is skipped so it can't be offered as its own source.
                    if (groupItem.RefEquals(m_group))
                    {
                        continue;
                    }
                   
                    List<GroupInfo> groupParams = null;

                    if (Parameters.HideHidden)
                    {
                        groupParams = groupItem.CustomElements.GetGroupParameters().Where(param => !param.Descriptor.Data.Value.Hidden).Select(itemBuf => new GroupInfo
                        {
                            Name = itemBuf.Name.Data.String,
                            Number = itemBuf.Instance
                        }).ToList();
                    }
                    else
                    {
                        groupParams = groupItem.CustomElements.GetGroupParameters().Select(itemBuf => new GroupInfo
                        {
                            Name = itemBuf.Name.Data.String,
                            Number = itemBuf.Instance
                        }).ToList();
                    }

                    childGroups.Add(new FileGroupInfo() { Name = groupItem.Name, Parameters = groupParams });
                }

                // A file with no other groups is left out entirely rather than shown as an empty
                // node.
                if (childGroups.Count == 0)
                {
                    //We don't want to add anything here because the children are zero as in no other groups exist that we can send to.
                    continue;
                }

                // File nodes carry a null parameter list, which makes the SelectedFileGroup setter
                // refuse them, so only "All Parameters" and the child groups can be picked.
                pFileGroups.Add(new FileGroupInfo() { Name = fileItem.Name, Parameters = null, ChildInfo = childGroups });
            }

            //Reassign the selected file group.
            m_selectedFileGroup = pFileGroups[0];
           
            // We havent made any changes yet during initialization
            m_changesMade = false;
            // Setting the name field directly above bypasses the GroupName setter, so the change
            // flag stays false and the bindings must be told here.
            OnPropertyChanged("FilterText", "AllFilteredItems", "GroupElements", "GroupName", "FileGroupInfo", "SelectedFileGroup");
        }

        /// <summary>
        /// Initialize the view model.
        /// </summary>
        /// <param name="group">Group to be edited</param>
        /// <param name="owner">Owner of the parameters group.</param>
        public void Initialize(IDsiGroupItem group, IDeviceInput owner)
        {
            //Assign to member buffer.
            m_group = group;
            // This overload keeps the owner instead of the parameters helper; apart from that,
            // building the lists is the same as in the other overload.
            m_owner = owner;

            Parameters = group.Manager.Parameters;         

            //Initialize it by parameters for all files
            List<IDsiParameterItem> allParameters = null;

            if (Parameters.HideHidden)
            {
                allParameters = new List<IDsiParameterItem>(Parameters.Items.Values.Where(item => !item.Descriptor.Data.Value.Hidden));
            }
            else
            {
                allParameters = new List<IDsiParameterItem>(Parameters.Items.Values);
            }

            //Initialize the Group.
            var groupElementNumbers = group.CustomElements.Data.Value;
            // The size of the element array read from the device caps how many members the group
            // may hold, counting zero slots.
            MaxGroupElements = (int)groupElementNumbers.Count;

            //Configure the group name.
            m_groupName = group.GroupName.Data.Value.Trim();

            foreach (var item in groupElementNumbers)
            {
                // A zero entry marks an empty slot, and a repeated number is kept once because the
                // sorted list rejects duplicate keys.
                if (item == 0 || m_groupElements.ContainsKey(item))
                {
                    continue;
                }
                GroupInfo newItem = new GroupInfo();
                newItem.Name = string.Empty;
                newItem.Number = item;
                IDsiParameterItem match = allParameters.SingleOrDefault(param => param.Instance == item);

                if (!RefEqualityExtensions.IsNull(match))
                {
                    newItem.Name = match.Name.Data.String;
                }

                m_groupElements.Add(item, newItem);
            }

            List<GroupInfo> allItems = new List<GroupInfo>();
            foreach (var item in allParameters)
            {
                GroupInfo gi = new GroupInfo { Number = item.Instance, Name = item.Name.Data.String };
                lock (this)
                {
                    allItems.Add(gi);
                }
            }

            //Cache the available groups.
            List<FileGroupInfo> pFileGroups = (List<FileGroupInfo>)FileGroupInfo;

            //Initalize the collection.
            pFileGroups.Clear();
            // "All Parameters" must stay at index zero because the selected group is reset to the
            // first entry below.
            pFileGroups.Add(new FileGroupInfo() { Name = "All Parameters", Parameters = allItems });

            foreach (var fileItem in ((IDpiFileGroupItem)m_group).Manager.Files.Values)
            {
                //Loop through the groups and not add our group to the choosable list.
                List<FileGroupInfo> childGroups = new List<FileGroupInfo>();
                foreach (var groupItem in fileItem.Groups.Values)
                {
                    if (groupItem.RefEquals(m_group))
                    {
                        continue;
                    }

                    
                    List<GroupInfo> groupParams= null;

                    if (Parameters.HideHidden)
                    {
                        groupParams= groupItem.CustomElements.GetGroupParameters().Where(param=> !param.Descriptor.Data.Value.Hidden).Select(itemBuf => new GroupInfo
                        {
                            Name = itemBuf.Name.Data.String,                            
                            Number = itemBuf.Instance
                        }).ToList();
                    }
                    else
                    {
                        groupParams = groupItem.CustomElements.GetGroupParameters().Select(itemBuf => new GroupInfo
                        {
                            Name = itemBuf.Name.Data.String,
                            Number = itemBuf.Instance
                        }).ToList();
                    }

                    childGroups.Add(new FileGroupInfo() { Name = groupItem.Name, Parameters = groupParams });
                }

                if (childGroups.Count == 0)
                {
                    //We don't want to add anything here because the children are zero as in no other groups exist that we can send to.
                    continue;
                }

                // File nodes carry a null parameter list, so the SelectedFileGroup setter ignores
                // them if they are picked.
                pFileGroups.Add(new FileGroupInfo() { Name = fileItem.Name, Parameters = null, ChildInfo = childGroups });
            }

            //Reassign the selected file group.
            m_selectedFileGroup = pFileGroups[0];

            //We havent made any changes yet during initialization
            m_changesMade = false;
            OnPropertyChanged("FilterText", "AllFilteredItems", "GroupElements", "GroupName", "FileGroupInfo", "SelectedFileGroup");
        }

        /// <summary>
        /// Create a new CustomGroupViewModel.
        /// </summary>
        public CustomGroupViewModel()
        {
            //Setup commands.
            AddCommand = new CustomGroupAddCommand(this);
            RemoveCommand = new CustomGroupRemoveCommand(this);

            //Setup list of file groups.
            FileGroupInfo = new List<FileGroupInfo>();
        }

        #region UIProperties
        /// <summary>
        /// Event that fires when a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Parameters of the selected source whose upper-cased name or decimal number contains the
        /// filter text, for example filter "12" matches numbers 12 and 112. A new list is returned
        /// each time so the view never holds the live collection.
        /// </summary>
        public IEnumerable<GroupInfo> AllFilteredItems
        {
            get
            {
                lock(this)
                {
                    if (RefEqualityExtensions.IsNull(m_selectedFileGroup))
                    {
                        return (IEnumerable<GroupInfo>)new List<GroupInfo>();
                    }

                    if (string.IsNullOrEmpty(m_filterText))
                    {
                        return new List<GroupInfo>(m_selectedFileGroup.Parameters);
                    }

                    return m_selectedFileGroup.Parameters.Where(item =>
                    {
                        string filter = m_filterText.ToUpper(CultureInfo.CurrentCulture);
                        bool isMatch = item.Name.ToUpper(CultureInfo.CurrentCulture).Contains(filter);
                        isMatch |= item.Number.ToString(CultureInfo.CurrentCulture).Contains(filter);
                        return isMatch;
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// A snapshot of the members in ascending number order, which is also the order they are
        /// written to the device.
        /// </summary>
        public IList<GroupInfo> GroupElements
        {
            get
            {
                lock (this)
                {
                    return new List<GroupInfo>(m_groupElements.Values);
                }
            }
        }

        /// <summary>
        /// Set the maximum group elements
        /// </summary>
        public int MaxGroupElements
        {
            get;
            private set;
        }

        /// <summary>
        /// Reference to the parameters object
        /// </summary>
        public IDsiParametersClass Parameters
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the command to add
        /// </summary>
        public CustomGroupAddCommand AddCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the command to remove
        /// </summary>
        public CustomGroupRemoveCommand RemoveCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the enumerable list of file group info
        /// </summary>
        public IEnumerable<FileGroupInfo> FileGroupInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Filter text property
        /// </summary>
        private string m_filterText = string.Empty;

        /// <summary>
        /// filter Text exposed to UI
        /// </summary>
        public string FilterText
        {
            get
            {
                return m_filterText;
            }

            // The filtered list depends on this text, so both properties are raised together.
            set
            {
                m_filterText = value;
                OnPropertyChanged("FilterText", "AllFilteredItems");
            }
        }

        /// <summary>
        /// Buffer that holds the group elements.
        /// </summary>
        private SortedList<int, GroupInfo> m_groupElements = new SortedList<int, GroupInfo>();

        /// <summary>
        /// Gets or sets the group name
        /// </summary>
        public string GroupName
        {
            get
            {
                return m_groupName;
            }
            // Any edit, including setting the same text again, marks the view as changed and
            // re-evaluates whether writing is allowed.
            set
            {
                m_groupName = value;
                m_changesMade = true;
                OnPropertyChanged("GroupName", "IsOkToWriteChanges");
            }
        }

        /// <summary>
        /// Gets or sets the focus on the group name.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return m_isFocused;
            }
            // Raising GroupName makes the binding query validation again, so the error shows or
            // clears as focus leaves or enters the name box.
            set
            {
                m_isFocused = value;
                OnPropertyChanged("GroupName");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets if the group contains the number
        /// </summary>
        /// <param name="number">Number to available check in the group buffer</param>
        /// <returns>Returns true if the group contains the specified key, false if it doesn't</returns>
        internal bool GroupContainsItem(ushort number)
        {
            return m_groupElements.ContainsKey(number);
        }

        /// <summary>
        /// Adds an item to the buffer
        /// </summary>
        /// <param name="number">Number in the buffer to add</param>
        /// <param name="name">Name of the element.</param>
        internal void AddGroupItem(ushort number, string name)
        {
            // Throws ArgumentException if the number is already a member. The count is not checked
            // against MaxGroupElements here.
            lock (this)
            {
                m_groupElements.Add(number, new GroupInfo() { Number = number, Name = name });
            }

            m_changesMade = true;
            OnPropertyChanged("GroupElements", "IsOkToWriteChanges");
        }

        /// <summary>
        /// Removes an item from the buffer
        /// </summary>
        /// <param name="number">Number in the buffer to remove</param>
        internal void RemoveGroupItem(ushort number)
        {
            lock (this)
            {
                // Removing a number that isn't a member does nothing, but the view is still marked
                // as changed.
                m_groupElements.Remove(number);
            }

            m_changesMade = true;
            OnPropertyChanged("GroupElements", "IsOkToWriteChanges");
        }

        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        public FileGroupInfo SelectedFileGroup
        {
            get
            {
                return m_selectedFileGroup;
            }

            set
            {
                // A null value throws here; a node without a parameter list, such as a file
                // heading, is ignored and the current selection is kept.
                if (RefEqualityExtensions.IsNull(value.Parameters))
                {
                    //...dont assign
                }
                else
                {
                    m_selectedFileGroup = value;
                    OnPropertyChanged("SelectedFileGroup", "AllFilteredItems");
                }
            }
        }
        #endregion //UIProperties

        #region IDataErrorInfo
        /// <summary>
        /// Gets a string containing errors or an empty string
        /// </summary>
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the validation error message of the requested property
        /// </summary>
        /// <param name="propertyName">Name of the property we are checking</param>
        /// <returns>Returns a string containing the validation error</returns>
        public string this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }

        /// <summary>
        /// Gets or sets the string to report errors.
        /// </summary>
        /// <param name="propertyName">Name of the property to validate.</param>
        /// <returns>String containing the error message.</returns>
        private string GetValidationError(string propertyName)
        {
            switch (propertyName)
            {
                case "GroupName":
                    // While the name box has focus no error is reported, so partial input isn't
                    // flagged as the user types.
                    if( IsFocused )
                    {
                        return string.Empty;
                    }

                    if (ValidateGroupName() != string.Empty)
                    {
                        // The header and the detail are joined by a NUL character so the view can
                        // split them apart.
                        return Resources.EditCustomGroup_InvalidGroupNameHeader + "\0" + ValidateGroupName();
                    }

                    return string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the group name validation routine.
        /// </summary>
        /// <returns>String containing the results of validation.</returns>
        public String ValidateGroupName()
        {
            //Be paranoid.
            if (m_group.IsNull())
            {
                return string.Empty;
            }

            // Blocks on the validation task; this runs synchronously on every validation query.
            Result result = m_group.GroupName.Validate(m_groupName).Result;
            if( !result.IsSuccess() )
            {
                return result.Message;
            }

            return string.Empty;
        }
        #endregion //IDataErrorInfo

        /// <summary>
        /// Performs the notification of property changed
        /// </summary>
        /// <param name="properties">Properties that changed and might need notification.</param>
        private void OnPropertyChanged(params string[] properties)
        {
            PropertyChangedEventHandler pChanged;
            lock (this)
            {
                pChanged = PropertyChanged;
            }

            if (pChanged.IsNotNull())
            {
                foreach (var item in properties)
                {
                    pChanged(this, new PropertyChangedEventArgs(item));
                }
            }
        }

        /// <summary>
        /// Writes the changes to the server
        /// </summary>
        public async System.Threading.Tasks.Task WriteChanges()
        {
            var result = await PerformDownload();
            
            if (!result.IsSuccess())
            {
                ErrorMessage err = new ErrorMessage(result);                
                BasicMessageHelper.ShowMessageBox(err);
            }
        }

        /// <summary>
        /// Perform the download task
        /// </summary>
        /// <returns>Result of download</returns>
        private async Task<Result> PerformDownload()
        {
            // The name is written first, and the element write is skipped if it fails, so a failed
            // write never leaves new members under an unsaved name.
            var firstResult = await DataExtensions.WriteAsync(m_group.GroupName, GroupName);

            //Needed if there are multiple changes to be made such as new name and updated elements.
            if (!firstResult.IsSuccess())
            {
                return firstResult;
            }

            //Write the elements.
            Collection<ushort> groups = new Collection<ushort>();
            foreach (var item in GroupElements)
            {
                groups.Add(item.Number);
            }

            // Only the member numbers are written, in ascending order; the count can be shorter
            // than the slot count read at initialization.
            var result = await DataExtensions.WriteAsync(m_group.CustomElements, groups.AsReadOnly());
            
            if (!result.IsSuccess())
            {
                return result;
            }
            
            return result;
        }

        /// <summary>
        /// Gets if ok to write changes or not, checking for validation results as well.
        /// </summary>
        public bool IsOkToWriteChanges
        {
            get
            {
                //Added a second check to make sure user doesn't write no group name to disk.
                return m_changesMade && ValidateGroupName().Equals(string.Empty);
            }
        }
    }
}
