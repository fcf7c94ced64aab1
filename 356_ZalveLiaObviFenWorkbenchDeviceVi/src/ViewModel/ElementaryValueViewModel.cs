/*
 * Wraps an elementary value with fixed display data (name, group, comment, level) for binding.
 * Only StringValue can be written: it goes through to the wrapped value and raises a change
 * notification. The short constructor leaves the display data empty with level 0, and the long one
 * chains to it and then overwrites those fields.
 */
namespace ZalveLia.ObviFen.Workbench.DeviceView.ViewModel {
    using System.Diagnostics;
    using System.Linq.Expressions;

    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Wpf;

    [DebuggerDisplay("{Name} - Group: {GroupName}")]
    internal class ElementaryValueViewModel : ObservableObject {
        private readonly IAcfElementaryValue _elementaryValue;
        private readonly IAcfDataType _dataType;
        private readonly string _name;
        private readonly string _groupName;
        private readonly string _comment;
        private readonly int _level;

        public string GroupName {
            get { return this._groupName; }
        }

        public string Name {
            get { return this._name; }
        }

        public IAcfDataType DataType {
            get { return this._dataType; }
        }

        public int Level {
            get { return this._level; }
        }

        public string StringValue {
            get { return this._elementaryValue.StringValue; }
            set {
                this._elementaryValue.StringValue = value;
                // Raised after the wrapped value has been set, so a listener that reads
                // StringValue gets the new text.
                this.NotifyPropertyChanged(() => this.StringValue);
            }
        }

        public string Comment {
            get { return this._comment; }
        }

        public ElementaryValueViewModel(IAcfElementaryValue elementaryValue, IAcfDataType dataType) {
            // Empty rather than null, so bindings and the debugger display of an object built with
            // this constructor show blank text.
            this._groupName = string.Empty;
            this._elementaryValue = elementaryValue;
            this._dataType = dataType;
            this._name = string.Empty;
            this._comment = string.Empty;
            this._level = 0;
        }

        /// <summary>
        /// Runs the short constructor first; its defaults are then replaced, and a null argument
        /// stays null.
        /// </summary>
        public ElementaryValueViewModel(IAcfElementaryValue elementaryValue, IAcfDataType dataType, string name, string groupName, string comment, int level)
            : this(elementaryValue, dataType) {
            this._name = name;
            this._groupName = groupName;
            this._comment = comment;
            this._level = level;
        }
    }
}
