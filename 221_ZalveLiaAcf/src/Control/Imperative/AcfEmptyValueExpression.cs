using System;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Control: Represents an expression which has an empty value by default.
	/// </summary>
	[Obsolete]
	public class AcfEmptyValueExpression :
		AcfExpression
	{
		/// <summary>
		/// Created lazily on first read as a value holding an empty string.
		/// </summary>
		IAcfValue _value = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfEmptyValueExpression"/>
		/// class with default componenents.
		/// </summary>
		public AcfEmptyValueExpression()
		{
		}

		IAcfValue InitializeValue()
		{
			this._value = new AcfValue(string.Empty);

			return this._value;
		}

		protected override IAcfValue GetValueCore()
		{
			// Once SetValueCore stores null, the next read creates a fresh empty-string value
			// again.
			return this._value ?? InitializeValue();
		}

		protected void SetValueCore(IAcfValue value)
		{
			this._value = value;
		}
	}
}
