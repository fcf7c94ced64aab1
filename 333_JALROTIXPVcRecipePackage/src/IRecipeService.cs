using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcRecipePackage
{
    [Guid("E0D6C695-1F8E-4963-A1C0-9C5F2CB97FCF")]
    public interface IRecipeService
    {
        /// <summary>
        /// Open Recipe Editor
        /// </summary>
        void OpenRecipeEditor();
        /// <summary>
        /// Close Recipe Editor
        /// </summary>
        void CloseRecipeEditor();

        /// <summary>
        /// Convert project
        /// </summary>
        bool ConvertProject(object sender, List<string> messages);

        /// <summary>
        /// Retrieve Recipe Report data
        /// </summary>
        void GetRecipeReportData(out List<RecipeReportData> ingredients, out DataTable datasets,
            ref ReportSettings reportSettings);

        /// <summary>
        /// Same signature as GetRecipeReportData.
        /// </summary>
        void GetRecipeReportData2(out List<RecipeReportData> ingredients, out DataTable datasets,
            ref ReportSettings reportSettings);
    }
}
