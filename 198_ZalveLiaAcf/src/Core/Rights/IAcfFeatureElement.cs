/*
 * A feature description with an id, a name, a description, a help keyword and an untyped ArrayList
 * of children, encodable to and from a SecurityElement.
 */
using System.Collections;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfFeatureElement : System.Security.ISecurityEncodable
    {
        IAcfId Id { get; }
        string Name { get; }
        string Description { get; }
        string HelpKeyword { get; }
        ArrayList Children { get; }
    }
}
