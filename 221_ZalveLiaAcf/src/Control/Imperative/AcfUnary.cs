/*
 * Base for one-operand expressions: the operand is held in Right, the operator comes from
 * GetOperatorCore, and the data type is the operand's, or null while no operand is set. The public
 * accessors lock SyncRoot.
 */
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Super class for unary expressions
	/// </summary>
	public abstract class AcfUnary : AcfExpression, IAcfUnary
	{
	    private IAcfExpression _right;

		/// <summary>
		/// Return the unary operator
		/// </summary>
		/// <returns>The unary operator</returns>
		protected abstract ZalveLia.Acf.Control.IAcfOperator GetOperatorCore();

		#region Construction

		protected AcfUnary()
		{
		}

		#endregion

		public ZalveLia.Acf.Control.IAcfOperator Operator
		{
			get
			{
				lock (this.SyncRoot)
				{
					return this.GetOperatorCore();
				}
			}
		}

		private IAcfExpression GetRight()
		{
			return _right;
		}

		private void SetRight(IAcfExpression right)
		{
			// Returns silently without any change if EditPou is refused.
			if (!this.DemandFeature(
						"SetRight",
						AcfControlFeatures.EditPou,
						AcfFeatureArgs.Empty))
			{
				return;
			}
			// Change notifications fire even when the same operand is assigned again.
			this.NotifyPropertyChanging("right");

			if (_right != null)
			{
				UnsubscribeFromComponent(_right);
			}

            _right = right;

			if (_right != null)
			{
				// An argument operand is only subscribed to. Any other expression is attached as a
				// child through PostInitializeChild.
				if (right is IAcfArgument)
				{
					this.SubscribeToComponent(_right);
				}
				else
				{
					this.PostInitializeChild(_right);
				}
			}

			this.NotifyPropertyChanged("right");
		}

		#region IAcfExpression stuff

		protected override Control.IAcfDataType GetDataTypeCore()
		{
			if (_right == null)
			{
				return null;
			}
			return _right.DataType;
		}

		#endregion		

        #region IAcfRightExpressionProvider Members

        public IAcfExpression Right
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetRight();
                }
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.SetRight(value);
                }
            }
        }

        #endregion
	}
}
