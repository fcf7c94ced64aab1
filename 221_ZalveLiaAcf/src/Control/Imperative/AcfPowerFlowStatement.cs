using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a <b>statement</b> expression which propagates the power-flow
	/// state through the execution path.
	/// </summary>
	public abstract class AcfPowerFlowStatement :
		AcfConditional,
		IAcfPowerFlowStatement
	{
		/// <summary>
		/// Output enable, created lazily by CreateENO; may stay null if the derived class returns
		/// null.
		/// </summary>
		IAcfExpression _eno;

		protected abstract IAcfExpression CreateENO();

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfPowerFlowStatement"/>
		/// class with default componenents.
		/// </summary>
		public AcfPowerFlowStatement()
		{
		}

		IAcfExpression InitializeENO()
		{
			this._eno = CreateENO();
			// CreateENO may return null, so only a real expression is registered as a child.
			if (this._eno != null)
				PostInitializeChild(this._eno);

			return this._eno;
		}

		IAcfExpression GetENO()
		{
			return this._eno ?? InitializeENO();
		}
		
		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);
			
			// Get reference to components
			IAcfExpression e1 = this.Condition;
			// Reading ENO forces its creation, so validation itself can build the output.
			IAcfExpression e2 = this.ENO;
			
			// Validate the optional parts
			if (e1!=null)
				e1.Validator.Validate(e1, results);
			
			if (e2!=null)
				e2.Validator.Validate(e2, results);
		}

		/// <summary>
		/// EN is another name for Condition, with the same permission and notification rules.
		/// </summary>
		public IAcfExpression EN
		{
			get { return this.Condition; }
			set { Condition = value; }
		}

		public IAcfExpression ENO
		{
			get
			{
				lock (this.SyncRoot)
					return GetENO();
			}
		}
	}
}
