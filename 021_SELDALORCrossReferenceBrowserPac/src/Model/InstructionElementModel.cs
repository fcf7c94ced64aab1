/*
 * Describes an instruction for the browser, covering functions, function blocks and operators. For
 * the name it first asks the display-name service for a friendlier label and falls back to the raw
 * POU or element name if that label is blank. Whether the instruction counts as user or system
 * defined comes from its POU category. Operators are always treated as system defined.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class InstructionElementModel : SymbolicElementModel
    {
        /// <summary>
        /// Built once per model and shared by the three name lookups.
        /// </summary>
        private readonly CcwCrossReferenceDisplayNameService ccwCrossReferenceDisplayNameService;

        public InstructionElementModel(IAcfSymbolicElement element)
            : base(element)
        {
            ccwCrossReferenceDisplayNameService = new CcwCrossReferenceDisplayNameService();
        }

        protected override string GetName()
        {
            // Checks run in the order function, function block, operator; an element matching none
            // of them gets an empty name.
            if (SymbolicElement is IAcfFunction)
                return GetAcfFunctionName();
            if (SymbolicElement is IAcfFunctionBlock)
                return GetAcfFunctionBlockName();
            if (SymbolicElement is IAcfOperator)
                return GetAcfOperatorName();
            return string.Empty;
        }

        private string GetAcfFunctionName()
        {
            if (SymbolicElement is IAcfFunction)
            {
                // Only the IIsa5Pou view of a function carries the name used here; a function
                // without it yields an empty name.
                var pou = SymbolicElement as IIsa5Pou;
                if (pou != null)
                {
                    // A null, empty or whitespace display name is treated as no label, so the
                    // POU's own name is shown instead.
                    string displayName = ccwCrossReferenceDisplayNameService.GetDisplayName(pou.Name);
                    if (!string.IsNullOrWhiteSpace(displayName))
                        return displayName;
                    return pou.Name;
                }
            }
            return string.Empty;
        }

        private string GetAcfOperatorName()
        {
            var element = SymbolicElement;
            if (element != null)
            {
                // This operator name is mapped to "MOV" by hand before the display-name service is
                // asked, so the service never sees it.
                if (element.Name.Equals("1 gain"))
                    return "MOV";
                string displayName = ccwCrossReferenceDisplayNameService.GetDisplayName(element.Name);
                if (!string.IsNullOrWhiteSpace(displayName))
                    return displayName;
                return element.Name;
            }
            return string.Empty;
        }

        private string GetAcfFunctionBlockName()
        {
            var functionBlock = SymbolicElement as IIsa5FunctionBlock;
            if (functionBlock != null)
            {
                // Function blocks are named after their POU rather than the block element itself.
                string displayName = ccwCrossReferenceDisplayNameService.GetDisplayName(functionBlock.Pou.Name);
                if (!string.IsNullOrWhiteSpace(displayName))
                    return displayName;
                return functionBlock.Pou.Name;
            }
            return string.Empty;
        }

        protected override string GetDefinedBy()
        {
            // Unlike GetName, this casts to the concrete Isa5Function and Isa5FunctionBlock
            // classes; an element that only implements the interfaces falls through to an empty
            // caption.
            if (SymbolicElement is IAcfFunction)
            {
                var function = SymbolicElement as Isa5Function;
                if (function != null)
                {
                    if (function.Category == AcfPouCategory.UserDefined)
                        return stringResources.UserDefinedCaption;
                    return stringResources.SystemDefinedCaption;
                }
            }
            else if (SymbolicElement is IAcfFunctionBlock)
            {
                var functionBlock = SymbolicElement as Isa5FunctionBlock;
                if (functionBlock != null)
                {
                    // A function block's category is read from its POU, which must also be the
                    // concrete Isa5Pou type.
                    var pou = functionBlock.Pou as Isa5Pou;
                    if (pou != null)
                    {
                        if (pou.Category == AcfPouCategory.UserDefined)
                            return stringResources.UserDefinedCaption;
                        return stringResources.SystemDefinedCaption;
                    }
                }
            }
            else if (SymbolicElement is IAcfOperator)
            {
                // Operators have no category to check and always show the system-defined caption.
                return stringResources.SystemDefinedCaption;
            }
            return string.Empty;
        }

        protected override string GetComment()
        {
            // This is a direct cast, so an element that does not implement IAcfCommentedPart
            // throws InvalidCastException during Initialize.
            return ((IAcfCommentedPart)SymbolicElement).Comment;
        }
    }
}
