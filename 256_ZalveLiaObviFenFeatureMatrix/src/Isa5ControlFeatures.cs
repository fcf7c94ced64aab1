/*
 * Declares fixed Guid identifiers for control-configuration operations: nine Edit values, followed
 * by seventeen Add/Remove pairs. Each Guid is built from its hyphenated 32-hex-digit literal
 * during static initialization, on first access to the class. A malformed literal throws a
 * FormatException there, which callers see as a TypeInitializationException. Isa5FeatureGroups
 * puts every Edit value into EditFeatures and every Add or Remove value into the matching set. A
 * new field added here has no effect on grouping until it is listed there.
 */
using System;

namespace ZalveLia.ObviFen.FeatureMatrix
{
    /// <summary>
    /// As a static class it cannot be instantiated, so the identifiers are reached only through the
    /// type name.
    /// </summary>
    public static class Isa5ControlFeatures
    {
        /// <summary>
        /// These are the Edit identifiers, and all nine are listed in EditFeatures. Some have no
        /// Add/Remove counterpart in this class, such as EditParameterOrder and
        /// EditBindingVariable. EditOemParameter sits beside a distinct
        /// AddOemParameter/RemoveOemParameter pair with its own values.
        /// </summary>
        public static readonly Guid EditDirectVariableOrder = new Guid("1523EF7A-A115-441A-8D36-834AFD91B98D");
        public static readonly Guid EditDirectVariablePhysicalOrder = new Guid("3381953B-D85F-4878-92A4-0C61CBAD7F42");
        public static readonly Guid EditParameterOrder = new Guid("941B5CA9-B31C-40FA-8D56-F8F53A92A14E");
        public static readonly Guid EditBindingVariable = new Guid("E6921E91-32B1-4F94-9AD3-EF14CBCEE843");
        public static readonly Guid EditStructureFieldOrder = new Guid("9DDB55D9-B6AE-4A60-9CD2-05F0C80C1E90");
        public static readonly Guid EditVarNetPara = new Guid("3029F657-AFD4-4863-B20F-D4263372DD68");
        public static readonly Guid EditOemParameter = new Guid("F59FB8D7-817F-4B5C-97DB-B67534A96CCD");
        public static readonly Guid EditResourceIODevice = new Guid("4D227A4C-FADA-4CCA-B318-C1F1EF4F1DD8");
        public static readonly Guid EditResourceIODeviceOrder = new Guid("18972844-776D-421B-AE74-97A5C244D28C");
        /// <summary>
        /// From here on, fields alternate Add then Remove for the same element. Isa5FeatureGroups
        /// lists all seventeen on each side, so a new pair is classified only once its Add field is
        /// added to AddFeatures and its Remove partner to RemoveFeatures.
        /// </summary>
        public static readonly Guid AddArrayDimension = new Guid("38AB2FE6-F52E-4D5D-95D3-6E75E61FBE08");
        public static readonly Guid RemoveArrayDimension = new Guid("A2CC6FA6-1981-4709-AF96-7FAB3E277EBB");
        public static readonly Guid AddArrayField = new Guid("851D7086-C30C-4255-B64D-50CA4A07CCAC");
        public static readonly Guid RemoveArrayField = new Guid("5C656260-E35B-4ECB-883C-2DEA669282C1");
        public static readonly Guid AddBindingErrorVariable = new Guid("61E027AA-B9CC-471A-9E8F-30DB2D98466E");
        public static readonly Guid RemoveBindingErrorVariable = new Guid("A70B8961-4635-41AD-92A6-0650E0C7B1BE");
        public static readonly Guid AddDirectVariable = new Guid("17DCFCBA-F662-4C56-BBCF-E513BA75F830");
        public static readonly Guid RemoveDirectVariable = new Guid("B5FCCAC0-100B-4F4A-B87C-3700569423A5");
        public static readonly Guid AddExportedBindingGroup = new Guid("680C6657-03E6-4FD6-8288-A9B403EF23C1");
        public static readonly Guid RemoveExportedBindingGroup = new Guid("95B6759D-057E-4185-AB41-241AD66D69C0");
        public static readonly Guid AddImportedBindingGroup = new Guid("93B616EF-F297-486D-99F6-1F87C6E4AFFD");
        public static readonly Guid RemoveImportedBindingGroup = new Guid("AE632A06-32BE-4C31-A5DC-30D0C432A99E");
        public static readonly Guid AddFunctionBlockField = new Guid("622930A7-765F-4308-AC3A-E2557850370D");
        public static readonly Guid RemoveFunctionBlockField = new Guid("20715FDB-3110-4A1C-92ED-8DD87BF60329");
        public static readonly Guid AddIODevice = new Guid("8960750E-5303-4E77-B82B-BFF276E885E4");
        public static readonly Guid RemoveIODevice = new Guid("26590CF3-83E0-4D87-9241-7F09421864FB");
        public static readonly Guid AddComplexInstanceList = new Guid("4EFD8990-9880-4380-9B85-D69713659D01");
        public static readonly Guid RemoveComplexInstanceList = new Guid("5DB7629D-DAF0-42B6-AEE7-10064083487C");
        public static readonly Guid AddIOBoardList = new Guid("BA272A60-D574-4A3C-8CFD-10714EEC1091");
        public static readonly Guid RemoveIOBoardList = new Guid("77108955-6B31-44BD-887D-1B9F9A72C3F3");
        public static readonly Guid AddLibraryReference = new Guid("8D6E5CD6-30AB-4948-9D00-A7AABE215CEB");
        public static readonly Guid RemoveLibraryReference = new Guid("2B0F2DED-0306-4661-B02E-ADC33C9921A3");
        public static readonly Guid AddDataType = new Guid("864DDA35-C490-41C0-AA5C-6E7F88F242D8");
        public static readonly Guid RemoveDataType = new Guid("1BF7DA1D-C247-4841-92DB-43989043CA2E");
        public static readonly Guid AddOemParameter = new Guid("072EDBCA-C38F-4710-93FA-07310ACB004C");
        public static readonly Guid RemoveOemParameter = new Guid("B43D0FED-08C2-452F-A4B4-0F6E15741DC5");
        /// <summary>
        /// This pair is separate from Add/RemoveOemParameter and has its own Guids, so a membership
        /// check for one does not match the other.
        /// </summary>
        public static readonly Guid AddOemParameterValue = new Guid("5AC060A2-9214-43E3-AF9B-1BDF11B6934E");
        public static readonly Guid RemoveOemParameterValue = new Guid("34089B1F-E92D-45A6-B0BA-3B344DBBE93B");
        public static readonly Guid AddStructureField = new Guid("97A924AC-ED57-4C2E-AF50-EB87E009F456");
        public static readonly Guid RemoveStructureField = new Guid("25762D3C-D4A1-435F-984A-5A2C02114536");
        /// <summary>
        /// These instance pairs are distinct from EditVarNetPara, which appears only in
        /// EditFeatures; these go to AddFeatures and RemoveFeatures.
        /// </summary>
        public static readonly Guid AddInstanceExportedVarNetPara = new Guid("A5B45F3C-30AE-4957-A138-8125EFEDAFA6");
        public static readonly Guid RemoveInstanceExportedVarNetPara = new Guid("FA18D6AF-E5D4-4CDC-A105-79390E3E1954");
        public static readonly Guid AddInstanceImportedVarNetPara = new Guid("7BF3AADA-5E2B-4678-B782-DCDE668FA744");
        public static readonly Guid RemoveInstanceImportedVarNetPara = new Guid("B7902B42-3D1D-45FE-896D-65C8C00835A8");
    }
}
