// Stands in for the development environment's command table: a raised command goes to the package
// that handles its command set; here the logic engine's target-execution commands (LogicEngine).
// The other members the interface forces are not called by the project's code and throw.
using System;
using EnvDTE;

namespace LogicEngineStandIn
{
    /// <summary>The shell's command table: Raise runs a command of the logic engine.</summary>
    public sealed class HostCommands : Commands

    {
        void EnvDTE.Commands.Add(System.String Guid, System.Int32 ID, ref System.Object Control) { throw new NotImplementedException(); }
        void Commands.Raise(String Guid, Int32 ID, ref Object CustomIn, ref Object CustomOut) { LogicEngine.Instance.Execute(new Guid(Guid), ID, CustomIn); }
        void EnvDTE.Commands.CommandInfo(System.Object CommandBarControl, out System.String Guid, out System.Int32 ID) { throw new NotImplementedException(); }
        EnvDTE.Command EnvDTE.Commands.Item(System.Object index, System.Int32 ID) { throw new NotImplementedException(); }
        System.Collections.IEnumerator EnvDTE.Commands.GetEnumerator() { throw new NotImplementedException(); }
        EnvDTE.Command EnvDTE.Commands.AddNamedCommand(EnvDTE.AddIn AddInInstance, System.String Name, System.String ButtonText, System.String Tooltip, System.Boolean MSOButton, System.Int32 Bitmap, ref System.Object[] ContextUIGUIDs, System.Int32 vsCommandDisabledFlagsValue) { throw new NotImplementedException(); }
        System.Object EnvDTE.Commands.AddCommandBar(System.String Name, EnvDTE.vsCommandBarType Type, System.Object CommandBarParent, System.Int32 Position) { throw new NotImplementedException(); }
        void EnvDTE.Commands.RemoveCommandBar(System.Object CommandBar) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.Commands.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Commands.Parent { get { throw new NotImplementedException(); } }
        System.Int32 EnvDTE.Commands.Count { get { throw new NotImplementedException(); } }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { throw new NotImplementedException(); }
    }
}
