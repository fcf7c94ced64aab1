using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Represents a collection of pous calls.
	/// </summary>
	public class AcfPouCallExpressionCollection :
		AcfCollection<IAcfPouCall>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AcfPouCallExpressionCollection"/>
		/// class with default componenents.
		/// </summary>
		public AcfPouCallExpressionCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfPouCallExpressionCollection"/>
		/// class with the specified components.
		/// </summary>
		/// <param name="pouCalls">
		/// An enuemration of <see cref="IAcfPouCall"/> objects to be
		/// added to this collection. 
		/// </param>
		public AcfPouCallExpressionCollection(IEnumerable<IAcfPouCall> pouCalls)
			: base(pouCalls)
		{
		}
	}
}
