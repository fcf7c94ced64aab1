namespace ZalveLia.Setup
{
    /// <summary>
    /// Provide the public key needed to create the InternalsVisibleTo attributes between an assembly and its Test project.
    /// </summary>
    public static class AssemblyPublicKeys
    {
        // This key need to be used only for Runtime Analyzer assemblies
        public const string RAPublicKey = @"0024000004800000940000000602000000240000525341310004000001000100f9a102497314cea4bec6242ece7debd63ed8e990d8a17f67233b489cf5899cb6eba05565b5cfdaedad41e90381c883fb3ac2b1f9c31e19ccf4235d6232cb4ac53b50b02c0689915deee34b082a964af4799082e1735d7e1c16c4f2e71701cefed3b16222623e8e0ed292228a5a6abe210d827da6c59d475edce6e005f990e1c2";

        /// <summary>
        /// Full public key blobs in hex, as InternalsVisibleTo needs them. The key must match the
        /// one used to sign the test assembly, or the access it grants fails.
        /// </summary>
        public const string PublicKey = @"0024000004800000940000000602000000240000525341310004000001000100df2b947bc5f1c97956e2f593ceaa82e915b8fb64ab17baf00b9bb37bb31bdfb4e4e0e46e3080d5cdcb836bc56ede3719edcd2a106a3f75459d0ec47a2589efc34a8b4f265f3ecfe3a44e5451cbabbee176215851c85afbf55f6f82841571fad3b30a77cd7e8f64735bc598d7dbd14c70b790f195bd70d52bd6a1645f4ada14a7";

        // Assembly names
        public const string AssemblyNameZalveLiaAcfTests = "ZalveLia.Acf.Tests";
        /// <summary>
        /// These names must match the friend assemblies' names exactly for InternalsVisibleTo to
        /// apply.
        /// </summary>
        public const string AssemblyNameZalveLiaAcfUnitTest = "ZalveLia.Acf.UnitTest";
        public const string AssemblyNameZalveLiaWorkbenchMlgeLanguageContainerStPackage = "ZalveLia.Workbench.Mlge.LanguageContainer.ST.Package";
        public const string AssemblyNameZalveLiaWorkbenchMlgeLanguageContainerSfcPackage = "ZalveLia.Workbench.Mlge.LanguageContainer.SFC.Package";
        public const string AssemblyNameZalveliaGaltabexTests = "ZalveLia.GaltaBex.Tests";
    }
}
