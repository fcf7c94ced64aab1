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

namespace CrossReference.Tests
{
    /// <summary>
    /// A project element without a project database: it casts to each interface it is given,
    /// answers named values, its child items by element type (GetCollectionsItems), its thread
    /// of parents, and enumerates its items as a collection.
    /// </summary>
    internal sealed class ElementFake : RealProxy, IRemotingTypeInfo
    {
        private readonly Type[] _types;
        private readonly Dictionary<string, object> _values;
        private readonly List<object> _items;

        private ElementFake(Dictionary<string, object> values, List<object> items, Type[] types) : base(types[0])
        {
            _values = values;
            _items = items;
            _types = types;
        }

        public static object Make(IEnumerable<object> items, object[] namedValues, params Type[] types)
        {
            var values = new Dictionary<string, object>();
            for (int i = 0; i < namedValues.Length; i += 2)
                values[(string)namedValues[i]] = namedValues[i + 1];
            return new ElementFake(values, items as List<object> ?? items.ToList(), types).GetTransparentProxy();
        }

        public string TypeName { get { return _types[0].FullName; } set { } }

        public bool CanCastTo(Type type, object o) { return _types.Any(type.IsAssignableFrom); }

        private static bool Is(object item, Type type)
        {
            var fake = RemotingServices.IsTransparentProxy(item) ? RemotingServices.GetRealProxy(item) as ElementFake : null;
            return fake != null ? fake.CanCastTo(type, item) : type.IsInstanceOfType(item);
        }

        private static object Typed(Type type, IEnumerable<object> items)
        {
            return typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(type).Invoke(null, new object[] { items.ToList() });
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            object result = null;
            if (name == "Equals") result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (name == "GetHashCode") result = RuntimeHelpers.GetHashCode(this);
            else if (name == "GetType") result = _types[0];
            else if (name == "set_Parent") _values["Parent"] = call.Args[0];
            else if (name == "GetCollectionsItems")
            {
                Type type = method.GetGenericArguments()[0];
                result = Typed(type, _items.Where(i => Is(i, type)));
            }
            else if (name == "GetCollections") result = new IAcfCollection[0];
            else if (name == "GetThreadElements")
            {
                Type type = method.GetGenericArguments()[0];
                var thread = new List<object>();
                if (CanCastTo(type, null)) thread.Add(GetTransparentProxy());
                object parent;
                if (_values.TryGetValue("Parent", out parent) && parent != null)
                    thread.AddRange(((IEnumerable)typeof(IAcfElement).GetMethod("GetThreadElements").MakeGenericMethod(type).Invoke(parent, null)).Cast<object>());
                result = Typed(type, thread);
            }
            else if (_values.TryGetValue(name, out result)) { }
            else if (name == "ToString") result = _values.ContainsKey("Name") ? _values["Name"] : _types[0].Name;
            else if (name == "GetEnumerator")
            {
                if (method.ReturnType.IsGenericType)
                {
                    Type type = method.ReturnType.GetGenericArguments()[0];
                    result = typeof(IEnumerable<>).MakeGenericType(type).GetMethod("GetEnumerator").Invoke(Typed(type, _items), null);
                }
                else result = _items.GetEnumerator();
            }
            else if (name == "Count") result = _items.Count;
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void)) result = Activator.CreateInstance(method.ReturnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
