namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.ComponentModel.Design;
    using Microsoft.VisualStudio;

    /// <summary>
    /// Marks a method (node, NodeMenuCommand) of a node or a hierarchy manager as the status query
    /// of the command of this group and id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class QueryCommandAttribute : CommandHandlerAttribute
    {
        public QueryCommandAttribute(string group, int id) : base(group, id) { }
        public QueryCommandAttribute(string group, VSConstants.VSStd97CmdID id) : base(group, (int)id) { }
        public QueryCommandAttribute(string group, VSConstants.VSStd2KCmdID id) : base(group, (int)id) { }
    }

    /// <summary>Marks a method (node, NodeMenuCommand) as the handler that runs the command.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class InvokeCommandAttribute : CommandHandlerAttribute
    {
        public InvokeCommandAttribute(string group, int id) : base(group, id) { }
        public InvokeCommandAttribute(string group, VSConstants.VSStd97CmdID id) : base(group, (int)id) { }
        public InvokeCommandAttribute(string group, VSConstants.VSStd2KCmdID id) : base(group, (int)id) { }
    }

    public abstract class CommandHandlerAttribute : Attribute
    {
        protected CommandHandlerAttribute(string group, int id)
        {
            CommandId = new CommandID(new Guid(group), id);
        }

        public CommandID CommandId { get; private set; }
    }
}
