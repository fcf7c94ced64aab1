/*
 * Represents the embedded input variable that triggers an EII interrupt, as a cross-reference row.
 * The name passed in has no leading underscore; the row adds "_" both to look up the project
 * variable and to show its name. It shows the interrupt type as location and navigates to the
 * interrupts page for the assigned POU with the input name selected.
 */
#region Namespaces

using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.Framework.Types;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using static TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.Micro800InterruptData;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    public class Micro800InterruptVariableCrossReference : Micro800CrossReferenceBase, IVariableRenameHandler
    {
        #region Variables

        /// <summary>
        /// Stored without the underscore, e.g. "IO_EM_DI_03"; the underscore is added only for
        /// lookup and display.
        /// </summary>
        private readonly string variableName;
        private readonly IAcfVariable variableEntry;
        private readonly IAcfElement referringElement;
        private readonly InterruptEntry interruptEntry;
        private readonly string deviceName;

        #endregion

        #region Constructor

        public Micro800InterruptVariableCrossReference( IAcfResource resource, string variableName,InterruptEntry entry)
        {
            this.variableName = variableName;
            // E.g. "IO_EM_DI_03" is resolved as "_IO_EM_DI_03"; if no such variable exists an
            // error is logged and Referred stays null.
            variableEntry = VariableUtility.GetRootIAcfVariable(resource, "_" + this.variableName , string.Empty);

            if (variableEntry == null)
            {
                Logger.ErrorFormat("Interrupt variable {0} is empty", this.variableName);
            }
            deviceName = resource.Name;
            interruptEntry = entry;
            referringElement = resource;
        }

        #endregion

        #region Implementation of IWbCrossReference

        public override string Name
        {
            // Matches the name used for the lookup, so the row shows e.g. "_IO_EM_DI_03".
            get { return "_" + variableName; }
        }


        public override string Location
        {
            get { return interruptEntry.InterruptType; }
        }


        public override string Container
        {
            get { return CrossReferenceBrowser.InterruptCaption; }
        }

        public override string Device
        {
            get { return deviceName; }
        }


        public override INavigationContext GetNavigateContext()
        {
            // The navigation target gets the name without the underscore.
            return new Micro800FeaturePageControlNavigationContext("Interrupts", interruptEntry.AssignedPou, variableName);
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
            // Returns false when the variable did not resolve; otherwise compares full names
            // ignoring case.
            return variableEntry != null && string.Compare(variable.FullName, variableEntry.FullName, StringComparison.OrdinalIgnoreCase) == 0;
        }


        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
        }

        #endregion
    }
}
