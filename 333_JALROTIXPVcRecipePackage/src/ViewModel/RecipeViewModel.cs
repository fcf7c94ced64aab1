/*
 * Drives the recipe list editor: it loads recipes from the runtime recipe service into RecipeVM
 * wrappers, exposes them as a bindable list, and offers commands to add, delete, clone, copy and
 * paste recipes and to open a detail dialog. Adds and deletes go to the runtime service first and
 * then update the local list, after which command states and the Recipes binding are refreshed.
 * Loading also refills the shared TagCollectionProvider with the tag names from the tag service.
 * The services come either from the global service provider or from the second constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.CommonLibrary;
using System.Windows.Interop;
using System.Windows;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    /// <summary>
    /// Single process-wide holder of the tag name list; RecipeViewModel fills it on each load and
    /// readers reach it through Instance.
    /// </summary>
    public sealed class TagCollectionProvider
    {
        private List<string> m_TagCollection = null;

        // private constructor, thus no 3rd-party instances.
        private TagCollectionProvider() { }

        public static TagCollectionProvider Instance { get { return instance; } }

        /// <summary>
        /// Created once when the type is first used, so Instance is never null.
        /// </summary>
        private static readonly TagCollectionProvider instance = new TagCollectionProvider();

        public List<string> TagCollection
        {
            get
            {
                return m_TagCollection;
            }
            set
            {
                // Only the reference is stored; the list itself is not copied.
                if (m_TagCollection != value)
                {
                    m_TagCollection = value;
                }
            }
        }
    }

    public class RecipeViewModel
        : RecipeViewModelBase
        , INotifyPropertyChanged
        , IDataErrorInfo
    {
        #region Variables

        protected List<RecipeVM> _recipes;
        protected RecipeVM _selectedRecipe;

        /// <summary>
        /// Recipe chosen by Copy and cloned by Paste; it holds a reference, so edits made to the
        /// source after copying appear in the pasted clone.
        /// </summary>
        private RecipeVM _copyRecipeSource = null;
        #endregion

        #region Constructor
        public RecipeViewModel()
            : base()
        {
            // Services must be resolved before LoadRuntimeData, which reads recipes and tags
            // through them.
            InitRuntimeService();
            LoadRuntimeData();
            AddRecipeCommand = new ViewModelCommand(canExecuteAddRecipeCommand, executeAddRecipeCommand);
            DeleteRecipeCommand = new ViewModelCommand(canExecuteDeleteRecipeCommand, executeDeleteRecipeCommand);
            CloneRecipeCommand = new ViewModelCommand(canExecuteCloneRecipeCommand, executeCloneRecipeCommand);
            CopyRecipeCommand = new ViewModelCommand(canExecuteCopyRecipeCommand, executeCopyRecipeCommand);
            PasteRecipeCommand = new ViewModelCommand(canExecutePasteRecipeCommand, executePasteRecipeCommand);
            RecipeDetailCommand = new ViewModelCommand(canExecuteRecipeDetailCommand, executeRecipeDetailCommand);
            // Only this constructor marks the view editable; the other leaves the flag at its
            // default false.
            _isViewEditable = true;
        }

        /// <summary>
        /// This constructor creates the commands but does not load recipes, so _recipes stays
        /// empty until LoadRuntimeData is called.
        /// </summary>
        public RecipeViewModel(JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager.IPVcTagManager tagservice, JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager.IPVcRecipeManager recipeservice)
        {
            _tagService = tagservice;
            _recipeService = recipeservice;
            _recipes = new List<RecipeVM>();
            AddRecipeCommand = new ViewModelCommand(canExecuteAddRecipeCommand, executeAddRecipeCommand);
            DeleteRecipeCommand = new ViewModelCommand(canExecuteDeleteRecipeCommand, executeDeleteRecipeCommand);
            CloneRecipeCommand = new ViewModelCommand(canExecuteCloneRecipeCommand, executeCloneRecipeCommand);
            CopyRecipeCommand = new ViewModelCommand(canExecuteCopyRecipeCommand, executeCopyRecipeCommand);
            PasteRecipeCommand = new ViewModelCommand(canExecutePasteRecipeCommand, executePasteRecipeCommand);
            RecipeDetailCommand = new ViewModelCommand(canExecuteRecipeDetailCommand, executeRecipeDetailCommand);
        }
        #endregion

        #region Command-Related

        private bool canExecuteCloneRecipeCommand(object parameter)
        {
            return true;
        }

        private bool canExecuteRecipeDetailCommand(object parameter)
        {
            return true;
        }

        private bool canExecuteAddRecipeCommand(object parameter)
        {
            // Adding is capped at 50 recipes; at 50 the command turns disabled once
            // UpdateAllCommandStatus runs.
            if (_recipes.Count < 50)
            {
                return true;
            }
            return false;
        }

        private bool canExecuteDeleteRecipeCommand(object parameter)
        {
            // Needs a selected recipe, although the delete itself acts on the list passed as
            // parameter.
            if (_recipes.Count > 0 && SelectedRecipe != null)
            {
                return true;
            }
            return false;
        }

        private void executeRecipeDetailCommand(object parameter)
        {
            // The parameter is the recipe to show; it becomes the dialog's DataContext.
            if (parameter == null)
                return;

            RecipeDetailDialog recipeDetailDialog = new RecipeDetailDialog();
            // The dialog is owned by the host window handle so it is shown above that window.
            if (this.OwnerHandle != null)
            {
                WindowInteropHelper helper = new WindowInteropHelper(recipeDetailDialog);
                helper.Owner = this.OwnerHandle;
            }
            recipeDetailDialog.DataContext = parameter;
            recipeDetailDialog.Save();
            recipeDetailDialog.ShowDialog();

            // After the dialog closes, SelectedDataset is re-announced on the recipe so views
            // reload data the dialog may have changed.
            if (parameter != null)
            {
                RecipeVM Item = (parameter as RecipeVM);
                Item.OnPropertyChanged("SelectedDataset");
            }


        }


        private bool canExecuteCopyRecipeCommand(object parameter)
        {
            // Copy is disabled at the same 50-recipe cap as Add.
            if (_recipes.Count < 50)
            {
                return true;
            }
            return false;
        }

        private bool canExecutePasteRecipeCommand(object parameter)
        {
            // Paste is enabled once a recipe has been copied, until that copy source is cleared.
            if (_copyRecipeSource != null)
            {
                return true;
            }
            return false;
        }

        private void executeAddRecipeCommand(object parameter)
        {
            // Create a new Recipe
            Recipe recipe = CreateRecipe();
            // The runtime creates and returns the record first; the wrapper then joins the local
            // list.
            RecipeVM newRecipe = new RecipeVM(this, recipe);
            newRecipe.Parent = this;
            _recipes.Add(newRecipe);

            // Updating the Command Objects
            UpdateAllCommandStatus();
            OnPropertyChanged("Recipes");


        }

        private void executeDeleteRecipeCommand(object parameter)
        {
            // The parameter is expected to be the view's selected items; anything that is not an
            // IList does nothing.
            IList selectedItems = parameter as IList;

            // Only when one or more items are selected
            if (selectedItems != null)
            {
                // Confirm & If No returns nothing
                MessageBoxResult result = MessageBox.Show(PVcRecipePkgStrRes.RecipeDeleteConfirm, PVcRecipePkgStrRes.Confirm, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No)
                    return;

                // Clear the copy flag if the item is about to be deleted.
                if (_copyRecipeSource == SelectedRecipe)
                {
                    _copyRecipeSource = null;
                }

                // Delete Recipe
                foreach (object item in selectedItems)
                {
                    RecipeVM recipe = item as RecipeVM;
                    if (recipe != null)
                    {
                        // Each recipe is removed from the runtime first, then from the local list;
                        // items that are not RecipeVM are skipped.
                        DeleteRecipe(recipe);
                        _recipes.Remove(recipe);
                    }
                }

                // Updating the Command Objects
                UpdateAllCommandStatus();
                // Recipes is rebuilt on each read, so this notification is what makes the view
                // show the shortened list.
                OnPropertyChanged("Recipes");
            }
        }

        private void executeCloneRecipeCommand(object parameter)
        {
            // The 50-recipe cap is checked here because canExecute for clone always allows it.
            if (Recipes.Count >= 50)
            {
                return;
            }

            if (SelectedRecipe != null)
            {

                // Clone the selected one
                RecipeVM clonedRecipe = SelectedRecipe.Clone();
                clonedRecipe.Parent = this;
                _recipes.Add(clonedRecipe);
                OnPropertyChanged("Recipes");
            }
        }

        private void executeCopyRecipeCommand(object parameter)
        {
            //copyRecipe select handling
            if (SelectedRecipe != null)
            {
                // Copy stores only the reference; nothing is duplicated until Paste. With no
                // selection the copy source is cleared and Paste becomes disabled.
                _copyRecipeSource = SelectedRecipe;
            }
            else
            {
                _copyRecipeSource = null;
            }

            // Updating the Command Objects
            PasteRecipeCommand.UpdateCommandStatus();
        }

        private void executePasteRecipeCommand(object parameter)
        {
            if (_copyRecipeSource != null)
            {
                // Each paste makes a fresh clone, so one copy can be pasted several times.
                RecipeVM clonedRecipe = _copyRecipeSource.Clone();
                clonedRecipe.Parent = this;
                _recipes.Add(clonedRecipe);
                OnPropertyChanged("Recipes");
            }
        }

        /// <summary>
        /// Refreshes Add, Delete, Copy, Paste and RecipeDetail so their enabled state follows the
        /// current recipe count, selection and copy source.
        /// </summary>
        private void UpdateAllCommandStatus()
        {
            // Updating all the command objects
            AddRecipeCommand.UpdateCommandStatus();
            DeleteRecipeCommand.UpdateCommandStatus();
            CopyRecipeCommand.UpdateCommandStatus();
            PasteRecipeCommand.UpdateCommandStatus();
            RecipeDetailCommand.UpdateCommandStatus();
        }
        #endregion

        #region RuntimeService-Related

        public bool LoadRuntimeData()
        {
            // Extracting recipe data
            List<Recipe> recipes;
            // Replaces the local list with fresh wrappers on every call, so earlier RecipeVM
            // instances are dropped; SelectedRecipe is not reset here.
            _recipes = new List<RecipeVM>();
            RecipeService.GetRecipes(out recipes);
            // A null or empty result from the service leaves the list empty.
            if (recipes != null && recipes.Count > 0)
            {
                foreach (Recipe recipe in recipes)
                {
                    RecipeVM recipeVM = new RecipeVM(this, recipe);
                    recipeVM.Parent = this;
                    _recipes.Add(recipeVM);
                }
            }
            // Tags are refreshed along with recipes, so a reload also updates the tag choices.
            FetchAvailableTags();

            // Notifying the changes
            OnPropertyChanged("Recipes");
            // Always returns true.
            return true;
        }

        public bool PostProjectConvert()
        {
            if (_recipes != null)
            {
                int recipeCount = _recipes.Count;
            }
            return true;
        }

        /// <summary>
        /// Both refresh entry points do a full reload of recipes and tags.
        /// </summary>
        public bool RefreshText()
        {
            LoadRuntimeData();
            return true;
        }

        public void RefreshRecipesTagList()
        {
            LoadRuntimeData();
        }

        private void FetchAvailableTags()
        {
            //Update the tag list in provider
            TagCollectionProvider instance = TagCollectionProvider.Instance;
            List<string> tagCollection = new List<string>();
            // An empty string is placed first, ahead of the tag service's names.
            tagCollection.Add("");
            tagCollection.AddRange(GetAvailableTags());
            instance.TagCollection = tagCollection;
        }
        #endregion

        #region IsViewEditable-Related
        public bool IsViewEditable
        {
            get { return _isViewEditable; }
            set { _isViewEditable = value; }
        }
        #endregion

        #region Properties
        public ObservableCollection<RecipeVM> Recipes
        {
            get
            {
                // A new collection is built from _recipes on every read, so changes to _recipes
                // never reach bound views by themselves; "Recipes" has to be announced after each
                // change.
                ObservableCollection<RecipeVM> recipes = new ObservableCollection<RecipeVM>(_recipes);
                return recipes;
            }
        }

        public RecipeVM SelectedRecipe
        {
            get
            {
                return _selectedRecipe;
            }
            set
            {
                _selectedRecipe = value;
                // Selection affects whether Delete is enabled, so command states are refreshed on
                // every assignment.
                UpdateAllCommandStatus();
            }
        }

        public ObservableCollection<IngredientDataType> DataTypeList
        {
            get
            {
                // Offers the two selectable types, Numeric first, as a fresh collection on each
                // read.
                List<IngredientDataType> list = new List<IngredientDataType>();
                list.Add(IngredientDataType.Numeric);
                list.Add(IngredientDataType.String);
                ObservableCollection<IngredientDataType> dataTypeList = new ObservableCollection<IngredientDataType>(list);
                return dataTypeList;
            }
        }
        #endregion

        #region Commands

        public ViewModelCommand AddRecipeCommand { get; private set; }
        public ViewModelCommand DeleteRecipeCommand { get; private set; }
        public ViewModelCommand RecipeDetailCommand { get; private set; }
        public ViewModelCommand CloneRecipeCommand { get; private set; }
        public ViewModelCommand CopyRecipeCommand { get; private set; }
        public ViewModelCommand PasteRecipeCommand { get; private set; }

        /// <summary>
        /// Native handle of the host window, used as owner of the detail dialog.
        /// </summary>
        public IntPtr OwnerHandle
        {
            get;
            set;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(name);
                PropertyChanged(this, args);
            }
        }
        #endregion

        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Every column is reported valid at this level.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
