/*
 * Computes a build timestamp once from the executing assembly version: Build adds days to a fixed
 * base date, and MinorRevision adds two-second steps.
 */
using System;
using System.Reflection;

namespace ixmeRex
{
    static class AssemblyCreationDate
    {
        public static readonly DateTime Value;
        static AssemblyCreationDate()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            DateTime dt = new DateTime(2000, 1, 1);
            dt = dt.AddDays(version.Build);
            Value = dt.AddSeconds(version.MinorRevision * 2);
        }
    }
}
