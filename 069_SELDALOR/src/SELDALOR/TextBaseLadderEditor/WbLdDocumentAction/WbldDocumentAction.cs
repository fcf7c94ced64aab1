namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// The wbld document action.
    /// </summary>
    public abstract class WbldDocumentAction : IWbldDocumentAction
    {
        #region Properties.

        /// <summary>
        /// Gets or sets the parent expression provider.
        /// </summary>
        public IAcfExpressionCollectionProvider ParentExpressionProvider { protected get; set; }

        /// <summary>
        /// Gets or sets the ld document.
        /// </summary>
        public IWbLdDocument LdDocument { protected get; set; }

        /// <summary>
        /// Gets or sets the instructions model.
        /// </summary>
        public IInstructionsModel InstructionsModel { protected get; set; }
        
        /// <summary>
        /// Gets or sets the position index.
        /// </summary>
        public int PositionIndex { protected get; set; }

        /// <summary>
        /// Gets or sets the node element name.
        /// </summary>
        public string NodeElementName { protected get; set; }

        /// <summary>
        /// Gets or sets the node element param list.
        /// </summary>
        public IList<string> NodeElementParamList { protected get; set; }
        
        /// <summary>
        /// Gets or sets the cur instruction node.
        /// </summary>
        public InstructionAstNode CurInstructionNode { get; set; }
        
        #endregion
        
        /// <summary>
        /// Method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public virtual IAcfExpression Do()
        {
            // The base action makes no change and returns null; subclasses override it to edit the
            // document.
            return null;
        }
    }
}
