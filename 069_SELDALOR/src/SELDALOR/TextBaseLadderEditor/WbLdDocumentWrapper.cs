/*
 * Wraps a ladder-diagram language container view so callers can read its POU and top-level
 * statements, change the expression selection, and edit the ladder through the document's command
 * factory and invoker. The editing methods create typed commands from the factory, fill in targets
 * and values, and pass each one to CommandDo. CommandDo executes the command and, while
 * CompoundCommandDo is running, also pushes it into the active compound command. Methods that
 * create an element read it back from the target collection by position after execution, so they
 * depend on the command having placed it there. Save, saving and reload notifications of the
 * underlying document are re-raised as plain EventHandler events with this wrapper as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Workbench.Mlge.LD.Internal.Command;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.Command;
using Microsoft.VisualStudio.Shell;
using System.Collections;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Mlge.LD.Internal;


namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// Implements IWbLdDocument over one container view. The view, its document and the command
    /// services are captured once in the constructor and never replaced, even when the document
    /// reloads.
    /// </summary>
    public class WbLdDocumentWrapper : IWbLdDocument
    {
        /// <summary>
        /// Non-null only while CompoundCommandDo is inside cmdInvoker.Do. CommandDo checks it to
        /// decide whether to push each executed command.
        /// </summary>
        private CompoundCommand compoundCommand = null;
        private readonly ZalveLia.Workbench.Mlge.LD.Internal.IWbLdLanguageContainerView containerView;
        /// <summary>
        /// Taken from the view once at construction. Reloads are observed on this same object
        /// rather than by fetching a new one.
        /// </summary>
        private readonly ZalveLia.Workbench.Mlge.Aam.IWbLanguageContainerDocument document;
        /// <summary>
        /// Both stay null when the document does not implement the matching provider interfaces, so
        /// the command-creating methods below require a document that implements both.
        /// </summary>
        private readonly IWbCommandFactory cmdFactory;
        private readonly IWbCommandInvoker cmdInvoker;


        #region constructeur, properties et events
        public WbLdDocumentWrapper(ZalveLia.Workbench.Mlge.LD.Internal.IWbLdLanguageContainerView containerView)
        {
            this.containerView = containerView;
            this.document = this.containerView.LanguageContainerDocument;
            // Subscribed before the provider checks below, so reload and save notifications are
            // wired even when the constructor returns early.
            this.document.DocumentReloaded += new ZalveLia.Workbench.Mlge.Aam.DocumentReloadedEventHandler(this.OnHandleDocumentReloaded);
            this.AttachSaveHandlers();

            ZalveLia.Workbench.Internal.Command.IWbCommandFactoryProvider factoryProvider = this.document as ZalveLia.Workbench.Internal.Command.IWbCommandFactoryProvider;
            // An early return here leaves both cmdFactory and cmdInvoker null. The invoker is only
            // assigned when the factory provider is present too.
            if (factoryProvider == null) return;
            ZalveLia.Workbench.Internal.Command.IWbCommandInvokerProvider invokerProvider = this.document as ZalveLia.Workbench.Internal.Command.IWbCommandInvokerProvider;
            if (invokerProvider == null) return;

            this.cmdFactory = factoryProvider.CommandFactory;
            this.cmdInvoker = invokerProvider.CommandInvoker;
        }

        /// <summary>
        /// Casts the current language container on every access, so it follows whatever container
        /// the document reports. It is null when that container does not provide expressions, and
        /// Statements and the rung methods dereference it directly.
        /// </summary>
        private ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider AcfExpressionCollectionProvider
        {
            get { return PouLanguageContainer as ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider; }
        }

        /// <summary>
        /// Raised after a reload, once the save handlers have been reattached.
        /// </summary>
        public event EventHandler DocumentReloaded;

        /// <summary>
        /// Relayed from the container document's DocumentSaved event. The original event arguments
        /// are dropped.
        /// </summary>
        public event EventHandler DocumentSave;

        /// <summary>
        /// Relayed from the container document's DocumentSaving event with EventArgs.Empty.
        /// </summary>
        public event EventHandler DocumentSaving;


        #endregion

        #region IWbLdDocument Members

        public ZalveLia.Acf.Control.IAcfPou AcfPou
        {
            get { return this.document.Pou; }
          }

        public ZalveLia.Acf.Control.IAcfLanguageContainer PouLanguageContainer
        {
            get { return this.document.PouLanguageContainer; }
        }

        /// <summary>
        /// Sets the active compound command so that CommandDo calls made while the invoker runs it
        /// are pushed into it. The finally block clears it even when Do throws, so later unrelated
        /// edits are not captured.
        /// </summary>
        public void CompoundCommandDo(CompoundCommand command)
        {
            this.compoundCommand = command;                        
            try
            {
                this.cmdInvoker.Do(command);            
            }
            finally
            {
                this.compoundCommand = null;
            }
        }

        public void CreateDeleteCommands(ZalveLia.Acf.Control.Imperative.IAcfExpression expression)
        {
            // The index is taken before deletion. Afterwards, the statement that followed the
            // deleted one moves into that slot.
            int previousRungIndex = this.AcfExpressionCollectionProvider.Statements.IndexOf(expression);            
            ZalveLia.Workbench.Mlge.LD.Internal.Command.IWbDeleteExpressionCommand command = this.cmdFactory.CreateCommand(typeof(ZalveLia.Workbench.Mlge.LD.Internal.Command.IWbDeleteExpressionCommand)) as ZalveLia.Workbench.Mlge.LD.Internal.Command.IWbDeleteExpressionCommand;
            // When the factory cannot create the delete command, nothing is removed, yet the
            // selection step below still runs on the unchanged list.
            if (command != null)
            {
                command.ExpressionToDelete = expression;
                CommandDo(command);
            }

            // Selects that follower only when the index is below Count - 1 after deletion. With
            // [A, B, C], deleting A leaves [B, C] and 0 < 1 selects B; deleting B leaves [A, C]
            // and 1 < 1 selects nothing. An expression that is not a top-level statement gives -1
            // and no selection.
            if (previousRungIndex != -1 && previousRungIndex < (this.AcfExpressionCollectionProvider.Statements.Count - 1))
                this.SelectExpression(this.AcfExpressionCollectionProvider.Statements[previousRungIndex]);
        }

        public ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Control.Imperative.IAcfExpression> Statements
        {
            get { return this.AcfExpressionCollectionProvider.Statements; }
        }

        public void SelectExpression(ZalveLia.Acf.Control.Imperative.IAcfExpression expression)
        {                        
            // Replaces the whole selection with the single expression rather than extending it.
            // ExpressionSelection is used through ICollection here, while the overload below needs
            // its AddRange.
            ICollection<IAcfExpression> selection = this.containerView.ExpressionSelection;            
            selection.Clear();
            selection.Add(expression);
        }

        public void SelectExpression(IEnumerable<ZalveLia.Acf.Control.Imperative.IAcfExpression> expressions)
        {            
            IWbLdExpressionSelection selection = this.containerView.ExpressionSelection;
            selection.Clear();
            selection.AddRange(expressions);            
        }

        /// <summary>
        /// Despite the Get prefix, this executes up to three commands on the call: the called POU
        /// name, the instance name, then optional EN/ENO forcing. The variable must be non-null
        /// because its Name is always read.
        /// </summary>
        public void GetAssignPouCallInstanceCommand(IAcfPouCall pouCall, IAcfVariable variable,bool? forceEnEno)
        {
            IWbAssignPouCallCalledPouNameCommand assignCalledPouCommand = this.cmdFactory.CreateCommand(typeof(IWbAssignPouCallCalledPouNameCommand)) as IWbAssignPouCallCalledPouNameCommand;
            if (assignCalledPouCommand != null)
            {
                assignCalledPouCommand.PouCallToModify = pouCall;
                // The called POU name is only set when the variable's data type is itself a POU.
                // Otherwise the command still executes with NewCalledPouName left as the factory
                // created it.
                IAcfPou pou = variable.DataType as IAcfPou;
                if (pou != null)
                {
                    assignCalledPouCommand.NewCalledPouName = pou.Name;
                }
                this.CommandDo(assignCalledPouCommand);
            }

            IWbAssignPouCallInstanceNameCommand instanceNameCommand = this.cmdFactory.CreateCommand(typeof(IWbAssignPouCallInstanceNameCommand)) as IWbAssignPouCallInstanceNameCommand;
            if (instanceNameCommand != null)
            {
                instanceNameCommand.PouCallToModify = pouCall;
                instanceNameCommand.NewInstanceName = variable.Name;
                this.CommandDo(instanceNameCommand);
            }                       

            // A null forceEnEno leaves the call's EN/ENO setting untouched; true or false is
            // applied as given.
            if (forceEnEno != null)
            {
                IWbForceEnEnoOfPouCallCommand forceEnEnoCmd = this.cmdFactory.CreateCommand(typeof(IWbForceEnEnoOfPouCallCommand)) as IWbForceEnEnoOfPouCallCommand;
                if (forceEnEnoCmd != null)
                {
                    forceEnEnoCmd.PouCallToModify = pouCall;
                    forceEnEnoCmd.ForceEnEno = (bool)forceEnEno;
                    CommandDo(forceEnEnoCmd);
                }
            }
        }
        
        /// <summary>
        /// Points the call at the given POU, optionally forces EN/ENO, then pads the call with
        /// extra input arguments when more inputs are requested than the POU declares.
        /// </summary>
        public void GetAssignPouCallCommand(IAcfPouCall pouCall, IAcfPou pou, uint? nbInputsArguments, bool? forceEnEno)
        {            
            IWbAssignPouCallCalledPouNameCommand assignCalledPouCommand = this.cmdFactory.CreateCommand(typeof(IWbAssignPouCallCalledPouNameCommand)) as IWbAssignPouCallCalledPouNameCommand;
            if (assignCalledPouCommand != null)
            {
                assignCalledPouCommand.PouCallToModify = pouCall;
                assignCalledPouCommand.NewCalledPouName = pou.Name;
                CommandDo(assignCalledPouCommand);
            }

            if (forceEnEno != null)
            {
                IWbForceEnEnoOfPouCallCommand forceEnEnoCmd = this.cmdFactory.CreateCommand(typeof(IWbForceEnEnoOfPouCallCommand)) as IWbForceEnEnoOfPouCallCommand;
                if (forceEnEnoCmd != null)
                {
                    forceEnEnoCmd.PouCallToModify = pouCall;
                    forceEnEnoCmd.ForceEnEno = (bool)forceEnEno;
                    CommandDo(forceEnEnoCmd);
                }
            }

            // Null and zero both mean no padding.
            if (nbInputsArguments != null && nbInputsArguments != 0)
            {
                // Counts only variables of Input kind on the POU. The difference between
                // nbInputsArguments and this count is how many arguments are inserted.
                int nbPouVariablesInputs = pou.Variables.Count(x => x.Kind == AcfVariableKind.Input);

                int index = 0;
                // Finds the insertion point: the first argument that is an output or whose
                // reference is the ENO name, or Count if there is none. The cast runs only for
                // non-output arguments, which must therefore be IAcfElementAccess, and
                // CalledPouENO must be non-null. This scan sees the arguments as left by the
                // commands already executed above.
                while (index < pouCall.Arguments.Count
                    && (!pouCall.Arguments[index].IsOutput && ((IAcfElementAccess)pouCall.Arguments[index]).Reference != pouCall.CalledPouENO.Name))
                    index++;

                // A uint? minus an int is computed as long?, so a requested count below the POU's
                // inputs gives a negative bound and no inserts. Example: with nbInputsArguments 4,
                // two POU inputs and arguments [IN1, IN2, OUT], index stops at 2 and inputs are
                // inserted at 2 and 3, before OUT.
                for (int i = 0; i < (nbInputsArguments - nbPouVariablesInputs); i++)
                {
                    IWbInsertNewArgumentCommand argCommand = this.cmdFactory.CreateCommand(typeof(IWbInsertNewArgumentCommand)) as IWbInsertNewArgumentCommand;
                    if (argCommand != null)
                    {
                        argCommand.PouCallToAddArgumentTo = pouCall;
                        // Each insert shifts later arguments right, so index + i keeps the new
                        // inputs contiguous and in order.
                        argCommand.IndexToInsertAt = index + i;
                        argCommand.IsOutput = false;
                        CommandDo(argCommand);
                    }
                }
            }

        }

        /// <summary>
        /// Appends a contact at the end of the collection and returns it. Count is captured before
        /// the insert so that it becomes the new element's index. The cast yields null if something
        /// else sits there, and an insert that adds nothing leaves that index out of range.
        /// </summary>
        public IAcfContact WbLdCommandsAddContact(IAcfExpressionCollectionProvider collectionProvider, AcfContactModifier modifier)
        {
            IWbInsertNewContactCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewContactCommand)) as IWbInsertNewContactCommand;
            if (cmd == null)
                return null;

            int index = collectionProvider.Statements.Count;
            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmd.ContactModifierOfContactToAdd = modifier;
            cmd.IndexToInsertAt = index;
            CommandDo(cmd);

            return collectionProvider.Statements[index] as IAcfContact;
        }

        /// <summary>
        /// Same as WbLdCommandsAddContact but at the caller's index, which is read back after
        /// execution to return the new contact.
        /// </summary>
        public IAcfContact WbLdCommandsInsertContact(IAcfExpressionCollectionProvider collectionProvider, AcfContactModifier modifier, int indexToInsertAt)
        {
            IWbInsertNewContactCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewContactCommand)) as IWbInsertNewContactCommand;
            if (cmd == null)
                return null;
            
            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmd.ContactModifierOfContactToAdd = modifier;
            cmd.IndexToInsertAt = indexToInsertAt;
            CommandDo(cmd);

            return collectionProvider.Statements[indexToInsertAt] as IAcfContact;
        }

        /// <summary>
        /// No index is given to the add-coil command; the result is taken as the last statement. It
        /// is therefore null on an empty collection or when the last statement is not a coil.
        /// </summary>
        public IAcfCoil WbLdCommandsAddCoil(IAcfExpressionCollectionProvider collectionProvider, AcfCoilModifier modifier)
        {
            IWbAddNewCoilCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAddNewCoilCommand)) as IWbAddNewCoilCommand;
            if (cmd == null)
                return null;

            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmd.CoilModifierOfCoilToAdd = modifier;
            CommandDo(cmd);

            return collectionProvider.Statements.LastOrDefault() as IAcfCoil;
        }

        /// <summary>
        /// Like WbLdCommandsAddCoil, the new jump is taken as the last statement, and the result is
        /// null if that is not a jump.
        /// </summary>
        public IAcfJump WbLdCommandsAddJump(IAcfExpressionCollectionProvider collectionProvider)
        {
            IWbAddNewJumpCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAddNewJumpCommand)) as IWbAddNewJumpCommand;
            if (cmd == null)
                return null;

            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;            
            CommandDo(cmd);
            return collectionProvider.Statements.LastOrDefault() as IAcfJump;
        }

        /// <summary>
        /// Like WbLdCommandsAddCoil, the result is the last statement, or null if that is not a
        /// return.
        /// </summary>
        public IAcfReturn WbLdCommandsAddReturn(IAcfExpressionCollectionProvider collectionProvider)
        {
            IWbAddNewReturnCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAddNewReturnCommand)) as IWbAddNewReturnCommand;
            if (cmd == null)
                return null;

            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            CommandDo(cmd);
            return collectionProvider.Statements.LastOrDefault() as IAcfReturn;
        }

        /// <summary>
        /// Appends a POU call at index Count, with no called name assigned here, and reads it back
        /// at that index.
        /// </summary>
        public IAcfPouCall WbLdCommandsAddBlock(IAcfExpressionCollectionProvider collectionProvider)
        {
            IWbInsertNewPouCallCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewPouCallCommand)) as IWbInsertNewPouCallCommand;
            if (cmd == null)
                return null;

            int index = collectionProvider.Statements.Count;                        
            cmd.IndexToInsertAt = index;
            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            CommandDo(cmd);
            
            return collectionProvider.Statements[index] as IAcfPouCall;
        }

        /// <summary>
        /// Inserts a POU call at the caller's index and returns whatever sits there afterwards, or
        /// null if that is not a POU call.
        /// </summary>
        public IAcfPouCall WbLdCommandsInsertBlock(IAcfExpressionCollectionProvider collectionProvider, int indexToInsertAt)
        {     
            IWbInsertNewPouCallCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewPouCallCommand)) as IWbInsertNewPouCallCommand;
            if (cmd == null)
                return null;
            
            cmd.IndexToInsertAt = indexToInsertAt; 
            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            CommandDo(cmd);
            return collectionProvider.Statements[indexToInsertAt] as IAcfPouCall;
        }

        /// <summary>
        /// Appends a branch using the same captured-Count pattern as WbLdCommandsAddContact.
        /// </summary>
        public IAcfBranch WbLdCommandsAddBranch(IAcfExpressionCollectionProvider collectionProvider)
        {
            IWbInsertNewBranchCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewBranchCommand)) as IWbInsertNewBranchCommand;
            if (cmd == null)
                return null;

            int index = collectionProvider.Statements.Count;
            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmd.IndexToInsertAt = index;
            CommandDo(cmd);
            return collectionProvider.Statements[index] as IAcfBranch;
        }

        /// <summary>
        /// Inserts at the caller's index and returns what sits there afterwards, or null if it is
        /// not a branch.
        /// </summary>
        public IAcfBranch WbLdCommandsInsertBranch(IAcfExpressionCollectionProvider collectionProvider, int indexToInsertAt)
        {
            IWbInsertNewBranchCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewBranchCommand)) as IWbInsertNewBranchCommand;
            if (cmd == null)
                return null;

            cmd.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmd.IndexToInsertAt = indexToInsertAt;
            CommandDo(cmd);

            return collectionProvider.Statements[indexToInsertAt] as IAcfBranch;
        }

        /// <summary>
        /// Always inserts into the top-level statement list. A rung that is not found gives IndexOf
        /// -1, so the new rung goes to index 0; with [R1, R2] and R1 given, it goes to index 1.
        /// </summary>
        public IAcfRung WbLdCommandsInsertRungAfter(IAcfRung rung)
        {
            int indexToInsertAt = Statements.IndexOf(rung) + 1;
            IWbInsertNewRungCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewRungCommand)) as IWbInsertNewRungCommand;
            if (cmd == null)
                return null;

            cmd.ExpressionCollectionProviderToAddTo = AcfExpressionCollectionProvider;
            cmd.IndexToInsertAt = indexToInsertAt;
            CommandDo(cmd);

            return Statements[indexToInsertAt] as IAcfRung;   
        }

        public IAcfRung WbLdCommandsInsertFirstRung()
        {            
            IWbInsertNewRungCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbInsertNewRungCommand)) as IWbInsertNewRungCommand;
            if (cmd == null)
                return null;

            // Defaults to appending when no rung exists yet; otherwise the new rung takes the
            // first rung's index. With [X, R1, R2], where X is not a rung, it is inserted at 1,
            // after X and before R1.
            int indexToInsertAt = this.Statements.Count;
            IAcfRung firstRung = this.GetFirstRung();
            if (firstRung != null)
                indexToInsertAt = this.Statements.IndexOf(firstRung);

            cmd.ExpressionCollectionProviderToAddTo = AcfExpressionCollectionProvider;
            cmd.IndexToInsertAt = indexToInsertAt;
            CommandDo(cmd);

            return Statements[indexToInsertAt] as IAcfRung;
        }

        public void SetRungNodeLabel(IAcfRung rung, string label)
        {
            // Sets the rung's label through a command, so it joins any active compound command.
            // Nothing happens if the factory returns no command.
            IWbAssignRungLabelNameCommand assignRungNameCommand = this.cmdFactory.CreateCommand(typeof(IWbAssignRungLabelNameCommand)) as IWbAssignRungLabelNameCommand;
            if (assignRungNameCommand != null)
            {
                assignRungNameCommand.RungToModify = rung;
                assignRungNameCommand.NewLabelName = label;
                CommandDo(assignRungNameCommand);
            }      
        }

        public void MoveExpressionCommand(ZalveLia.Acf.Control.Imperative.IAcfExpression expression, ZalveLia.Acf.Control.Imperative.IAcfExpressionCollectionProvider newParent, int index)
        {
            // Moves the expression into newParent at index, which may be a different collection
            // from its current one. Nothing happens if the move command cannot be created.
            IWbMoveExpressionCommand moveCmd = this.cmdFactory.CreateCommand(typeof(IWbMoveExpressionCommand)) as IWbMoveExpressionCommand;
            if (moveCmd == null)
                return;

            moveCmd.ExpressionCollectionProviderToAddTo = newParent;
            moveCmd.ExpressionToMove = expression;
            moveCmd.IndexToInsertAt = index;            
            CommandDo(moveCmd);

        }

        #endregion

        /// <summary>
        /// Runs the command at once, then adds it to the compound command last passed to
        /// CompoundCommandDo, if any, so the whole batch undoes as one step. That reference is
        /// cleared once the compound command has run, so later edits stay separate.
        /// </summary>
        private void CommandDo(IWbCommand command)
        {
            // Executes before pushing, so an exception from Execute keeps the command out of the
            // compound command.
            command.Execute();
            if (this.compoundCommand != null)
                this.compoundCommand.PushCommand(command);
        }

        /// <summary>
        /// Returns the first top-level statement that is a rung, or null when there is none. It is
        /// used by WbLdCommandsInsertFirstRung.
        /// </summary>
        private IAcfRung GetFirstRung()
        {
            return this.Statements.FirstOrDefault(p => p is IAcfRung) as IAcfRung;
        }
        
        /// <summary>
        /// Appends a POU call and sets its called name to the raw content text. If the inserted
        /// statement is not a POU call, null is returned although the insert has already executed.
        /// If the name command cannot be created, the call is returned without a name.
        /// </summary>
        public IAcfPouCall CreateUnknownBlock(IAcfExpressionCollectionProvider collectionProvider, string content)
        {
            IWbInsertNewPouCallCommand cmdInsert = this.cmdFactory.CreateCommand(typeof(IWbInsertNewPouCallCommand)) as IWbInsertNewPouCallCommand;
            if (cmdInsert == null)
                return null;
                    
            cmdInsert.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmdInsert.IndexToInsertAt = collectionProvider.Statements.Count;
            CommandDo(cmdInsert);           

            // Reads IndexToInsertAt back from the command rather than from a local; it holds the
            // Count captured when it was set.
            IAcfPouCall pouCall = collectionProvider.Statements[cmdInsert.IndexToInsertAt] as IAcfPouCall;    
            if (pouCall == null)            
                return null;
            
            IWbAssignPouCallCalledPouNameCommand cmdAssign = this.cmdFactory.CreateCommand(typeof(IWbAssignPouCallCalledPouNameCommand)) as IWbAssignPouCallCalledPouNameCommand;
            if (cmdAssign == null)
                return pouCall;
                        
            cmdAssign.PouCallToModify = pouCall;
            cmdAssign.NewCalledPouName = content;
            CommandDo(cmdAssign);            
            return pouCall;            
        }

        /// <summary>
        /// Same two steps as CreateUnknownBlock, at the caller's index instead of the end.
        /// </summary>
        public IAcfPouCall InsertUnknownBlock(IAcfExpressionCollectionProvider collectionProvider, string content, int indexToInsertAt)
        {
            IWbInsertNewPouCallCommand cmdInsert = this.cmdFactory.CreateCommand(typeof(IWbInsertNewPouCallCommand)) as IWbInsertNewPouCallCommand;
            if (cmdInsert == null)
                return null;

            cmdInsert.ExpressionCollectionProviderToAddTo = collectionProvider;
            cmdInsert.IndexToInsertAt = indexToInsertAt;
            CommandDo(cmdInsert);

            IAcfPouCall pouCall = collectionProvider.Statements[cmdInsert.IndexToInsertAt] as IAcfPouCall;            
            if (pouCall == null)            
                return null;            
            
            IWbAssignPouCallCalledPouNameCommand cmdAssign = this.cmdFactory.CreateCommand(typeof(IWbAssignPouCallCalledPouNameCommand)) as IWbAssignPouCallCalledPouNameCommand;
            if (cmdAssign == null)
                return pouCall;
            
            cmdAssign.PouCallToModify = pouCall;
            cmdAssign.NewCalledPouName = content;
            CommandDo(cmdAssign);
            return pouCall;            
        }

        /// <summary>
        /// Relays with this wrapper as sender and EventArgs.Empty, so subscribers get none of the
        /// AcfDocumentSavedEventArgs details.
        /// </summary>
        private void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            if (this.DocumentSave != null)
                this.DocumentSave(this, EventArgs.Empty);
        }

        /// <summary>
        /// Relays the saving notification the same way, dropping the AcfDocumentSavingEventArgs.
        /// </summary>
        private void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            if (this.DocumentSaving != null)
                this.DocumentSaving(this, EventArgs.Empty);
        }

        private void OnHandleDocumentReloaded(ZalveLia.Workbench.Mlge.Aam.IWbDocument sender)
        {
            // Save and saving handlers are attached at construction and again here, on the
            // container's document as it is after a reload, without attaching them twice.
            this.AttachSaveHandlers();

            if (this.DocumentReloaded != null)
                this.DocumentReloaded(this, EventArgs.Empty);
        }


        /// <summary>
        /// Does nothing when the container or its Document is null, so save events are not relayed
        /// until a later reload finds one. Only the container's current Document is touched.
        /// </summary>
        private void AttachSaveHandlers()
        {
            var container = this.document.PouLanguageContainer;
            if (container == null || container.Document == null)
                return;
            // Removing first is harmless when the handler is not subscribed, since delegate
            // removal matches on target and method. The adds then leave exactly one subscription
            // of each handler on this Document.
            container.Document.DocumentSaved -= new EventHandler<AcfDocumentSavedEventArgs>(OnDocumentSaved);
            container.Document.DocumentSaving -= new EventHandler<AcfDocumentSavingEventArgs>(OnDocumentSaving);
            container.Document.DocumentSaved += new EventHandler<AcfDocumentSavedEventArgs>(OnDocumentSaved);
            container.Document.DocumentSaving += new EventHandler<AcfDocumentSavingEventArgs>(OnDocumentSaving);
        }

        /// <summary>
        /// Returns the rung's Documentation text when the rung implements IAcfDocumentedPart,
        /// otherwise the empty string. Reading does not go through a command.
        /// </summary>
        public string GetComment(IAcfRung rung)
        {
            string text = string.Empty;
            IAcfDocumentedPart doc = rung as IAcfDocumentedPart;
            if (doc != null)
                text = doc.Documentation;
            return text;
        }

        /// <summary>
        /// Writes the comment through a command, so unlike GetComment's plain read it joins any
        /// active compound command. Nothing happens if the command cannot be created.
        /// </summary>
        public void SetComment(IAcfRung rung, string text)
        {            
            IWbAssignRungCommentCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAssignRungCommentCommand)) as IWbAssignRungCommentCommand;
            if (cmd == null)
                return;

            cmd.RungToModify = rung;
            cmd.NewComment = text;
            CommandDo(cmd);
        }

        /// <summary>
        /// Sets the expression's reference to the given name text. Nothing happens if the factory
        /// returns no command.
        /// </summary>
        public void AssignArgumentCommand(ZalveLia.Acf.Control.Imperative.IAcfExpression expression, string name)
        {
            IWbAssignVariableCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAssignVariableCommand)) as IWbAssignVariableCommand;
            if (cmd == null)
                return;
            
            cmd.ExpressionToModify = expression;
            cmd.NewReference = name;
            CommandDo(cmd);            
        }

        /// <summary>
        /// Retargets the jump to the given label name. Nothing happens when the command cannot be
        /// created.
        /// </summary>
        public void AssignJumpLabelNameCommand(IAcfJump jump, string name)
        {
            IWbAssignJumpLabelNameCommand cmd = this.cmdFactory.CreateCommand(typeof(IWbAssignJumpLabelNameCommand)) as IWbAssignJumpLabelNameCommand;
            if (cmd == null)
                return;

            cmd.JumpToModify = jump;
            cmd.NewLabelName = name;
            CommandDo(cmd);

        }
    
    }
}
