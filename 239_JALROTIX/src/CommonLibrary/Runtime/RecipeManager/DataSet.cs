/*
 * Holds one dataset's numeric Id and its Name, which the RuntimeProperty attribute labels
 * RecipeName rather than Name.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.RecipeManager
{
    public class Dataset
    {
        #region Properties
        public int Id { get; set; }
        [RuntimeProperty(Name = "RecipeName")]
        public string Name { get; set; }
        #endregion

    }
}
