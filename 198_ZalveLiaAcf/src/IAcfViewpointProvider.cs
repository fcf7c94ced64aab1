using System;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Defines methods that allows an implementor to return other service which is associated to the current object.
	/// </summary>
	public interface IAcfViewpointProvider
	{
        /// <summary>
        /// Returns object, so callers must cast. HasViewpoint allows checking before asking.
        /// </summary>
        object GetViewpoint(System.Guid viewpoint);
        bool HasViewpoint(System.Guid viewpoint);
    }
}
