using System;

namespace ZalveLia.Acf.Core.Rights.FeatureDefinition
{
    /// <summary>
    /// Feature names for the control group, grouped under the Guid below. The values are kept
    /// exactly as written, with spaces and mixed forms such as "DataType" and "Pou". A const value
    /// is copied into each calling assembly at compile time, so a changed string reaches callers
    /// only when they are rebuilt.
    /// </summary>
    public static class FeatureDefinitionControl
    {
        #region string definition
        /// <summary>
        /// Const so it can serve in attribute arguments. Guid parsing ignores case and hyphen
        /// grouping stays fixed.
        /// </summary>
        public const string GuidFeatureDefinitionControlString = "74B1A34D-8976-45EE-8901-8A631B668C2E";

        /// <summary>
        /// To see if the end-user can create function block instance.
        /// </summary>
        public const string FeatureCreateFunctionBlockInstance = "Create function block instance";

        /// <summary>
        /// To see if the end-user can add variable.
        /// </summary>
        public const string FeatureAddVariable = "Add Variable";

        /// <summary>
        /// To see if the end-user can edit variable.
        /// </summary>
        public const string FeatureEditVariable = "Edit Variable";

        /// <summary>
        /// To see if the end-user can delete variable.
        /// </summary>
        public const string FeatureDeleteVariable = "Delete Variable";

        /// <summary>
        /// To see if the end-user can add data type.
        /// </summary>
        public const string FeatureAddDataType = "Add DataType";

        /// <summary>
        /// To see if the end-user can delete data type.
        /// </summary>
        public const string FeatureDeleteDataType = "Delete DataType";

        /// <summary>
        /// To see if the end-user can edit data type.
        /// </summary>
        public const string FeatureEditDataType = "Edit DataType";

        /// <summary>
        /// To see if the end-user can overwrite variable during import.
        /// </summary>
        public const string FeatureImportOverwriteVariable = "Import Overwrite Variable";

        /// <summary>
        /// To see if the end-user can overwrite device during import.
        /// </summary>
        public const string FeatureImportOverwriteDevice = "Import Overwrite Device";

        /// <summary>
        /// To see if the end-user can overwrite program during import.
        /// </summary>
        public const string FeatureImportOverwritePou = "Import Overwrite Pou";

        /// <summary>
        /// To see if the end-user can delete a program.
        /// </summary>
        public const string FeatureDeletePou = "Delete Pou";

        /// <summary>
        /// To see if the end-user can edit the POU.
        /// </summary>
        public const string FeatureEditPou = "Edit Pou";

        /// <summary>
        /// To see if the end-user can edit resource...
        /// </summary>
        public const string FeatureEditResource = "Edit Resource";
        #endregion

        #region  Guid definition
        /// <summary>
        /// Parsed once at type initialization. A malformed string would surface there as a
        /// TypeInitializationException.
        /// </summary>
        public static readonly Guid GuidFeatureDefinitionControl = new Guid(GuidFeatureDefinitionControlString);
        #endregion
    }
}
