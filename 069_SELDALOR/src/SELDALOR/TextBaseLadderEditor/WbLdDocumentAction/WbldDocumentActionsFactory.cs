namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    /// <summary>
    /// The WBLD document actions factory.
    /// </summary>
    public class WbldDocumentActionsFactory
    {
        #region Properties.

        /// <summary>
        /// Gets or sets the document wrapper.
        /// </summary>
        public IWbLdDocument DocumentWrapper { private get; set; }

        /// <summary>
        /// Gets or sets the instructions model.
        /// </summary>
        public IInstructionsModel InstructionsModel { private get; set; }

        #endregion

        /// <summary>
        /// The add rung action.
        /// </summary>
        /// <returns>
        /// The <see cref="IWbldDocumentAction"/> .
        /// </returns>
        public IWbldDocumentAction AddRungAction()
        {
            // Each action gets only the services it uses: add instruction also needs
            // InstructionsModel, and the others need only the document. Parent, position and node
            // data are set by the caller before Do is called.
            return new AddRungNodeAction { LdDocument = this.DocumentWrapper };
        }

        /// <summary>
        /// The delete rung action.
        /// </summary>
        /// <returns>
        /// The <see cref="IWbldDocumentAction"/> .
        /// </returns>
        public IWbldDocumentAction DeleteRungAction()
        {
            return new DeleteRungNodeAction { LdDocument = this.DocumentWrapper };
        }

        /// <summary>
        /// The add instruction action.
        /// </summary>
        /// <returns>
        /// The <see cref="IWbldDocumentAction"/> .
        /// </returns>
        public IWbldDocumentAction AddInstructionAction()
        {
            return new AddInstructionNodeAction { LdDocument = this.DocumentWrapper, InstructionsModel = this.InstructionsModel };
        }

        /// <summary>
        /// The delete instruction action.
        /// </summary>
        /// <returns>
        /// The <see cref="IWbldDocumentAction"/> .
        /// </returns>
        public IWbldDocumentAction DeleteInstructionAction()
        {
            return new DeleteInstructionNodeAction { LdDocument = this.DocumentWrapper };
        }

        /// <summary>
        /// The move instruction action.
        /// </summary>
        /// <returns>
        /// The <see cref="IWbldDocumentAction"/> .
        /// </returns>
        public IWbldDocumentAction MoveInstructionAction()
        {
            return new MoveInstructionNodeAction { LdDocument = this.DocumentWrapper };
        }
    }
}
