namespace ZalveLia.ObviFen.Viewpoints
{
    using System;

    using ZalveLia.Acf;

    /// <summary>
    /// Defines the ZalveLia 5 viewpoint factory interface.
    /// </summary>
    /// <remarks>
    /// The behavoir of a viewpoint factory is to create a viewpoint object (empty) and a 
    /// viewpoint collection.
    /// </remarks>
    public interface IIsa5ViewpointFactory
    {
        /// <summary>
        /// Creates a viewpoint object for the specified element.
        /// </summary>
        /// <returns>viewpoint object</returns>
        /// <remarks>
        /// The factory's caller must add the returned object to the element's collection.
        /// In other words, the factory is not required to do that.
        /// </remarks>
        /// <param name="viewpoint">Viewpoint identifier.</param>
        /// <param name="element">Element to create viewpoint for.</param>
        object CreateViewpoint(Guid viewpoint, IAcfElement element);

		/// <summary>
		/// Creates a viewpoint collection.
		/// </summary>
		/// <returns>viewpoint collection object</returns>
		/// <remarks>
		/// The factory's caller must add the returned object to the element's collection.
		/// In other words, the factory is not required to do that.
		/// </remarks>
		/// <param name="viewpoint">Viewpoint identifier.</param>
		/// <typeparam name="T">Type of collection to create.</typeparam>
		IAcfCollection CreateViewpointCollection<T>(Guid viewpoint) where T : IAcfCollection, new();
	}
}
