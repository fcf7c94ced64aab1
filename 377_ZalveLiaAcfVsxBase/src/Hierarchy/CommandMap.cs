namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Reflection;

    /// <summary>
    /// The query and invoke handlers that a class declares with <see cref="QueryCommandAttribute"/>
    /// and <see cref="InvokeCommandAttribute"/>, found once per class by command group and id.
    /// </summary>
    internal sealed class CommandMap
    {
        private static readonly Dictionary<Type, CommandMap> _maps = new Dictionary<Type, CommandMap>();

        private readonly Dictionary<CommandID, MethodInfo> _queries = new Dictionary<CommandID, MethodInfo>();
        private readonly Dictionary<CommandID, MethodInfo> _invokes = new Dictionary<CommandID, MethodInfo>();

        private CommandMap(Type type)
        {
            // Walks from the class up, so an override or a handler of the derived class wins.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    foreach (CommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(CommandHandlerAttribute), false))
                    {
                        Dictionary<CommandID, MethodInfo> map = attribute is QueryCommandAttribute ? _queries : _invokes;
                        if (!map.ContainsKey(attribute.CommandId))
                        {
                            map.Add(attribute.CommandId, method);
                        }
                    }
                }
            }
        }

        public static CommandMap For(Type type)
        {
            lock (_maps)
            {
                CommandMap map;
                if (!_maps.TryGetValue(type, out map))
                {
                    map = new CommandMap(type);
                    _maps.Add(type, map);
                }
                return map;
            }
        }

        public bool HasQuery(CommandID commandId)
        {
            return _queries.ContainsKey(commandId);
        }

        /// <summary>Runs the query handler of the command on <paramref name="target"/>; false if it has none.</summary>
        public bool Query(object target, HierarchyNode node, NodeMenuCommand command)
        {
            return Run(_queries, target, node, command);
        }

        public bool Invoke(object target, HierarchyNode node, NodeMenuCommand command)
        {
            return Run(_invokes, target, node, command);
        }

        private static bool Run(Dictionary<CommandID, MethodInfo> map, object target, HierarchyNode node, NodeMenuCommand command)
        {
            MethodInfo method;
            if (!map.TryGetValue(command.CommandId, out method))
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            // A handler may take a derived node type; a node of another type is not its business.
            if (parameters.Length == 2 && node != null && !parameters[0].ParameterType.IsInstanceOfType(node))
            {
                return false;
            }
            try
            {
                method.Invoke(target, parameters.Length == 2 ? new object[] { node, command } : new object[] { command });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
