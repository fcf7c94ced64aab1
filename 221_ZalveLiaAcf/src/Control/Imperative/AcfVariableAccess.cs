/*
 * Base for expressions that access a variable, either directly by name or through a collection of
 * sub-accesses held in Statements. Derived classes store the variable and its logical and physical
 * values through abstract hooks. This class wraps each setter with equality checks, feature
 * demands and change notifications. While a variable is assigned, the access listens to its
 * PropertyChanged events and drops it once the variable loses its parent. Validation and data type
 * come from the variable when there are no sub-accesses, and from the sub-accesses otherwise. An
 * access counts as literal when its sub-accesses resolve to literal accesses.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalveLia.Acf.Control.Imperative
{
    public abstract class AcfVariableAccess : AcfElementAccess, IAcfVariableAccess
    {
        #region Protected

        /// <summary>
        /// Sets the variable referenced by the variable access.
        /// </summary>
        /// <param name="variable">The referenced variable.</param>
        protected abstract void SetVariableCore(IAcfVariable variable);

        /// <summary>
        /// Returns the variable referenced by the variable access.
        /// </summary>
        /// <returns>The referenced variable.</returns>
        protected abstract IAcfVariable GetVariableCore();

        /// <summary>
        /// Gets the logical value.
        /// </summary>
        /// <returns>The logical value.</returns>
        protected abstract IAcfValue GetLogicalValueReal();

        /// <summary>
        /// Gets the logical value.
        /// </summary>
        /// <returns>The logical value.</returns>
        protected abstract IAcfValue GetLogicalValueCore();

        /// <summary>
        /// Sets the logical value.
        /// </summary>
        /// <param name="value">The logical value.</param>
        protected abstract void SetLogicalValueCore(IAcfValue value);

        protected abstract IAcfValue GetPhysicalValueCore();

        protected abstract void SetPhysicalValueCore(IAcfValue value);

        #endregion

        /// <summary>
        /// Created on first read of Statements and reset to null by ResetSubAccesses.
        /// </summary>
        private IAcfCollection<IAcfExpression> _subAccesses;

        #region Object Model

        #region IAcfExpressionPart Members

        /// <summary>
        /// Determines wheter the specified <see cref="Object"/> instance is
        /// equal to the current instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> instance to test equality with the current instance.</param>
        /// <returns>
        /// <see langword="true"/> if the specified instance is equal to the current instance,
        /// otherwise <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Checks run from cheap to costly: identity, null, hash code, type, then reference
            // text, text location and bounds. A hash mismatch rejects early because equal
            // instances must share the same XOR of those three hashes.
            if (object.ReferenceEquals(obj, this))
                return true;

            if (obj == null)
                return false;

            if (obj.GetHashCode() != this.GetHashCode())
                return false;

            AcfVariableAccess value = obj as AcfVariableAccess;
            if (value == null)
                return false;

            if (!value.GetReference().Equals(GetReference()))
                return false;

            if (!value.TextBufferLocation.Equals(this.TextBufferLocation))
                return false;

            if (!value.Bounds.Equals(Bounds))
                return false;

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="IAcfExpressionPart"/> instance.</returns>
        public override int GetHashCode()
        {
            // XORs the hashes of the three values Equals compares, so equal instances produce
            // equal hashes.
            return GetReference().GetHashCode() ^ TextBufferLocation.GetHashCode() ^ Bounds.GetHashCode();
        }

        /// <summary>
        /// Retrieves the <c>string</c> representation of the current instance.
        /// </summary>
        /// <returns>The string representation of the current instance</returns>
        public override string ToString()
        {
            return GetReference();
        }
        #endregion // IAcfExpressionPart Members

        #region IAcfPart Members
        /// <summary>
        /// Releases the sub-access collection and detaches from the current variable's events
        /// before base disposal frees the rectangle and line.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed ressources
                ResetSubAccesses();
                UnsubscribeFromVariableNotificationsIfRequired(GetVariableCore());
            }

            base.Dispose(disposing);
        }

        #endregion // IAcfPart Members

        #endregion

        /// <summary>
        /// Does nothing when the variable is unchanged or the edit feature is refused. Otherwise it
        /// detaches from the old variable first and attaches to the new one after the change
        /// events.
        /// </summary>
        private void SetVariable(IAcfVariable variable)
        {
            if (variable == Variable)
                return;

            if (!DemandFeature("SetVariable", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
                return;

            UnsubscribeFromVariableNotificationsIfRequired(Variable);

            NotifyPropertyChanging("Variable");
            SetVariableCore(variable);

            // Only a plain, non-literal access with no sub-accesses takes the variable's name as
            // its Reference. This nested set raises its own Reference events inside the Variable
            // ones and makes its own feature check.
            if (!IsLiteral() && (Statements.Count() == 0) && variable != null)
            {
                Reference = variable.Name;
            }

            NotifyPropertyChanged("Variable");

            SubscribeToVariableNotificationsIfRequired(variable);
        }

        /// <summary>
        /// Skips the update only when the current logical value is non-null and equal to the new
        /// one, so a null current value always leads to a write.
        /// </summary>
        private void SetLogicalValue(IAcfValue value)
        {
            if (GetLogicalValueReal() != null && GetLogicalValueReal().Equals(value))
                return;

            NotifyPropertyChanging("LogicalValue");
            SetLogicalValueCore(value);
            NotifyPropertyChanged("LogicalValue");
        }

        private void SetPhysicalValue(IAcfValue value)
        {
            if (PhysicalValue != null && PhysicalValue.Equals(value))
                return;

            NotifyPropertyChanging("PhysicalValue");
            SetPhysicalValueCore(value);
            NotifyPropertyChanged("PhysicalValue");
        }

        /// <summary>
        /// No equality check: every assignment raises both Locked notifications.
        /// </summary>
        private void SetLocked(bool locked)
        {
            NotifyPropertyChanging("Locked");
            SetLockedCore(locked);
            NotifyPropertyChanged("Locked");
        }

        /// <summary>
        /// The equality check comes before the feature demand, so setting an unchanged value never
        /// consults the feature check.
        /// </summary>
        private void SetLiteralValue(IAcfValue value)
        {
            if (LiteralValue != null && LiteralValue.Equals(value))
                return;

            if (!DemandFeature("SetLiteralValue", AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
                return;

            NotifyPropertyChanging("LiteralValue");
            SetLiteralValueCore(value);
            NotifyPropertyChanged("LiteralValue");
        }

        /// <summary>
        /// Adds an error result for a null or empty reference text.
        /// </summary>
        private void ValidateReference(bool isValidateDeclaration, string varReference, ICollection<IAcfValidationResult> errors)
        {
            if (string.IsNullOrEmpty(varReference))
            {
                errors.Add(new AcfValidationResult(this, ZalveLia.Acf.Globalization.Imperative.ExpectingVariableName, false));
            }
        }

        /// <summary>
        /// Default accepts any right-hand expression; derived accesses can restrict assignment.
        /// </summary>
        public virtual bool CanAssignFrom(IAcfExpression right)
        {
            return true;
        }


        //=============================================================================================
    #region Override
        protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
        {
            base.FillWithErrorsCore(results);
            var subAccesses = Statements;
            // Without sub-accesses the access is validated by its own name. With them, each
            // sub-access that is an AcfExpression reports its own errors instead, and this
            // access's name and variable are not checked.
            if (subAccesses.Any() == false)
            {
                ValidateReference(true, GetReference(), results);
                if (Variable == null)
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, ZalveLia.Acf.Globalization.Imperative.UndefinedReferencedVariable, GetReference());
                    // A reference that matches the numeric pattern, such as "42" or "1.5E3", gets
                    // the undefined-number message instead of the undefined-variable message
                    // naming the reference.
                    if (GetReference() != null && REG_NUMERIC.IsMatch(GetReference()))
                        msg = string.Format(CultureInfo.CurrentCulture, ZalveLia.Acf.Globalization.Imperative.UndefinedNumerical);
                    results.Add(new AcfValidationResult(this,msg, false));
                    return;
                }
            }
            else
            {
                IEnumerable<AcfExpression> expressions = subAccesses.OfType<AcfExpression>();
                foreach (var exp in expressions)
                {
                    exp.FillWithErrors(results);
                }
            }
        }

        protected virtual bool GetLockedCore()
        {
            return false;
        }

        protected virtual void SetLockedCore(bool value)
        {
        }

        /// <summary>
        /// A literal access with no stored value reports AcfValue.NoValue rather than null, so the
        /// UI shows a no-value entry.
        /// </summary>
        protected virtual IAcfValue GetLiteralValueCore()
        {
            // In UI the empty cell show: No Value
            if (IsLiteral())
                return AcfValue.NoValue;
            return null;
        }

        protected virtual void SetLiteralValueCore(IAcfValue literalValue)
        {
        }

        /// <summary>
        /// Prefers the variable's type, then the first sub-access's type. Only when both are
        /// missing does it fall back to deriving the type from the value.
        /// </summary>
        protected override IAcfDataType GetDataTypeCore()
        {
            if (Variable != null)
                return Variable.DataType;
            else
            {
                var data = Statements.FirstOrDefault();
                if (data != null)
                    return data.DataType;
            }
            return base.GetDataTypeCore();
        }

        /// <summary>
        /// Literal accesses expose their literal value. Others fall back to the base, which returns
        /// null.
        /// </summary>
        protected override IAcfValue GetValueCore()
        {
            if (IsLiteral())
                return LiteralValue;
            return base.GetValueCore();
        }

        #endregion
        //=============================================================================================

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
            // Resolves the current Reference text against the symbols table through the
            // overridable hook, which does nothing by default.
            base.UpdateReferencesCore(symbolsTable);

            UpdateVariableReference(symbolsTable, Reference);
        }

        protected virtual void UpdateVariableReference(IAcfSymbolicElementTable symbolsTable, string expressionText)
        {
        }

        /// <summary>
        /// Recursive check over the sub-accesses. An empty collection is not literal, and one
        /// holding only IAcfLiteralAccess items is. Otherwise the answer comes from the first item
        /// when it is an AcfVariableAccess. For example [literal, literal] gives true, and [access
        /// whose own items are all literal, other] also gives true.
        /// </summary>
        protected virtual bool IsLiteral()
        {
            if (Statements.Any() == false)
                return false;
            if (Statements.All(exp => exp is IAcfLiteralAccess))
                return true;

            var reference = Statements.FirstOrDefault() as AcfVariableAccess;
            if (reference == null)
                return false;

            return reference.IsLiteral();
        }

        #region IAcfVariableAccess Members

        /// <summary>
        /// Gets or sets the variable denoted by the current <see cref="IAcfVariableAccess"/>.
        /// </summary>
        /// <value>The variable.</value>
        public IAcfVariable Variable
        {
            get { return GetVariableCore(); }
            set { SetVariable(value); }
        }

        /// <summary>
        /// Gets or sets the language dependent value of the mirrored <see cref="IAcfVariable"/>.
        /// </summary>
        /// <value>The logical value.</value>
        public IAcfValue LogicalValue
        {
            get { return GetLogicalValueCore(); }
            set { SetLogicalValue(value); }
        }

        /// <summary>
        /// Gets or sets the value of this instance.
        /// </summary>
        /// <value>The value.</value>
        public IAcfValue PhysicalValue
        {
            get { return GetPhysicalValueCore(); }
            set { SetPhysicalValue(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        public bool Locked
        {
            get { return GetLockedCore(); }
            set { SetLocked(value); }
        }

        /// <summary>
        /// Gets or sets the literal value of this instance.
        /// </summary>
        /// <value>The literal value.</value>
        public IAcfValue LiteralValue
        {
            get { return GetLiteralValueCore(); }
            set { SetLiteralValue(value); }
        }

        #endregion

        #region IAcfExpressionCollectionProvider Members

        public IAcfCollection<IAcfExpression> Statements
        {
            get
            {
                return GetSubAccessesCore();
            }
        }

        /// <summary>
        /// Lazily creates the collection on first access so that empty accesses build nothing until
        /// asked.
        /// </summary>
        protected virtual IAcfCollection<IAcfExpression> GetSubAccessesCore()
        {
            return _subAccesses ?? InitializeSubAccesses();
        }

        /// <summary>
        /// The new collection is registered as a child through PostInitializeChild before it is
        /// returned.
        /// </summary>
        private IAcfCollection<IAcfExpression> InitializeSubAccesses()
        {
            _subAccesses = CreateInitialSubAccesses();
            PostInitializeChild(_subAccesses);
            return _subAccesses;
        }

        /// <summary>
        /// Unsubscribes from the collection, disposes it if it supports IDisposable and clears the
        /// field. The next read of Statements then builds a fresh collection.
        /// </summary>
        protected void ResetSubAccesses()
        {
            if (_subAccesses != null)
            {
                UnsubscribeFromComponent(_subAccesses);

                if (_subAccesses is IDisposable)
                {
                    ((IDisposable)_subAccesses).Dispose();
                }

                _subAccesses = null;
            }
        }

        protected virtual IAcfCollection<IAcfExpression> CreateInitialSubAccesses()
        {
            return new AcfCollection<IAcfExpression>();
        }

        #endregion

        #region INotifyPropertyChanged Members

        private void UnsubscribeFromVariableNotificationsIfRequired(IAcfVariable variable)
        {
            if (variable == null) return;

            variable.PropertyChanged -= new PropertyChangedEventHandler(OnVariablePropertyChanged);
        }

        /// <summary>
        /// Removing the handler before adding it keeps the subscription single when the same
        /// variable is subscribed twice.
        /// </summary>
        private void SubscribeToVariableNotificationsIfRequired(IAcfVariable variable)
        {
            if (variable == null) return;

            UnsubscribeFromVariableNotificationsIfRequired(variable);

            variable.PropertyChanged += new PropertyChangedEventHandler(OnVariablePropertyChanged);
        }

        #endregion

        /// <summary>
        /// Ignores events from any object other than the current variable. When the current
        /// variable's Parent is null, it clears Variable, which also unsubscribes from it.
        /// </summary>
        private void OnVariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != Variable)
                return;

            if (Variable.Parent == null)
            {
                this.SetVariable(null);
            }
        }


        #region Constructors

        protected AcfVariableAccess() { }

        /// <summary>
        /// Matches an optional sign and a mantissa with digits and an optional decimal point, such
        /// as "12", "3.", ".5" or "-7.25". An optional exponent follows, with E or e and a sign or
        /// space, as in "2E-3", and trailing whitespace is allowed. "abc" does not match.
        /// </summary>
        public static Regex REG_NUMERIC = new Regex(FLOAT_PATTERN, REG_OPTION);
        const RegexOptions REG_OPTION = RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.IgnorePatternWhitespace;
        const string FLOAT_PATTERN = @"^(?<Mantissa>[+-]?\d+\.?\d*|\d*\.?\d+)(E(?<Exponent>[+\-\x20]?\d+))?\s*$";
        #endregion
    }
}
