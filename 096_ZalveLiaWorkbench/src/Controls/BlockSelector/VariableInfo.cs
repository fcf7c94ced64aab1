/*
 * Wraps an IAcfVariable for binding, with an editable Name and an InstanceState label that only
 * raise change notifications when the value actually differs. The constructor calls Reset, which
 * copies the variable's name and marks a variable with no parent as new using localized text in
 * parentheses. Calling Reset again restores both values after edits.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    /// <summary>
    /// Variable Information
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "instantiate dynamically")]
    public class VariableInfo : ObservableObject
    {
        /// <summary>
        /// Fixed at construction; edits to Name stay in _name and nothing here writes them back to
        /// the variable.
        /// </summary>
        private readonly IAcfVariable _variable;
        private string _name;
        private string _instanceState;

        public VariableInfo(IAcfVariable variable)
        {
            _variable = variable;

            Reset();
        }

        /// <summary>
        /// internal variable
        /// </summary>
        public IAcfVariable Variable { get { return _variable; } }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name 
        {
            get
            {
                return _name;
            }

            set
            {
                // The equality check prevents redundant notifications, including those raised by
                // Reset when the values are unchanged.
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// New instance information
        /// </summary>
        public string InstanceState
        {
            get
            {
                return _instanceState;
            }

            set
            {
                if (_instanceState != value)
                {
                    _instanceState = value;
                    NotifyPropertyChanged(() => InstanceState);
                }
            }
        }

        /// <summary>
        /// Restore initial naming
        /// </summary>
        public void Reset()
        {
            // initial naming
            Name = Variable.Name;

            // new instance
            if (Variable.Parent == null)
            {
                InstanceState = "(" + ResBlockSelector.StateNew + ")";
            }
            else
            {
                // A variable that has a parent shows no state text.
                InstanceState = String.Empty;
            }
        }
        
    }
}
