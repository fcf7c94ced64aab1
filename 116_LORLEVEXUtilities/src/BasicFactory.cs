using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Create various basic objects.
    /// </summary>
    public static class BasicFactory
    {
        /// <summary>
        /// Returns instances of all types in the DLLs of a directory path that can be created
        /// and implement the specific type.
        /// </summary>
        public static List<T> GetAllObjects<T>(string directoryPath)
        {
            List<T> results = new List<T>();

            // Don't ever return null
            if (!System.IO.Directory.Exists(directoryPath))
                return results;

            // Only DLLs directly inside the folder are loaded. Subfolders are ignored.
            string[] fileEntries = System.IO.Directory.GetFiles(directoryPath, "*.dll", System.IO.SearchOption.TopDirectoryOnly);

            Type t = typeof(T);

            foreach (string filename in fileEntries)
            {
                try
                {
                    // Apparently, duplicate assemblies are accepted by
                    // DLL so don't bother checking if it's loaded.
                    Assembly a = Assembly.LoadFrom(filename);

                    if (a == null)
                        continue;

                    // If some types cannot load, GetTypes throws, and the outer catch skips that
                    // whole file.
                    Type[] exportedTypes = a.GetTypes();

                    if (exportedTypes == null)
                        continue;

                    foreach (Type p in exportedTypes)
                    {
                        try
                        {
                            // Non-public parameterless constructors are allowed. A matching type
                            // without one is skipped by the inner catch.
                            if (!p.IsAbstract && p.IsClass && t.IsAssignableFrom(p))
                                results.Add((T) Activator.CreateInstance(p, true));
                        }
                            // Go ahead and ignore the exception. We don't care.
                        catch
                        {
                        }
                    }
                }
                // Go ahead and ignore the exception. We don't care.
                catch
                {
                }
            }

            // An empty list comes back for a missing folder, and for a folder where nothing
            // matched or nothing could load.
            return results;
        }

        /// <summary>
        /// Returns the first instance of the object in the DLL if it can
        /// be created.
        /// </summary>
        public static object GetObject(string typeName, AssemblyName assemblyName)
        {
            // Lets try loading the dll and getting all the exports...
            try
            {
                // Loads by assembly name rather than by file path.
                Type[] exportedTypes;
                try
                {
                    exportedTypes = Assembly.Load(assemblyName).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // The types that did load (e.g. under Mono, all but those built on WPF).
                    exportedTypes = e.Types;
                }

                if (exportedTypes == null)
                    return null;

                foreach (Type p in exportedTypes)
                {
                    try
                    {
                        // Only create the implimented classes.
                        if (!p.IsAbstract && p.IsClass && p.Name == typeName)
                            return Activator.CreateInstance(p, true);
                    }
                        // Go ahead and ignore the exception. We don't care.
                    catch
                    {
                    }
                }
            }
                // Go ahead and ignore the exception. We don't care.
            catch
            {
            }

            // Null for every failure and for no match.
            return null;
        }
    }
}
