/*
 * Builds a DeviceOtherInfoCatalogData from a catalog XML node and hands it to a
 * DsiDeviceOtherInfoClass. GetCatalogData walks the node's direct children. It sends
 * DriveSpeedReference and DriveStartSource to ParsePortSelectXml, sends CommControlParameters to
 * ParseCommControl, and skips any other tag. ParseCommControl passes the text of each CRSF child
 * to ParseControlParameters, which adds one control-parameter set per CRSF element. SetCatalogData
 * casts its auxData to the catalog data type, so the object it receives must be one that
 * GetCatalogData returned.
 */
namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System;
    using System.Xml;
    using Core;
    using Utilities;

    /// <summary>
    /// Catalog parser for DeviceOtherInfo module
    /// </summary>
    /// <remarks>
    /// Here are the XML data tags for this file, in the rare event that we want
    /// to refactor these in.
    /// </remarks>
    internal class DeviceOtherInfoCatalogAdapter : ICatalogAdapter
    {
        /// <summary>
        /// These names are compared exactly and case-sensitively by the switch statements and ==
        /// checks below, so a tag spelled in a different case is silently ignored.
        /// </summary>
        private const String s_DriveSpeedReferenceTag = "DriveSpeedReference";
        private const String s_DriveStartSourceTag = "DriveStartSource";
        private const String s_CommControlParametersTag = "CommControlParameters";
        private const String s_ParameterAttribute = "Parameter";
        private const String s__4ClassRulesTag = "_4ClassRules";
        private const String s__520ClassRulesTag = "_520ClassRules";
        private const String s_DriveTag = "Drive";
        private const String s_DsiTag = "Dsi";
        private const String s_HsDsiTag = "HsDsi";
        private const String s_IsParametersTag = "IsParameters";
        private const String s_CRSFTag = "CRSF";

        /// <inheritdoc /> 
        public void SetCatalogData(object auxData, object target)
        {
            ((DsiDeviceOtherInfoClass)target).CatalogData = (DeviceOtherInfoCatalogData)auxData;
        }

        /// <inheritdoc /> 
        public object GetCatalogData(XmlNode sourceData)
        {
            var data = new DeviceOtherInfoCatalogData();

            // Only direct children are looked at. If a tag such as DriveSpeedReference appears
            // twice, the later one overwrites the earlier result.
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case s_DriveSpeedReferenceTag:
                        data.DriveSpeedReference = ParsePortSelectXml(node);
                        break;

                    case s_DriveStartSourceTag:
                        data.DriveStartSource = ParsePortSelectXml(node);
                        break;

                    // Every CommControlParameters element is parsed into the same data object, so
                    // control-parameter sets from all of them build up in one list.
                    case s_CommControlParametersTag:
                        ParseCommControl(node, data);
                        break;

                }
            }
            return data;
        }

        private SelectionInfo ParsePortSelectXml(XmlNode node)
        {
            var sel = new SelectionInfo();

            // The Parameter attribute is required: when it is missing, the attribute indexer
            // returns null and reading Value throws before any rules are looked at.
            sel.Parameter = node.Attributes[s_ParameterAttribute].Value.ParseIntegerUShort();

            XmlNode rulesNode = null;
            // The first child that is either rule tag decides the rule set, and the break ignores
            // any later ones. For example, children _520ClassRules then _4ClassRules give
            // _520Series.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == DeviceOtherInfoCatalogAdapter.s__4ClassRulesTag)
                {
                    sel.SourceRules = SourceRuleSet._4Class;
                    rulesNode = child;
                    break;
                }

                if (child.Name == DeviceOtherInfoCatalogAdapter.s__520ClassRulesTag)
                {
                    sel.SourceRules = SourceRuleSet._520Series;
                    rulesNode = child;
                    break;
                }
            }

            // A select node with neither rule element is rejected outright instead of returning a
            // SelectionInfo that has no rule set.
            if (rulesNode.IsNull())  throw new ArgumentException("Source Rule set not found for drive");

            // Drive, Dsi and HsDsi are each optional on the rule element; any attribute that is
            // absent leaves that SelectionInfo field at its default.
            XmlAttribute attr = rulesNode.Attributes[s_DriveTag];
            if( attr.IsNotNull() )
            {
                sel.Drive = attr.Value.ParseIntegerUShort();
            }

            attr = rulesNode.Attributes[s_DsiTag];
            if (attr.IsNotNull())
            {
                sel.Dsi = attr.Value.ParseIntegerUShort();
            }
        
            attr = rulesNode.Attributes[s_HsDsiTag];
            if (attr.IsNotNull())
            {
                sel.HsDsi = attr.Value.ParseIntegerUShort();
            }
             return sel;
        }

        private void ParseCommControl(XmlNode node, DeviceOtherInfoCatalogData data)
        {
            // Convert.ToBoolean accepts only "True" or "False" text, in any case, and throws
            // FormatException for other text such as "1". This branch can set the flag to true but
            // never clears it.
            XmlAttribute isParams = node.Attributes[s_IsParametersTag];
            if (isParams.IsNotNull() && Convert.ToBoolean(isParams.Value))
            {
                data.ControlIsParameters = true;
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case DeviceOtherInfoCatalogAdapter.s_CRSFTag:
                        ParseControlParameters(child.InnerText, data);
                        break;
                }
            }
        }

        private void ParseControlParameters(string toParse, DeviceOtherInfoCatalogData data)
        {
            // The CRSF text must hold exactly four decimal values. They map in order to Command,
            // Reference, Status and Feedback, so a list of 10, 11, 12, 13 gives Command 10 and
            // Feedback 13.
            var parms = toParse.ParseDecListUShort();
            if( parms.Count != 4 )
            {
                throw new ArgumentOutOfRangeException();
            }

            var parameters = new CatalogControlParameters
            {
                Command = parms[0],
                Reference = parms[1],
                Status = parms[2],
                Feedback = parms[3],
            };

            data.ControlParameters.Add(parameters);
        }
    }
}
