/*
 * Roots the recipe subtree by building one GraphicTerminalRecipe per recipe that the recipe
 * manager service reports, and creates or deletes recipes through that service. Each new recipe
 * node gets this manager's BridgeServicesProvider and loads its ingredients at once, so the tree
 * below it is filled in one pass. Children changes only after the service call succeeds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalRecipeManager : GraphicTerminalTypeBase, IGraphicTerminalRecipeManager
    {
        public override bool LoadChildren()
        {
            // Cleared before the service call, so a missing service or a failed query leaves an
            // empty list and returns false.
            Children.Clear();
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return false;
            List<Recipe> recipeList;

            if (!recipeService.GetRecipes(out recipeList)) return false;

            foreach (Recipe recipe in recipeList)
            {
                var newRecipe = new GraphicTerminalRecipe
                {
                    ID = recipe.Id,
                    BridgeServicesProvider = BridgeServicesProvider
                };

                newRecipe.LoadChildren();
                Children.Add(newRecipe);
            }

            return true;
        }

        #region Api

        [Description("CreateChild")]
        public IGraphicTerminalRecipe CreateRecipe()
        {
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return null;
            int id;
            if (!recipeService.CreateRecipe(out id)) return null;
            var newRecipe = new GraphicTerminalRecipe
            {
                ID = id,
                BridgeServicesProvider = BridgeServicesProvider
            };
            // A freshly created recipe still loads its children, so its ingredient list matches
            // what the service holds.
            newRecipe.LoadChildren();
            Children.Add(newRecipe);
            return newRecipe;
        }

        public bool DeleteRecipe(IGraphicTerminalRecipe iRecipe)
        {
            // The service needs the recipe ID held by the concrete class; other implementations
            // return false.
            var recipe = iRecipe as GraphicTerminalRecipe;
            if (recipe == null) return false;
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return false;
            if (!recipeService.DeleteRecipe(recipe.ID)) return false;
            Children.Remove(recipe);
            return true;
        }

        #endregion
    }
}
