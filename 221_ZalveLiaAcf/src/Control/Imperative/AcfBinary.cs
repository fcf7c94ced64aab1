/*
 * Binary expression with a left and a right operand. Both setters check the EditPou feature and
 * ignore an operand equal to the current one. They detach an old operand that shared this parent
 * and attach the new one unless a collection provider owns it. Updating references links argument
 * operands to the opposite side, and Dispose releases only operands parented by this expression.
 * Left and Right are read and written under SyncRoot.
 */
using System;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
    public class AcfBinary : AcfExpression, IAcfBinary
    {
        #region private

        private IAcfExpression GetLeft()
        {
            return _left;
        }

        private void SetLeft(IAcfExpression left)
        {
            if (!DemandFeature("SetLeft", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            // A change is a null mismatch or Equals returning false, so assigning an equal operand
            // raises no notifications and changes no subscriptions.
            if ((_left == null && left != null) || (left == null && _left != null) || (left != null && _left != null && _left.Equals(left) == false))
            {
                NotifyPropertyChanging("left");

                if (_left != null && Object.ReferenceEquals(Parent, _left.Parent))
                {
                    UnsubscribeFromComponent(_left);
                }

                _left = left;
                IAcfExpressionCollectionProvider provider = null;

                if(_left != null)
                {
                    provider = _left.Parent as IAcfExpressionCollectionProvider;
                }

                // Unlike AcfArgument, an argument operand here is subscribed whatever its parent,
                // unless a collection provider owns it.
                if (_left != null && provider == null)
                {
                    if (left is IAcfArgument)
                    {
                        SubscribeToComponent(_left);
                    }
                    else
                    {
                        PostInitializeChild(_left);
                    }
                }

                NotifyPropertyChanged("left");
            }
        }

        protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
        {
            base.UpdateReferencesCore(symbolsTable);

            // The right side is handled first. An argument there gets _left as its Right through
            // that argument's setter, which demands the edit feature and raises notifications.
            if(_right != null)
            {
                if (_right is IAcfArgument)
                {
                    ((IAcfArgument)_right).Right = _left;
                }
                else
                {
                    _right.UpdateReferences(symbolsTable);
                }
            }

            if (_left != null)
            {
                // Symmetrically, an argument on the left gets the right operand; any other operand
                // resolves its own references.
                if (_left is IAcfArgument)
                {
                    ((IAcfArgument)_left).Right = _right;
                }
                else
                {
                    _left.UpdateReferences(symbolsTable);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only operands whose Parent is this expression are disposed; operands shared with
                // other owners stay alive.
                if (_left != null && _left.Parent == this && _left is IDisposable)
                {
                    ((IDisposable)_left).Dispose();
                }

                if (_right != null && _right.Parent == this && _right is IDisposable)
                {
                    ((IDisposable)_right).Dispose();
                }

                // The fields are cleared so the accessors return null after disposal; base
                // disposal runs last.
                _left = null;
                _right = null;
            }
            base.Dispose(disposing);
        }

        private IAcfExpression GetRight()
        {
            return _right;
        }

        private void SetRight(IAcfExpression right)
        {
            if (!DemandFeature("SetRight", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            // The same change test as SetLeft: a null mismatch or Equals returning false.
            if ((_right == null && right != null) || (right == null && _right != null) || (right != null && _right != null && _right.Equals(right) == false))
            {
                NotifyPropertyChanging("right");

                if (_right != null && Object.ReferenceEquals(Parent, _right.Parent))
                {
                    UnsubscribeFromComponent(_right);
                }

                _right = right;
                IAcfExpressionCollectionProvider provider = null;

                if (_right != null)
                {
                    provider = _right.Parent as IAcfExpressionCollectionProvider;
                }

                if (_right != null && provider == null)
                {
                    if (right is IAcfArgument)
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
        }
        #endregion private members

        #region IAcfBinary Members

        /// <summary>
        /// Reads and writes share the SyncRoot lock with Right.
        /// </summary>
        public IAcfExpression Left
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetLeft();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetLeft(value);
                }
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

        #region data

        /// <summary>
        /// Either operand may be null until it is assigned.
        /// </summary>
        IAcfExpression _left;
        IAcfExpression _right;
        #endregion
    }
}
