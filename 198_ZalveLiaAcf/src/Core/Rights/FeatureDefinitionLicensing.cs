/*
 * Holds license feature names as string constants: a shared prefix and thirty-two numbered names
 * built from it. Callers can compare a name against a numbered constant, or build it by appending
 * a number to the prefix.
 */
namespace ZalveLia.Acf.Core.Rights
{
    public static class FeatureDefinitionLicensing
    {
        /// <summary>
        /// Ends with a trailing space, so appending a number needs no separator: the prefix plus 7
        /// gives Licensing Custom 7, which equals FeatureLicensingCustom7.
        /// </summary>
        public const string FeatureLicensingGeneralString = @"Licensing Custom ";

        /// <summary>
        /// Each numbered constant equals the prefix followed by its own number, from 1 through 32,
        /// so stripping the prefix from a name gives back its number.
        /// </summary>
        public const string FeatureLicensingCustom1  = @"Licensing Custom 1";
        public const string FeatureLicensingCustom2  = @"Licensing Custom 2";
        public const string FeatureLicensingCustom3  = @"Licensing Custom 3";
        public const string FeatureLicensingCustom4  = @"Licensing Custom 4";
        public const string FeatureLicensingCustom5  = @"Licensing Custom 5";
        public const string FeatureLicensingCustom6  = @"Licensing Custom 6";
        public const string FeatureLicensingCustom7  = @"Licensing Custom 7";
        public const string FeatureLicensingCustom8  = @"Licensing Custom 8";
        public const string FeatureLicensingCustom9  = @"Licensing Custom 9";
        public const string FeatureLicensingCustom10 = @"Licensing Custom 10";
        public const string FeatureLicensingCustom11 = @"Licensing Custom 11";
        public const string FeatureLicensingCustom12 = @"Licensing Custom 12";
        public const string FeatureLicensingCustom13 = @"Licensing Custom 13";
        public const string FeatureLicensingCustom14 = @"Licensing Custom 14";
        public const string FeatureLicensingCustom15 = @"Licensing Custom 15";
        public const string FeatureLicensingCustom16 = @"Licensing Custom 16";
        public const string FeatureLicensingCustom17 = @"Licensing Custom 17";
        public const string FeatureLicensingCustom18 = @"Licensing Custom 18";
        public const string FeatureLicensingCustom19 = @"Licensing Custom 19";
        public const string FeatureLicensingCustom20 = @"Licensing Custom 20";
        public const string FeatureLicensingCustom21 = @"Licensing Custom 21";
        public const string FeatureLicensingCustom22 = @"Licensing Custom 22";
        public const string FeatureLicensingCustom23 = @"Licensing Custom 23";
        public const string FeatureLicensingCustom24 = @"Licensing Custom 24";
        public const string FeatureLicensingCustom25 = @"Licensing Custom 25";
        public const string FeatureLicensingCustom26 = @"Licensing Custom 26";
        public const string FeatureLicensingCustom27 = @"Licensing Custom 27";
        public const string FeatureLicensingCustom28 = @"Licensing Custom 28";
        public const string FeatureLicensingCustom29 = @"Licensing Custom 29";
        public const string FeatureLicensingCustom30 = @"Licensing Custom 30";
        public const string FeatureLicensingCustom31 = @"Licensing Custom 31";
        /// <summary>
        /// The highest number is 32; a name built from the prefix with 33 matches none of these
        /// constants.
        /// </summary>
        public const string FeatureLicensingCustom32 = @"Licensing Custom 32";
    }
}
