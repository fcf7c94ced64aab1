/*
 * Declares the argument shapes given to feature permission checks: a single element, a list of
 * elements, a collection, a file, a property name and an old and new value pair.
 */
using ZalveLia.Acf.Core.Rights;
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Derives from the element-list form, so a collection argument also exposes its elements as a
    /// list.
    /// </summary>
    public interface IAcfCollectionFeatureArgs : IAcfElementListFeatureArg
    {
        IAcfCollection Collection { get; }
    }

    public interface IAcfElementFeatureArg : IAcfFeatureArgs
    {
        IAcfElement Element { get; }
    }

    public interface IAcfElementListFeatureArg : IAcfFeatureArgs
    {
        IList<IAcfElement> Elements { get; }
    }

    public interface IAcfFileInfoFeatureArgs : IAcfFeatureArgs
    {
        System.IO.FileInfo FileInfo { get; }
    }

    public interface IAcfPropertyFeatureArgs : IAcfFeatureArgs
    {
        string PropertyName { get; }
    }

    /// <summary>
    /// Unlike the other shapes here, this one does not derive from IAcfFeatureArgs.
    /// </summary>
    public interface IAcfValuesFeatureArgs
    {
        object OldValue { get; }
        object NewValue { get; }
    }

}
