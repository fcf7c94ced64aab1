/*
 * Exposes one OEM parameter variable of a device node to the WPF tool: its name, comment, data
 * type, initial value as text, and selection state. Reads go straight to the wrapped variable.
 * Writes to Comment and InitialValueString are dropped when the variable's access is read-only. An
 * initial-value edit from the UI is wrapped in an OemParameterValueCommand and handed to the
 * device's commands manager. The value is written to the variable directly only while that manager
 * reports undo/redo or an action in progress, and the new value is built by the node's
 * string-to-value factory.
 */
using System;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using System.Text.RegularExpressions;
    using System.Windows;

    using Commands;

    using Globalization;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Wpf;

    public class OemParameterViewModel : ObservableObject, IOemParameterViewModel, ISelectable, IDeviceNodeComponent
    {
        /// <summary>
        /// The wrapped variable; every property except IsSelected reads or writes it, and it is not
        /// checked for null.
        /// </summary>
        private readonly IAcfVariable _oemParameter;

        /// <summary>
        /// Owning device node; it supplies the name prefix, the commands manager and the node that
        /// is searched for a value factory.
        /// </summary>
        private readonly IDeviceNodeViewModel _deviceNodeViewModel;

        public string Name
        {
            get
            {
                return _oemParameter.Name;
            }
        }

        public string UniqueName
        {
            get
            {
                // Device name and parameter name are joined with no separator, so device "Drive1"
                // and parameter "Speed" give "Drive1Speed".
                return string.Format("{0}{1}", _deviceNodeViewModel.UniqueName, Name);
            }
        }

        public string Comment
        {
            get
            {
                return _oemParameter.Comment;
            }

            set
            {
                // Read-only parameters ignore edits silently and raise no change notification.
                if (IsReadOnly)
                {
                    return;
                }

                _oemParameter.Comment = value;
                NotifyPropertyChanged(() => Comment);
            }
        }

        public IAcfDataType DataType
        {
            get
            {
                return _oemParameter.DataType;
            }
        }

        public bool IsReadOnly
        {
            get { return _oemParameter.AccessRights == Acf.Core.Authoring.AcfReadWriteAccess.ReadOnly; }
        }

        public bool IsBoolType
        {
            get
            {
                // Compares base types, so any type whose base is Bool counts as boolean.
                return _oemParameter.DataType.StandardDataType.GetBaseType() == AcfStandardDataType.Bool;
            }
        }

        public string InitialValueString
        {
            get
            {
                // Elementary values are formatted by kind: strings through StringValue, booleans
                // through BoolValue, and everything else through ToString with a leading
                // digits-and-# prefix removed.
                var element = _oemParameter.InitialValue as IAcfElementaryValue;
                if (element != null)
                {
                    if (!IsBoolType)
                    {
                        if (_oemParameter.DataType.StandardDataType.IsSameFamily(AcfStandardDataType.String))
                        {
                            return element.StringValue;
                        }

                        var prefixedValue = _oemParameter.InitialValue.ToString();
                        // Strips only a prefix at the very start, so "16#FF" becomes "FF"; text
                        // without such a prefix is returned unchanged.
                        string actualValue = Regex.Replace(prefixedValue, @"^\d+#", string.Empty);
                        return actualValue;
                    }
                    // Yields bool.ToString(), so the text is "True" or "False".
                    return element.BoolValue.ToString();
                }

                // A missing initial value shows as an empty string rather than null.
                if (_oemParameter.InitialValue == null)
                {
                    return string.Empty;
                }

                var valuePlain = _oemParameter.InitialValue.ToString();
                string value = Regex.Replace(valuePlain, @"^\d+#", string.Empty);
                return value;
            }

            set
            {
                if (IsReadOnly)
                {
                    return;
                }

                // Direct write path, taken only while the commands manager is replaying undo/redo
                // or running an action; any other edit falls through to command creation below.
                if (_deviceNodeViewModel.IoWiringInstance.CommandsManager.IsDoingUndoRedo || _deviceNodeViewModel.IoWiringInstance.CommandsManager.IsExecutingAction)
                {
                    // Selects the parameter before changing it, and raises IsSelected only if it
                    // was not already selected.
                    if (!_isSelected)
                    {
                        IsSelected = true;
                    }

                    try
                    {
                        var newValue = CreateInitialValue(value);
                        // A null result (no factory, or a rejected value already reported) keeps
                        // the old value and sends no notification.
                        if (newValue != null)
                        {
                            _oemParameter.InitialValue = newValue;
                            NotifyPropertyChanged(() => InitialValueString);
                        }
                    }
                    catch (FormatException ex)
                    {
                        MessageBox.Show(ex.Message, IoWiring.IoWiringCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (NotSupportedException ex)
                    {
                        // Prefers the inner exception's message when there is one.
                        MessageBox.Show(ex.InnerException != null ? ex.InnerException.Message : ex.Message, IoWiring.IoWiringCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    // Returns here so the direct write does not also become a new command.
                    return;
                }

                // Ordinary edits go to the commands manager as a command instead of touching the
                // variable here.
                var command = new OemParameterValueCommand(this, value);
                _deviceNodeViewModel.IoWiringInstance.CommandsManager.Do(command);
            }
        }

        /// <summary>
        /// Held only in this view model and not stored in the variable.
        /// </summary>
        private bool _isSelected;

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

        public IDeviceNodeViewModel ParentDevice
        {
            get
            {
                return _deviceNodeViewModel;
            }
        }

        public OemParameterViewModel(IAcfVariable oemParameter, IDeviceNodeViewModel deviceNodeViewModel)
        {
            _oemParameter = oemParameter;
            _deviceNodeViewModel = deviceNodeViewModel;
        }

        /// <summary>
        /// Builds a value from text using the IAcfFactory found as a subpart of the device's node,
        /// passing the variable so the factory has its type. It returns null silently when the node
        /// has no such factory. When the factory rejects the text, it shows an error box naming the
        /// text and data type and then returns null. Exceptions from the factory propagate to the
        /// caller.
        /// </summary>
        private IAcfValue CreateInitialValue(string value)
        {
            var factory = _deviceNodeViewModel.Node.FindSubpart<IAcfFactory<string, IAcfVariable, IAcfValue>>();
            if (factory == null)
            {
                return null;
            }

            var newValue = factory.CreatePart(value, _oemParameter);
            if (newValue == null)
            {
                string message = string.Format(IoWiring.ErrorUpdatingValueMessageFormat, value, _oemParameter.DataType);
                string caption = string.Format(IoWiring.ErrorUpdatingValueCaptionFormat, _oemParameter.Name);
                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return newValue;
        }

        public override string ToString()
        {
            return UniqueName;
        }
    }
}
