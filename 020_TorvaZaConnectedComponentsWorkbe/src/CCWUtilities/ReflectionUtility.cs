/*
 * Extension methods that read or write a named property or field on an object through reflection.
 * GetMemberInfo looks for an instance property, public or non-public, and falls back to a
 * non-public instance field. SetMemberValue reads the current value through GetMemberValue before
 * writing and returns that old value. A name that matches neither throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class ReflectionUtility
    {
        /// <summary>
        /// Gets a field or property value, regardless of whether it is an instance or static member.
        /// </summary>
        public static object GetMemberValue(this object obj, string memberName)
        {
            var member = GetMemberInfo(obj, memberName);
            if (member == null)
            {
                throw new Exception("memberName");
            }
            if (member is PropertyInfo)
            {
                return member.As<PropertyInfo>().GetValue(obj, null);
            }
            if (member is FieldInfo)
            {
                return member.As<FieldInfo>().GetValue(obj);
            }
            throw new Exception();
        }
        /// <summary>
        /// Sets a field or property value, regardless of whether it is an instance or static member.
        /// </summary>
        public static object SetMemberValue(this object obj, string memberName, object newValue)
        {
            var member = GetMemberInfo(obj, memberName);
            if (member == null)
            {
                throw new Exception("memberName");
            }
            // The value before the write is what this method returns; for example, setting a
            // member from 5 to 7 returns 5.
            var oldValue = GetMemberValue(obj, memberName);
            if (member is PropertyInfo)
            {
                member.As<PropertyInfo>().SetValue(obj, newValue, null);
                return oldValue;
            }
            if (member is FieldInfo)
            {
                member.As<FieldInfo>().SetValue(obj, newValue);
                return oldValue;
            }

            throw new Exception();
        }
        private static MemberInfo GetMemberInfo(object obj, string memberName)
        {
            List<PropertyInfo> pList = new List<PropertyInfo>();
            // Properties are searched first, so a property wins over a field of the same name.
            pList.Add(obj.GetType().GetProperty(memberName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy));
            pList = pList.Where(i => i != null).ToList();
            if (pList.Count != 0)
            {
                return pList[0];
            }

            List<FieldInfo> fList = new List<FieldInfo>();
            // Only non-public instance fields are searched, so a public field with no matching
            // property leads to the exception in the callers.
            fList.Add(obj.GetType().GetField(memberName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy));
            fList = fList.Where(i => i != null).ToList();
            if (fList.Count != 0)
            {
                return fList[0];
            }
            return null;
        }
        [System.Diagnostics.DebuggerHidden]
        private static T As<T>(this object obj) 
        { 
            // Plain cast, so a mismatch throws InvalidCastException; DebuggerHidden keeps the
            // debugger from stepping into it.
            return (T)obj; 
        }
    }

}
