using System;
using System.IO;
using System.Linq;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Services;
using JALROTIX.PVcRecipePackage.ViewModel;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The recipe editor's view models (333) over the bridge services, which they find through the
    /// shell as the editor does: a recipe is made, edited, cloned, saved and read back.
    /// </summary>
    public class RecipeEditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RecipeEditorTests-" + Guid.NewGuid().ToString("N"));
        private PVcBridgeServicesLocal session;

        public RecipeEditorTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
        }

        public void Dispose()
        {
            session.Dispose();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), null);
            Directory.Delete(folder, true);
        }

        private PVcBridgeServices Start()
        {
            if (session != null)
            {
                session.Dispose();
            }
            session = new PVcBridgeServicesLocal();
            Assert.True(((IPVcLocalServices)session).StartBridge());
            var services = new PVcBridgeServices(session);
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), services);
            return services;
        }

        [Fact]
        public void AnEditedAndClonedRecipeIsSavedWithItsIngredientValues()
        {
            var app = (IPVcApplicationManager)Start();
            int appId;
            Assert.True(app.SetPlatformType("2711R-T7T_L"));
            Assert.True(app.CreateNewApplication(out appId));

            var editor = new RecipeViewModel();
            editor.AddRecipeCommand.Execute(null);
            RecipeVM bread = editor.Recipes.Single();
            bread.Name = "Bread";
            bread.FileName = "bread";
            bread.AddIngredientCommand.Execute(null);
            IngredientVM flour = bread.Ingredients.Single();
            flour.Name = "Flour";
            flour.MaxValue = 500;
            flour.Value = "350";
            editor.SelectedRecipe = bread;
            editor.CloneRecipeCommand.Execute(null);
            RecipeVM rye = editor.Recipes[1];
            rye.Name = "Rye";
            rye.Ingredients.Single().Value = "300";
            Assert.True(app.SaveApplication("Bakery"));

            app = (IPVcApplicationManager)Start();
            Assert.True(app.OpenExistingApplication("Bakery", out appId));
            var reopened = new RecipeViewModel();
            Assert.Equal(new[] { "Bread:Flour<=500=350", "Rye:Flour<=500=300" },
                reopened.Recipes.Select(r => r.Name + ":" + string.Join(",", r.Ingredients.Select(i => i.Name + "<=" + i.MaxValue + "=" + i.Value))));
            Assert.Equal("bread", reopened.Recipes[0].FileName);
        }
    }
}
