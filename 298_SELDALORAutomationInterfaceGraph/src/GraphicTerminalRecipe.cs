/*
 * Wraps one recipe, identified by ID, as a node in the graphic terminal object tree, and hands
 * every read, write and structural change to the bridge's recipe manager service. Property names
 * arrive as display names and are mapped to design-time names before the service is called. Reads
 * fetch the whole Recipe and pull one property out of it by reflection. Ingredient children are
 * GraphicTerminalIngredient nodes that carry both their own ID and this recipe's ID. The local
 * Children list changes only after the service reports success, so a failed call leaves the tree
 * as it was.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalRecipe : GraphicTerminalTypeBase, IGraphicTerminalRecipe
    {
        public GraphicTerminalRecipe()
        {
            // The exposed properties come from the Recipe type, and then the two count properties
            // are removed so this node never offers them.
            base.LoadInternalPropertyList(typeof (Recipe));
            InternalPropertyList.RemoveAll(x => x.DesigntimeName == "IngredientCount");
            InternalPropertyList.RemoveAll(x => x.DesigntimeName == "DatasetCount");

            InternalDefaultChildrenCount = 1;
        }

        [Description("CreateChild")]
        public IGraphicTerminalIngredient CreateIngredient()
        {
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return null;
            int ingId;
            // The service assigns the new ingredient's ID; if it refuses, no node is created and
            // null is returned.
            if (!recipeService.AddIngredient(ID, out ingId)) return null;

            var newIng = new GraphicTerminalIngredient
            {
                ID = ingId,
                RecipeId = ID,
                BridgeServicesProvider = BridgeServicesProvider
            };

            Children.Add(newIng);
            return newIng;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            // A display name with no design-time match yields null, and the write returns false
            // without calling the service.
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;
            var recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return false;
            return recipeService.SetRecipeProperty(ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return null;
            var recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return null;
            Recipe tmpRecipe;
            if (!recipeService.GetRecipe(ID, out tmpRecipe)) return null;
            // Reflection is used because the name is only known at run time; an unknown name gives
            // null rather than an exception.
            PropertyInfo tmpProp = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<Recipe>(propertyName);
            if (tmpProp == null) return null;
            return tmpProp.GetValue(tmpRecipe);
        }

        public override bool LoadChildren()
        {
            // Clearing first means a missing service or failed query leaves the recipe with no
            // children rather than stale ones.
            Children.Clear();
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return false;
            List<Ingredient> ingList;
            if (!recipeService.GetIngredients(ID, out ingList)) return false;
            foreach (Ingredient ing in ingList)
            {
                var newIng = new GraphicTerminalIngredient
                {
                    ID = ing.Id,
                    RecipeId = ID,
                    BridgeServicesProvider = BridgeServicesProvider
                };
                // Each ingredient loads its own children, so one call fills the whole subtree.
                newIng.LoadChildren();
                Children.Add(newIng);
            }
            return true;
        }

        public bool DeleteIngredient(IGraphicTerminalIngredient iIng)
        {
            IPVcRecipeManager recipeService = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeService == null) return false;
            // Only the concrete ingredient type carries the ID the service needs; any other
            // implementation returns false.
            var ing = iIng as GraphicTerminalIngredient;
            if (ing == null) return false;
            if (!recipeService.DeleteIngredient(ID, ing.ID)) return false;
            Children.Remove(ing);
            return true;
        }
    }
}
