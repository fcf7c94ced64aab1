/*
 * Wraps one runtime Dataset record for the recipe editor, reading Id and Name straight from it and
 * sending name changes through RecipeValidator and then the recipe manager service before updating
 * the local copy. The parent RecipeVM supplies the recipe Id used in those service calls.
 */
using System;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    public class DatasetVM
    {
        #region Variables
        private IPVcRecipeManager _RecipeManager;
        private Dataset _dataset;
        #endregion

        #region Constructor
        public DatasetVM(RecipeVM recipe, Dataset ds)
        {
            Parent = recipe;
            _dataset = ds;
        }
        #endregion
        #region Properties
        public int Id
        {
            get { return _dataset.Id; }
        }

        public string Name
        {
            get { return _dataset.Name; }
            set
            {
                // The local name is changed only when validation accepts it, so the view keeps
                // the same name as the runtime.
                // Update the Runtime data
                if (string.IsNullOrEmpty(SetDataSetName(value)))
                {
                    _dataset.Name = value;
                }
            }
        }

        /// <summary>
        /// Position of the dataset within its recipe; ingredient value reads and writes pass this,
        /// not Id, to the service.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        public RecipeVM Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Resolved lazily from the global service provider and cached; while the lookup yields
        /// null it is retried on each access.
        /// </summary>
        public IPVcRecipeManager RecipeManager
        {
            get
            {
                if (_RecipeManager == null)
                {
                    _RecipeManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcRecipeManager;
                }
                return _RecipeManager;
            }
        }
        /// <summary>
        /// Returns the validator's message; null or empty means the name passed and the runtime was
        /// told, anything else leaves the runtime untouched.
        /// </summary>
        private string SetDataSetName(string name)
        {
            string isValid = RecipeValidator.ValidateDatasetName(Parent, name);

            if (string.IsNullOrEmpty(isValid))   // true if there is not any error or missing
            {
                RecipeManager.SetDatasetName(Parent.Id, Id, name);
            }

            return isValid;

        }
        #endregion
    }
}
