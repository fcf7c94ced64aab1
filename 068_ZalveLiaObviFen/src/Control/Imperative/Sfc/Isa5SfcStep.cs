/*
 * Models an SFC step. It holds an ordered action collection, two lazily built fields X (Bool) and
 * T (Time), and lazily built activation and duration expressions. It also presents itself as a
 * variable whose data type is the step itself. During loading, action references are queued
 * through EnqueueActionReferences and stay unresolved until UpdateReferencesCore drains the queue.
 * For each reference it resolves symbols, attaches the referenced control, gives the action an
 * indicator when it has no language, and appends the action to Actions. Parts created on first
 * access are wired through PostInitializeChild and released by Dispose.
 */
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Sfc;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Graphical;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control.Imperative.Sfc;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.ObviFen.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using Isa5SfcPartStrings = ZalveLia.ObviFen.Globalization.Control;

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Jordan: don't know why Dispose is not called. Perhaps there is a bug.")]
    public class Isa5SfcStep : Isa5SfcElement, IAcfStep, IAcfVariable, IAcfDataType
    {
        /// <summary>
        /// Names of the two fields that CreateInitialFields builds, X first and T second.
        /// </summary>
        public const string AttributeX = "X";
        public const string AttributeT = "T";
        public const string DefaultName = "S";

        private readonly Isa5SfcActionObservableCollection _actions;
        /// <summary>
        /// The queue holds pending references in arrival order; UpdateActionReferences empties it.
        /// </summary>
        private readonly Queue<Isa5SfcActionReference> _actionReferences;
        /// <summary>
        /// Stays null until Fields, GetCollectionsCore or InitializeFields builds the X and T
        /// collection.
        /// </summary>
        private IAcfCollection<IAcfField> _fields;

        private bool _isInitial;
        private IAcfVariableAccess _activation;
        private IAcfVariableAccess _duration;

        public Isa5SfcStep(IAcfElement context)
            : base(context)
        {
            _actions = new Isa5SfcActionObservableCollection();
            _actionReferences = new Queue<Isa5SfcActionReference>();
        }

        /// <summary>
        /// References are only stored here; nothing is resolved or added to Actions until
        /// UpdateReferencesCore runs.
        /// </summary>
        public void EnqueueActionReferences(IEnumerable<Isa5SfcActionReference> actionReferences)
        {
            foreach (var reference in actionReferences)
            {
                _actionReferences.Enqueue(reference);
            }
        }

        #region Graphical methods
        public override IAcfPoint[] GetInputPorts()
        {
            // The single input port is the step's point shifted by StepTransitionInputPortDelta;
            // the output port below uses StepTransitionOutputPortDelta in the same way.
            return new[] { new AcfPoint(System.Drawing.Point.Add(Point.Pt, StepTransitionInputPortDelta)) };
        }

        public override IAcfPoint[] GetOutputPorts()
        {
            return new[] { new AcfPoint(System.Drawing.Point.Add(Point.Pt, StepTransitionOutputPortDelta)) };
        }
        #endregion Graphical methods

        public IEnumerable<Isa5SfcActionReference> GetActionReferences()
        {
            // This returns the live queue rather than a copy, so it is empty after
            // UpdateReferencesCore has run.
            return _actionReferences;
        }

        #region Persistent Instance support
        public override string GetDefaultName()
        {
            return DefaultName;
        }

        protected override void Dispose(bool disposing)
        {
            // Owned parts are disposed only on the disposing path. The fields are nulled on both
            // paths, so later accessors would build fresh parts.
            if (disposing)
            {
                DisposePart(_fields);
                DisposePart(_activation);
                DisposePart(_duration);
            }

            _fields = null;
            _activation = null;
            _duration = null;

            base.Dispose(disposing);
        }

        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            // Base collections come first, then the step's own fields collection, which is created
            // here if it does not exist yet.
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        protected override object MakeHelpKey()
        {
            // The help key is the initial flag, so initial and ordinary steps can resolve to
            // different help entries.
            return IsInitial;
        }

        protected override IAcfValidator CreateValidatorCore()
        {
            return Isa5SfcStepValidator.Singleton;
        }

        protected override Type GetHelpType()
        {
            return typeof(IAcfStep);
        }

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
        {
            base.UpdateReferencesCore(symbolTable);

            // The Activation and Duration getters create these parts if they are missing, so both
            // always exist after this call.
            Activation.UpdateReferences(symbolTable);
            Duration.UpdateReferences(symbolTable);

            UpdateActionReferences(symbolTable, _actionReferences);
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            // Must preserve the indicated order:
            yield return GetFields();
        }

        private void UpdateActionReferences(IAcfSymbolicElementTable symbolTable, Queue<Isa5SfcActionReference> actionReferences)
        {
            // Each reference is dequeued before it is processed, so a repeated call does nothing
            // unless more references were enqueued.
            while (actionReferences.Any())
            {
                var actionReference = actionReferences.Dequeue();
                actionReference.UpdateReferences(symbolTable);
                // The control is attached before the indicator is set, so SetIndicatorIfApplicable
                // writes into the control just connected.
                ConnectActionControl(actionReference);

                // References that resolved to no action are dropped and never reach Actions.
                if (actionReference.Action != null)
                {
                    SetIndicatorIfApplicable((actionReference.Action));
                    Actions.Add(actionReference.Action);
                }
            }
        }

        private static void SetIndicatorIfApplicable(IAcfAction action)
        {
            if (action == null)
            {
                return;
            }

            // Actions with any language container keep their control unchanged.
            if (action.LangageContainers.Any())
            {
                return;
            }

            // A fresh variable access replaces any existing indicator and points at the action's
            // name; for example, action "Fill" gets the indicator reference "Fill".
            var indicator = (IAcfVariableAccess)action.CreatePart(typeof(IAcfVariableAccess));
            action.Control.Indicator = indicator;
            action.Control.Indicator.Reference = action.Name;
        }

        private static void ConnectActionControl(Isa5SfcActionReference actionReference)
        {
            // Both the action and the control must be present; otherwise the action keeps whatever
            // control it already has.
            if ((actionReference.Action == null) || (actionReference.ActionControl == null))
            {
                return;
            }

            ((Isa5SfcAction)actionReference.Action).SetControl(actionReference.ActionControl);
        }

        private IAcfDataType GetDataType(AcfStandardDataType standardDataType)
        {
            // With no finder service registered, the result is null and the field gets no data
            // type.
            var finder = (IIsa5StandardDataTypeFinder)GetService(typeof(IIsa5StandardDataTypeFinder));
            if (finder != null)
            {
                return finder.FindStandardDataType(standardDataType);
            }

            return null;
        }
        #endregion Persistent Instance Support

        #region Part support

        public IAcfExpression Activation
        {
            get { return _activation ?? InitializeActivation(); }
        }

        private IAcfVariableAccess InitializeActivation()
        {
            // Both expression parts start with an empty reference until loading or editing sets
            // one.
            _activation = Isa5SfcLanguageContainerFactory.CreateVariableAccess(Context);
            _activation.Reference = string.Empty;
            PostInitializeChild(_activation);
            return _activation;
        }

        public IAcfExpression Duration
        {
            get { return _duration ?? InitializeDuration(); }
        }

        private IAcfVariableAccess InitializeDuration()
        {
            _duration = Isa5SfcLanguageContainerFactory.CreateVariableAccess(Context);
            _duration.Reference = string.Empty;
            PostInitializeChild(_duration);
            return _duration;
        }

        #endregion Part Support

        #region Deprecated
        /// <summary>
        /// The obsolete member always reports TimeSpan.Zero and discards assigned values; the T
        /// field carries the attribute instead.
        /// </summary>
        [Obsolete]
        public TimeSpan T
        {
            get
            {
                return TimeSpan.Zero;
            }

            set
            {
            }
        }

        [Obsolete]
        public bool X
        {
            // The getter always returns false and the setter discards its value; the X field
            // carries the attribute instead.
            get { return false; }
            set { }
        }
        #endregion

        public bool IsInitial
        {
            get
            {
                return _isInitial;
            }

            set
            {
                // The flag is changed under the lock, and notification happens after the lock is
                // released.
                lock (SyncRoot)
                {
                    SetIsInitial(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetIsInitial(bool isInitial)
        {
            // When the value is unchanged, no isInitial change is deferred, although the setter
            // still calls NotifyPropertiesChanged.
            if (_isInitial == isInitial)
            {
                return;
            }

            _isInitial = isInitial;
            DeferPropertyChanged("isInitial");
        }

        public ObservableCollection<IAcfAction> Actions
        {
            // Callers receive the live collection, so additions and removals affect the step
            // directly.
            get { return _actions; }
        }

        #region Object equality

        public override int GetHashCode()
        {
            // The hash uses Name only, matching the name check in Equals.
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj.GetHashCode() != GetHashCode())
            {
                return false;
            }

            var step = obj as Isa5SfcStep;
            if (step == null)
            {
                return false;
            }

            // Actions are compared pairwise by index, walking back to front, using each action's
            // own Equals.
            if (step.Actions.Count != Actions.Count)
            {
                return false;
            }

            for (var i = Actions.Count - 1; i >= 0; i--)
            {
                if (!step.Actions[i].Equals(Actions[i]))
                {
                    return false;
                }
            }

            // Fields, activation, duration and pending references take no part in equality.
            return step.Name == Name && step.IsInitial == IsInitial && step.Point.Equals(Point) && step.GetComment().Equals(GetComment());
        }

        #endregion Object equality

        #region Accessors

        private IAcfField CreateX()
        {
            var x = CreateField();
            x.Name = AttributeX;
            x.DataType = GetDataType(AcfStandardDataType.Bool);
            x.Comment = Isa5SfcPartStrings.SfcStepAttributeXComment;
            return x;
        }

        private IAcfField CreateT()
        {
            var t = CreateField();
            t.Name = AttributeT;
            t.DataType = GetDataType(AcfStandardDataType.Time);
            // The comment comes from localized resources, like the X comment.
            t.Comment = t.Comment = Isa5SfcPartStrings.SfcStepAttributeTComment;
            return t;
        }
        #endregion Accessors

        public IAcfField CreateField()
        {
            return (IAcfField)CreatePart(typeof(IAcfField));
        }

        public IAcfCollection<IAcfField> Fields
        {
            get
            {
                // The lock ensures that concurrent first reads build a single fields collection.
                lock (SyncRoot)
                {
                    return GetFields();
                }
            }
        }

        private IAcfCollection<IAcfField> GetFields()
        {
            return _fields ?? InitializeFields();
        }

        private IAcfCollection<IAcfField> InitializeFields()
        {
            _fields = CreateInitialFields();
            PostInitializeChild(_fields);
            return _fields;
        }

        private IAcfCollection<IAcfField> CreateInitialFields()
        {
            // The initial collection is always [X, T] in that order, each field created as a part
            // of this step.
            return new Isa5Collection<IAcfField>(new[] { CreateX(), CreateT() });
        }

        /// <summary>
        /// The name, initial flag, position and comment are copied. The action instances themselves
        /// are added to the clone and shared with this step, while fields, expressions and queued
        /// references start fresh.
        /// </summary>
        public object Clone()
        {
            var clonedStep = Isa5SfcLanguageContainerFactory.CreateStep(Context);

            clonedStep.Name = Name;
            clonedStep.IsInitial = IsInitial;
            clonedStep.Point.Pt = Point.Pt;
            clonedStep.Comment = Comment;

            foreach (var action in Actions)
            {
                clonedStep.Actions.Add(action);
            }

            return clonedStep;
        }

        #region IAcfVariable's support

        public AcfReadWriteAccess AccessRights
        {
            // The variable-facing members return fixed values, and their setters discard
            // assignments.
            get { return AcfReadWriteAccess.ReadWrite; }
            set { }
        }

        public IAcfPartialDirectVariable Channel
        {
            get { return null; }
            set { }
        }

        public AcfVariableKind Kind
        {
            get { return AcfVariableKind.None; }
            set { }
        }

        public AcfVariableModifier Modifier
        {
            get { return AcfVariableModifier.Retain; }
            set { }
        }

        public IAcfValue InitialValue
        {
            get
            {
                // A new value is built on every read from the current Fields collection, with an
                // empty leading string.
                return new Isa5ComplexBodyValue(string.Empty, Fields);
            }

            set
            {
            }
        }

        public IAcfCategory Category
        {
            get { return null; }
        }

        public IAcfDataType DataType
        {
            // The step acts as its own complex data type, so DataType returns this.
            get { return this; }
            set { }
        }

        public bool IsComplexType
        {
            get { return true; }
        }

        public int MemoryLength
        {
            get { return 0; }
        }

        public AcfStandardDataType StandardDataType
        {
            get { return AcfStandardDataType.AnyDefinedType; }
            set { }
        }

        #endregion IAcfVariable's support
    }
}
