using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcBridgePackage.Services;
using JALROTIX.PVcRecipePackage.ViewModel;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The recipe editor's view models (333) over the bridge services: a recipe with two datasets,
    /// whose datasets are renamed and deleted and whose ingredient values are checked.
    /// </summary>
    public class RecipeEditorRegressionTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RecipeEditorRegressionTests-" + Guid.NewGuid().ToString("N"));
        private readonly PVcBridgeServicesLocal session = new PVcBridgeServicesLocal();
        private readonly IPVcRecipeManager recipes;

        public RecipeEditorRegressionTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
            Assert.True(((IPVcLocalServices)session).StartBridge());
            var services = new PVcBridgeServices(session);
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), services);
            recipes = services;
            int appId;
            Assert.True(((IPVcApplicationManager)services).SetPlatformType("2711R-T7T_L"));
            Assert.True(((IPVcApplicationManager)services).CreateNewApplication(out appId));
        }

        public void Dispose()
        {
            session.Dispose();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), null);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A recipe with one ingredient and a second dataset.</summary>
        private RecipeVM TwoDatasetRecipe()
        {
            var editor = new RecipeViewModel();
            editor.AddRecipeCommand.Execute(null);
            RecipeVM recipe = editor.Recipes.Single();
            recipe.AddIngredientCommand.Execute(null);
            int datasetId;
            Assert.True(recipes.AddDataset(recipe.Id, out datasetId));
            recipe.LoadRuntimeData();
            return recipe;
        }

        [Fact]
        public void ARenamedDatasetKeepsItsNewNameInTheRuntime()
        {
            RecipeVM recipe = TwoDatasetRecipe();

            recipe.DatasetList[1].Name = "Rye";

            recipe.LoadRuntimeData();
            Assert.Equal("Rye", recipe.DatasetList[1].Name);
        }

        [Fact]
        public void ARecipeLeftWithOneDatasetNoLongerShowsSeveral()
        {
            RecipeVM recipe = TwoDatasetRecipe();
            Assert.True(recipe.ContainsMultipleDatasets);

            recipe.DeleteExtraDatasets();
            recipe.LoadRuntimeData();

            Assert.Equal(1, recipe.DatasetCount);
            Assert.False(recipe.ContainsMultipleDatasets);
        }

        [Fact]
        public void ANumericIngredientValueThatIsNoNumberIsReported()
        {
            IngredientVM ingredient = TwoDatasetRecipe().Ingredients.Single();
            Assert.Equal(IngredientDataType.Numeric, ingredient.DataType);

            ingredient.Value = "abc";

            Assert.Equal("abc", ingredient.Value);
            Assert.NotNull(((IDataErrorInfo)ingredient)["Value"]);
        }
    }
}
