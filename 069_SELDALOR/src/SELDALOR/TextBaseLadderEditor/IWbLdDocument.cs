using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;


namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// Provides Acf Editor LD document
    /// </summary>
    public interface IWbLdDocument
    {
        /// <summary>
        /// Gets the Acf pou associated with this document.
        /// </summary>
        IAcfPou AcfPou { get; }

        /// <summary>
        /// Gets the Acf language container associated with this document.
        /// </summary>
        IAcfLanguageContainer PouLanguageContainer { get; }

        /// <summary>
        /// Gets the collection of statements contained within the associated pou.
        /// </summary>
        IAcfCollection<IAcfExpression> Statements { get; }

        /// <summary>
        /// Occurs when the document has been reloaded.
        /// </summary>
        event EventHandler DocumentReloaded;

        /// <summary>
        /// Occurs when the document has been saved
        /// </summary>
        event EventHandler DocumentSave;

        /// <summary>
        /// Occurs when the document is about to be saved
        /// </summary>
        event EventHandler DocumentSaving;

        /// <summary>
        /// Create recursive contextual commands to delete an expression, this will ceate a compound command delete children
        /// expression including the designated expression
        /// </summary>
        /// <param name="expression">
        /// Expression to delete
        /// </param>
        void CreateDeleteCommands(IAcfExpression expression);

        /// <summary>
        /// Command to move an expression between two collection providers. This will create a compound command containing the
        /// delete and insert command.
        /// </summary>
        /// <param name="expression">
        /// Expression to move
        /// </param>
        /// <param name="newParent">
        /// New expression collection provider
        /// </param>
        /// <param name="index">
        /// Index of new collection provider
        /// </param>
        void MoveExpressionCommand(IAcfExpression expression, IAcfExpressionCollectionProvider newParent, int index);

        /// <summary>
        /// Perform a compound command.
        /// </summary>
        /// <param name="command">
        /// Command to perform.
        /// </param>
        void CompoundCommandDo(CompoundCommand command);

        /// <summary>
        /// Get an instance assignment command
        /// </summary>
        /// <param name="pouCall">PouCall</param>
        /// <param name="variable">Variable</param>
        /// <param name="forceEnEno">True to force EnEno</param>
        void GetAssignPouCallInstanceCommand(
            IAcfPouCall pouCall,
            IAcfVariable variable,
            bool? forceEnEno);

        /// <summary>
        /// Get an assign pou call command
        /// </summary>
        /// <param name="pouCall">PouCall</param>
        /// <param name="pou">Pou to assign</param>
        /// <param name="nbInputsArguments">Number of input pins</param>
        /// <param name="forceEnEno">True to force EnEno</param>
        void GetAssignPouCallCommand(IAcfPouCall pouCall, IAcfPou pou, uint? nbInputsArguments, bool? forceEnEno);

        /// <summary>
        /// AddContact
        /// </summary>
        /// <param name="collectionProvider"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        IAcfContact WbLdCommandsAddContact(
            IAcfExpressionCollectionProvider collectionProvider,
            AcfContactModifier modifier);

        /// <summary>
        /// Command to insert a new Ld contact in a collection provider
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection Provider
        /// </param>
        /// <param name="modifier">
        /// Ld contact modifier
        /// </param>
        /// <param name="indexToInsertAt">
        /// Insertion index
        /// </param>
        /// <returns>
        /// Ld contact
        /// </returns>
        IAcfContact WbLdCommandsInsertContact(
        IAcfExpressionCollectionProvider collectionProvider,
        AcfContactModifier modifier,
        int indexToInsertAt);

        /// <summary>
        /// Command to add a Ld coil in a collection provider
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection Provider
        /// </param>
        /// <param name="modifier">
        /// Ld coil modifier
        /// </param>
        /// <returns>
        /// Ld coil
        /// </returns>
        IAcfCoil WbLdCommandsAddCoil(IAcfExpressionCollectionProvider collectionProvider, AcfCoilModifier modifier);



        /// <summary>
        /// Command to add a Ld jump in a collection Provider
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection Provider
        /// </param>
        /// <returns>
        /// Ld Jump
        /// </returns>
        IAcfJump WbLdCommandsAddJump(IAcfExpressionCollectionProvider collectionProvider);


        /// <summary>
        /// Command to add a Ld return in a collection provider
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection Provider
        /// </param>
        /// <returns>
        /// Ld Return
        /// </returns>
        IAcfReturn WbLdCommandsAddReturn(IAcfExpressionCollectionProvider collectionProvider);

        /// <summary>
        /// Command to add a Ld block in a collection provider 
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection provider
        /// </param>
        /// <returns>
        /// Ld block
        /// </returns>
        IAcfPouCall WbLdCommandsAddBlock(IAcfExpressionCollectionProvider collectionProvider);

        /// <summary>
        /// Command to insert a new Ld block in a collection provider 
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection provider
        /// </param>
        /// <param name="indexToInsertAt">
        /// Insertion index
        /// </param>
        /// <returns>
        /// Ld block
        /// </returns>
        IAcfPouCall WbLdCommandsInsertBlock(IAcfExpressionCollectionProvider collectionProvider, int indexToInsertAt);

        /// <summary>
        /// Command to add a Ld Branch in a collection provider 
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection provider
        /// </param>
        /// <returns>
        /// Ld Branch
        /// </returns>
        IAcfBranch WbLdCommandsAddBranch(IAcfExpressionCollectionProvider collectionProvider);

        /// <summary>
        /// Command to insert a new Ld Branch in a collection provider 
        /// </summary>
        /// <param name="collectionProvider">
        /// Collection provider
        /// </param>
        /// <param name="indexToInsertAt">
        /// Insertion index
        /// </param>
        /// <returns>
        /// Ld Branch
        /// </returns>
        IAcfBranch WbLdCommandsInsertBranch(IAcfExpressionCollectionProvider collectionProvider, int indexToInsertAt);

        /// <summary>
        /// Command to insert a Ld Rung after a specific Rung.
        /// </summary>
        /// <param name="rung">
        /// The specific rung.
        /// </param>
        /// <returns>
        /// The inserted rung.
        /// </returns>
        IAcfRung WbLdCommandsInsertRungAfter(IAcfRung rung);

        /// <summary>
        /// Command to insert a new Ld Rung when the collection is empty
        /// </summary>
        /// <returns>
        /// The inserted rung.
        /// </returns>
        IAcfRung WbLdCommandsInsertFirstRung();

        /// <summary>
        /// Comment text shown above the rung.
        /// </summary>
        string GetComment(IAcfRung rung);

        /// <summary>
        /// Replaces the rung comment with the given text.
        /// </summary>
        void SetComment(IAcfRung rung, string text);

        /// <summary>
        /// Sets the label that jumps can target.
        /// </summary>
        void SetRungNodeLabel(IAcfRung rung, string label);

        /// <summary>
        /// Selects specified text document range.
        /// </summary>
        /// <param name="acfExpression">
        /// The Acf node to select.
        /// </param>
        void SelectExpression(IAcfExpression acfExpression);

        /// <summary>
        /// Select specified tex document range.
        /// </summary>
        /// <param name="expressions">
        /// All Acf nodes to select.
        /// </param>
        void SelectExpression(IEnumerable<IAcfExpression> expressions);

        /// <summary>
        /// Command to assign the name of the argument
        /// </summary>
        /// <param name="argument">The argument</param>
        /// <param name="name">Name to assign</param>
        void AssignArgumentCommand(IAcfExpression argument, string name);

        /// <summary>
        /// Command to assign the jump label name
        /// </summary>
        /// <param name="jump">The jump</param>
        /// <param name="name">Name to assign</param>
        void AssignJumpLabelNameCommand(IAcfJump jump, string name);

        /// <summary>
        /// Adds a block that holds text the instruction catalogue did not recognise, so the content
        /// is kept.
        /// </summary>
        IAcfPouCall CreateUnknownBlock(IAcfExpressionCollectionProvider collectionProvider, string content);

        /// <summary>
        /// Same as CreateUnknownBlock, but places the block at the given index.
        /// </summary>
        IAcfPouCall InsertUnknownBlock(IAcfExpressionCollectionProvider collectionProvider, string content, int indexToInsertAt);
    }
}
