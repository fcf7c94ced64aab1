/*
 * Declares a COM-visible contract for editing recipes. Each recipe is identified by an int id and
 * holds ingredients and datasets, each with ids of their own. Creating a recipe, ingredient or
 * dataset returns its new id through an out parameter, and later calls address items by those ids.
 * Properties are set by name with an untyped value.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager
{
    [ComVisibleAttribute(true),
    Guid("18E8D1E1-CF9D-4d58-85A5-857727DACA52")]
    public interface IPVcRecipeManager
    {
        bool CreateRecipe(out int recipeId);

        bool GetRecipeCount(out int recipeCount);

        bool GetRecipes(out List<Recipe> recipes);

        bool GetRecipe(int recipeId, out Recipe recipe);

        /// <summary>
        /// The property is picked by name and the value is passed as object, so the compiler does
        /// not check either.
        /// </summary>
        bool SetRecipeProperty(int recipeId, string propName, object propValue);


        bool DeleteRecipe(int recipeId);


        bool AddIngredient(int recipeId, out int ingredientId);

        bool GetIngredientCount(int recipeId, out int recipeCount);

        bool GetIngredients(int recipeId, out List<Ingredient> ingredients);

        bool GetIngredient(int recipeId, int ingredientId, out Ingredient ingredient);

        bool SetIngredientProperty(int recipeId, int ingredientId, string propName, object propValue);

        bool GetIngredientProperty(int recipeId, int ingredientId, string propName, out object propValue);

        bool DeleteIngredient(int recipeId, int ingredientId);

        bool AddDataset(int recipeId, out int datasetId);

        bool GetDatasetCount(int recipeId, out int datasetCount);

        bool GetDatasets(int recipeId, out List<Dataset> datasets);

        bool GetDataset(int recipeId, int datasetId, out Dataset dataset);

        bool SetDatasetName(int recipeId, int datasetId, string datasetName);

        bool DeleteDataset(int recipeId, int datasetId);

        /// <summary>
        /// Dataset values are addressed by recipe id, ingredient id and a dataset index. The index
        /// is not the datasetId taken by GetDataset or DeleteDataset.
        /// </summary>
        bool SetDatasetValue(int recipeId, int ingredientId, int datasetIndex, object datasetValue);

        bool GetDatasetValue(int recipeId, int ingredientId, int datasetIndex, out object datasetValue);
    }
}
