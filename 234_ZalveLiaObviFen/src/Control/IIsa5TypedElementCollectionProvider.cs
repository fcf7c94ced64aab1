using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using System;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>
	/// Defines a collection provider for typed elements.
	/// </summary>
	public interface IIsa5TypedElementCollectionProvider : IAcfCollectionProvider
	{
		/// <summary>
		/// Updates the data type references of elements for which the predicate returns true.
		/// </summary>
		void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate);
	}
}
