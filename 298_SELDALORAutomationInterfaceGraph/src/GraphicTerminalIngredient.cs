/*
 * Presents one recipe ingredient, addressed by RecipeId together with ID, whose properties are
 * read and written through the bridge's recipe manager service. The property list comes from the
 * Ingredient type with DatasetValues removed, so that property is not among those this object
 * offers. Reads look up the display name, switch to its design-time name and ask the service.
 * Writes translate the name the same way before passing the value on.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalIngredient : GraphicTerminalTypeBase, IGraphicTerminalIngredient
    {
        public GraphicTerminalIngredient()
        {
            LoadInternalPropertyList(typeof (Ingredient));
            InternalPropertyList.RemoveAll(x => x.DesigntimeName == "DatasetValues");
        }

        /// <summary>
        /// Both RecipeId and ID must be set before any property call, because the service
        /// identifies an ingredient by that pair.
        /// </summary>
        public int RecipeId { get; set; }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;

            IPVcRecipeManager recipeManager = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeManager == null) return false;

            return recipeManager.SetIngredientProperty(RecipeId, ID, propertyName, value);
        }
        public override object GetProperty(string propertyName)
        {
            IGraphicTerminalPropertyInfo propertyInfo = PropertyList.Find(x => x.Name == propertyName);
            if (propertyInfo == null)
                return null;

            propertyName = propertyInfo.DesigntimeName;
            IPVcRecipeManager recipeManager = BridgeServicesProvider.GetBridgeService<IPVcRecipeManager>();
            if (recipeManager == null) return null;
            object value;
            if (!recipeManager.GetIngredientProperty(RecipeId, ID, propertyName, out value)) return null;

            return value;
        }
    }
}
