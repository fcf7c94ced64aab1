/*
 * Binds one named parameter of a POU call, which is its Parent, to a variable and to a right-hand
 * expression. When the variable reference is refreshed, a call with an instance name resolves
 * "instance.parameter" through the base class. Other calls try "calledPou.parameter", then the
 * bare parameter name, and for operator calls they fall back to a parameter variable this argument
 * creates and caches itself. _compositeReference records whichever name was used. The right
 * expression is attached according to who its parent is, and validation is delegated to the
 * validator of the POU found from this argument.
 */
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Viewpoints.Dictionary;

namespace ZalveLia.ObviFen.Control.Imperative
{
    public class Isa5Argument : Isa5VariableAccess, IAcfArgument
    {
        /// <summary>
        /// Expression assigned to this argument; Dispose releases it only when its Parent is this
        /// instance.
        /// </summary>
        private IAcfExpression _right;
        /// <summary>
        /// Fixed at construction; IsOutput is its negation, so every argument is exactly one of
        /// input or output.
        /// </summary>
        private readonly bool _isInput;

        /// <summary>
        /// Variable this argument creates for operator call parameters; it is reused while name and
        /// data type still match and is disposed on reset or Dispose.
        /// </summary>
        private IAcfVariable _allocatedParameter;
        /// <summary>
        /// Stays null until a reference update, and CompositeReference returns an empty string in
        /// that state.
        /// </summary>
        private string _compositeReference;


        public Isa5Argument(bool isInput)
        {
            _isInput = isInput;
        }

        #region IAcfArgument Members
        public string CompositeReference
        {
            get { return _compositeReference ?? string.Empty; }
        }

        protected bool IsPouCallInstance()
        {
            // Without an instance name the call is treated as a typed call and resolved by called
            // POU name instead.
            if (PouCall == null) return false;
            return !string.IsNullOrEmpty(PouCall.InstanceName);
        }
        #endregion IAcfArgument Members


        #region IAcfArgument Support
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose the above objects if this instance is their parent
                if (_right != null && _right.Parent == this)
                    DisposePart(_right);

                // Also unsubscribes and disposes a synthesized operator parameter, if one exists.
                ResetAllocatedParameter();
            }
            base.Dispose(disposing);
        }

        protected override void UpdateVariableReference(IAcfSymbolicElementTable symbolsTable, string parameterName)
        {
            // Cleared first so that a typed lookup that finds nothing leaves an empty reference
            // instead of the previous one.
            _compositeReference = string.Empty;

            // For example, instance "T1" and parameter "IN" resolve through the base class as
            // "T1.IN".
            if (IsPouCallInstance())
                UpdateInstantiedPouCallVariableReference(symbolsTable, parameterName);
            else
                UpdateTypedPouCallVariableReference(symbolsTable, parameterName);
        }

        /// <summary>
        /// An input argument with no resolved variable returns null even when Right is set, because
        /// only outputs take the type from their expression.
        /// </summary>
        protected override IAcfDataType GetDataTypeCore()
        {
            // search data type from variable
            if (Variable != null)
                return Variable.DataType;

            // search data type from evaluating the expression
            if (Right != null && IsOutput)
                return Right.DataType;

            // return null since can't determine from any source
            return null;
        }

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
            base.UpdateReferencesCore(symbolsTable);

            if (_right == null)
                return;
            // An argument used as the right side is not refreshed from here.
            if (_right is IAcfArgument)
                return;

            _right.UpdateReferences(symbolsTable);
        }

        protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
        {
            base.FillWithErrorsCore(results);

            // Arguments without a right expression add no results beyond the base class.
            if (Right == null)
                return;

            // Validation runs only if a POU is found and it has a validator.
            var pou = AcfPart.FindSubpart<IAcfPou>(this);
            if (pou != null && pou.Validator != null)
            {
                foreach (var result in pou.Validator.Validate(this))
                    results.Add(result);
            }
        }
        #endregion IAcfArgument Support

        #region Reference Manipulation
        private void UpdateTypedPouCallVariableReference(IAcfSymbolicElementTable symbolsTable, string argument)
        {
            Variable = GetTypedPouCallVariableReference(symbolsTable, argument);
        }

        private IAcfVariable GetTypedPouCallVariableReference(IAcfSymbolicElementTable symbolsTable, string argument)
        {
            // Any missing table, parent call or parameter name yields a null variable and leaves
            // the reference empty.
            if (symbolsTable == null || PouCall == null || string.IsNullOrEmpty(argument))
                return null;

            // For example, called POU "Add" and argument "IN1" first try "Add.IN1", then fall back
            // to "IN1".
            var compositeReference = MakeCompositeExpression(PouCall.CalledPouName, argument);
            var variable = symbolsTable.Find<IAcfVariable>(compositeReference);
            if (variable != null)
            {
                _compositeReference = compositeReference;
                return variable;
            }

            variable = symbolsTable.Find<IAcfVariable>(argument);
            if (variable != null)
            {
                _compositeReference = argument;
                return variable;
            }

            // check for operator call definition
            // if found, we know that argument is input or output parameter of some operator
            if (PouCall.CalledPou != null && PouCall.CalledPou.Kind == AcfPouKind.Operator)
            {
                _compositeReference = argument;
                return GetOperatorCallVariableReference(argument);
            }

            return null;
        }
        #endregion

        #region Intermediate
        private IAcfVariable GetOperatorCallVariableReference(string argument)
        {
            var operatorDef = PouCall.CalledPou;
            IAcfDataType type = null;
            // The type comes from the first VarInput or VarOutput variable of the operator, not
            // from a match on the argument name, and it stays null if there is none.
            if (IsInput)
            {
                type = operatorDef.Variables.Where(parameter => parameter.Kind == AcfVariableKind.VarInput)
                    .Select(parameter => parameter.DataType).FirstOrDefault();
            }
            else if (IsOutput)
            {
                type = operatorDef.Variables.Where(parameter => parameter.Kind == AcfVariableKind.VarOutput)
                    .Select(parameter => parameter.DataType).FirstOrDefault();
            }

            // The kind follows IsInput, which never changes for an instance, so the cache test
            // below does not need to compare kinds.
            return GetAllocatedParameter(argument, type, IsInput ? AcfVariableKind.VarInput : AcfVariableKind.VarOutput);
        }

        private void UpdateInstantiedPouCallVariableReference(IAcfSymbolicElementTable symbolsTable, string argument)
        {
            // The instance name replaces the called POU name, and only this composite form is
            // tried.
            var compositeReference = MakeCompositeExpression(PouCall.InstanceName, argument);
            base.UpdateVariableReference(symbolsTable, compositeReference);
            _compositeReference = compositeReference;
        }

        private IAcfVariable GetAllocatedParameter(string name, IAcfDataType dataType, AcfVariableKind kind)
        {
            // The data type is compared with ==, so an equal but distinct type object forces a new
            // variable.
            if (_allocatedParameter != null && _allocatedParameter.Name == name && _allocatedParameter.DataType == dataType)
                return _allocatedParameter;

            // The previous variable is unsubscribed and disposed before its replacement is
            // created.
            ResetAllocatedParameter();
            return InitializeAllocatedParameter(name, dataType, kind);
        }

        private IAcfVariable InitializeAllocatedParameter(string name, IAcfDataType dataType, AcfVariableKind kind)
        {
            // Overwrites the cache field; callers must reset it first, as GetAllocatedParameter
            // does.
            _allocatedParameter = CreateAllocatedParameter(name, dataType, kind);

            // need to make sure this is called since IAcfVariable is not a component
            PostInitializeChild(_allocatedParameter);

            return _allocatedParameter;
        }

        private void ResetAllocatedParameter()
        {
            if (_allocatedParameter != null)
            {
                UnsubscribeFromComponent(_allocatedParameter);
                DisposePart(_allocatedParameter);
                _allocatedParameter = null;
            }
        }

        private IAcfVariable CreateAllocatedParameter(string name, IAcfDataType dataType, AcfVariableKind kind)
        {
            // Created through this part's CreatePart, so ResetAllocatedParameter later disposes it
            // through DisposePart.
            var parameter = (IAcfVariable)CreatePart(typeof(IAcfVariable));
            parameter.Name = name;
            parameter.DataType = dataType;
            parameter.Kind = kind;
            return parameter;
        }

        private static string MakeCompositeExpression(string leftPart, string rightPart)
        {
            // Joins with a dot, for example "T1" and "Q" give "T1.Q"; null parts format as empty
            // text.
            return string.Format("{0}.{1}", leftPart, rightPart);
        }
        #endregion

        #region IAcfArgument Members
        public IAcfPouCall PouCall
        {
            get { return Parent as IAcfPouCall; }
        }

        public bool IsInput
        {
            get { return _isInput; }
        }

        public bool IsOutput
        {
            get { return !_isInput; }
        }

        public IAcfExpression Right
        {
            get
            {
                // Reads and writes share SyncRoot, so SetRight's notifications and bindings run
                // under the same lock.
                lock (SyncRoot)
                    return GetRight();
            }
            set
            {
                lock (SyncRoot)
                    SetRight(value);
            }
        }

        private IAcfExpression GetRight()
        {
            return _right;
        }

        private void SetRight(IAcfExpression right)
        {
            // verify access rights
            if (!DemandFeature("SetRight", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                return;

            NotifyPropertyChanging("right");

            // clean previous child bindings
            if (_right != null && ReferenceEquals(Parent, _right.Parent))
                UnsubscribeFromComponent(_right);

            // Assigned before the parent checks, so those checks inspect the new expression.
            _right = right;

            // post initialize child for controlled parent
            // only if parent is neither an expression collection nor a pou call
            IAcfExpressionCollectionProvider expressionParent = null;
            IAcfPouCall pouCallParent = null;
            if (_right != null)
            {
                expressionParent = _right.Parent as IAcfExpressionCollectionProvider;
                pouCallParent = _right.Parent as IAcfPouCall;
            }

            // An expression owned by an expression collection or a pou call is left with that
            // parent; anything else, including an unparented expression, is attached here.
            if (_right != null && expressionParent == null && pouCallParent == null)
            {
                // An unparented argument is only subscribed to; every other case is
                // post-initialized as a child.
                if (right is IAcfArgument && right.Parent == null)
                    SubscribeToComponent(_right);
                else
                    PostInitializeChild(_right);
            }

            NotifyPropertyChanged("right");
        }
        #endregion

        private string GetAssignTypeMismatchWarning(IAcfDataType assignType, IAcfDataType expectedType)
        {
            // force anonymous array to show their pretty name
            var assignTypeName = assignType.Name;
            // Anonymous arrays are shown as element name plus formatted dimensions rather than
            // their own Name.
            if (assignType is Isa5AnonymousArrayType)
            {
                var elementType = ((IAcfArrayType)assignType).ElementDataType;
                assignTypeName = elementType.Name + ArrayType.FormatDimensions((IAcfArrayType)assignType);
            }

            // force anonymous array to show their pretty name
            var expectedTypeName = expectedType.Name;
            if (expectedType is Isa5AnonymousArrayType)
            {
                var elementType = ((IAcfArrayType)expectedType).ElementDataType;
                expectedTypeName = elementType.Name + ArrayType.FormatDimensions((IAcfArrayType)expectedType);
            }

            // Both display names fill the placeholders of the AssignTypeMispatch resource format.
            return string.Format(Validation.AssignTypeMispatch, assignTypeName, expectedTypeName);
        }
    }

    /// <summary>
    /// Input variant whose only behaviour is passing true, so IsInput is always true.
    /// </summary>
    public class Isa5ArgumentInput : Isa5Argument, IAcfArgumentInput
    {
        public Isa5ArgumentInput()
            : base(true)
        {
        }
    }
}
