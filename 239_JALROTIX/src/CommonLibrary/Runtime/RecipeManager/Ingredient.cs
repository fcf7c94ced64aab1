/*
 * Describes one ingredient: a name, optional minimum and maximum bounds, a tag, an integer data
 * type and a list of per-dataset values, with display names and runtime names attached by
 * attribute.
 */
using System;
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.RecipeManager
{
    public class Ingredient
    {
        #region Properties
        public int Id { get; set; }

        [DisplayNameEx("Name")]
        [RuntimeProperty(Name = "IngredientName")]
        public string Name { get; set; }

        /// <summary>
        /// Both bounds are nullable, so either may be absent, and this class does not relate one to
        /// the other.
        /// </summary>
        [DisplayNameEx("Max Value")]
        [RuntimeProperty(Name = "MaxValue")]
        public double? MaxValue { get; set; }

        [DisplayNameEx("Min Value")]
        [RuntimeProperty(Name = "MinValue")]
        public double? MinValue { get; set; }

        [DisplayNameEx("Tag")]
        [RuntimeProperty(Name = "Tag")]
        public string Tag { get; set; }

        [DisplayNameEx("Data Type")]
        [RuntimeProperty(Name = "DataType")]
        public int DataType { get; set; }

        /// <summary>
        /// The only member with a display name but no RuntimeProperty; it starts null and holds
        /// untyped objects.
        /// </summary>
        [DisplayNameEx("Value")]
        public List<Object> DatasetValues { get; set; }
        #endregion

    }
}
