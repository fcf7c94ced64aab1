/*
 * View model behind a parameters panel for one program unit. It exposes the unit's display name,
 * editing flags and a wrapper over its variables. RefreshState derives every editing flag from the
 * unit's status and the online-change rules, and the IsEditable setter in turn sets
 * IsOutputEditable. A weak listener on the unit's Name property re-raises Name for bindings. For
 * operator units, SetInputsVariablesCount swaps the variables wrapper to a modified clone holding
 * a chosen number of input-edge variables, leaving the unit itself unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Internal;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls.Parameters {
    public partial class WbPouInfo : ObservableObject, IWeakEventListener {
        public static string VariablesResetEventName = "Variables";

        private IAcfDebuggerListener _debuggerListener;

        private readonly IAcfPou _pou;
        private WbPouVariableCollectionInfo _variables;
        /// <summary>
        /// Starts true, but the constructor's RefreshState call overwrites it from the unit's
        /// status.
        /// </summary>
        private bool _isDocumentationReadOnly = true;
        private bool _isEditable;
        private bool _isOutputEditable;
        private bool _allowEvents;
        private bool _isReadonly;
        private bool _isParameterListEditable;

        private readonly WbPouAdditionalInfo _pouAdditionalInfo;

        public WbPouInfo(IAcfPou pou) {
            _pou = pou;
            // A weak subscription, so the unit does not hold this view model alive; only "Name"
            // changes reach ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(_pou, this, "Name");
            _pouAdditionalInfo = new WbPouAdditionalInfo(pou);
            // Flags start false, so a unit found editable here raises IsEditable and, through its
            // setter, IsOutputEditable.
            RefreshState();

        }

        public IAcfPou Pou {
            get { return _pou; }
        }

        /// <summary>
        /// Recomputes what the panel lets the user change, after the debug mode or the online change
        /// permission changed: a unit that is not read-only is editable in design mode, and online
        /// only while restricted elements may be changed.
        /// </summary>
        public void RefreshState() {
            bool isReadOnly = (_pou.Status & AcfElementStatus.ReadOnly) == AcfElementStatus.ReadOnly;
            // Example: not read-only, not editable online and restricted changes not allowed gives
            // IsEditable false, IsReadonly true and a disabled parameter list, while documentation
            // stays editable.
            IsEditable = !isReadOnly
                         && (OnlineBehavior.IsElementEditable(_pou) || AcfFeatureMatrixUtility.CanModifyRestrictedElementsInOnlineChange);
            IsReadonly = !IsEditable;
            IsParameterListEnable = IsEditable;
            // Documentation follows only the ReadOnly status bit, not the online state.
            IsDocumentationReadOnly = isReadOnly;
        }

        public string Name {
            get { return _pouAdditionalInfo.DisplayName; }
        }

        public bool IsDocumentationReadOnly {
            get {
                return _isDocumentationReadOnly;
            }
            set {
                if (_isDocumentationReadOnly != value) {
                    _isDocumentationReadOnly = value;
                    NotifyPropertyChanged(() => IsDocumentationReadOnly);
                }
            }
        }

        public void ResetVariables() {
            ResetVariables(Pou.Variables);
        }

        /// <summary>
        /// Builds the replacement wrapper before disposing the old one, then notifies so bindings
        /// pick up the new collection.
        /// </summary>
        private void ResetVariables(IAcfCollection<IAcfVariable> variables) {
            var oldVariables = _variables;
            _variables = new WbPouVariableCollectionInfo(variables, this);
            if (oldVariables != null) {
                oldVariables.Dispose();
            }
            NotifyPropertyChanged(() => Variables);
        }

        public WbPouVariableCollectionInfo Variables {
            get {
                if (_variables == null) {
                    // Created lazily from the unit's own variables; after ResetVariables it may
                    // instead wrap a cloned operator's list.
                    _variables = new WbPouVariableCollectionInfo(Pou.Variables, this);
                }
                return _variables;
            }
        }

        public bool IsEditable {
            get { return _isEditable; }
            set {
                if (_isEditable != value) {
                    _isEditable = value;
                    NotifyPropertyChanged(() => IsEditable);
                    // Recomputed only when IsEditable actually changes; function units never get
                    // editable outputs.
                    IsOutputEditable = IsEditable && !(Pou is IAcfFunction);
                }
            }
        }

        public bool IsReadonly {
            get {
                return _isReadonly;
            }
            set {
                if (_isReadonly != value) {
                    _isReadonly = value;
                    NotifyPropertyChanged(() => IsReadonly);
                }
            }
        }

        public bool AllowEvents {
            get { return _allowEvents; }
            set {
                if (_allowEvents != value) {
                    _allowEvents = value;
                    NotifyPropertyChanged(() => AllowEvents);
                }
            }
        }


        public bool IsOutputEditable {
            get {
                // Even when the stored flag is true, the getter reports false for units whose data
                // type is a function block instance.
                return _isOutputEditable &&
                       !Pou.DataTypeIs<IAcfFunctionBlockInstance>();
            }
            set {
                if (_isOutputEditable != value) {
                    _isOutputEditable = value;
                    NotifyPropertyChanged(() => IsOutputEditable);
                }
            }
        }


        public bool IsParameterListEnable {
            get { return _isParameterListEditable; }
            set {
                if (_isParameterListEditable != value) {
                    _isParameterListEditable = value;
                    NotifyPropertyChanged(() => IsParameterListEnable);
                }
            }
        }

        public IServiceProvider ServiceProvider {
            get; set;
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            var pce = e as PropertyChangedEventArgs;
            // Any other property or manager is ignored, yet true is still returned to mark the
            // event handled.
            if (managerType == typeof(PropertyChangedEventManager) && pce.PropertyName == "Name") {
                NotifyPropertyChanged(() => Name);
            }
            return true;
        }

        /// <summary>
        /// Previews an operator with nbInputs inputs without touching the unit. Example: two inputs
        /// and one output give three variables; nbInputs 4 yields five, so the wrapper is replaced.
        /// An equal count keeps the current wrapper.
        /// </summary>
        internal void SetInputsVariablesCount(Int32 nbInputs) {
            IAcfOperator clonedOperator = GetClonedOperatorPouWithSpecifiedInputs(nbInputs);
            if (Variables.Collection.Count != clonedOperator.Variables.Count) {
                ResetVariables(clonedOperator.Variables);
            }
        }

        private IAcfOperator GetClonedOperatorPouWithSpecifiedInputs(Int32 nbInputs) {
            // Works on a clone, so the unit's own operator keeps its variables.
            IAcfOperator pouOperator = AcfPart.FindSubpart<IAcfOperator>(_pou);
            var newPouOperator = (pouOperator != null ? pouOperator.Clone() : null) as IAcfOperator;
            if (newPouOperator != null) {
                List<IAcfVariable> listVariable =
                    newPouOperator.Variables.Where(v => v.Kind == AcfVariableKind.VariableInputEdge).ToList();
                // With no input-edge variables the clone is returned unchanged.
                if (listVariable.Count > 0) {
                    IAcfDataType referenceType = listVariable.First().DataType;
                    foreach (IAcfVariable acfVariable in listVariable) {
                        newPouOperator.Variables.Remove(acfVariable);
                    }
                    // Example: nbInputs 3 inserts i1, i2 and i3 at positions 0 to 2, ahead of the
                    // remaining variables; nbInputs 0 leaves no inputs.
                    for (Int32 i = 1; i <= nbInputs; i++) {
                        IAcfVariable newVariable = newPouOperator.CreateVariable();
                        newVariable.Name = String.Format("i{0}", i);
                        newVariable.DataType = referenceType;
                        newVariable.Kind = AcfVariableKind.VariableInputEdge;
                        newPouOperator.Variables.Insert(i - 1, newVariable);
                    }
                }
            }
            // Null when the unit has no operator subpart.
            return newPouOperator;
        }
    }
}
