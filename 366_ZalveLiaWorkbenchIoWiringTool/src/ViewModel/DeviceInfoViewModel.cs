/*
 * Wraps one I/O device description so WPF views can show, edit and search it. The constructor
 * builds a child view model for each nested device info, recursing through the whole tree. It
 * exposes the children, and any OEM variables, as default collection views. A device counts as a
 * board when it has no nested device infos. Only boards report a type, channel limits and a
 * direction; other devices get empty strings or -1. Name and Comment write straight through to the
 * wrapped device info. HasText searches the device's own text first and then its descendants, so a
 * parent stays visible while any child matches.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Extensions;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    [DebuggerDisplay("Name {Name}")]
    public class DeviceInfoViewModel : ObservableObject, IDeviceInfoViewModel, ISelectable, ISearchable
    {
        /// <summary>
        /// The wrapped device info; the Name and Comment setters change it directly, so edits are
        /// shared with every other holder of the same object.
        /// </summary>
        private readonly IAcfIoDeviceInfo _deviceInfo;
        private readonly ObservableCollection<DeviceInfoViewModel> _childDevices;
        private bool _isSelected;
        

        public IAcfIoDeviceInfo Info
        {
            get
            {
                return _deviceInfo;
            }
        }

        public string Name
        {
            get
            {
                return _deviceInfo.Name;
            }
            set
            {
                _deviceInfo.Name = value;
                NotifyPropertyChanged(() => Name);
            }
        }
        /// <summary>
        /// Same as Name; ToString returns it, so list items display the device name.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return Name;
            }
        }
        /// <summary>
        /// Empty for non-board devices; a board reports the name of its data type.
        /// </summary>
        public string Type
        {
            get
            {
                if (!IsBoard)
                {
                    return string.Empty;
                }
                return _deviceInfo.DataType.Name;
            }
        }

        public string Direction
        {
            get
            {
                return GetDirection(_deviceInfo);
            }
        }

        public string Comment
        {
            get
            {
                return _deviceInfo.Comment;
            }
            set
            {
                _deviceInfo.Comment = value;
                NotifyPropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// Uses the documented subpart only when that subpart is itself an IAcfIoDeviceInfo with
        /// documentation; trailing whitespace is trimmed.
        /// </summary>
        public string Description
        {
            get
            {
                var documentedPart = _deviceInfo.FindSubpart<IAcfDocumentedPart>();
                if ((documentedPart == null) || !(documentedPart is IAcfIoDeviceInfo) ||
                    (documentedPart.Documentation == null))
                {
                    return string.Empty;
                }

                return documentedPart.Documentation.TrimEnd();
            }
        }

        /// <summary>
        /// Stays null when the device info does not provide a variable collection.
        /// </summary>
        public ICollectionView OemParameters
        {
            get;
            private set;
        }

        public ICollectionView ChildDevices
        {
            get;
            private set;
        }

        /// <summary>
        /// A value of -1 marks a non-board device, which has no channel range; NbMaxChannel follows
        /// the same rule.
        /// </summary>
        public int NbMinChannel
        {
            get
            {
                if (!IsBoard)
                {
                    return -1;
                }
                return _deviceInfo.NbMinChannel;
            }
        }

        public int NbMaxChannel
        {
            get
            {
                if (!IsBoard)
                {
                    return -1;
                }
                return _deviceInfo.NbMaxChannel;
            }
        }

        /// <summary>
        /// Recomputed on every read. A device info that does not provide a collection is a board,
        /// and so is a provider with an empty list; a provider with three child infos is not.
        /// </summary>
        public bool IsBoard
        {
            get
            {
                var deviceInfoCollectionProvider = _deviceInfo as IAcfDeviceInfoCollectionProvider;
                if (deviceInfoCollectionProvider == null)
                {
                    return true;
                }
                return !deviceInfoCollectionProvider.DeviceInfos.Any();
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged(() => IsSelected);
            }
        }


        /// <summary>
        /// Builds the child view models recursively, so one call covers the whole subtree; every
        /// child is cast to IAcfIoDeviceInfo.
        /// </summary>
        public DeviceInfoViewModel(IAcfIoDeviceInfo deviceInfo)
        {
            _deviceInfo = deviceInfo;
            _childDevices = new ObservableCollection<DeviceInfoViewModel>();

            var deviceInfoCollectionProvider = deviceInfo as IAcfDeviceInfoCollectionProvider;
            if (deviceInfoCollectionProvider != null)
            {
                deviceInfoCollectionProvider.DeviceInfos.ForEach(
                    d => _childDevices.Add(new DeviceInfoViewModel((IAcfIoDeviceInfo) d)));
            }
            // Binds to the observable collection, so any child added later would show up in the
            // view.
            ChildDevices = CollectionViewSource.GetDefaultView(_childDevices);

            var variableCollectionProvider = _deviceInfo as IAcfVariableCollectionProvider;
            if (variableCollectionProvider != null)
            {
                // Keeps only the entries that are IAcfVariable.
                OemParameters = CollectionViewSource.GetDefaultView(variableCollectionProvider.Variables.OfType<IAcfVariable>());
            }
        }

        /// <summary>
        /// A null or empty search term matches every device. The fields are joined without
        /// separators, so a term can match across a field boundary: with Name "AB" and Type "CD",
        /// the term "BC" matches.
        /// </summary>
        public bool HasText(string toSearch)
        {
            if (string.IsNullOrEmpty(toSearch))
            {
                return true;
            }
            string contentToSearchIn = _deviceInfo.Name + Type + Direction + _deviceInfo.Comment + _deviceInfo.Description +
                                       Description;
            bool hasText = (contentToSearchIn.IndexOf(toSearch, StringComparison.OrdinalIgnoreCase) >= 0);

            // With no children, or on a direct match, the result is decided here; otherwise it is
            // true when any child matches, checked recursively.
            if (ChildDevices.IsEmpty || hasText)
            {
                return hasText;
            }
            return _childDevices.Where(d => d.HasText(toSearch)).Any();
        }

        /// <summary>
        /// Returns empty when the argument is null or this view model is not a board; the
        /// argument's ChannelKind picks the localized label.
        /// </summary>
        public string GetDirection(IAcfIoDeviceInfo deviceInfo)
        {
            if ((deviceInfo == null) || !IsBoard)
            {
                return string.Empty;
            }

            switch (deviceInfo.ChannelKind)
            {
                case AcfVariableKind.InputVariable:
                    return IoWiring.Input;
                case AcfVariableKind.OutputVariable:
                    return IoWiring.Output;
                case AcfVariableKind.Internal:
                    return IoWiring.Internal;
            }
            // Any other channel kind gives an empty direction.
            return string.Empty;
        }

        public override string ToString()
        {
            return UniqueName;
        }
    }
}
