/*
 * Represents one variable logged by a datalog set as a cross-reference row. The constructor
 * resolves the variable and its POU and keeps the set and the variable's index. The row shows the
 * set name as location and navigates to that entry on the datalog page. When the variable or its
 * POU is renamed, it rewrites the stored specifier in the set, using the base class helpers to
 * keep the other parts.
 */
#region Namespaces

using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework.Types;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    internal class Micro800DatalogVariableCrossReference : Micro800CrossReferenceBase, IVariableRenameHandler, IPouRenameHandler
    {
        #region Variables

        private readonly string variableName;
        private readonly IAcfVariable variableEntry;
        private readonly IAcfElement referringElement;
        private readonly string deviceName;
        private readonly DLGRCP_Set datalogSet;
        /// <summary>
        /// 1-based position of the variable within the set's list. It is used minus one as the list
        /// index on rename and passed as text to navigation.
        /// </summary>
        private readonly int variableIndex;
        private readonly string pouName;

        #endregion

        #region Constructor

        public Micro800DatalogVariableCrossReference( IAcfResource resource, DLGRCP_Set datalogSet, DLGRCP_VarVA datalogVariable )
        {
            variableName = datalogVariable.Name;
            variableEntry = VariableUtility.GetRootIAcfVariable( resource, variableName, string.Empty );

            if ( variableEntry == null )
            {
                Logger.ErrorFormat( "Datalog variable {0} is empty", variableName );
            }

            // Readonly, so IsPouReferenced keeps comparing against the POU name found at
            // construction.
            pouName = VariableUtility.GetPouName(variableEntry);
            this.datalogSet = datalogSet;
            referringElement = resource;
            deviceName = resource.Name;
            variableIndex = datalogVariable.Index;
        }

        #endregion

        #region Implementation of IWbCrossReference

        public override string Name
        {
            get { return variableName; }
        }


        public override string Location
        {
            // Read from the set on each call, so a renamed set shows its current name.
            get { return datalogSet.Name; }
        }


        public override string Container
        {
            get { return CrossReferenceBrowser.DatalogCaption; }
        }

        public override string Device
        {
            get { return deviceName; }
        }


        public override INavigationContext GetNavigateContext()
        {
            // Identifies the target by feature, set name and the variable's index as text.
            return new Micro800FeaturePageControlNavigationContext("Datalog", datalogSet.Name, variableIndex.ToString());
        }

        public override WbCrossReferenceKind Kind
        {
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
            // A variable that did not resolve at construction never matches; otherwise full names
            // are compared ignoring case.
            return variableEntry != null && string.Compare(variable.FullName, variableEntry.FullName, StringComparison.OrdinalIgnoreCase) == 0;
        }


        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
            // Keeps the sub-element and "@pou" suffix of the stored name; e.g. "Old@Main" renamed
            // to "New" stores "New" plus the sub-element plus "@Main". Index 1 addresses element
            // 0.
            string newValue = UpdateVariableName(datalogSet.DLGRCP_VarVA[variableIndex - 1].Name, variable.Name);
            datalogSet.DLGRCP_VarVA[variableIndex - 1].Name = newValue;
        }

        #endregion

        #region Implementation of IPouRenameHandler

        public bool IsPouReferenced(IAcfPou pou)
        {
            // Case-insensitive comparison against the POU name captured at construction.
            return string.Compare(pou.Name, pouName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public void OnPouRenamed(IAcfPou pou)
        {
            // Rewrites only the POU part, e.g. "Speed@Main" becomes "Speed@Motor"; a global name
            // without '@' makes UpdatePouName throw.
            datalogSet.DLGRCP_VarVA[variableIndex - 1].Name = UpdatePouName(datalogSet.DLGRCP_VarVA[variableIndex - 1].Name, pou.Name);
        }

        #endregion

    }
}
