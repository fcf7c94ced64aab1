/*
 * A placeholder device node that stands for an empty slot in the device tree. It satisfies the
 * node, selection, component and search interfaces with fixed values, null views and setters that
 * ignore input. Its only live state is Order, which notifies on change and, together with the slot
 * offset, determines the displayed Name. UniqueName and ToString both return that Name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    [DebuggerDisplay("{Name}")]
    public class DeviceNodeDummyViewModel : ObservableObject, IDeviceNodeViewModel, ISelectable, IDeviceNodeComponent, ISearchable
    {
        /// <summary>
        /// Order is mutable so the slot can be renumbered. The offset is fixed at construction and
        /// shifts the number that appears in the name.
        /// </summary>
        private int _order;
        private readonly int _slotsOrderOffset;

        public bool IsDummy
        {
            get
            {
                return true;
            }
        }
        public string Name
        {
            get
            {
                // The displayed slot number is Order plus the offset. For example, order 3 with
                // offset 10 passes 13 to the OrderedEmptySlot format string.
                return string.Format(IoWiring.OrderedEmptySlot, Order + _slotsOrderOffset);
            }
        }
        public string UniqueName
        {
            get { return Name; }
        }
        /// <summary>
        /// Reports being a board even though it has no device. DeviceTemplateSelector tests IsDummy
        /// first, so this value does not pick the board template.
        /// </summary>
        public bool IsBoard
        {
            get { return true; }
        }
        /// <summary>
        /// Alias, Comment, IsExpanded, IsSelected and IsVirtual accept assignments but discard
        /// them, so bindings can write to them without changing anything.
        /// </summary>
        public string Alias
        {
            get
            {
                return String.Empty;
            }
            set
            {
            }
        }
        public bool SupportsAlias
        {
            get
            {
                return false;
            }
        }
        public string Comment
        {
            get { return String.Empty; }
            set
            {
            }
        }
        public bool IsExpanded
        {
            get { return false; }
            set
            {
            }
        }
        public bool IsSelected
        {
            get { return false; }
            set
            {
            }
        }
        public bool IsVirtual
        {
            get { return false; }
            set
            {
            }
        }
        public int Order
        {
            get { return _order; }
            set
            {
                _order = value;
                // Name depends on Order, yet only Order is announced here, so bindings to Name are
                // not notified when the order changes.
                NotifyPropertyChanged<int>(() => Order);
            }
        }
        public int ParentOrder
        {
            get { return -1; }
        }
        public int NumberOfChannels
        {
            get
            {
                return 0;
            }
        }
        public IChannelViewModel LastSelectedChannel
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        public IAcfIoDeviceNode Node
        {
            get { return null; }
        }

        public IAcfDeviceInfo Info
        {
            get { return null; }
        }

        public IIoWiringViewModel IoWiringInstance
        {
            get { return null; }
        }

        public DateTime SelectionTime
        {
           get
           {
               return DateTime.MinValue;
           }
        }

        public ICommand LockSelectedChannelsCommand
        {
            get { return null; }
        }

        public DeviceNodeDummyViewModel(int order, int orderOffset)
        {
            _order = order;
            // An offset of -1 is treated as no offset. For example, new
            // DeviceNodeDummyViewModel(2, -1) numbers the slot 2.
            _slotsOrderOffset = orderOffset == -1 ? 0 : orderOffset;
        }

        public void Dispose()
        { }

        public bool HasWiredVariables()
        {
            return false;
        }
        public void FreeAllChannels()
        { }

        public ICollectionView SubDevicesView
        {
            get { return null; }
        }
        public ICollectionView ChannelsView
        {
            get { return null; }
        }
        public ICollectionView OemParameters
        {
            get { return null; }
        }

        public IDeviceNodeViewModel GetLastSelectedDevice()
        {
            return null;
        }

        public void ToggleMode()
        { }

        public bool HasText(string toSearch)
        {
            // Reports a match only when the search text is null or empty, so any non-empty search
            // excludes empty slots.
            return String.IsNullOrEmpty(toSearch);
        }

        public IDeviceNodeViewModel ParentDevice
        {
            get { return null; }
        }

        public override string ToString()
        {
            return this.UniqueName;
        }
    }
}
