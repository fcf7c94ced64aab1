/*
 * Supplies a LINQ to XML XElement for the object that implements it.
 */
using System.Xml.Linq;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfXmlElementProvider
    {
        XElement GetXmlElement();
    }
}
