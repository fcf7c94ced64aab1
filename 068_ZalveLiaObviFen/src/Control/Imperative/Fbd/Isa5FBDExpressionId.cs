#region

using ZalveLia.Acf;

#endregion

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Unique id of an FBD expression.
	/// </summary>
	/// <remarks>
	/// This implementation is for internal reasons.
	/// </remarks>
	[System.Serializable]
	public class Isa5FBDExpressionId : IAcfId
	{
		private readonly string _id;

		/// <summary>
		/// Initializes a new instance of the <see cref="Isa5FBDExpressionId"/> class.
		/// </summary>
		/// <param name="id">Unique id.</param>
		public Isa5FBDExpressionId(string id)
		{
			// Formatting turns a null id into an empty string, so ToString never returns null.
			this._id = string.Format("{0}", id);
		}

		/// <summary>
		/// Serializes this instance.
		/// </summary>
		/// <returns>The string representation of the ISA5FBD expression id.</returns>
		public string Serialize()
		{
			return ToString();
		}

		/// <summary>
		/// Conversion of an FBD expression ID to an integer is not supported.
		/// </summary>
		/// <returns>Never returns.</returns>
		public long ToInt64()
		{
			// The id is only text, so it has no numeric form.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> representation of the unique identifier.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the ISA5FBD expression id.
		/// </returns>
		public override string ToString()
		{
			return _id;
		}
	}
}
