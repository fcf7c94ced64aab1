/*
 * Represents one argument of a POU call. It holds a fixed input or output direction, a parameter
 * name (Reference) that is resolved to a variable through the symbol table, and an optional
 * right-hand expression. Updating references runs the base update first, then the parameter
 * lookup, then the right expression's own update. Validation checks the parameter name, optionally
 * runs the base checks, compares the right side's type with the parameter, and then adds the right
 * expression's own errors. The Right accessors run under SyncRoot, and the variable and values
 * live in this class's own fields through the overridden core accessors.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
   using Imperative = ZalveLia.Acf.Globalization.Imperative;

   [Obsolete("Class hidden by derived variable access class.")]
   public class AcfArgument : AcfVariableAccess, IAcfArgument
   {
       /// <summary>
       /// The direction is fixed at construction, so IsInput and IsOutput are always opposite and
       /// never change.
       /// </summary>
       public AcfArgument(bool isInput)
       {
           _isInput = isInput;
       }

       #region private

       /// <summary>
       /// Clears Variable whenever the symbol table, the containing call or the parameter name is
       /// missing. Example: instance "T1" and parameter "IN" look up "T1.IN" first, then fall back
       /// to a bare "IN" if that finds nothing.
       /// </summary>
       private void UpdateParameterReference(IAcfSymbolicElementTable symbolsTable, string parameterName)
       {
           IAcfPouCall pouCall = PouCall;
           if (symbolsTable == null || pouCall == null || string.IsNullOrEmpty(parameterName))
           {
               Variable = null;
               return;
           }

           string instanceName = pouCall.InstanceName;
           // A call without an instance name uses the called POU name as the prefix; if both are
           // empty, the parameter stays unresolved.
           if(string.IsNullOrEmpty(instanceName))
           {
               instanceName = pouCall.CalledPouName;
           }

           if(string.IsNullOrEmpty(instanceName))
           {
               Variable = null;
               return;
           }

           Variable = symbolsTable.Find<IAcfVariable>(instanceName + '.' + parameterName);

           if(Variable == null)
           {
               Variable = symbolsTable.Find<IAcfVariable>(parameterName);
           }
       }

       /// <summary>
       /// There is no locking here; the Right property wraps this call in SyncRoot.
       /// </summary>
       private IAcfExpression GetRight()
       {
           return _right;
       }

       private void SetRight(IAcfExpression right)
       {
           // If the edit feature is denied, the setter returns silently, keeping the old
           // expression and raising no change notifications.
           if (!DemandFeature("SetRight", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
           {
               return;
           }

           NotifyPropertyChanging("right");

           // The old expression is unsubscribed only when it shares this argument's parent, so an
           // expression attached elsewhere keeps its subscriptions.
           if (_right != null && Object.ReferenceEquals(Parent, _right.Parent))
           {
               UnsubscribeFromComponent(_right);
           }

           _right = right;
           IAcfExpressionCollectionProvider provider = null;
           IAcfPouCall pouCall = null;

           if (_right != null)
           {
               provider = _right.Parent as IAcfExpressionCollectionProvider;
               pouCall = _right.Parent as IAcfPouCall;
           }
          
           // Expressions whose parent is a collection provider or a POU call are left to that
           // owner. A parentless argument is subscribed to, and any other expression is
           // initialised as a child.
           if (_right != null && provider == null && pouCall == null)
           {
               bool isArgument = (right is IAcfArgument);
               if(isArgument && right.Parent == null)
               {
                   SubscribeToComponent(_right);
               }
               else
               {
                   PostInitializeChild(_right);
               }
           }

           NotifyPropertyChanged("right");
       }
      
       #endregion

       #region protected

       /// <summary>
       /// The resolved parameter variable wins; only when no variable is resolved does the type
       /// come from the right expression, and the result is null if neither exists.
       /// </summary>
       protected override IAcfDataType GetDataTypeCore()
       {
           IAcfVariable variable = Variable;
           if(variable == null)
           {
               if (_right == null)
               {
                   return null;
               }

               return _right.DataType;
           }

           return variable.DataType;
       }

       protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
       {
           base.UpdateReferencesCore(symbolsTable);

           UpdateParameterReference(symbolsTable, Reference);

           // An argument on the right side is not refreshed from here; other expressions resolve
           // their own references.
           if (_right != null && !(_right is IAcfArgument))
           {
               _right.UpdateReferences(symbolsTable);
           }
       }

       protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
       {
           IAcfPouCall caller = PouCall;
           // Parameter-name checks apply only when the called POU is known and is not a Program.
           if(caller != null && caller.CalledPou != null && caller.CalledPou.Kind != AcfPouKind.Program)
           {
               if (String.IsNullOrEmpty(Reference))
               {
                   results.Add(new AcfValidationResult(
                       this,
                       Imperative.ExpectingParameterName,
                       false));
               }
               else if (Variable == null)
               {
                   string message = String.Format(Thread.CurrentThread.CurrentCulture, Imperative.UndefinedParameter, this.Reference);
                   results.Add(new AcfValidationResult(this, message, false));
               }
           }

           // The base checks run only when the callee's status has InclusionFlag set, or when
           // there is no call or no known callee.
           AcfElementStatus s;
           if (caller != null && caller.CalledPou != null)
           {
               s = caller.CalledPou.Status & AcfElementStatus.InclusionFlag;
               if (s == AcfElementStatus.InclusionFlag)
               {
                   base.FillWithErrorsCore(results);
               }
           }
           else
           {
               base.FillWithErrorsCore(results);
           }

           // Type checks apply only when the right side is a variable access. Having neither a
           // variable nor a literal is an error; otherwise types are compared only if the
           // parameter itself resolved.
           IAcfVariableAccess access = _right as IAcfVariableAccess;
           if (access != null)
           {
               if (access.Variable == null && access.LiteralValue == null)
               {
                   results.Add(new AcfValidationResult(
                       this,
                       Imperative.ExpectingVariableName,
                       false));
               }
               else if (Variable != null)
               {
                   // On interface-typed operands, != compares references, so two distinct
                   // data-type objects count as a mismatch.
                   if (access.Variable != null && access.Variable.DataType != Variable.DataType)
                   {
                       string message = String.Format(Imperative.AssignTypeMispatch, access.Variable.DataType.Name, Variable.DataType.Name);
                       results.Add(new AcfValidationResult(this, message, false));
                   }
                   else if (access.LiteralValue != null)
                   {
                       // A literal is accepted when its standard type is in the same family as the
                       // parameter's type, even if the exact types differ.
                       AcfStandardDataType first = access.LiteralValue.DataType.StandardDataType;
                       AcfStandardDataType second = Variable.DataType.StandardDataType;

                       if(false == first.IsSameFamily(second))
                       {
                           string message = String.Format(Imperative.AssignTypeMispatch, access.LiteralValue.DataType.Name, Variable.DataType.Name);
                           results.Add(new AcfValidationResult(this, message, false)); 
                       }
                   }
               }
           }

           // The right expression's errors are appended after the argument's own, so the
           // argument's entries come first in the results.
           if (_right != null)
           {
               _right.Validator.Validate(_right, results);
           }
       } 

       #endregion

       #region IAcfArgument Members

       /// <summary>
       /// This is null when the parent is not a call, which turns off reference resolution and the
       /// parameter-name checks.
       /// </summary>
       public IAcfPouCall PouCall
       {
           get
           {
               return this.Parent as IAcfPouCall;
           }
       }

       public bool IsInput
       {
           get
           {
               return _isInput;
           }
       }

       public bool IsOutput
       {
           get
           {
               return !_isInput;
           }
       }

       public IAcfExpression Right
       {
           get
           {
               lock (SyncRoot)
               {
                   return GetRight();
               }
           }
           set
           {
               lock (SyncRoot)
               {
                   SetRight(value);
               }
           }
       }

       #endregion

       #region Setter & Getter

       /// <summary>
       /// These core accessors read and write only this class's fields.
       /// </summary>
       protected override void SetVariableCore(IAcfVariable variable)
       {
           this.variable = variable;
       }

       protected override void SetLogicalValueCore(IAcfValue value)
       {
           logicalValue = value;
       }

       protected override void SetPhysicalValueCore(IAcfValue value)
       {
           physicalValue = value;
       }

       protected override IAcfVariable GetVariableCore()
       {
           return this.variable;
       }

       protected override IAcfValue GetLogicalValueCore()
       {
           return this.logicalValue;
       }

       /// <summary>
       /// Sealed so derived classes cannot change it; it returns the same field as
       /// GetLogicalValueCore.
       /// </summary>
       protected sealed override IAcfValue GetLogicalValueReal()
       {
           return this.logicalValue;
       }

       protected override IAcfValue GetPhysicalValueCore()
       {
           return this.physicalValue;
       }

       #endregion

       #region member

       private IAcfVariable variable;
       private IAcfValue logicalValue;
       private IAcfValue physicalValue;

       /// <summary>
       /// Null until assigned; SetRight may also store null.
       /// </summary>
       IAcfExpression _right;
       bool _isInput;
       #endregion
   }
}
