// Part of the example of the workbench shell (the host that loads the add-ins and packages; no
// shell is rebuilt): a plain stand-in for the shell's automation and project objects. A StandIn
// answers the members of the interfaces it is made for from its own table: a property read gives
// the value set under its name (a Func<object[], object> is called with the arguments), a
// property write stores the value, events keep their handlers, and a member not in the table is
// handed to the backing object (a list, for collections) or gives an empty answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace AddinHostExample
{
    public sealed class StandIn : RealProxy, IRemotingTypeInfo
    {
        private readonly Dictionary<string, object> members = new Dictionary<string, object>();
        private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();
        private readonly Type[] types;
        private readonly object backing;

        private StandIn(Type[] types, object backing) : base(types[0])
        {
            this.types = types;
            this.backing = backing;
            TypeName = types[0].FullName;
        }

        /// <summary>A stand-in that is all of the given interfaces, the first one its own type.</summary>
        public static StandIn Make(object backing, params Type[] types)
        {
            return new StandIn(types, backing);
        }

        public static T Create<T>(params Type[] also)
        {
            return (T)Make(null, new[] { typeof(T) }.Concat(also).ToArray()).Object;
        }

        /// <summary>A collection of the model (IAcfCollection&lt;T&gt; and the like) over a list.</summary>
        public static object Collection<T>(IEnumerable<T> items, params Type[] types)
        {
            var list = new List<T>(items);
            StandIn collection = Make(list, types);
            collection.Set("BindingList", new System.ComponentModel.BindingList<T>(list));
            collection.Set("ItemsType", typeof(T));
            return collection.Object;
        }

        public static StandIn Of(object standIn)
        {
            return (StandIn)RemotingServices.GetRealProxy(standIn);
        }

        public object Object { get { return GetTransparentProxy(); } }

        public StandIn Set(string name, object value)
        {
            members[name] = value;
            return this;
        }

        public object Get(string name)
        {
            object value;
            return members.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Calls the handlers that the add-in attached to the named event.</summary>
        public object Raise(string eventName, params object[] args)
        {
            Delegate handler;
            return handlers.TryGetValue(eventName, out handler) && handler != null ? handler.DynamicInvoke(args) : null;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return types.Any(t => fromType.IsAssignableFrom(t)) || (backing != null && fromType.IsInstanceOfType(backing));
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object[] args = call.Args;
            string name = call.MethodName;
            object result;
            try
            {
                result = Answer(method, name, args);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(ex.InnerException, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }

        private object Answer(MethodInfo method, string name, object[] args)
        {
            if (method.DeclaringType == typeof(object))
            {
                switch (name)
                {
                    case "Equals": return ReferenceEquals(Object, args[0]);
                    case "GetHashCode": return RuntimeHelpers.GetHashCode(this);
                    default: return Get("Name") as string ?? TypeName;
                }
            }
            if (name.StartsWith("add_") || name.StartsWith("remove_"))
            {
                string eventName = name.Substring(name.IndexOf('_') + 1);
                Delegate current;
                handlers.TryGetValue(eventName, out current);
                handlers[eventName] = name.StartsWith("add_") ? Delegate.Combine(current, (Delegate)args[0]) : Delegate.Remove(current, (Delegate)args[0]);
                return null;
            }
            string key = name.StartsWith("get_") || name.StartsWith("set_") ? name.Substring(4) : name;
            if (name.StartsWith("set_") && !members.ContainsKey(name) && args.Length == 1)
            {
                members[key] = args[0];
                return null;
            }
            object value;
            if (members.TryGetValue(name, out value) || members.TryGetValue(key, out value))
            {
                var func = value as Func<object[], object>;
                if (func != null) return func(args);
                var generic = value as Func<Type[], object[], object>;
                if (generic != null) return generic(method.GetGenericArguments(), args);
                return value;
            }
            if (backing != null)
            {
                MethodInfo target = backing.GetType().GetMethods()
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (target != null) return target.Invoke(backing, args);
            }
            return Empty(method.ReturnType);
        }

        private static object Empty(Type type)
        {
            if (type == typeof(void)) return null;
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return Array.CreateInstance(type.GetGenericArguments()[0], 0);
            return null;
        }
    }
}
