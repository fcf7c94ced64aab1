/*
 * Defines fixed Guid identifiers that name the rights for configurations, resources, tasks and
 * resource programs, each with edit, create, add and remove entries, plus one edit entry for
 * elementary values. Other classes here pass them on: the configuration and resource constructors
 * give their edit id to the base class, and the task priority and resource program call setters
 * pass theirs to DemandFeature before changing anything.
 */
using System;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// The fields are static readonly rather than const, so each Guid is built once when the class
    /// is first touched and callers read the value at run time.
    /// </summary>
    public static class Acf61131Features
    {
        public static readonly Guid EditConfiguration = new
            Guid("ebb8e32a-0b72-437a-8946-8b9822d82dae");
        public static readonly Guid CreateConfiguration = new
            Guid("64efd7bd-0dd9-4dd1-96d9-99f026fbc2ce");
        public static readonly Guid AddConfiguration = new
            Guid("8f75d873-0929-4be2-8597-f5c363091c04");
        public static readonly Guid RemoveConfiguration = new
            Guid("ef2df317-9791-4393-829a-ee824719618e");

        public static readonly Guid EditResource = new
            Guid("cb2e80b9-a2e3-4e24-9c53-e5d498a5d40d");
        public static readonly Guid CreateResource = new
            Guid("423d59fc-1b4d-48a4-a685-1e5cfbdbbaad");
        public static readonly Guid AddResource = new
            Guid("56893cd0-99e7-4b9b-9b18-ab4ff5d6051f");
        public static readonly Guid RemoveResource = new
            Guid("5da2f436-6c97-4b51-90ca-8b982871c8fc");

        public static readonly Guid EditTask = new
            Guid("6d29cbd4-25f5-4415-aa96-e79aa430f5ff");
        public static readonly Guid CreateTask = new
            Guid("d0fc0bc5-77e5-4b82-a854-a49300c033a8");
        public static readonly Guid AddTask = new
            Guid("1242accb-5602-4d2c-907e-c3d22d3a542f");
        public static readonly Guid RemoveTask = new
            Guid("ee87cdcd-dfff-4dbf-98d0-34f2e410f8e7");

        public static readonly Guid EditResourceProgram = new
            Guid("620b317e-f744-4bef-b568-a33fad01f6d9");
        public static readonly Guid CreateResourceProgram = new
            Guid("3c0d3a37-8c01-4eba-a81e-aa630aeee49c");
        // The add and remove rights' GUIDs are chosen: no file gives them.
        public static readonly Guid AddResourceProgram = new
            Guid("e15e14f2-7a16-43b6-9c42-7e063cc8b4b0");
        public static readonly Guid RemoveResourceProgram = new
            Guid("dc881966-51db-4cf1-a022-9a68ed6521e6");

        /// <summary>
        /// Guid parsing ignores case, so this upper-case string gives an ordinary value equal to
        /// its lower-case spelling.
        /// </summary>
        public static readonly Guid EditElementaryValue = new
            Guid("2BF15532-7390-4AEC-9A9C-3F02EC0A0372");
    }
}
