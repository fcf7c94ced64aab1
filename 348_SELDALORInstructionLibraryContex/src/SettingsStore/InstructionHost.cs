namespace SELDALOR.InstructionLibrary.Context.SettingsStore
{
    using System.Collections.Generic;
    using System.Linq;
    using SELDALOR.InstructionLibrary.Globalization;

    /// <summary>
    /// Definition used to inclue a dictionary of instruction categories
    /// </summary>
    public class InstructionHost
    {
        /// <summary>
        /// Resource key whose invariant-culture value names the favourites category.
        /// </summary>
        private const string FavoritesCategoryNameKey = "FavoritesCategoryName";

        /// <summary>
        /// Read with the invariant culture so the stored name stays the same whatever the UI
        /// language, and saved settings match across cultures.
        /// </summary>
        private static string FavoriateCategoryEnglishName
        {
            get
            {
                return ResInstructionLibrary.ResourceManager.GetString(FavoritesCategoryNameKey, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private InstructionCategory FavoriateCategory
        {
            get
            {
                // A category with a null Name throws here; names must be set before favourites are
                // looked up.
                return this.Categories.FirstOrDefault(i => i.Name.Equals(FavoriateCategoryEnglishName, System.StringComparison.Ordinal));
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionHost"/> class.
        /// </summary>
        public InstructionHost()
        {
            // Starts with an empty list so favourites can be added to a new host straight away.
            this.Categories = new List<InstructionCategory>();
        }

        /// <summary>
        /// Gets or sets the moniker of the host.
        /// </summary>
        /// <value>The moniker.</value>
        public string Moniker { get; set; }

        /// <summary>
        /// Gets or sets the dictionary of categories.
        /// </summary>
        /// <value>
        /// The dictionary of categories.
        /// </value>
        public List<InstructionCategory> Categories { get; set; }

        /// <summary>
        /// Sets the favoriate.
        /// </summary>
        /// <param name="favoriates">The favoriates.</param>
        public void SetFavoriate(List<string> favoriates)
        {
            // The favourites category is created on first use and appended after any existing
            // categories.
            var favoirate = this.FavoriateCategory;
            if (favoirate == null)
            {
                favoirate = new InstructionCategory { Name = FavoriateCategoryEnglishName };
                this.Categories.Add(favoirate);
            }
            // Stores the caller's list itself; null is accepted and makes GetFavoriates return
            // null.
            favoirate.Instructions = favoriates;
        }

        /// <summary>
        /// Gets the favoriates.
        /// </summary>
        /// <returns>List of favoriates.</returns>
        public List<string> GetFavoriates()
        {
            var favoirate = this.FavoriateCategory;
            return favoirate != null ? favoirate.Instructions : null;
        }
    }
}
