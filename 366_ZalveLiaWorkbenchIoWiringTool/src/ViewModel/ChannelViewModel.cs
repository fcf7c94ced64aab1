/*
 * A view model for one I/O channel of a parent device: it wraps that device's direct variable and,
 * optionally, a variable wired to it. Name and Comment read through to the direct variable.
 * Comment edits become commands on the parent's commands manager, except during undo/redo or a
 * running action, when they are written directly. The object subscribes to PropertyChanged of the
 * direct variable from construction and of the wired variable while one is set, re-raising changes
 * as its own notifications; Dispose removes both subscriptions. Wiring and unwiring are issued as
 * commands through IoWiringInstance, which is reached via the parent device.
 */
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.IoWiringTool.Commands;
using ZalveLia.Workbench.IoWiringTool.ViewPoints;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.IoWiringTool.Util;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    [TypeDescriptionProvider(typeof(Workbench.ComponentModel.TypeDescription.TypeDescriptionProviderProxy<ZalveLia.Workbench.IoWiringTool.ViewPoints.ChannelViewPoint>))]
    [DebuggerDisplay("Channel {Name}")]
    public class ChannelViewModel : ObservableObject, IChannelViewModel
    {
        private readonly IDeviceNodeViewModel _parentDevice;
        /// <summary>
        /// Set once in the constructor; it backs Name, UniqueName and Comment, and its
        /// PropertyChanged stays subscribed until Dispose.
        /// </summary>
        private readonly IAcfPartialDirectVariable _directVariable;
        /// <summary>
        /// May be null. The WiredVariable setter keeps one PropertyChanged subscription on the
        /// current value, and WiredVariablePropertyChanged clears both the field and that
        /// subscription.
        /// </summary>
        private IAcfVariable _wiredVariable;
        private bool _isSelected;

        private ZalveLia.Acf.Control.IAcfValue _logicalValue;
        private ZalveLia.Acf.Control.IAcfValue _physicalValue;

        private bool _isLocked;
        /// <summary>
        /// Makes the unsubscription in Dispose run at most once.
        /// </summary>
        private bool _isDisposed;

        public string Name
        {
            get
            {
                // With nothing wired, or a wired variable of kind Uncompatible, only the direct
                // name is shown; otherwise a channel "X" wired to "Y" reads "X=Y".
                if (_wiredVariable == null || _wiredVariable.Kind == AcfVariableKind.Uncompatible)
                {
                    return _directVariable.Name;
                }
                else
                {
                    return string.Format("{0}={1}", _directVariable.Name, WiredVariableDisplayName);
                }
            }
        }

        public string Comment
        {
            get { return _directVariable.Comment; }
            set
            {
                // While the manager is replaying undo/redo or executing an action, the value is
                // applied directly, so a change made from within a command does not issue another
                // command.
                if (_parentDevice.IoWiringInstance.CommandsManager.IsDoingUndoRedo || _parentDevice.IoWiringInstance.CommandsManager.IsExecutingAction)
                {
                    _directVariable.Comment = value;
                    NotifyPropertyChanged(() => this.Comment);
                }
                else
                {
                    // When wired, a command is issued if the value differs from the wired
                    // variable's comment or, failing that, from the direct variable's comment; an
                    // unchanged value issues nothing.
                    if (_wiredVariable != null && !_wiredVariable.Comment.Equals(value))
                    {
                        var command = new ChannelCommentCommand(this, value);
                        _parentDevice.IoWiringInstance.CommandsManager.Do(command);
                    }
                    else if (!_directVariable.Comment.Equals(value))
                    {
                        var command = new ChannelCommentCommand(this, value);
                        _parentDevice.IoWiringInstance.CommandsManager.Do(command);
                    }
                }
            }
        }

        public string UniqueName
        {
            get { return _directVariable.Name; }
        }

        [ReadOnly(true)]
        public IAcfVariable WiredVariable
        {
            get { return _wiredVariable; }
            set
            {
                // Detach from the previous variable first so it no longer raises notifications on
                // this channel.
                if (_wiredVariable != null)
                {
                    _wiredVariable.PropertyChanged -= this.WiredVariablePropertyChanged;
                }
                _wiredVariable = value;
                if (_wiredVariable != null)
                {
                    _wiredVariable.PropertyChanged += this.WiredVariablePropertyChanged;
                }
                NotifyPropertyChanged(() => this.WiredVariable);
                // Name depends on the wired variable, so it is refreshed as well.
                NotifyPropertyChanged(()=>this.Name);
            }
        }
        
        protected virtual string WiredVariableDisplayName
        {
            get
            {
                string displayName = _wiredVariable.GetFullName();
                // For arrays the element index is appended: the last address part of this channel
                // minus that of the wired variable's channel, for example 7 - 4 gives "[3]".
                if (_wiredVariable.IsAnArray())
                {
                    var directVar = _directVariable as IAcfDirectVariable;
                    var channel = _wiredVariable.Channel as IAcfDirectVariable;
                    if (directVar != null && channel != null)
                    {
                        uint directVarOrder = directVar.GetAddress().Last();
                        uint channelOrder = channel.GetAddress().Last();
                        uint indice = directVarOrder - channelOrder;
                        displayName = displayName + "[" + indice + "]";
                    }
                }
                return displayName;
            }
        }

        [ReadOnly(true)]
        public int Order
        {
            get
            {
                // The greedy ".*" makes the group take the digits after the last dot, so
                // "Dev.In.12" yields 12.
                var match = Regex.Match(_directVariable.Name, @".*\.(?<order>\d*)");
                return Convert.ToInt32(match.Groups["order"].Value);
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
                // The selection owner is updated before listeners are notified of the new flag.
                IoWiringInstance.UpdateSelection(this);
                NotifyPropertyChanged(() => this.IsSelected);
            }
        }

        [Browsable(false)]
        public IAcfValue LogicalValue
        {
            get
            {
                return _logicalValue;
            }
            set
            {
                _logicalValue = value;
                NotifyPropertyChanged(() => this.LogicalValue);
            }
        }

        [Browsable(false)]
        public IAcfValue PhysicalValue
        {
            get
            {
                return _physicalValue;
            }
            set
            {
                _physicalValue = value;
                NotifyPropertyChanged(() => this.PhysicalValue);
            }
        }

        [Browsable(false)]
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                _isLocked = value;
                NotifyPropertyChanged(() => this.IsLocked);
            }
        }

        [Browsable(false)]
        public IAcfPartialDirectVariable DirectVariable
        {
            get { return _directVariable; }
        }

        [Browsable(false)]
        public IIoWiringViewModel IoWiringInstance
        {
            // Resolved through the parent device on each access rather than stored here.
            get { return ParentDevice.IoWiringInstance; }
        }

        [Browsable(false)]
        public IDeviceNodeViewModel ParentDevice
        {
            get { return _parentDevice; }
        }


        public ChannelViewModel(IAcfPartialDirectVariable directVariable, IDeviceNodeViewModel parentDevice)
        {
            _directVariable = directVariable;
            _parentDevice = parentDevice;

            // Only Comment changes are forwarded; the handler stays attached until Dispose.
            _directVariable.PropertyChanged += this.DirectVariablePropertyChanged;
        }

        private void WiredVariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IAcfVariable wiredVar = sender as IAcfVariable;
            // Any property change arrives here, but it is acted on only when the wired variable's
            // Channel has become null. The channel then drops its reference and subscription and
            // refreshes WiredVariable and Name.
            if (wiredVar == null || wiredVar.Channel != null)
            {
                return;
            }

            if (_wiredVariable != null)
            {
                _wiredVariable.PropertyChanged -= this.WiredVariablePropertyChanged;
                _wiredVariable = null;
            }
            NotifyPropertyChanged(() => this.WiredVariable);
            NotifyPropertyChanged(() => this.Name);
        }

        private void DirectVariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ordinal match on the property name, so only an exact "Comment" is forwarded.
            if (e.PropertyName.Equals("Comment", StringComparison.Ordinal))
            {
                NotifyPropertyChanged(() => this.Comment);
            }
        }

        public void WireVariable(IAcfVariable variable)
        {
            // Wiring goes through the commands manager instead of setting WiredVariable directly.
            var command = new Commands.WireVariableCommand(DirectVariable, variable, IoWiringInstance);
            IoWiringInstance.CommandsManager.Do(command);
        }

        public void UnwireVariable()
        {
            var command = new UnwireVariableCommand(DirectVariable, IoWiringInstance);
            IoWiringInstance.CommandsManager.Do(command);
            // Selection is refreshed after the unwire command has run.
            IoWiringInstance.UpdateSelection(this);
        }

        public void Dispose()
        {
            Dispose(true);            
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Returns on repeat calls and when isDisposing is false; the flag is set only after
            // both handlers are removed.
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            if (_wiredVariable != null)
            {
                _wiredVariable.PropertyChanged -= this.WiredVariablePropertyChanged;
            }
            if (_directVariable != null)
            {
                _directVariable.PropertyChanged -= this.DirectVariablePropertyChanged;
            }
            _isDisposed = true;
        }

        public override string ToString()
        {
            // Shows the direct variable's name, without the wired suffix that Name adds.
            return UniqueName;
        }
    }
}
