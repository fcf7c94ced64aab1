/*
 * Maps enum values to string event keys of the form "TypeName.ValueName" and forwards subscribe,
 * unsubscribe, query and fire requests to the EventManagerBase methods under that key. A subclass
 * registers an event set by calling Publish with an enum type, which turns every name of that enum
 * into a key, so values of that enum later produce matching keys. Every public method first
 * rejects a non-enum type argument by logging an error and returning false. Firing without
 * arguments passes a new EventArgs instance to the handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.RunModeDownload.EventMgrCore;

namespace SELDALOR.RunModeDownload.EventMgrCore
{
    internal class EventManager : EventManagerBase, IEventManager
    {
        private static ICCWLogger _logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ICCWLogger Logger
        {
            get { return _logger ?? (_logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Keys are the short type name, a dot and the value name: value Red of an enum named Color
        /// gives "Color.Red". The namespace is not part of the key, so two enums with the same
        /// short name in different namespaces produce the same keys.
        /// </summary>
        private const string NameFormat = "{0}.{1}";

        /// <summary>
        /// Registers one key per enum name, in the order Enum.GetNames returns them. There is no
        /// enum check here, and Enum.GetNames throws ArgumentException for a non-enum type.
        /// </summary>
        protected void Publish(Type enumType)
        {
            var strNameList = GetEventNameList(enumType);
            base.Publish(strNameList);
        }

        public bool IsSupportedEvent<T>(T enumItem)
        {
            if (IsNotEnumType(typeof(T)))
            {
                return false;
            }

            var key = GetEnumName(enumItem);
            return IsContainedKey(key);
        }

        /// <summary>
        /// After the enum check, the result is whatever InnerSubscribe reports for the computed
        /// key.
        /// </summary>
        public bool Subscribe<T, A>(T enumItem, EventHandler<A> eventHandler) where A : EventArgs
        {
            if (IsNotEnumType(typeof(T)))
            {
                return false;
            }

            var key = GetEnumName(enumItem);
            return InnerSubscribe(key, eventHandler);
        }

        public bool Unsubscribe<T, A>(T enumItem, EventHandler<A> eventHandler) where A : EventArgs
        {
            if (IsNotEnumType(typeof(T)))
            {
                return false;
            }

            var key = GetEnumName(enumItem);
            return InnerUnsubscribe(key, eventHandler);
        }

        public bool FireSync<T>(T enumItem, Object sender)
        {
            return Fire(enumItem, sender, false);
        }

        public bool FireAsync<T>(T enumItem, Object sender)
        {
            return Fire(enumItem, sender, true);
        }

        public bool FireSync<T, A>(T enumItem, Object sender, A args) where A : EventArgs
        {
            return Fire(enumItem, sender, args, false);
        }

        public bool FireAsync<T, A>(T enumItem, Object sender, A args) where A : EventArgs
        {
            return Fire(enumItem, sender, args, true);
        }

        /// <summary>
        /// The check uses typeof(T), the static type argument. An enum value passed as object gives
        /// T = object and is rejected, even though its runtime type is an enum.
        /// </summary>
        protected bool Fire<T>(T enumItem, object sender, bool bAsync)
        {
            if (IsNotEnumType(typeof(T)))
            {
                return false;
            }

            var key = GetEnumName(enumItem);
            return InnerFire(key, sender, new EventArgs(), bAsync);
        }

        protected bool Fire<T, A>(T enumItem, object sender, A args, bool bAsync) where A : EventArgs
        {
            if (IsNotEnumType(typeof(T)))
            {
                return false;
            }

            var key = GetEnumName(enumItem);
            return InnerFire(key, sender, args, bAsync);
        }

        #region Get Set mothods

        /// <summary>
        /// Returns true in the failure case, so callers read true as "reject". The error log
        /// records the offending type name.
        /// </summary>
        private static bool IsNotEnumType(Type enumType)
        {
            bool bRet = !enumType.IsEnum;
            if (bRet) RmdLogUtilities.ErrorFormat(Logger, @"Input type is not enum. :--->{0}", enumType.ToString());
            return bRet;
        }

        private static IList<string> GetEventNameList(Type enumType)
        {
            var enumName = enumType.Name;
            var names = Enum.GetNames(enumType);
            IList<string> nameList = new List<string>();

            foreach (var name in names)
            {
                nameList.Add(string.Format(NameFormat, enumName, name));
            }

            return nameList;
        }

        /// <summary>
        /// Enum.GetName returns null for a numeric value with no named member, such as (Color)42 or
        /// a combined flags value. string.Format renders that null as empty, giving "Color.", which
        /// matches no name produced by Publish. The string.Empty branch is reached only when
        /// callers skip IsNotEnumType.
        /// </summary>
        private string GetEnumName<T>(T enumItem)
        {
            if (typeof(T).IsEnum)
            {
                var enumName = typeof(T).Name;
                var valName = Enum.GetName(typeof(T), enumItem);
                return string.Format(NameFormat, enumName, valName);
            }

            return string.Empty;
        }

        #endregion
    }
}
