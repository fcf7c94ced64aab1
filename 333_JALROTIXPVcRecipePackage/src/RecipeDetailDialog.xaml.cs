using System.Windows;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    /// <summary>
    /// The recipe properties dialog. Edits go to the recipe as they are made; Cancel puts back
    /// the values that Save recorded.
    /// </summary>
    public partial class RecipeDetailDialog : Window
    {
        private string m_Name;
        private string m_FileName;
        private string m_StatusTag;

        public RecipeDetailDialog()
        {
            InitializeComponent();
            StatusTagBox.ItemsSource = TagCollectionProvider.Instance.TagCollection;
        }

        /// <summary>
        /// Records the recipe's current properties, which Cancel restores.
        /// </summary>
        public void Save()
        {
            RecipeVM recipe = DataContext as RecipeVM;
            if (recipe != null)
            {
                m_Name = recipe.Name;
                m_FileName = recipe.FileName;
                m_StatusTag = recipe.StatusTag;
            }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            RecipeVM recipe = DataContext as RecipeVM;
            if (recipe != null)
            {
                if (recipe.Name != m_Name)
                {
                    recipe.Name = m_Name;
                }
                if (recipe.FileName != m_FileName)
                {
                    recipe.FileName = m_FileName;
                }
                recipe.StatusTag = m_StatusTag;
            }
            DialogResult = false;
        }
    }
}
