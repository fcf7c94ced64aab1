using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen
{
	/// <summary>
	/// Acf element that has a guid identifier that must be unique over the whole persistent ACF object model.
	/// </summary>
	public interface IIsa5GloballyUniqueElement: IAcfElement, 
                                                IAcfVerifiablePart, 
                                                IAcfCommentedPart, 
                                                IAcfNotifyChange
	{
      /// <summary>
		/// Gets or sets a unique identifier of this acf element for the ACF object model. This ID is not meant to be 
		/// read only since this unique element identifier must be settable at the creation time in the object model.
		/// </summary>
		/// <value>The unique gui identifier (GUID).</value>
		new Guid Guid { get; set; }
	}
}
