namespace SELDALOR.Micro800CrossReference
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Workbench.Internal.CrossReference;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    /// <summary>
    /// This class implements the cross reference for recipe variable 
    /// </summary>
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata("Name", "ProducerRecipe")]
    public class RecipeCrossReferenceProducer : Micro800CrossReferenceProducerBase
    {
        /// <summary>
        /// File number used when the object is not mapped to a file
        /// </summary>
        private const ushort FileNotMapped = 0xFFFF;

        /// <summary>
        /// Collects the cross references for recipe variables
        /// </summary>
        /// <param name="project">
        /// Project instance
        /// </param>
        /// <remarks>
        /// This method gathers cross reference (recipe variable) for the project
        /// also, returns empty list if the project is not a Micro800 project or recipes are not supported.
        /// </remarks>
        /// <returns>
        /// Returns WbCrossReference instance
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Raise exception when the recipe object is not found.
        /// </exception>
        public override IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project)
        {
            // The result stays empty for non-Micro800 projects and for controllers without recipe
            // support.
            var crossReferenceCollection = new List<IWbCrossReference>();

            if (!IsMicro800Project(project))
            {
                return crossReferenceCollection;
            }

            // The support check comes before the object lookup so controllers without recipes
            // return quietly instead of hitting the exception below.
            if (!SuperTDB.Instance.IsRecipeSupported)
            {
                return crossReferenceCollection;
            }

            var resource = AcfUtil.GetResource(project);

            // Unlike the Modbus producer, a missing recipe configuration on a recipe-capable
            // controller is treated as an error rather than an empty result.
            var recipeObject = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_RecipeConfig, FileNotMapped) as RecipeObject;
            if (recipeObject == null)
            {
                throw new System.ArgumentNullException();
            }

            // Both the set collection and each set's variable list may be null; either case simply
            // contributes no references.
            var dlgrcpSets = recipeObject.RCP_Manager.RecipeConfig.DLGRCP_Set;

            if (dlgrcpSets != null)
            {
                foreach (DLGRCP_Set dataset in dlgrcpSets)
                {
                    var recipeVaVars = dataset.DLGRCP_VarVA;

                    if (recipeVaVars != null)
                    {
                        // Null slots and names that do not resolve to a project variable are
                        // dropped, which keeps the cross-reference's variable non-null. Each
                        // reference keeps its own set, so a variable used in two sets yields two
                        // entries.
                        crossReferenceCollection.AddRange(recipeVaVars.Where(variable => variable != null)
                                                                      .Where(variable => VariableUtility.GetRootIAcfVariable(resource, variable.Name, string.Empty) != null)
                                                                      .Select(variable => new Micro800RecipeVariableCrossReference(resource, dataset, variable)));
                    }
                }
            }

            return crossReferenceCollection;
        }
    }
}
