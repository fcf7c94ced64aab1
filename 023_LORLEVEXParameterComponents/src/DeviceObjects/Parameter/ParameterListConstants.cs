namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Constants specific to Parameter List that are not user setable.
    /// </summary>
    internal static class ParameterListConstants
    {
        /// <summary>
        /// Registry key for UDC platform.
        /// </summary>
        public const string RegistryKey = "SOFTWARE\\Fenlevio Automation\\UDC\\4\\ParameterList";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Port column on Parameter List
        /// </summary>
        public const string PortColumnHeader = "ParameterList_ColumnHeader_Port";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Port column on Parameter List
        /// </summary>
        public const string PortColumnWidth = "ParameterList_DefaultColumnWidth_Port";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Number column on Parameter List
        /// </summary>
        public const string NumberColumnHeader = "ParameterList_ColumnHeader_Number";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Number column on Parameter List
        /// </summary>
        public const string NumberColumnWidth = "ParameterList_DefaultColumnWidth_Number";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Name column on Parameter List
        /// </summary>
        public const string NameColumnHeader = "ParameterList_ColumnHeader_Name";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Name column on Parameter List
        /// </summary>
        public const string NameColumnWidth = "ParameterList_DefaultColumnWidth_Name";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Value column on Parameter List
        /// </summary>
        public const string ValueColumnHeader = "ParameterList_ColumnHeader_Value";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Value column on Parameter List
        /// </summary>
        public const string ValueColumnWidth = "ParameterList_DefaultColumnWidth_Value";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Units column on Parameter List
        /// </summary>
        public const string UnitsColumnHeader = "ParameterList_ColumnHeader_Units";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Units column on Parameter List
        /// </summary>
        public const string UnitsColumnWidth = "ParameterList_DefaultColumnWidth_Units";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Internal Value column on Parameter List
        /// </summary>
        public const string InternalValueColumnHeader = "ParameterList_ColumnHeader_InternalValue";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Internal Value column on Parameter List
        /// </summary>
        public const string InternalValueColumnWidth = "ParameterList_DefaultColumnWidth_InternalValue";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Link column on Parameter List
        /// </summary>
        public const string LinkColumnHeader = "ParameterList_ColumnHeader_Link";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Link column on Parameter List
        /// </summary>
        public const string LinkColumnWidth = "ParameterList_DefaultColumnWidth_Link";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Default column on Parameter List
        /// </summary>
        public const string DefaultColumnHeader = "ParameterList_ColumnHeader_Default";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Default column on Parameter List
        /// </summary>
        public const string DefaultColumnWidth = "ParameterList_DefaultColumnWidth_Default";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Min column on Parameter List
        /// </summary>
        public const string MinColumnHeader = "ParameterList_ColumnHeader_Min";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Min column on Parameter List
        /// </summary>
        public const string MinColumnWidth = "ParameterList_DefaultColumnWidth_Min";

        /// <summary>
        /// Name of the string resource used to determine
        /// the heading for the Max column on Parameter List
        /// </summary>
        public const string MaxColumnHeader = "ParameterList_ColumnHeader_Max";

        /// <summary>
        /// Name of the numeric resource used to determine
        /// the default width for the Max column on Parameter List
        /// </summary>
        public const string MaxColumnWidth = "ParameterList_DefaultColumnWidth_Max";
    }
}
