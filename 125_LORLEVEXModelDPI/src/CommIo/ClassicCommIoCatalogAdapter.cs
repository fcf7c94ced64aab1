/*
 * Turns a catalog XML node into ClassicCommIoCatalogData and moves that data onto and off a
 * ClassicCommIoClass target. GetCatalogData(XmlNode) reads the ParameterID attribute of up to four
 * recognized child elements, each into its own ushort field. The two object-based methods cast
 * their arguments, so the target must be a ClassicCommIoClass.
 */
using System.Xml;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class ClassicCommIoCatalogAdapter : ICatalogAdapter
    {
        const string s_Attribute_ParameterID = "ParameterID";
        const string s_Tag_DpiIOActual = "DpiIOActual";
        const string s_Tag_DpiIOConfig = "DpiIOConfig";
        const string s_Tag_MSInput = "MSInput";
        const string s_Tag_MSOutput = "MSOutput";

        public void SetCatalogData(object catalogData, object target)
        {
            ((ClassicCommIoClass) target).CatalogData = ((ClassicCommIoCatalogData) catalogData);
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            ClassicCommIoCatalogData retVal = new ClassicCommIoCatalogData();

            // Only direct children are visited and unrecognized element names are ignored. An
            // absent tag leaves its field at its default, and if a tag repeats, the last one wins.
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case s_Tag_DpiIOActual:
                        retVal.DPIIOActualParameterID = ParseUShort(node);
                        break;
                    case s_Tag_DpiIOConfig:
                        retVal.DPIIOConfigParameterID = ParseUShort(node);
                        break;
                    case s_Tag_MSInput:
                        retVal.MasterSlaveInputParameterID = ParseUShort(node);
                        break;
                    case s_Tag_MSOutput:
                        retVal.MasterSlaveOutputParameterID = ParseUShort(node);
                        break;
                }
            }

            return retVal;
        }

        private ushort ParseUShort(XmlNode source)
        {
            // Each recognized element must carry a ParameterID attribute, whose text goes to
            // Math2.ParseIntegerUShort.
            return LORLEVEX.Utilities.Math2.ParseIntegerUShort(source.Attributes[s_Attribute_ParameterID].Value);
        }

        public object GetCatalogData(object target)
        {
            return ((ClassicCommIoClass) target).CatalogData;
        }
    }
}
