/*
 * Fills the export's file header attributes with the company name, product name and version from
 * the library, plus a fixed company URL. The class only exports and has no Import.
 */
using System;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XFileHeader : XmlBase
    {
        public override string ElementName { get { return "FileHeader"; } }

        #region Properties

        public string CompanyName
        {
            get { return ReadAttribute(() => CompanyName); }
            set { WriteAttribute(() => CompanyName, value); }
        }

        public string ProductName
        {
            get { return ReadAttribute(() => ProductName); }
            set { WriteAttribute(() => ProductName, value); }
        }

        public string CompanyUrl
        {
            get { return ReadAttribute(() => CompanyUrl); }
            set { WriteAttribute(() => CompanyUrl, value); }
        }

        public string ProductVersion
        {
            get { return ReadAttribute(() => ProductVersion); }
            set { WriteAttribute(() => ProductVersion, value); }
        }

        #endregion

        public void Export(Isa5Library library, ExportOptions options)
        {
            CompanyName = library.Company;
            ProductName = library.Product;
            // The URL is a constant and is not taken from the library, so every export carries the
            // same value.
            CompanyUrl = "http://www.plcvendor.example";
            // The library's version is stored in the header as its string form.
            ProductVersion = library.Version.ToString();
        }
    }
}
