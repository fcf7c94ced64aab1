using System;

namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// A graphical value (point, line, rectangle) that compares by value with others of its kind.
    /// </summary>
    public interface IAcfGraphicalPart<T> : IAcfElement, IEquatable<T>, IDisposable
    {
    }
}
