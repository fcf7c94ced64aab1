using System.Collections.Generic;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    /// <summary>
    /// Shared base that connects to the bridge services and wraps the runtime recipe and tag calls.
    /// </summary>
    public class RecipeViewModelBase
    {
        #region Variables
        protected IPVcTagManager _tagService;
        protected IPVcRecipeManager _recipeService;

        protected bool _isViewEditable;
        #endregion
        #region Runtime Service Related
        public bool InitRuntimeService()
        {
            //tag runtime service
            IPVcTagManager tagService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (tagService == null)
                return false;

            _tagService = tagService;

            //recipe runtime service
            IPVcRecipeManager recipeService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcRecipeManager;
            // On failure the tag service may already be stored while the recipe service stays
            // null.
            if (recipeService == null)
                return false;

            _recipeService = recipeService;

            //return true when all service are connected
            return true;
        }
        #endregion
        
        #region RecipeManager Interface Wrapping
        public IPVcRecipeManager RecipeService
        {
            get
            {
                return _recipeService;
            }
        }

        /// <summary>
        /// Create a new recipe instance in runtime
        /// </summary>
        /// <returns></returns>
        public Recipe CreateRecipe()
        {
            int id;
            // Create a new instance in runtime rm
            if (_recipeService.CreateRecipe(out id))
            {
                // Fetch the data
                Recipe recipe;
                _recipeService.GetRecipe(id, out recipe);
                return recipe;
            }
            return null;
        }

        /// <summary>
        /// Delete a recipe instance in runtime
        /// </summary>
        /// <param name="recipe"></param>
        public void DeleteRecipe(RecipeVM recipe)
        {
            _recipeService.DeleteRecipe(recipe.Id);
        }

        /// <summary>
        /// Get Availabel Tags
        /// </summary>
        /// <returns></returns>
        public List<string> GetAvailableTags()
        {
            List<string> tagNames = null;
            // May hand back null; FetchAvailableTags passes it straight to AddRange.
            _tagService.GetAllTagNames(out tagNames);
            return tagNames;
        }
        #endregion
    }
}
