/*
 * A symbolic element that also carries an alias string that can be read and set.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfAlias : IAcfSymbolicElement
    {
        string Alias { get; set; }
    }
}
