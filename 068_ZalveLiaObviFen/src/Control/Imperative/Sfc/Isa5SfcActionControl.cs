/*
 * Keeps the control settings of an SFC action that is this element's parent: a qualifier, an
 * optional indicator variable access and an optional duration. The public setters change the
 * fields while holding SyncRoot, record the changed names with DeferPropertyChanged, then call
 * NotifyPropertiesChanged after the lock is released. A new indicator, or a change to the current
 * indicator's Reference, goes through HandleIndicatorOrIndicatorReferenceChanged. Depending on the
 * parent's action kind, that either renames the parent action or rewrites its text language
 * container as an event output statement. In the other direction,
 * GetIndicatorFromLanguageContainer builds an indicator by matching that container's text against
 * the event outputs in the parent's symbol table, and UpdateIndicator stores the result in
 * Indicator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    public class Isa5SfcActionControl :
        Isa5SfcElement
        , IAcfActionControl
    {
        /// <summary>
        /// The qualifier starts at the enum default; _indicator and _duration stay null until they
        /// are set, derived or lazily created.
        /// </summary>
        private AcfActionQualifier _qualifier;
        private IAcfVariableAccess _indicator;
        private IAcfVariableAccess _duration;

        public Isa5SfcActionControl(IAcfElement context)
            : base(context)
        {
        }

        public IList<string> FeedbackNames { get; set; }

        /// <summary>
        /// Reading Indicator and Duration here can first derive an indicator or create a default
        /// duration, so those parts also get their references resolved.
        /// </summary>
        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
        {
            if (Indicator != null)
            {
                Indicator.UpdateReferences(symbolTable);
            }

            if (Duration != null)
            {
                Duration.UpdateReferences(symbolTable);
            }
        }

        /* NOTE: This method should be called right after a variable access has been
         * created and instantiated, in order to initialize it and verify that it was
         * inserted in its parent element. When a variable access part is created, its
         * default initialization is postponed. This is done in order to avoid undesirable
         * and premature notifications in the tree structure. */
        private void PostInitializeVariableAccessIfRequired(IAcfElement variableAccess)
        {
            // Returning early on a parent check means an access already attached somewhere is
            // never initialized a second time; an unattached access that does not implement
            // IAcfNotifyChange makes the cast throw.
            if (variableAccess == null)
                return;

            if (variableAccess.Parent != null)
                return;

            PostInitializeChild((IAcfNotifyChange)variableAccess);
        }

        private void SubscribeToIndicator()
        {
            _indicator.PropertyChanged += OnIndicatorPropertyChanged;
        }

        private void UnsubscribeFromIndicator()
        {
            // Besides the handler, UnsubscribeFromComponent is called on the indicator;
            // ResetIndicator relies on this pair before it drops the field.
            _indicator.PropertyChanged -= OnIndicatorPropertyChanged;
            UnsubscribeFromComponent(_indicator);
        }

        private void HandleIndicatorOrIndicatorReferenceChanged()
        {
            // An indicator whose Reference is null or empty is ignored until its Reference is
            // filled in, which arrives through OnIndicatorPropertyChanged.
            if (_indicator != null && string.IsNullOrEmpty(_indicator.Reference))
                return;

            Isa5SfcAction sfcAction = Parent as Isa5SfcAction;
            if (sfcAction == null)
                return;

            // With no indicator, only the qualifier is reset to the default for the parent's
            // action kind.
            if (_indicator == null)
            {
                SetDefaultQualifier();
                return;
            }

            switch (sfcAction.DetermineActionKind())
            {
                case Isa5SfcAction.SfcActionKind.Boo:
                    SynchronizeActionNameWithIndicatorReference(_indicator.Reference);
                    break;

                case Isa5SfcAction.SfcActionKind.Event:
                    // Regenerating is skipped when the existing container already yields an
                    // indicator with the same reference, so a matching container is not replaced
                    // by an identical one.
                    var indicatorText = GetIndicatorFromLanguageContainer();
                    if (indicatorText != null && _indicator.Reference.Equals(indicatorText.Reference))
                        break;

                    GenerateDefaultEventOutputAction(_indicator.Reference);
                    break;

                case Isa5SfcAction.SfcActionKind.Undefined:
                case Isa5SfcAction.SfcActionKind.Language:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SynchronizeActionNameWithIndicatorReference(string indicatorReference)
        {
            Isa5SfcAction sfcAction = Parent as Isa5SfcAction;
            if (sfcAction == null)
                return;

            // The comparison is ordinal, so a reference that differs only in letter case still
            // renames the action.
            if (sfcAction.Name.Equals(indicatorReference, StringComparison.Ordinal))
                return;

            sfcAction.Name = indicatorReference;
        }

        public IAcfVariableAccess Indicator
        {
            get
            {
                // The lazy derivation runs only while no indicator is held and the parent reports
                // the Undefined kind; the derived access is cached in _indicator without
                // subscribing to it.
                var acfAction = Parent as Isa5SfcAction;
                if (_indicator == null
                    && acfAction != null
                    && acfAction.DetermineActionKind(_indicator) == Isa5SfcAction.SfcActionKind.Undefined)
                {
                    _indicator = GetIndicatorFromLanguageContainer();
                }

                return _indicator;

            }
            set
            {
                lock (SyncRoot)
                {
                    SetIndicator(value);
                }

                // NotifyPropertiesChanged runs outside the lock, so change handlers never run
                // while SyncRoot is held.
                NotifyPropertiesChanged();
            }
        }

        private void ResetIndicator()
        {
            if (_indicator == null)
                return;

            UnsubscribeFromIndicator();
            _indicator = null;
        }

        private void SetIndicator(IAcfVariableAccess indicator)
        {
            // Setting the same instance again does nothing: no notification and no
            // re-subscription.
            if (indicator == _indicator)
                return;

            if (!CanSetIndicator())
                return;

            // The old indicator is unsubscribed before the field is replaced, so its later
            // Reference changes no longer reach this control.
            ResetIndicator();
            _indicator = indicator;
            // The change name is recorded before post-initialization and before any parent action
            // or container is rewritten.
            DeferPropertyChanged("indicator");
            PostInitializeVariableAccessIfRequired(_indicator);

            if (indicator != null)
            {
                SubscribeToIndicator();
            }

            HandleIndicatorOrIndicatorReferenceChanged();
        }

        private bool CanSetIndicator()
        {
            var action = Parent as Isa5SfcAction;
            // An indicator is refused only when the parent action already has language containers
            // and its POU exists and is not an SFCAction POU; with no containers or no POU any
            // value is accepted.
            if (action != null && action.LangageContainers.Count > 0)
            {
                var pou = action.ParentSymbolicElement as IAcfPou;
                if (pou != null && pou.Kind != AcfPouKind.SFCAction)
                {
                    return false;
                }
            }

            return true;
        }

        public AcfActionQualifier Qualifier
        {
            get { return _qualifier; }
            set
            {
                lock (SyncRoot)
                {
                    SetQualifier(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private void SetDefaultQualifier()
        {
            var sfcAction = Parent as Isa5SfcAction;
            if (sfcAction == null)
                return;

            // Boo and Language map to N and Event maps to P1; Undefined and any other kind leave
            // the qualifier unchanged. Going through the Qualifier setter also raises
            // notifications.
            switch (sfcAction.DetermineActionKind())
            {
                case Isa5SfcAction.SfcActionKind.Boo:
                    Qualifier = AcfActionQualifier.N;
                    break;

                case Isa5SfcAction.SfcActionKind.Event:
                    Qualifier = AcfActionQualifier.P1;
                    break;

                case Isa5SfcAction.SfcActionKind.Language:
                    Qualifier = AcfActionQualifier.N;
                    break;
            }
        }

        private void SetQualifier(AcfActionQualifier qualifier)
        {
            // The comparison reads the Qualifier property, so a subclass that overrides
            // SetQualifierCore still sees the stored value here.
            if (qualifier == Qualifier)
                return;

            SetQualifierCore(qualifier);
            DeferPropertyChanged("actionQualifier");
        }

        protected virtual void SetQualifierCore(AcfActionQualifier qualifier)
        {
            _qualifier = qualifier;
        }

        public IAcfVariableAccess Duration
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDuration();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetDuration(value);
                }

                NotifyPropertiesChanged();
            }
        }

        private IAcfVariableAccess GetDuration()
        {
            // An explicitly set or previously created duration always wins, even when the current
            // qualifier is not timed.
            if (_duration != null)
            {
                return _duration;
            }

            bool isTimedQualifier = Isa5SfcLanguageContainer.IsTimedQualified(Qualifier);
            // For untimed qualifiers this returns the still-null field, so Duration reads as null.
            if (!isTimedQualifier)
                return _duration;

            return InitializeDuration();
        }

        private IAcfVariableAccess InitializeDuration()
        {
            _duration = (IAcfVariableAccess)CreatePart(typeof(IAcfVariableAccess));
            // The default duration is the IEC 61131 time literal for zero seconds; it is created
            // once and cached, so later reads return the same object.
            _duration.Reference = @"t#0s";
            PostInitializeChild(_duration);

            return _duration;
        }

        private void ResetDuration()
        {
            if (_duration == null)
                return;

            // Only the component subscription is removed; no property handler is ever attached to
            // the duration.
            UnsubscribeFromComponent(_duration);
            _duration = null;
        }

        private void SetDuration(IAcfVariableAccess duration)
        {
            if (duration == _duration)
                return;

            ResetDuration();
            _duration = duration;
            DeferPropertyChanged("duration");
            PostInitializeVariableAccessIfRequired(_duration);
        }

        public override int GetHashCode()
        {
            // Only the qualifier is hashed, so controls with equal qualifiers but different
            // indicators share a hash, which stays consistent with Equals.
            return (int)Qualifier;
        }

        public override bool Equals(object obj)
        {
            // Check if the specified object is a reference to this object.
            if (ReferenceEquals(obj, this))
                return true;

            // Check if the specified object is null.
            if (obj == null)
                return false;

            // Check if the hash code is different.
            if (obj.GetHashCode() != GetHashCode())
                return false;

            // Reading Indicator and Duration below can derive and cache an indicator or create a
            // default duration on either object.
            Isa5SfcActionControl control = obj as Isa5SfcActionControl;
            if (control == null)
                return false;

            if (Qualifier != control.Qualifier)
                return false;

            // Null sides are handled first: if the other side is null this side must also be null;
            // if the other side is set, it is compared with its Equals against this side.
            if (control.Indicator == null && Indicator != null)
                return false;

            if (control.Indicator != null || Indicator != null)
            {
                if (control.Indicator != null && !control.Indicator.Equals(Indicator))
                    return false;
            }

            if (control.Duration == null && Duration != null)
                return false;

            if (control.Duration != null || Duration != null)
            {
                if (control.Duration != null && !control.Duration.Equals(Duration))
                    return false;
            }

            return true;
        }

        private void OnIndicatorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events are handled only from the currently held indicator and only for Reference
            // changes; all other property changes are ignored.
            if (!ReferenceEquals(sender, _indicator))
                return;

            if (e.PropertyName != "Reference")
                return;

            HandleIndicatorOrIndicatorReferenceChanged();
        }

        internal void UpdateIndicator()
        {
            var indicatorVar = GetIndicatorFromLanguageContainer();
            // Indicator is reassigned when exactly one of the two is null or when both exist and
            // are not equal. For example, a held indicator with a derived value of null clears the
            // indicator, while two equal accesses leave it untouched.
            if ((indicatorVar != null && _indicator != null && !indicatorVar.Equals(_indicator)) ||
                (indicatorVar == null && _indicator != null || _indicator == null && indicatorVar != null))
            {
                Indicator = indicatorVar;
            }
        }

        protected string ValidateIsEventAction(IEnumerable<Isa5VariableProxy> eventOutputs)
        {
            Isa5SfcAction action = Parent as Isa5SfcAction;
            if (action == null)
                return null;

            // Only the first container is examined, and it has to be a text container.
            IAcfTextLanguageContainer textLangContainer = action.LangageContainers.FirstOrDefault() as IAcfTextLanguageContainer;
            if (textLangContainer == null)
                return null;

            if (textLangContainer.Kind != AcfLanguageContainerKind.Text)
                return null;

            foreach (var eventOutput in eventOutputs)
            {
                var eventOutputText = GetEventOutputText(eventOutput.Name);
                // The container text is trimmed before the ordinal comparison, so surrounding
                // whitespace or line breaks still match; the first matching event output name is
                // returned.
                if (!textLangContainer.Text.Trim().Equals(eventOutputText))
                    continue;
                
                return eventOutput.Name;
            }

            return null;
        }

        protected string GetEventOutputText(string eventOutput)
        {
            // The statement is the defined word name of the event output followed by a semicolon,
            // the same form that ValidateIsEventAction matches against.
            return Isa5FunctionBlock.GetEventOutputDefinedWordName(eventOutput) + ";";
        }

        protected void GenerateDefaultEventOutputAction(string eventName)
        {
            Isa5SfcAction action = Parent as Isa5SfcAction;
            if (action == null || string.IsNullOrEmpty(eventName))
                return;
                        
            var textLangContainer = CreatePart(AcfLanguageContainerKind.Text) as IAcfTextLanguageContainer;
            if (textLangContainer == null)
                return;

            // A single existing container is replaced; with none, or with more than one, the new
            // text container is appended and the others are kept.
            if (action.LangageContainers.Count == 1)
            {
                action.LangageContainers.RemoveAt(0);
            }

            textLangContainer.Text = GetEventOutputText(eventName);
            action.LangageContainers.Add(textLangContainer);
        }

        protected IAcfVariableAccess GetIndicatorFromLanguageContainer()
        {
            Isa5SfcAction action = Parent as Isa5SfcAction;
            if (action == null)
                return null;

            var pou = action.ParentSymbolicElement as IAcfPou;
            // Indicators are derived only for actions whose parent POU is an SFCAction POU.
            if (pou == null || pou.Kind != AcfPouKind.SFCAction)
                return null;

            var symbolTable = action.CreateSymbolicElementTable() as AcfSymbolicElementTable;
            if (symbolTable == null)
                return null;

            var symbols = symbolTable.SymbolsList;
            var eventOutputs = symbols.OfType<Isa5VariableProxy>().Where(va => va.Kind == AcfVariableKind.EventOutput);

            string indicatorReference = ValidateIsEventAction(eventOutputs);
            if (string.IsNullOrEmpty(indicatorReference))
                return null;
            
            // Each call creates a new access part whose references are resolved against the
            // freshly built table, so callers compare results with Equals rather than by
            // reference.
            var indicator = (IAcfVariableAccess)CreatePart(typeof(IAcfVariableAccess));
            indicator.Reference = indicatorReference;
            indicator.UpdateReferences(symbolTable);
            return indicator;
        }
    }
}
