/*
 * Manages the single recipe tool window: it opens and hides the window, splits a one-recipe
 * project with several datasets into separate recipes, and builds report data from whichever
 * editor the window hosts. Every operation finds tool window instance 0 through the package. The
 * report methods create that window if it does not exist yet. They then reach the WinForms or WPF
 * child through UserControlWPFContainer. If the expected child or view model is missing, the
 * report outputs are left empty.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using System;
using JALROTIX.PVcRecipePackage;
using System.Diagnostics;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel.Design;
using JALROTIX.PVcRecipePackage.ViewModel;
using JALROTIX.PVcRecipePackage.VM;

namespace JALROTIX.PVcRecipePackage
{
    public class RecipeService : IRecipeService, SRecipeService
    {
        /// <summary>
        /// Package that owns the tool window; every method finds the window through FindToolWindow
        /// on it.
        /// </summary>
        private PVcRecipePackagePackage m_Package;

        public RecipeService(PVcRecipePackagePackage package)
        {
            m_Package = package;
        }


        void IRecipeService.OpenRecipeEditor()
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            RecipeToolWindow window = m_Package.FindToolWindow(typeof(RecipeToolWindow), 0, true) as RecipeToolWindow;
            // A missing pane or a pane without a frame means the window could not be created, so
            // the method throws before showing anything.
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // A failing HRESULT from Show becomes an exception here, so node tracking below is
            // skipped in that case.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());

            // Start tracking project, hierarchy, and itemid corresponding to the
            // active tool window
            IPVcPrjOrgService vcProjectOrg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // Without the project organizer service the window is still shown, but no node is
            // tracked.
            if (vcProjectOrg != null)
            {
                IVsHierarchy ppHier;
                uint pitemid;
                // Asks the organizer for the hierarchy and item id of the recipe node, then hands
                // both to the window so it follows that node.
                vcProjectOrg.GetNodeHierarchy(PVcNodeHierarchy.PVcRecipeNodeHierarchy, out ppHier, out pitemid);
                window.TrackNodeSelection(ppHier, pitemid);
            }
        }

        void IRecipeService.CloseRecipeEditor()
        {
            // The create flag is false, so closing never creates a window that was never opened.
            ToolWindowPane window = m_Package.FindToolWindow(typeof(RecipeToolWindow), 0, false);
            if (window != null)
            {
                UserControlWPFContainer c = window.Window as UserControlWPFContainer;
                if (c != null)
                {
                    // ClearIngredientList only touches the WPF child, so on WinForms platforms
                    // this clears nothing.
                    c.ClearIngredientList();
                }
                IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
                // The frame is hidden, not closed, so a later OpenRecipeEditor finds the same pane
                // again.
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }
        }

        bool IRecipeService.ConvertProject(object sender, System.Collections.Generic.List<string> messages)
        {
            // The original cursor is saved so the finally block can restore it, but only if this
            // method switched to the wait cursor.
            Cursor currentCursor = Cursor.Current;
            var needChangeCursor = false;
            try
            {
                if (Cursor.Current != Cursors.WaitCursor)
                {
                    needChangeCursor = true;
                    Cursor.Current = Cursors.WaitCursor;
                }

                // Conversion only runs when a fresh RecipeViewModel holds exactly one recipe. With
                // zero or several recipes the method does nothing and still returns true.
                var viewModel = new RecipeViewModel();
                if (viewModel.Recipes.Count == 1)
                {
                    var existingRecipe = viewModel.Recipes[0];
                    //get the dataset count of existing recipe
                    if (existingRecipe.DatasetCount > 1)
                    {
                        // The loop starts at 1 because dataset 0 stays with the existing recipe.
                        // For example, with DatasetCount 3, datasets 1 and 2 each produce a clone
                        // named after that dataset.
                        for (int i=1;i<existingRecipe.DatasetCount;i++)
                        {
                            //copy existing recipe
                            RecipeVM newRecipe = existingRecipe.Clone();
                            //set name for new recipe
                            newRecipe.Name = existingRecipe.DatasetList[i].Name;
                            //copy ingredient values from the existing dataset to newly cloned recipe
                            for (int j = 0; j < existingRecipe.Ingredients.Count; j++)
                            {
                                // Index j is used on both ingredient lists, which assumes the
                                // clone keeps the same ingredient count and order as the original.
                                string value  = existingRecipe.Ingredients[j].GetDatasetValue(existingRecipe.DatasetList[i]);
                                newRecipe.Ingredients[j].Value = value;
                            }
                        }
                        //update localization keys to match name of the new recipes
                        existingRecipe.UpdateLocalizationStrings();
                        //after all recipes are created from a existing common dataset values, existing config should be deleted
                        existingRecipe.DeleteExtraDatasets();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are only traced, not rethrown. Any steps after the failing one, such
                // as deleting extra datasets, are skipped.
                Trace.WriteLine("IRecipeService.ConvertProject: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            finally
            {
                if (needChangeCursor)
                {
                    Cursor.Current = currentCursor;
                }
            }
            // Returns true whether or not the conversion ran or threw.
            return true;
        }

        /// <summary>
        /// Builds report data from the WinForms editor: one entry per ingredient, plus a table with
        /// one row per ingredient and one column per in-use dataset. reportSettings gets one
        /// header, alignment and width per column.
        /// </summary>
        void IRecipeService.GetRecipeReportData(out List<RecipeReportData> ingredients, out DataTable datasets, ref ReportSettings reportSettings)
        {
            ingredients = new List<RecipeReportData>();
            datasets = new DataTable();
            // The create flag is true, so asking for a report may create the tool window.
            ToolWindowPane window = m_Package.FindToolWindow(typeof(RecipeToolWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            UserControlWPFContainer control = window.Window as UserControlWPFContainer;
            if (control == null)
            {
                // With no container, both outputs stay empty and reportSettings is unchanged.
                return;
            }

            RecipeControl editorControl = control.RecipeControlWinform;
            if (editorControl != null)
            {
                #region Fill Ingredients
                foreach (VMIngredient ingredient in editorControl.ViewModel.IngredientList)
                {
                    RecipeReportData data = new RecipeReportData();
                    data.DataType = ingredient.DataType;
                    data.MaxValue = ingredient.MaxValue;
                    data.MinValue = ingredient.MinValue;
                    data.Name = ingredient.Name;
                    data.TagName = ingredient.TagName;

                    ingredients.Add(data);
                }
                #endregion

                #region Fill Datasets
                // Filter out all datasets that are not used and then sort them by DispOrder
                var activeDatasets = editorControl.ViewModel.DatasetList.Where(x => x.InUse).ToList();
                activeDatasets = activeDatasets.OrderBy(x => x.DispOrder).ToList();

                // the first column is a plceholder for the ingredient name
                datasets.Columns.Add("Ingredient", typeof(string));
                // HeaderText, TextAlign and ColumnWidths grow in step with the table columns. With
                // two active datasets, each list gains three entries: Ingredient at 1.25in
                // left-aligned, then two at 1.125in centred.
                reportSettings.HeaderText.Add(PVcRecipePkgStrRes.Ingredient);
                reportSettings.TextAlign.Add("Left");
                reportSettings.ColumnWidths.Add("1.25in");

                // add dataset columns
                foreach (DataSetDispInfo info in activeDatasets)
                {
                    reportSettings.TextAlign.Add("Center");
                    reportSettings.ColumnWidths.Add("1.125in");
                    reportSettings.HeaderText.Add(info.DisplayName);
                    // The column key is the dataset Name while the header shows DisplayName.
                    // DataTable rejects a repeated column name, so active dataset names must
                    // differ from each other and from "Ingredient".
                    datasets.Columns.Add(info.Name, typeof(string));
                }

                // add a row for each ingredient
                foreach (VMIngredient ingredient in editorControl.ViewModel.IngredientList)
                {
                    DataRow newRow = datasets.NewRow();
                    // set the ingredient name
                    newRow["Ingredient"] = ingredient.Name;
                    // it will only have entries for active datasets
                    foreach (DataSetDispInfo info in activeDatasets)
                    {
                        // Each cell is the ingredient's value for that dataset name, converted to
                        // text.
                        newRow[info.Name] = ingredient.getDataSetValue(info.Name).ToString();
                    }
                    datasets.Rows.Add(newRow);
                }
                #endregion
            }
        }
        /// <summary>
        /// WPF variant: emits one RecipeReportData per ingredient of every recipe, carrying the
        /// recipe name and current value. The datasets table stays empty and reportSettings is not
        /// touched.
        /// </summary>
        void IRecipeService.GetRecipeReportData2(out List<RecipeReportData> ingredients, out DataTable datasets, ref ReportSettings reportSettings)
        {
            ingredients = new List<RecipeReportData>();
            datasets = new DataTable();
            ToolWindowPane window = m_Package.FindToolWindow(typeof(RecipeToolWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            UserControlWPFContainer control = window.Window as UserControlWPFContainer;
            if (control == null)
            {
                return;
            }

            RecipeUserControl editorControl = control.RecipeControlWpf;
            if (editorControl != null)
            {
                // If the WPF control's DataContext is not a RecipeViewModel, both outputs stay
                // empty.
                var vm = editorControl.DataContext as RecipeViewModel;
                if (vm == null)
                {
                    return;
                }

                #region Fill Ingredients
                foreach(var recipe in vm.Recipes)
                {
                    foreach (IngredientVM ingredient in recipe.Ingredients)
                    {
                        RecipeReportData data = new RecipeReportData();
                        data.RecipeName = recipe.Name;
                        data.DataType = ingredient.DataType.ToString();
                        data.MaxValue = ingredient.MaxValue;
                        data.MinValue = ingredient.MinValue;
                        data.Name = ingredient.Name;
                        data.TagName = ingredient.Tag;
                        data.Value = ingredient.Value;

                        ingredients.Add(data);
                    }
                }
                #endregion
            }
        }
    }
}
