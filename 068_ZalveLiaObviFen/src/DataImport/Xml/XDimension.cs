/*
 * Maps an array dimension's lower and upper bounds to and from the attributes of a "Dimension" XML
 * element. Export and Import copy both values straight through, so a dimension 1..10 is written as
 * Lower 1, Upper 10 and read back the same.
 */
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XDimension : XmlBase
    {
        public override string ElementName { get { return "Dimension"; } }

        #region Properties

        public virtual long Lower
        {
            get { return ReadAttribute(() => Lower); }
            set { WriteAttribute(() => Lower, value); }
        }

        public virtual long Upper
        {
            get { return ReadAttribute(() => Upper); }
            set { WriteAttribute(() => Upper, value); }
        }

        #endregion

        public void Export(ZalveLia.Acf.Control.IAcfArrayDimension dim, ExportOptions options)
        {
            Lower = dim.Lower;
            Upper = dim.Upper;
        }

        public virtual void Import(ZalveLia.Acf.Control.IAcfArrayDimension dim, ImportOptions options)
        {
            dim.Lower = Lower;
            dim.Upper = Upper;
        }
    }
}
