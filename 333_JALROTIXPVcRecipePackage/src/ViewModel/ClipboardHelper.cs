/*
 * Moves ingredients between the recipe editor and the system clipboard as plain text, one
 * ingredient per line. Copying writes each ingredient's ToString output. Pasting splits the
 * clipboard text on newlines and creates a new ingredient for each non-empty line, which then
 * reads its fields from that line. Pasting stops once the recipe would reach 50 ingredients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    public static class ClipboardHelper
    {
        #region Static members

        public static bool IsClipboardEmpty()
        {
            IDataObject iData = Clipboard.GetDataObject();
            // Reports empty when no text format is present, even if the clipboard holds data in
            // other formats.
            return !iData.GetDataPresent(DataFormats.Text);
        }

        /// <summary>
        /// Always returns true. Each ingredient's text is followed by a newline, so the last line
        /// also ends in one.
        /// </summary>
        public static bool CopyToClipboard(List<IngredientVM> ingredients)
        {
            DataObject copiedData = new DataObject();
            StringBuilder builder = new StringBuilder();

            foreach (var ingredient in ingredients)
            {
                String var = ingredient.ToString();
                builder.Append(var);
                builder.Append('\n');
            }
            copiedData.SetText(builder.ToString());
            // Passing true asks the clipboard to keep the data after the application exits.
            Clipboard.SetDataObject(copiedData, true);
            return true;
        }

        /// <summary>
        /// Returns how many ingredients were created. It returns 0 when the clipboard holds no text
        /// or the recipe already has 50 ingredients.
        /// </summary>
        public static int CopyFromClipboard(RecipeVM target)
        {
            List<String> lines = new List<string>();

            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Text))
            {
                String clip;
                var data = iData.GetData(DataFormats.Text, true);
                
                    clip = data.ToString();

                lines.AddRange(clip.Split('\n'));
            }

            int count = 0;
            int totalCount = target.Ingredients.Count;
            if (totalCount >= 50)
            {
                return count;
            }

            // process lines
            foreach (string line in lines)
            {
                if (String.IsNullOrEmpty(line))
                {
                    continue;
                }

                int id = 0;
                // The service creates the ingredient and returns its id. The stored record is then
                // fetched and wrapped, and FromString fills the fields from the line.
                if (target.RecipeManager.AddIngredient(target.Id, out id ))
                {
                    JALROTIX.CommonLibrary.Runtime.RecipeManager.Ingredient ingredientData;
                    target.RecipeManager.GetIngredient(target.Id, id, out ingredientData);
                    IngredientVM ingredient = new IngredientVM(target, ingredientData);

                    ingredient.FromString(line);
                    ++count;
                }
                // The counter advances for every non-empty line, whether or not the add succeeded.
                // With 48 existing ingredients and five lines, only two lines are processed.
                ++totalCount;
                if (totalCount >= 50)
                {
                    break;
                }
            }
            return count;
        }
        #endregion
    }
}
