using System.Windows.Controls;
using JALROTIX.PVcRecipePackage.ViewModel;

namespace JALROTIX.PVcRecipePackage
{
    /// <summary>
    /// The recipe editor view for the newer terminals; its data context is a RecipeViewModel.
    /// </summary>
    public partial class RecipeUserControl : UserControl
    {
        public RecipeUserControl()
        {
            InitializeComponent();
            DataTypeColumn.ItemsSource = new[] { IngredientDataType.Numeric, IngredientDataType.String };
        }

        /// <summary>
        /// Leaves no recipe selected, so the ingredient list shows nothing until one is chosen.
        /// </summary>
        public void ClearIngredientList()
        {
            var viewModel = DataContext as RecipeViewModel;
            if (viewModel != null)
            {
                viewModel.SelectedRecipe = null;
            }
            RecipeList.SelectedItem = null;
        }
    }
}
