/*
 * Holds the tokens and the composite format for one POU info line carrying module CRC, size and
 * modified flag.
 */
namespace ZalveLia.Opc.Api {
    public static class PouInfo {

        public const string IsaPouInfoTokenModuleCrc = "module CRC";
        public const string IsaPouInfoTokenModuleSize = "module size";
        public const string Isa5PouInfoTokenIsModified = "is modified";
        /// <summary>
        /// Doubled braces become single ones, giving "POU{0}, module CRC={1}, module size={2}, is
        /// modified={3}" for string.Format.
        /// </summary>
        public static readonly string Isa5PouInfoFormat = $"POU{{0}}, " +
            $"module CRC={{1}}, " +
            $"module size={{2}}, " +
            $"is modified={{3}}";

    }
}
