namespace ZalveLia.ObviFen.Core.Authoring
{
    using System;

    /// <summary>
    /// Defines an isa5's element corresponding to a globally unique identifier.
    /// </summary>
    public interface IIsa5GuidPart
    {
        /// <summary>
        /// Provides the access to the globally unique identifier part.
        /// </summary>
        Guid ElementGuid { get; set; }

    }
}
