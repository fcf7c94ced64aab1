using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Internal.Command;

namespace ZalveLia.Workbench.Mlge.LD.Internal.Command
{
    // The commands of the ladder editor that its document's command factory makes by type; each one
    // is set up through these properties, then executed (and reversed for undo).

    public interface IWbInsertNewRungCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        int IndexToInsertAt { get; set; }
    }

    public interface IWbInsertNewContactCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        AcfContactModifier ContactModifierOfContactToAdd { get; set; }
        int IndexToInsertAt { get; set; }
    }

    /// <summary>Adds a coil at the end of a rung or sub-branch.</summary>
    public interface IWbAddNewCoilCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        AcfCoilModifier CoilModifierOfCoilToAdd { get; set; }
    }

    /// <summary>Adds a jump at the end of a rung or sub-branch.</summary>
    public interface IWbAddNewJumpCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
    }

    /// <summary>Adds a return at the end of a rung or sub-branch.</summary>
    public interface IWbAddNewReturnCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
    }

    /// <summary>Inserts a block that calls no POU yet.</summary>
    public interface IWbInsertNewPouCallCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        int IndexToInsertAt { get; set; }
    }

    /// <summary>Inserts a branch with two empty sub-branches.</summary>
    public interface IWbInsertNewBranchCommand : IWbCommand
    {
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        int IndexToInsertAt { get; set; }
    }

    public interface IWbDeleteExpressionCommand : IWbCommand
    {
        IAcfExpression ExpressionToDelete { get; set; }
    }

    public interface IWbMoveExpressionCommand : IWbCommand
    {
        IAcfExpression ExpressionToMove { get; set; }
        IAcfExpressionCollectionProvider ExpressionCollectionProviderToAddTo { get; set; }
        int IndexToInsertAt { get; set; }
    }

    /// <summary>Sets the variable that a contact or coil reads or writes.</summary>
    public interface IWbAssignVariableCommand : IWbCommand
    {
        IAcfExpression ExpressionToModify { get; set; }
        string NewReference { get; set; }
    }

    public interface IWbAssignJumpLabelNameCommand : IWbCommand
    {
        IAcfJump JumpToModify { get; set; }
        string NewLabelName { get; set; }
    }

    public interface IWbAssignRungLabelNameCommand : IWbCommand
    {
        IAcfRung RungToModify { get; set; }
        string NewLabelName { get; set; }
    }

    public interface IWbAssignRungCommentCommand : IWbCommand
    {
        IAcfRung RungToModify { get; set; }
        string NewComment { get; set; }
    }

    /// <summary>Makes a block call a POU by name; a name no POU has makes it an unknown block.</summary>
    public interface IWbAssignPouCallCalledPouNameCommand : IWbCommand
    {
        IAcfPouCall PouCallToModify { get; set; }
        string NewCalledPouName { get; set; }
    }

    public interface IWbAssignPouCallInstanceNameCommand : IWbCommand
    {
        IAcfPouCall PouCallToModify { get; set; }
        string NewInstanceName { get; set; }
    }

    public interface IWbForceEnEnoOfPouCallCommand : IWbCommand
    {
        IAcfPouCall PouCallToModify { get; set; }
        bool ForceEnEno { get; set; }
    }

    public interface IWbInsertNewArgumentCommand : IWbCommand
    {
        IAcfPouCall PouCallToAddArgumentTo { get; set; }
        int IndexToInsertAt { get; set; }
        bool IsOutput { get; set; }
    }
}
