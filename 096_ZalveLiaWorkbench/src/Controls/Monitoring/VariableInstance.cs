/*
 * Wraps one variable as the root of a monitored value tree. Setting Variable, done from the
 * constructor, runs InitValue, which turns the variable's reference name into a variable access
 * and builds Value through ValueBase.CreateValue with this instance as owner. Child values such as
 * structure fields use CreateVariableAccess and the cached SymbolTable to address their own
 * members. The flags only store a value and notify when it changes.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls.Monitoring
{
    public class VariableInstance : ObservableObject
    {
        IAcfVariable _variable = null;
        ValueBase _value = null;
        IAcfSymbolicElementTable _symbolTable = null;

        bool _isOnline;

        public VariableInstance(IAcfVariable variable)
        {
            // Going through the private setter builds Value at once; a null variable leaves Value
            // unset because the setter sees no change.
            Variable = variable;
        }

        public IAcfVariable Variable
        {
            get { return _variable; }
            private set
            {
                if (_variable != value)
                {
                    _variable = value;
                    NotifyPropertyChanged(() => Variable);
                    InitValue();
                }
            }
        }

        public ValueBase Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    NotifyPropertyChanged(() => Value);
                }
            }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                if (_isOnline != value)
                {
                    _isOnline = value;
                    NotifyPropertyChanged(() => IsOnline);
                }
            }
        }

        bool _isEditable;

        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                if (_isEditable != value)
                {
                    _isEditable = value;
                    NotifyPropertyChanged(() => IsEditable);
                }
            }
        }

        /// <summary>
        /// A one-element sequence, even when Value is null.
        /// </summary>
        public IEnumerable<ValueBase> Children => new[] { Value };

        public IAcfSymbolicElementTable SymbolTable
        {
            get
            {
                // Created on first use and cached; Variable must implement
                // IAcfServiceProviderElement or the cast throws.
                if (_symbolTable == null)
                {
                    var serviceProvider = (IAcfServiceProviderElement)Variable;
                    _symbolTable = serviceProvider.CreateSymbolicElementTable();
                }
                return _symbolTable;
            }
        }

        /// <summary>
        /// Parses the reference text against SymbolTable with the variable's expression parser
        /// service, then gives the access the same Parent as the variable.
        /// </summary>
        public IAcfVariableAccess CreateVariableAccess(string symbolReference)
        {
            var serviceProvider = (IAcfServiceProviderElement)Variable;
            var expressionParser = (IAcfExpressionParser)serviceProvider.GetService(typeof (IAcfExpressionParser));
            var variableAccess = (IAcfVariableAccess)expressionParser.ParseExpression(SymbolTable, symbolReference);
            variableAccess.Parent = Variable.Parent;
            return variableAccess;
        }

        private void InitValue()
        {
            // This name is the base that structure values extend with a dot and field name.
            var reference = Variable.GetReferenceName();
            IAcfVariableAccess variableAccess = CreateVariableAccess(reference);

            Value = Variable == null ? null : ValueBase.CreateValue(this, variableAccess, Variable.InitialValue);
        }

        /// <summary>
        /// Null, not empty, when Value is null.
        /// </summary>
        public IEnumerable<SimpleValue> SimpleValues => Value?.SimpleValues;

        bool _isNameEditable;

        public bool IsNameEditable
        {
            get { return _isNameEditable; }
            set { if (_isNameEditable != value) { _isNameEditable = value; NotifyPropertyChanged(() => IsNameEditable); } }
        }


        bool _isInitialValueEditable;

        public bool IsInitialValueEditable
        {
            get { return _isInitialValueEditable; }
            set { if (_isInitialValueEditable != value) { _isInitialValueEditable = value; NotifyPropertyChanged(() => IsInitialValueEditable); } }
        }
    }
}
