using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Workbench.Tests
{
    /// <summary>
    /// A project element without a project database or an engine behind it: it casts to each interface it is
    /// given, keeps the values set on it, answers the calls it is taught, and enumerates, adds and removes its
    /// items as a collection. Events are accepted and not raised.
    /// </summary>
    internal sealed class Fake : RealProxy, IRemotingTypeInfo
    {
        private readonly Type[] _types;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly Dictionary<string, Func<object[], object>> Calls = new Dictionary<string, Func<object[], object>>();
        public readonly List<object> Items = new List<object>();

        public Fake(params Type[] types) : base(types[0])
        {
            _types = types;
        }

        public static Fake Of(object proxy)
        {
            return (Fake)RemotingServices.GetRealProxy(proxy);
        }

        public T As<T>()
        {
            return (T)GetTransparentProxy();
        }

        public Fake Set(string name, object value)
        {
            Values[name] = value;
            return this;
        }

        public Fake On(string name, Func<object[], object> call)
        {
            Calls[name] = call;
            return this;
        }

        public string TypeName { get { return _types[0].FullName; } set { } }

        public bool CanCastTo(Type type, object o) { return _types.Any(type.IsAssignableFrom); }

        private static bool Is(object item, Type type)
        {
            var fake = RemotingServices.IsTransparentProxy(item) ? RemotingServices.GetRealProxy(item) as Fake : null;
            return fake != null ? fake.CanCastTo(type, item) : type.IsInstanceOfType(item);
        }

        private static object Typed(Type type, IEnumerable items)
        {
            return typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(type).Invoke(null, new object[] { items.Cast<object>().ToList() });
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            object result = null;
            Func<object[], object> taught;
            if (Calls.TryGetValue(name, out taught)) result = taught(call.Args);
            else if (name == "Equals") result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (name == "GetHashCode") result = RuntimeHelpers.GetHashCode(this);
            else if (name == "GetType") result = _types[0];
            else if (name.StartsWith("set_")) Values[name.Substring(4)] = call.Args[0];
            else if (name.StartsWith("add_") || name.StartsWith("remove_")) { }
            else if (Values.TryGetValue(name, out result)) { }
            else if (name == "ToString") result = Values.ContainsKey("Name") ? Values["Name"] : _types[0].Name;
            else if (name == "GetCollectionsItems")
            {
                Type type = method.GetGenericArguments()[0];
                result = Typed(type, Items.Where(i => Is(i, type)));
            }
            else if (name == "GetThreadElements")
            {
                Type type = method.GetGenericArguments()[0];
                var thread = new List<object>();
                for (object element = GetTransparentProxy(); element != null; element = ((ZalveLia.Acf.IAcfElement)element).Parent)
                {
                    if (Is(element, type)) thread.Add(element);
                    if (!RemotingServices.IsTransparentProxy(element)) break;
                }
                result = Typed(type, thread);
            }
            else if (name == "GetEnumerator")
            {
                result = method.ReturnType.IsGenericType
                    ? typeof(IEnumerable<>).MakeGenericType(method.ReturnType.GetGenericArguments()[0]).GetMethod("GetEnumerator").Invoke(Typed(method.ReturnType.GetGenericArguments()[0], Items), null)
                    : Items.GetEnumerator();
            }
            else if (name == "Count") result = Items.Count;
            else if (name == "Add") Items.Add(call.Args[0]);
            else if (name == "Remove") result = Items.Remove(call.Args[0]);
            else if (name == "Contains") result = Items.Contains(call.Args[0]);
            else if (name == "Item" && call.Args.Length == 1 && call.Args[0] is int) result = Items[(int)call.Args[0]];
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void)) result = Activator.CreateInstance(method.ReturnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
