/*
 * Attribute carrying a module class's identity: control type, vendor, product type and code, an
 * optional up-module ID, catalog name, revision list and category.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Collections.Generic;

    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleIdentityAttribute : Attribute
    {
        public Type moduleContolType;
        public UInt16 vendorID;
        public UInt16 productType;
        public UInt16 productCode;

        public UInt16? upModuleID = null;
        public String catalog;
        public List<UInt16> revisions;
        public Int32 defaultRev;
        public Categories category;

        public ModuleIdentityAttribute(Type controlType, UInt16 vendorID, UInt16 productType,
                UInt16 productCode, UInt16? upModuleID, String catalog,
            String revisionInfo, Int32 defaultRev, Categories category)
        {
            this.moduleContolType = controlType;
            this.vendorID = vendorID;
            this.productType = productType;
            this.productCode = productCode;
            this.upModuleID = upModuleID;
            this.catalog = catalog;
            revisions = new List<UInt16>();

            UInt16 outValue;
            // revisionInfo is split on ';' and must not be null; for example "0x0101;0x0200" gives
            // revisions 0x0101 and 0x0200.
            String[] revs = revisionInfo.Split(';');
            foreach (String rev in revs)
            {
                if (rev != null)
                {
                    String s = rev;
                    // Only a lowercase 0x prefix is stripped; with "0X" the parse fails.
                    if (s.StartsWith("0x"))
                    {
                        s = rev.Substring(2);
                    }
                    // A failed parse, such as for the empty entry after a trailing ';', still adds
                    // 0 to the list.
                    UInt16.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out outValue);
                    revisions.Add(outValue);
                }
            }

            this.category = category;
        }



    }
}
