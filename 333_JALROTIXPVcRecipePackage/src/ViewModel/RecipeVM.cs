/*
 * A view model for one recipe that keeps a Recipe model in step with a recipe manager service
 * reached through the parent RecipeViewModel. LoadRuntimeData and QueryIngredients read
 * ingredients and datasets from the manager into IngredientVM and DatasetVM lists. Property
 * setters write to both the model and the manager, then raise PropertyChanged. Command handlers
 * call the manager, requery the ingredient list and raise notifications so bound views and command
 * states refresh. The manager is resolved lazily from Parent, so Parent must already supply
 * RecipeService when the constructor calls LoadRuntimeData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Microsoft.VisualStudio.Shell;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using IPVcLocaleManager = global::PVcBridgePackage.Interfaces.IPVcLocaleManager;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    /// <summary>
    /// IDataErrorInfo lets bindings validate Name and FileName through RecipeValidator.
    /// </summary>
    public class RecipeVM : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Obtained with as from the global service provider, so it is null if the bridge service
        /// does not implement the locale interface.
        /// </summary>
        private IPVcLocaleManager m_LocaleSvc;
        private Recipe _Model;
        /// <summary>
        /// These cached lists are filled by LoadRuntimeData. The public properties hand out copies
        /// of them rather than the lists themselves.
        /// </summary>
        private List<DatasetVM> _datasetList;
        private List<IngredientVM> _ingredients;
        private DatasetVM _SelectedDataset;
        private List<IngredientVM> _selectedIngredients;
        private bool _ContainsMultipleDatasets;
        private IPVcRecipeManager _RecipeManager;

        /// <summary>
        /// The commands are created before LoadRuntimeData. That load reaches the manager through
        /// Parent, which is assigned on the first line.
        /// </summary>
        public RecipeVM(RecipeViewModel parent, Recipe recipe)
        {
            Parent = parent;
            _Model = recipe;
            _selectedIngredients = new List<IngredientVM>();

            AddIngredientCommand = new ViewModelCommand(canExecuteAddIngredientCommand, executeAddIngredientCommand);
            DeleteIngredientCommand = new ViewModelCommand(canExecuteDeleteIngredientCommand, executeDeleteIngredientCommand);
            CopyCommand = new ViewModelCommand(canExecuteCopyCommand, executeCopyCommand);
            PasteCommand = new ViewModelCommand(canExecutePasteCommand, executePasteCommand);

            m_LocaleSvc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
            LoadRuntimeData();
        }

        public int Id
        {
            get { return _Model.Id; }
            set { _Model.Id = value; }
        }

        /// <summary>
        /// The Name and FileName setters write and notify even when the value is unchanged.
        /// StatusTag does so only when the value changes.
        /// </summary>
        public string Name
        {
            get { return _Model.Name; }
            set
            {
                _Model.Name = value;
                SetRuntimeProperty("Name", _Model.Name);
                OnPropertyChanged("Name");
            }
        }

        public string FileName
        {
            get { return _Model.FileName; }
            set
            {
                _Model.FileName = value;
                SetRuntimeProperty("FileName", _Model.FileName);
                OnPropertyChanged("FileName");
            }
        }

        public string StatusTag
        {
            get { return _Model.StatusTag; }
            set
            {
                if (_Model.StatusTag != value)
                {
                    _Model.StatusTag = value;
                    SetRuntimeProperty("StatusTag", _Model.StatusTag);
                    OnPropertyChanged("StatusTag");
                }
            }
        }

        public int DatasetCount
        {
            get { return _datasetList.Count; }
        }

        /// <summary>
        /// Each read returns a new collection built from the cached list, so adding to or removing
        /// from it does not change the recipe. Changes go through the manager and are followed by a
        /// requery.
        /// </summary>
        public ObservableCollection<IngredientVM> Ingredients
        {
            get
            {
                if (_ingredients == null)
                {
                    _ingredients = QueryIngredients();
                }
                return new ObservableCollection<IngredientVM>(_ingredients);
            }
        }

        public List<IngredientVM> SelectedIngredients
        {
            get { return _selectedIngredients; }
            set { _selectedIngredients = value; }
        }

        public ObservableCollection<DatasetVM> DatasetList
        {
            get { return new ObservableCollection<DatasetVM>(_datasetList); }
        }

        /// <summary>
        /// Besides its own notification, a new selection raises a change for Ingredients so bound
        /// views read the ingredients again.
        /// </summary>
        public DatasetVM SelectedDataset
        {
            get { return _SelectedDataset; }
            set
            {
                _SelectedDataset = value;
                OnPropertyChanged("SelectedDataset");
                NotifyDatasetSwitched();
            }
        }

        /// <summary>
        /// Always true; no state of this class makes the view read-only.
        /// </summary>
        public bool IsViewEditable
        {
            get { return true; }
        }

        public bool ContainsMultipleDatasets
        {
            get { return _ContainsMultipleDatasets; }
            set
            {
                if (_ContainsMultipleDatasets != value)
                {
                    _ContainsMultipleDatasets = value;
                    OnPropertyChanged("ContainsMultipleDatasets");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelCommand AddIngredientCommand { get; private set; }
        public ViewModelCommand DeleteIngredientCommand { get; private set; }
        public ViewModelCommand CopyCommand { get; private set; }
        public ViewModelCommand PasteCommand { get; private set; }

        public RecipeViewModel Parent { get; set; }

        /// <summary>
        /// Resolved from Parent on first use and cached afterwards, so a later change to
        /// Parent.RecipeService is not picked up.
        /// </summary>
        public IPVcRecipeManager RecipeManager
        {
            get
            {
                if (_RecipeManager == null)
                {
                    _RecipeManager = Parent.RecipeService;
                }
                return _RecipeManager;
            }
        }

        /// <summary>
        /// Reloads ingredients and datasets, numbering datasets from 1 in the order the manager
        /// returns them. Example: three datasets get Index 1, 2 and 3, the first is selected, and
        /// ContainsMultipleDatasets becomes true. The selection is written to the field, so no
        /// SelectedDataset notification is raised. If GetDatasets fails the list stays empty and
        /// the previous selection is kept. The method always returns true.
        /// </summary>
        public bool LoadRuntimeData()
        {
            _ingredients = QueryIngredients();
            _datasetList = new List<DatasetVM>();

            List<Dataset> datasets;
            if (RecipeManager.GetDatasets(_Model.Id, out datasets))
            {
                int index = 1;
                foreach (Dataset dataset in datasets)
                {
                    DatasetVM datasetVM = new DatasetVM(this, dataset);
                    datasetVM.Index = index++;
                    _datasetList.Add(datasetVM);
                }
            }

            if (_datasetList.Count > 0)
            {
                _SelectedDataset = _datasetList[0];
            }
            if (_datasetList.Count > 1)
            {
                // Set from the reloaded list, so a reload after deletion clears an earlier true.
                ContainsMultipleDatasets = true;
            }
            else
            {
                ContainsMultipleDatasets = false;
            }
            return true;
        }

        /// <summary>
        /// If the manager call fails the result is an empty list, not null.
        /// </summary>
        public List<IngredientVM> QueryIngredients()
        {
            List<IngredientVM> result = new List<IngredientVM>();
            List<Ingredient> ingredients = new List<Ingredient>();
            if (RecipeManager.GetIngredients(_Model.Id, out ingredients))
            {
                foreach (Ingredient ingredient in ingredients)
                {
                    result.Add(new IngredientVM(this, ingredient));
                }
            }
            return result;
        }

        /// <summary>
        /// The dataset is deleted from the manager first; the local list changes only if that
        /// succeeds. The remaining datasets are then renumbered from 1, so deleting index 2 of 1,
        /// 2, 3 leaves 1 and 2.
        /// </summary>
        public bool DeleteDataset(DatasetVM dataset)
        {
            if (dataset == null)
                return false;

            if (!RecipeManager.DeleteDataset(Id, dataset.Id))
                return false;

            _datasetList.Remove(dataset);
            for (int i = 0; i < _datasetList.Count; i++)
            {
                _datasetList[i].Index = i + 1;
            }

            OnPropertyChanged("DatasetCount");
            OnPropertyChanged("DatasetList");

            if (_datasetList.Count <= 1)
            {
                ContainsMultipleDatasets = false;
            }
            if (SelectedDataset == null)
            {
                SelectedDataset = _datasetList[0];
            }
            return true;
        }

        /// <summary>
        /// Deletes every dataset except the first from the manager and ignores each result. The
        /// local list and DatasetCount keep the removed entries until the next LoadRuntimeData.
        /// </summary>
        public bool DeleteExtraDatasets()
        {
            for (int i = 1; i < _datasetList.Count; i++)
            {
                RecipeManager.DeleteDataset(Id, _datasetList[i].Id);
            }
            return true;
        }

        /// <summary>
        /// The new ingredient's id is discarded; callers pick up the addition by requerying.
        /// </summary>
        public bool AddIngredient()
        {
            int ingredientId;
            return RecipeManager.AddIngredient(_Model.Id, out ingredientId);
        }

        public bool RemoveIngredient(IngredientVM item)
        {
            if (item == null)
                return false;

            return RecipeManager.DeleteIngredient(_Model.Id, item.Id);
        }

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// No object-level error is reported; validation is per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Only Name and FileName are validated. Any other column returns null, which bindings
        /// treat as valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "Name":
                        result = RecipeValidator.ValidateRecipeName(this, Name);
                        break;
                    case "FileName":
                        result = RecipeValidator.ValidateRecipeFileName(FileName, this);
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// The manager's result is not checked, so this always returns true.
        /// </summary>
        public bool SetRuntimeProperty(string name, string value)
        {
            RecipeManager.SetRecipeProperty(_Model.Id, name, value);
            return true;
        }

        /// <summary>
        /// Creates a new recipe in the manager, gives it as many ingredients as this one, and
        /// copies each ingredient's properties and value by position into the clone's selected
        /// dataset, which is its first after the reload. For example, with 5 ingredients here and 1
        /// in the new recipe, the loop adds 4. The first LoadRuntimeData gives the clone the
        /// ingredient ids to pair with; the last one reloads after all the writes. Returns null if
        /// the recipe cannot be created.
        /// </summary>
        public RecipeVM Clone()
        {
            Recipe newRecipe = null;
            int newRecipeId = 0;
            if (RecipeManager.CreateRecipe(out newRecipeId))
            {
                RecipeManager.GetRecipe(newRecipeId, out newRecipe);
                RecipeVM clone = new RecipeVM(Parent, newRecipe);

                for (int missing = Ingredients.Count - newRecipe.IngredientCount; missing != 0; missing--)
                {
                    int ingredientId = 0;
                    RecipeManager.AddIngredient(newRecipe.Id, out ingredientId);
                }
                clone.LoadRuntimeData();

                int index = 0;
                foreach (IngredientVM ingredient in Ingredients)
                {
                    RecipeManager.SetIngredientProperty(clone.Id, clone.Ingredients[index].Id, "Name", ingredient.Name);
                    RecipeManager.SetIngredientProperty(clone.Id, clone.Ingredients[index].Id, "DataType", ingredient.DataType);
                    RecipeManager.SetIngredientProperty(clone.Id, clone.Ingredients[index].Id, "MinValue", ingredient.MinValue);
                    RecipeManager.SetIngredientProperty(clone.Id, clone.Ingredients[index].Id, "MaxValue", ingredient.MaxValue);
                    RecipeManager.SetIngredientProperty(clone.Id, clone.Ingredients[index].Id, "Tag", ingredient.Tag);
                    RecipeManager.SetDatasetValue(clone.Id, clone.Ingredients[index].Id, clone.SelectedDataset.Index, ingredient.Value);
                    index++;
                }

                clone.StatusTag = StatusTag;
                clone.LoadRuntimeData();
                return clone;
            }
            return null;
        }

        /// <summary>
        /// Runs only when the manager holds more than one recipe and that count equals this
        /// recipe's dataset count. Recipes are then paired with this recipe's datasets by position.
        /// For each other configured language, the application language is switched and the data
        /// reloaded. Each recipe from index 1 on takes its paired dataset's name as its Name, gets
        /// its first dataset renamed, and receives this recipe's ingredient names by position. The
        /// original language and data are restored at the end.
        /// </summary>
        public void UpdateLocalizationStrings()
        {
            List<Recipe> recipes = new List<Recipe>();
            RecipeManager.GetRecipes(out recipes);
            if (recipes.Count <= 1 || recipes.Count != DatasetCount)
                return;

            List<EnumLanguage> languages;
            m_LocaleSvc.GetLocalePreferences(out languages);
            EnumLanguage currentLanguage = default(EnumLanguage);
            m_LocaleSvc.GetApplicationLanguage(out currentLanguage);
            // Only languages other than the current one are processed; if none remain there is
            // nothing to do.
            languages.Remove(currentLanguage);
            if (languages.Count == 0)
                return;

            List<Dataset> datasets;
            if (!RecipeManager.GetDatasets(recipes[1].Id, out datasets) || datasets == null || datasets.Count == 0)
                return;
            // The name is read once, in the current language, from recipe 1's first dataset, and
            // is reused for every language and recipe.
            string datasetName = datasets[0].Name;

            foreach (EnumLanguage language in languages)
            {
                m_LocaleSvc.SetApplicationLanguage(language);
                LoadRuntimeData();
                for (int recipeIndex = 1; recipeIndex < DatasetCount; recipeIndex++)
                {
                    int ingredientIndex = 0;
                    RecipeManager.SetRecipeProperty(recipes[recipeIndex].Id, "Name", DatasetList[recipeIndex].Name);
                    RecipeManager.GetDatasets(recipes[recipeIndex].Id, out datasets);
                    if (datasets.Count > 0)
                    {
                        RecipeManager.SetDatasetName(recipes[recipeIndex].Id, datasets[0].Id, datasetName);
                    }

                    List<Ingredient> ingredients = new List<Ingredient>();
                    RecipeManager.GetIngredients(recipes[recipeIndex].Id, out ingredients);
                    foreach (IngredientVM ingredient in Ingredients)
                    {
                        RecipeManager.SetIngredientProperty(recipes[recipeIndex].Id, ingredients[ingredientIndex].Id, "Name", ingredient.Name);
                        ingredientIndex++;
                    }
                }
            }

            // Restores the language that was active on entry and reloads so the view shows that
            // language again.
            m_LocaleSvc.SetApplicationLanguage(currentLanguage);
            LoadRuntimeData();
        }

        /// <summary>
        /// Returns the internal list itself, unlike DatasetList, so changes made by the caller
        /// affect this view model.
        /// </summary>
        public List<DatasetVM> GetDatasetList()
        {
            return _datasetList;
        }

        /// <summary>
        /// Revalidates the named property on every cached ingredient except the sender, compared by
        /// reference.
        /// </summary>
        public void ValidateOtherIngredients(object sender, string propertyName)
        {
            foreach (IngredientVM ingredient in _ingredients)
            {
                if (ingredient != sender)
                {
                    ingredient.ValidateProperty(propertyName);
                }
            }
        }

        #region Commands

        private bool canExecuteAddDatasetCommand(Object parameter)
        {
            // The number of datasets is capped at 50.
            return DatasetList.Count < 50;
        }

        private bool canExecuteDeleteDatasetCommand(Object parameter)
        {
            // Deleting needs a selection and at least two datasets.
            return DatasetList.Count > 1 && _SelectedDataset != null;
        }

        private bool canExecuteCopyCommand(Object parameter)
        {
            return true;
        }

        private bool canExecutePasteCommand(Object parameter)
        {
            // Paste is enabled only when ClipboardHelper reports clipboard content.
            if (ClipboardHelper.IsClipboardEmpty())
                return false;

            return true;
        }

        private bool canExecuteAddIngredientCommand(Object parameter)
        {
            if (Ingredients == null)
                return false;

            // The number of ingredients is capped at 50.
            if (Ingredients.Count >= 50)
                return false;

            return true;
        }

        private bool canExecuteDeleteIngredientCommand(Object parameter)
        {
            var selectedList = parameter as IList;

            // Needs at least one selected item and fewer than all ingredients, so this command
            // cannot remove every ingredient. Example: with 3 ingredients, selecting all 3
            // disables it.
            return selectedList != null && selectedList.Count > 0 && selectedList.Count < Ingredients.Count;
        }

        private void executeCopyCommand(Object parameter)
        {
            var selectedList = parameter as IList;
            if (selectedList != null)
            {
                List<IngredientVM> selectedIngredients = new List<IngredientVM>();
                foreach (object item in selectedList)
                {
                    // Items that are not IngredientVM are added as null through the as cast.
                    selectedIngredients.Add(item as IngredientVM);
                }
                ClipboardHelper.CopyToClipboard(selectedIngredients);
                // The clipboard now has content, so Paste may become enabled.
                PasteCommand.UpdateCommandStatus();
            }
        }

        private void executePasteCommand(Object parameter)
        {
            // The target is the RecipeVM passed as the parameter, which may be another instance;
            // that model's cache, notifications and commands are the ones refreshed.
            RecipeVM model = parameter as RecipeVM;

            if (model != null)
            {
                int count = ClipboardHelper.CopyFromClipboard(model);

                if (count > 0)
                {
                    model._ingredients = model.QueryIngredients();
                    model.OnPropertyChanged("Ingredients");
                    model.AddIngredientCommand.UpdateCommandStatus();
                    model.DeleteIngredientCommand.UpdateCommandStatus();
                }
            }
        }

        private void executeAddIngredientCommand(Object parameter)
        {
            // The add result is not checked; the requery and command refresh run either way.
            AddIngredient();
            _ingredients = QueryIngredients();
            OnPropertyChanged("Ingredients");
            AddIngredientCommand.UpdateCommandStatus();
            DeleteIngredientCommand.UpdateCommandStatus();
        }

        private void executeDeleteIngredientCommand(Object parameter)
        {
            var selectedList = parameter as IList;
            if (selectedList != null)
            {
                // Declining the confirmation leaves the ingredients untouched.
                MessageBoxResult reply = MessageBox.Show(PVcRecipePkgStrRes.IngredDeleteConfirm, PVcRecipePkgStrRes.Confirm, MessageBoxButton.YesNo);
                if (reply == MessageBoxResult.No)
                {
                    return;
                }

                foreach (object item in selectedList)
                {
                    IngredientVM ingredient = item as IngredientVM;
                    // Each removal result is ignored; the requery afterwards reflects what the
                    // manager actually deleted.
                    RemoveIngredient(ingredient);
                }

                _ingredients = QueryIngredients();
                OnPropertyChanged("Ingredients");
                AddIngredientCommand.UpdateCommandStatus();
                DeleteIngredientCommand.UpdateCommandStatus();
            }
        }

        private void executeAddDatasetCommand(Object parameter)
        {
            int datasetId;
            Dataset dataset;
            if (RecipeManager.AddDataset(_Model.Id, out datasetId) && RecipeManager.GetDataset(_Model.Id, datasetId, out dataset))
            {
                DatasetVM datasetVM = new DatasetVM(this, dataset);
                _datasetList.Add(datasetVM);

                int count = 0;
                RecipeManager.GetDatasetCount(_Model.Id, out count);
                // The Index comes from the manager's dataset count after the add, so the new
                // dataset is numbered last. Example: with 2 existing datasets it gets Index 3.
                datasetVM.Index = count;

                OnPropertyChanged("DatasetList");
                OnPropertyChanged("DatasetCount");

                if (_datasetList.Count > 1)
                {
                    ContainsMultipleDatasets = true;
                }
            }
        }

        private void executeDeleteDatasetCommand(Object parameter)
        {
            DeleteDataset((DatasetVM)parameter);
        }

        #endregion Commands

        private void NotifyDatasetSwitched()
        {
            // Only Ingredients is announced; the cached list is not reloaded here.
            OnPropertyChanged("Ingredients");
        }
    }
}
