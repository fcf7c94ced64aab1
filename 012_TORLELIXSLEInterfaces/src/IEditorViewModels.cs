namespace TORLELIX.SLE.Interfaces
{
    // The view models that ISafetyEditorView hands between the editor's view model and its view.
    // Both sides cast them to the concrete view model classes, so no member is called through
    // these interfaces.

    /// <summary>A function block's view model.</summary>
    public interface IFunctionBlockVM
    {
    }

    /// <summary>An input or output pin's view model.</summary>
    public interface IIOPinVM
    {
    }

    /// <summary>The view model of a line connecting two IO pins.</summary>
    public interface IConnectLineVM
    {
    }

    /// <summary>An input or output terminal's view model.</summary>
    public interface ITerminalVMBase
    {
    }
}
