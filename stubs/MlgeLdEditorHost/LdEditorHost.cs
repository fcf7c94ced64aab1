// Stand-in for the graphical ladder editor that hosts the ladder plug-ins (text editor, paste handlers,
// custom controls): the view of one POU body, its document, and the editing commands its command
// factory makes. The commands edit the ObviFen ladder model (068) directly; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.Mlge.Aam;
using ZalveLia.Workbench.Mlge.Aam.Setting;
using ZalveLia.Workbench.Mlge.LD.Internal;
using ZalveLia.Workbench.Mlge.LD.Internal.Command;

namespace MlgeLdEditorHost
{
    /// <summary>The view of one ladder body, as the editor hands it to its plug-ins.</summary>
    public class LdEditorView : IWbLdLanguageContainerView, IWbLdLanguageContainerDocumentProvider, IWbLdScrollControl
    {
        public LdEditorView(IAcfLanguageContainer container, IAcfPou pou)
        {
            Document = new LdEditorDocument(container, pou);
        }

        public LdEditorDocument Document { get; private set; }
        public IWbLanguageContainerDocument LanguageContainerDocument { get { return Document; } }
        public IWbLdExpressionSelection ExpressionSelection { get; } = new LdExpressionSelection();
        public IWbLdScrollControl ScrollControl { get { return this; } }
        public IAcfExpression ScrolledTo { get; private set; }
        public void ScrollIntoView(IAcfExpression expression) { ScrolledTo = expression; }
    }

    public class LdExpressionSelection : ObservableCollection<IAcfExpression>, IWbLdExpressionSelection
    {
        public void AddRange(IEnumerable<IAcfExpression> expressions)
        {
            foreach (var e in expressions.ToList()) Add(e);
        }
    }

    /// <summary>The document of a ladder body: its commands run through an undo stack.</summary>
    public class LdEditorDocument : IWbLanguageContainerDocument, IWbCommandFactoryProvider, IWbCommandInvokerProvider, IWbCommandFactory, IWbCommandInvoker
    {
        private readonly Stack<IWbCommand> undo = new Stack<IWbCommand>();
        private readonly Stack<IWbCommand> redo = new Stack<IWbCommand>();

        public LdEditorDocument(IAcfLanguageContainer container, IAcfPou pou)
        {
            PouLanguageContainer = container;
            Pou = pou;
        }

        public IAcfLanguageContainer PouLanguageContainer { get; private set; }
        public IAcfPou Pou { get; private set; }
        public IWbCommandFactory CommandFactory { get { return this; } }
        public IWbCommandInvoker CommandInvoker { get { return this; } }
        public int UndoCount { get { return undo.Count; } }

        public event DocumentReloadedEventHandler DocumentReloaded;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the plug-ins that the body was (re)loaded, as opening the editor does.</summary>
        public void Reload()
        {
            if (DocumentReloaded != null) DocumentReloaded(this);
        }

        public void Do(IWbCommand wbCommand) { wbCommand.Execute(); undo.Push(wbCommand); redo.Clear(); Modified = true; }
        public void Undo() { if (undo.Count == 0) return; var c = undo.Pop(); c.Reverse(); redo.Push(c); }
        public void Redo() { if (redo.Count == 0) return; var c = redo.Pop(); c.Execute(); undo.Push(c); }

        public IWbCommand CreateCommand(Type cmdType) { return LdCommands.Create(cmdType, (IAcfElement)PouLanguageContainer); }

        public AcfLanguageContainerKind SupportedKind { get { return PouLanguageContainer.Kind; } }
        public IAcfCommentedPart Comment { get { return PouLanguageContainer as IAcfCommentedPart; } }
        public void SetComment(string value) { }
        public void Load(IAcfLanguageContainer lc) { PouLanguageContainer = lc; Reload(); }
        public void OnDebugModeChanged(AcfDBGMODE dbgMode) { }
        public bool Show(uint line, uint column, bool highligh) { return false; }
        public bool Show(string subCategoryName, uint line, uint column, uint endLine, uint endColumn, bool highligh) { return false; }
        public bool Show(IAcfBreakpoint breakpoint, bool highligh) { return false; }
        public ArrayList LabelNameList { get { return new ArrayList(); } }
        public bool IsStencilSupported(IAcfStencilPart stencil) { return false; }
        public IWbMasterDocument MasterDoc { get { return null; } }
        public bool Loaded { get { return true; } }
        public bool Modified { get; set; }
        public ZalveLia.Workbench.Galvara.Mlge.WbPouAccessMode PouAccessMode { get { return default(ZalveLia.Workbench.Galvara.Mlge.WbPouAccessMode); } }
        public IAcfOnlineSessionManager GetOnlineSessionManager() { return null; }
        public IAcfMonitoringSessionProvider GetMonitoringSessionProvider() { return null; }
        public bool OnSave() { Modified = false; return true; }
        public object GetService(Type serviceType) { return serviceType.IsInstanceOfType(this) ? this : null; }
        public void CreateDefaultSetting(IWbSettingManager manager) { }
        public void CreateGlobalSetting(IWbSettingManager manager) { }
        public void Dispose() { }
    }

    /// <summary>The editing commands of the ladder editor over the ObviFen ladder model.</summary>
    public static class LdCommands
    {
        private sealed class Command : IWbCommand, IWbInsertNewRungCommand, IWbInsertNewContactCommand, IWbAddNewCoilCommand, IWbAddNewJumpCommand,
            IWbAddNewReturnCommand, IWbInsertNewPouCallCommand, IWbInsertNewBranchCommand, IWbDeleteExpressionCommand, IWbMoveExpressionCommand,
            IWbAssignVariableCommand, IWbAssignJumpLabelNameCommand, IWbAssignRungLabelNameCommand, IWbAssignRungCommentCommand,
            IWbAssignPouCallCalledPouNameCommand, IWbAssignPouCallInstanceNameCommand, IWbForceEnEnoOfPouCallCommand, IWbInsertNewArgumentCommand
        {
            public Type Kind;
            public IAcfElement Context;
            private Action reverse;

            public IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
            public int IndexToInsertAt { get; set; }
            public AcfContactModifier ContactModifierOfContactToAdd { get; set; }
            public AcfCoilModifier CoilModifierOfCoilToAdd { get; set; }
            public IAcfExpression ExpressionToDelete { get; set; }
            public IAcfExpression ExpressionToMove { get; set; }
            public IAcfExpression ExpressionToModify { get; set; }
            public string NewReference { get; set; }
            public IAcfJump JumpToModify { get; set; }
            public string NewLabelName { get; set; }
            public IAcfRung RungToModify { get; set; }
            public string NewComment { get; set; }
            public IAcfPouCall PouCallToModify { get; set; }
            public string NewCalledPouName { get; set; }
            public string NewInstanceName { get; set; }
            public bool ForceEnEno { get; set; }
            public IAcfPouCall PouCallToAddArgumentTo { get; set; }
            public bool IsOutput { get; set; }

            private void Insert(IAcfExpression expression, bool append)
            {
                var list = ExpressionCollectionProviderToAddTo.Statements;
                int index = append ? list.Count : Math.Max(0, Math.Min(IndexToInsertAt, list.Count));
                list.Insert(index, expression);
                reverse = () => list.Remove(expression);
            }

            private static IAcfCollection<IAcfExpression> ListOf(IAcfExpression expression)
            {
                var parent = expression.Parent as IAcfExpressionCollectionProvider;
                return parent != null && parent.Statements.Contains(expression) ? parent.Statements : null;
            }

            public void Execute()
            {
                if (Kind == typeof(IWbInsertNewRungCommand)) Insert(Isa5QLDFactory.CreateRung(Context), false);
                else if (Kind == typeof(IWbInsertNewContactCommand)) Insert(Isa5QLDFactory.CreateContact(Context, ContactModifierOfContactToAdd), false);
                else if (Kind == typeof(IWbAddNewCoilCommand)) Insert(Isa5QLDFactory.CreateCoil(Context, CoilModifierOfCoilToAdd), true);
                else if (Kind == typeof(IWbAddNewJumpCommand)) Insert(Isa5QLDFactory.CreatePowerFlowJump(Context), true);
                else if (Kind == typeof(IWbAddNewReturnCommand)) Insert(Isa5QLDFactory.CreatePowerFlowReturn(Context), true);
                else if (Kind == typeof(IWbInsertNewPouCallCommand)) Insert(Isa5QLDFactory.CreatePowerFlowPouCall(Context), false);
                else if (Kind == typeof(IWbInsertNewBranchCommand))
                {
                    var branch = Isa5QLDFactory.CreateBranch(Context);
                    branch.SubBranches.Add(Isa5QLDFactory.CreateSubbranch(Context));
                    branch.SubBranches.Add(Isa5QLDFactory.CreateSubbranch(Context));
                    Insert(branch, false);
                }
                else if (Kind == typeof(IWbDeleteExpressionCommand))
                {
                    var expression = ExpressionToDelete;
                    var list = ListOf(expression);
                    if (list == null) return;
                    int index = list.IndexOf(expression);
                    list.RemoveAt(index);
                    reverse = () => list.Insert(index, expression);
                }
                else if (Kind == typeof(IWbMoveExpressionCommand))
                {
                    var expression = ExpressionToMove;
                    var from = ListOf(expression);
                    if (from == null) return;
                    int old = from.IndexOf(expression);
                    from.RemoveAt(old);
                    var to = ExpressionCollectionProviderToAddTo.Statements;
                    to.Insert(Math.Max(0, Math.Min(IndexToInsertAt, to.Count)), expression);
                    reverse = () => { to.Remove(expression); from.Insert(old, expression); };
                }
                else if (Kind == typeof(IWbAssignVariableCommand))
                {
                    var access = Isa5QLDFactory.CreateVariableAccess(Context, NewReference);
                    var contact = ExpressionToModify as IAcfContact;
                    var coil = ExpressionToModify as IAcfCoil;
                    if (contact != null) { var before = contact.Right; contact.Right = access; reverse = () => contact.Right = before; }
                    else if (coil != null) { var before = coil.Left; coil.Left = access; reverse = () => coil.Left = before; }
                }
                else if (Kind == typeof(IWbAssignJumpLabelNameCommand)) { var j = JumpToModify; var before = j.LabelName; j.LabelName = NewLabelName; reverse = () => j.LabelName = before; }
                else if (Kind == typeof(IWbAssignRungLabelNameCommand)) { var r = RungToModify; var before = r.Name; r.Name = NewLabelName; reverse = () => r.Name = before; }
                else if (Kind == typeof(IWbAssignRungCommentCommand))
                {
                    var doc = RungToModify as IAcfDocumentedPart;
                    if (doc == null) return;
                    var before = doc.Documentation;
                    doc.Documentation = NewComment;
                    reverse = () => doc.Documentation = before;
                }
                else if (Kind == typeof(IWbAssignPouCallCalledPouNameCommand)) { var p = PouCallToModify; var before = p.CalledPouName; p.CalledPouName = NewCalledPouName; reverse = () => p.CalledPouName = before; }
                else if (Kind == typeof(IWbAssignPouCallInstanceNameCommand)) { var p = PouCallToModify; var before = p.InstanceName; p.InstanceName = NewInstanceName; reverse = () => p.InstanceName = before; }
                else if (Kind == typeof(IWbForceEnEnoOfPouCallCommand))
                {
                    var p = PouCallToModify;
                    bool en = p.ForceAdditionalEN, eno = p.ForceAdditionalENO;
                    p.ForceAdditionalEN = p.ForceAdditionalENO = ForceEnEno;
                    reverse = () => { p.ForceAdditionalEN = en; p.ForceAdditionalENO = eno; };
                }
                else if (Kind == typeof(IWbInsertNewArgumentCommand))
                {
                    var args = PouCallToAddArgumentTo.Arguments;
                    IAcfArgument argument = IsOutput ? (IAcfArgument)Isa5QLDFactory.CreateOutputArgument(Context) : Isa5QLDFactory.CreateInputArgument(Context);
                    args.Insert(Math.Max(0, Math.Min(IndexToInsertAt, args.Count)), argument);
                    reverse = () => args.Remove(argument);
                }
            }

            public void Reverse()
            {
                if (reverse != null) reverse();
            }
        }

        /// <summary>A command of a type the editor knows, or null.</summary>
        public static IWbCommand Create(Type commandType, IAcfElement context)
        {
            if (!commandType.IsInterface || !commandType.IsAssignableFrom(typeof(Command))) return null;
            // Elements are made as the ladder text reader makes them, with no part factory of a project.
            return new Command { Kind = commandType, Context = null };
        }
    }
}
