using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf
{
    /// <summary>
    /// A delegate of a handler for accessing (getting) object properties.
    /// </summary>
    /// <param name="source">The instance object from wich we retrieve the
    /// object property.</param>
    /// <returns>The retrieved object.</returns>
    internal delegate object GetHandler(object source);

    /// <summary>
    /// Define handler signature for setting property value.
    /// </summary>
    /// <param name="source">Object instance that need to be set a property.</param>
    /// <param name="value">Value of the property.</param>
    internal delegate void SetHandler(object source, object value);

    /// <summary>
    /// Describes a delegate which create an instance of
    /// object.
    /// </summary>
    /// <returns>
    /// A reference of <see cref="object"/>.
    /// </returns>
    internal delegate object InstantiateObjectHandler();
}
