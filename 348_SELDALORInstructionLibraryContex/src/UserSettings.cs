/*
 * Holds one moniker's instruction preferences: the user's category order and favorite instruction
 * names, which are read from and written to a settings store. The constructor reduces the supplied
 * instructions to names per category, collects the default favorites, then loads both lists from
 * the store. Assigning either list marks the settings dirty and raises the matching change event,
 * and Save writes to the store only while dirty. The property getters return copies, so changing a
 * returned list leaves the held lists untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.InstructionLibrary.Context.SettingsStore;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.InstructionLibrary.Context
{
    public class UserSettings : IUserSettings
    {
        private List<string> favoriteInstructions;
        private List<string> categoryListWithOrder;
        /// <summary>
        /// Instruction names flagged IsDefaultFavorite in any category, used when the store holds
        /// no favorites.
        /// </summary>
        readonly List<string> defaultFavoriteList = new List<string>();
        #region Overrides of IUserSettings

        public UserSettings(string moniker, Dictionary<string, List<IInstruction>> instructions, IUserSettingsStore userSettingsStore)
        {
            Moniker = moniker;
            // Maps each category key to the names of its instructions, keeping the key order of
            // the supplied dictionary.
            Instructions = instructions.Select(pair => new KeyValuePair<string, List<string>>(pair.Key, pair.Value.Select(instruct => instruct.Name).ToList())).ToDictionary(x => x.Key, x => x.Value);
            CategoryList = instructions.Keys.ToList();
            instructions.Values.ToList().ForEach(list =>
            {
                foreach (var instruct in list)
                {
                    if (instruct.IsDefaultFavorite)
                    {
                        defaultFavoriteList.Add(instruct.Name);
                    }
                }
            });
            // The store must be assigned before Reload; otherwise both lists load as if there were
            // no store.
            UserSettingsStore = userSettingsStore;
            Reload();
        }

        private IUserSettingsStore UserSettingsStore
        {
            get;
            set;
        }

        private void Reload()
        {
            ReloadCategories();
            ReloadFavorites();
        }

        public void ReloadCategories()
        {
            if (UserSettingsStore != null)
            {
                var categories = UserSettingsStore.GetInstructionCatetories(Moniker);
                if (categories != null && categories.Count > 0)
                {
                    // Starts from the stored order and appends known categories the store lacks,
                    // so stored [B, A] with categories [A, B, C] gives [B, A, C]. Stored names
                    // that are not among the current categories are kept.
                    categoryListWithOrder = categories.Select(i => i.Name).ToList();
                    foreach (var cat in CategoryList.Where(cat => !categoryListWithOrder.Contains(cat)))
                    {
                        categoryListWithOrder.Add(cat);
                    }
                }
                else
                {
                    // With nothing stored, the order falls back to a copy of the category key
                    // order.
                    categoryListWithOrder = CategoryList != null ? CategoryList.ToList() : null;
                }
            }
            else
            {
                categoryListWithOrder = CategoryList != null ? CategoryList.ToList() : null;
            }
        }

        private void ReloadFavorites()
        {
            if (UserSettingsStore != null)
            {
                var instructions = UserSettingsStore.GetFavoriteInstructions(Moniker);
                // A null result means nothing has been saved for this moniker, so the default
                // favorites list itself is used.
                favoriteInstructions = instructions ?? defaultFavoriteList;
            }
            else
            {
                // Without a store, favorites are null and the FavoriteInstructions getter returns
                // null.
                favoriteInstructions = null;
            }
        }

        public void Save()
        {
            if (UserSettingsStore != null && IsDirty)
            {
                // Each ordered category is written together with its instruction names, followed
                // by the favorites, and then the store is asked to persist them.
                var categories = ConstructCategories();
                UserSettingsStore.SetInstructionCatetories(Moniker, categories);
                UserSettingsStore.SetFavoriteInstructions(Moniker, FavoriteInstructions);
                UserSettingsStore.SaveSettings();
            }
        }

        public void Reset()
        {
            // Goes through the property setter, so resetting the order also sets IsDirty and
            // raises CategoryListOrderChanged.
            CategoryListWithOrder = Instructions.Keys.ToList();
        }

        private List<InstructionCategory> ConstructCategories()
        {
            var categories = new List<InstructionCategory>();
            foreach (var cat in CategoryListWithOrder)
            {
                var category = new InstructionCategory
                {
                    Name = cat
                };
                // A category name with no entry in Instructions is added with only its name set.
                if (Instructions.ContainsKey(cat))
                {
                    category.Instructions.AddRange(Instructions[cat].ToList());
                }
                categories.Add(category);
            }
            return categories;
        }

        public String Moniker
        {
            get;
            private set;
        }

        public event EventHandler<ListChangedEventArgs> CategoryListOrderChanged;

        public bool IsDirty
        {
            get;
            private set;
        }
        private Dictionary<string, List<string>> Instructions { get; set; }
        private List<string> CategoryList { get; set; }

        public List<String> FavoriteInstructions
        {
            get
            {
                if (favoriteInstructions == null)
                {
                    return null;
                }
                return favoriteInstructions.ToList();
            }

            set
            {
                // Takes a copy of the old contents before replacing them, so handlers can compare
                // the previous and new lists.
                var oldVal = favoriteInstructions != null ? favoriteInstructions.ToList() : null;

                favoriteInstructions = value;
                IsDirty = true;
                if (FavoriteInstructionsChanged != null)
                {
                    FavoriteInstructionsChanged(this, new ListChangedEventArgs(oldVal, favoriteInstructions));
                }
            }
        }

        public List<String> CategoryListWithOrder
        {
            get
            {
                // On first read after the order became null, caches a copy of the category keys.
                // That read returns the cached list itself rather than a copy.
                if (categoryListWithOrder == null && CategoryList != null)
                {
                    return categoryListWithOrder = CategoryList.ToList();
                }

                if (categoryListWithOrder == null)
                {
                    return null;
                }
                return categoryListWithOrder.ToList();
            }
            set
            {
                var oldVal = categoryListWithOrder != null ? categoryListWithOrder.ToList() : null;

                categoryListWithOrder = value;
                IsDirty = true;

                if (CategoryListOrderChanged != null)
                {
                    CategoryListOrderChanged(this, new ListChangedEventArgs(oldVal, categoryListWithOrder));
                }
            }
        }

        public event EventHandler<ListChangedEventArgs> FavoriteInstructionsChanged;
        #endregion
    }
}
