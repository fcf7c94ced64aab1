/*
 * Describes one recipe: its Id, product name, file name, status tag, and counts of ingredients and
 * datasets, each except Id tagged with a runtime name.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.RecipeManager
{
    public class Recipe
    {
        #region Properties
        public int Id { get; set; }

        [DisplayNameEx("Name")]
        [RuntimeProperty(Name = "ProductName")]
        public string Name { get; set; }

        [DisplayNameEx("File Name")]
        [RuntimeProperty(Name = "RecipeFileName")]
        public string FileName { get; set; }

        [DisplayNameEx("Status Tag")]
        [RuntimeProperty(Name = "StatusTag")]
        public string StatusTag { get; set; }

        [RuntimeProperty(Name = "IngredientCount")]
        public int IngredientCount { get; set; }

        /// <summary>
        /// Its RuntimeProperty name is DataColumnCount, not DatasetCount, so the two names stay
        /// separate when either is renamed.
        /// </summary>
        [RuntimeProperty(Name = "DataColumnCount")]
        public int DatasetCount { get; set; }
        #endregion
    }
}
