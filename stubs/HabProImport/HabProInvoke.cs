// Stand-in for HabProImport, the calls into the controller engine's native project library that
// opens a project's database (PrjLibrary.mdb), walks its resources and describes their variables.
// The engine is not rebuilt: no project database can be opened here, so every open gives the null
// handle, a null handle has no resource, and no variable can be described. The callers report
// these failures as they would for a project the engine cannot open.
using System;
using System.Runtime.InteropServices;

namespace HabProImport
{
    public static class HabProInvoke
    {
        /// <summary>A resource's description.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct str_AsPlcRD
        {
            public string szResourceName;
        }

        /// <summary>A variable's description: its virtual address in the controller.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct str_HabPlcVD
        {
            public uint ulAddr;
        }

        /// <summary>Opens the project database at path; the null handle where it cannot.</summary>
        public static IntPtr hplcOpen(string path)
        {
            return IntPtr.Zero;
        }

        public static void hplcClose(IntPtr project)
        {
        }

        /// <summary>The project's first resource; the null handle where it has none.</summary>
        public static IntPtr hplcGetFirstRes(IntPtr project)
        {
            return IntPtr.Zero;
        }

        /// <summary>The resource after this one; the null handle after the last.</summary>
        public static IntPtr hplcGetNextRes(IntPtr resource)
        {
            return IntPtr.Zero;
        }

        /// <summary>Describes the resource; false for a handle that names none.</summary>
        public static bool asGetResDescription(IntPtr resource, ref str_AsPlcRD description)
        {
            return false;
        }

        /// <summary>Describes the variable of this name in the resource; false where it has none.</summary>
        public static bool hplcGetVarDescription(IntPtr resource, string variableName, ref str_HabPlcVD description)
        {
            return false;
        }
    }
}
