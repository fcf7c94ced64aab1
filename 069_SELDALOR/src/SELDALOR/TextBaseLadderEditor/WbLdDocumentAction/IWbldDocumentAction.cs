using System.Collections.Generic;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    /// <summary>
    /// Describes command to manipulate acf nodes
    /// </summary>
    public interface IWbldDocumentAction
    {
        /// <summary>
        /// Parent(provider) of acf node in document
        /// </summary>
        IAcfExpressionCollectionProvider ParentExpressionProvider { set; }

        /// <summary>
        /// Index in the provider
        /// </summary>
        int PositionIndex { set; }

        /// <summary>
        /// Element name of an instruction node
        /// </summary>
        string NodeElementName { set; }

        /// <summary>
        /// Current instruction node
        /// </summary>
        InstructionAstNode CurInstructionNode { get; set; }

        /// <summary>
        /// Parameters of an block node
        /// </summary>
        IList<string> NodeElementParamList { set; }


        /// <summary>
        /// Execute the command
        /// </summary>
        /// <returns>
        /// Acf node affected by the command
        /// </returns>
        IAcfExpression Do();
    }
}
