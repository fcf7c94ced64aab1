/*
 * Reads string values from assemblies named at runtime. A dotted member name is split at its last
 * dot into a class name and a member name. ReflectionHelper then reads a static property or a
 * static field of that name. A blank assembly, class or member name returns an empty string, while
 * reflection failures surface as LcException.
 */
namespace NORSAREX.Utilities
{
    using System;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;

    using NORSAREX.Base;
    using NORSAREX.Logger;

    public static class Utilities
    {
        public const string LcInterfaceDll = "NORSAREX.Interfaces";
        public const string LcGlobalizationDll = "NORSAREX.Globalization";

        public static string GetStringFromDll(string dllName, string fullname)
        {
            string className;
            string fieldName;
            // Example: "A.B.Res.Page" splits into class "A.B.Res" and member "Page".
            SplitMemberFullName(fullname, out className, out fieldName);
            // A name without a dot leaves className null, so it returns an empty string here.
            if (string.IsNullOrWhiteSpace(dllName) || string.IsNullOrWhiteSpace(className) ||
                string.IsNullOrWhiteSpace(fieldName))
            {
                return string.Empty;
            }

            // Reads a static property; GetConstValueFromDll below reads a static field instead.
            return ReflectionHelper.GetPropertyValue<string>(dllName, className, fieldName);
        }

        public static string GetConstValueFromDll(string dllName, string fullname)
        {
            string className;
            string fieldName;
            SplitMemberFullName(fullname, out className, out fieldName);
            if (string.IsNullOrWhiteSpace(dllName) || string.IsNullOrWhiteSpace(className) ||
                string.IsNullOrWhiteSpace(fieldName))
            {
                return string.Empty;
            }

            return ReflectionHelper.GetFieldValue<string>(dllName, className, fieldName);
        }

        public static void SplitMemberFullName(string fullname, out string className, out string fieldName)
        {
            className = null;
            fieldName = null;
            if (string.IsNullOrWhiteSpace(fullname))
            {
                return;
            }

            // Splitting at the last dot keeps the namespace within the class name.
            int separatorIndex = fullname.LastIndexOf('.');
            if (separatorIndex < 0)
            {
                // Without a dot the whole name is taken as the member, and the class name stays
                // null.
                fieldName = fullname;
                return;
            }

            // A trailing dot gives an empty member name, which both callers treat as blank.
            fieldName = fullname.Substring(separatorIndex + 1);
            className = fullname.Substring(0, separatorIndex);
        }
    }
}
