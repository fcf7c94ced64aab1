/*
 * Models one SFC action. It owns an action control, which is either created on first access or
 * supplied through SetControl. It classifies itself as Undefined, Language, Event or Boo from that
 * control's indicator and its language containers. Once attached to a parent, it listens to the
 * parent's ListChanged and only marks its stored index as stale, and the index is recomputed when
 * the text-buffer location is read. Changes to the language-container collection, and text changes
 * in the first container, make the control update its indicator. A rename is copied into the
 * indicator reference while the action has no language containers.
 */
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Sfc;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Utilities;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    public class Isa5SfcAction : Isa5SfcElement, IAcfAction
    {
        private const string DefaultName = "Action";
        /// <summary>
        /// Stays null until the Control getter creates a default control or SetControl supplies
        /// one; ResetActionControl unsubscribes it before it is replaced.
        /// </summary>
        private IAcfActionControl _actionControl;
        /// <summary>
        /// Set by OnAggregatorListChanged and cleared by UpdateTextBufferLocation, so the index is
        /// recomputed at most once per burst of sibling changes.
        /// </summary>
        private bool _isTextBufferLocationInvalidated;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not ready to replace statements by private methods.")]
        public Isa5SfcAction(IAcfElement context)
          : base(context)
        {
            // Nothing to do.
        }

        /* 
         * For internal use only 
         */
        internal SfcActionKind DetermineActionKind()
        {
            // Reading Control creates and wires a default Isa5SfcActionControl when none is set
            // yet, so this overload can allocate.
            return DetermineActionKind(Control.Indicator);
        }

        /*
         * For internal use only
         */
        internal SfcActionKind DetermineActionKind(IAcfVariableAccess indicator)
        {
            // With no indicator, only the language-container count matters: zero gives Undefined
            // and one or more gives Language.
            if (indicator == null)
            {
                return LangageContainers.Count == 0 ? SfcActionKind.Undefined : SfcActionKind.Language;
            }
            else if (IsEventAction())
            {
                return SfcActionKind.Event;
            }
            else
            {
                return SfcActionKind.Boo;
            }
        }

        private bool IsEventAction()
        {
            // Event actions exist only inside function POUs; any other parent kind, or a parent
            // that is not a POU, yields false.
            var parentPou = ParentSymbolicElement as IAcfPou;

            if (parentPou != null && parentPou.Kind == AcfPouKind.Function)
            {
                var localEvents = parentPou.Variables.Where(va => va.Kind == AcfVariableKind.EventOutput);
                // Matching uses string.Equals, so it is ordinal and case-sensitive: an EventOutput
                // variable "Done" matches an indicator reference "Done" but not "done".
                var localEvent = localEvents.FirstOrDefault(e => e.Name.Equals(_actionControl.Indicator.Reference));

                if (localEvent != null)
                {
                    return true;
                }
            }

            return false;
        }

        public override string GetDefaultName()
        {
            return DefaultName;
        }

        internal void SetControl(IAcfActionControl control)
        {
            // Passing the control already held returns early, so it is neither unsubscribed nor
            // initialised a second time.
            if (control == _actionControl)
            {
                return;
            }

            // The previous control is unsubscribed before the field is overwritten, so it stops
            // feeding change notifications into this action.
            ResetActionControl();
            _actionControl = control;
            PostInitializeChild(_actionControl);
        }

        internal bool IsReferenced()
        {
            // Counts as referenced only when some IAcfStep among the parent's SFC statements lists
            // this action; Contains relies on the Equals override below, so an equal action with
            // the same name, point, comment, body, control and location also matches.
            var stepContainer = Parent as IAcfSfcStatementCollectionProvider;
            if (stepContainer == null)
            {
                return false;
            }

            return stepContainer.SfcStatements
                .OfType<IAcfStep>()
                .SelectMany(step => step.Actions)
                .Contains(this);
        }

        #region Text Buffer Location support
        protected override IAcfTextBufferLocationPart GetTextBufferLocation()
        {
            var location = base.GetTextBufferLocation();

            // The refresh writes the new index into the existing location object through
            // TextBufferLocation, so the reference fetched above stays valid.
            if (_isTextBufferLocationInvalidated)
            {
                UpdateTextBufferLocation();
            }

            return location;
        }
        #endregion Text Buffer Location support

        #region Comment support
        protected override void SetCommentCore(string comment)
        {
            // The comment is validated before the base class stores it.
            Isa5SfcSymbolicElementValidator.ValidateComment(comment);
            base.SetCommentCore(comment);
        }
        #endregion Comment support

        #region Persistent Instance support

        protected override IAcfValidator CreateValidatorCore()
        {
            return Isa5SfcActionValidator.Singleton;
        }

        protected override IAcfTextBufferLocationPart CreateTextBufferLocation()
        {
            // The char index holds the action's ordinal among sibling actions, not a character
            // offset.
            return new Isa5TextBufferLocation
                       {
                           TextBufferCharIndex = GetIndexWithinNetwork()
                       };
        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // The action subscribes only on the first attach (null to non-null parent) and
            // unsubscribes only on detach, so a move from one non-null parent to another changes
            // neither subscription.
            if (newParent != null && Parent == null)
            {
                SubscribeToAggregator(newParent);
            }

            if (newParent == null && Parent != null)
            {
                // This must run before base.SetParentCore, while Parent still refers to the old
                // aggregator.
                UnsubscribeFromAggregator(Parent);
            }

            base.SetParentCore(newParent);
        }

        private void SubscribeToAggregator(IAcfNotifyChange aggregator)
        {
            aggregator.ListChanged += OnAggregatorListChanged;
        }

        private void UnsubscribeFromAggregator(IAcfNotifyChange aggregator)
        {
            aggregator.ListChanged -= OnAggregatorListChanged;
        }

        internal int GetIndexWithinNetwork()
        {
            // With no statement-provider parent the result is 0. Otherwise it is the zero-based
            // position among the IAcfAction entries only, or -1 if absent. For example, statements
            // [step, A, transition, this] filter to [A, this], which gives 1.
            var step = Parent as IAcfSfcStatementCollectionProvider;
            if (step == null)
            {
                return 0;
            }

            var actions = step.SfcStatements.OfType<IAcfAction>().ToList();
            return actions.FindIndex(action => ReferenceEquals(action, this));
        }

        internal override void UpdateTextBufferLocation()
        {
            // The flag is cleared before the location is touched, so re-entering
            // GetTextBufferLocation while the index is written does not start another refresh.
            _isTextBufferLocationInvalidated = false;

            TextBufferLocation.TextBufferCharIndex = GetIndexWithinNetwork();
        }

        protected override void SetNameCore(string newName)
        {
            base.SetNameCore(newName);

            // The rename reaches the indicator only when an indicator exists, there are no
            // language containers, and the reference differs ordinally. For example, renaming "A1"
            // to "Fill" with indicator "A1" sets the reference to "Fill".
            if (Control.Indicator != null && LangageContainers.Count == 0 && !Control.Indicator.Reference.Equals(newName, StringComparison.Ordinal))
            {
                Control.Indicator.Reference = newName;
            }
        }

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
        {
            base.UpdateReferencesCore(symbolTable);

            // Only controls deriving from Isa5SfcElement get their references resolved.
            if (Control is Isa5SfcElement)
            {
                ((Isa5SfcElement)Control).UpdateReferences(symbolTable);
            }
        }

        protected override Type GetHelpType()
        {
            return typeof(IAcfAction);
        }
        #endregion Persistent Instance Support


        #region Part Support

        public IAcfActionControl Control
        {
            get
            {
                // The lock ensures that concurrent first reads create and wire a single control.
                lock (SyncRoot)
                {
                    return _actionControl ?? InitializeControl();
                }
            }
        }

        private IAcfActionControl InitializeControl()
        {
            _actionControl = new Isa5SfcActionControl(Context);
            PostInitializeChild(_actionControl);
            return _actionControl;
        }

        #endregion Part Support

        protected override void PostInitializeChild(IAcfNotifyChange child)
        {
            base.PostInitializeChild(child);

            // Language-container hooks are installed only when the child being initialised is an
            // Isa5SfcBody. Existing containers get the text handler here, and later additions get
            // it through the collection handler.
            if (child is Isa5SfcBody)
            {
                LangageContainers.CollectionChanged += LangageContainers_CollectionChanged;

                foreach (var languageContainer in LangageContainers)
                {
                    languageContainer.PropertyChanged += LanguageContainer_PropertyChanged;
                }
            }
        }

        private void LangageContainers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Events raised by any collection other than the current LangageContainers instance
            // are ignored.
            if (sender != LangageContainers)
            {
                return;
            }

            // Only Add and Remove adjust per-container handlers; Replace, Move and Reset leave
            // subscriptions unchanged but still reach UpdateIndicator.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (var item in e.NewItems)
                        {
                            var container = item as IAcfLanguageContainer;
                            if (container != null)
                            {
                                container.PropertyChanged += LanguageContainer_PropertyChanged;
                            }
                        }

                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (var item in e.OldItems)
                        {
                            var container = item as IAcfLanguageContainer;
                            if (container != null)
                            {
                                container.PropertyChanged -= LanguageContainer_PropertyChanged;
                            }
                        }

                        break;
                    }
            }

            // The indicator is recomputed after every collection change, whatever the action kind.
            var control = Control as Isa5SfcActionControl;

            if (control != null)
            {
                control.UpdateIndicator();
            }
        }

        private void ResetActionControl()
        {
            if (_actionControl == null)
            {
                return;
            }

            UnsubscribeFromComponent(_actionControl);
            _actionControl = null;
        }

        #region Object Equality
        public override int GetHashCode()
        {
            // The hash is derived from Name alone, so equal actions always share a hash.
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

            // Differing hashes mean differing names, which rejects the object cheaply before
            // field-by-field comparison.
            if (obj.GetHashCode() != GetHashCode())
            {
                return false;
            }

            var action = obj as Isa5SfcAction;
            if (action == null)
            {
                return false;
            }

            // Equality requires the same name, position, comment, body, control and text-buffer
            // location; each comparison uses that member's own Equals.
            return action.Name.Equals(Name) &&
                action.Point.Equals(Point) &&
                action.GetComment().Equals(GetComment()) &&
                action.GetBody().Equals(GetBody()) &&
                action.Control.Equals(Control) &&
                action.TextBufferLocation.Equals(TextBufferLocation);
        }
        #endregion Object Equality

        #region Event handlers

        private void OnAggregatorListChanged(object sender, ListChangedEventArgs e)
        {
            // The index of this action within its container may have changed.
            // However, the program graph does not take in concern this index (it is
            // computed on the fly only for persistence reasons). Therefore, instead
            // of computing now the actual value of the index, we just invalidate
            // our representation of it and defer this computation until this
            // representation is actually needed, for persistence reasons - see
            // GetTextBufferLocation. Deferred processing improves grammar recovery performance.

            var step = Parent as IAcfSfcStatementCollectionProvider;
            // Without a statement-provider parent there is no index to track, so the flag is left
            // alone.
            if (step == null)
            {
                return;
            }

            _isTextBufferLocationInvalidated = true;
        }

        #endregion Event handlers

        #region Expression Support

        public override IAcfId ExpressionId
        {
            get
            {
                // A null or empty name yields no expression id; otherwise the id wraps the current
                // name.
                if (string.IsNullOrEmpty(Name))
                {
                    return null;
                }

                return new Isa5SfcExpressionId(Name);
            }
        }
        #endregion Expression Support

        #region Event handling

        private void LanguageContainer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the "text" property matter; the comparison is ordinal and
            // case-sensitive.
            if (!e.PropertyName.Equals("text"))
            {
                return;
            }

            // Only the first language container drives the indicator; text changes in the others
            // are ignored.
            if (sender != LangageContainers.FirstOrDefault())
            {
                return;
            }

            var control = Control as Isa5SfcActionControl;

            if (control != null)
            {
                (Control as Isa5SfcActionControl).UpdateIndicator();
            }
            else
            {
                // Reached when Control is some other IAcfActionControl implementation, for example
                // one supplied through SetControl.
                Isa5Logger.AssertAndLogError("Expected Control to be an Isa5SfcActionControl");
            }
        }
        #endregion Event handling



        /// <summary>
        /// The value returned by DetermineActionKind: Undefined has neither an indicator nor
        /// language, Language has containers but no indicator, Event has an indicator naming a
        /// function event output, and Boo covers any other indicator.
        /// </summary>
        internal enum SfcActionKind
        {
            Undefined,
            Boo,
            Event,
            Language
        }
    }
}
