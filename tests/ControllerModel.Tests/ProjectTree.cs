using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ZalveLia.Acf;

namespace ControllerModel.Tests
{
    /// <summary>
    /// An element of the project tree as the IDE's project system hands it over (there is no
    /// project database here): it is each interface it is made with, keeps the values it is given
    /// or set, answers its items by element type and as a collection, and its thread of parents.
    /// </summary>
    internal sealed class ProjectTree : RealProxy, IRemotingTypeInfo
    {
        private readonly Type[] _types;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<object> _items;

        private ProjectTree(List<object> items, Type[] types) : base(types[0])
        {
            _items = items;
            _types = types;
        }

        public static T Make<T>(List<object> items, object[] values, params Type[] more)
        {
            var element = new ProjectTree(items ?? new List<object>(), new[] { typeof(T) }.Concat(more).ToArray());
            for (int i = 0; i < values.Length; i += 2)
                element._values[(string)values[i]] = values[i + 1];
            return (T)element.GetTransparentProxy();
        }

        public string TypeName { get { return _types[0].FullName; } set { } }

        public bool CanCastTo(Type type, object o) { return _types.Any(type.IsAssignableFrom); }

        private static IEnumerable Of(Type type, IEnumerable<object> items)
        {
            var list = items.Where(i => RemotingServices.IsTransparentProxy(i) ? ((ProjectTree)RemotingServices.GetRealProxy(i)).CanCastTo(type, i) : type.IsInstanceOfType(i)).ToList();
            return (IEnumerable)typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(type).Invoke(null, new object[] { list });
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            string name = method.Name;
            object result = null;
            if (name.StartsWith("set_")) _values[name.Substring(4)] = call.Args[0];
            else if (name == "Equals") result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (name == "GetHashCode") result = RuntimeHelpers.GetHashCode(this);
            else if (name == "GetCollectionsItems") result = Of(method.GetGenericArguments()[0], _items);
            else if (name == "GetThreadElements")
            {
                Type type = method.GetGenericArguments()[0];
                var thread = new List<object>();
                if (CanCastTo(type, null)) thread.Add(GetTransparentProxy());
                object parent;
                if (_values.TryGetValue("Parent", out parent) && parent != null)
                    thread.AddRange(((IEnumerable)typeof(IAcfElement).GetMethod(name).MakeGenericMethod(type).Invoke(parent, null)).Cast<object>());
                result = Of(type, thread);
            }
            else if (name.StartsWith("get_") && _values.TryGetValue(name.Substring(4), out result)) { }
            else if (name == "get_Count") result = _items.Count;
            else if (name == "get_Item" && call.Args[0] is int) result = _items[(int)call.Args[0]];
            else if (name == "GetEnumerator")
                result = method.ReturnType.IsGenericType
                    ? ((IEnumerable)Of(method.ReturnType.GetGenericArguments()[0], _items)).GetEnumerator()
                    : _items.GetEnumerator();
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void)) result = Activator.CreateInstance(method.ReturnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
