/*
 * Represents one data protection entry that reads a project variable, as a row in the
 * cross-reference browser. It resolves the variable once in the constructor and shows it under the
 * data protection caption, with a row number as location. It navigates to the data protection page
 * for that variable. On rename it writes the variable's new name back into the configuration list
 * at the row's position.
 */
#region Namespaces

using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework.Types;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    internal class Micro800DataProtectionVariableCrossReference:Micro800CrossReferenceBase, IVariableRenameHandler
    {
        #region Variables

        private readonly string variableName;
        private readonly IAcfVariable variableEntry;
        private readonly IAcfElement referringElement;
        /// <summary>
        /// 1-based position assigned by the producer; shown in Location and used as the VarList
        /// index on rename.
        /// </summary>
        private readonly int itemNumber;
        private readonly string deviceName;

        #endregion

        #region Constructor

        public Micro800DataProtectionVariableCrossReference(IAcfResource resource,
                                                            string variableName, 
                                                            int itemNumber)
        {
            this.variableName = variableName;
            // Resolution happens only here; if the variable is not found an error is logged and
            // Referred stays null.
            variableEntry = VariableUtility.GetRootIAcfVariable(resource, this.variableName, string.Empty);

            if (variableEntry == null)
            {
                Logger.ErrorFormat("Data protection variable {0} is empty", this.variableName);
            }
            this.itemNumber = itemNumber;
            deviceName = resource.Name;
            // The resource itself is the referring element, as the reference comes from device
            // configuration and not from a POU.
            referringElement = resource;
        }

        #endregion

        #region Implementation of IWbCrossReference

        public override string Name
        {
            get { return variableName;  }
        }


        public override string Location
        {
            // E.g. item number 3 shows as the row caption, a space and "3".
            get { return CrossReferenceBrowser.RowCaption + " " + itemNumber.ToString(); }
        }


        public override string Container
        {
            get { return CrossReferenceBrowser.DataProtectionCaption; }
        }

        public override string Device
        {
            get { return deviceName; }
        }


        public override INavigationContext GetNavigateContext()
        {
            return new DataProtectionPageControlNavigationContext(variableName);
        }

        public override WbCrossReferenceKind Kind
        {
            // Data protection entries are reported as reads.
            get { return WbCrossReferenceKind.Read; }
        }

        public override IAcfSymbolicElement Referred
        {
            get { return variableEntry; }
        }

        public override IAcfElement Referring
        {
            get { return referringElement; }
        }

        #endregion

        #region Implementation of IVariableRenameHandler

        public bool IsVariableReferenced(IAcfVariable variable)
        {
            // Compares full names ignoring case, so a variable whose full name differs only in
            // letter case still counts as referenced.
            return string.Compare(variable.FullName, variableEntry.FullName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
            // The configuration is looked up again at rename time instead of being kept from
            // construction.
            DataProtectionConfig dataProtectionConfigObject =
                DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DataProtectionConfig, ushort.MaxValue) as DataProtectionConfig;

            if (dataProtectionConfigObject == null)
            {
                throw new ArgumentNullException("variable");
            }
            // Converts the 1-based item number to a zero-based index; e.g. row 1 updates
            // VarList[0].
            dataProtectionConfigObject.VarList[itemNumber-1].SetName(variable.Name);
        }

        #endregion
    }
}
