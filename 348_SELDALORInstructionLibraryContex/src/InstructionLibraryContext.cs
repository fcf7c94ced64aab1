/*
 * Presents a WPF instruction library as category tabs with a filtered instruction list, and keeps
 * favorites and tab order in per-moniker user settings. Instructions come from a library or a
 * plain sequence. The Instructions setter validates them and rebuilds a name-keyed cache and a
 * category list, with Favorites always first. Categories and instructions are exposed as
 * collection views whose filter callbacks read the current Filter, the selected category and the
 * favorites cache, and any change of selected category rebuilds the instruction view. Drag
 * reorders arrive through CategoryOrder and InstructionsOrder and are written to the settings,
 * whose change events re-sort the tabs or refill Favorites.
 */
namespace SELDALOR.InstructionLibrary.Context
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Collections.ObjectModel;

    using SELDALOR.InstructionLibrary.Interop;
    using SELDALOR.InstructionLibrary.Globalization;
    using SELDALOR.Logger;
    using ZalveLia.Workbench.Wpf;
    using System.Text;

    /// <summary>
    /// Instances must be disposed to unhook from the library and settings events. After disposal,
    /// the filter callbacks show nothing and the favorites commands can't execute.
    /// </summary>
    public class InstructionLibraryContext : ObservableObject, IDisposable
    {
        /// <summary>
        /// The logger is created on first use for the declaring type and cached in the static
        /// field, so all instances share one logger.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                return logger ?? (logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        private static CCWLogger logger;

        // the key of the dictionary will be the category name.
        private Dictionary<string, List<IInstruction>> instructionsCache;

        #region Initialization

        /// <summary>
        /// The Filter getter treats null as empty. The setter compares ordinally, so a change of
        /// letter case alone still refreshes the views.
        /// </summary>
        private string filter = string.Empty;
        private ICategory selectedCategory = null;
        private IInstruction selectedInstruction = null;
        private List<IInstruction> instructions = null;
        private IUserSettings defaultUserSettings = null;
        private IUserSettings currentUserSettings = null;
        /// <summary>
        /// Instructions in this category can't be added to favorites. With no filter, its tab is
        /// shown only if it holds at least one non-ghost instruction.
        /// </summary>
        private const string UserDefinedCategoryName = "(User defined)";
        /// <summary>
        /// Serves both as the cache key and as the category Name, so a library category with
        /// exactly this name would collide with it when the cache is built.
        /// </summary>
        private const string FavoritesCategoryName = "Favorites";
        private List<ICategory> categoriesList;
        private List<object> categoryOrder;
        private List<object> instructionsOrder;

        /// <summary>
        /// The code compares SelectedCategory with this instance through Equals to tell whether the
        /// Favorites tab is selected. The Favorites entry in categoriesList is a separate Category
        /// instance, so the comparison depends on how Category defines equality.
        /// </summary>
        private readonly ICategory favoritesCategory = new Category()
        {
            Name = FavoritesCategoryName,
            LocalizedName = ResInstructionLibrary.FavoritesCategoryName
        };

        /// <summary>
        /// Order matters here. The Instructions setter builds the cache, InitDefaultUserSettings
        /// may hand that cache to new settings, and RestoreUserSettings then applies the saved
        /// favorites and tab order, which also creates the category view and picks the first tab. A
        /// null result from GetInstructions yields an empty list.
        /// </summary>
        public InstructionLibraryContext(string moniker, ILanguageInstructionLibrary lib)
        {
            Logger.DebugFormat("Create instruction library context for moniker: {0}", moniker);
            if (moniker == null)
            {
                throw new ArgumentNullException("moniker");
            }
            if (lib == null)
            {
                throw new ArgumentNullException("lib");
            }

            this.Moniker = moniker;
            this.Library = lib;

            this.Library.Updated += this.OnLibraryUpdated;
            var validateInstructions = this.Library.GetInstructions();
            this.Instructions = validateInstructions != null ? validateInstructions.ToList() : new List<IInstruction>();
            this.InitDefaultUserSettings();
            this.RestoreUserSettings();
            // Only this constructor turns the search box on; the sequence-based one leaves it off.
            this.IsSearchBoxVisible = true;
        }

        /// <summary>
        /// Without a library, FixedCategoryCount is always int.MaxValue. Every category then counts
        /// as fixed, so saved or dragged tab orders never change the order. Null instructions give
        /// an empty list.
        /// </summary>
        public InstructionLibraryContext(string moniker, IEnumerable<IInstruction> instructions)
        {
            Logger.DebugFormat("Create instruction library context for moniker: {0}", moniker);
            if (moniker == null)
            {
                throw new ArgumentNullException("moniker");
            }

            this.Moniker = moniker;
            this.Instructions = instructions != null ? instructions.ToList() : new List<IInstruction>();
            this.InitDefaultUserSettings();
            this.RestoreUserSettings();
        }

        /// <summary>
        /// Favorites are restored before the tab order. The first tab selection, made while the
        /// order is applied, therefore builds its view with the Favorites list already filled.
        /// </summary>
        private void RestoreUserSettings()
        {
            this.RestoreFavoriteInstructions();
            this.RestoreOrderedCategoryList();
        }

        /// <summary>
        /// Drops null entries and those with a blank Name or CategoryName, so later code can use
        /// both without null checks. Null input gives null.
        /// </summary>
        private static List<IInstruction> GetValidateInstructions(IEnumerable<IInstruction> instructions)
        {
            if (instructions != null)
            {
                return instructions.Where(item => item != null && !string.IsNullOrWhiteSpace(item.Name) && !string.IsNullOrWhiteSpace(item.CategoryName)).ToList();
            }

            return null;
        }

        /// <summary>
        /// Subscribes to the category order event and applies the saved favorites. Unsubscribing
        /// first keeps a single handler when settings are restored again, as the
        /// CurrentUserSettings setter does.
        /// </summary>
        private void RestoreFavoriteInstructions()
        {
            if (this.CurrentUserSettings == null)
            {
                return;
            }

            this.CurrentUserSettings.CategoryListOrderChanged -= this.OnCategoryListOrderChanged;
            this.CurrentUserSettings.CategoryListOrderChanged += this.OnCategoryListOrderChanged;
            this.SetFavoriteInstructions(this.CurrentUserSettings.FavoriteInstructions);
        }

        /// <summary>
        /// Hooks the favorites change event with the same remove-then-add guard, then applies the
        /// saved tab order and chooses the initial tab.
        /// </summary>
        private void RestoreOrderedCategoryList()
        {
            if (this.CurrentUserSettings == null)
            {
                return;
            }

            this.CurrentUserSettings.FavoriteInstructionsChanged -= this.OnFavoriteInstructionsChanged;
            this.CurrentUserSettings.FavoriteInstructionsChanged += this.OnFavoriteInstructionsChanged;
            this.SetCategoryListOrder(this.CurrentUserSettings.CategoryListWithOrder);
            // The first saved category becomes the initial tab. If the saved list is missing, empty
            // or names an unknown category, the current or first visible tab is kept.
            var savedOrder = this.CurrentUserSettings.CategoryListWithOrder;
            // The final fallback reads CategoriesViewSource, which creates the view on first
            // access.
            var savedFirst = savedOrder != null ? this.FindCategory(savedOrder.FirstOrDefault()) : null;
            this.SelectedCategory = savedFirst ?? this.SelectedCategory ?? this.CategoriesViewSource.OfType<ICategory>().FirstOrDefault();
        }

        /// <summary>
        /// Exact, case-sensitive match on the unlocalized Name. It returns null for a null or
        /// unknown name.
        /// </summary>
        private ICategory FindCategory(string name)
        {
            return this.categoriesList.FirstOrDefault(c => c.Name.Equals(name, StringComparison.Ordinal));
        }

        /// <summary>
        /// Rebuilds from the library. The Instructions setter replaces the cache and
        /// categoriesList, and clearing categoriesViewSource makes the next access create a view
        /// over the new list. The saved order is then applied to that view.
        /// </summary>
        private void OnLibraryUpdated(object sender, EventArgs e)
        {
            var prevCategory = this.SelectedCategory;
            var validateInstructions = this.Library.GetInstructions();
            this.Instructions = validateInstructions != null ? validateInstructions.ToList() : new List<IInstruction>();
            this.categoriesViewSource = null;
            this.SetCategoryListOrder(this.CurrentUserSettings.CategoryListWithOrder);
            // Clearing the selection first forces the SelectedCategory setter to rebuild the
            // instruction view, because the setter ignores a value equal to the current one. The
            // previous tab is kept only if the new view still contains it.
            this.SelectedCategory = null;
            this.SelectedCategory = (prevCategory != null && this.CategoriesViewSource.Contains(prevCategory)) ? prevCategory : this.CategoriesViewSource.OfType<ICategory>().FirstOrDefault();

            // Reapplies the saved favorite names in their saved order, or the default favorites
            // when none are saved. FixedCategoryCount is raised so that bindings reread the
            // library's fixed group count.
            this.SetFavoriteInstructions(this.CurrentUserSettings.FavoriteInstructions);
            this.NotifyPropertyChanged(() => this.FixedCategoryCount);
        }

        /// <summary>
        /// Key for this context's settings in the shared provider; it is never null after
        /// construction.
        /// </summary>
        public string Moniker { get; private set; }
        private ILanguageInstructionLibrary Library { get; set; }

        /// <summary>
        /// While this is true, the CategoryOrder setter saves the order, and
        /// OnCategoryListOrderChanged ignores order changes.
        /// </summary>
        public bool IsDraggingTabItem { get; set; }
        public bool IsDraggingInstructionItem { get; set; }

        /// <summary>
        /// Order before a drag starts. A new CategoryOrder is saved only when it differs from this
        /// list.
        /// </summary>
        public List<object> PreCategoryOrder { get; set; }

        /// <summary>
        /// The setter always stores the bound order, but saves it only during a tab drag that
        /// changed something. Fixed tabs keep their positions from categoriesList, and the dragged
        /// categories follow in their new order. Example: with FixedCategoryCount 2 and
        /// categoriesList [Favorites, A, B, C], dropping to [Favorites, C, A, B] saves [Favorites,
        /// A, C, B], because A is fixed.
        /// </summary>
        public List<object> CategoryOrder
        {
            get
            {
                return this.categoryOrder;
            }

            set
            {
                this.categoryOrder = value;
                if (!this.IsDraggingTabItem)
                {
                    return;
                }

                var pre = this.PreCategoryOrder;
                var curr = this.categoryOrder;
                if (pre == null || curr == null || pre.SequenceEqual(curr))
                {
                    return;
                }

                List<ICategory> categoryList = new List<ICategory>();
                for (int index = 0; index < this.FixedCategoryCount && this.categoriesList.Count > index; index++)
                {
                    categoryList.Add(this.categoriesList[index]);
                }
                foreach (var cat in curr.OfType<ICategory>().Where(cat => !categoryList.Contains(cat)))
                {
                    categoryList.Add(cat);
                }
                if (this.CurrentUserSettings != null)
                {
                    this.CurrentUserSettings.CategoryListWithOrder = categoryList.Select(c => c.Name).ToList();
                }
                else
                {
                    this.OnCategoryListOrderChanged(this,
                        new ListChangedEventArgs(pre.OfType<ICategory>().Select(c => c.Name).ToList(),
                                                 categoryList.Select(c => c.Name).ToList()));
                }

                // The log entry lists each category by its ToString text, separated by " # ".
                var orders = new StringBuilder("Group Order is changed from UI, new order:");
                categoryList.ForEach(c => { orders.Append(c + " # "); });

                Logger.Debug(orders);
            }
        }

        /// <summary>
        /// Favorites order before an instruction drag starts, compared with the new order before
        /// anything is saved.
        /// </summary>
        public List<object> PreInstructionsOrder { get; set; }

        /// <summary>
        /// Only a drag inside the Favorites tab is saved. The dropped order's instruction names
        /// replace the stored favorites list, so Favorites keeps the order the user dropped the
        /// instructions in.
        /// </summary>
        public List<object> InstructionsOrder
        {
            get
            {
                return this.instructionsOrder;
            }

            set
            {
                this.instructionsOrder = value;
                if (!this.IsDraggingInstructionItem || !Equals(this.SelectedCategory, this.favoritesCategory))
                {
                    return;
                }

                var pre = this.PreInstructionsOrder;
                var curr = this.instructionsOrder;
                if (pre == null || curr == null || pre.SequenceEqual(curr))
                {
                    return;
                }

                if (this.CurrentUserSettings != null)
                {
                    this.CurrentUserSettings.FavoriteInstructions = curr.OfType<IInstruction>().Select(i => i.Name).ToList();
                }
                else
                {
                    this.OnFavoriteInstructionsChanged(this,
                        new ListChangedEventArgs(pre.OfType<IInstruction>().Select(i => i.Name).ToList(),
                                                 curr.OfType<IInstruction>().Select(i => i.Name).ToList()));
                }

                var orders = new StringBuilder("Favorite Instruction Order is changed from UI, new order:");
                curr.OfType<IInstruction>().Select(i => i.Name).ToList().ForEach(c => { orders.Append(c + " # "); });

                Logger.Debug(orders);
            }
        }

        /// <summary>
        /// Created lazily by the getter. Set it back to null to force a new view over a replaced
        /// categoriesList.
        /// </summary>
        private ListCollectionView categoriesViewSource;

        /// <summary>
        /// The first read builds the view, applies the category filter and selects the first
        /// visible tab, so reading this can change SelectedCategory.
        /// </summary>
        public ListCollectionView CategoriesViewSource
        {
            get
            {
                if (this.categoriesViewSource == null)
                {
                    this.InitCategoryViewSource();
                }

                return this.categoriesViewSource;
            }

            set
            {
                this.categoriesViewSource = value;
                this.NotifyPropertyChanged(() => this.CategoriesViewSource);
            }
        }

        /// <summary>
        /// Each real change to a cached category replaces InstructionsViewSource with a view over a
        /// new list for that category. A null category, or one missing from the cache, only updates
        /// the property.
        /// </summary>
        public ICategory SelectedCategory
        {
            get { return this.selectedCategory; }

            set
            {
                if (Equals(this.selectedCategory, value))
                {
                    return;
                }

                this.selectedCategory = value;

                if (this.SelectedCategory != null && this.instructionsCache.ContainsKey(this.SelectedCategory.Name))
                {
                    if (this.InstructionsViewSource != null)
                    {
                        // Detaching the old view stops it tracking the list it was built on before
                        // it is replaced.
                        this.InstructionsViewSource.DetachFromSourceCollection();
                    }
                    // Outside Favorites, pinned instructions from every category come first,
                    // followed by the category's own instructions not already listed. Example:
                    // with X pinned in B and tab A holding [Y, X], tab A's list is [X, Y].
                    var instructionsUnderCategory = this.Instructions.Where(instruction => instruction.IsPined && !Equals(this.SelectedCategory, this.favoritesCategory)).ToList();
                    instructionsUnderCategory.AddRange(this.instructionsCache[this.SelectedCategory.Name].Where(instruction => !instructionsUnderCategory.Contains(instruction)));
                    // A new list gets its own default view, so the filter set here applies only to
                    // this tab's view.
                    var view = CollectionViewSource.GetDefaultView(instructionsUnderCategory) as CollectionView;
                    if (view != null)
                    {
                        view.Filter = this.InstructionShownCallback;
                    }

                    this.InstructionsViewSource = view;
                    this.CanInstructionMoveOrder = string.IsNullOrEmpty(this.Filter) && Equals(this.SelectedCategory, this.favoritesCategory);
                }

                this.NotifyPropertyChanged(() => this.SelectedCategory);
            }
        }

        /// <summary>
        /// The setter drops invalid entries and rebuilds the cache and category list. Views and
        /// favorites are not refreshed here; callers do that themselves, as OnLibraryUpdated does.
        /// </summary>
        public List<IInstruction> Instructions
        {
            get
            {
                return this.instructions;
            }

            private set
            {
                this.instructions = GetValidateInstructions(value);
                if (this.instructions != null)
                {
                    this.instructions = this.instructions.Where(item => !string.IsNullOrWhiteSpace(item.Name) && !string.IsNullOrWhiteSpace(item.CategoryName)).ToList();
                }
                this.InitializeInstructionsCache();
            }
        }

        private CollectionView instructionsViewSource = null;

        public CollectionView InstructionsViewSource
        {
            get
            {
                return this.instructionsViewSource;
            }

            set
            {
                this.instructionsViewSource = value;
                this.NotifyPropertyChanged(() => this.InstructionsViewSource);
            }
        }

        public IInstruction SelectedInstruction
        {
            get { return this.selectedInstruction; }
            set
            {
                if (Equals(this.selectedInstruction, value))
                {
                    return;
                }

                this.selectedInstruction = value;
                this.NotifyPropertyChanged(() => this.SelectedInstruction);
            }
        }

        private IInstruction itemUnderMouse = null;

        /// <summary>
        /// Also raises InstructionCommandList, so bound menus fetch new commands whose CanExecute
        /// checks see the newly hovered item.
        /// </summary>
        public IInstruction ItemUnderMouse
        {
            get
            {
                return this.itemUnderMouse;
            }

            set
            {
                this.itemUnderMouse = value;
                this.NotifyPropertyChanged(() => this.InstructionCommandList);
                this.NotifyPropertyChanged(() => this.ItemUnderMouse);
            }
        }

        /// <summary>
        /// Setting a different filter refreshes both views. It then reselects the current tab, or
        /// the first visible one, to rebuild the instruction view and recompute
        /// CanInstructionMoveOrder.
        /// </summary>
        public string Filter
        {
            get
            {
                return this.filter ?? string.Empty;
            }

            set
            {
                if (string.Equals(this.filter, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.filter = value;
                this.NotifyPropertyChanged(() => this.Filter);
                // FixedCategoryCount depends on the filter, so bindings must reread it.
                this.NotifyPropertyChanged(() => this.FixedCategoryCount);
                this.InstructionsViewSource.Refresh();
                this.CategoriesViewSource.Refresh();
                var category = this.SelectedCategory;
                this.SelectedCategory = null;
                this.SelectedCategory = category ?? this.CategoriesViewSource.OfType<ICategory>().FirstOrDefault();
            }
        }

        /// <summary>
        /// One more than the library's fixed groups, because Favorites always comes first. Example:
        /// FixedGroupCount 2 gives 3, so Favorites and the next two categories can't be moved.
        /// While a filter is active, or without a library, int.MaxValue makes every tab fixed.
        /// </summary>
        public int FixedCategoryCount
        {
            get
            {
                return string.IsNullOrEmpty(this.Filter) && this.Library != null ? this.Library.FixedGroupCount + 1: int.MaxValue;
            }
        }

        /// <summary>
        /// Falls back to the per-moniker default settings, so setting null reverts to the defaults.
        /// The setter unhooks the handlers from whichever settings were in effect.
        /// RestoreUserSettings then hooks the new settings and reapplies their favorites and tab
        /// order.
        /// </summary>
        public IUserSettings CurrentUserSettings
        {
            get
            {
                return this.currentUserSettings ?? this.defaultUserSettings;
            }
            set
            {
                if (this.CurrentUserSettings != null)
                {
                    this.CurrentUserSettings.CategoryListOrderChanged -= this.OnCategoryListOrderChanged;
                    this.CurrentUserSettings.FavoriteInstructionsChanged -= this.OnFavoriteInstructionsChanged;
                }
                this.currentUserSettings = value;
                this.RestoreUserSettings();
            }
        }

        private bool canInstructionMoveOrder;
        public bool CanInstructionMoveOrder
        {
            get
            {
                return this.canInstructionMoveOrder;
            }

            set
            {
                if (this.canInstructionMoveOrder != value)
                {
                    this.canInstructionMoveOrder = value;
                    this.NotifyPropertyChanged(() => this.CanInstructionMoveOrder);
                }
            }
        }

        public bool IsSearchBoxVisible
        {
            get
            {
                return this.isSearchBoxVisible;
            }

            set
            {
                if (this.isSearchBoxVisible != value)
                {
                    this.isSearchBoxVisible = value;
                    this.NotifyPropertyChanged(() => this.IsSearchBoxVisible);
                }
            }
        }

        private bool isSearchBoxVisible;

        /// <summary>
        /// Built anew on every read, so each menu gets fresh command objects that check the current
        /// ItemUnderMouse.
        /// </summary>
        public ObservableCollection<MenuCommand> InstructionCommandList
        {
            get
            {
                return new ObservableCollection<MenuCommand> 
                { 
                    new MenuCommand() { Name = ResInstructionLibrary.Add2FavoritesCmdName, Command = this.Add2FavoriatesCommand },
                    new MenuCommand() { Name = ResInstructionLibrary.RemoveFromFavoritesCmdName, Command = this.RemoveFromFavoriatesCommand }
                };
            }
        }

        private ObservableCollection<MenuCommand> tabCommandList;
        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public ObservableCollection<MenuCommand> TabCommandList
        {
            get
            {
                return this.tabCommandList ?? (this.tabCommandList = new ObservableCollection<MenuCommand> 
                { 
                    new MenuCommand() { Name = ResInstructionLibrary.RestoreTabOrderCmdName, Command = this.ResetCategoryOrderCommand }
                });
            }
        }

        /// <summary>
        /// Executable only for a hovered instruction that isn't yet in Favorites and isn't from the
        /// user-defined category. A new command object is returned on each read.
        /// </summary>
        public ICommand Add2FavoriatesCommand
        {
            get
            {
                return new SimpleCommand(p => !this.disposed && this.ItemUnderMouse != null &&
                                                       !this.instructionsCache[FavoritesCategoryName].Contains(this.ItemUnderMouse)
                                                        && !string.Equals(this.ItemUnderMouse.CategoryName, UserDefinedCategoryName, StringComparison.Ordinal),
                                                _ => this.AddInstructionToFavoritesCategory(this.ItemUnderMouse));
            }
        }

        /// <summary>
        /// Executable only while the hovered instruction is in the Favorites list.
        /// </summary>
        public ICommand RemoveFromFavoriatesCommand
        {
            get
            {
                return new SimpleCommand(p => !this.disposed && this.ItemUnderMouse != null &&
                                                        this.instructionsCache[FavoritesCategoryName].Contains(this.ItemUnderMouse),
                                                _ => this.RemoveInstructionFromFavoritesCategory(this.ItemUnderMouse));
            }
        }

        private ICommand resetCategoryOrderCommand = null;
        /// <summary>
        /// Always executable. It calls Reset on the settings in effect and does nothing when there
        /// are none.
        /// </summary>
        public ICommand ResetCategoryOrderCommand
        {
            get
            {
                return this.resetCategoryOrderCommand ?? (this.resetCategoryOrderCommand = new SimpleCommand(p => true, _ =>
                    {
                        if (this.CurrentUserSettings != null)
                        {
                            this.CurrentUserSettings.Reset();
                        }
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds both the cache and categoriesList from Instructions. Favorites is inserted
        /// first in both, filled from the stored names. Each distinct CategoryName then adds one
        /// cache entry and one Category, whose LocalizedName comes from the group's first
        /// instruction. A category named exactly Favorites would make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private void InitializeInstructionsCache()
        {
            this.instructionsCache = new Dictionary<string, List<IInstruction>> 
            {
                { FavoritesCategoryName, this.GetFavoriteInstructionsFromSetting() }
            };

            this.categoriesList = new List<ICategory> { new Category() { Name = FavoritesCategoryName, LocalizedName = ResInstructionLibrary.FavoritesCategoryName } };
            foreach (var groupable in this.Instructions.GroupBy(item => item.CategoryName))
            {
                if (string.IsNullOrWhiteSpace(groupable.Key))
                {
                    throw new NullReferenceException("Category should not be null or empty.");
                }

                this.instructionsCache.Add(groupable.Key, groupable.ToList());
                this.categoriesList.Add(new Category() { Name = groupable.Key, LocalizedName = groupable.First().CategoryDisplayName });
            }
        }

        /// <summary>
        /// Returns favorites in Instructions order rather than stored order, listing each
        /// instruction once. With no settings or no stored list, the result is empty. During
        /// construction the settings aren't loaded yet, so the list stays empty until
        /// SetFavoriteInstructions runs.
        /// </summary>
        private List<IInstruction> GetFavoriteInstructionsFromSetting()
        {
            var ret = new List<IInstruction>();
            if (this.CurrentUserSettings == null)
            {
                return ret;
            }

            var favorites = this.CurrentUserSettings.FavoriteInstructions;
            if (favorites != null)
            {
                ret.AddRange(this.Instructions.Where(instruction => favorites.Any(favorite => instruction.Name.Equals(favorite, StringComparison.Ordinal))));
            }

            return ret;
        }

        /// <summary>
        /// Appends to the end of the Favorites list, then writes every favorite name back to the
        /// settings. Nothing happens after disposal or for null.
        /// </summary>
        private void AddInstructionToFavoritesCategory(IInstruction instruction)
        {
            if (this.disposed || instruction == null)
            {
                return;
            }

            Logger.DebugFormat("Add favorites: {0}", instruction.Name);
            this.instructionsCache[FavoritesCategoryName].Add(instruction);
            if (this.CurrentUserSettings != null)
            {
                this.CurrentUserSettings.FavoriteInstructions = this.instructionsCache[FavoritesCategoryName].Select(item => item.Name).ToList();
            }
        }

        /// <summary>
        /// List.Remove takes out only the first matching entry; the remaining names are then saved.
        /// </summary>
        private void RemoveInstructionFromFavoritesCategory(IInstruction instruction)
        {
            if (this.disposed || instruction == null)
            {
                return;
            }

            Logger.DebugFormat("Remove favorites: {0}", instruction.Name);
            this.instructionsCache[FavoritesCategoryName].Remove(instruction);
            if (this.CurrentUserSettings != null)
            {
                this.CurrentUserSettings.FavoriteInstructions = this.instructionsCache[FavoritesCategoryName].Select(item => item.Name).ToList();
            }
        }

        /// <summary>
        /// Settings are shared per moniker through the singleton provider. The first context for a
        /// moniker creates them with this context's cache, and later contexts reuse them. This must
        /// run after the cache is built.
        /// </summary>
        private void InitDefaultUserSettings()
        {
            if (Singleton<UserSettingsProvider>.Instance.GetUserSettings(this.Moniker) == null)
            {
                Singleton<UserSettingsProvider>.Instance.AddUserSettings(this.Moniker, new UserSettings(this.Moniker, this.instructionsCache, Singleton<UserSettingsProvider>.Instance.UserSettingsStore));
            }

            this.defaultUserSettings = Singleton<UserSettingsProvider>.Instance.GetUserSettings(this.Moniker);
        }

        /// <summary>
        /// Applies a tab order that changed in the settings. It does nothing during a tab drag, or
        /// when the new list is null or equal to the previous one. Reselecting afterwards rebuilds
        /// the instruction view.
        /// </summary>
        private void OnCategoryListOrderChanged(object sender, ListChangedEventArgs e)
        {
            if (this.IsDraggingTabItem)
            {
                return;
            }

            var prevList = e.PreviousList;
            var currList = e.NewList;
            if (currList != null)
            {
                if (prevList == null || !currList.SequenceEqual(prevList))
                {
                    this.SetCategoryListOrder(currList);
                    var category = this.SelectedCategory;
                    this.SelectedCategory = null;
                    this.SelectedCategory = category ?? this.CategoriesViewSource.OfType<ICategory>().FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Builds the full sort order and installs a CategoryOrderComparer over it. The order is
        /// the first FixedCategoryCount cache keys as enumerated, then saved names not yet listed,
        /// then the remaining keys. Example: keys [Favorites, A, B, C], count 2 and saved [C,
        /// Favorites] give [Favorites, A, C, B]. A null saved list leaves the sort unchanged.
        /// Reading CategoriesViewSource here may create the view.
        /// </summary>
        private void SetCategoryListOrder(List<string> categoryListOrder)
        {
            if (categoryListOrder == null)
            {
                return;
            }

            List<string> reorderList = new List<string>();
            var keyList = this.instructionsCache.Keys.ToList();
            for (int index = 0; index < this.FixedCategoryCount && keyList.Count > index; index++)
            {
                reorderList.Add(keyList[index]);
            }

            foreach (var cat in categoryListOrder.Where(cat => !reorderList.Contains(cat)))
            {
                reorderList.Add(cat);
            }

            reorderList.AddRange(keyList.Where(cat => !reorderList.Contains(cat)));
            this.CategoriesViewSource.CustomSort = new CategoryOrderComparer(reorderList);
        }

        /// <summary>
        /// Only the new list is used. A null list restores the default favorites.
        /// </summary>
        private void OnFavoriteInstructionsChanged(object sender, ListChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var currList = e.NewList;
            this.SetFavoriteInstructions(currList);
        }

        /// <summary>
        /// Replaces the Favorites list. Stored names are resolved in stored order to the first
        /// instruction with that exact name, and unknown names are dropped. A null list means
        /// nothing is stored and selects the IsDefaultFavorite instructions, while an empty list
        /// means no favorites. The view is rebuilt only when the Favorites tab is selected.
        /// </summary>
        private void SetFavoriteInstructions(List<string> favoriteInstructions)
        {
            if (!this.instructionsCache.ContainsKey(FavoritesCategoryName))
            {
                this.instructionsCache.Add(FavoritesCategoryName, null);
            }

            this.instructionsCache[FavoritesCategoryName] = new List<IInstruction>();
            if (favoriteInstructions != null)
            {
                foreach (var instruction in favoriteInstructions.Select(item => this.Instructions.FirstOrDefault(instruction => instruction.Name.Equals(item, StringComparison.Ordinal))).Where(favoriteInstruction => favoriteInstruction != null))
                {
                    this.instructionsCache[FavoritesCategoryName].Add(instruction);
                }
            }
            else
            {
                foreach (var instruction in this.instructions.Where(instruction => instruction.IsDefaultFavorite))
                {
                    this.instructionsCache[FavoritesCategoryName].Add(instruction);
                }
            }

            if (!Equals(this.SelectedCategory, this.favoritesCategory))
            {
                return;
            }

            var category = this.SelectedCategory;
            this.SelectedCategory = null;
            this.SelectedCategory = category ?? this.CategoriesViewSource.OfType<ICategory>().FirstOrDefault();
        }

        /// <summary>
        /// Must run after InitializeInstructionsCache. The view is the default view over
        /// categoriesList, so replacing that list requires clearing categoriesViewSource.
        /// </summary>
        private void InitCategoryViewSource()
        {
            if (this.instructionsCache == null)
            {
                throw new Exception("The instruction cache is not initialized yet.");
            }

            this.CategoriesViewSource = CollectionViewSource.GetDefaultView(this.categoriesList) as ListCollectionView;
            this.CategoriesViewSource.Filter = this.CategoryShownCallback;
            this.SelectedCategory = this.categoriesViewSource.OfType<ICategory>().FirstOrDefault();
        }

        /// <summary>
        /// Decides visibility in the current instruction view. On Favorites, only instructions in
        /// the Favorites list show; elsewhere, pinned instructions from other categories are hidden
        /// while a filter is active. Every remaining instruction must also match the filter.
        /// </summary>
        private bool InstructionShownCallback(object obj)
        {
            var instruction = obj as IInstruction;
            if (this.disposed || instruction == null || this.SelectedCategory == null)
            {
                return false;
            }

            if (Equals(this.favoritesCategory, this.SelectedCategory))
            {
                if (!this.instructionsCache[FavoritesCategoryName].Contains(instruction))
                {
                    return false;
                }
            }
            else if (instruction.IsPined && !instruction.CategoryName.Equals(this.SelectedCategory.Name) && !string.IsNullOrEmpty(this.Filter))
            {
                return false;
            }

            return IsInstructionMatchFilter(instruction, this.Filter);
        }

        /// <summary>
        /// Ghost instructions, detected by type name, never match. An empty filter matches every
        /// other instruction. Otherwise a case-insensitive substring in the name, display name,
        /// tooltip or any keyword is enough; for example, filter "mov" matches Name "MOVE".
        /// </summary>
        private static bool IsInstructionMatchFilter(IInstruction instruction, string filter)
        {
            if (instruction == null)
            {
                throw new ArgumentNullException("instruction");
            }

            if (instruction.GetType().Name.Contains("GhostInstruction"))
            {
                return false;
            }

            if (string.IsNullOrEmpty(filter))
            {
                return true;
            }

            var tooltip = instruction.ToolTipText ?? string.Empty;
            var keywords = instruction.SearchKeywords ?? new string[] {};
            return !(instruction.Name.IndexOf(filter, 0, StringComparison.OrdinalIgnoreCase) < 0 &&
                     (instruction.DisplayName == null || instruction.DisplayName.IndexOf(filter, 0, StringComparison.OrdinalIgnoreCase) < 0) &&
                     tooltip.IndexOf(filter, 0, StringComparison.OrdinalIgnoreCase) < 0 &&
                     keywords.FirstOrDefault(k => k != null && k.IndexOf(filter, 0, StringComparison.OrdinalIgnoreCase) >= 0) == null);
        }

        /// <summary>
        /// Hides categories missing from the cache. With no filter, every other category shows
        /// except the user-defined one, which needs a non-ghost instruction. With a filter, a
        /// category shows only if one of its instructions matches.
        /// </summary>
        private bool CategoryShownCallback(object obj)
        {
            var category = obj as ICategory;
            if (this.disposed || category == null ||
                string.IsNullOrWhiteSpace(category.Name) ||
                !this.instructionsCache.ContainsKey(category.Name))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.Filter) && !category.Name.Equals(UserDefinedCategoryName))
            {
                return true;
            }

            return this.instructionsCache[category.Name].Any(instruction => IsInstructionMatchFilter(instruction, this.Filter));
        }

        #region IDisposable

        private bool disposed;

        /// <summary>
        /// The finalizer only marks the object disposed; managed cleanup runs only through
        /// Dispose().
        /// </summary>
        ~InstructionLibraryContext()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Handlers are removed from the library
        /// and the settings, and both views lose their filters and source collections.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.SelectedInstruction = null;
                if (this.Library != null)
                {
                    this.Library.Updated -= this.OnLibraryUpdated;
                    var disposableLibrary = this.Library as IDisposable;
                    if (disposableLibrary != null)
                    {
                        disposableLibrary.Dispose();
                    }
                }

                // The context disposes every instruction it holds. Each one is cast to
                // IDisposable, so every instruction must implement that interface or the cast
                // throws.
                foreach (var instruction in this.Instructions.Where(i => i != null))
                {
                    ((IDisposable)instruction).Dispose();
                }
                this.Instructions.Clear();

                foreach (var instructionCategoryList in this.instructionsCache)
                {
                    instructionCategoryList.Value.Clear();
                }
                this.instructionsCache.Clear();

                // Handlers are removed from whichever settings are in effect at this point.
                this.CurrentUserSettings.CategoryListOrderChanged -= this.OnCategoryListOrderChanged;
                this.CurrentUserSettings.FavoriteInstructionsChanged -= this.OnFavoriteInstructionsChanged;
                if (this.InstructionsViewSource != null)
                {
                    this.InstructionsViewSource.Filter = null;
                    this.InstructionsViewSource.DetachFromSourceCollection();
                }

                if (this.CategoriesViewSource != null)
                {
                    this.CategoriesViewSource.Filter = null;
                    this.CategoriesViewSource.DetachFromSourceCollection();
                }

                this.ItemUnderMouse = null;
            }

            // Set on the finalizer path too, so the filter callbacks and commands stop showing or
            // acting on items.
            this.disposed = true;
        }
        #endregion
    }
}
