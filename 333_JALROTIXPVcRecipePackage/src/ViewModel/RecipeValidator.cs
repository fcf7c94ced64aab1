/*
 * Holds static checks for the recipe editor. Each returns a localized error message, or null when
 * the input is acceptable. Recipe names and file names share a length limit and an allowed
 * character set, and must be unique among the sibling recipes. Data set names must match a simple
 * pattern and not repeat. Ingredient checks cover name uniqueness and, for numeric ingredients,
 * the min/max ordering and whether the value parses.
 */
using System;
using System.Linq;
using JALROTIX.PVcRecipePackage.VM;
using System.Text.RegularExpressions;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    public class RecipeValidator
    {

        #region Static members
        /// <summary>
        /// Limits of 50 recipes, data sets and ingredients. Matching literal 50s appear in the
        /// clipboard paste and data set code.
        /// </summary>
        public const int MAX_RECIPE_NUMBER = 50;
        public const int MAX_DATASET_NUMBER = 50;
        public const int MAX_INGREDIENT_NUMBER = 50;

        /// <summary>
        /// Checks, in order, for an empty name, a length over 31, then disallowed characters. Only
        /// then does it compare each other recipe's Name with vm.Name.
        /// </summary>
        public static string ValidateRecipeName(RecipeVM vm, string name)
        {
            string message = null;
            if (name == String.Empty)
            {
                message = PVcRecipePkgStrRes.InvalidRecipeNameMessage;

            }
            else if(name.Length > 31)
            {
                message = PVcRecipePkgStrRes.MaximumRecipeNameMessage;
            }
            else if (!IsValidChars(name))
            {
                message = PVcRecipePkgStrRes.InvalidRecipeNameMessage;
            }
            else
            {
                foreach (var item in vm.Parent.Recipes)
                {
                    if(item.Id != vm.Id)
                    {
                      if (item.Name == vm.Name)
                        {
                            message = PVcRecipePkgStrRes.RecipeWithTheSameNameAlreadyExists;
                            break;
                        }
                     }
                }

            }
            return message;
        }


        /// <summary>
        /// Same order of checks as ValidateRecipeName, but the uniqueness pass compares each other
        /// recipe's FileName with recipeVM.FileName.
        /// </summary>
        public static string ValidateRecipeFileName(string name, RecipeVM recipeVM)
        {
            string message = null;
            if (name == String.Empty)
            {
                message = PVcRecipePkgStrRes.InvalidRecipeNameMessage;

            }
            else if (name.Length > 31)
            {
                message = PVcRecipePkgStrRes.MaximumRecipeFileNameMessage;
            }
            else if (!IsValidChars(name))
            {
                message = PVcRecipePkgStrRes.InvalidRecipeNameMessage;
            }
            else
            {
                foreach (var item in recipeVM.Parent.Recipes)
                {
                    if(item.Id != recipeVM.Id)
                        {
                        if (item.FileName == recipeVM.FileName)
                        {
                            message = PVcRecipePkgStrRes.RecipeWithTheSameFilenameAlreadyExists;
                            break;
                        }

                    }
                }
            }
            return message;
        }

        public static string ValidateDatasetName(RecipeVM recipe, string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return PVcRecipePkgStrRes.InvalidDSNameError;
            }

            // Allows only ASCII letters, digits, underscore and hyphen. For example, "Batch_1"
            // passes and "Batch 1" fails on the space.
            var regex = new Regex(@"^[a-zA-Z0-9_-]*$");
            if (!regex.IsMatch(name))
            {
                return PVcRecipePkgStrRes.InvalidDSNameError;
            }


            // Any existing data set with the same name counts as a duplicate.
            if (recipe.DatasetList.FirstOrDefault(o => (o.Name == name)) != null)
            {
                return PVcRecipePkgStrRes.DuplicateDSNameError;
            }
            return null;
        }

        public static string ValidateIngredientName(IngredientVM data, string name)
        {
            string message = null;
            if (!String.IsNullOrEmpty(name))
            {
                // A duplicate is reported only when more than one ingredient carries the name, so
                // a single match is accepted.
                if (data.Parent.Ingredients.Count(o => (o.Name == name)) > 1)
                {
                    message = PVcRecipePkgStrRes.IngredientNameMustBeUnique;
                }
            }
            else
            {
                message = PVcRecipePkgStrRes.IngredientContainsInvalidProperty;
            }

            return message;
        }

        /// <summary>
        /// Both the tag and data type checks accept any input.
        /// </summary>
        public static string ValidateIngredientTag(string tag)
        {
            return null;
        }

        public static string ValidateIngredientDataType(IngredientVM ingredient)
        {
            return null;
        }

        /// <summary>
        /// String ingredients and an unset minimum are always accepted. The bounds test fails only
        /// for NaN, and the minimum must not exceed a set maximum.
        /// </summary>
        public static string ValidateIngredientMinValue(IngredientVM ingredient)
        {
            if (ingredient.DataType == IngredientDataType.String)
            {
                return null;
            }

            if (ingredient.MinValue == null)
            {
                return null;
            }

            if (ingredient.MinValue > Double.MaxValue || ingredient.MinValue < Double.MinValue)
            {
                return PVcRecipePkgStrRes.InvalidMinValue;
            }

            if (ingredient.MaxValue != null && ingredient.MinValue > ingredient.MaxValue)
            {
                return PVcRecipePkgStrRes.InvalidMinValue;
            }

            return null;
        }

        /// <summary>
        /// Mirror of the minimum check: the maximum must not be below a set minimum.
        /// </summary>
        public static string ValidateIngredientMaxValue(IngredientVM ingredient)
        {
            if (ingredient.DataType == IngredientDataType.String)
            {
                return null;
            }

            if (ingredient.MaxValue == null)
            {
                return null;
            }

            if (ingredient.MaxValue > Double.MaxValue || ingredient.MaxValue < Double.MinValue)
            {
                return PVcRecipePkgStrRes.InvalidMaxValue;
            }

            if (ingredient.MinValue != null && ingredient.MaxValue < ingredient.MinValue)
            {
                return PVcRecipePkgStrRes.InvalidMaxValue;
            }

            return null;
        }

        /// <summary>
        /// Only Numeric ingredients are checked, and an empty value is accepted. Any exception
        /// raised during the check is reported as the same illegal-value message.
        /// </summary>
        public static string ValidateIngredientValue(IngredientVM ingredient)
        {
            if (ingredient.DataType == IngredientDataType.Numeric)
            {
                try
                {
                    double val = 0.0;
                    if (!String.IsNullOrEmpty(ingredient.Value) && !Double.TryParse(ingredient.Value, out val))
                    {
                        return PVcRecipePkgStrRes.IllegalDatasetValue;
                    }

                }
                catch (Exception)
                {
                    return PVcRecipePkgStrRes.IllegalDatasetValue;
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Accepts ASCII digits, ASCII letters and the nine symbols $ ' @ ! ( ) _ , -, and rejects
        /// any other character. An empty string passes, and "Mix 1" fails at the space.
        /// </summary>
        private static bool IsValidChars(string text)
        {
            for (int i = 0; i < text.Length; ++i)
            {
                char ch = text[i];
                bool isDigit = false;
                bool isSymbol = false;
                bool isChar = false;

                if (ch == '0' ||
                    ch == '1' ||
                    ch == '2' ||
                    ch == '3' ||
                    ch == '4' ||
                    ch == '5' ||
                    ch == '6' ||
                    ch == '7' ||
                    ch == '8' ||
                    ch == '9')
                {
                    isDigit = true;
                }

                if (ch == '$' ||
                    ch == '\'' ||
                    ch == '@' ||
                    ch == '!' ||
                    ch == '(' ||
                    ch == ')' ||
                    ch == '_' ||
                    ch == ',' ||
                    ch == '-')
                {
                    isSymbol = true;
                }

                if ((ch >= 'a' && ch <= 'z') ||
                    (ch >= 'A' && ch <= 'Z'))
                {
                    isChar = true;
                }

                if (!isDigit && !isSymbol && !isChar)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
