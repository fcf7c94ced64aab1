/*
 * Common abstract base of the POU elements; adds nothing to XmlBase.
 */
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public abstract class XPouInstance : XmlBase
    {
    }
}
