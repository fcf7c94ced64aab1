/*
 * Holds the XML element and attribute names for nodes, drives, peripherals, parameters and custom
 * groups. They are kept as constants so that all code using them refers to the same names.
 */
namespace LORLEVEX.Model.DSI._520UsbApp.Data
{
    /// <summary>
    /// A class with no access modifier is internal, so only code in this assembly can use these
    /// names.
    /// </summary>
    static class Pf5XmlTags
    {
        #region Node / Peripheral Xml-Tags

        internal const string NodeTag = "Node";
        internal const string DriveTag = "Drive";
        internal const string PeripheralTag = "Peripheral";


        /// <summary>
        /// These attributes identify a module by brand, family, config, and major and minor
        /// revision.
        /// </summary>
        internal const string ModuleBrandAttribute = "Brand";
        internal const string ModuleFamilyAttribute = "Family";
        internal const string ModuleConfigAttribute = "Config";
        internal const string ModuleMajorRevAttribute = "MajorRev";
        internal const string ModuleMinorRevAttribute = "MinorRev";

        #endregion

        #region Parameter-Item and Custom Groups Xml-Tags

        internal const string ParametersTag = "Parameters";

        internal const string ParameterTag = "Parameter";
        /// <summary>
        /// Parameter and custom group elements use the same Instance attribute name, which is
        /// declared separately for each.
        /// </summary>
        internal const string ParameterTagInstanceAttribute = @"Instance";

        internal const string CustomGroupsTag = "CustomGroups";
        internal const string CustomGroupTag = "CustomGroup";
        internal const string CustomGroupInstanceAttribute = @"Instance";
        /// <summary>
        /// These are the child element names used inside a custom group.
        /// </summary>
        internal const string CustomGroupNameTag = "Name";
        internal const string CustomGroupElementTag = "Element";

        #endregion
    }
}
