/*
 * Wraps a RootElement XML node whose OnlyVariables and FullName attributes are stored as text and
 * converted by the base class helpers.
 */
namespace ZalveLia.ObviFen.DataImport.Xml.Summary
{
    public class XRootElement : XmlBase
    {
        #region XmlBase Members

        public override string ElementName
        {
            get { return "RootElement"; }
        }

        #endregion

        public bool OnlyVariables
        {
            // A missing or blank attribute reads as false, and FullName as null.
            get { return this.ReadAttribute(() => OnlyVariables); }
            set { this.WriteAttribute(() => OnlyVariables, value); }
        }

        public string FullName
        {
            get { return this.ReadAttribute(() => FullName); }
            set { this.WriteAttribute(() => FullName, value); }
        }

    }
}
