using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace ObviFen.Tests
{
    /// <summary>
    /// An object of interface T whose property getters (by property name) and methods (by method
    /// name) answer the given values; every other member answers its type's default.
    /// </summary>
    internal sealed class InterfaceFake<T> : RealProxy
    {
        private readonly IDictionary<string, object> _values;

        private InterfaceFake(IDictionary<string, object> values) : base(typeof(T))
        {
            _values = values;
        }

        public static T With(IDictionary<string, object> values)
        {
            return (T)new InterfaceFake<T>(values).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            object result;
            if (call.MethodName == "Equals")
                result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (call.MethodName == "GetHashCode")
                result = RuntimeHelpers.GetHashCode(this);
            else if (!_values.TryGetValue(call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName, out result))
            {
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
