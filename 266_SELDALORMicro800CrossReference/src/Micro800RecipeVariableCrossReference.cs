/*
 * Represents one variable of a recipe set as a cross reference. The constructor resolves the
 * recipe variable's name against the resource and caches the variable, its POU name, the device
 * name, the owning recipe set and the variable's index. The getters report the recipe set name as
 * the location, and navigation opens the Recipe page at that set and index. The rename handlers
 * find the variable's entry in the set's DLGRCP_VarVA collection by index and rewrite its name
 * there, so the recipe configuration is updated in place.
 */
namespace SELDALOR.Micro800CrossReference
{
    using System;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Internal.CrossReference;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
    using SELDALOR.Framework.Types;
    using SELDALOR.Micro800.Globalization;

    /// <summary>
    /// This class implements the cross reference for Recipe variables
    /// </summary>
    public class Micro800RecipeVariableCrossReference : Micro800CrossReferenceBase, IVariableRenameHandler, IPouRenameHandler
    {
        /// <summary>
        /// Variable name string
        /// </summary>
        private readonly string variableName;

        /// <summary>
        /// IAcfVariable instance
        /// </summary>
        private readonly IAcfVariable variableEntry;

        /// <summary>
        /// IAcfElement instance
        /// </summary>
        private readonly IAcfElement referringElement;

        /// <summary>
        /// Device name string
        /// </summary>
        private readonly string deviceName;

        /// <summary>
        /// DLGRCP_Set instance
        /// </summary>
        private readonly DLGRCP_Set recipeSet;

        /// <summary>
        /// Index of variable
        /// </summary>
        private readonly int variableIndex;

        /// <summary>
        /// The pou name
        /// </summary>
        private readonly string pouName;       

        /// <summary>
        /// Initializes a new instance of the <see cref="Micro800RecipeVariableCrossReference" /> class.
        /// </summary>
        /// <param name="resource">
        /// IAcfResource instance
        /// </param>
        /// <param name="recipeSet">
        /// DLGRCP_Set instance
        /// </param>
        /// <param name="var">
        /// DLGRCP_VarVA instance
        /// </param>
        public Micro800RecipeVariableCrossReference(IAcfResource resource, DLGRCP_Set recipeSet, DLGRCP_VarVA var)
        {
            this.variableName = var.Name;

            // A failed resolution is only logged. RecipeCrossReferenceProducer filters out names
            // that do not resolve before it constructs instances, so the instances it creates
            // carry a resolved entry.
            this.variableEntry = VariableUtility.GetRootIAcfVariable(resource, this.variableName, string.Empty);
            if (this.variableEntry == null)
            {
                Logger.ErrorFormat("Recipe variable {0} is empty", this.variableName);
            }

            this.pouName = VariableUtility.GetPouName(this.variableEntry);

            this.deviceName = resource.Name;

            this.recipeSet = recipeSet;

            this.referringElement = resource;

            // The index is stored rather than the DLGRCP_VarVA object. The rename handlers
            // subtract one from it and treat it as one-based, so Index 3 addresses collection
            // element 2.
            this.variableIndex = var.Index;
        }

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                return this.variableName;
            }
        }

        /// <inheritdoc/>
        public override string Location
        {
            get
            {
                // Location is read from the shared recipe set on each call, so it follows later
                // changes to the set's name.
                return this.recipeSet.Name;
            }
        }

        /// <inheritdoc/>
        public override string Container
        {
            get
            {
                return CrossReferenceBrowser.RecipeCaption;
            }
        }

        /// <inheritdoc/>
        public override string Device
        {
            get
            {
                return this.deviceName;
            }
        }

        /// <inheritdoc/>
        public override INavigationContext GetNavigateContext()
        {
            // Navigates to the Recipe page, selecting the set by name and the variable by its
            // index as text, for example "3" for Index 3.
            return new Micro800FeaturePageControlNavigationContext("Recipe", this.recipeSet.Name, variableIndex.ToString());
        }

        /// <inheritdoc/>
        public override WbCrossReferenceKind Kind
        {
            get
            {
                return WbCrossReferenceKind.Variable;
            }
        }

        /// <inheritdoc/>
        public override IAcfSymbolicElement Referred
        {
            get
            {
                return this.variableEntry;
            }
        }

        /// <inheritdoc/>
        public override IAcfElement Referring
        {
            get
            {
                return this.referringElement;
            }
        }

        /// <inheritdoc />
        public bool IsVariableReferenced(IAcfVariable variable)
        {
            // The comparison of full names is ordinal and case-insensitive, and it is made against
            // the entry resolved at construction.
            return string.Compare(variable.FullName, this.variableEntry.FullName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <inheritdoc />
        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
            // The current name is read back from the set entry rather than from variableName,
            // which stays at its constructed value, and it is passed with the new name to the base
            // helper.
            string renamedVariable = UpdateVariableName(recipeSet.DLGRCP_VarVA[variableIndex - 1].Name, variable.Name);

            this.recipeSet.DLGRCP_VarVA[variableIndex - 1].Name = renamedVariable;
        }

        /// <inheritdoc />
        public bool IsPouReferenced(IAcfPou pou)
        {
            // The POU name is compared with the one captured at construction, which is never
            // refreshed.
            return string.Compare(pou.Name, this.pouName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <inheritdoc />
        public void OnPouRenamed(IAcfPou pou)
        {
            // This reads and writes the same index-minus-one slot as OnVariableRenamed, so both
            // handlers depend on the collection order staying as it was at construction.
            this.recipeSet.DLGRCP_VarVA[variableIndex - 1].Name = UpdatePouName(this.recipeSet.DLGRCP_VarVA[variableIndex - 1].Name, pou.Name);
        }
    }
}
