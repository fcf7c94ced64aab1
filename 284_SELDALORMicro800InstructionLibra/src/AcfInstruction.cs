namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.Diagnostics;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using ZalveLia.Acf.Control;

    using DataObject = System.Windows.DataObject;

    /// <summary>
    /// Represents a function or function block of the project, listed in the user-defined
    /// category. Its drag data carries the POU, by which the library finds it again when the POU
    /// is removed.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class AcfInstruction : InstructionBase
    {
        public AcfInstruction(object editor, IAcfPou pou)
            : base(editor)
        {
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }

            this.IsShowImage = true;
            this.Name = pou.Name;
            this.DisplayName = pou.Name;
            this.ToolTipText = string.IsNullOrWhiteSpace(pou.Documentation) ? pou.Name : pou.Documentation;
            this.SearchKeywords = InstructionResourceCategory.GetInstructionSearchKeywords(pou.Name);
            this.CategoryName = AcfInstructionLibrary.UserDefinedCategoryName;
            this.CategoryDisplayName = AcfInstructionLibrary.UserDefinedCategoryName;
            this.F1Keyword = pou.Name;
            this.Image = ImageHelper.ConvertIconToBitmapSource(pou.Kind == AcfPouKind.Function ? SharedResources.CFU : SharedResources.CFB, 32);

            var dataToDrag = new DataObject();
            dataToDrag.SetData(typeof(IAcfPou), pou);
            this.DragData = dataToDrag;
        }

        /// <summary>
        /// Hands the POU to the editor, as a drop of the drag data would.
        /// </summary>
        protected override void AddInstructionOnEditor()
        {
            var toolboxUser = this.EditorView as IVsToolboxUser;
            var dragData = this.DragData as DataObject;
            if (toolboxUser != null && dragData != null)
            {
                toolboxUser.ItemPicked(new OleDataObject(dragData));
            }
        }
    }
}
