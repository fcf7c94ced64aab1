/*
 * Holds compile-time string constants that identify a server to setup code: its class GUID and
 * program id, registry key paths, a logging config file name, display and executable names,
 * assembly attribute text, and two hex public keys. Nothing here has state or runs. Because these
 * are const, C# copies their values into each assembly that uses them, so a change takes effect
 * only once those assemblies are rebuilt.
 */
using System;

namespace ZalveLia.Opc.Setup
{
    public class VersionInfo
    {
        // OPC Server GUID
        public const string OpcServerGUID = "{A530B2A5-4B11-4ADD-A6DC-7D2C575AEB20}";

        // OPC Server Id
        public const string OpcServerId = "Fenlevio.IXLCIP.Gateway.OPC.DA30.2";

        // Registry locations
        public const string DefaultRegistrySubKey = "SOFTWARE\\\\Fenlevio Automation\\\\CCW\\\\CAMOPCServer";
        /// <summary>
        /// Each "\\\\" escape in these regular literals yields two backslash characters in the
        /// value. The subkey above is this suffix plus one more segment.
        /// </summary>
        public const string DefaultPathSuffix = "SOFTWARE\\\\Fenlevio Automation\\\\CCW";

        // Filename information
        public const string LogConfigFile = "RA.IxlGateway.Config.xml";

        // Version label information
        public const string Description = "Fenlevio IXLCIP Gateway OPC DA30.2";
        /// <summary>
        /// Holds a bare name with no file extension.
        /// </summary>
        public const string ExecutableName = "RAIXLSVR";

        // Assembly info
        public const string AssemblyCompany = "Fenlevio Automation Canada, Ltd.";
        public const string AssemblyCopyright = "Copyright © 1990-2017 Fenlevio Automation Canada, Ltd. All Rights Reserved.";
        public const string AssemblyTrademark = "ZalveLia\u2122 is a registered trademark of Fenlevio Automation Canada, Ltd.";

    }

    public static class AssemblyPublicKeys
    {
        /// <summary>
        /// Joining literals with + still gives a compile-time constant, so the key can be used
        /// where only constants are allowed.
        /// </summary>
        public const string RAPublicKey = "0024000004800000940000000602000000240000525341310004000001000100f9a10" +
                                        "2497314cea4bec6242ece7debd63ed8e990d8a17f67233b489cf5899cb6eba055" +
                                        "65b5cfdaedad41e90381c883fb3ac2b1f9c31e19ccf4235d6232cb4ac53b50b02" +
                                        "c0689915deee34b082a964af4799082e1735d7e1c16c4f2e71701cefed3b16222" +
                                        "623e8e0ed292228a5a6abe210d827da6c59d475edce6e005f990e1c2";

        public const string PublicKey =  "0024000004800000940000000602000000240000525341310004000001000100df2b9" +
                                        "47bc5f1c97956e2f593ceaa82e915b8fb64ab17baf00b9bb37bb31bdfb4e4e0e4" +
                                        "6e3080d5cdcb836bc56ede3719edcd2a106a3f75459d0ec47a2589efc34a8b4f2" +
                                        "65f3ecfe3a44e5451cbabbee176215851c85afbf55f6f82841571fad3b30a77cd" +
                                        "7e8f64735bc598d7dbd14c70b790f195bd70d52bd6a1645f4ada14a7";

    }
}
