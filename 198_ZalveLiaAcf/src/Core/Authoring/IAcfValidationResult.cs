/*
 * A cloneable validation outcome that names its source element, a message, a tag string and
 * whether the check passed.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfValidationResult : ICloneable
    {
        IAcfElement              Source      { get; }
        string                   Message     { get; }
        string                   Tag         { get; }
        bool                     IsValid     { get; }
    }
}
