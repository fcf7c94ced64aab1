using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;

using System.Collections.Generic;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
        /// <summary>
        /// Represents information about a StdDrive parameter group used for 
        /// populating the GroupDropDown.
        /// </summary>
        public class StdDriveGroupInfo : NotifyPropertyChanged
        {
            bool m_isExpanded = false;

            /// <summary>
            /// True if the group should be expanded in the display.
            /// </summary>
            public bool IsExpanded
            {
                get
                {
                    return m_isExpanded;
                }
                set
                {
                    m_isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }

            bool m_isSelected = false;

            /// <summary>
            /// True if the group should be selected in the display.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return m_isSelected;
                }
                set
                {
                    m_isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }

            /// <summary>
            /// The string shown to the user for this group.
            /// </summary>
            public string Text { get; private set; }

            /// <summary>
            /// Internal data used to identify the group if a user selects it.
            /// </summary>
            public object GroupInfo { get; private set; }

            /// <summary>
            /// Child groups that display below this group
            /// </summary>
            public IReadOnlyCollection<StdDriveGroupInfo> Children { get; private set; }


            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="text">An arbitrary string to display.</param>
            /// <param name="groupInfo">Arbitrary data about the group.</param>
            /// <param name="children">Child groups of this group.</param>
            public StdDriveGroupInfo(string text, object groupInfo, IReadOnlyCollection<StdDriveGroupInfo> children)
            {
                // The children collection is kept as passed in and not copied; the
                // HierarchicalDataTemplate binds it as the tree's next level.
                Text=text; this.GroupInfo = groupInfo; Children = children;
            }

            public override string ToString()
            {
                return Text;
            }
        }
}
