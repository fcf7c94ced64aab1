/*
 * Looks up a localized string in the resource set named by the given type's full name within the
 * executing assembly. When the settings name an alternate resource assembly, it instead returns
 * ResourceString.GetAlternateString's result, passing that name along with the string already
 * found.
 */
using System;
using System.Reflection;
using ZalveLia.DotNet.Util;

namespace ZalveLia.ObviFen.Globalization
{
    public static class Isa5Globalization
    {
        public static string GetResourceString( Type baseType, string resourceKeyName )
        {
            string resourceSetTypeName = baseType.FullName;
            // The executing assembly is the one holding this code, not the caller's, so the
            // resources for baseType must be embedded here.
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager( resourceSetTypeName, assembly );

            string str = resManager.GetString( resourceKeyName );
            return string.IsNullOrEmpty( Isa5GlobalizationSettings.Instance.AlternateResourceAssembly ) ? str :
                ResourceString.GetAlternateString( resourceSetTypeName, resourceKeyName, Isa5GlobalizationSettings.Instance.AlternateResourceAssembly, str );
        }
    }
}
