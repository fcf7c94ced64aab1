namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	using System;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control.Imperative.Sfc;
	using ZalveLia.Acf.Core.Authoring;

	/// <summary>
	///   Represents the expression bodies of an SFC. </summary>
	///
	[Serializable]
	public class Isa5SfcExpressionId : IAcfId
	{
		/// <summary>
		/// Stays null when the constructor gets no location or an empty name, so ToString and
		/// Serialize then return null.
		/// </summary>
		private readonly string _id;

		/// <summary>
		///   Initializes a new instance of the <see cref="Isa5SfcExpressionId"/> class. </summary>
		///
		public Isa5SfcExpressionId(IAcfTextBufferLocationPart textBuffferLocationPart)
		{
			if (textBuffferLocationPart != null)
			{
				// Column before line, in the same "[4,12]" form as ladder identifiers.
				this._id = string.Format("[{0},{1}]", textBuffferLocationPart.TextBufferColumn, textBuffferLocationPart.TextBufferLine);
			}
		}

		/// <summary>
		///   Initializes a new instance of the <see cref="Isa5SfcExpressionId"/> class. </summary>
		///
		public Isa5SfcExpressionId(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				// Named form, e.g. "[Step1]", which cannot be mistaken for a position.
				this._id = string.Format("[{0}]", name);
			}
		}

		/// <summary>
		///   Gets serialized ZalveLia 5 path form of the identifier. </summary>
		///
		/// <returns>
		///   The identifier as a <see cref="System.String"/>. </returns>
		///
		public string Serialize()
		{
			return this.ToString();
		}

		/// <summary>
		///   Retrieves the identifier as an <see cref="System.Int64"/>. </summary>
		/// 
		/// <returns>
		///   An <see cref="System.Int64"/> that contains a value converted from the numeric value of identifier. </returns>
		/// 
		public long ToInt64()
		{
			// The identifier is text only and has no numeric form.
			throw new NotSupportedException();
		}

		/// <summary>
		///   Returns the expression body. </summary>
		///
		public override string ToString()
		{
			return this._id;
		}
	}
}
