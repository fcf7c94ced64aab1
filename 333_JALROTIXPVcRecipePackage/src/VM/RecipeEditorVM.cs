/*
 * Backs a recipe editor view by mirroring one runtime recipe (its name, file name, status tag,
 * ingredient rows and up to kDSLimit dataset columns) and sending edits back through the recipe
 * manager service. InitRuntimeService must run before InitRecipeInfo, which builds the dataset
 * slot table, loads the first recipe the service reports and then pulls in that recipe's
 * ingredients and datasets. Datasets live in a fixed array of display slots that are looked up by
 * each slot's Name, while DisplayName and DispOrder follow the runtime dataset. Ingredient dataset
 * values are addressed by the same slot names or indexes. Setters and mutating methods call the
 * service and raise PropertyChanged so bound WinForms controls refresh, and the Refresh methods
 * pull names and tags back when the runtime changes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;

using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace JALROTIX.PVcRecipePackage.VM
{
    /// <summary>
    /// Holds one editable recipe at a time. _hasRecipe and _recipe decide whether setters talk to
    /// the runtime or only blank the local fields.
    /// </summary>
    public class RecipeEditorVM : INotifyPropertyChanged, IDisposable
    {
        private string _recipeName;
        private string _recipeFileName;
        private string _recipeStatusTag;
        private bool _hasRecipe;
        /// <summary>
        /// _tagService and _recipeService are set by InitRuntimeService. Most methods use
        /// _recipeService without a null check, so they need that call to have succeeded first.
        /// </summary>
        private IPVcTagManager _tagService;
        private IPVcRecipeManager _recipeService;
        /// <summary>
        /// Null until InitRecipeInfo or CreateRecipe loads a record, and null again after
        /// DeleteRecipe. Every service call keyed by _recipe.Id needs it set.
        /// </summary>
        private Recipe _recipe;

        /// <summary>
        /// Returns a new list on each call, so adding to it does not change the bound ingredients.
        /// The VMIngredient objects themselves are shared.
        /// </summary>
        public List<VMIngredient> IngredientList
        {
            get { return _ingredients.ToList(); }
        }
        /// <summary>
        /// Copies all kDSLimit slots, in use or not, in slot order rather than display order.
        /// </summary>
        public List<DataSetDispInfo> DatasetList
        {
            get { return _dsDispInfo.ToList(); }
        }
        private List<string> _statusTags = new List<string>();
        /// <summary>
        /// Wraps _ingredients (wired in the constructor), so adds and removes on the BindingList
        /// reach bound grids.
        /// </summary>
        private BindingSource _ingreBinding = new BindingSource();
        private BindingList<VMIngredient> _ingredients = new BindingList<VMIngredient>();
        private List<string> _dataType = new List<string>();
        /// <summary>
        /// Fixed table of dataset display slots. Slot index i is also the index into each
        /// ingredient's DataSets, so slots are reused by flipping InUse rather than removed or
        /// shifted.
        /// </summary>
        private DataSetDispInfo[] _dsDispInfo = new DataSetDispInfo[kDSLimit];

        /// <summary>
        /// Sizes _dsDispInfo when each instance is built and bounds every slot loop, so those loops
        /// rely on it matching the array length. AddIngredients also uses it as the ingredient cap.
        /// </summary>
        public static int kDSLimit = 50;

        public RecipeEditorVM()
        { 
            // Wired once here. The BindingList is cleared and refilled in place and is never
            // replaced.
            _ingreBinding.DataSource = _ingredients;
            // These two strings are the only data types AddIngredients accepts; any other value
            // falls back to "String".
            _dataType.Add("String");
            _dataType.Add("Numeric");
        }

        /// <summary>
        /// Cache the reference of runtime service object for the panel who display recipe editor
        /// </summary>
        public void InitRuntimeService()
        {
            // Both interfaces come from the same global service object. If it does not implement
            // the tag manager, the method returns before caching the recipe manager as well.
            IPVcTagManager tagService = (Package.GetGlobalService(typeof(SPVcBridgeServices))) as IPVcTagManager;
            if (tagService == null) { return;  }
            _tagService = tagService;
            IPVcRecipeManager recipeService = (Package.GetGlobalService(typeof(SPVcBridgeServices))) as IPVcRecipeManager;
            if (recipeService == null) { return;  }
            _recipeService = recipeService;    
        }

        public void InitRecipeInfo()
        {
            // Every slot is rebuilt with a two-digit label and a DispOrder equal to its position.
            // For example, i = 0 gives DATASET_01 with order 1, i = 9 gives DATASET_10 with order
            // 10, and i = 49 gives DATASET_50.
            for (int i = 0; i < kDSLimit; i++)//create dataset display information object. 
            {
                string defaultDSName = "DATASET_";
                if (i + 1 < 10) { defaultDSName += "0" + (i + 1); }
                else { defaultDSName += (i + 1); }
                _dsDispInfo[i] = new DataSetDispInfo(defaultDSName);
                _dsDispInfo[i].DispOrder = i + 1;
            }

            int count;
            // If GetRecipeCount fails, _hasRecipe keeps whatever value it had before.
            if (_recipeService.GetRecipeCount(out count))
            {
                if (count > 0) { _hasRecipe = true; }
                else { _hasRecipe = false; }
            }
            if (!_hasRecipe) 
            {
                _recipeName = "";
                _recipeFileName = "";
                _recipeStatusTag = "";
            }
            else
            {
                // Only the first recipe the service returns is edited; RefreshText and
                // RefreshTagName also compare against records[0].
                List<Recipe> records = new List<Recipe>();
                _recipeService.GetRecipes(out records);
                if (records.Count > 0)
                {
                    _recipe = records[0];
                    _recipeName = _recipe.Name;
                    _recipeFileName = _recipe.FileName;
                    _recipeStatusTag = _recipe.StatusTag;
                    GetIngredients();
                }
            }
            // Tags are loaded whether or not a recipe exists, so this needs _tagService from
            // InitRuntimeService.
            GetAvailableTags();
        }

        /// <summary>
        /// Retrieves the list of allowed status tags from TagManager
        /// </summary>
        private void GetAvailableTags()
        {
            // The list is cleared and refilled in place, so callers holding the
            // AvailableStatusTags list see the new names.
            _statusTags.Clear();
            List<string> tagnames;
            _tagService.GetAllTagNames(out tagnames);
            _statusTags.AddRange(tagnames.ToList());
        }

        public bool HasRecipe { get { return _hasRecipe; } }

        /// <summary>
        /// Returns -1 when the service cannot be resolved, 1 when the runtime accepts the value and
        /// 0 when it refuses; the setters treat anything but 1 as failure. The service is looked up
        /// again on each call instead of using _recipeService, and _recipe must be set for the Id.
        /// </summary>
        protected int SetRuntimeProperty(string name, object value)
        {
            IPVcRecipeManager recipeService = (Package.GetGlobalService(typeof(SPVcBridgeServices))) as IPVcRecipeManager;
            if (recipeService == null) { return -1;  }
            bool succeeds = recipeService.SetRecipeProperty(_recipe.Id, name, value);
            if (succeeds) { return 1; }
            else { return 0; }
        }

        public string RecipeName
        {
            get=> _recipeName;
            set
            {
                // This default error stays unless IsValidInputName replaces it with the length
                // message.
                string error = PVcRecipePkgStrRes.InvalidRecipeNameMessage;
                string recipeName = value;
                if (recipeName == null) { recipeName = string.Empty; }
                // Input is normalized first: null becomes empty and surrounding whitespace is
                // dropped, so " Mix01 " is stored and sent as "Mix01".
                recipeName = recipeName.Trim();
                if (_hasRecipe)
                {
                    // Invalid names throw before anything changes, and an empty trimmed name fails
                    // here too.
                    if (!IsValidInputName(recipeName, ref error, true))  { throw new Exception(error); }
                    // The runtime is only called when the name differs (case-sensitive
                    // comparison), so re-entering the same value just raises the notification.
                    if (string.Compare(recipeName, _recipeName) != 0)
                    {
                        _recipeName = recipeName;
                        if (SetRuntimeProperty("Name", recipeName) != 1) 
                        {
                            throw new Exception(error);
                        }
                    }
                }
                else
                {
                    // Without a recipe the value is discarded and the field forced empty.
                    // DeleteRecipe relies on this to blank the name without a runtime call.
                    _recipeName = "";
                }
                // Raised on every path that does not throw, even when nothing changed, so bound
                // controls re-read the stored value.
                NotifyPropertyChanged("RecipeName");
            }
        }

        public string RecipeFileName
        {
            get => _recipeFileName;
            set
            {   
                string error = PVcRecipePkgStrRes.InvalidFileNameMessage;
                string recipeFile = value;
                if (recipeFile == null) { recipeFile = string.Empty; }
                recipeFile = recipeFile.Trim();
                if (_hasRecipe)
                {
                    // Follows the same rules as the recipe name, except that an over-long value
                    // reports the file-name length message.
                    if (!IsValidInputName(recipeFile, ref error, false)) { throw new Exception(error); }
                    if (string.Compare(recipeFile, _recipeFileName) != 0)
                    {
                        _recipeFileName = recipeFile;
                        if (SetRuntimeProperty("FileName", recipeFile) != 1)
                        {
                            throw new Exception(error);
                        }
                    }
                }
                else
                {
                    _recipeFileName = "";
                }
                NotifyPropertyChanged("RecipeFileName");
            }
        }
        public string RecipeStatusTag
        {
            get => _recipeStatusTag;
            set
            {
                // There is no local validation here. The field only changes when the runtime
                // accepts the tag, and the notification still fires, so a rejected value is
                // replaced by the old one in bound controls.
                if (SetRuntimeProperty("StatusTag", value) == 1)
                {
                    _recipeStatusTag = value;
                }
                NotifyPropertyChanged("RecipeStatusTag");
            }
        }

        /// <summary>
        /// Validation on input name requirement
        /// </summary>
        /// <param name="name"></param>
        /// <param name="errorText"></param>
        /// <param name="isRecipeName"></param>
        /// <returns></returns>
        private bool IsValidInputName(string name, ref string errorText, bool isRecipeName)
        {
            // Empty input fails without touching errorText, so the caller's generic message is
            // used.
            if (name == string.Empty) { return false; }
            // The limit is 31 characters: a 31-character name passes this check, and a
            // 32-character one fails with the recipe-name or file-name length message.
            if (name.Length > 31)  
            {
                errorText = PVcRecipePkgStrRes.MaximumRecipeFileNameMessage;
                if (isRecipeName)
                    errorText = PVcRecipePkgStrRes.MaximumRecipeNameMessage;
                return false; 
            }
            // Each character must be an ASCII digit, an ASCII letter or one of $ ' @ ! ( ) _ , -
            // and anything else, including spaces and non-ASCII letters, fails at once. For
            // example, "Batch_01" passes and "Batch 01" fails on the space.
            for (int i = 0; i < name.Length; i++)
            {
                char ch = name[i];
                bool isNum = false;
                bool isSpecialChar = false;
                bool isLetter = false;
                if (ch == '0' || ch == '1' || ch == '2' || ch == '3' || ch == '4' || 
                    ch == '5' || ch == '6' || ch == '7' || ch == '8' || ch == '9')
                { isNum = true; }
                switch (ch)
                {
                    case '$':
                    case '\'':
                    case '@':
                    case '!':
                    case '(':
                    case ')':
                    case '_':
                    case ',':
                    case '-':
                        isSpecialChar = true;
                        break;
                    default:
                        break;
                }
                if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z'))
                { isLetter = true; }
                if (!isNum && !isSpecialChar && !isLetter) { return false; }
            }
            return true;
        }

        public List<string> AvailableStatusTags
        {
            get 
            {
                // Re-queries the tag manager on every read and returns the same shared list
                // instance.
                GetAvailableTags();
                return _statusTags;
            }
        }
        public BindingSource IngredientSource { get => _ingreBinding; }
        public List<string> DataTypes { get => _dataType;  }
        /// <summary>
        /// Exposes the live array, so callers can change slot state directly.
        /// </summary>
        public DataSetDispInfo[] DataSetDispInfo { get => _dsDispInfo; }

        /// <summary>
        /// Ask Recipe Controller to create a new recipe record
        /// </summary>
        public void CreateRecipe()
        {
            int recipeId;
            // Nothing changes locally when the runtime refuses to create a recipe.
            if (_recipeService.CreateRecipe(out recipeId))
            {
                _hasRecipe = true;
                // The new record replaces _recipe, and its fields are pushed to bound controls
                // before ingredients and datasets are loaded.
                _recipeService.GetRecipe(recipeId, out _recipe);
                _recipeName = _recipe.Name;
                _recipeFileName = _recipe.FileName;
                _recipeStatusTag = _recipe.StatusTag;
                NotifyPropertyChanged("RecipeName");
                NotifyPropertyChanged("RecipeFileName");
                NotifyPropertyChanged("RecipeStatusTag");
                // GetIngredients appends to the current list and claims free slots; it does not
                // clear either one first.
                GetIngredients();
            } 
        }

        /// <summary>
        /// Get the Ingredient objects from runtime recipe
        /// </summary>
        private void GetIngredients()
        {
            int ingreCount = _recipe.IngredientCount;
            int datasetCount = _recipe.DatasetCount;
            List<Ingredient> records = new List<Ingredient>();
            // Runtime ingredients are wrapped and appended in the order the service returns them.
            _recipeService.GetIngredients(_recipe.Id, out records);
            foreach (Ingredient item in records)
            {
                VMIngredient newItem = GetVMIngredient(item);
                _ingredients.Add(newItem);
            }
            List<Dataset> reDatasets = new List<Dataset>();
            _recipeService.GetDatasets(_recipe.Id, out reDatasets);
            // Datasets fill slots in the order returned, each taking the first free slot after the
            // previous dataset's slot. On a freshly built table, three datasets land in slots 0, 1
            // and 2 and keep the display orders 1, 2 and 3 set by InitRecipeInfo.
            int initIndex = 0;
            foreach (Dataset ds in reDatasets)
            {
                int id = ds.Id;
                string name = ds.Name;
                int i = AllocateDSDisplay(initIndex);
                // When no free slot remains, the dataset gets no display slot and initIndex is
                // left unchanged.
                if (i != -1)
                {
                    _dsDispInfo[i].DisplayName = name;
                    _dsDispInfo[i].Id = id;
                    initIndex = i + 1;
                }
            }
        }

        /// <summary>
        /// Search for an unused DSDispInfo and set InUse flag
        /// </summary>
        /// <returns></returns>
        private int AllocateDSDisplay(int init)
        {
            // Scans linearly from init and marks the found slot InUse before returning, so
            // consecutive calls hand out different slots. Returns -1 when every slot from init to
            // kDSLimit - 1 is taken.
            int returnIndex = -1;
            for (int i = init; i < kDSLimit; i++)
            {
                if (!_dsDispInfo[i].InUse) 
                {
                    returnIndex = i;
                    _dsDispInfo[i].InUse = true;
                    break; 
                }
            }
            return returnIndex;
        }

        /// <summary>
        /// Get the VMIngredient object from its runtime data object
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private VMIngredient GetVMIngredient(Ingredient item)
        {
            // Copies range, tag, id and data type from the runtime record; the DataType integer is
            // cast straight to IngredientDT.
            VMIngredient newItem = new VMIngredient(this, _recipe.Id, item.Name);
            newItem.SetMax(item.MaxValue);
            newItem.SetMin(item.MinValue);
            newItem.SetTag(item.Tag);
            newItem.Id = item.Id;
            newItem.SetDataType((IngredientDT)item.DataType);
            List<object> datasets = item.DatasetValues;
            // The j-th dataset value goes under the slot label built the same way as in
            // InitRecipeInfo, so the third value (j = 2) is stored under DATASET_03. Null values
            // are skipped, leaving that dataset unset.
            int j = 0;
            foreach (object obj in datasets)
            {
                string dsName = "DATASET_";
                if (j + 1 < 10) { dsName += "0" + (j + 1); }
                else { dsName += (j + 1); }
                if (obj != null) 
                {
                    newItem.setDataSetValue(dsName, obj);
                }
                j++;
            }
            return newItem;
        }

        public void DeleteRecipe()
        {
            // Local state below is cleared whatever DeleteRecipe returns.
            _recipeService.DeleteRecipe(_recipe.Id);
            // Clearing _hasRecipe first sends the name and file-name setters down their no-recipe
            // branch, so they blank the fields without validating or calling the runtime.
            _hasRecipe = false;
            this.RecipeName = "";
            this.RecipeFileName = "";
            // The status-tag setter still calls the runtime with _recipe.Id, so this must run
            // before _recipe is set to null below.
            this.RecipeStatusTag = "";
            _ingredients.Clear();
            // Slots are freed, but their display names and orders are left as they were.
            for (int i = 0; i < kDSLimit; i++)
            {
                _dsDispInfo[i].InUse = false;
            }
            _recipe = null;
        }

        /// <summary>
        /// Add a new ingredient to the end of the list
        /// </summary>
        public void AddIngredient()
        {
            int rank;
            // The service reports the new ingredient through rank, which is then used as the key
            // to read it back. If that read fails, no row is added locally.
            _recipeService.AddIngredient(_recipe.Id, out rank);
            Ingredient cell;
            if (_recipeService.GetIngredient(_recipe.Id, rank, out cell))
            {
                VMIngredient newItem = GetVMIngredient(cell);
                _ingredients.Add(newItem);
            }
        }

        /// <summary>
        /// Each record is a list of strings: 0 name, 1 tag, 2 data type, 3 minimum, 4 maximum, 5
        /// onward dataset values. Example: ["Flour", "T1", "Numeric", "0", "100", "5", "7"] gives
        /// min 0 and max 100, and puts "5" and "7" into the first two in-use datasets by display
        /// order.
        /// </summary>
        public void AddIngredients(List<List<string>> ingreRecords)
        {
            // Computed once, so every record maps its values to the same display-ordered datasets.
            List<DataSetDispInfo> dataSets = GetDSByDispOrder();
            foreach (List<string> item in ingreRecords)
            {
                // Stops once the list holds kDSLimit rows, counting rows already present; the
                // remaining records are ignored.
                if (_ingredients.Count >= kDSLimit) { return; }
                string name = string.Empty;
                string tags = string.Empty;
                string dataType = string.Empty;
                double? min = null;
                double? max = null;
                double temVal;
                int fieldsCount = item.Count;
                List<string> datasets = new List<string>();
                for (int i = 0; i < fieldsCount; i++)
                {
                    string field = item[i];
                    switch(i)
                    {
                        case 0:
                            name = field; break;
                        case 1:
                            tags = field; break;
                        case 2:
                            dataType = field;
                            // Any other type text, including an empty field, becomes "String".
                            if (dataType != "Numeric" && dataType != "String")
                            {
                                dataType = "String"; 
                            }
                            break;
                        case 3:
                            // Fields are read in index order, so the data type is already known
                            // here. For String rows, or when parsing fails, min and max stay null;
                            // parsing uses the current culture.
                            if (dataType != "Numeric") { break; }
                            if (double.TryParse(field, out temVal)) { min = temVal; }
                            break;
                        case 4:
                            if (dataType != "Numeric") { break; }
                            if (double.TryParse(field, out temVal)) { max = temVal; }
                            break;
                        default:
                            datasets.Add(field);
                            break;
                    }
                }
                int id;
                _recipeService.AddIngredient(_recipe.Id, out id);
                Ingredient cell;
                if (_recipeService.GetIngredient(_recipe.Id, id, out cell))
                {
                    VMIngredient newItem = new VMIngredient(this, _recipe.Id, name);
                    newItem.Id = id;
                    newItem.Name = name;
                    newItem.TagName = tags;
                    newItem.DataType = dataType;
                    newItem.MinValue = min;
                    newItem.MaxValue = max;
                    // Surplus values or surplus datasets are ignored: two values and three
                    // datasets fill only the first two datasets.
                    int count = dataSets.Count<=datasets.Count ? dataSets.Count : datasets.Count;
                    for (int k = 0; k < count; k++)
                    {
                        // Values are keyed by slot Name, not by DisplayName.
                        newItem.setDataSetValue(dataSets[k].Name, datasets[k]);
                    }
                    _ingredients.Add(newItem);
                }
            }
        }

        public void DeleteIngredients(List<VMIngredient> ingres)
        {
            foreach (VMIngredient item in ingres)
            {
                // A row leaves the list only when the runtime deletes it, so failed deletions stay
                // visible.
                if (_recipeService.DeleteIngredient(_recipe.Id, item.Id))
                {
                    _ingredients.Remove(item);
                }
            }
        }

        /// <summary>
        /// Add a dataset at the end of the dataset list and return its dispInfo object.
        /// </summary>
        /// <returns></returns>
        public DataSetDispInfo AddDataset()
        {
            DataSetDispInfo newDS = null;
            int dsId;
            // Returns null if the runtime refuses or if no slot is free.
            if (_recipeService.AddDataset(_recipe.Id, out dsId))
            {
                int order;
                // The dataset count after the add becomes the new dataset's DispOrder, placing it
                // last. With two datasets already shown, the new one gets order 3.
                _recipeService.GetDatasetCount(_recipe.Id, out order);
                Dataset rDataset;
                _recipeService.GetDataset(_recipe.Id, dsId, out rDataset);
                // Takes the lowest free slot, which may be one freed by an earlier delete, so slot
                // index and display order can differ.
                int i = AllocateDSDisplay(0);
                if (i != -1)
                {
                    _dsDispInfo[i].Id = dsId;
                    _dsDispInfo[i].DisplayName = rDataset.Name;
                    _dsDispInfo[i].DispOrder = order;
                    newDS = _dsDispInfo[i];
                }
            }
            return newDS;
        }

        /// <summary>
        /// Delete a dataset from the recipe
        /// </summary>
        /// <param name="dsname"></param>
        public void DelDataset(string dsname)
        {
            // dsname is matched against the slot Name, not the display name.
            for (int i = 0; i < kDSLimit; i++)
            {
                if (_dsDispInfo[i].Name == dsname)
                {
                    if (_recipeService.DeleteDataset(_recipe.Id, _dsDispInfo[i].Id))
                    {
                        // On success the slot's DisplayName is reset to its slot Name and the slot
                        // is freed. Each ingredient's value at the same index is blanked so a
                        // later reuse of the slot starts empty.
                        _dsDispInfo[i].DisplayName = dsname;
                        _dsDispInfo[i].InUse = false;
                        foreach(VMIngredient item in _ingredients)
                        {
                            item.DataSets[i].Value = "";
                        }
                    }
                    break;
                }
            }
            // Runs even when no slot matched or the runtime refused.
            PackDSDispOrder();
        }

        private void PackDSDispOrder()
        {
            // Renumbers in-use slots 1..n by slot index, not by their previous DispOrder. Example:
            // slots 0, 1 and 2 are in use with orders 1, 2 and 3; after slot 1 is freed, slots 0
            // and 2 become 1 and 2.
            int j = 1;
            for (int k = 0; k < kDSLimit; k++)
            {
                if (_dsDispInfo[k].InUse) { _dsDispInfo[k].DispOrder = j++; }
            }
        }

        /// <summary>
        /// Get the display order of a Dataset
        /// </summary>
        /// <param name="dsname"></param>
        /// <returns></returns>
        public int GetDSDisplayOrder(string dsname)
        {
            // 0 means not found, since display orders start at 1. The match does not check InUse.
            int foundOrder = 0;
            for (int i = 0; i < kDSLimit; i++)
            {
                if (_dsDispInfo[i].Name == dsname)
                {
                    foundOrder = _dsDispInfo[i].DispOrder;
                    break;
                }
            }
            return foundOrder;
        }

        /// <summary>
        /// Arrange the dataset by display order. The returned list contains only InUse objects.
        /// </summary>
        /// <returns></returns>
        private List<DataSetDispInfo> GetDSByDispOrder()
        {
            // Builds the list by insertion sort over the in-use slots, keyed on DispOrder.
            List<DataSetDispInfo> orderedDS = new List<DataSetDispInfo>();
            foreach (DataSetDispInfo disp in _dsDispInfo)
            {
                if (disp.InUse)
                {
                    InsertDSDispInOrder(orderedDS, disp);
                }
            }
            return orderedDS;
        }

        /// <summary>
        /// Insert a DataSetDispInfo object to an existing list at the correct spot.
        /// </summary>
        /// <param name="orderedDS"></param>
        /// <param name="dsDisp"></param>
        private void InsertDSDispInOrder(List<DataSetDispInfo> orderedDS, DataSetDispInfo dsDisp)
        {
            // Expects orderedDS to be ascending and inserts before the first element whose
            // DispOrder is larger. The checks against the first and last elements handle the ends
            // without scanning.
            if (orderedDS.Count == 0)
            {
                orderedDS.Add(dsDisp);
                return;
            }
            int count = orderedDS.Count;
            // compare the first and the last elements
            if (dsDisp.DispOrder < orderedDS[0].DispOrder)
            {
                orderedDS.Insert(0, dsDisp);
                return;
            }
            if (dsDisp.DispOrder > orderedDS[count - 1].DispOrder)
            {
                orderedDS.Add(dsDisp);
                return;
            }
            for (int i = 0; i < count; i++)
            {
                if (dsDisp.DispOrder < orderedDS[i].DispOrder)
                {
                    orderedDS.Insert(i, dsDisp);
                    return;
                }
            }
        }

        /// <summary>
        /// set display name for a dataset
        /// </summary>
        /// <param name="dsname"></param>
        public bool SetDatasetName(string dsname, string dispName, out string errorMsg)
        {
            // Returns false with a message only for validation failures.
            errorMsg = string.Empty;
            bool isValid;
            isValid = IsValidDataSetName(dispName);
            if (!isValid)
            {
                errorMsg = PVcRecipePkgStrRes.InvalidDSNameError;
                return false;
            }
            // A duplicate is another in-use slot already showing the same display name
            // (case-sensitive). Excluding the slot being renamed lets a name be re-saved
            // unchanged.
            IEnumerable<DataSetDispInfo> foundList = from element in this.DataSetDispInfo where element.DisplayName == dispName && element.InUse && element.Name != dsname select element;
            int foundCount = foundList.Count<DataSetDispInfo>();
            if (foundCount > 0)
            {
                errorMsg = PVcRecipePkgStrRes.DuplicateDSNameError;
                return false;
            }
            // When the runtime refuses the rename, DisplayName is left unchanged but the method
            // still returns true.
            for (int i = 0; i < kDSLimit; i++)
            {
                if (_dsDispInfo[i].Name == dsname)
                {
                    if (_recipeService.SetDatasetName(_recipe.Id, _dsDispInfo[i].Id, dispName))
                    {
                        _dsDispInfo[i].DisplayName = dispName;
                    }
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Allow space to be omitted in the name.
        /// </summary>
        /// <param name="dsName"></param>
        /// <returns></returns>
        public static bool IsValidDataSetName(string dsName)
        {
            // Null and empty are rejected first because the pattern's * would otherwise accept an
            // empty string.
            if (string.IsNullOrEmpty(dsName)) { return false; }
            bool isValid = true;
            // Allows ASCII letters, digits, underscore and hyphen only: "Batch-A_2" passes and
            // "Batch A" fails.
            Regex regex = new Regex(@"^[a-zA-Z0-9_-]*$");
            if (!regex.IsMatch(dsName))
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Returns the number of datasets have been created by user
        /// </summary>
        /// <returns></returns>
        public int DataSetCount()
        {
            // Counts in-use slots rather than asking the runtime.
            int count = 0;
            for (int i = 0; i < kDSLimit; i++)
            {
                if (_dsDispInfo[i].InUse) { count++; }
            }
            return count;
        }

        /// <summary>
        /// Returns the number of ingredients have created
        /// </summary>
        /// <returns></returns>
        public int IngredientCount()
        {
            return _ingredients.Count;
        }

        /// <summary>
        /// Builds one CRLF-terminated line per ingredient: name, tag and type separated by ", "
        /// followed by "Display: value " for each in-use dataset. Datasets appear in slot order,
        /// not display order.
        /// </summary>
        public string GetIngredientInfo()
        {
            string strPriKeys = "";
            foreach (VMIngredient ingreItem in _ingredients)
            {
                string ingreName = ingreItem.Name;
                string tagName = ingreItem.TagName;
                string ingreDataType = ingreItem.DataType;
                string datasets = "";
                for (int i = 0; i < kDSLimit; i++)
                {
                    if (_dsDispInfo[i].InUse)
                    {
                        // Slot index i doubles as the index into the ingredient's DataSets.
                        object value = ingreItem.DataSets[i].Value;
                        string name = _dsDispInfo[i].DisplayName;
                        datasets += name + ": " + value + " ";
                    }
                }
                strPriKeys += ingreName + ", " + tagName + ", " + ingreDataType + ", " + datasets + "\r\n";
            }
            return strPriKeys;
        }

        /// <summary>
        /// retrieves a line of ingredient data with the selected id. 
        /// columns are delimited by tab.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetIngreInfo(int id)
        {
            // Returns an empty string when no ingredient has this id.
            string strIngredient = "";
            foreach (VMIngredient ingreItem in _ingredients)
            {
                if (ingreItem.Id == id)
                {
                    string ingreName = ingreItem.Name;
                    string tagName = ingreItem.TagName;
                    string ingreDataType = ingreItem.DataType;
                    double? min = ingreItem.MinValue;
                    double? max = ingreItem.MaxValue;
                    // Dataset values follow display order and each one is followed by a tab, so
                    // the line ends with a tab, as in "Flour\tT1\tNumeric\t0\t100\t5\t7\t".
                    List<DataSetDispInfo> DSInfo = GetDSByDispOrder();
                    string datasets = "";
                    for (int i = 0; i < DSInfo.Count; i++)
                    {
                        object value = ingreItem.getDataSetValue(DSInfo[i].Name);
                        datasets += value + "\t";
                    }
                    // Min and max are written only for numeric rows, and a null bound formats as
                    // an empty column.
                    if (ingreItem.DataTypeValue == IngredientDT.Numeric)
                    {
                        strIngredient = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", ingreName, tagName, ingreDataType, min, max, datasets);
                    }
                    else
                    {
                        strIngredient = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", ingreName, tagName, ingreDataType, string.Empty, string.Empty, datasets);
                    }
                    break;
                }
            }
            return strIngredient;
        }

        /// <summary>
        /// refresh the vm on name update from runtime
        /// </summary>
        public void RefreshText()
        {
            // Only the recipe name, ingredient names and dataset display names are re-read.
            if (_recipe == null) { return; }//ok null.
            bool nameRefreshed = false;
            List<Recipe> records;
            if (_recipeService != null)
            {
                if (_recipeService.GetRecipes(out records))
                {
                    // The refresh only proceeds when the first runtime recipe is still the one
                    // loaded here; otherwise ingredients and datasets are left alone too.
                    if ((records.Count > 0) && (_recipe.Id == records[0].Id))
                    {
                        _recipe.Name = records[0].Name;
                        _recipeName = _recipe.Name;
                        NotifyPropertyChanged("RecipeName");
                        nameRefreshed = true;
                    }
                }
            }
            if (!nameRefreshed) { return; }

            List<Dataset> records2;
            for (int i = 0; i < _ingredients.Count; i++)
            {
                Ingredient cell;
                if (_recipeService != null)
                {
                    // Each ingredient is re-read by Id, and a failed read leaves its current name.
                    if (_recipeService.GetIngredient(_recipe.Id, _ingredients[i].Id, out cell))
                    {
                        _ingredients[i].SetName(cell.Name);
                    }
                }
            }

            if (_recipeService != null)
            {
                if (_recipeService.GetDatasets(_recipe.Id, out records2))
                {
                    var newList = from item in _dsDispInfo where item.InUse select item;
                    if (newList != null)
                    {
                        foreach (DataSetDispInfo dispInfo in newList)
                        {
                            // A slot takes the runtime name only when exactly one runtime dataset
                            // has its Id.
                            var foundDS = from item in records2 where item.Id == dispInfo.Id select item;
                            if (foundDS != null && foundDS.Count() == 1)
                            {
                                dispInfo.DisplayName = foundDS.First().Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// refresh the vm status tag on name update from runtime
        /// </summary>
        public void RefreshTagName()
        {
            // Follows the same flow as RefreshText, but for the status tag and each ingredient's
            // tag.
            if (_recipe == null) { return; }//ok null.
            bool tagRefreshed = false;
            List<Recipe> records;
            if (_recipeService != null)
            {
                if (_recipeService.GetRecipes(out records))
                {
                    if ((records.Count > 0) && (_recipe.Id == records[0].Id))
                    {
                        _recipe.StatusTag = records[0].StatusTag;
                        _recipeStatusTag = _recipe.StatusTag;
                        NotifyPropertyChanged("RecipeStatusTag");
                        tagRefreshed = true;
                    }
                }
            }
            if (!tagRefreshed) { return; }
            for (int i = 0; i < _ingredients.Count; i++)
            {
                Ingredient cell;
                if (_recipeService != null)
                {
                    if (_recipeService.GetIngredient(_recipe.Id, _ingredients[i].Id, out cell))
                    {
                        _ingredients[i].SetTag(cell.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// See https://msdn.microsoft.com/en-us/library/ms229614.aspx
        /// </summary>
        #region Implement_Interface

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// No event is raised when nothing has subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {

                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Implement IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Only the binding source is released. Repeated calls find it null and do nothing.
            if (!disposing) { return; }
            if (_ingreBinding != null)
            {
                _ingreBinding.Dispose();
                _ingreBinding = null;
            }
        }
        #endregion
    }
}
