using System;

namespace ZalveLia.Workbench.IoWiringTool.Vsx
{
    /// <summary>
    /// Contains all globally unique identifier (GUID) definitions.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("Company.VSCTCodeGenerator.VSCTCodeGenerator", "1.0.0.0")]
    public class IoWiringTool
    {
        #region UI Categories

        /// <summary>Guid value for the "83285929-227c-11d3-b870-00c04f79f802" UI Category</summary>
        public static readonly Guid Group_Undefined = new Guid("83285929-227c-11d3-b870-00c04f79f802");
        /// <summary>Guid value for the "83285929-227c-11d3-b870-00c04f79f802" UI Category</summary>
        public const string Group_UndefinedString = "83285929-227c-11d3-b870-00c04f79f802";


        /// <summary>Guid value for the "8328592a-227c-11d3-b870-00c04f79f802" UI Category</summary>
        public static readonly Guid Pkg_Undefined = new Guid("8328592a-227c-11d3-b870-00c04f79f802");
        /// <summary>Guid value for the "8328592a-227c-11d3-b870-00c04f79f802" UI Category</summary>
        public const string Pkg_UndefinedString = "8328592a-227c-11d3-b870-00c04f79f802";

        #endregion

        #region GUIDS

        /// <summary>Guid value for the "868640F8-3FF1-4E81-B27D-EB3BE587B4A5" Node</summary>
        public static readonly Guid guidIoWiringToolNode = new Guid("868640F8-3FF1-4E81-B27D-EB3BE587B4A5");
        /// <summary>Guid value for the "868640F8-3FF1-4E81-B27D-EB3BE587B4A5" Node</summary>
        public const string guidIoWiringToolNodeString = "868640F8-3FF1-4E81-B27D-EB3BE587B4A5";


        /// <summary>Guid value for the "E85961B5-B415-4411-8F7F-935DB4249BFC" Default</summary>
        public static readonly Guid guidIoWiringToolDefault = new Guid("E85961B5-B415-4411-8F7F-935DB4249BFC");
        /// <summary>Guid value for the "E85961B5-B415-4411-8F7F-935DB4249BFC" Default</summary>
        public const string guidIoWiringToolDefaultString = "E85961B5-B415-4411-8F7F-935DB4249BFC";


        /// <summary>Guid value for the "64282b51-e3df-4118-8473-80a8f128777a" Pkg</summary>
        public static readonly Guid guidIoWiringToolPkg = new Guid("64282b51-e3df-4118-8473-80a8f128777a");
        /// <summary>Guid value for the "64282b51-e3df-4118-8473-80a8f128777a" Pkg</summary>
        public const string guidIoWiringToolPkgString = "64282b51-e3df-4118-8473-80a8f128777a";


        /// <summary>Guid value for the "90e70d16-0b61-44d0-8ded-c87f1044b94f" CmdSet</summary>
        public static readonly Guid guidIoWiringToolCmdSet = new Guid("90e70d16-0b61-44d0-8ded-c87f1044b94f");
        /// <summary>Guid value for the "90e70d16-0b61-44d0-8ded-c87f1044b94f" CmdSet</summary>
        public const string guidIoWiringToolCmdSetString = "90e70d16-0b61-44d0-8ded-c87f1044b94f";


        /// <summary>Guid value for the "2d07a50d-ed77-437b-9550-ecd2a9126976" VsxEditorFactory</summary>
        public static readonly Guid guidIoWiringToolVsxEditorFactory = new Guid("2d07a50d-ed77-437b-9550-ecd2a9126976");
        /// <summary>Guid value for the "2d07a50d-ed77-437b-9550-ecd2a9126976" VsxEditorFactory</summary>
        public const string guidIoWiringToolVsxEditorFactoryString = "2d07a50d-ed77-437b-9550-ecd2a9126976";


        /// <summary>Guid value for the "d309f794-903f-11d0-9efc-00a0c911004f" Image Catalog</summary>
        public static readonly Guid guidOfficeIcon = new Guid("d309f794-903f-11d0-9efc-00a0c911004f");
        /// <summary>Guid value for the "d309f794-903f-11d0-9efc-00a0c911004f" Image Catalog</summary>
        public const string guidOfficeIconString = "d309f794-903f-11d0-9efc-00a0c911004f";


        /// <summary>Guid value for the "71fff2a2-873a-4996-9278-03991cd85f9e" Images</summary>
        public static readonly Guid guidImages = new Guid("71fff2a2-873a-4996-9278-03991cd85f9e");
        /// <summary>Guid value for the "71fff2a2-873a-4996-9278-03991cd85f9e" Images</summary>
        public const string guidImagesString = "71fff2a2-873a-4996-9278-03991cd85f9e";

        #endregion

        #region NEW COMMANDS

        /// <summary>Command ID value for the "257" Menu Command</summary>
        public const int cmdidIoWiringTool = 0x101;

        /// <summary>Command ID value for the "4128" Menu Group</summary>
        public const int MyMenuGroup = 0x1020;

        /// <summary>Command ID value for the "icon" Image</summary>
        public const int icon = 0x1;

        /// <summary>Command ID value for the "msotcidNoIcon" Image Catalog Name Constant</summary>
        public const int msotcidNoIcon = 746;

        #endregion
    }
}
