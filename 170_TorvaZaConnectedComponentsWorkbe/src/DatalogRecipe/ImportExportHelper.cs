/*
 * Writes a list of DLGRCP_Set objects and their variables to an XML file and reads them back.
 * SaveToXml builds a ConfigurationInfo root with one element per set, named by the caller, holding
 * attributes and one Variable child per variable. ImportDatalogRecipeDataSet loads the file and,
 * for each element with the given name, builds a set with CreateDataSet, appends it to the
 * caller's list, and then fills its variables through ImportVariable and CreateVariable. Both
 * public methods catch every exception and return false. The attribute-name constants serve both
 * directions, so renaming one changes the file format for export and import alike.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Principal;
using System.Xml.Linq;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DatalogRecipe
{
    public static class ImportExportHelper
    {
        private const string Name = "Name";
        private const string Separator = "Separator";
        private const string ID = "ID";
        private const string Valid = "Valid";
        private const string VarDataType = "VarDataType";
        private const string IsaDataType = "ISaDataType";
        private const string ArrayLength = "ArrayLength";
        private const string VirtualAddress = "VirtualAddress";
        private const string Index = "Index";
        private const string Description = "Description";
        private const string ErrorMsg = "ErrorMsg";
        private const string Variable = "Variable";

        /// <summary>
        /// Enum and bool values go through XAttribute's value conversion, so Separator and
        /// VarDataType are written as member names such as COMMA, which is the form Enum.TryParse
        /// reads back on import. A null Name, Description or ErrorMsg makes the XAttribute
        /// constructor throw, and the method then returns false.
        /// </summary>
        public static bool SaveToXml(ObservableCollection<DLGRCP_Set> dataSetList, string fileName, string elementNodeName)
        {
            try
            {
                XElement doc = new XElement("ConfigurationInfo");
                foreach (DLGRCP_Set dataset in dataSetList)
                {
                    XElement recipeElement = new XElement(elementNodeName);
                    recipeElement.Add(new XAttribute(Name, dataset.Name));
                    recipeElement.Add(new XAttribute(Separator, dataset.Separator));
                    recipeElement.Add(new XAttribute(Description, dataset.Description));
                    recipeElement.Add(new XAttribute(ID, dataset.ID));
                    recipeElement.Add(new XAttribute(Valid, dataset.Valid));
                    foreach (DLGRCP_VarVA var in dataset.DLGRCP_VarVA)
                    {
                        XElement varElement = new XElement(Variable);
                        varElement.Add(new XAttribute(Name, var.Name));
                        varElement.Add(new XAttribute(VarDataType, var.VarDataType));
                        varElement.Add(new XAttribute(IsaDataType, var.ISaDataType));
                        varElement.Add(new XAttribute(ArrayLength, var.ArrayLength));
                        varElement.Add(new XAttribute(VirtualAddress, var.VirtualAddress));
                        varElement.Add(new XAttribute(Index, var.Index));
                        varElement.Add(new XAttribute(Valid, var.Valid));
                        varElement.Add(new XAttribute(ErrorMsg, var.ErrorMsg));
                        recipeElement.Add(varElement);
                    }
                    doc.Add(recipeElement);
                }
                // The file is written only after the whole tree is built, so a failure while
                // building leaves any existing file untouched.
                doc.Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so sets already in the list stay
        /// there.
        /// </summary>
        public static bool ImportDatalogRecipeDataSet(ObservableCollection<DLGRCP_Set> dataSetList, string fileName, string elementNodeName)
        {
            try
            {
                XElement doc = XElement.Load(fileName);
                foreach (XElement recipeElement in doc.Elements(elementNodeName))
                {
                    DLGRCP_Set set = CreateDataSet(recipeElement);
                    // The set is added before its variables are read, so an exception in
                    // ImportVariable returns false but leaves this set in the list with only some
                    // of its variables.
                    dataSetList.Add(set);
                    ImportVariable(recipeElement, set);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static void ImportVariable(XElement recipeElement, DLGRCP_Set dataset)
        {
            foreach (XElement variable in recipeElement.Elements(Variable))
            {
                DLGRCP_VarVA var = CreateVariable(variable);
                dataset.DLGRCP_VarVA.Add(var);
            }
        }

        /// <summary>
        /// Every attribute is optional; a missing one leaves that property at whatever the
        /// DLGRCP_VarVA initializer gives it.
        /// </summary>
        private static DLGRCP_VarVA CreateVariable(XElement variable)
        {
            DLGRCP_VAR_DATATYPE varDataType = DLGRCP_VAR_DATATYPE.UNDEFINED;

            XAttribute xaVarType = variable.Attribute(VarDataType);
            if (xaVarType != null)
            {
                // The TryParse result is ignored: on failure it writes the enum default, 0, which
                // is UNDEFINED. A numeric string is also accepted, so "5" gives ISA_TYPREAL.
                Enum.TryParse(xaVarType.Value, out varDataType);
            }

            DLGRCP_VarVA VarVA = new DLGRCP_VarVA()
            {
                VarDataType = varDataType
            };

            XAttribute xaName = variable.Attribute(Name);
            if (xaName != null)
            {
                VarVA.Name = xaName.Value;
            }

            XAttribute xaISaDataType = variable.Attribute(IsaDataType);
            if (xaISaDataType != null)
            {
                VarVA.ISaDataType = xaISaDataType.Value;
            }

            XAttribute xaArrayLength = variable.Attribute(ArrayLength);
            if (xaArrayLength != null)
            {
                // Exceptions from these Utility parse calls are not caught here and end the whole
                // import with false.
                VarVA.ArrayLength = Utility.UInt16Parse(xaArrayLength.Value);
            }

            XAttribute xaVirtualAddress = variable.Attribute(VirtualAddress);
            if (xaVirtualAddress != null)
            {
                VarVA.VirtualAddress = Utility.UInt16Parse(xaVirtualAddress.Value);
            }

            XAttribute xaValid = variable.Attribute(Valid);
            if (xaValid != null)
            {
                VarVA.Valid = Utility.BoolParse(xaValid.Value);
            }

            XAttribute xaIndex = variable.Attribute(Index);
            if (xaIndex != null)
            {
                VarVA.Index = Utility.Int32Parse(xaIndex.Value);
            }

            XAttribute xaErrorMsg = variable.Attribute(ErrorMsg);
            if (xaErrorMsg != null)
            {
                VarVA.ErrorMsg = xaErrorMsg.Value;
            }
            return VarVA;
        }

        /// <summary>
        /// ID, Separator and Valid go through helpers that fall back to 0, SPACE and false when the
        /// attribute is missing or blank. Name and Description are set only when present.
        /// </summary>
        private static DLGRCP_Set CreateDataSet(XElement dataSetElement)
        {
            if (dataSetElement == null)
            {
                return null;
            }

            DLGRCP_Set dataSet = new DLGRCP_Set()
            {
                ID = GetIDValue(dataSetElement),
                Separator = GetSeparatorValue(dataSetElement),
                Valid = GetValidValue(dataSetElement)
            };

            XAttribute xaName = dataSetElement.Attribute(Name);
            if (xaName != null)
            {
                dataSet.Name = xaName.Value;
            }

            XAttribute xaDescription = dataSetElement.Attribute(Description);
            if (xaDescription != null)
            {
                dataSet.Description = xaDescription.Value;
            }

            return dataSet;
        }

        /// <summary>
        /// Missing or blank gives false. Unlike the variable-level Valid in CreateVariable, a parse
        /// failure here is caught and also gives false.
        /// </summary>
        private static bool GetValidValue(XElement dataSetElement)
        {
            if (dataSetElement == null)
            {
                return false;
            }

            bool value;
            string validElement = string.Empty;
            XAttribute xaValid = dataSetElement.Attribute(Valid);
            if (xaValid != null)
            {
                validElement = xaValid.Value;
            }
            if (String.IsNullOrWhiteSpace(validElement))
            {
                return false;
            }
            try
            {
                value = Utility.BoolParse(validElement);
            }
            catch
            {
                return false;
            }

            return value;
        }

        /// <summary>
        /// Enum.TryParse takes a member name such as COMMA or a number such as 2. On failure it
        /// writes 0, which is SPACE. An undefined number such as 7 is accepted as it stands.
        /// </summary>
        private static DLGRCP_SEPARATOR GetSeparatorValue(XElement dataSetElement)
        {
            if (dataSetElement == null)
            {
                return DLGRCP_SEPARATOR.SPACE;
            }

            DLGRCP_SEPARATOR separator = DLGRCP_SEPARATOR.SPACE;
            string separatorElement = string.Empty;
            XAttribute xaSeparator = dataSetElement.Attribute(Separator);
            if (xaSeparator != null)
            {
                separatorElement = xaSeparator.Value;
            }
            if (!String.IsNullOrWhiteSpace(separatorElement))
            {
                Enum.TryParse(separatorElement, out separator);
            }

            return separator;
        }

        /// <summary>
        /// A missing or whitespace ID gives 0. Otherwise any exception from Utility.UInt16Parse
        /// propagates and ends the import with false.
        /// </summary>
        private static UInt16 GetIDValue(XElement dataSetElement)
        {
            if (dataSetElement== null)
            {
                return 0;
            }

            UInt16 id = 0;
            string iDElement = String.Empty;
            XAttribute xaIDItem = dataSetElement.Attribute(ID);
            if (xaIDItem != null)
            {
                iDElement = xaIDItem.Value;
            }
            if (!String.IsNullOrWhiteSpace(iDElement))
            {
                id = Utility.UInt16Parse(iDElement);
            }

            return id;
        }
    }
}
