/*
 * Defines how a consumer reports the variable names it references and raises add, remove or
 * replace notifications through one shared delegate.
 */
namespace SELDALOR.RunModeDownload.VariableMarker
{
    using System.Collections.Generic;

    public interface IVariableConsumer
    {
        IEnumerable<string> GetReferencedVariableName();

        event VarRefChangedEventHandler VariableReferenceChanged;
    }

    public enum VarRefChangedAction
    {
        Add,
        Remove,
        Replace
    }

    public delegate void VarRefChangedEventHandler(object sender, VarRefChangedEventArgs e);
}
